/*
 * Runs one shooting match between the user's team and an AI team: shots alternate, with an even
 * _turnsCount being the user's shot and an odd one the AI's. GoalDetermine.EventFinishShoot feeds
 * EventShootFinish, which records the goal or miss, advances _turnsCount and schedules NextTurn
 * two seconds later. NextTurn either finalizes the match or calls Reset (match-ball and
 * early-finish checks, ball, wall and keeper setup) and then DoUserTurn or DoAITurn. FinalizeData
 * decides the result and adds an extra round on play-off ties. It then saves the score to the
 * competition, sends statistics and ranking points to the server provider and switches to the
 * after-match camera and pose. The static _isActive flag gates every step, so once the match is
 * deactivated (tutorial or finalization) no further turn runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Content.Scripts.Core.Match;
using Assets.Content.Scripts.Core.Pawn;
using Assets.Content.Scripts.Core.UI.Screens.MatchBall;
using Assets.Content.Scripts.Core.UI.Screens.Quit;
using Assets.Content.Scripts.Core.UI.Screens.RestartMatch;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;
using Assets.Content.Scripts.System.ServerProvider.ServerRequest;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;

public class MatchLogic : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance in Awake; any later instance destroys its own GameObject.
    /// </summary>
    public static MatchLogic Instance;
    /// <summary>
    /// Rounds per side in regular play; it also sizes the per-round shot flag arrays.
    /// </summary>
    public static readonly int TurnsPerMatch = 5;

    [Header("View Options")]
    [SerializeField]
    private InMatchView _inMatchView;

    [SerializeField] private InMatchResultView _inMatchResultView;
    [SerializeField] private TutorialView _tutorialView;
    [SerializeField] private RestartMatchScreen _restartMatchScreen;
    [SerializeField] private QuitScreen _quitScreen;

    [Header("In Match Cameras")]
    [SerializeField]
    private Camera _inMatchFrontCamera;

    [SerializeField] private Camera _inMatchBackCamera;

    [Header("AfterMatch")]
    [SerializeField]
    private Camera _afterMatchCamera;

    [SerializeField] private PawnController _afterMatchPlayer;
    [SerializeField] private PawnAnimatorControllerManager _afterMatchPlayerAnimatorControllerManager;

    [Header("Soccer Players")]
    [SerializeField]
    private PawnController _kicker;

    [SerializeField] private bool _userKickerIsEnabled;
    [SerializeField] private float _userKickerCameraDistance = -7.26f;
    [SerializeField] private float _userKickerShootDelay = 1.1f;

    [Header("Wall Options")]
    [SerializeField]
    private PawnAnimatorControllerManager[] _wallPawns;

    /// <summary>
    /// Exclusive upper bound for the random wall roll in Reset; with 11 the roll is 0..10, and the
    /// six even results out of eleven put up a wall.
    /// </summary>
    [SerializeField] private int _wallAppearanceIndex = 11;

    [Header("Result Options")]
    [SerializeField]
    private MatchResult _defaultMatchResult = MatchResult.None;

    [SerializeField] private int _defaultHomeScore;
    [SerializeField] private int _defaultGuestScore = 3;

    [Header("Shoot Position Options")]
    [SerializeField]
    private float _minShootDistanceX = -25f;

    [SerializeField] private float _maxShootDistanceX = 25f;
    [SerializeField] private float _minShootDistanceZ = 16.5f;
    [SerializeField] private float _maxShootDistanceZ = 35f;

    [Header("MatchBall")]
    [SerializeField]
    private MatchBallScreen _matchBallScreen;

    [SerializeField] private float _matchBallDelay = 1f;
    [SerializeField] private float _aiStrikeDelay = 2f;

    [Header("Stadium")]
    [SerializeField]
    private StadiumBanners _stadiumBanners;

    [SerializeField] private PauseScreen _pauseScreen;

    /// <summary>
    /// Goalkeeper level applied on AI shots, when the user is keeping; see SetGoalKeeperDifficulty.
    /// </summary>
    private int _defaultUserGoalKeeperLevel = 13;

    private static Team _userTeamModel;
    private Team _aiTeamModel;

    private MatchStatistics _matchStatistics = new MatchStatistics();

    private MatchResult _matchResult;

    /// <summary>
    /// One flag per round, true on a goal, indexed by _turnsCount / 2 through SetTeamShot so extra
    /// play-off rounds wrap back into these five slots.
    /// </summary>
    private bool[] _userTeamShots = new bool[TurnsPerMatch];
    private bool[] _aiTeamShots = new bool[TurnsPerMatch];

    /// <summary>
    /// Counts single shots by both sides, so the round is _turnsCount / 2 and its parity tells
    /// whose shot it is.
    /// </summary>
    private int _turnsCount;
    /// <summary>
    /// Rounds per side before the match ends; FinalizeData raises it by one on each play-off tie.
    /// </summary>
    private int _maxTurnsCount = TurnsPerMatch;

    /// <summary>
    /// Lookup tables indexed by the MatchDifficulty levels and by OnChange_ShootAILevel; an index
    /// outside 0..10 would throw.
    /// </summary>
    private float[] _curveLevels = { 0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f };
    private float[] _difficultyShootLevels = { 0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f };

    private float _curveLevel;
    private float _difficultyShootLevel;

    private int _countGoalMe;
    private int _countGoalAI;

    private int _afterMatchPoints;

    /// <summary>
    /// Static so ActivateMatch and DeactivateMatch can toggle it without an instance; NextTurn and
    /// Reset stop when it is false.
    /// </summary>
    private static bool _isActive;

    private bool _restartIsAllowed = true;
    private bool _useWall;

    private UncommonMatchStatistics _uncommonMatchStatistics = new UncommonMatchStatistics();

    private const string TutorialKey = "TUTORIAL_KEY";

    #region Events

    public static event Action OnMatchCompleted;
    public static event Action OnMatchBall;
    public static event Action<bool> OnNextTurn;
    public static event Action OnAITurn;
    public static event Action OnUserTurn;

    #endregion

    #region Getters & Setters

    public int CountGoalMe
    {
        get { return _countGoalMe; }
        set
        {
            _countGoalMe = value;
            // Keeps the HUD goal label in step with the stored count on every change, including
            // the reset to zero in ResetData.
            _inMatchView.UserGoalsCount.text = string.Empty + _countGoalMe;
        }
    }

    public int CountGoalAi
    {
        get { return _countGoalAI; }
        set
        {
            _countGoalAI = value;
            _inMatchView.AIGoalsCount.text = string.Empty + _countGoalAI;
        }
    }

    /// <summary>
    /// True until OnGoalkeeperTutorialFinished stores the key, so both tutorials show on each match
    /// until then.
    /// </summary>
    public bool FirstLaunch { get { return !PlayerPrefs.HasKey(TutorialKey); } }

    public bool IsActive
    {
        get { return _isActive; }
    }

    public static void ActivateMatch()
    {
        _isActive = true;
    }

    public static void DeactivateMatch()
    {
        _isActive = false;
    }

    public bool RestartIsAllowed
    {
        get { return _restartIsAllowed; }
        set { _restartIsAllowed = value; }
    }

    public bool UserKickerIsEnabled
    {
        get
        {
            return _userKickerIsEnabled;
        }
    }

    public float UserKickerCameraDistance
    {
        get { return _userKickerCameraDistance; }
    }

    public float UserKickerShootDelay
    {
        get { return _userKickerShootDelay; }
    }

    public int MaxAICurveLevel
    {
        get { return _curveLevels.Length - 1; }
    }

    public int MaxAIShotLevel
    {
        get { return _difficultyShootLevels.Length - 1; }
    }

    public ICompetition CurrentCompetition
    {
        get { return GameManager.Instance.CurrentCompetition; }
    }

    public GameMode CurrentGameMode
    {
        get { return GameManager.Instance.CurrentGameMode; }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Undoes StartShotTutorial, which cleared _isActive and blocked strikes.
    /// </summary>
    public void OnShotTutorialFinished()
    {
        _isActive = true;
        AllowStrike();
    }

    /// <summary>
    /// Stores the tutorial key before calling DoAITurn again, so FirstLaunch is now false and that
    /// call goes on to schedule the AI shot it skipped the first time.
    /// </summary>
    public void OnGoalkeeperTutorialFinished()
    {
        ActivateControls();
        PlayerPrefs.SetInt(TutorialKey, 1);
        _isActive = true;
        DoAITurn();
    }

    /// <summary>
    /// Mathf.Lerp clamps val to 0..1 and the cast truncates, so only indices 0..3 are reachable:
    /// val 0.5 gives 1.5, index 1, levels 0.1; val 1 gives index 3.
    /// </summary>
    public void OnChange_ShootAILevel(float val)
    {
        var selectedLevel = (int)Mathf.Lerp(0f, 3f, val);
        _curveLevel = _curveLevels[selectedLevel];
        _difficultyShootLevel = _difficultyShootLevels[selectedLevel];
    }

    /// <summary>
    /// ResetData must come before SetUpMatch and NextTurn so turn and goal counts start at zero.
    /// removeTasks cancels a pending NextTurn or AI shot from the previous match. SetUpMatch
    /// activates the match, which NextTurn requires before it runs the first turn.
    /// </summary>
    public void RestartMatch()
    {
        ResetData();
        RunAfter.removeTasks(gameObject);
        InitializeWallPawns();
        SetUpMatch();
        NextTurn();
        ActivateHud();
        ActivateControls();
        ActivateInMatchFrontCamera();
        DeactivateAfterMatchCamera();
        DeactivateAfterMatchPlayer();
    }

    #endregion

    #region Private methods
    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            DestroyObject(this.gameObject);
        }

        // Subscriptions are made even by an instance that is destroying itself, and OnDestroy
        // removes them again.
        SignForMatchEvents();
        SignRequestResponseEvents();
        _pauseScreen.Initialize();
        _quitScreen.Initialize();
        _tutorialView.Initialize();

        _kicker.Initialize();
    }

    private void Start()
    {
        // The application UI is hidden for the match and shown again in OnDestroy.
        Singleton<ApplicationController>.Instance.UiController.gameObject.SetActive(false);
        RestartMatch();
    }

    #region Event listeners

    private void SignForMatchEvents()
    {
        // Shot results drive turn progression; the other handlers only animate the wall pawns.
        GoalDetermine.EventFinishShoot += EventShootFinish;

        Shoot.EventShoot += SetBallReactionWallState;
        StrikeController.StrikeStartedEvent += SetBallReactionWallState;
        SwipeVisualizer.OnSwipeStarted += SetReadyWallState;
        OnMatchBall += ShowMatchBallMessage;
    }

    private void SignRequestResponseEvents()
    {
        Singleton<EventsHolder>.Instance.SetRankingsResponseEvent += HandleRankingRequestResponse;
        Singleton<EventsHolder>.Instance.SetPlayerStatisticResponseEvent += HandleMatchStatisticsRequestResponse;
    }

    /// <summary>
    /// These events are static, so each handler must be removed here or the destroyed instance
    /// would keep receiving them.
    /// </summary>
    private void UnSignForMatchEvents()
    {
        GoalDetermine.EventFinishShoot -= EventShootFinish;

        Shoot.EventShoot -= SetBallReactionWallState;
        StrikeController.StrikeStartedEvent -= SetBallReactionWallState;
        SwipeVisualizer.OnSwipeStarted -= SetReadyWallState;
        OnMatchBall -= ShowMatchBallMessage;
    }

    private void UnSignRequestResponseEvents()
    {
        Singleton<EventsHolder>.Instance.SetRankingsResponseEvent -= HandleRankingRequestResponse;
        Singleton<EventsHolder>.Instance.SetPlayerStatisticResponseEvent -= HandleMatchStatisticsRequestResponse;
    }

    #endregion

    #region Tutorial methods

    private void ProceedShotTutorial()
    {
        if (!FirstLaunch)
            return;

        StartShotTutorial();
    }

    private void ProceedGoalkeeperTutorial()
    {
        if (!FirstLaunch)
            return;

        StartGoalkeeperTutorial();
    }

    /// <summary>
    /// Blocks strikes and pauses turn flow until OnShotTutorialFinished is called.
    /// </summary>
    private void StartShotTutorial()
    {
        _tutorialView.ShowShotWindow();
        _isActive = false;
        RejectStrike();
    }

    /// <summary>
    /// Hides the controls and pauses turn flow until OnGoalkeeperTutorialFinished is called.
    /// </summary>
    private void StartGoalkeeperTutorial()
    {
        DeactivateControls();
        _tutorialView.ShowGoalkeeperControlsExample();
        _isActive = false;
    }

    #endregion

    #region Initializing methods

    /// <summary>
    /// SetTeamModels has to run first because the result, names and icons all read the team models.
    /// SetDefaultResult saves a placeholder result to the competition, which stays until
    /// FinalizeData saves the real score.
    /// </summary>
    private void SetUpMatch()
    {
        SetTeamModels();
        ResetInMatchViewStatistics();
        ResetInMatchResultView();
        ResetInMatchTeamsShots();
        SetDefaultResult();
        SetInMatchVisuals();
        ActivateMatch();
        AllowStrike();
        ActivateStadiumBanners();
    }

    private void ActivateStadiumBanners()
    {
        _stadiumBanners.Activate();
    }

    private void AllowStrike()
    {
        StrikeController.StrikeIsAllowed = true;
    }

    private void RejectStrike()
    {
        StrikeController.StrikeIsAllowed = false;
    }

    #region Difficulty settings initializing methods

    private void SetAIDifficulty()
    {
        SetAIShotDifficulty();
    }

    /// <summary>
    /// The team level, competition factor and half-level maximum are turned into table indices by
    /// MatchDifficulty; both levels are read again by DoShootAI.
    /// </summary>
    private void SetAIShotDifficulty()
    {
        _curveLevel = _curveLevels[
        MatchDifficulty.GetAIShotCurveDifficultyLevel(_aiTeamModel.Level,
            CurrentCompetition.Features.TeamDifficultyFactor,
            CurrentCompetition.Features.HalfLevelMaximum)];
        _difficultyShootLevel = _difficultyShootLevels[
        MatchDifficulty.GetAIShotDifficultyLevel(_aiTeamModel.Level,
            CurrentCompetition.Features.TeamDifficultyFactor, CurrentCompetition.Features.HalfLevelMaximum)];
    }

    /// <summary>
    /// An even turn is the user's shot against the AI keeper, whose level depends on the AI team;
    /// an odd turn uses the fixed level for the user's keeper.
    /// </summary>
    private void SetGoalKeeperDifficulty(int turn)
    {
        GoalKeeperLevel.share.setLevel(turn % 2 == 0
            ? MatchDifficulty.GetGoalkeeperAIDifficultyLevel(_aiTeamModel.Level,
                CurrentCompetition.Features.TeamDifficultyFactor,
                CurrentCompetition.Features.HalfLevelMaximum)
            : _defaultUserGoalKeeperLevel);
    }

    #endregion

    /// <summary>
    /// Matches the user team by reference against the home team; when they differ, the user is
    /// taken to be the guest.
    /// </summary>
    private void SetTeamModels()
    {
        var competition = CurrentCompetition;
        var currentMatch = competition.CurrentUserMatch;
        var team = competition.UserTeam;
        if (currentMatch.HomeTeam == team)
        {
            _userTeamModel = team;
            _aiTeamModel = currentMatch.GuestTeam;
        }
        else
        {
            _userTeamModel = currentMatch.GuestTeam;
            _aiTeamModel = currentMatch.HomeTeam;
        }
    }

    private void SetTeamNames()
    {
        _inMatchView.UserTeamName.text = _userTeamModel.ShortName;
        _inMatchView.AITeamName.text = _aiTeamModel.ShortName;
    }

    private void SetDefaultResult()
    {
        SetMatchResult(_defaultMatchResult, _defaultHomeScore, _defaultGuestScore);
    }

    /// <summary>
    /// Scores arrive from the user's side and are flipped to home/guest order when the user is the
    /// guest. For example, a guest user winning 3-1 saves ReverseMatchResult(Won) with home 1 and
    /// guest 3.
    /// </summary>
    private void SetMatchResult(MatchResult matchResult, int homeScore, int guestScore)
    {
        var userTeamIsHost = _userTeamModel.TeamId == CurrentCompetition.CurrentUserMatch.HomeTeam.TeamId;

        CurrentCompetition.SaveCurrentMatchResult(
            userTeamIsHost ? matchResult : Match<Team>.ReverseMatchResult(matchResult),
            userTeamIsHost ? homeScore : guestScore,
            userTeamIsHost ? guestScore : homeScore);
    }

    #region inMatch Visuals Functions

    private void SetInMatchVisuals()
    {
        SetTeamNames();
        SetTeamsIcons();
    }

    private void SetTribunesFlags()
    {
        InMatchVisuals.SetTeamFlagsTextures(
            CurrentCompetition.CurrentUserMatch.HomeTeam.TeamId,
            CurrentCompetition.CurrentUserMatch.GuestTeam.TeamId);
    }

    private void SetUserWallTextures()
    {
        Wall.Share.SetWallUniform(_userTeamModel.TeamId);
    }

    private void SetAIWallTexture()
    {
        Wall.Share.SetWallUniform(_aiTeamModel.TeamId);
    }

    private void SetKickerTexture(Team team)
    {
        _kicker.SetTextures(team.TeamId);
    }

    private void SetUserGoalkeeperTexture()
    {
        GoalKeeper.Share.SetUniform(_userTeamModel.TeamId);
    }

    private void SetAIGoalkeeperTexture()
    {
        GoalKeeper.Share.SetUniform(_aiTeamModel.TeamId);
    }

    private void SetTeamsIcons()
    {
        _inMatchView.UserTeamIcon.sprite = GetTeamIcon(_userTeamModel.TeamId);
        _inMatchView.AITeamIcon.sprite = GetTeamIcon(_aiTeamModel.TeamId);
    }

    private void UpdateUserMatchStatistics()
    {
        // Called before _turnsCount is incremented, so _turnsCount / 2 is the round of the shot
        // just taken.
        _inMatchView.SetUserStatistics(_userTeamShots, _turnsCount / 2);
    }

    private void UpdateAIMatchStatistics()
    {
        _inMatchView.SetAIStatistics(_aiTeamShots, _turnsCount / 2);
    }

    private void ResetInMatchViewStatistics()
    {
        _inMatchView.ResetMatchStatistics();
    }

    private void ResetInMatchTeamsShots()
    {
        _userTeamShots = new bool[TurnsPerMatch];
        _aiTeamShots = new bool[TurnsPerMatch];
    }

    #endregion

    #region InMatchResultView Functions

    private void ResetInMatchResultView()
    {
        _inMatchResultView.Deactivate();
    }

    /// <summary>
    /// After a loss or draw with restarts allowed and the server provider online, the restart
    /// screen is set up with the same pairing and the result view is hidden again.
    /// </summary>
    private void SetResultState()
    {
        SetInMatchResultView();
        if (_matchResult != MatchResult.Won)
        {
            if (RestartIsAllowed && !Singleton<ApplicationController>.Instance.ServerProviderSystemLogick.IsOffline)
            {
                _restartMatchScreen.Initialize(new Match<Team>(_userTeamModel, _aiTeamModel));
                _inMatchResultView.Deactivate();
            }
        }
    }

    private void DeactivateMatchBehavior()
    {
        DeactivateControls();
        DeactivateHud();
        DeactivateInMatchCameras();
        ActivateAfterMatchCamera();
        ActivateAfterMatchPlayer();
    }

    /// <summary>
    /// Copies the HUD labels so the result view shows the final score as displayed; the rating bar
    /// is refreshed later by HandleRankingRequestResponse.
    /// </summary>
    private void SetInMatchResultView()
    {
        _inMatchResultView.UserTeamIcon.sprite = _inMatchView.UserTeamIcon.sprite;
        _inMatchResultView.AITeamIcon.sprite = _inMatchView.AITeamIcon.sprite;

        _inMatchResultView.UserTeamName.text = _inMatchView.UserTeamName.text;
        _inMatchResultView.AITeamName.text = _inMatchView.AITeamName.text;

        _inMatchResultView.UserGoalsCount.text = _inMatchView.UserGoalsCount.text;
        _inMatchResultView.AIGoalsCount.text = _inMatchView.AIGoalsCount.text;

        _inMatchResultView.HomeShotsHolder.text = _matchStatistics.HomeShots.ToString();
        _inMatchResultView.GuestShotsHolder.text = _matchStatistics.GuestShots.ToString();

        _inMatchResultView.HomeMissesHolder.text = _matchStatistics.HomeMisses.ToString();
        _inMatchResultView.GuestMissesHolder.text = _matchStatistics.GuestMisses.ToString();

        _inMatchResultView.HomeAccuracyHolder.text = _matchStatistics.HomeAccuracy + "%";
        _inMatchResultView.GuestAccuracyHolder.text = _matchStatistics.GuestAccuracy + "%";

        _inMatchResultView.RewardValueHolder.text = _afterMatchPoints.ToString();

        _inMatchResultView.RatingBarView.SetRatingValue(
            Singleton<ApplicationController>.Instance.DataBaseHolder.PlayerInformation.Ranking);

        _inMatchResultView.Initialize(_matchResult, Cup.Instance.InPlayOff);
    }

    private void SetInMatchResultRatingBarView()
    {
        _inMatchResultView.RatingBarView.SetRatingValue(
            Singleton<ApplicationController>.Instance.DataBaseHolder.PlayerInformation.Ranking);
    }

    #endregion

    #region Activation methods

    private void DeactivateHud()
    {
        _inMatchView.MenuCanvas.SetActive(false);
    }

    private void DeactivateControls()
    {
        _inMatchView.ControlCanvas.SetActive(false);
    }

    private void ActivateHud()
    {
        _inMatchView.MenuCanvas.SetActive(true);
    }

    private void ActivateControls()
    {
        _inMatchView.ControlCanvas.SetActive(true);
    }

    #endregion

    #region AfterMatch methods
    private void ActivateAfterMatchCamera()
    {
        _afterMatchCamera.gameObject.SetActive(true);
    }

    private void DeactivateAfterMatchCamera()
    {
        _afterMatchCamera.gameObject.SetActive(false);
    }
    
    private void DeactivateInMatchCameras()
    {
       _inMatchFrontCamera.gameObject.SetActive(false);
       _inMatchBackCamera.gameObject.SetActive(false);
    }
    
    private void ActivateInMatchFrontCamera()
    {
        _inMatchFrontCamera.gameObject.SetActive(true);
    }

    /// <summary>
    /// The after-match pawn wears the user's kit and pumps up on a win, or raises its hands for any
    /// other result.
    /// </summary>
    private void ActivateAfterMatchPlayer()
    {
        _afterMatchPlayer.SetTextures(_userTeamModel.TeamId);
        _afterMatchPlayer.gameObject.SetActive(true);
        _afterMatchPlayerAnimatorControllerManager.Initialize();
        _afterMatchPlayerAnimatorControllerManager.SetPosingAction(_matchResult == MatchResult.Won
            ? PawnPosingType.PumpUp
            : PawnPosingType.HandsUp);
    }

    private void DeactivateAfterMatchPlayer()
    {
        _afterMatchPlayer.gameObject.SetActive(false);
    }

    #endregion

    /// <summary>
    /// The test matches when _turnsCount is a multiple of 10 with the score level, for example 5-5
    /// after ten shots and also 0-0 at turn 0. In ordinary cup play-offs this clears the per-round
    /// markers before the extra rounds.
    /// </summary>
    private void CheckForCrucialShots()
    {
        if (_turnsCount % 2 == 0 && _turnsCount % TurnsPerMatch == 0 && _countGoalMe == _countGoalAI)
        {
            if (CurrentGameMode == GameMode.Ordinary && Cup.Instance.InPlayOff)
            {
                ResetInMatchTeamsShots();
                ResetInMatchViewStatistics();
            }
        }
    }

    /// <summary>
    /// The UI controller is checked for null because the application objects may already be
    /// destroyed on shutdown.
    /// </summary>
    private void OnDestroy()
    {
        var currentUiController = Singleton<ApplicationController>.Instance.UiController;

        if (currentUiController)
            currentUiController.gameObject.SetActive(true);

        UnSignForMatchEvents();
        UnSignRequestResponseEvents();
        DeactivateStadiumBanners();
    }

    private void DeactivateStadiumBanners()
    {
        _stadiumBanners.Deactivate();
    }

    #endregion

    #region Wall Pawns processing
    private void InitializeWallPawns()
    {
        for (int i = 0; i < _wallPawns.Length; i++)
        {
            _wallPawns[i].Initialize();
        }
    }

    private void SetIdleWallState()
    {
        StartCoroutine(SetWallStateCoroutine(PawnStatus.Idle));
    }

    private void SetReadyWallState()
    {
        StartCoroutine(SetWallStateCoroutine(PawnStatus.Ready));
    }

    private void SetBallReactionWallState()
    {
        StartCoroutine(SetWallStateCoroutine(PawnStatus.BallReaction));
    }

    private void SetFinalWallState()
    {
        StartCoroutine(SetWallStateCoroutine(PawnStatus.FinalReaction));
    }

    /// <summary>
    /// All active wall pawns switch in the same frame; inactive ones are skipped, and the coroutine
    /// then yields once.
    /// </summary>
    private IEnumerator SetWallStateCoroutine(PawnStatus stateStatus)
    {
        for (int i = 0; i < _wallPawns.Length; i++)
        {
            if (!_wallPawns[i].gameObject.activeSelf)
                continue;

            _wallPawns[i].SetAction(stateStatus, PawnFinalStatus.Default);
        }

        yield return null;
    }
    #endregion

    /// <summary>
    /// Entered from RestartMatch, two seconds after each shot, and again from FinalizeData after a
    /// play-off tie. OnNextTurn receives true when the user shoots next. With _maxTurnsCount 5 the
    /// match finalizes once _turnsCount reaches 10.
    /// </summary>
    private void NextTurn()
    {
        if (!_isActive)
            return;

        CheckForCrucialShots();

        if (OnNextTurn != null)
            OnNextTurn.Invoke(_turnsCount % 2 == 0);

        if (_turnsCount / 2 >= _maxTurnsCount)
        {
            FinalizeData();
        }
        else
        {
            // Reset can finalize the match early through CheckIfAlreadyWon, which clears
            // _isActive; the check below then stops the turn.
            Reset();

            if (!_isActive)
                return;

            if (_turnsCount % 2 == 0)
                DoUserTurn();
            else
                DoAITurn();
        }

        SetIdleWallState();
    }

    /// <summary>
    /// SetUpMatch already allowed the first strike. The shot tutorial runs after AllowStrike so
    /// that its RejectStrike wins on first launch.
    /// </summary>
    private void DoUserTurn()
    {
        if (_turnsCount != 0)
        {
            AllowStrike();
        }

        ProceedShotTutorial();

        // On the user's shot the AI controls the keeper and the front camera is used; the AI
        // team's kit goes on the keeper and wall, and the user's on the kicker.
        GoalKeeperHorizontalFly.share.IsAIControl = true;
        SwitchCamera.share.IsFront = true;

        SetAIGoalkeeperTexture();
        SetAIWallTexture();
        SetKickerTexture(_userTeamModel);

        if (OnUserTurn != null)
            OnUserTurn.Invoke();
    }

    private void DoAITurn()
    {
        // The user keeps goal here, so strikes are blocked, the keeper is user controlled and the
        // back camera is used.
        RejectStrike();

        GoalKeeperHorizontalFly.share.IsAIControl = false;
        SwitchCamera.share.IsFront = false;

        SetUserGoalkeeperTexture();
        SetUserWallTextures();
        SetKickerTexture(_aiTeamModel);

        ProceedGoalkeeperTutorial();

        // On first launch the AI shot is not scheduled; OnGoalkeeperTutorialFinished calls this
        // method again once the tutorial ends.
        if (FirstLaunch)
            return;

        if (OnAITurn != null)
            OnAITurn.Invoke();

        SetReadyWallState();

        // The AI shot is queued on this GameObject so that RestartMatch's removeTasks can cancel
        // it.
        RunAfter.runAfter(gameObject, DoShootAI, _aiStrikeDelay);
    }

    /// <summary>
    /// On a play-off tie one round is added and NextTurn continues play; for example, 3-3 after ten
    /// shots raises the limit to 6 and round six is played. Elsewhere a tie is a draw.
    /// </summary>
    private void FinalizeData()
    {
        _matchResult = MatchResult.Won;

        if (_countGoalMe < _countGoalAI)
            _matchResult = MatchResult.Lose;
        else if (_countGoalMe == _countGoalAI)
        {
            if (Cup.Instance.InPlayOff)
            {
                _maxTurnsCount++;
                NextTurn();
                return;
            }
            _matchResult = MatchResult.Draw;
        }

        if (_matchResult == MatchResult.Won)
        {
            PlayerStatisticsHandler.IncrementMatchVictories();
        }

        // Points must be counted before SendData, because SendRatingPoints sends
        // _afterMatchPoints.
        SetMatchResult(_matchResult, CountGoalMe, CountGoalAi);
        CountAfterMatchRatingPoints();
        DeactivateMatch();
        RejectStrike();
        UpdateCompetitionStatistics();
        PlayerStatisticsHandler.UpdateAccuracy();
        Wall.Share.IsWall = false;
        SendData();
        DeactivateMatchBehavior();
        ConcludeMatch();
    }

    /// <summary>
    /// A won cup final raises only OnMatchCompleted; every other outcome shows the result view.
    /// </summary>
    private void ConcludeMatch()
    {
        if (Cup.Instance.FinalMatch() && _matchResult == MatchResult.Won)
        {
            if (OnMatchCompleted != null)
                OnMatchCompleted.Invoke();
        }
        else
        {
            SetResultState();
        }
    }

    // EXTERNAL COMMUNICATION METHODS

    #region SENDING FUNCTIONS

    private void SendData()
    {
        SendPlayerStatistics();
        SendRatingPoints();
    }

    /// <summary>
    /// Sends a single entry: the user's team with the points from CountAfterMatchRatingPoints.
    /// </summary>
    private void SendRatingPoints()
    {
        List<TeamRanking> rankings = new List<TeamRanking>();
        var teamRanking = new TeamRanking() { ranking = _afterMatchPoints, teamId = _userTeamModel.TeamId };
        rankings.Add(teamRanking);
        Singleton<ApplicationController>.Instance.ServerProvider.SetRankings(rankings);
    }

    private void SendPlayerStatistics()
    {
        var matchStatistic = new PlayerStatistic(-1, _userTeamModel.TeamId, _aiTeamModel.TeamId, CountGoalMe,
            CountGoalAi);
        Singleton<ApplicationController>.Instance.ServerProvider.SetPlayerStatistic(matchStatistic);
    }

    #endregion

    #region EXTERNAL RESPONSE HANDLERS

    /// <summary>
    /// On success the rating bar is redrawn from the stored player ranking; on error it keeps the
    /// value set in SetInMatchResultView.
    /// </summary>
    private void HandleRankingRequestResponse(ServerProviderResponseStatus responseStatus)
    {
        if (responseStatus == ServerProviderResponseStatus.Error)
        {
            Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: can't send SetRanking request", GetType().Name));
            return;
        }

        SetInMatchResultRatingBarView();
    }

    private void HandleMatchStatisticsRequestResponse(ServerProviderResponseStatus responseStatus)
    {
        if (responseStatus == ServerProviderResponseStatus.Error)
        {
            Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: can't send SetPlayerStatistics request",
                GetType().Name));
            return;
        }
    }
    #endregion

    /// <summary>
    /// Points are stage factor × goals (at least 1) × (result enum value + 1), where the stage
    /// factor is CurrentPlayOffStage + 1 in play-offs and 1 otherwise. For example, stage 2 with
    /// four goals gives 3 × 4 × (value + 1).
    /// </summary>
    private void CountAfterMatchRatingPoints()
    {
        var ordinaryMultiplier = 1;
        var pointsForCurrentTeamGoal = CountGoalMe == 0 ? 1 : CountGoalMe;
        var matchResultMultiplier = (int)_matchResult + 1;

        if (Cup.Instance.InPlayOff)
            ordinaryMultiplier = Cup.Instance.CurrentPlayOffStage + ordinaryMultiplier;

        _afterMatchPoints = ordinaryMultiplier * pointsForCurrentTeamGoal * matchResultMultiplier;
    }

    private void UpdateCompetitionStatistics()
    {
        CurrentCompetition.UpdateCompetitionStatistics(_uncommonMatchStatistics);
    }

    /// <summary>
    /// Returns false when the side that is behind has fewer shots left than the goal gap, and true
    /// on a level score. For example, with max 5, turn 6 and the user 0-3 down, the user has 5 - 3
    /// = 2 shots left against a gap of 3, so the match ends. On an odd turn with the user ahead,
    /// the AI still has its current shot: turn 7 gives 5 - 4 + 1 = 2.
    /// </summary>
    private bool StillCanWin()
    {
        if (_countGoalMe < _countGoalAI)
        {
            if (_turnsCount % 2 == 0)
                return _maxTurnsCount - _turnsCount / 2 >= Math.Abs(_countGoalAI - _countGoalMe);

            return _maxTurnsCount - (_turnsCount + 1) / 2 >= Math.Abs(_countGoalAI - _countGoalMe);
        }

        if (_countGoalMe > _countGoalAI)
        {
            if (_turnsCount % 2 == 0)
                return _maxTurnsCount - _turnsCount / 2 >= Math.Abs(_countGoalAI - _countGoalMe);

            return _maxTurnsCount - (_turnsCount + 1) / 2 + 1 >= Math.Abs(_countGoalAI - _countGoalMe);
        }

        return true;
    }

    private void CheckIfMatchBall()
    {
        if (NextShotIsMatchBall())
        {
            Debug.Log("MATCH BALL");
            if (OnMatchBall != null)
                OnMatchBall.Invoke();
        }
    }


    /// <summary>
    /// Same turn arithmetic as StillCanWin, but true only when the shots left exactly equal the
    /// gap. On a level score it is true when _turnsCount + 1 is a multiple of twice the round
    /// limit, for example turn 9 with max 5.
    /// </summary>
    private bool NextShotIsMatchBall()
    {
        if (_countGoalMe < _countGoalAI)
        {
            if (_turnsCount % 2 == 0)
                return _maxTurnsCount - _turnsCount / 2 == Math.Abs(_countGoalAI - _countGoalMe);

            return _maxTurnsCount - (_turnsCount + 1) / 2 == Math.Abs(_countGoalAI - _countGoalMe);
        }

        if (_countGoalMe > _countGoalAI)
        {
            if (_turnsCount % 2 == 0)
                return _maxTurnsCount - _turnsCount / 2 == Math.Abs(_countGoalAI - _countGoalMe);

            return _maxTurnsCount - _turnsCount / 2 == Math.Abs(_countGoalAI - _countGoalMe);
        }

        return (_turnsCount + 1) % (_maxTurnsCount * 2) == 0;
    }

    /// <summary>
    /// Uses the curve and accuracy levels stored by SetAIShotDifficulty during Reset.
    /// </summary>
    private void DoShootAI()
    {
        ShootAI.shareAI.shoot(Direction.Both, _curveLevel,
            _difficultyShootLevel);
    }

    /// <summary>
    /// Runs before each turn's shot. The match-ball check comes before the early-finish check, and
    /// setup stops if that check finalized the match.
    /// </summary>
    private void Reset()
    {
        CheckIfMatchBall();
        CheckIfAlreadyWon();

        if (!_isActive)
            return;

        SetGoalKeeperDifficulty(_turnsCount);
        SetAIDifficulty();

        // The AI shoots from the spot the user just used and keeps that round's _useWall, so both
        // sides face the same setup; only even turns roll a new spot and wall.
        if (_turnsCount % 2 == 1)
        {
            ResetShootPosition(Shoot.share.BallPositionX, Shoot.share.BallPositionZ);
        }
        else
        {
            ResetShootPosition();
            _useWall = UnityEngine.Random.Range(0, _wallAppearanceIndex) % 2 == 0;
        }

        Wall.Share.IsWall = _useWall;
        if (_useWall)
        {
            Wall.Share.SetWall(Shoot.share._ball.transform.position);
        }

        GoalKeeperHorizontalFly.share.reset();
        GoalKeeper.Share.Reset();
        GoalDetermine.share.reset();
        CameraManager.share.reset();
        SlowMotion.share.reset();
    }

    private void CheckIfAlreadyWon()
    {
        if (!StillCanWin())
        {
            FinalizeData();
        }
    }

    /// <summary>
    /// Both random values are negated, so X lies between -25 and 25 and Z between -35 and -16.5
    /// with the default ranges.
    /// </summary>
    private void ResetShootPosition()
    {
        Shoot.share.reset(-UnityEngine.Random.Range(_minShootDistanceX, _maxShootDistanceX),
            -UnityEngine.Random.Range(_minShootDistanceZ, _maxShootDistanceZ));
    }

    private void ResetShootPosition(float positionX, float positionZ)
    {
        Shoot.share.reset(positionX, positionZ);
    }

    /// <summary>
    /// Parity before the increment tells who shot: even is the user. Only the user's shots update
    /// the player and uncommon statistics.
    /// </summary>
    private void EventShootFinish(bool isGoal, Area area)
    {
        if (isGoal)
        {
            if (_turnsCount % 2 == 0)
            {
                CountGoalMe++;
                PlayerStatisticsHandler.IncrementScoredGoals();
                PlayerStatisticsHandler.IncrementShots();
                _uncommonMatchStatistics.Goals++;
                _uncommonMatchStatistics.Shots++;

                _matchStatistics.HomeShots++;
                _matchStatistics.HomeGoals++;

                SetTeamShot(_userTeamShots, _turnsCount / 2, true);
                UpdateUserMatchStatistics();
            }
            else
            {
                CountGoalAi++;
                _matchStatistics.GuestGoals++;
                _matchStatistics.GuestShots++;

                SetTeamShot(_aiTeamShots, _turnsCount / 2, true);
                UpdateAIMatchStatistics();
            }
        }
        else
        {
            if (_turnsCount % 2 == 0)
            {
                UpdateUserMatchStatistics();
                _uncommonMatchStatistics.Shots++;
                _uncommonMatchStatistics.Missed++;
                PlayerStatisticsHandler.IncrementMisses();
                _matchStatistics.HomeShots++;
                PlayerStatisticsHandler.IncrementShots();
            }
            else
            {
                _matchStatistics.GuestShots++;
                UpdateAIMatchStatistics();
            }
        }

        // Incremented after recording, so the next parity check points at the other side.
        _turnsCount++;

        RunAfter.runAfter(gameObject, NextTurn, 2f);
    }

    /// <summary>
    /// Extra rounds wrap into the five slots: turn 7 gives 7 - 5 × 1 = 2, which is the same as turn
    /// % TurnsPerMatch.
    /// </summary>
    private void SetTeamShot(bool[] shotsArray, int turn, bool value)
    {
        if (turn > TurnsPerMatch - 1)
        {
            shotsArray[turn - TurnsPerMatch * (turn / TurnsPerMatch)] = value;
        }
        else
        {
            shotsArray[turn] = value;
        }
    }

    /// <summary>
    /// Goals are reset through the properties so the HUD labels also read 0.
    /// </summary>
    private void ResetData()
    {
        _turnsCount = 0;
        _maxTurnsCount = TurnsPerMatch;
        CountGoalMe = 0;
        CountGoalAi = 0;
        _matchStatistics.Reset();
        _uncommonMatchStatistics = new UncommonMatchStatistics();
    }

    private static Sprite GetTeamIcon(int teamId)
    {
        return Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(teamId);
    }

    private void ShowMatchBallMessage()
    {
        StartCoroutine(ShowMatchBallMessageCoroutine());
    }

    /// <summary>
    /// Waits _matchBallDelay seconds before showing the screen.
    /// </summary>
    private IEnumerator ShowMatchBallMessageCoroutine()
    {
        yield return new WaitForSeconds(_matchBallDelay);
        InitializeMatchBall();
    }

    private void InitializeMatchBall()
    {
        // True only while the user leads; a level score or an AI lead shows the AI team's icon.
        var isHome = _countGoalMe > _countGoalAI;
        var icon = isHome
            ? Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(_userTeamModel.TeamId)
            : Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(_aiTeamModel.TeamId);

        _matchBallScreen.Initialize();
        _matchBallScreen.InitializeMatchBall(icon, isHome);
    }
    #endregion
}
