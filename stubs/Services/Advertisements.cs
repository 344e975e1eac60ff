// Stands in for Unity Ads (UnityEngine.Advertisements, the 2.x/3.x API): ads are ready once Initialize was called;
// Show(placement) only prints; Show(placement, options) prints and reports Finished to options.resultCallback on
// the next frame (NextFrame), after the call has returned.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isShowing { get { return false; } }

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Console.Out.WriteLine("Advertisement.Initialize gameId=" + gameId + " testMode=" + testMode);
        }

        public static bool IsReady() { return initialized; }

        public static bool IsReady(string placementId) { return initialized; }

        public static void Show(string placementId) { Console.Out.WriteLine("Advertisement.Show placement=" + placementId); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.Out.WriteLine("Advertisement.Show placement=" + placementId);
            ShowResult result = initialized ? ShowResult.Finished : ShowResult.Failed;
            NextFrame.Post(() => { if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result); });
        }
    }
}
