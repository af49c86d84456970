// Stand-in for the Unity Ads service (UnityEngine.Advertisements.Advertisement): a stand-in; no ads are shown.
// Initialised and ready while EngineHost.AdsReady (default true); Show reports Finished to the callback at once
// (Failed when the host says ads are not ready).
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        internal static bool hostReady = true;
        private static string initializedGameId;

        static Advertisement()
        {
            EngineHost.AddResetHook(delegate
            {
                hostReady = true;
                initializedGameId = null;
            });
        }

        /// <summary>The id passed to Initialize (null before).</summary>
        public static string gameId
        {
            get { return initializedGameId; }
        }

        public static bool isInitialized
        {
            get { return hostReady; }
        }

        public static bool isSupported
        {
            get { return true; }
        }

        public static void Initialize(string gameId)
        {
            initializedGameId = gameId;
        }

        public static bool IsReady(string placementId)
        {
            return hostReady;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(hostReady ? ShowResult.Finished : ShowResult.Failed);
            }
        }
    }
}
