// The start: what the Unity player does for the game. It boots the engine stand-in with the game's scene list
// (Host/Scenes/<name>.json, one file a scene, in build order), loads the first scene and runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;

namespace Host
{
    public static class Player
    {
        /// <summary>The scenes in build order: the boot scene is index 0.</summary>
        public static readonly string[] SceneList = { "Boot", "Menu", "RowingLevelModel" };

        /// <summary>Starts the game as the player would: saves under dataDir, data from the repo's Resources/.</summary>
        public static void Start(string dataDir)
        {
            Assembly.Load("Game");
            Engine.Reset(dataDir, FindResources());
            string scenes = Path.Combine(AppContext.BaseDirectory, "Scenes");
            foreach (string name in SceneList)
            {
                string file = Path.Combine(scenes, name + ".json");
                Engine.AddScene(name, () => PrefabFile.BuildScene(file));
            }
            Engine.LoadScene(0);
        }

        static string FindResources()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return Path.Combine(d.FullName, "Resources");
            return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
        }

        /// <summary>A finger's tap on the object at that hierarchy path: a frame with the touch (on the screen where the main camera
        /// sees an object in the world), then the click and a frame.</summary>
        public static bool Tap(string path)
        {
            GameObject target = Engine.FindPath(path);
            // The finger touches the screen for a frame (an object in the world, under no canvas, where the main camera sees it),
            // then the lifted finger clicks, as the event system reports it.
            Camera main = UnityEngine.Object.FindObjectsOfType<Camera>().LastOrDefault(c => c.enabled && c.CompareTag("MainCamera")); // the latest scene's
            bool world = target != null && target.GetComponentInParent<Canvas>() == null && main != null;
            Engine.Touch(world ? main.WorldToScreenPoint(target.transform.position) : null);
            Engine.Frame();
            bool handled = target != null && ExecuteEvents.Tap(target);
            Engine.Frame();
            return handled;
        }

        /// <summary>Types text into the input field at that path (the on-screen keyboard's result), then one frame.</summary>
        public static bool Type(string path, string text)
        {
            UnityEngine.UI.InputField field = Engine.FindPath(path)?.GetComponent<UnityEngine.UI.InputField>();
            if (field != null) field.text = text;
            Engine.Frame();
            return field != null;
        }

        /// <summary>A finger's swipe as the device's gesture input reports it: its direction to BRAREDORInterface.HandleSwipe, then a frame.</summary>
        public static bool Swipe(string direction)
        {
            if (!Enum.TryParse(direction, true, out VelreNixSDK.Direction dir) || !Enum.IsDefined(dir)) return false;
            // The gesture input's call reaches the game as the player's message does: an exception is logged, not raised.
            try { BRAREDORInterface.HandleSwipe((int)dir); } catch (Exception e) { Debug.LogException(e); }
            Engine.Frame();
            return true;
        }

        public static void Escape()
        {
            Engine.PressKey(KeyCode.Escape);
            Engine.Frame();
        }

        public static void Wait(float seconds) { Engine.RunSeconds(seconds); }

        /// <summary>What the screen shows: each active object by path, with what its components show (texts, toggles, sliders, images).</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (GameObject root in Engine.Roots().Where(r => r.activeInHierarchy)) Describe(root.transform, root.name, sb);
            return sb.ToString();
        }

        static readonly string[] shown = { "text", "isOn", "value", "sprite", "fillAmount", "interactable" };

        static void Describe(Transform t, string path, StringBuilder sb)
        {
            var parts = new List<string>();
            foreach (Component c in t.GetComponents<Component>())
            {
                if (c is Transform) continue;
                var values = new List<string>();
                foreach (string member in shown)
                {
                    PropertyInfo p = c.GetType().GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
                    if (p == null || p.GetIndexParameters().Length > 0) continue;
                    object v = p.GetValue(c);
                    values.Add(member + "=" + (v is UnityEngine.Object o ? (o ? o.name : "none") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)));
                }
                parts.Add(values.Count > 0 ? c.GetType().Name + "(" + string.Join(", ", values) + ")" : c.GetType().Name);
            }
            sb.Append(path);
            if (parts.Count > 0) sb.Append("  [").Append(string.Join("; ", parts)).Append(']');
            sb.AppendLine();
            foreach (Transform child in t)
                if (child.gameObject.activeSelf) Describe(child, path + "/" + child.name, sb);
        }
    }
}
