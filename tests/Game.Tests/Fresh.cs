using System;
using System.IO;
using UnityEngine.StandIn;

namespace Game.Tests
{
    /// <summary>A new player process with empty save data: the start, as the Host does it.</summary>
    public static class Fresh
    {
        public static string DataDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static void Boot() { Host.Player.Start(DataDir()); }

        /// <summary>The engine alone, with no scene, for rules that need only the frame loop.</summary>
        public static void Engine() { UnityEngine.StandIn.Engine.Reset(DataDir(), null); }
    }
}
