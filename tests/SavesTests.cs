/*
 * The binary saves: a cup's data written and read back by DataManagingUtility in the game's folder
 * inside the persistent data folder, and the cup's save marker cleared when the cup is deleted;
 * the achievements saved before an update.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit never runs tests of one collection in parallel, so these tests, which write into the
/// shared persistent data folder, run one at a time.
/// </summary>
[Collection("PersistentData")]
public class SavesTests
{
    /// <summary>
    /// The name keeps its leading slash because it is appended straight onto the game folder's
    /// path, as the path test shows.
    /// </summary>
    private const string FileName = "/Cup_save_test.binary";

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test.
    /// </summary>
    public SavesTests()
    {
        TestDataFolder.Use();
    }

    [Fact]
    public void SaveAndLoadKeepsTheCupData()
    {
        // Four teams; i % 3 gives 1, 2, 0 and 1 as the last argument.
        var teams = Enumerable.Range(1, 4).Select(i => new Team(i, "Team " + i, "T" + i, i % 3)).ToArray();
        var group = new Group<Team>(teams, CupParameters.TeamsInGroup);
        group.Matches[0].SimulateMatch(MatchResult.Won, 2, 0);
        var data = new CupData
        {
            AllTeams = teams,
            UserTeam = teams[0],
            CurrentMatch = group.Matches[1],
            UserTeamGroup = group,
            Groups = new[] { group },
            PlayOffStages = new PlayOffStage<Team>[3],
            CurrentGroupMatchNumber = 1,
            IsActive = true,
            CupFeatures = new CupFeatures
            {
                TournamentType = Tournament.Pro,
                GroupsCount = 1,
                LasTournamentResult = TournamentResult.Gold
            }
        };

        DataManagingUtility<CupData>.SaveDataWithBinarryFormatter(data, FileName);
        var loaded = DataManagingUtility<CupData>.LoadDataWithBinarryFormatter(FileName);
        // The save is cleared before the asserts, so a failing assert leaves no save file behind
        // for the next test.
        DataManagingUtility<CupData>.ClearData(FileName);

        Assert.Equal(teams.Select(t => t.Name), loaded.AllTeams.Select(t => t.Name));
        var played = loaded.Groups[0].Matches[0];
        Assert.Equal((MatchResult.Won, 2, 0), (played.Result, played.HomeScore, played.GuestScore));
        // The first team's 3 points come from the 2-0 win simulated in the group's first match.
        Assert.Equal(3, loaded.AllTeams[0].Points);
        Assert.Equal((1, true), (loaded.CurrentGroupMatchNumber, loaded.IsActive));
        var features = loaded.CupFeatures;
        Assert.Equal((Tournament.Pro, TournamentResult.Gold), (features.TournamentType, features.LasTournamentResult));
        // The cup finds the user's team and match by reference, so they must still be the objects
        // inside the loaded group.
        Assert.Same(loaded.UserTeamGroup, loaded.Groups[0]);
        Assert.Same(loaded.UserTeam, loaded.Groups[0].Teams[0]);
        Assert.Same(loaded.CurrentMatch, loaded.Groups[0].Matches[1]);
        Assert.False(DataManagingUtility<CupData>.DataExists(FileName));
    }

    [Fact]
    public void DeletingTheCupClearsItsSaveMarker()
    {
        var cup = new Cup();
        DataManagingUtility<CupData>.SaveDataWithBinarryFormatter(new CupData(), DataFileNames.CupDataFileName);
        // The private marker setter is reached by reflection. With a cup save on disk, it leaves
        // the marker at 1.
        typeof(Cup).GetMethod("SetCupStateMarker", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cup, null);
        Assert.Equal(1, cup.CupMarker);

        cup.DeleteCompetition();

        Assert.Equal(0, cup.CupMarker);
        Assert.False(DataManagingUtility<CupData>.DataExists(DataFileNames.CupDataFileName));
    }

    [Fact]
    public void SavesLieInTheGameFolderInsideThePersistentDataFolder()
    {
        DataManagingUtility<int>.SaveDataWithBinarryFormatter(1, FileName);

        // The expected path is the persistent data folder joined with Freekick2017, with the file
        // name appended as it stands.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Freekick2017") + FileName));
        DataManagingUtility<int>.ClearData(FileName);
    }

    [Fact]
    public void AchievementsSavedBeforeAnUpdateKeepTheirStateAndGainOnlyTheNewOnes()
    {
        PlayerStatisticsHandler.InitializeStatisticsData();
        var unlocked = new Achievement("achievement_score_10", AchievementType.Score, 10, 10);
        unlocked.Unlock();
        // A single achievement, already unlocked, plays the part of a save made before the update.
        DataManagingUtility<List<Achievement>>.SaveDataWithBinarryFormatter(new List<Achievement> { unlocked }, DataFileNames.AchievementsDataFileName);

        // Two launches after the update.
        AchievementsHandler.InitializeAchievementsData();
        // The second launch must not add the new achievements again. Fifteen distinct type and
        // number pairs among 15 entries means there are no duplicates.
        AchievementsHandler.InitializeAchievementsData();

        var saved = DataManagingUtility<List<Achievement>>.LoadDataWithBinarryFormatter(DataFileNames.AchievementsDataFileName);
        DataManagingUtility<List<Achievement>>.ClearData(DataFileNames.AchievementsDataFileName);
        Assert.Equal(15, saved.Select(a => (a.AchievementType, a.UnlockNumber)).Distinct().Count());
        Assert.Equal(15, saved.Count);
        // Only the achievement from the old save is unlocked; every added one is locked.
        Assert.Equal(new[] { (AchievementType.Score, 10) }, saved.Where(a => a.IsUnlocked).Select(a => (a.AchievementType, a.UnlockNumber)));
    }
}
