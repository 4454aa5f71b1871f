// Stand-in for the post-processing stack's GraphicsUtils: only Destroy, which MaterialFactory calls.
namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) => Object.Destroy(obj);
    }
}
