// The host program: Unity's part for this game, run from a terminal. It starts the game's server stand-in in-process
// on a free loopback port unless GAME_SERVER_URL names one, keeps PlayerPrefs in GAME_PLAYERPREFS (default
// playerprefs.json here), loads LoadingScene, runs frames at a fixed delta and reads the player's commands (see
// Play.Help) from standard input until "quit".
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main()
        {
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (string.IsNullOrEmpty(url))
                url = GameServer.Server.Start(0, Path.Combine(AppContext.BaseDirectory, "server_settings.json"), Path.GetFullPath("game_server_data.json"));
            EngineHost.PlayerPrefsPath = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_PLAYERPREFS") is string p && p.Length > 0 ? p : "playerprefs.json");
            var screen = new QuitWatch(Console.Out);
            Console.SetOut(screen);
            Console.WriteLine($"server {url}, PlayerPrefs {EngineHost.PlayerPrefsPath}");
            Console.WriteLine(Play.Help);

            GameHost.Setup(url);
            Play.Launch();
            while (!screen.Quit && Console.ReadLine() is string line)
            {
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                if (!Play.Run(line)) break;
            }
            GameServer.Server.Stop();
            return 0;
        }

        // The screen: passes everything on and notices the game's own Application.Quit (the quit panel's button).
        sealed class QuitWatch : TextWriter
        {
            readonly TextWriter m_out;
            public bool Quit;
            public QuitWatch(TextWriter output) { m_out = output; }
            public override Encoding Encoding => m_out.Encoding;
            public override void Write(char value) => m_out.Write(value);
            public override void Write(string value) => m_out.Write(value);
            public override void WriteLine(string value)
            {
                Quit |= value == "Application.Quit";
                m_out.WriteLine(value);
            }
        }
    }
}
