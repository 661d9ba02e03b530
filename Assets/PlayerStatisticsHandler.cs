/*
 * Holds the single PlayerStatistics instance for the session, loaded or created by
 * InitializeStatisticsData, which must run before any member that reads or changes it. Most
 * mutators save the whole object straight after changing it, and several then notify achievements,
 * the leaderboard or currency listeners. Rewarded-ad successes for free coins add currency through
 * the same path.
 */
using System;

/// <summary>
/// Statistics handler.
/// Data managing: SaveStatistics() and LoadStatistics();
/// Method Invoking: IncrementStat();
/// </summary>
public static class PlayerStatisticsHandler
{
    private static int _rewardForVideoWatching = 100;
    private static PlayerStatistics _playerStatistics;

    private static bool _loadIsSuccess;

    public static PlayerStatistics PlayerStatistics
    {
        get
        {
            return _playerStatistics;
        }
    }

    /// <summary>
    /// A missing file and a load that returns null both end in fresh zeroed statistics, written at
    /// once.
    /// </summary>
    public static void InitializeStatisticsData()
    {
       
        UnityAds.OnSuccess += ProceedRewardedVideo;

        if (StatisticsExist())
        {
            LoadStatistics();
            if (_loadIsSuccess)
            {
                return;
            }
        }

        _playerStatistics = new PlayerStatistics();
        SaveStatistics();
    }

    public static void IncrementScoredGoals()
    {
        _playerStatistics.ScoredGoals++;
        SaveStatistics();

        AchievementsHandler.ParseAchievements(AchievementType.Score, _playerStatistics.ScoredGoals);
    }

    public static void IncrementMatchVictories()
    {
        _playerStatistics.MatchVictories++;
        SaveStatistics();

        AchievementsHandler.ParseAchievements(AchievementType.MatchVictories, _playerStatistics.MatchVictories);
    }

    public static void IncrementTournamentVictories()
    {
        _playerStatistics.TournamentVictories++;
        SaveStatistics();

        AchievementsHandler.ParseAchievements(AchievementType.TournamentVictories, _playerStatistics.TournamentVictories);
    }

    public static void IncrementParticipations()
    {
        _playerStatistics.Participations++;
        SaveStatistics();
    }

    public static void IncrementShots()
    {
        _playerStatistics.Shots++;
        SaveStatistics();
    }

    public static void IncrementMisses()
    {
        _playerStatistics.Misses++;
        SaveStatistics();
    }

    public static void UpdateAccuracy()
    {
        // Multiplies in int before the float division: 3 goals from 8 shots gives 300 / 8 = 37.5,
        // stored as 37.
        _playerStatistics.Accuracy = (int)(100 * _playerStatistics.ScoredGoals / (_playerStatistics.Shots * 1f));
        SaveStatistics();
    }

    /// <summary>
    /// Not saved here; the new value reaches the file with the next call that saves.
    /// </summary>
    public static void SetPoints(int value)
    {
        _playerStatistics.Points = value;
    }

    /// <summary>
    /// The leaderboard receives the increment, not the new total.
    /// </summary>
    public static void IncrementTotalScore(int value)
    {
        _playerStatistics.TotalScore += value;
        SaveStatistics();

        LeaderBoardHandler.UpdateLeaderBoard(value);
    }

    public static void SetCurrentCupTournament(Tournament tournament)
    {
        _playerStatistics.CurrentCupTournament = tournament;
        SaveStatistics();
    }

    public static void SetCurrentLeageTournament(Tournament tournament)
    {
        _playerStatistics.CurrentLeageTournament = tournament;
        SaveStatistics();
    }

    public static Tournament GetCurrentCupTournament()
    {
        return _playerStatistics.CurrentCupTournament;
    }

    public static Tournament GetCurrentLeageTournament()
    {
        return _playerStatistics.CurrentLeageTournament;
    }

    public static event Action OnCurrencyCountChanged;

    /// <summary>
    /// Negative values spend currency, as unlocking a tournament does; listeners run before the
    /// save and read the new count.
    /// </summary>
    public static void IncrementCurrencyCount(int value)
    {
        _playerStatistics.CurrencyCount += value;

        if (OnCurrencyCountChanged != null)
        {
            OnCurrencyCountChanged();
        }
        
        SaveStatistics();
    }

    /// <summary>
    /// Only the free-coins reason pays, adding 100 through IncrementCurrencyCount so the display
    /// and the file both update.
    /// </summary>
    static void ProceedRewardedVideo(WatchAdReason reason)
    {
        if (reason != WatchAdReason.FreeCoins)
        {
            return;
        }

        IncrementCurrencyCount(_rewardForVideoWatching);
    }

    /// <summary>
    /// True also when the count equals the value exactly.
    /// </summary>
    public static bool HasEnoughCurrencyCount(int value)
    {
        return value <= _playerStatistics.CurrencyCount;
    }

    public static int GetCurrencyCount()
    {
        return _playerStatistics.CurrencyCount;
    }

    private static void SaveStatistics()
    {
        DataManagingUtility<PlayerStatistics>.SaveDataWithBinarryFormatter(_playerStatistics, DataFileNames.PlayerStatisticsDataFileName);
    }

    private static void LoadStatistics()
    {
        _playerStatistics = DataManagingUtility<PlayerStatistics>.LoadDataWithBinarryFormatter(DataFileNames.PlayerStatisticsDataFileName);
        // Any null result counts as a failed load.
        _loadIsSuccess = !(_playerStatistics == null);
    }

    /// <summary>
    /// Removes only the file; the statistics in memory stay, and any later save writes them back.
    /// </summary>
    public static void DeleteStatisticsData()
    {
        DataManagingUtility<PlayerStatistics>.ClearData(DataFileNames.PlayerStatisticsDataFileName);
    }

    private static bool StatisticsExist()
    {
        return DataManagingUtility<PlayerStatistics>.DataExists(DataFileNames.PlayerStatisticsDataFileName);
    }
}
