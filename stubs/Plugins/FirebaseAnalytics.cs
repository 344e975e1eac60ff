// Stands in for Firebase Analytics (Firebase.Analytics.FirebaseAnalytics): each event is printed, not sent.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) { Print(name, ""); }
        public static void LogEvent(string name, string parameterName, int parameterValue) { Print(name, " " + parameterName + "=" + parameterValue); }
        public static void LogEvent(string name, string parameterName, long parameterValue) { Print(name, " " + parameterName + "=" + parameterValue); }
        public static void LogEvent(string name, string parameterName, double parameterValue) { Print(name, " " + parameterName + "=" + parameterValue); }
        public static void LogEvent(string name, string parameterName, string parameterValue) { Print(name, " " + parameterName + "=" + parameterValue); }

        /// <summary>
        /// Names and values are not held to Firebase's length and character checks on events.
        /// </summary>
        static void Print(string name, string parameter) { Console.Out.WriteLine("FirebaseAnalytics.LogEvent " + name + parameter); }
    }
}
