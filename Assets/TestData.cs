/*
 * Builds a fixed set of sample data that UIController uses in its auto-work mode. The data holder
 * is filled with teams, seasons, finalists, countries, rankings and one player statistic. A Cup
 * takes its teams from that holder, and a CupFeatures takes its team names from the same team
 * list. The constructor fills everything at once in a set order, and the read-only properties
 * return the stored fields. ContentProvider, PlayerStatistics and GameManager are only constructed
 * with their defaults.
 */
using Assets.Content.Scripts.Core.UI;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;
using Assets.Content.Scripts.System.ServerProvider.ServerRequest;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using System.Collections.Generic;

public class TestData
{
    /// <summary>
    /// Assigned by InitCupFeatures, the last step of the constructor.
    /// </summary>
    private CupFeatures _testCupFeatures;
    /// <summary>
    /// Holds the last array GetNames built, which is the same array that
    /// CupFeatures.CompetitionTeams receives.
    /// </summary>
    private string[] _testTeamsNames;

    private DataBaseHolder _testData = new DataBaseHolder();

    private Cup _testCup = new Cup();

    private ContentProvider _testContentProvider = new ContentProvider();

    private PlayerStatistics _testPlayerStatistics = new PlayerStatistics();

    /// <summary>
    /// Created with new, not looked up, so it is a different object from the scene GameManager that
    /// UIController's Start initializes.
    /// </summary>
    private GameManager _testGameManager = new GameManager();

    /// <summary>
    /// Each property here backs one UIController accessor in auto-work mode; this one is returned
    /// by GetData.
    /// </summary>
    public DataBaseHolder DataBaseHolder
    {
        get
        {
            return _testData;
        }
    }

    public Cup Cup
    {
        get
        {
            return _testCup;
        }
    }

    public ContentProvider ContentProvider
    {
        get
        {
            return _testContentProvider;
        }
    }

    public PlayerStatistics PlayerStatistics
    {
        get
        {
            return _testPlayerStatistics;
        }
    }

    public CupFeatures CupFeatures
    {
        get
        {
            return _testCupFeatures;
        }
    }

    public GameManager GameManager
    {
        get
        {
            return _testGameManager;
        }
    }

    /// <summary>
    /// The order matters. InitDB fills TeamsList before InitCup points the cup at the data and
    /// before InitCupFeatures reads the team names.
    /// </summary>
    public TestData()
    {
        InitDB();

        InitCup();

        InitCupFeatures();
    }

