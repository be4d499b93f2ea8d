// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which is not rebuilt: once
// initialized an ad is always ready, "plays" at once as a line on standard output and finishes.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId) { initialized = true; }
        public static bool IsReady() { return initialized; }
        public static bool IsReady(string placementId) { return initialized; }
        public static void Show() { Console.WriteLine("[ad: video]"); }
        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[ad: " + placementId + "]");
            options.resultCallback(ShowResult.Finished);
        }
    }
}

// Stand-in for the Tappx banner SDK, which is not rebuilt: a banner request prints a line.
namespace TappxSDK
{
    public class TappxSettings
    {
        public enum POSITION_BANNER { TOP, BOTTOM }
    }
}

public class TappxManagerUnity
{
    public static TappxManagerUnity instance = new TappxManagerUnity();

    public void show(TappxSDK.TappxSettings.POSITION_BANNER position, bool mrec)
    {
        System.Console.WriteLine("[banner ad: " + position + "]");
    }
}
