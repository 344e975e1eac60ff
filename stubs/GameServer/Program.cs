// Stands in for the game's server as a program:
//   dotnet run --project stubs/GameServer -- [port [dataPath]]
// The port comes from the argument, else GAME_SERVER_PORT, else server_settings.json (0 = a free port).
// The data file (accounts, used coupons) defaults to server_data.json next to the program.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;

namespace GameServer {
    public static class Program {
        public static void Main(string[] args) {
            string settingsPath = Path.Combine(AppContext.BaseDirectory, "server_settings.json");
            string dataPath = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "server_data.json");

            string portText = args.Length > 0 && args[0].Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            if (string.IsNullOrEmpty(portText)) {
                Hashtable settings = (Hashtable)DDMiniJSON.JsonDecode(File.ReadAllText(settingsPath));
                portText = settings["port"].ToString();
            }

            // Only the base URL goes to the output, so a script can read it.
            Console.WriteLine(Server.Start(int.Parse(portText, CultureInfo.InvariantCulture), settingsPath, dataPath));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
