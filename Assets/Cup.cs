/*
 * Runs a whole cup from saved state. InitializeCompetition builds the team list from the database
 * and two resource text files, SelectUserTeam picks the player's side, and StartNewCup splits
 * teams into groups by level, plays out every other group at once and picks the user's first
 * fixture. Each user result is stored in PlayerPrefs and then applied by PlayUserTeamGroupMatch or
 * GoToNextPlayOffStage, which also simulate the rest of that round. StartPlayOff seeds the
 * knockout from each group's top teams, and later stages take the previous stage's winners.
 * Progress goes to a binary file after most steps so ContinueCup can rebuild it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;
using UnityEngine.UI;

public class Cup : MonoBehaviour, ICompetition
{
	public static event Action OnCupStarted;
	public static event Action OnGroupStageCompleted;
	public static event Action OnPlayOffStageStarted;
	public static event Action OnFinalMatchLeft;
	public static event Action OnMatchCompleted;
	public static event Action OnUserLose;
	public static event Action OnUserWon;
	public static event Action OnUserTookSecondPlace;
	
	#region Public Properties

	public static Cup Instance;

	public bool IsActive
	{
		get { return _isActive; }
	}

	#region Teams

	public Team UserTeam
	{
		get { return _userTeam; }
	}

	public Group<Team> UserTeamGroup
	{
		get { return _userTeamGroup; }
	}

	#endregion

	#region Matches

	public Match<Team> CurrentUserMatch
	{
		get { return _currentMatch; }
	}

	public Match<Team>[] UserGroupMatches
	{
		get { return _userTeamGroup.Matches; }
	}

	#endregion

	public Team[] AllTeams
	{
		get { return _requiredTeams; }
	}

	/// <summary>
	/// Where InitializeCompetition reads the teams; left unset, the live ApplicationController's data.
	/// </summary>
	public DataBaseHolder TeamsSource { get; set; }
	public bool InPlayOff
    {
        // Only GeneratePlayOff fills slot 0, inside StartFirstPlayOffStage, so a non-null first
        // slot means the knockout has begun, including after a load.
        get { return _playOffStages[0] != null; }
    }
	public bool GroupStageIsCompleted
	{
		get { return GetUnplayedUserTeamMatchesInGroup().Length == 0; }
	}
	public bool NextMatchIsFinal
	{
		// Stage indexes start at 0, so with 4 stages the final is index 3.
		get { return _currentPlayOffStage == _cupFeatures.PlayOffStagesCount - 1; }
	}

	public int CupMarker
    {
	    get { return GetCupMarker(); }
    }

	public int CurrentGroupMatchNumber
	{
		get {return _currentGroupMatchNumber; }
	}

	public int CurrentPlayOffStage
	{
		get { return _currentPlayOffStage; }
	}

	public PlayOffStage<Team>[] PlayOffStages
	{
		get { return _playOffStages; }
	}

	public CompetitionFeatures Features
	{
		get { return _cupFeatures; }
	}

	public CupFeatures CupFeatures
	{
		get { return _cupFeatures; }
	}

	public CompetitionStatistics Statistics
	{
		get { return _cupStatistics; }
	}

	public string CurrentStageInfo
	{
		get { return GetCurrentStageInfo(); }
	}

	#endregion

	#region Private Fields

	private CupFeatures _cupFeatures;
	private Team[] _requiredTeams;

	private Team _userTeam;
	private Match<Team> _currentMatch;
	private Group<Team> _userTeamGroup;

	private Group<Team>[] _groups;
	private PlayOffStage<Team>[] _playOffStages;

	/// <summary>
	/// Index into _playOffStages of the stage the user is playing.
	/// </summary>
	private int _currentPlayOffStage;
	/// <summary>
	/// Counts user group matches already played and is shown one-based in the stage text.
	/// </summary>
	private int _currentGroupMatchNumber;
	
	private bool _isActive;

	private const string TeamShortNamesFilePath = "TournamentTeamsList/TeamShortNames";
	private const string TeamIdsFilePath = "TournamentTeamsList/TeamIds";

	/// <summary>
	/// Static, so every Cup instance shares the last packed or loaded save object; LoadCupData
	/// replaces it.
	/// </summary>
	private static CupData _cupData = new CupData();
	/// <summary>
	/// Totals build up in memory over calls to UpdateCupStatistics from zero at StartNewCup;
	/// PackCupData does not write them to the save file.
	/// </summary>
	private static CupStatistics _cupStatistics = new CupStatistics();

	#endregion

	public void Activate()
    {
	    OnCupStarted?.Invoke();
    }

	public void Deactivate()
    {
    }

	/// <summary>
	/// The first instance becomes Instance, and any later one destroys its own GameObject, so only
	/// one Cup stays alive.
	/// </summary>
	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			DestroyObject(gameObject);
		}
	}

	void Start()
    {
	    // Restores a saved cup if the save file exists; otherwise the fields stay unset until
	    // InitializeCompetition runs.
	    LoadCupData();
    }

    /// <summary>
    /// Must run before SelectUserTeam and StartNewCup, which read the features, the array sizes and
    /// the team list set here.
    /// </summary>
    public void InitializeCompetition(CupFeatures cupFeatures)
    {
	    InitializeCupParameters(cupFeatures);
	    InitializeListFields();
	    InitializeTeams();
    }

	public void StartNewCup()
    {
	    _isActive = true;

	    _currentGroupMatchNumber = 0;
	    _cupStatistics = new CupStatistics();
	    InitializeListFields();

		SaveCurrentCupTournamentInfo();
        // Groups must exist before InitializeUserTeamGroup can find the user's group, and that
        // group must be known before SimulateGroupsMatches can skip it.
        GenerateGroups();
        InitializeUserTeamGroup();
        InitializePlayOffStages();
        // Every other group is played out in full now, because the user never plays in it.
        SimulateGroupsMatches(false);

        UpdateData();
    }

    public void ContinueCup()
    {
	    LoadCup();

	    // A stored result of None means the current match has not been played yet, so only the
	    // saved state is restored; otherwise the stored result is applied to the knockout or group
	    // match.
	    if (LoadLastMatchResult() == MatchResult.None)
	    {
		    return;
	    }

	    if (InPlayOff)
	    {
		    GoToNextPlayOffStage();
		    return;
	    }

	    PlayUserTeamGroupMatch();
	    SaveCupData();
    }

	public void DeleteCompetition()
    {
        ClearCup();
    }

    private void LoadCup()
    {
        LoadCupData();

        // In the group stage UpdateData picks the first unplayed user match again; in the knockout
        // the stage event is raised again and the user's match in the current stage is selected.
        if (!InPlayOff)
        {
            UpdateData();
        }
        else
        {
            OnPlayOffStageStarted?.Invoke();
            SetUserTeamCurrentMatchInPlayOff();
        }
    }

    private void UpdateData()
    {
        PrepareUserTeamMatch();
    }

	public void GoToNextPlayOffStage()
    {
		// The stored score is applied to the user's match and the rest of the stage is simulated
		// first, so that CheckForFinalMatchResult and the winners list see a finished stage.
		SimulateUserMatch(LoadLastMatchResult(), LoadLastMatchHomeScore(), LoadLastMatchGuestScore());
		SimulateCurrentPlayOffStageMatches(false);
		CheckForFinalMatchResult();

		if (!_isActive)
		{
            return;
		}

		StartNextPlayOffStage();

		if (!_isActive)
        {
            return;
        }

		// Raised only after StartNextPlayOffStage has written slot stage + 1, because
		// SetUserTeamCurrentMatchInPlayOff reads the slot at the new index.
		_currentPlayOffStage++;
        SetUserTeamCurrentMatchInPlayOff();

        OnPlayOffStageStarted?.Invoke();

		SaveCupData();
    }

	public void StartPlayOff()
    {
        StartFirstPlayOffStage();

        // The user did not qualify, so the cup has already ended as a loss and nothing is saved.
        if (!_isActive)
        {
            return;
        }

        OnPlayOffStageStarted?.Invoke();
        SetUserTeamCurrentMatchInPlayOff();

        SaveCupData();
    }

	public void SelectUserTeam(int teamId)
    {
        // First throws if no team has this id.
        SetUserTeam(_requiredTeams.First(v => v.TeamId == teamId));
	}

	private string GetCurrentStageInfo()
    {
        // The knockout label divides by 2^(3 - stage): stage 0 shows 1/8, stage 1 shows 1/4 and
        // stage 3 shows 1/1.
        return !InPlayOff ? "GROUP - MATCH " + (_currentGroupMatchNumber + 1) : "PLAY OFF 1/" + Mathf.Pow(2, 3 - CurrentPlayOffStage);
    }

    #region Initializations

    private void InitializeCupParameters(CupFeatures cupFeatures)
    {
        _cupFeatures = new CupFeatures(cupFeatures);
    }

    private void InitializeListFields()
    {
        _groups = new Group<Team>[_cupFeatures.GroupsCount];
        _playOffStages = new PlayOffStage<Team>[_cupFeatures.PlayOffStagesCount];
    }

    private void InitializeTeams()
    {
	    CreateCupTeams();
    }

    private void CreateCupTeams()
    {
		var dataBaseTeams = (TeamsSource ?? Singleton<ApplicationController>.Instance.DataBaseHolder).TeamsList;

        // The two resource files are parallel lists split on line breaks and spaces, so a team's
        // short name sits at the same position as its id. A TeamId missing from the id list gives
        // index -1 and the lookup throws, and a token that is not a number makes int.Parse throw
        // when the search reaches it.
        string[] teamShortNames = DataManagingUtility<TextAsset>.LoadDataFromResources<TextAsset>(TeamShortNamesFilePath).text.Split(
			new[] { "\r\n", "\n", " " },
			StringSplitOptions.None);
        string[] teamIds = DataManagingUtility<TextAsset>.LoadDataFromResources<TextAsset>(TeamIdsFilePath).text.Split(
			new[] { "\r\n", "\n", " " },
			StringSplitOptions.None);

        // One Team per database entry, in database order.
        _requiredTeams = new Team[dataBaseTeams.Count];

        for (var i = 0; i < _requiredTeams.Length; i++)
	    {
		    _requiredTeams[i] = new Team(
			    dataBaseTeams[i].TeamId,
			    dataBaseTeams[i].Name,
			    teamShortNames[teamIds.ToList().FindIndex(v => int.Parse(v) == dataBaseTeams[i].TeamId)],
			    dataBaseTeams[i].Difficulty);
        }
    }

    #endregion

    #region Utility Methods

    private void SortTeamsInGroups()
    {
        for (var i = 0; i < _groups.Length; i ++)
        {
            // GetTeamsForPlayOff takes the first entries of each group's Teams, so the order left
            // here decides who qualifies.
            _groups[i].Sort();
        }
    }

    private void SetCurrentMatch(Match<Team> match)
    {
        _currentMatch = match;
    }

    private void SetUserTeam(Team team)
    {
        _userTeam = team;
    }

    private void InitializeUserTeamGroup()
    {
        // Found by reference, so _userTeam must be the same object that GenerateGroups placed in a
        // group.
        _userTeamGroup = _groups.ToList().Find(v => v.Teams.Contains(_userTeam));
    }

    private void InitializePlayOffStages()
    {
        _currentPlayOffStage = 0;
        // A fresh array leaves slot 0 null, so InPlayOff stays false until the knockout is seeded.
        _playOffStages = new PlayOffStage<Team>[_cupFeatures.PlayOffStagesCount];
    }

	#endregion

	#region Groups

	public void PlayUserTeamGroupMatch()
    {
		SimulateUserMatch(LoadLastMatchResult(), LoadLastMatchHomeScore(), LoadLastMatchGuestScore());
		SimulateUnPlayedOneDayMatchesInUserTeamGroup();

		OnMatchCompleted?.Invoke();

        _currentGroupMatchNumber++;
	    // Clearing the stored result stops a later ContinueCup from applying the same score twice.
	    SaveCurrentMatchResult(MatchResult.None, 0, 0);
		PrepareUserTeamMatch();
    }

	private void PrepareUserTeamMatch()
    {
	    var unPlayedMatches = GetUnplayedUserTeamMatchesInGroup();

	    // The group stage is over: tables are sorted for qualification and the event is raised,
	    // and nothing is saved on this path.
	    if (unPlayedMatches.Length == 0)
		{
		    SortTeamsInGroups();
			OnGroupStageCompleted?.Invoke();
			return;
	    }

	    SetCurrentMatch(unPlayedMatches[0]);
	    SortTeamsInGroups();

	    SaveCupData();
    }

    private void SetUserTeamCurrentMatchInPlayOff()
    {
        // If several matches contain the user, the last one is kept; if none does, _currentMatch
        // is left as it was.
        for (var i = 0; i < _playOffStages[_currentPlayOffStage].Matches.Length; i++)
	    {
		    if (IsUserMatch(_playOffStages[_currentPlayOffStage].Matches[i]))
		    {
		        SetCurrentMatch(_playOffStages[_currentPlayOffStage].Matches[i]);
            }
        }
    }

    private Match<Team>[] GetUnplayedUserTeamMatchesInGroup()
    {
        // && binds tighter than ||, so this keeps unplayed matches where the user is home or
        // guest, in schedule order; PrepareUserTeamMatch takes the first one.
        return _userTeamGroup.Matches.ToList().FindAll(
	        v => v.Result == MatchResult.None && v.HomeTeam == _userTeam ||
	             v.Result == MatchResult.None && v.GuestTeam == _userTeam).ToArray();
    }

    private void SimulateUserMatch(MatchResult matchResult, int homeScore, int guestScore)
    {
        _currentMatch.SimulateMatch(matchResult, homeScore, guestScore);
	    MatchesCounter.IncrementMatches();
	}

    private void SimulateUnPlayedOneDayMatchesInUserTeamGroup()
    {
		var unPlayedMatches = _userTeamGroup.Matches.ToList().FindAll(v => v.Result == MatchResult.None);
	    // Keeps only fixtures that involve neither team of the user's match: in a group of A, B, C
	    // and D with the user match A v B, only C v D is simulated.
	    var matchesForSimulation = unPlayedMatches.FindAll(v =>
		    v.HomeTeam != _currentMatch.HomeTeam &&
		    v.HomeTeam != _currentMatch.GuestTeam &&
		    v.GuestTeam != _currentMatch.HomeTeam &&
		    v.GuestTeam != _currentMatch.GuestTeam);

        SimulateMatches(matchesForSimulation);
    }

    private void SimulateGroupsMatches(bool includeUserGroup)
    {
        for (var i = 0; i < _groups.Length; i++)
        {
	        if (!includeUserGroup && IsUserGroup(_groups[i]))
	        {
		        continue;
	        }

            SimulateMatchesInGroup(_groups[i]);
        }
    }

    private static void SimulateMatchesInGroup(Group<Team> group)
    {
        SimulateMatches(group.Matches);
    }

    private static void SimulateMatches(IList<Match<Team>> matches)
    {
	    for (var j = 0; j < matches.Count; j++)
	    {
		    matches[j].SimulateMatch();
	    }
    }

	private bool IsUserGroup(Group<Team> group)
	{
	    return group == _userTeamGroup;
    }

	private bool IsUserMatch(Match<Team> match)
    {
	    return match.HomeTeam == _userTeam || match.GuestTeam == _userTeam;
    }

	#endregion

	#region PlayOff

	private void SimulateCurrentPlayOffStageMatches(bool includeUserTeamMatch)
    {
        var currentPlayOffMatches = _playOffStages[_currentPlayOffStage].Matches;

        for (var i = 0; i < currentPlayOffMatches.Length; i++)
	    {
		    // The user's match gets its result from the stored score in GoToNextPlayOffStage, not
		    // from the simulation.
		    if (!includeUserTeamMatch && IsUserMatch(currentPlayOffMatches[i]))
		    {
		        continue;
            }

            currentPlayOffMatches[i].SimulateMatch(true);
        }
    }

	private void StartFirstPlayOffStage()
    {
        var teamsForPlayOff = GetTeamsForPlayOff();

		// A user who is not among the qualifiers ends the cup as a loss.
		if (!teamsForPlayOff.Contains(_userTeam))
		{
			OnUserLose?.Invoke();

            _isActive = false;
            return;
        }

		// Ordered by Team's own comparison before PlayOffStage pairs them.
		Array.Sort(teamsForPlayOff);

		GeneratePlayOff(teamsForPlayOff);
    }

	private void StartNextPlayOffStage()
    {
		SaveCurrentMatchResult(MatchResult.None, 0, 0);

		if (_currentPlayOffStage == _cupFeatures.PlayOffStagesCount)
        {
            _isActive = false;

			return;
        }

		var winners = GetPlayOffStageWinners(_playOffStages[_currentPlayOffStage].Matches);

        // A user who is not among the winners is eliminated, and the cup ends as a loss.
        if (!winners.Contains(_userTeam))
		{
			OnUserLose?.Invoke();

            _isActive = false;
            return;
        }

        if (!_isActive)
        {
            return;
        }

		GenerateNextPlayOffStage(winners);
    }

    public void CheckForFinalMatch()
    {
        if (_currentPlayOffStage == _cupFeatures.PlayOffStagesCount - 1)
        {
            OnFinalMatchLeft?.Invoke();
        }
    }

    private void CheckForFinalMatchResult()
    {
        // This fires only once the last stage's user match has a result. Results are read from the
        // home side: the user wins as home with Won, or as guest with Lose; any other result of
        // the final leaves the user second.
        if (_currentPlayOffStage >= _cupFeatures.PlayOffStagesCount - 1 && _currentMatch.Result != MatchResult.None)
		{
            _isActive = false;

			if (_currentMatch.HomeTeam == _userTeam && _currentMatch.Result == MatchResult.Won ||
			    _currentMatch.GuestTeam == _userTeam && _currentMatch.Result == MatchResult.Lose)
			{
			    OnUserWon?.Invoke();
			}
			else
			{
				OnUserTookSecondPlace?.Invoke();
			}
        }
    }

    private void GeneratePlayOff(Team[] teams)
    {
        _playOffStages[_currentPlayOffStage] = new PlayOffStage<Team>(teams, true);
    }

    private void GenerateNextPlayOffStage(Team[] teams)
    {
        _playOffStages[_currentPlayOffStage + 1] = new PlayOffStage<Team>(teams, false);
    }

	private Team[] GetTeamsForPlayOff()
    {
        // The size is groups times qualifiers per group: 4 groups with 2 each give 8 teams, listed
        // group by group.
        var result = new Team[_cupFeatures.GroupsCount * _cupFeatures.TeamsInGroupToPlayOffCount];
        var k = 0;

        for (var i = 0; i < _groups.Length; i++)
        {
            for (var j = 0; j < _cupFeatures.TeamsInGroupToPlayOffCount; j++)
            {
                result[k++] = _groups[i].Teams[j];
            }
        }

        return result;
    }

	private static Team[] GetPlayOffStageWinners(IList<Match<Team>> matches)
    {
        var result = new Team[matches.Count];

        for (var i = 0; i < matches.Count; i++)
        {
            // Any result other than Won sends the guest through.
            if (matches[i].Result == MatchResult.Won)
            {
                result[i] = matches[i].HomeTeam;
            }
            else
            {
                result[i] = matches[i].GuestTeam;
            }
        }

        return result;
    }

	#endregion

	#region Save, Load and Clear

	private void GenerateGroups()
    {
	    var teamIndex = 0;
		// When the user's level is above the cup's cap, the upper bound rises to that level, so
		// the user's team still falls in the second set.
		var maxLevelInCup = _cupFeatures.MaxTeamLevel < _userTeam.Level ? _userTeam.Level : _cupFeatures.MaxTeamLevel;
		// Teams are split at half the cap, with integer division: with MaxTeamLevel 5 the first
		// set is levels 0 to 2 and the second is levels 3 to 5. Each set is put through Shuffle.
		var firstTeamsSet = new System.Random().Shuffle(GetTeamsByLevelRange(0, _cupFeatures.MaxTeamLevel / 2));
		var secondTeamsSet = new System.Random().Shuffle(GetTeamsByLevelRange((_cupFeatures.MaxTeamLevel / 2) + 1, maxLevelInCup));

        if (firstTeamsSet.Length < secondTeamsSet.Length)
        {
           BalanceArrays(ref firstTeamsSet, ref secondTeamsSet);
        }

        // A set may hold more teams than the groups take, and the user's team must be among those
        // drawn.
        KeepUserTeamInDraw(firstTeamsSet);
        KeepUserTeamInDraw(secondTeamsSet);

	    for (var groupIndex = 0; groupIndex < _cupFeatures.GroupsCount; groupIndex++)
        {
            var teams = new Team[_cupFeatures.TeamsInGroupCount];

           // Each group fills its front half from the first set and its back half, mirrored, from
           // the second set, both at the same running index: with four teams per group, slots 0
           // and 1 come from the first set and slots 3 and 2 from the second. The index carries on
           // across groups, so each set needs at least GroupsCount × TeamsInGroupCount / 2 teams.
           for (var slot = 0; slot < _cupFeatures.TeamsInGroupCount / 2; slot++)
			{
				teams[slot] = firstTeamsSet[teamIndex];
                teams[_cupFeatures.TeamsInGroupCount - 1 - slot] = secondTeamsSet[teamIndex];

				teamIndex++;
			}

            _groups[groupIndex] = new Group<Team>(teams, CupParameters.TeamsInGroup);
        }
    }

	private void KeepUserTeamInDraw(Team[] teams)
    {
        var drawnCount = _cupFeatures.GroupsCount * _cupFeatures.TeamsInGroupCount / 2;
        var userIndex = Array.IndexOf(teams, _userTeam);

        if (userIndex >= drawnCount)
        {
            var slot = new System.Random().Next(drawnCount);
            teams[userIndex] = teams[slot];
            teams[slot] = _userTeam;
        }
    }

	private void BalanceArrays(ref Team[] first, ref Team[] second)
    {
        // Moves a single team, the first in the stronger set whose level is at or below the
        // user's (or, with the user in the weaker set, the first), to the weaker set; only one
        // team moves, however large the gap is.
        var teamToChange = second.ToList().Find(v => v.Level <= _userTeam.Level) ?? second[0];
        var teamIndex = second.ToList().FindIndex(v => v.TeamId == teamToChange.TeamId);

        var firstList = first.ToList();
        var secondList = second.ToList();

        firstList.Add(teamToChange);
        first = firstList.ToArray();

        secondList.RemoveAt(teamIndex);
        second = secondList.ToArray();
    }

    private Team[] GetTeamsByLevelRange(int minLevel, int maxLevel)
    {
        var teamList = new List<Team>();

        // Both bounds are inclusive.
        for (var i = minLevel; i < maxLevel + 1; i++)
        {
	        teamList.AddRange(GetTeamsByLevel(i));
        }

        return teamList.ToArray();
    }

	private Team[] GetTeamsByLevel(int level)
    {
        return _requiredTeams.ToList().FindAll(v => v.Level == level).ToArray();
    }
	public void SaveCurrentMatchResult(MatchResult matchResult, int homeScore, int guestScore)
    {
        // The user's last result waits here until GoToNextPlayOffStage or PlayUserTeamGroupMatch
        // applies it and ContinueCup checks it.
        PlayerPrefs.SetInt(CupParameters.LastMatchResultSaveKey, (int)matchResult);
        PlayerPrefs.SetInt(CupParameters.LastMatchHomeScoreSaveKey, homeScore);
        PlayerPrefs.SetInt(CupParameters.LastMatchGuestScoreSaveKey, guestScore);
    }

    private MatchResult LoadLastMatchResult()
    {
        return (MatchResult)PlayerPrefs.GetInt(CupParameters.LastMatchResultSaveKey);
    }

    private int LoadLastMatchHomeScore()
    {
        return PlayerPrefs.GetInt(CupParameters.LastMatchHomeScoreSaveKey);
    }

    private int LoadLastMatchGuestScore()
    {
        return PlayerPrefs.GetInt(CupParameters.LastMatchGuestScoreSaveKey);
    }

    private void SaveCupData()
    {
	    PackCupData();

        DataManagingUtility<CupData>.SaveDataWithBinarryFormatter(_cupData, DataFileNames.CupDataFileName);
	    // Sets the marker so that CupMarker reports a saved cup.
	    SetCupStateMarker();
    }
  
    private void LoadCupData()
    {
        if (!DataManagingUtility<CupData>.DataExists(DataFileNames.CupDataFileName))
	    {
		    return;
	    }

        // The == checks on _userTeam, _currentMatch and _userTeamGroup compare references, so they
        // rely on the loaded objects being the same ones found inside Groups and PlayOffStages.
        _cupData = DataManagingUtility<CupData>.LoadDataWithBinarryFormatter(DataFileNames.CupDataFileName);

        UnPackCupData();
    }

	private void PackCupData()
    {
        _cupData.AllTeams = _requiredTeams;
	    _cupData.CurrentMatch = _currentMatch;
	    _cupData.CurrentPlayOffStage = _currentPlayOffStage;
	    _cupData.Groups = _groups;
	    _cupData.IsActive = _isActive;
	    _cupData.PlayOffStages = _playOffStages;
	    _cupData.CurrentGroupMatchNumber = _currentGroupMatchNumber;
	    _cupData.UserTeam = _userTeam;
	    _cupData.UserTeamGroup = _userTeamGroup;
	    _cupData.CupFeatures = _cupFeatures;
	    _cupData.GroupStageIsCompleted = GroupStageIsCompleted;
    }

	private void UnPackCupData()
    {
        _requiredTeams = _cupData.AllTeams;
	    _currentMatch = _cupData.CurrentMatch;
	    _currentPlayOffStage = _cupData.CurrentPlayOffStage;
	    _groups = _cupData.Groups;
	    _isActive = _cupData.IsActive;
	    _playOffStages = _cupData.PlayOffStages;
	    _currentGroupMatchNumber = _cupData.CurrentGroupMatchNumber;
	    _userTeam = _cupData.UserTeam;
	    _userTeamGroup = _cupData.UserTeamGroup;
	    _cupFeatures = _cupData.CupFeatures;
    }

    public void UpdateCompetitionStatistics(UncommonMatchStatistics uncommonMatchStatistics)
    {
        UpdateCupStatistics(uncommonMatchStatistics);
    }

	private void UpdateCupStatistics(UncommonMatchStatistics uncommonMatchStatistics)
    {
	    // Adds one match's totals and counts one match per call.
	    _cupStatistics.Shots += uncommonMatchStatistics.Shots;
	    _cupStatistics.Goals += uncommonMatchStatistics.Goals;
	    _cupStatistics.Missed += uncommonMatchStatistics.Missed;
	    _cupStatistics.Matches++;
    }

    private void ClearCup()
    {
	    DataManagingUtility<CupData>.ClearData(DataFileNames.CupDataFileName);
		PlayerPrefs.SetInt("isCupStarted", 0);
		DataManagingUtility<CupStatistics>.ClearData(DataFileNames.CupDataFileName);

		SaveCurrentMatchResult(MatchResult.None, 0, 0);
    }

    private void SetCupStateMarker()
    {
	    PlayerPrefs.SetInt("isCupStarted", 1);
    }

    private int GetCupMarker()
    {
        // PlayerPrefs returns 0 for a key that was never set, so 0 means no cup save has been
        // written.
        return PlayerPrefs.GetInt("isCupStarted");
    }

    private void SaveCurrentCupTournamentInfo()
    {
        PlayerStatisticsHandler.SetCurrentCupTournament(_cupFeatures.TournamentType);
    }

	#endregion

	public bool FinalMatch()
	{
		// The same test as NextMatchIsFinal.
		return _currentPlayOffStage == _cupFeatures.PlayOffStagesCount - 1;
	}

	public void SaveCompetitionFeatures()
    {
	    TournamentsStorage.Instance.SetCupFeature(_cupFeatures);
    }

	public void SetCompetitionResult(TournamentResult tournamentResult)
    {
	    // Stored on the copy made in InitializeCupParameters, which SaveCompetitionFeatures hands
	    // on.
	    _cupFeatures.LasTournamentResult = tournamentResult;
	}
}

/// <summary>
/// Holds everything PackCupData writes, so one binary file can restore a cup.
/// </summary>
[Serializable]
public class CupData
{
    public Team[] AllTeams;
    public Team UserTeam;
    public Match<Team> CurrentMatch;
	public Group<Team> UserTeamGroup;
    public Group<Team>[] Groups;
    public PlayOffStage<Team>[] PlayOffStages;
    public int CurrentPlayOffStage;
    public int CurrentGroupMatchNumber;
    public bool IsActive;
    public bool GroupStageIsCompleted;
    public CupFeatures CupFeatures;
    public CupStatistics CupStatistics;
}
