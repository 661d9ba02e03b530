/*
 * Owns the list of cup tournament settings: loads it from a binary file or builds seven defaults,
 * saves it after changes, and mirrors it into one TournamentView per entry. Unlocking spends
 * player currency through PlayerStatisticsHandler and then saves and redraws. A separate World Cup
 * setting, built in Awake and never saved, is what GetCupFeatures returns for any tournament not
 * in the list. InitializeCupFeatures must run before the instance methods that index the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class TournamentsStorage : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at whichever instance woke last.
    /// </summary>
    public static TournamentsStorage Instance;
	
    [SerializeField]
    private TournamentView[] _tournamentViews;

    [SerializeField]
    private Sprite _goldResultIcon;

    [SerializeField]
    private Sprite _silverResultIcon;

    [SerializeField]
    private Sprite _noneResultIcon;

    /// <summary>
    /// Static and shared by all instances; null until InitializeCupFeatures loads or builds it.
    /// </summary>
    public static List<CupFeatures> CupFeaturesList;

    private const string CupsDataFileName = "/Cup_features.binary";
    /// <summary>
    /// Stays false when no file exists, which sends InitializeCupFeatures to the defaults.
    /// </summary>
    private bool _loadIsSuccessful;

    private static CupFeatures TEMP_worldCupCupFeatures;

    private void Awake()
    {
        Instance = this;
        TEMP_InitializeWorldCupMode();
    }

    private void TEMP_InitializeWorldCupMode()
    {
        // 8 groups of 4 make 32 teams; 2 per group go through, so 16 play off over 4 stages (16,
        // 8, 4, 2).
        TEMP_worldCupCupFeatures = new CupFeatures
        {
            GroupsCount = 8,
            MaxTeamLevel = 3,
            PlayOffStagesCount = 4,
            TeamsInGroupCount = 4,
            TeamsInGroupToPlayOffCount = 2,
            TournamentType = Tournament.WorldCup,
            CompetitionTeams = GetTeamsList(Tournament.WorldCup),
            IsUnlocked = true,
            LasTournamentResult = TournamentResult.None,
            PriceToUnlock = 0,
            Reward = 1000,
            TeamDifficultyFactor = 2.6f,
            HalfLevelMaximum = 0.19f
        };
    }

    public static CupFeatures GetCupFeatures(Tournament tournamentType)
    {
        // Any type not found, and every type while the list is null, gets the World Cup settings.
        if (CupFeaturesList != null && CupFeaturesList.Exists(v => v.TournamentType == tournamentType))
            return CupFeaturesList.Find(v => v.TournamentType == tournamentType);

        return TEMP_worldCupCupFeatures;
    }

    /// <summary>
    /// Replaces the entry with the same type and saves, without redrawing the views; does nothing
    /// if the list was never loaded.
    /// </summary>
    public void SetCupFeature(CupFeatures cupFeatures)
    {
        if (CupFeaturesList == null)
        {
            return;
        }

        var index = CupFeaturesList.FindIndex(v => v.TournamentType == cupFeatures.TournamentType);
        if (index == -1)
        {
            Debug.LogWarning("No such tournament in list!");
            return;
        }

        CupFeaturesList[index] = cupFeatures;
        SaveCupFeatures();
    }

    public void UnlockCupFeature(int tournamentNumber)
    {
        // tournamentNumber is matched against the enum's integer value; a number with no entry
        // gives index -1, and the indexer then throws.
        var index = CupFeaturesList.FindIndex(v => (int)v.TournamentType == tournamentNumber);
        // With too little currency nothing changes, but the list is still saved and the views
        // redrawn.
        if (CupFeaturesList[index].PriceToUnlock <= PlayerStatisticsHandler.GetCurrencyCount())
        {
            CupFeaturesList[index].IsUnlocked = true;
            // A negative increment spends the price, raising the currency event and saving the
            // player statistics.
            PlayerStatisticsHandler.IncrementCurrencyCount(-CupFeaturesList[index].PriceToUnlock);
        }

        SaveCupFeatures();
        UpdateTournamentViews();
    }

    public bool CanBeUnlocked(int tournamentNumber)
    {
        var index = CupFeaturesList.FindIndex(v => (int)v.TournamentType == tournamentNumber);
        return PlayerStatisticsHandler.HasEnoughCurrencyCount(CupFeaturesList[index].PriceToUnlock);
    }

    public void InitializeCupFeatures()
    {
        if (DataExists())
        {
            LoadCupFeatures();
        }

        // Reached after a failed load or when no file exists; the new defaults are written at
        // once.
        if (!_loadIsSuccessful)
        {
            CreateCupFeaturesList();
            SaveCupFeatures();
        }

        UpdateTournamentViews();
    }

    /// <summary>
    /// One view per tournament, in list order: a locked tournament shows its locked panel and
    /// unlock button, an unlocked one its play button.
    /// </summary>
    private void UpdateTournamentViews()
    {
        // Views are matched to list entries by index, so the list must hold at least as many
        // entries as there are views.
        for (var i = 0; i < _tournamentViews.Length; i++)
        {
            var cupFeatures = CupFeaturesList[i];
            _tournamentViews[i].SetTitle(cupFeatures.TournamentType.ToString());
            _tournamentViews[i].SetPrice(cupFeatures.PriceToUnlock);
            _tournamentViews[i].SetReward(cupFeatures.Reward);
            _tournamentViews[i].SetLockedPanelActive(!cupFeatures.IsUnlocked);
            _tournamentViews[i].SetPlayButtonState(cupFeatures.IsUnlocked);
            _tournamentViews[i].SetUnlockButtonState(!cupFeatures.IsUnlocked);
        }
    }

    private void CreateCupFeaturesList()
    {
        // Only Amateur starts unlocked; price and reward rise with each tier while
        // TeamDifficultyFactor falls or holds and HalfLevelMaximum rises, both pushing
        // MatchDifficulty toward higher AI levels. Factors below 2.5, from SemiPro on, and a
        // HalfLevelMaximum above 0.4, only Legend, also get MatchDifficulty's random adjustment.
        CupFeaturesList = new List<CupFeatures>
        {
            new CupFeatures
			{
			    // 4 groups of 4 make 16 teams; 2 per group leave 8 for 3 play-off stages (8, 4,
			    // 2).
			    GroupsCount = 4,
			    MaxTeamLevel = 1,
			    PlayOffStagesCount = 3,
			    TeamsInGroupCount = 4,
			    TeamsInGroupToPlayOffCount = 2,
			    TournamentType = Tournament.Amateur,
			    CompetitionTeams = GetTeamsList(Tournament.Amateur),
			    IsUnlocked = true,
			    LasTournamentResult = TournamentResult.None,
			    PriceToUnlock = 0,
			    Reward = 100,
			    TeamDifficultyFactor = 3f,
			    HalfLevelMaximum = 0.1f
			},
			new CupFeatures
			{
			    GroupsCount = 4,
			    MaxTeamLevel = 1,
			    PlayOffStagesCount = 3,
			    TeamsInGroupCount = 4,
			    TeamsInGroupToPlayOffCount = 2,
			    TournamentType = Tournament.Advanced,
			    CompetitionTeams = GetTeamsList(Tournament.Advanced),
			    IsUnlocked = false,
			    LasTournamentResult = TournamentResult.None,
			    PriceToUnlock = 100,
			    Reward = 150,
			    TeamDifficultyFactor = 2.8f,
			    HalfLevelMaximum = 0.15f
			},
			new CupFeatures
			{
			    GroupsCount = 8,
			    MaxTeamLevel = 3,
			    PlayOffStagesCount = 4,
			    TeamsInGroupCount = 4,
			    TeamsInGroupToPlayOffCount = 2,
			    TournamentType = Tournament.SemiPro,
			    CompetitionTeams = GetTeamsList(Tournament.SemiPro),
			    IsUnlocked = false,
			    LasTournamentResult = TournamentResult.None,
			    PriceToUnlock = 500,
			    Reward = 750,
			    TeamDifficultyFactor = 2.4f,
			    HalfLevelMaximum = 0.2f
			},
			new CupFeatures
			{
			    GroupsCount = 8,
			    MaxTeamLevel = 3,
			    PlayOffStagesCount = 4,
			    TeamsInGroupCount = 4,
			    TeamsInGroupToPlayOffCount = 2,
			    TournamentType = Tournament.Pro,
			    CompetitionTeams = GetTeamsList(Tournament.Pro),
			    IsUnlocked = false,
			    LasTournamentResult = TournamentResult.None,
			    PriceToUnlock = 1000,
			    Reward = 1500,
			    TeamDifficultyFactor = 2f,
			    HalfLevelMaximum = 0.25f
			},
			new CupFeatures
			{
			    GroupsCount = 8,
			    MaxTeamLevel = 3,
			    PlayOffStagesCount = 4,
			    TeamsInGroupCount = 4,
			    TeamsInGroupToPlayOffCount = 2,
			    TournamentType = Tournament.Star,
			    CompetitionTeams = GetTeamsList(Tournament.Star),
			    IsUnlocked = false,
			    LasTournamentResult = TournamentResult.None,
			    PriceToUnlock = 2000,
			    Reward = 3000,
			    TeamDifficultyFactor = 2f,
			    HalfLevelMaximum = 0.28f
			},
			new CupFeatures
			{
			    GroupsCount = 8,
			    MaxTeamLevel = 3,
			    PlayOffStagesCount = 4,
			    TeamsInGroupCount = 4,
			    TeamsInGroupToPlayOffCount = 2,
			    TournamentType = Tournament.SuperStar,
			    CompetitionTeams = GetTeamsList(Tournament.SuperStar),
			    IsUnlocked = false,
			    LasTournamentResult = TournamentResult.None,
			    PriceToUnlock = 6000,
			    Reward = 10000,
			    TeamDifficultyFactor = 2f,
			    HalfLevelMaximum = 0.4f
			},
			new CupFeatures
			{
			    GroupsCount = 8,
			    MaxTeamLevel = 3,
			    PlayOffStagesCount = 4,
			    TeamsInGroupCount = 4,
			    TeamsInGroupToPlayOffCount = 2,
			    TournamentType = Tournament.Legend,
			    CompetitionTeams = GetTeamsList(Tournament.Legend),
			    IsUnlocked = false,
			    LasTournamentResult = TournamentResult.None,
			    PriceToUnlock = 25000,
			    Reward = 50000,
			    TeamDifficultyFactor = 1.8f,
			    HalfLevelMaximum = 0.5f
			}
        };
    }

    private void SaveCupFeatures()
    {
        DataManagingUtility<List<CupFeatures>>.SaveDataWithBinarryFormatter(CupFeaturesList, CupsDataFileName);
    }

    private void LoadCupFeatures()
    {
        CupFeaturesList = DataManagingUtility<List<CupFeatures>>.LoadDataWithBinarryFormatter(CupsDataFileName);
        // Any null result counts as a failed load.
        _loadIsSuccessful = !(CupFeaturesList == null);
    }

    /// <summary>
    /// Removes only the file; the list in memory stays and the next save writes it back.
    /// </summary>
    public void DeleteData()
    {
        DataManagingUtility<List<CupFeatures>>.ClearData(CupsDataFileName);
    }

    private bool DataExists()
    {
        return DataManagingUtility<List<CupFeatures>>.DataExists(CupsDataFileName);
    }

    private static string[] GetTeamsList(Tournament tournamentType)
    {
        var teams = DataManagingUtility<TextAsset>.LoadDataFromResources<TextAsset>("TournamentTeamsList/" + tournamentType);
        // Splits on line breaks and spaces and keeps empty entries, so team names can't contain
        // spaces and a trailing newline adds an empty name that TeamsCount counts.
        return teams.text.Split(new[] { "\r\n", "\n", " " }, System.StringSplitOptions.None);
    }
}
