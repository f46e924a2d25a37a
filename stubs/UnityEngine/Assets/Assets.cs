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

        /// <summary>A PNG file of the texture's size; its pixels are blank (transparent), as nothing is drawn.</summary>
        public byte[] EncodeToPNG()
        {
            int w = System.Math.Max(width, 1), h = System.Math.Max(height, 1);
            var raw = new System.IO.MemoryStream();
            using (var z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Optimal, true))
                for (int y = 0; y < h; y++) z.Write(new byte[1 + w * 4], 0, 1 + w * 4);
            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", new byte[] { (byte)(w >> 24), (byte)(w >> 16), (byte)(w >> 8), (byte)w, (byte)(h >> 24), (byte)(h >> 16), (byte)(h >> 8), (byte)h, 8, 6, 0, 0, 0 });
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(System.IO.Stream s, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
            data.CopyTo(body, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1)); }
            crc = ~crc;
            int n = data.Length;
            s.Write(new[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n }, 0, 4);
            s.Write(body, 0, body.Length);
            s.Write(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }, 0, 4);
        }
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

    public sealed class Mesh : Object
    {
        /// <summary>The stand-in's mesh holds no geometry: a copy takes the name.</summary>
        internal void CopyFrom(Mesh source) { name = source.name; }
    }
    public sealed class AudioClip : Object { public float length { get; set; } }
    public sealed class AnimationClip : Object { public float length { get; set; } = 1f; }
    public class RuntimeAnimatorController : Object { }
}
