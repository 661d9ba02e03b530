/*
 * Stand-in for Google Play Games' PlayGamesPlatform: it is the engine's local social platform, and
 * Activate makes it the active one for Social.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        private static bool _debugLogEnabled;
        private static PlayGamesPlatform _instance;

        public static bool DebugLogEnabled
        {
            get { return _debugLogEnabled; }
            set { _debugLogEnabled = value; }
        }

        public static PlayGamesPlatform Activate()
        {
            if (_instance == null)
            {
                _instance = new PlayGamesPlatform();
            }

            Social.Active = _instance;
            Debug.Log("Google Play Games: activated as the social platform");
            return _instance;
        }
    }
}
