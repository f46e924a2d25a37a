// Stand-in for UnityEngine.Resources and TextAsset (engine stand-in): text assets are read from the repo's Resources/ folder;
// a prefab that does not ship there is a blank placeholder, and missing art a blank object named after its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static void Clear() { cache.Clear(); }

        static string FileFor(string path)
        {
            if (Engine.ResourcesRoot == null) return null;
            string full = Path.Combine(Engine.ResourcesRoot, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string leaf = Path.GetFileName(full);
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == leaf).OrderBy(f => f).FirstOrDefault();
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            if (cache.TryGetValue(key, out Object hit) && hit) return hit;
            PrefabFile.NamesSceneObject = false;
            Object loaded = LoadNew(path, type);
            if (!PrefabFile.NamesSceneObject) cache[key] = loaded;
            return loaded;
        }

        static Object LoadNew(string path, Type type)
        {
            string file = FileFor(path);
            string leaf = path.Split('/').Last();
            bool wantsObject = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (file != null && Path.GetExtension(file) != ".prefab" && (type == typeof(Object) || type == typeof(TextAsset)))
                return new TextAsset(File.ReadAllBytes(file)) { name = leaf };
            if (wantsObject)
            {
                GameObject prefab = file != null && Path.GetExtension(file) == ".prefab" ? PrefabFile.Read(file, leaf) : Placeholders.Prefab(leaf);
                if (type == typeof(Object) || type == typeof(GameObject)) return prefab;
                return prefab.GetComponent(type);
            }
            if (type == typeof(TextAsset) || typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract) return null;
            var art = (Object)Activator.CreateInstance(type, true);
            art.name = leaf;
            return art;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Engine.ResourcesRoot == null ? null : Path.Combine(Engine.ResourcesRoot, path);
            if (dir == null || !Directory.Exists(dir)) return new Object[0];
            string rel = path.TrimEnd('/');
            return Directory.GetFiles(dir).Select(f => Path.GetFileNameWithoutExtension(f)).Distinct().OrderBy(n => n)
                .Select(n => Load(rel.Length > 0 ? rel + "/" + n : n, type)).Where(o => o != null).ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
    }
}
