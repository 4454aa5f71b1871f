// Stand-in for the Unity engine's UI, event system, scene manager and social API (not rebuilt):
// they hold what the scripts set and hand on what they ask for.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1);
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public float clickTime;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame, replaces the scene with the one the host registered under that name.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void SetAuthenticated(bool value) => authenticated = value;
    }
}
