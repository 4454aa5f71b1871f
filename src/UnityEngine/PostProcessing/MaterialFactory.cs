/*
 * Keeps one Material per shader name, created on the first Get through Shader.Find; a missing
 * shader throws ArgumentException. Materials get the name "PostFX - " plus the text after the last
 * slash, or the whole name if there is no slash. Dispose destroys every cached material and
 * empties the cache, so a later Get builds the material again.
 */
using System;
using System.Collections.Generic;
namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        private Dictionary<string, Material> m_Materials;
        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }
        public Material Get(string shaderName)
        {
            Material material;
            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };
                m_Materials.Add(shaderName, material);
            }
            return material;
        }
        public void Dispose()
        {
            var enumerator = m_Materials.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var mat = enumerator.Current.Value;
                GraphicsUtils.Destroy(mat);
            }
            m_Materials.Clear();
        }
    }
}
