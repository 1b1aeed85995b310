/*
 * Starts the game as the engine would: the game server stand-in on its port, then the "main"
 * scene, then frames until the game reaches its menu (and a few seconds more, for the first batch)
 * or shows the error dialog. The engine
 * stand-in prints the game's log. With --no-server the server is left out, so the boot fails
 * and ends in the error dialog.
 */
using System;
using System.Linq;
using System.Threading;
using Elravan.Gui;
using Evtedor;
using Evtedor.Gui.Controllers;
using UnityEngine;
using UnityEngine.Headless;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            bool withServer = !args.Contains("--no-server");
            GameServer.GameServer server = null;
            if (withServer)
            {
                server = new GameServer.GameServer(GameServer.GameServer.DefaultPort, Host.AssetsRoot);
                server.Start();
                Console.WriteLine("Game server stand-in on " + server.BaseUrl);
            }
            try
            {
                Host.RegisterScene("main", MainScene.Build);
                var outcome = Run(TimeSpan.FromSeconds(60));
                Console.WriteLine(outcome);
                return outcome.StartsWith("Menu") ? 0 : 1;
            }
            finally
            {
                if (server != null)
                {
                    server.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads the main scene and runs frames until the location is loaded (the game then in its
        /// menu) or the error dialog is open; tells which, with the dialog's text.
        /// </summary>
        public static string Run(TimeSpan limit)
        {
            bool loaded = false;
            Host.LoadScene("main");
            Application.logMessageReceived += (text, stack, type) => loaded |= text == "Location loaded";
            var deadline = DateTime.UtcNow + limit;
            while (DateTime.UtcNow < deadline)
            {
                Host.RunFrame();
                var dialog = GuiManagerBase.Current != null ? GuiManagerBase.Current.TryGet<SimpleDialog>() : null;
                if (dialog != null)
                {
                    return "Error dialog: " + Text(dialog._title) + " / " + Text(dialog._controls != null ? dialog._controls._textMiddle : null);
                }
                if (loaded)
                {
                    // A few more seconds in the menu, for the first batch and the services its
                    // answer brings.
                    var settled = DateTime.UtcNow.AddSeconds(3);
                    while (DateTime.UtcNow < settled)
                    {
                        Host.RunFrame();
                        Thread.Sleep(5);
                    }
                    return "Menu reached: game state " + GameStateManager.GameState;
                }
                Thread.Sleep(5);
            }
            return "Neither menu nor error dialog after " + limit.TotalSeconds + " s";
        }

        private static string Text(UnityEngine.UI.Text text)
        {
            return text != null ? text.text : "(no text)";
        }
    }
}
