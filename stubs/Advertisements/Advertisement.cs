// Stand-in for UnityEngine.Advertisements, the ad service: no ads are fetched. Placements are
// ready once initialized while the phone is online; Show prints the placement and reports
// Finished, or the result that GAME_AD_RESULT names (Skipped, Failed).
using System;
using UnityEngine;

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

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady(string placementId) =>
            initialized && Application.internetReachability != NetworkReachability.NotReachable;

        public static void Show(string placementId) => Show(placementId, null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Engine.Print("ad: " + placementId);
            var result = Enum.TryParse(Environment.GetEnvironmentVariable("GAME_AD_RESULT"), out ShowResult r) ? r : ShowResult.Finished;
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
