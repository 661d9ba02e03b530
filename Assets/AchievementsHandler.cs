/*
 * Keeps a process-wide achievement list, unlocks entries as game values reach their thresholds,
 * and saves the list after every change through DataManagingUtility. InitializeAchievementsData
 * should run first: it loads the saved list, and when no save exists or the loaded list has a
 * different count than expected, it merges in entries parsed from a resource text file and saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public static class AchievementsHandler
{
	private const string 		GooglePlayIdsFilePath 						= "AchievementsData/GooglePlayIds";
	private const string 		AppStoreIdsFilePath 						= "AchievementsData/AppStoreIds";

	private static List<Achievement> _achievements 							= new List<Achievement>();
	private static	Boolean 	_areActive														= true;
	private static TextAsset	_googlePlayIds;
	private static TextAsset	_appStoreIds;
	/// <summary>
	/// Expected list size; a loaded list of any other size triggers a rebuild.
	/// </summary>
	private static int			_achievementsCount											 	= 15;

	public static void 			ShowAchievementsUI						()
	{
		if (!Social.localUser.authenticated)
			return;

		Social.ShowAchievementsUI ();
	}
		
	public static void 			ParseAchievements						(AchievementType achievementType, int currentValue)
	{
		// Example: thresholds 1, 5 and 10 of one type with currentValue 6 unlock the 1 and 5
		// entries in one call; already unlocked entries are filtered out so their points are not
		// credited again.
		List<Achievement> achievements = _achievements.FindAll(v => 
			!v.IsUnlocked &&
			v.AchievementType == achievementType &&
			v.UnlockNumber <= currentValue);

		achievements.ForEach(v => v.Unlock());

		SaveAchievements ();
	}

	public static void 			InitializeAchievementsData 				()
	{
		if (AchievementsExist()) // IF WE ALREADY HAVE ACHIEVEMENTS DATA
		{
			LoadAchievements ();

			if (_achievements.Count == _achievementsCount)
			{
				return;
			}
		}

		CreateAchievements ();
		SaveAchievements ();
	}

	private static void 		CreateAchievements 						()
	{
		InitializeIds ();

		// Only the Google Play ids text is parsed into achievements.
		AddAchievement (ConvertIdsToAchievements (_googlePlayIds.text));
	}

	private static void 		InitializeIds							()
	{
		_googlePlayIds = DataManagingUtility<TextAsset>.LoadDataFromResources<TextAsset>(GooglePlayIdsFilePath);
		_appStoreIds = DataManagingUtility<TextAsset>.LoadDataFromResources<TextAsset>(AppStoreIdsFilePath);
	
		if (_appStoreIds == null || _googlePlayIds == null)
		{
			Debug.Log ("Can't load Achievements Ids from resources!");
		}
	}

	private static IEnumerable<Achievement> ConvertIdsToAchievements 	(string ids)
	{
		// Tokens are read in groups of four: id, integer type, unlock number and unlock points;
		// None keeps empty tokens, so a doubled separator shifts every later group.
		string[] tempData = ids.Split (new string[] { "\r\n", "\n", " " }, StringSplitOptions.None);

		List<Achievement> achievements = new List<Achievement>();

		if (tempData.Length < 4)
		{
			Debug.Log ("Can't read achievements data!");
			return new List<Achievement>();
		}
		
		for (int i = 0; i < tempData.Length; i+= 4)
		{
			if (i + 3 >= tempData.Length)
				break;

			achievements.Add (new Achievement(tempData[i], (AchievementType)int.Parse (tempData[i + 1]), int.Parse (tempData[i + 2]), int.Parse (tempData[i + 3])));
		}

		return achievements;
	}

	private static void 		AddAchievement							(IEnumerable<Achievement> achievement)
	{
		// An entry is skipped when one with the same type and unlock number is already present, so
		// loaded entries keep their unlock state.
		_achievements.AddRange (achievement.Where(v => !_achievements.Exists(a => a.AchievementType == v.AchievementType && a.UnlockNumber == v.UnlockNumber)));
	}

	private static void 		SaveAchievements						()
	{
		DataManagingUtility<List<Achievement>>.SaveDataWithBinarryFormatter (_achievements, DataFileNames.AchievementsDataFileName);
	}

	private static void 		LoadAchievements						()
	{
		_achievements = DataManagingUtility<List<Achievement>>.LoadDataWithBinarryFormatter(DataFileNames.AchievementsDataFileName);
	}

	public static void			DeleteAchievementsData					()
	{
		DataManagingUtility<List<Achievement>>.ClearData (DataFileNames.AchievementsDataFileName);
	}

	private static bool			AchievementsExist						()
	{
		return DataManagingUtility<List<Achievement>>.DataExists (DataFileNames.AchievementsDataFileName);
	}
}
