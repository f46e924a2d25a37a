using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Game.Tests
{
    /// <summary>A new player process: the engine reset and the game's static state back to how it was first loaded.</summary>
    public static class Fresh
    {
        /// <summary>The save folders made and not yet removed; the last ones go when the test run ends.</summary>
        static readonly List<string> made = new List<string>();
        static Fresh() { AppDomain.CurrentDomain.ProcessExit += (s, e) => RemoveSaves(); }

        public static string DataDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            made.Add(dir);
            return dir;
        }

        static void RemoveSaves(params string[] keep)
        {
            foreach (string dir in made.Except(keep).ToList()) { Directory.Delete(dir, true); made.Remove(dir); }
        }

        /// <summary>Boots as the Host does, with empty save data.</summary>
        public static void Boot() { EndLastProcess(null); ResetStatics(); Host.Player.Start(DataDir()); }

        /// <summary>The engine alone, with no scene, saving under dataDir (a new one when null).</summary>
        public static string Engine(string dataDir = null)
        {
            EndLastProcess(dataDir);
            ResetStatics();
            dataDir = dataDir ?? DataDir();
            UnityEngine.StandIn.Engine.Reset(dataDir, Path.Combine(RepoRoot(), "Resources"));
            return dataDir;
        }

        /// <summary>The last test's objects end (OnDisable, OnDestroy) while its static state is still there; then its save
        /// folders go, less the one that the next start keeps.</summary>
        static void EndLastProcess(string keep)
        {
            UnityEngine.StandIn.Engine.Reset(DataDir(), null);
            RemoveSaves(keep, UnityEngine.Application.persistentDataPath);
        }

        public static string RepoRoot()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return d.FullName;
            throw new DirectoryNotFoundException("Game.csproj");
        }

        class Initial { public FieldInfo Field; public object Value; public object[] Items; }
        static List<Initial> initial;

        /// <summary>Every static field of the game's classes gets back the value it had when the class was first
        /// initialised (a collection its first contents), as in a new process.</summary>
        static void ResetStatics()
        {
            if (initial == null)
            {
                initial = new List<Initial>();
                foreach (Type t in typeof(GameEvent).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                {
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsLiteral) continue;
                        object v = f.GetValue(null);
                        object[] items = null;
                        if (v is IDictionary d) { items = new object[d.Count]; int n = 0; foreach (DictionaryEntry e in d) items[n++] = e; }
                        else if (v is IList l) items = l.Cast<object>().ToArray();
                        initial.Add(new Initial { Field = f, Value = v, Items = items });
                    }
                }
            }
            foreach (Initial i in initial)
            {
                if (!i.Field.IsInitOnly) i.Field.SetValue(null, i.Value);
                if (i.Value is IDictionary d) { d.Clear(); foreach (DictionaryEntry e in i.Items) d[e.Key] = e.Value; }
                else if (i.Value is IList l && !l.IsFixedSize) { l.Clear(); foreach (object o in i.Items) l.Add(o); }
            }
        }
    }
}