    private void InitDB()
    {
        // 64 teams with ids 1 to 64; InitCupFeatures copies all of their names into
        // CompetitionTeams.
        _testData.TeamsList = new List<TeamsRankings>()
        {
            new TeamsRankings(1, "TEST_TEAM_1", 1, 1, "TT1", 1),
            new TeamsRankings(2, "TEST_TEAM_2", 2, 2, "TT2", 2),
            new TeamsRankings(3, "TEST_TEAM_3", 3, 3, "TT3", 3),
            new TeamsRankings(4, "TEST_TEAM_4", 4, 4, "TT4", 1),
            new TeamsRankings(5, "TEST_TEAM_5", 5, 5, "TT5", 2),
            new TeamsRankings(6, "TEST_TEAM_6", 6, 6, "TT6", 3),
            new TeamsRankings(7, "TEST_TEAM_7", 7, 7, "TT7", 1),
            new TeamsRankings(8, "TEST_TEAM_8", 8, 8, "TT8", 2),
            new TeamsRankings(9, "TEST_TEAM_9", 9, 9, "TT9", 3),
            new TeamsRankings(10, "TEST_TEAM_10", 10, 10, "TT10", 1),
            new TeamsRankings(11, "TEST_TEAM_11", 11, 11, "TT11", 2),
            new TeamsRankings(12, "TEST_TEAM_12", 12, 12, "TT12", 3),
            new TeamsRankings(13, "TEST_TEAM_13", 13, 13, "TT13", 1),
            new TeamsRankings(14, "TEST_TEAM_14", 14, 14, "TT14", 2),
            new TeamsRankings(15, "TEST_TEAM_15", 15, 15, "TT15", 3),
            new TeamsRankings(16, "TEST_TEAM_16", 16, 16, "TT16", 1),
            new TeamsRankings(17, "TEST_TEAM_17", 17, 17, "TT17", 2),
            new TeamsRankings(18, "TEST_TEAM_18", 18, 18, "TT18", 3),
            new TeamsRankings(19, "TEST_TEAM_19", 19, 19, "TT19", 1),
            new TeamsRankings(20, "TEST_TEAM_20", 20, 20, "TT20", 3),
            new TeamsRankings(21, "TEST_TEAM_21", 21, 21, "TT21", 1),
            new TeamsRankings(22, "TEST_TEAM_22", 22, 22, "TT22", 2),
            new TeamsRankings(23, "TEST_TEAM_23", 23, 23, "TT23", 3),
            new TeamsRankings(24, "TEST_TEAM_24", 24, 24, "TT24", 1),
            new TeamsRankings(25, "TEST_TEAM_25", 25, 25, "TT25", 2),
            new TeamsRankings(26, "TEST_TEAM_26", 26, 26, "TT26", 3),
            new TeamsRankings(27, "TEST_TEAM_27", 27, 27, "TT27", 1),
            new TeamsRankings(28, "TEST_TEAM_28", 28, 28, "TT28", 2),
            new TeamsRankings(29, "TEST_TEAM_29", 29, 29, "TT29", 3),
            new TeamsRankings(30, "TEST_TEAM_30", 30, 30, "TT30", 1),
            new TeamsRankings(31, "TEST_TEAM_31", 31, 31, "TT31", 2),
            new TeamsRankings(32, "TEST_TEAM_32", 32, 32, "TT32", 3),
            new TeamsRankings(33, "TEST_TEAM_33", 33, 33, "TT33", 1),
            new TeamsRankings(34, "TEST_TEAM_34", 34, 34, "TT34", 2),
            new TeamsRankings(35, "TEST_TEAM_35", 35, 35, "TT35", 3),
            new TeamsRankings(36, "TEST_TEAM_36", 36, 36, "TT36", 1),
            new TeamsRankings(37, "TEST_TEAM_37", 37, 37, "TT37", 2),
            new TeamsRankings(38, "TEST_TEAM_38", 38, 38, "TT38", 3),
            new TeamsRankings(39, "TEST_TEAM_39", 39, 39, "TT39", 1),
            new TeamsRankings(40, "TEST_TEAM_40", 40, 40, "TT40", 2),
            new TeamsRankings(41, "TEST_TEAM_41", 41, 41, "TT41", 3),
            new TeamsRankings(42, "TEST_TEAM_42", 42, 42, "TT42", 1),
            new TeamsRankings(43, "TEST_TEAM_43", 43, 43, "TT43", 2),
            new TeamsRankings(44, "TEST_TEAM_44", 44, 44, "TT44", 3),
            new TeamsRankings(45, "TEST_TEAM_45", 45, 45, "TT45", 1),
            new TeamsRankings(46, "TEST_TEAM_46", 46, 46, "TT46", 2),
            new TeamsRankings(47, "TEST_TEAM_47", 47, 47, "TT47", 3),
            new TeamsRankings(48, "TEST_TEAM_48", 48, 48, "TT48", 1),
            new TeamsRankings(49, "TEST_TEAM_49", 49, 49, "TT49", 2),
            new TeamsRankings(50, "TEST_TEAM_50", 50, 50, "TT50", 3),
            new TeamsRankings(51, "TEST_TEAM_51", 51, 51, "TT51", 1),
            new TeamsRankings(52, "TEST_TEAM_52", 52, 52, "TT52", 3),
            new TeamsRankings(53, "TEST_TEAM_53", 53, 53, "TT53", 1),
            new TeamsRankings(54, "TEST_TEAM_54", 54, 54, "TT54", 2),
            new TeamsRankings(55, "TEST_TEAM_55", 55, 55, "TT55", 3),
            new TeamsRankings(56, "TEST_TEAM_56", 56, 56, "TT56", 1),
            new TeamsRankings(57, "TEST_TEAM_57", 57, 57, "TT57", 2),
            new TeamsRankings(58, "TEST_TEAM_58", 58, 58, "TT58", 3),
            new TeamsRankings(59, "TEST_TEAM_59", 59, 59, "TT59", 1),
            new TeamsRankings(60, "TEST_TEAM_60", 60, 60, "TT60", 2),
            new TeamsRankings(61, "TEST_TEAM_61", 61, 61, "TT61", 3),
            new TeamsRankings(62, "TEST_TEAM_62", 62, 62, "TT62", 1),
            new TeamsRankings(63, "TEST_TEAM_63", 63, 63, "TT63", 2),
            new TeamsRankings(64, "TEST_TEAM_64", 64, 64, "TT64", 3)
        };

        _testData.AllSeasonsInfo = new List<AllSeasonsInfo>()
        {
            new AllSeasonsInfo(1, 1, "seson 1", "01.01.02", "02.02.02"),
            new AllSeasonsInfo(2, 2, "seson 2", "02.02.02", "03.03.02"),
            new AllSeasonsInfo(3, 3, "seson 3", "03.03.02", "04.04.02")
        };

        _testData.PlayerInformation = new PlayerInformation(1, 1, "TEST_PLAYER");
        _testData.SeasonEndTime = new SeasonEndTime(1, 1, 3, 24, 0);

        // Keys 1 and 2 map to the same array object, so changing an element through one key
        // changes it for the other.
        _testData.SeasonPlayersFinalists = new Dictionary<int, SeasonPlayersFinalistsData[]>();
        SeasonPlayersFinalistsData[] finalists = new SeasonPlayersFinalistsData[]
        {
            new SeasonPlayersFinalistsData(1, 1, "TEST_PLAYER_1", 1),
            new SeasonPlayersFinalistsData(2, 2, "TEST_PLAYER_2", 1),
            new SeasonPlayersFinalistsData(3, 3, "TEST_PLAYER_3", 1)
        };

        _testData.SeasonPlayersFinalists.Add(1, finalists);
        _testData.SeasonPlayersFinalists.Add(2, finalists);

        // The later assignment to CountrysRankings replaces this list, so only the four-entry list
        // remains after InitDB.
        _testData.CountrysRankings = new List<CountryRankings>()
        {
            new CountryRankings(1, "TEST_COUNTRY_1", 1, 10),
            new CountryRankings(2, "TEST_COUNTRY2", 2, 5)
        };

        _testData.CountrysList = new List<CountrysList>()
        {
            new CountrysList(1, "TEST_COUNTRY_1", string.Empty, 1),
            new CountrysList(2, "TEST_COUNTRY_2", string.Empty,  2)
        };

        _testData.WorldRankings = new List<WorldRankings>()
        {
            new WorldRankings(1, 1, 50,"TEST_1", 1),
            new WorldRankings(2, 2, 30,"TEST_2", 2),
            new WorldRankings(3, 3, 20, "TEST_3", 3),
            new WorldRankings(4, 4, 10,"TEST_4", 4),
            new WorldRankings(5, 5, 1,"TEST_5", 5)
        };

        _testData.CountrysRankings = new List<CountryRankings>()
        {
            new CountryRankings(1, "TEST_1", 10, 1),
            new CountryRankings(2, "TEST_2", 15, 2),
            new CountryRankings(3, "TEST_3", 20,  3),
            new CountryRankings(4, "TEST_4", 1,4)
        };

        // The fully qualified name selects the PlayerStatistic type from the SQLite namespace.
        _testData.PlayerStatistic = new List<Assets.Content.Scripts.System.ServerProvider.SQLite.PlayerStatistic>()
        {
            new Assets.Content.Scripts.System.ServerProvider.SQLite.PlayerStatistic(1, 1, 1, 5, 3)
        };
    }

