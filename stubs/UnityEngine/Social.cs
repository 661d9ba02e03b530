/*
 * Stand-in for Unity's Social: forwards to the active platform, which is the local one unless a
 * platform stand-in sets Active.
 */
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Always starts as the local platform; Unity's default depends on the build target, such
        /// as Game Center on iOS.
        /// </summary>
        private static ISocialPlatform _active = new Local();

        public static ISocialPlatform Active
        {
            get { return _active; }
            set { _active = value; }
        }

        public static ILocalUser localUser
        {
            get { return _active.localUser; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            _active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            _active.ReportScore(score, board, callback);
        }

        public static void ShowAchievementsUI()
        {
            _active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            _active.ShowLeaderboardUI();
        }
    }
}
