// Stand-in for UnityEngine.WWW, AssetBundle and Caching (engine stand-in): a device with no network. A request is done at
// once; a file:// address is read from disk, any other fails with an error; nothing is cached.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly byte[] data = new byte[0];
        public string url { get; private set; }
        public static string EscapeURL(string s) { return System.Uri.EscapeDataString(s).Replace("%20", "+"); }
        public static string UnEscapeURL(string s) { return System.Uri.UnescapeDataString(s.Replace("+", " ")); }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public override bool keepWaiting { get { return false; } }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
        public Texture2D texture { get { return new Texture2D(8, 8) { name = url }; } }
        public AssetBundle assetBundle { get { return null; } }

        public WWW(string url)
        {
            this.url = url;
            if (url != null && url.StartsWith("file://"))
            {
                string path = url.Substring(7);
                if (path.StartsWith("/") && path.Length > 2 && path[2] == ':') path = path.Substring(1);
                if (File.Exists(path)) data = File.ReadAllBytes(path);
                else error = "Couldn't open file " + path;
            }
            else error = "Cannot resolve destination host";
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public void Dispose() { }
    }

    public sealed class AssetBundle : Object
    {
        public T LoadAsset<T>(string name) where T : Object { return null; }
    }

    public static class Caching
    {
        public static bool IsVersionCached(string url, int version) { return false; }
    }
}
