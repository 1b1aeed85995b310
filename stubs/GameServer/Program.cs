/*
 * Runs the game server stand-in until Enter is pressed: port from the first argument or
 * MH_SERVER_PORT, else the port the shipped config names; the game's Assets folder is found
 * beside MH.sln.
 */
using System;
using System.IO;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("MH_SERVER_PORT");
            int port = string.IsNullOrEmpty(setting) ? GameServer.DefaultPort : int.Parse(setting);
            using (var server = new GameServer(port, FindAssets()))
            {
                server.Requested += line => Console.WriteLine(line);
                server.Start();
                Console.WriteLine("Game server stand-in on " + server.BaseUrl + "; Enter stops it.");
                Console.ReadLine();
            }
        }

        /// <summary>
        /// 001_MH/Assets of the checkout this runs from.
        /// </summary>
        public static string FindAssets()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    if (File.Exists(Path.Combine(dir.FullName, "MH.sln")))
                    {
                        return Path.Combine(dir.FullName, "001_MH", "Assets");
                    }
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "001_MH", "Assets");
        }
    }
}
