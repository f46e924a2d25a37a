// The engine stand-in's player loop: what Unity's player does for the game's objects, frame by frame.
// The Host (the start) and tests drive it: scenes, frames, keys and taps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        public const float FrameStep = 1f / 30f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static int buildDepth;
        internal static bool BuildingAsset;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static float time, unscaledTime, deltaTime, fixedAccumulator;
        internal static int frameCount;
        public static int LoadedScene { get; private set; } = -1;
        public static bool QuitRequested { get; internal set; }
        public static string ResourcesRoot { get; set; }
        /// <summary>Called once a frame after the behaviours' Update; plug-in stand-ins (tweens, animations) run here.</summary>
        public static event Action Updated;
        /// <summary>Raised first thing in Reset; plug-in stand-ins with their own state (tweens, pools) forget it here.</summary>
        public static event Action Resetting;
        /// <summary>Every exception that reached the engine (a message's, a coroutine's) or that the game logged, for the start and tests to see.</summary>
        public static readonly List<string> Errors = new List<string>();

        class InvokeEntry { public MonoBehaviour Owner; public string Method; public float Due, Repeat; }

        /// <summary>Forgets every object, scene and value: a new player process, saving data under dataPath.</summary>
        public static void Reset(string persistentDataPath, string resourcesRoot)
        {
            Resetting?.Invoke();
            // The last process quits: its objects get OnDisable and OnDestroy, and PlayerPrefs are written, as at the end of play.
            foreach (GameObject root in Roots().ToList()) DestroyNow(root);
            PlayerPrefs.Flush();
            objects.Clear(); pending.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); scenes.Clear(); loads.Clear();
            keysDown.Clear(); keysHeld.Clear(); keysUp.Clear(); Errors.Clear();
            buildDepth = 0; BuildingAsset = false; LoadedScene = -1; QuitRequested = false;
            time = unscaledTime = fixedAccumulator = 0f; deltaTime = FrameStep; frameCount = 0;
            Time.timeScale = 1f;
            Application.persistentDataPath = persistentDataPath;
            ResourcesRoot = resourcesRoot;
            PlayerPrefs.Load();
            Resources.Clear();
        }

        // ---- objects ----
        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.transform.root.gameObject.isAsset).ToList(); }
        public static IEnumerable<GameObject> Roots() { return SceneObjects().Where(g => g.transform.parent == null); }

        internal static IEnumerable<GameObject> Descendants(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) yield break;
            yield return go;
            foreach (Transform c in go.transform.children.ToList())
                foreach (GameObject g in Descendants(c.gameObject, includeInactive)) yield return g;
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (GameObject g in SceneObjects())
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.components.ToList()) if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            }
        }

        internal static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Roots())
                {
                    if (root.name != parts[0] || !root.activeInHierarchy) continue;
                    Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>Finds an object by its hierarchy path from a root ("Root/Child/Leaf"), active or not.</summary>
        public static GameObject FindPath(string path)
        {
            string[] parts = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (GameObject root in Roots())
            {
                if (root.name != parts[0]) continue;
                Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
                if (t != null) return t.gameObject;
            }
            return null;
        }

        // ---- lifecycle ----
        /// <summary>While building (a scene, a clone), Awake and OnEnable wait until the whole build is done, as on a scene load.</summary>
        public static void BeginBuild() { buildDepth++; }
        public static void EndBuild()
        {
            if (--buildDepth > 0) return;
            while (pending.Count > 0)
            {
                MonoBehaviour[] batch = pending.ToArray();
                pending.Clear();
                foreach (MonoBehaviour mb in batch) if (mb.gameObject != null && mb.gameObject.activeInHierarchy) Activate(mb);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy)
            {
                if (buildDepth > 0) pending.Add(mb); else Activate(mb);
            }
        }

        static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Messages.Invoke(mb, "Awake"); }
            if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Messages.Invoke(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (!mb.onEnableCalled) return;
            mb.onEnableCalled = false;
            Messages.Invoke(mb, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || b.gameObject == null || !b.gameObject.activeInHierarchy || !mb.awoken) return;
            if (mb.enabled) Activate(mb); else Deactivate(mb);
        }

        /// <summary>Runs a change of activity or parent, then sends Awake/OnEnable or OnDisable where activeInHierarchy changed.</summary>
        internal static void ChangeActivity(GameObject go, Action change)
        {
            var before = Descendants(go, true).Select(g => new KeyValuePair<GameObject, bool>(g, g.activeInHierarchy)).ToList();
            change();
            foreach (var pair in before)
            {
                GameObject g = pair.Key;
                bool now = g.activeInHierarchy;
                if (now == pair.Value) continue;
                foreach (Component c in g.components.ToList())
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    if (now) { if (buildDepth > 0) pending.Add(mb); else Activate(mb); }
                    else { Deactivate(mb); StopCoroutines(mb, co => true); }
                }
            }
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float delay) { destroyQueue.Add(new KeyValuePair<Object, float>(obj, time + delay)); }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = Descendants(go, true).ToList();
                foreach (GameObject g in tree) foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Deactivate(mb);
                foreach (GameObject g in tree)
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                        if (mb.awoken) Messages.Invoke(mb, "OnDestroy");
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) Forget(mb); }
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                if (comp is MonoBehaviour mb)
                {
                    Deactivate(mb);
                    if (mb.awoken) Messages.Invoke(mb, "OnDestroy");
                    Forget(mb);
                }
                comp.destroyed = true;
                comp.gameObject?.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void Forget(MonoBehaviour mb)
        {
            StopCoroutines(mb, c => true);
            invokes.RemoveAll(i => i.Owner == mb);
            pending.Remove(mb);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine, methodName);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(c => c.Owner == owner && which(c)).ToList()) { co.Done = true; coroutines.Remove(co); }
        }

        static void Step(Coroutine co)
        {
            while (!co.Done)
            {
                IEnumerator top = co.Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); moved = false; co.Stack.Clear(); }
                if (!moved)
                {
                    if (co.Stack.Count > 0) co.Stack.Pop();
                    if (co.Stack.Count == 0) { co.Done = true; coroutines.Remove(co); }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction) || y is CustomYieldInstruction)
                {
                    co.Stack.Push((IEnumerator)y);
                    continue;
                }
                co.Wait = y;
                co.YieldFrame = frameCount;
                if (y is WaitForSeconds w) co.ResumeAt = time + w.seconds;
                return;
            }
        }

        static void ResumeCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.Done) continue;
                object w = co.Wait;
                bool ready;
                if (co.YieldFrame == frameCount) ready = false;
                else if (w is WaitForSeconds) ready = time >= co.ResumeAt;
                else if (w is Coroutine other) ready = other.Done;
                else if (w is AsyncOperation op) ready = op.isDone;
                else ready = true;
                if (ready) { co.Wait = null; Step(co); }
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = time + delay, Repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.Owner == owner && (method == null || i.Method == method)); }

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToList())
            {
                if (!invokes.Contains(i) || time < i.Due) continue;
                if (i.Repeat >= 0f) i.Due += Math.Max(i.Repeat, FrameStep * 0.5f); else invokes.Remove(i);
                if (!i.Owner.destroyed) Messages.Invoke(i.Owner, i.Method);
            }
        }

        // ---- scenes ----
        /// <summary>Adds a scene to the build list (its index is its place); build names its root objects.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : ""; }
        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        public static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject root in Roots().ToList()) if (!root.keepOnLoad) DestroyNow(root);
            LoadedScene = index;
            BeginBuild();
            try { scenes[index].Value(); }
            finally { EndBuild(); }
            foreach (GameObject g in SceneObjects().Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed && Messages.Find(mb.GetType(), "OnLevelWasLoaded", 1) != null) Messages.Invoke(mb, "OnLevelWasLoaded", index, true);
        }

        internal static AsyncOperation LoadSceneAsync(int index)
        {
            var op = new AsyncOperation { SceneIndex = index };
            loads.Add(op);
            return op;
        }

        static void RunLoads()
        {
            foreach (AsyncOperation op in loads.ToList())
            {
                op.progress = 0.9f;
                if (!op.allowSceneActivation) continue;
                loads.Remove(op);
                LoadScene(op.SceneIndex);
                op.Finish();
            }
        }

        // ---- input ----
        public static void PressKey(KeyCode key) { keysDown.Add(key); keysUp.Add(key); }
        internal static bool touching, lifting;
        internal static Vector2? touchAt;
        /// <summary>A finger touches the screen (at a point, else its middle) for a frame and is lifted in the next (a tap's touch, for Input).</summary>
        public static void Touch(Vector2? at = null) { touching = true; touchAt = at; }

        // ---- the frame ----
        public static void Frame()
        {
            RunLoads();
            deltaTime = FrameStep * Time.timeScale;
            time += deltaTime;
            unscaledTime += FrameStep;
            frameCount++;
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour mb in live)
            {
                if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                if (Messages.Invoke(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
            }
            fixedAccumulator += deltaTime;
            for (int n = 0; fixedAccumulator >= Time.fixedDeltaTime && n < 5; n++)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Call(live, "FixedUpdate");
            }
            Call(live, "Update");
            ResumeCoroutines();
            RunInvokes();
            Updated?.Invoke();
            Call(LiveBehaviours(), "LateUpdate");
            keysDown.Clear(); keysUp.Clear(); lifting = touching; touching = false;
            foreach (var d in destroyQueue.ToList()) if (time >= d.Value) { destroyQueue.Remove(d); DestroyNow(d.Key); }
            PlayerPrefs.Flush();
        }

        public static void RunFrames(int count) { for (int i = 0; i < count && !QuitRequested; i++) Frame(); }
        public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds / FrameStep)); }

        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToList())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (Component c in g.components) if (c is MonoBehaviour mb && mb.enabled && mb.awoken) list.Add(mb);
            return list;
        }

        static void Call(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour mb in live)
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled && Messages.Find(mb.GetType(), message, 0) != null)
                    Messages.Invoke(mb, message);
        }
    }
}
