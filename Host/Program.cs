// The start's command line: reads typed commands as the player's touches and keys.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

namespace Host
{
    public static class Program
    {
        const string Help = "commands: tap <path> | type <path> <text> | swipe up|down|left|right | escape | wait <seconds> | show | log on|off | quit";

        public static int Main(string[] args)
        {
            string data = args.Length > 1 && args[0] == "--data" ? args[1]
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RunnerGame");
            Player.Start(data);
            Engine.RunFrames(1);
            Console.WriteLine("started; " + Help);
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(new[] { ' ' }, 2);
                string arg = words.Length > 1 ? words[1].Trim() : "";
                switch (words[0].ToLowerInvariant())
                {
                    case "": break;
                    case "tap": Console.WriteLine(Player.Tap(arg) ? "tapped " + arg : "nothing to tap at " + arg); break;
                    case "type":
                        string[] pt = arg.Split(new[] { ' ' }, 2);
                        Console.WriteLine(Player.Type(pt[0], pt.Length > 1 ? pt[1] : "") ? "typed into " + pt[0] : "no input field at " + pt[0]);
                        break;
                    case "swipe": Console.WriteLine(Player.Swipe(arg) ? "swiped " + arg : Help); break;
                    case "escape": Player.Escape(); Console.WriteLine("escape"); break;
                    case "wait":
                        Player.Wait(float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float s) ? s : 1f);
                        Console.WriteLine("waited " + (s > 0 ? s : 1f) + " s");
                        break;
                    case "show": Console.Write(Player.Show()); break;
                    case "log": UnityEngine.Debug.Verbose = arg != "off"; break;
                    case "quit": Application.Quit(); break;
                    default: Console.WriteLine(Help); break;
                }
            }
            PlayerPrefs.Save();
            return 0;
        }
    }
}
