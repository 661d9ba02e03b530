/*
 * Reports a score to one fixed leaderboard id and shows the platform leaderboard UI only for an
 * authenticated local user; the report result is only logged.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public static class LeaderBoardHandler
{
	private const string 	LeaderBoardId				= "LEADERBOARD_ID";

	public static void 		UpdateLeaderBoard			(int value)
	{
		Social.ReportScore (value, LeaderBoardId, result => 
			{
				Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
			});
	}

	public static void 		ShowLeaderBoardUI			()
	{
		if (!Social.localUser.authenticated)
			return;

		Social.ShowLeaderboardUI ();
	}
}
