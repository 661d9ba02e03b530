/*
 * Routes the player through the cup. A menu choice sets the game mode and its competition, Cup
 * events switch screens for the group stage, play-off, win, second place and loss, and match
 * events return to the menu. Cup is the only competition the mode switch accepts, and it is the
 * one results are saved to and deleted from. Time scale is stopped and restored around pauses and
 * the end of a match. Initialize must run first, since it subscribes every handler and hooks
 * ActivateCurrentGameMode to menu loads.
 */
using System;
using Assets.Content.Scripts.Core.UI.Screens;
using Assets.Content.Scripts.System;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public event Action OnShowAdMobRewarded;
    public static event Action OnShowAd;

    private Tournament _currentCupTournament;
    private GameMode _currentGameMode;
    private ICompetition _currentCompetition;

    /// <summary>
    /// True only when the cup marker equals 1 and the save file exists, so a stray file without the
    /// marker is ignored.
    /// </summary>
    public bool CupGameSavesExist
    {
        get { return Cup.Instance.CupMarker == 1 && DataManagingUtility<CupData>.DataExists(DataFileNames.CupDataFileName); }
    }
    public ICompetition CurrentCompetition
    {
        get { return _currentCompetition; }
    }
    public GameMode CurrentGameMode
    {
        get { return _currentGameMode; }
    }
    public Tournament CurrentCupTournament
    {
        get { return _currentCupTournament; }
    }

    /// <summary>
    /// The first caller becomes Instance and survives scene loads, and a later one destroys its
    /// GameObject without subscribing anything.
    /// </summary>
    public void Initialize()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyObject(gameObject);
            return;
        }

        RaiseInitializers();
        SignForCupEvents();
        SignForInMatchEvents();
        SignForGAEvents();
        // Activation waits for the menu scene, so OnGameModeChosen must have set a competition
        // before then.
        CompetitionActivator.OnMenuSceneLoaded += ActivateCurrentGameMode;
    }

    private static void RaiseInitializers()
    {
       AchievementsHandler.InitializeAchievementsData();
       PlayerStatisticsHandler.InitializeStatisticsData();
    }

    private void SignForInMatchEvents()
    {
        MatchLogic.OnMatchCompleted += OnMatchFinished;
        UnityAds.OnSuccess += RestartMatch;
    }

    private void SignForCupEvents()
    {
        Cup.OnCupStarted += StartCup;
        Cup.OnGroupStageCompleted += ConcludeGroupStage;
        Cup.OnPlayOffStageStarted += GoToExistingPlayOff;
        Cup.OnFinalMatchLeft += GoToFinalMatch;
        Cup.OnUserLose += OnLose;
        Cup.OnUserWon += OnWon;
        Cup.OnUserTookSecondPlace += OnSecondPlace;
    }

    private void SignForGAEvents()
    {
        Cup.OnMatchCompleted += GoogleAnalyticsBridge.LogCupStage;
    }

    public void OnGameModeChosen(GameMode gameMode)
    {
        SetCurrentGameMode(gameMode);
        SetCurrentCompetition(gameMode);
    }

    /// <summary>
    /// Throws a NullReferenceException if no mode was chosen, because _currentCompetition is still
    /// null.
    /// </summary>
    public void ActivateCurrentGameMode()
    {
        ActivateCompetition(_currentCompetition);
        OnGameModeChosen(_currentGameMode);
    }

    private void ActivateCompetition(ICompetition competition)
    {
        competition.Activate();
    }

    private void SetCurrentGameMode(GameMode gameMode)
    {
        _currentGameMode = gameMode;
    }

    /// <summary>
    /// Only CupMode maps to a competition. Any other mode throws after _currentGameMode was already
    /// set, which leaves the old competition in place.
    /// </summary>
    private void SetCurrentCompetition(GameMode gameMode)
    {
        switch (gameMode)
        {
            case GameMode.CupMode:
                _currentCompetition = Cup.Instance;
                break;
            default:
                throw new ArgumentOutOfRangeException("gameMode", gameMode, null);
        }
    }

    public void InitializeCurrentCupTournament(Tournament tournament)
    {
        _currentCupTournament = tournament;
    }

    public void StartCup()
    {
        ProcessCupGameSaves(_currentCupTournament);
    }

    /// <summary>
    /// Shows the Start screen first, then resumes only if a save exists and the chosen tournament
    /// is the one statistics record as current. Otherwise the player stays on Start.
    /// </summary>
    private void ProcessCupGameSaves(Tournament tournament)
    {
        ApplicationController.Instance.UiController.SimulateShowScreen(ScreenType.Start);
        if (CupGameSavesExist && _currentCupTournament == PlayerStatisticsHandler.GetCurrentCupTournament())
        {
            ContinueCup();
        }
    }

    public void GoToTeamSelection()
    {
        ApplicationController.Instance.UiController.ShowScreen(ScreenType.TeamSelection);
    }
    public void GoToCupSelection()
    {
        TournamentsStorage.Instance.InitializeCupFeatures();
        ApplicationController.Instance.UiController.ShowScreen(ScreenType.CupSelection);
    }
    public void GoToLeageSelection()
    {
        OldUIController.Instance.ShowLeageSelectionScreen();
    }

    /// <summary>
    /// Clears any previous competition data first so the new cup does not inherit old progress,
    /// then counts one more participation.
    /// </summary>
    public void StartNewCup()
    {
        DeleteCompetition();
        Cup.Instance.StartNewCup();
        PlayerStatisticsHandler.IncrementParticipations();
        ApplicationController.Instance.UiController.ShowScreen(ScreenType.GroupStage);
    }

    public void StartCupAgain()
    {
        ApplicationController.Instance.UiController.ShowScreen(ScreenType.Start);
    }

    /// <summary>
    /// In the play-off no screen is shown here; GoToExistingPlayOff, subscribed to
    /// Cup.OnPlayOffStageStarted, shows the play-off screen.
    /// </summary>
    public void ContinueCup()
    {
        Cup.Instance.ContinueCup();
        if (!Cup.Instance.InPlayOff)
        {
            ApplicationController.Instance.UiController.ShowScreen(ScreenType.GroupStage);
        }
    }

    public void ChangeTeamOnStart()
    {
        DeleteCompetition();
        GoToTeamSelection();
    }

    public void GoToNextCupMatch()
    {
        ApplicationController.Instance.UiController.ShowScreen(ScreenType.NextMatch);
    }

    public void ConcludeGroupStage()
    {
    }

    public void ResetGroupStageMode()
    {
    }

    public void GoToExistingPlayOff()
    {
        ApplicationController.Instance.UiController.ShowScreen(ScreenType.PlayOff);
    }

    public void StartNewPlayOff()
    {
        Cup.Instance.StartPlayOff();
    }

    public void GoToFinalMatch()
    {
    }

    public void GoToOptions()
    {
        ApplicationController.Instance.UiController.ShowScreen(ScreenType.Options);
    }

    public void GoToStore()
    {
        ApplicationController.Instance.UiController.ShowScreen(ScreenType.Store);
    }

    public void StartMatch()
    {
        ApplicationController.IsGame = true;
        LevelLoader.Instance.LoadGame();
    }

    public void QuitMatch()
    {
        TurnOnTime();
        LevelLoader.Instance.LoadMenu();
        ApplicationController.IsGame = false;
    }

    /// <summary>
    /// Sets time scale to 0, which freezes scaled time and physics steps, before deactivating the
    /// match. ContinueMatch undoes both.
    /// </summary>
    public void PauseMatch()
    {
        StopTime();
        MatchLogic.DeactivateMatch();
    }

    public void ContinueMatch()
    {
        TurnOnTime();
        MatchLogic.ActivateMatch();
    }

    /// <summary>
    /// UnityAds.OnSuccess fires for every ad reason, so only the match-restart reward restarts the
    /// match.
    /// </summary>
    public void RestartMatch(WatchAdReason reason)
    {
        if (reason != WatchAdReason.MatchRestart) return;

        MatchLogic.Instance.RestartMatch();
        MatchLogic.Instance.RestartIsAllowed = false;
    }

    private void OnLose()
    {
        ApplicationController.Instance.UiController.ShowScreen(ScreenType.Defeat);
        DeleteCompetition();
    }

    /// <summary>
    /// Features are saved and the reward read from them before DeleteCompetition runs, because
    /// deletion follows in the same call.
    /// </summary>
    private void OnWon()
    {
        UpdateCompetitionFeatures(TournamentResult.Gold);
        PlayerStatisticsHandler.IncrementCurrencyCount(_currentCompetition.Features.Reward);
        PlayerStatisticsHandler.IncrementTournamentVictories();
        ApplicationController.Instance.UiController.ShowScreen(ScreenType.Victory);
        DeleteCompetition();
    }
    private void OnSecondPlace()
    {
        UpdateCompetitionFeatures(TournamentResult.Silver);
        ApplicationController.Instance.UiController.ShowScreen(ScreenType.SecondPlace);
        DeleteCompetition();
    }

    private void UpdateCompetitionFeatures(TournamentResult tournamentResult)
    {
        _currentCompetition.SetCompetitionResult(tournamentResult);
        _currentCompetition.SaveCompetitionFeatures();
    }

    private void DeleteCompetition()
    {
        _currentCompetition.DeleteCompetition();    
    }

    /// <summary>
    /// Restores time scale to 1 before starting the coroutine. OnMatchFinished sets it to 0 just
    /// before calling this, so the menu loads with time running.
    /// </summary>
    public void BackToMenu()
    {
        TurnOnTime();
        StartCoroutine(BackToMenuCoroutine());
    }

    private System.Collections.IEnumerator BackToMenuCoroutine()
    {
        // Waits before showing the ad and loading the menu, so that work runs in a coroutine step
        // instead of inside the caller.
        yield return new WaitForSeconds(0);

        if (OnShowAd != null) OnShowAd();

        LevelLoader.Instance.LoadMenu();//Load menu scene
        ApplicationController.IsGame = false;

        // A season timer that ended while in the match is finalized once the menu load has been
        // requested.
        if (ApplicationController.Instance.SeasonTimer.SeasonEnded) 
        {
            ApplicationController.Instance.SeasonTimer.FinilizeTimer();
        }
    }

    public void ShowAdMobRewarded()
    {
        if (OnShowAdMobRewarded != null) OnShowAdMobRewarded();
    }

    private void OnMatchFinished()
    {
        StopTime();
        BackToMenu();        
    }

    private static void StopTime()
    {
        Time.timeScale = 0;
    }

    private static void TurnOnTime()
    {
        Time.timeScale = 1;
    }
}
