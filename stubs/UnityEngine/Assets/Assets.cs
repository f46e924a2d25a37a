// Stand-in for UnityEngine's asset types (engine stand-in): blank objects that keep their values; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name; renderQueue = source.renderQueue;
            foreach (var p in source.properties) properties[p.Key] = p.Value;
        }
        /// <summary>No shader ships: a property is there once a value was set under its name.</summary>
        public bool HasProperty(string name) { return properties.ContainsKey(name); }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public void SetInt(string name, int value) { properties[name] = value; }
        public void SetTexture(string name, Texture value) { properties[name] = value; }
        public Texture mainTexture { get { return properties.TryGetValue("_MainTex", out object t) ? t as Texture : null; } set { SetTexture("_MainTex", value); } }
    }

    public sealed class Font : Object { }
    public sealed class Mesh : Object
    {
        /// <summary>The stand-in's mesh holds no geometry: a copy takes the name.</summary>
        internal void CopyFrom(Mesh source) { name = source.name; }
    }
    public sealed class AudioClip : Object { public float length { get; set; } }
    public sealed class AnimationClip : Object { public float length { get; set; } = 1f; }
    public class RuntimeAnimatorController : Object { }
}
