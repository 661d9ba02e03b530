/*
 * Stand-in for Unity Ads' Advertisement: after Initialize every placement is ready, and a shown
 * video plays to the end at once (its callback gets ShowResult.Finished).
 */
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static string _gameId;
        private static bool _isInitialized;

        public static string gameId
        {
            get { return _gameId; }
        }

        public static bool isInitialized
        {
            get { return _isInitialized; }
        }

        public static void Initialize(string gameId, bool testMode)
        {
            _gameId = gameId;
            _isInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return _isInitialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads: " + placementId + " shown to the end");
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
