// Stand-in for UnityEngine.Material (Unity 4): a shader and its property values, kept by name.
using System.Collections.Generic;
namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        internal Renderer owner;

        Material() : this(Shader.Find("Diffuse")) { }
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "Default-Diffuse" : shader.name; }
        public Material(Material source) : this(source == null ? null : source.shader) { if (source == null) return; name = source.name + " (Instance)"; props = new Dictionary<string, object>(source.props); }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        T Get<T>(string key, T fallback) { object v; return props.TryGetValue(key, out v) && v is T ? (T)v : fallback; }

        /// <summary>
        /// Always true in this stub; in Unity it is true only when the shader declares the
        /// property.
        /// </summary>
        public bool HasProperty(string propertyName) { return true; }
        public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetColor(string propertyName, Color value) { props[propertyName] = value; }
        public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetVector(string propertyName, Vector4 value) { props[propertyName] = value; }
        public void SetMatrix(string propertyName, Matrix4x4 value) { props[propertyName] = value; }
        public void SetTexture(string propertyName, Texture value) { props[propertyName] = value; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { props[propertyName + "_Offset"] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_Offset", Vector2.zero); }
    }
}
