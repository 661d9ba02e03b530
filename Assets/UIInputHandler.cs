/*
 * Receives button clicks from the menu and match interface and forwards each one to the matching
 * game singleton: GameManager, Cup, Store, MatchLogic, ads, achievements or leaderboards. Integer
 * parameters come from the button setup and are either cast straight to Tournament or used as team
 * ids and store indexes. Choosing a cup takes two clicks: the tournament click records
 * _cupTournamentNumber, and the later team click reads it to set up the competition.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Content.Scripts.Core.UI.Screens;
using Assets.Content.Scripts.System;

public class UIInputHandler : MonoBehaviour
{
    /// <summary>
    /// Awake assigns this without checking, so it points at whichever handler woke up last.
    /// </summary>
    public static UIInputHandler Instance;    
    /// <summary>
    /// This stays 0 until a tournament button is clicked, so a team click before that builds the
    /// cup from (Tournament)0.
    /// </summary>
    private int _cupTournamentNumber;

    private void Awake()
    {
        Instance = this;
    }

    public void OnBackToStartScreenButtonClicked()
    {
        Singleton<ApplicationController>.Instance.UiController.ShowScreen(ScreenType.Start);
    }

    public void OnSelectCupButtonClicked()
    {
        GameManager.Instance.GoToCupSelection();
    }

    public void OnSelectLeageButtonClicked()
    {
        GameManager.Instance.GoToLeageSelection();
    }

    public void OnOptionsButtonClicked()
    {
        GameManager.Instance.GoToOptions();      
    }

    public void OnCupTournamentSelectButtonClicked(int tournamentNumber)
    {
        GameManager.Instance.OnGameModeChosen(GameMode.CupMode);
        GameManager.Instance.InitializeCurrentCupTournament((Tournament)tournamentNumber); 
        _cupTournamentNumber = tournamentNumber;       
    }

    public void OnTeamSelectButtonClicked(int teamId)
    {   
        // In any mode other than Cup, a team click does nothing here.
        if (GameManager.Instance.CurrentGameMode == GameMode.CupMode)
            OnGoToCup(teamId);   
    }

    private void OnGoToCup(int teamId)
    {
        // The competition is set up from the stored tournament's features before the user's team
        // is picked in it; only then does the cup start and group-stage mode get reset.
        Cup.Instance.InitializeCompetition(TournamentsStorage.GetCupFeatures((Tournament)_cupTournamentNumber));
        Cup.Instance.SelectUserTeam(teamId);
        GameManager.Instance.StartNewCup();
        GameManager.Instance.ResetGroupStageMode();
    }

    public void OnChangeTeamButtonClicked()
    {
        GameManager.Instance.ChangeTeamOnStart();        
    }

    public void OnPlayMatchButtonClicked()
    {
        GameManager.Instance.StartMatch();
    }    

    public void OnNextMatchButtonClicked()
    {
        GameManager.Instance.GoToNextCupMatch();
    }    

    public void OnStartAgainButtonClicked()
    {
        GameManager.Instance.StartCupAgain();
    }

    public void OnPauseButtonClicked()
    {
        GameManager.Instance.PauseMatch();
    }

    public void OnContinueMatchButtonClicked()
    {
        GameManager.Instance.ContinueMatch();
    }

    public void OnBackToMenuButtonClicked()
    {
        GameManager.Instance.BackToMenu();
    }

    public void OnWatchAdForRestartButtonClicked()
    {
        UnityAds.WatchAd(WatchAdReason.MatchRestart);
    }

    public void OnWatchAdForCoinsButtonClicked()
    {
        UnityAds.WatchAd(WatchAdReason.FreeCoins);
    }

    public void OnAboutButtonClicked()
    {
        Application.OpenURL("https://social.example/game-page/");
    }

    public void OnBuyItemButtonClicked(int index)
    {
        Store.Instance.BuyShopItem(index);
    }

    public void OnAchievementsButtonClicked()
    {       
        AchievementsHandler.ShowAchievementsUI();       
    }

    public void OnStoreButtonClicked()
    {
        GameManager.Instance.GoToStore();
    }

    public void OnLeaderBoardButtonClicked()
    {
       
        LeaderBoardHandler.ShowLeaderBoardUI();
    }

    public void OnGoalkeeperTutorialFinished()
    {
        MatchLogic.Instance.OnGoalkeeperTutorialFinished();
    }

    public void OnShotTutorialFinished()
    {
        MatchLogic.Instance.OnShotTutorialFinished();
    }
}
