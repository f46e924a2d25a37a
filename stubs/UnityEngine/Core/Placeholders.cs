// Part of the engine stand-in: prefabs. A prefab that ships under Resources/ as a .prefab file (JSON: name, active,
// components by type name with field values, children) is read from it; any other is a blank placeholder object
// carrying the game's MonoBehaviour of its name, whose unset references point at blank children named after the field.
// In a shipped prefab too, a reference the file leaves unset points at such a blank child. A [Serializable] plain
// object of the game's in a file is read field by field, its references by child path like a component's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine.StandIn
{
    public static class Placeholders
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>The component type of that name (the game's first, then the stand-ins'), or null.</summary>
        public static Type ComponentType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name == "Game" ? 0 : 1))
            {
                if (a.IsDynamic || a.GetName().Name.StartsWith("System") || a.GetName().Name.StartsWith("Microsoft")) continue;
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                found = all.FirstOrDefault(t => (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition);
                if (found != null) break;
            }
            return types[name] = found;
        }

        internal static GameObject Prefab(string name)
        {
            Engine.BuildingAsset = true;
            try
            {
                var go = new GameObject(name);
                Type type = ComponentType(name);
                if (type != null && typeof(MonoBehaviour).IsAssignableFrom(type)) Fill(go.AddComponent(type), 2);
                return go;
            }
            finally { Engine.BuildingAsset = false; }
        }

        internal static void Fill(Component c, int depth)
        {
            Cloner.InitSerialized(c);
            if (depth == 0) return;
            foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
            {
                Type t = f.FieldType;
                if (f.GetValue(c) as Object || !(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) || t.IsAbstract && t != typeof(Component)) continue;
                var child = new GameObject(f.Name);
                child.transform.SetParent(c.transform, false);
                if (t == typeof(GameObject)) { f.SetValue(c, child); continue; }
                Component part = typeof(Transform).IsAssignableFrom(t) || t == typeof(Component) ? child.transform : child.AddComponent(t);
                f.SetValue(c, part);
                if (part is MonoBehaviour) Fill(part, depth - 1);
            }
        }
    }

    public static class PrefabFile
    {
        /// <summary>The last prefab read names an object of the scene (a "/" path): it is read again for each use, so it holds the live one.</summary>
        internal static bool NamesSceneObject;

        internal static GameObject Read(string file, string name)
        {
            Engine.BuildingAsset = true;
            NamesSceneObject = false;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    var refs = new List<Action<GameObject>>();
                    GameObject root = Build(doc.RootElement, null, name, refs);
                    foreach (Action<GameObject> resolve in refs) resolve(root);
                    // What the file does not name is filled as in a placeholder.
                    foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
                        if (mb.GetType().Assembly != typeof(Object).Assembly) Placeholders.Fill(mb, 2);
                    return root;
                }
            }
            finally { Engine.BuildingAsset = false; }
        }

        /// <summary>Builds a scene's root objects from a file of the same form (a JSON array of objects), into the loading scene.
        /// A component type that is not in the build is left out with a warning.</summary>
        public static List<GameObject> BuildScene(string file)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                var roots = new List<GameObject>();
                var refs = new List<Action<GameObject>>();
                foreach (JsonElement e in doc.RootElement.EnumerateArray())
                {
                    var mine = new List<Action<GameObject>>();
                    GameObject root = Build(e, null, "GameObject", mine, true);
                    roots.Add(root);
                    refs.AddRange(mine.Select(r => (Action<GameObject>)(_ => r(root))));
                }
                foreach (Action<GameObject> resolve in refs) resolve(null);
                return roots;
            }
        }

        static GameObject Build(JsonElement e, Transform parent, string name, List<Action<GameObject>> refs, bool scene = false)
        {
            var go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : name);
            if (parent != null) go.transform.SetParent(parent, false);
            if (e.TryGetProperty("active", out JsonElement a)) go.activeFlag = a.GetBoolean();
            if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("layer", out JsonElement layer)) go.layer = LayerMask.NameToLayer(layer.GetString());
            if (e.TryGetProperty("components", out JsonElement comps))
                foreach (JsonProperty p in comps.EnumerateObject())
                {
                    Type t = Placeholders.ComponentType(p.Name);
                    if (t == null && scene) { Debug.LogWarning("Scene object " + go.name + ": " + p.Name + " is not in the build"); continue; }
                    if (t == null) throw new InvalidDataException("No component type " + p.Name + " in " + name);
                    Component c = go.AddComponent(t);
                    Cloner.InitSerialized(c);
                    foreach (JsonProperty field in p.Value.EnumerateObject())
                    {
                        FieldInfo f = Cloner.FieldNamed(t, field.Name);
                        PropertyInfo prop = f == null ? t.GetProperty(field.Name) : null;
                        if (f == null && (prop == null || !prop.CanWrite)) throw new InvalidDataException("No field " + p.Name + "." + field.Name);
                        Type ft = f != null ? f.FieldType : prop.PropertyType;
                        Action<object> set = x => { if (f != null) f.SetValue(c, x); else prop.SetValue(c, x); };
                        JsonElement v = field.Value.Clone();
                        if (IsReference(ft)) refs.Add(root => set(Convert(v, ft, root)));
                        else set(Convert(v, ft, null));
                    }
                }
            if (e.TryGetProperty("children", out JsonElement kids))
                foreach (JsonElement k in kids.EnumerateArray()) Build(k, go.transform, "GameObject", refs, scene);
            return go;
        }

        static bool IsReference(Type t)
        {
            if (typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            Type el = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : t;
            return typeof(Object).IsAssignableFrom(el) || IsPlain(el);
        }

        /// <summary>A [Serializable] class of the game's that is no engine object: read field by field, after the children exist.</summary>
        static bool IsPlain(Type t) { return t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && t.Assembly != typeof(Object).Assembly; }

        static object Convert(JsonElement v, Type t, GameObject root)
        {
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type el = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = v.EnumerateArray().Select(x => Convert(x, el, root)).ToList();
                if (t.IsArray) { Array arr = Array.CreateInstance(el, items.Count); for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i); return arr; }
                var list = (IList)Activator.CreateInstance(t);
                foreach (object o in items) list.Add(o);
                return list;
            }
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (typeof(UnityEventBase).IsAssignableFrom(t))
            {
                // A list of persistent listeners: {"target": path, "component": type (else the GameObject), "method": name, "arg": value}.
                var e = (UnityEventBase)Activator.CreateInstance(t);
                foreach (JsonElement call in v.EnumerateArray())
                {
                    Type on = call.TryGetProperty("component", out JsonElement ct) ? Placeholders.ComponentType(ct.GetString()) : typeof(GameObject);
                    var target = (Object)Convert(call.GetProperty("target"), on, root);
                    object[] args = null;
                    if (call.TryGetProperty("arg", out JsonElement a))
                        args = new[] { a.ValueKind == JsonValueKind.String ? a.GetString() : a.ValueKind == JsonValueKind.Number ? (object)a.GetDouble() : a.GetBoolean() };
                    e.persistent.Add(new PersistentCall { Target = target, Method = call.GetProperty("method").GetString(), Arguments = args });
                }
                return e;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (!(t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))) return Resources.Load(v.GetString(), t);
                string path = v.GetString();
                if (path.StartsWith("/")) PrefabFile.NamesSceneObject = true;
                Transform target = path.StartsWith("/") ? Engine.FindPath(path)?.transform : path == "" || path == "." ? root.transform : root.transform.Find(path);
                if (target == null) throw new InvalidDataException("No child " + path + " in " + root.name);
                return t == typeof(GameObject) ? target.gameObject : target.gameObject.GetComponent(t);
            }
            if (IsPlain(t) && v.ValueKind == JsonValueKind.Object)
            {
                object o = Activator.CreateInstance(t);
                foreach (JsonProperty field in v.EnumerateObject())
                {
                    FieldInfo f = Cloner.FieldNamed(t, field.Name) ?? throw new InvalidDataException("No field " + t.Name + "." + field.Name);
                    f.SetValue(o, Convert(field.Value, f.FieldType, root));
                }
                return o;
            }
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return Enum.Parse(t, v.GetString());
            if (t == typeof(Vector2) && v.ValueKind == JsonValueKind.Array) { float[] f = Floats(v); return new Vector2(f[0], f[1]); }
            if (t == typeof(Vector3) && v.ValueKind == JsonValueKind.Array) { float[] f = Floats(v); return new Vector3(f[0], f[1], f[2]); }
            if (t == typeof(Color) && v.ValueKind == JsonValueKind.Array) { float[] f = Floats(v); return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f); }
            if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(v.GetDouble(), t);
            return JsonSerializer.Deserialize(v.GetRawText(), t, new JsonSerializerOptions { IncludeFields = true });
        }

        static float[] Floats(JsonElement v) { return v.EnumerateArray().Select(x => (float)x.GetDouble()).ToArray(); }
    }
}