    /// <summary>
    /// The test cup takes its teams from the test data; the teams and match built here are local
    /// and never stored.
    /// </summary>
    private void InitCup()
    {
        _testCup.TeamsSource = _testData;

        Team homeTeam = new Team();

        Team guestTeam = new Team();

        Match<Team> match = new Match<Team>(homeTeam, guestTeam);
    }

    private void InitCupFeatures()
    {
        // Counts: 8 groups of 4 give 32 group places, and 8 × 2 = 16 teams reach the play-off.
        // CompetitionTeams still gets all 64 names from TeamsList. The cup is unlocked, costs 0
        // and has no previous result.
        _testCupFeatures = new CupFeatures
        {
            GroupsCount = 8,
            MaxTeamLevel = 3,
            PlayOffStagesCount = 4,
            TeamsInGroupCount = 4,
            TeamsInGroupToPlayOffCount = 2,
            TournamentType = Tournament.WorldCup,
            CompetitionTeams = GetNames(_testData.TeamsList),
            IsUnlocked = true,
            LasTournamentResult = TournamentResult.None,
            PriceToUnlock = 0,
            Reward = 1000,
            TeamDifficultyFactor = 2.6f,
            HalfLevelMaximum = 0.19f
        };
    }

    /// <summary>
    /// Copies the names in list order into a new array, which also replaces _testTeamsNames; an
    /// empty list gives an empty array.
    /// </summary>
    private string[] GetNames(List<TeamsRankings> teams)
    {
        _testTeamsNames = new string[teams.Count];

        for (int i = 0; i < teams.Count; i++)
        {
            _testTeamsNames[i] = teams[i].Name;
        }

        return _testTeamsNames;
    }

    private void InitGameManager()
    {
    }
}
