// Stands in for UnityEngine.Application, Screen, SleepTimeout and Debug: what the player and the device report.
using System;

namespace UnityEngine
{
    public class Application
    {
        /// <summary>
        /// Only prints the URL to the console, unlike Unity, which opens it in the browser or in
        /// the app that handles it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Runtime.SendAll("OnApplicationQuit");
        }

        public static string loadedLevelName => Runtime.s_sceneName;
    }

    public sealed class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        internal static void Reset() { width = 720; height = 1280; sleepTimeout = SleepTimeout.SystemSetting; }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }
}
