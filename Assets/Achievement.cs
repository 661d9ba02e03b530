/*
 * Serializable record of one achievement: its store id, type, threshold and point reward, plus an
 * unlocked flag that Unlock sets while crediting the points and reporting completion.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
public class Achievement
{
	private string				_storeId;

	public Achievement (string id, AchievementType achievementType, int unlockNumber, int unlockPoints)
	{
		_storeId = id;

		AchievementType = achievementType;
		UnlockNumber = unlockNumber;
		UnlockPoints = unlockPoints;

		IsUnlocked = false;
	}

	public AchievementType 		AchievementType			{ get; private set; }
	public int 					UnlockNumber 			{ get; private set; }
	public bool 				IsUnlocked 				{ get; private set; }
	public int					UnlockPoints			{ get; private set; }

	public void 				Unlock					()
	{
		IsUnlocked = true;

		PlayerStatisticsHandler.IncrementTotalScore (UnlockPoints);

		// Progress 100 marks the achievement as complete on the social platform, and the report's
		// result is ignored.
		Social.ReportProgress (_storeId, 100, success => {});
	}
}
