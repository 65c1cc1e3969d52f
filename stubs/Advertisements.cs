// Stand-in for Unity Ads (UnityEngine.Advertisements): a plain replacement, not the ad service.
// An advert is ready at once and shows nothing; Show hands the viewer's outcome to the callback.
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
        // The viewer's outcome: Finished unless a test sets another.
        public static ShowResult resultado = ShowResult.Finished;

        public static bool IsReady()
        {
            return true;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            options.resultCallback(resultado);
        }
    }
}
