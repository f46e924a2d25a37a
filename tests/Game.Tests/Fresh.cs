using System;
using System.IO;
using System.Reflection;

namespace Game.Tests
{
    /// <summary>A new player process: the engine reset and the game's singletons forgotten, as after a restart.</summary>
    public static class Fresh
    {
        public static string DataDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Boots as the Host does, with empty save data.</summary>
        public static void Boot() { ForgetSingletons(); Host.Player.Start(DataDir()); }

        /// <summary>The engine alone, with no scene, saving under dataDir (a new one when null).</summary>
        public static string Engine(string dataDir = null)
        {
            ForgetSingletons();
            dataDir = dataDir ?? DataDir();
            UnityEngine.StandIn.Engine.Reset(dataDir, Path.Combine(RepoRoot(), "Resources"));
            return dataDir;
        }

        public static string RepoRoot()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return d.FullName;
            throw new DirectoryNotFoundException("Game.csproj");
        }

        /// <summary>Clears every static field of a game class that holds an instance of that class (its singleton).</summary>
        static void ForgetSingletons()
        {
            foreach (Type t in typeof(GameEvent).Assembly.GetTypes())
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly && !t.IsGenericTypeDefinition && f.FieldType == t) f.SetValue(null, null);
        }
    }
}
