/*
 * Stand-in for Unity's local social platform: reports succeed, and they and the achievements and
 * leaderboard views are logged.
 */
using System;

namespace UnityEngine.SocialPlatforms
{
    public class Local : ISocialPlatform
    {
        private readonly LocalUser _localUser = new LocalUser();

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        /// <summary>
        /// Succeeds even before sign-in, while Unity's local platform first requires an
        /// authenticated user.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log(string.Format("Social: ReportProgress {0} {1}", achievementID, progress));
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log(string.Format("Social: ReportScore {0} {1}", board, score));
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Social: ShowAchievementsUI");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Social: ShowLeaderboardUI");
        }
    }
}
