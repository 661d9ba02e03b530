/*
 * Drives the start menu: a team picker that cycles through team ids, a four-row team rating table
 * with movement indicators, a ticker of country rankings, the player's rating bar and the current
 * season's name and time left. Initialize subscribes the ticker handler, loads the saved team id,
 * sorts the shared country and team lists by descending ranking, then builds the ticker and table,
 * toggles the objects that depend on a saved game and refreshes the team view and player model.
 * The chosen team id persists in PlayerPrefs, and the last shown team ranking is written to a
 * binary file, so each table fill compares against the previous one. Close unsubscribes the ticker
 * handler before deactivating the ticker and closing the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Content.Scripts.Core.Pawn;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Screens.HallOfFame;
using Assets.Content.Scripts.Core.UI.Screens.Start.Ticker;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Start
{
    public class StartScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;

        [Space]
        [SerializeField] private RatingBarView _ratingBarView;
        /// <summary>
        /// Movement sprites indexed by InitializeTeamInRatingViews: [0] when a team rose since the
        /// last fill, [1] when it kept its place, [2] when it fell.
        /// </summary>
        [SerializeField] private Sprite[] _ratingIndicator;

        [Header("Scroll Content Holders")]
        [SerializeField] private Transform _ratingContentHolder;
        [SerializeField] private Transform _teamSelectionContentHolder;

        [Header("Scroll Element Prefabs")]
        [SerializeField] private ElementInRatingView _ratingElementPrefab;

        [Header("Activity Changable Objects")]
        [SerializeField] private GameObject[] _gameExistsStateObjects;
        [SerializeField] private GameObject[]  _gameAbsendStateObjects;

        [Header("Highlight Colors")]
        [SerializeField] private Color[] _ratingHighlightColors;

        [Space]
        [SerializeField] private TeamInStartScreenView _teamInStartScreen;
        [SerializeField] private TeamInStartScreenView _yourTeamInStartScrean;

        [Header("Player Model")]
        [SerializeField] private SkinnedMeshRenderer _playerModelMeshRenderer;
        [SerializeField] private SkinnedMeshRenderer _playerModelMeshRendererIcon;
        [SerializeField] private PawnAnimatorControllerManager _pawnAnimatorControllerManager;

        [Space]
        [SerializeField] private SeasonInfoView _seasonInfoView;
        [SerializeField] private Image _seasonBackgroundHolder;
        [SerializeField] private Sprite _normalBackground;
        [SerializeField] private Sprite _urgentBackground;
        /// <summary>
        /// Days left at or below which the urgent background is used instead of the normal one.
        /// </summary>
        [SerializeField] private int _criticalDaysNumber;

        [Space]
        [SerializeField] private Ticker.Ticker _ticker;
       
        /// <summary>
        /// Ranking from the previous fill, loaded from the binary file; rows are matched against it
        /// by team name.
        /// </summary>
        private TeamsRankings[] _lastRatingList;
        private ElementInRatingView[] _teamInRatingViews;
        /// <summary>
        /// Ensures the four row views are instantiated only once; later fills rewrite the same
        /// views.
        /// </summary>
        private bool _ratingViewsAreInitialized;

        private List<CountryRankings> _playersInfo;
        private List<TeamsRankings> _teamsInfo;

        /// <summary>
        /// Holds a TeamId, not a zero-based index; the picker keeps it between the smallest TeamId
        /// and that id plus the team count minus one.
        /// </summary>
        private int _currentTeamNumber = 1;
        private const string CurrentTeamNumberSaveKey = "CURRENT_TEAM";
        private int TeamsNumber { get { return _uiController.GetData.TeamsList.Count; } }

        /// <summary>
        /// Next position in _playersInfo to send to the ticker; it moves past the initial batch and
        /// then advances by one on each ticker update.
        /// </summary>
        private int _playersInfoTickerIndex;
        private bool _playersRatingDataIsInitialized;
        private bool _teamsRatingDataIsInitialized;

        public void Initialize()
        {
            SignTickerEvent();

            // Passes the World Cup to the input handler before the screen's own data is loaded.
            UIInputHandler.Instance.OnCupTournamentSelectButtonClicked((int)Tournament.WorldCup);

            // Must run before UpdateTeamInStartScreenView and UpdatePlayerModel, which both read
            // _currentTeamNumber.
            LoadCurrentTeamNumberInfo();

            // Sorting the country list happens inside this call before the ticker takes entries by
            // index, so the ticker starts from the highest ranking.
            InitializePlayersRatingData();
            InitializeTeamsRatingData();

            UpdateButtonsState();

            InitializePlayerModelAnimation();
            UpdatePlayerModel();

            UpdateTeamInStartScreenView();
            UpdateRatingBarView();
            UpdateCurrentSeasonInfo();

            _ticker.Initialize();
        }

        public void Close()
        {
            UnSignTickerEvent();
            _ticker.Deactivate();
            _uiController.CloseScreen();
        }

        private void UpdateRatingBarView()
        {
            _ratingBarView.SetRatingValue(_uiController.GetData.PlayerInformation.Ranking);
        }

        /// <summary>
        /// With Days 1 the text reads "1 DAY LEFT"; with Days 0 and Hours 5 it reads "5 HOURS
        /// LEFT". The background becomes urgent when days left are at or below _criticalDaysNumber,
        /// for example 2 days with a threshold of 3.
        /// </summary>
        private void UpdateCurrentSeasonInfo()
        {
            var seasons = _uiController.GetData.AllSeasonsInfo;
            var daysLeft = _uiController.GetData.SeasonEndTime.Days;
            var hoursLeft = _uiController.GetData.SeasonEndTime.Hours;

            // The count of finished seasons, used as an index, points one past the last finished
            // season: with 2 finished seasons this reads seasons[2], the current one.
            _seasonInfoView.NameHolder.text = seasons[_uiController.GetData.SeasonPlayersFinalists.Count].Name.ToUpper();

            _seasonInfoView.DaysLeftHolder.text = string.Format("{0} DAYS LEFT", daysLeft);
          
            if (daysLeft == 1)
            {
                _seasonInfoView.DaysLeftHolder.text = string.Format("{0} DAY LEFT", daysLeft);
            }
            else if (daysLeft < 1)
            {
                _seasonInfoView.DaysLeftHolder.text = string.Format("{0} HOURS LEFT", hoursLeft);
            }

            _seasonBackgroundHolder.sprite = (daysLeft <= _criticalDaysNumber) ? _urgentBackground : _normalBackground;
        }

        public void OnShowAllTeamsButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.TeamSelection);
        }

        /// <summary>
        /// In auto mode the World Cup competition is set up with the chosen team id and started
        /// here, a participation is counted and the group stage opens. Otherwise the team id is
        /// only passed to the input handler.
        /// </summary>
        public void OnStartButtonClicked()
        {
            if (_uiController.IsAutoWork)
            {
                _uiController.GetCup.InitializeCompetition(_uiController.GetCupFeatures(Tournament.WorldCup));
                _uiController.GetCup.SelectUserTeam(_currentTeamNumber);
                _uiController.GetCup.DeleteCompetition();
                _uiController.GetCup.StartNewCup();

                PlayerStatisticsHandler.IncrementParticipations();
                _uiController.ShowScreen(ScreenType.GroupStage);
            }
            else
            {
                UIInputHandler.Instance.OnTeamSelectButtonClicked(_currentTeamNumber);                 
            }
        }

        public void OnStartNewGameButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.NewGameWarningScreen);
        }

        /// <summary>
        /// Switches to the group stage only when the continued cup is not in the play-off;
        /// otherwise this method changes no screen.
        /// </summary>
        public void OnContinueButtonClicked()
        {
            _uiController.GetCup.ContinueCup();

            if (!_uiController.GetCup.InPlayOff)
            {
                _uiController.ShowScreen(ScreenType.GroupStage);
            }
        }

        public void OnOptionsButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.Options);
        }

        public void OnRatingButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.RatingScreen);
        }

        public void OnHallOfFameButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.HallOfFameScreen);
        }

        private void InitializePlayersRatingData()
        {
            _playersInfo = _uiController.GetData.CountrysRankings;
            // Sorts the shared list in place, descending by Ranking, so index 0 is the top
            // country.
            _playersInfo.Sort((c1, c2) => c2.Ranking - c1.Ranking);
            UpdateTickerFirstTime();
        }

        private void InitializeTeamsRatingData()
        {
            _teamsInfo = _uiController.GetData.TeamsList;
            _teamsInfo.Sort((c1, c2) => c2.Ranking - c1.Ranking);
            FillRatingTable();
        }

        private void FillRatingTable()
        {
            UpdateRatingTable(_teamsInfo, _uiController.GetCup.UserTeam);
        }

        private void UpdateRatingTable(IList<TeamsRankings> teamModels, Team userTeamModel)
        {
            if (!_ratingViewsAreInitialized)
            {
                // The table always has four rows, whatever the number of teams, so teamModels
                // needs at least four entries for the loop below.
                InitializeRatingTable(4);
            } 

            InitializeTeamInRatingViews(teamModels, userTeamModel);
        }

        private void InitializeRatingTable(int numberOfTeams)
        {
            InitializeTeamInRatingViewsArray(numberOfTeams);
            InstantiateTeamInRatingViews(numberOfTeams);
            _ratingViewsAreInitialized = true;
        }

        /// <summary>
        /// For row i it finds where the same team name stood in the previous list. If a team was at
        /// index 3 and is now at 1, lastIndex 3 &gt; 1 selects _ratingIndicator[0]. A team not
        /// found gives -1, and no indicator is set for that row.
        /// </summary>
        private void InitializeTeamInRatingViews(IList<TeamsRankings> teamModels, Team userTeamModel)
        {
            if (teamModels == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: TeamsRankings is null", GetType().Name));
                return;
            }

            HighlightRatingElements(_teamInRatingViews);

            _lastRatingList = !DataManagingUtility<TeamsRankings[]>.DataExists("LastRating.binary")
                        ? null
                        : DataManagingUtility<TeamsRankings[]>.LoadDataWithBinarryFormatter("LastRating.binary");

            // With no saved file the current list stands in as the previous one, so every row
            // shows the unchanged indicator.
            if (_lastRatingList == null)
            {
                _lastRatingList = teamModels.ToArray();
            }

            for (int i = 0; i < _teamInRatingViews.Length; i++)
            {
                _teamInRatingViews[i].PositionHolder.text = (i + 1).ToString();

                int lastIndex = GetLastIndex(_lastRatingList, teamModels[i]);

                if (lastIndex >= 0 && _lastRatingList[lastIndex] != null)
                {
                    if (lastIndex >= 0 && lastIndex > i)
                    {
                        _teamInRatingViews[i].SetPositionInmdicator(_ratingIndicator[0]);
                    }
                    else if (lastIndex >= 0 && lastIndex == i)
                    {
                        _teamInRatingViews[i].SetPositionInmdicator(_ratingIndicator[1]);
                    }
                    else
                    {
                        _teamInRatingViews[i].SetPositionInmdicator(_ratingIndicator[2]);
                    }
                }

                _teamInRatingViews[i].NameHolder.text = teamModels[i].Name.ToUpper();
                _teamInRatingViews[i].PointsHolder.text = teamModels[i].Ranking.ToString();

                // Team icons are loaded only outside auto mode; in auto mode rows keep whatever
                // sprite they already have.
                if (!_uiController.IsAutoWork)
                {
                    _teamInRatingViews[i].IconHolder.sprite = _uiController.GetContentProvider.GetTeamIcon(teamModels[i].TeamId);
                }

                // Highlights the row of the user's team; with no user team the background state of
                // the rows is left as it was.
                if (userTeamModel != null)
                {
                    _teamInRatingViews[i].SetHighlightedBackgroundState(userTeamModel.TeamId == teamModels[i].TeamId);
                }
            }

            // Saving the current order makes the next fill compare against this one, so indicators
            // show change since the last time the table was filled.
            _lastRatingList = teamModels.ToArray();
            DataManagingUtility<TeamsRankings[]>.SaveDataWithBinarryFormatter(_lastRatingList, "LastRating.binary");
        }

        private void HighlightRatingElements(ElementInRatingView[] ratingElements)
        {
            if (ratingElements.Length < _ratingHighlightColors.Length)
            {
                return;
            }

            for (int i = 0; i < _ratingHighlightColors.Length; i++)
            {
                ratingElements[i].SetTextColor(_ratingHighlightColors[i]);
                ratingElements[i].SetPositionFrame(_ratingHighlightColors[i]);
            }
        }

        private void InstantiateTeamInRatingViews(int numberOfViews)
        {
            for (int i = 0; i < numberOfViews; i++)
            {
                _teamInRatingViews[i] = ObjectCreator<ElementInRatingView>.CreateObjectWithComponent(_ratingElementPrefab, _ratingContentHolder);
                // Alternating background flag: rows 2 and 4 (i = 1 and 3) get true, rows 1 and 3
                // get false.
                _teamInRatingViews[i].SetBackGraund((i + 1) % 2 == 0);
            }
        }

        private void InitializeTeamInRatingViewsArray(int numberOfTeams)
        {
            _teamInRatingViews = new ElementInRatingView[numberOfTeams];
        }

        public void OnLeftTeamSelectionButtonClicked()
        {
            DecrementCurrentTeamNumber();
            UpdateTeamInStartScreenView();
            UpdatePlayerModel();
            SaveCurrentTeamNumberInfo();
        }

        public void OnRightTeamSelectionButtonClicked()
        {
            IncrementCurrentTeamNumber();
            UpdateTeamInStartScreenView();
            UpdatePlayerModel();
            SaveCurrentTeamNumberInfo();			
        }

        private void IncrementCurrentTeamNumber()
        {
            _currentTeamNumber++;

			// Wraps past the last id, treating ids as running consecutively from the smallest.
			// With ids 1–8, moving from 8 gives 9, which is more than 1 + 8 − 1 = 8, so it wraps
			// to 1.
			if (_currentTeamNumber > TeamsNumber + _uiController.GetData.TeamsList.Min(v => v.TeamId) - 1)
			{
				_currentTeamNumber = _uiController.GetData.TeamsList.Min(v => v.TeamId);
			}			
		}

        private void DecrementCurrentTeamNumber()
        {
            _currentTeamNumber--;

			// Wraps below the smallest id: with ids 1–8, moving from 1 gives 0, which is less than
			// 1, so it wraps to 8.
			if (_currentTeamNumber < _uiController.GetData.TeamsList.Min(v => v.TeamId))
			{
				_currentTeamNumber = TeamsNumber + _uiController.GetData.TeamsList.Min(v => v.TeamId) - 1;
			}	
        }

        /// <summary>
        /// Auto mode shows only a name taken from the data list; without a cup save the name and
        /// icon go to _teamInStartScreen, and with a save they go to _yourTeamInStartScrean
        /// instead.
        /// </summary>
        private void UpdateTeamInStartScreenView()
        {
            if (_uiController.IsAutoWork)
            {
                Debug.Log(_currentTeamNumber);
                _teamInStartScreen.TeamNameHolder.text = _uiController.GetData.TeamsList.Find(v => v.TeamId == _currentTeamNumber).Name;
            }
            else if (!GameManager.Instance.CupGameSavesExist)
            {
                _teamInStartScreen.TeamNameHolder.text = _uiController.GetContentProvider.GetTeamName(_currentTeamNumber).ToUpper();
                _teamInStartScreen.TeamIconHolder.sprite = _uiController.GetContentProvider.GetTeamIcon(_currentTeamNumber);
            }
            else
            {
                _yourTeamInStartScrean.TeamNameHolder.text = _uiController.GetContentProvider.GetTeamName(_currentTeamNumber).ToUpper();
                _yourTeamInStartScrean.TeamIconHolder.sprite = _uiController.GetContentProvider.GetTeamIcon(_currentTeamNumber);
            }

            // Turns the id into a 1-based counter: with smallest id 5 and current id 7 it shows
            // "3".
            _teamInStartScreen.CurrentTeamNumberHolder.text = ((_currentTeamNumber - _uiController.GetData.TeamsList.Min(v => v.TeamId)) + 1).ToString();
            _teamInStartScreen.TotalTeamsNumberHolder.text = TeamsNumber.ToString();
        }

        private void SaveCurrentTeamNumberInfo()
        {
            PlayerPrefs.SetInt(CurrentTeamNumberSaveKey, _currentTeamNumber);
        }

        /// <summary>
        /// Without a saved key it starts at the smallest TeamId; a saved value is used as it is,
        /// without a range check.
        /// </summary>
        private void LoadCurrentTeamNumberInfo()
        {
            if (!PlayerPrefs.HasKey(CurrentTeamNumberSaveKey))
            {
                _currentTeamNumber = _uiController.GetData.TeamsList.Min(v => v.TeamId);
                return;
            }

            _currentTeamNumber = PlayerPrefs.GetInt(CurrentTeamNumberSaveKey);
        }

        private void InitializePlayerModelAnimation()
        {
            _pawnAnimatorControllerManager.Initialize();
            _pawnAnimatorControllerManager.SetAction(PawnStatus.Idle, PawnFinalStatus.Default);
        }

        private void UpdatePlayerModel()
        {
            // The same team texture goes to the first material of both the main model and the icon
            // model.
            _playerModelMeshRendererIcon.materials[0].mainTexture = _uiController.GetContentProvider.GetPlayerModelTexture(_currentTeamNumber);
            _playerModelMeshRenderer.materials[0].mainTexture = _uiController.GetContentProvider.GetPlayerModelTexture(_currentTeamNumber);
        }

        /// <summary>
        /// Objects for the saved-game state are switched on and those for the no-save state off, or
        /// the other way round, from the same flag.
        /// </summary>
        private void UpdateButtonsState()
        {
            bool gameSaveExists = GameManager.Instance.CupGameSavesExist;

            for (int i = 0; i < _gameExistsStateObjects.Length; i++)
            {
                _gameExistsStateObjects[i].SetActive(gameSaveExists);
            }

            for (int i = 0; i < _gameAbsendStateObjects.Length; i++)
            {
                _gameAbsendStateObjects[i].SetActive(!gameSaveExists);
            }
        }

        private void SignTickerEvent()
        {
            _ticker.OnUpdateTickerContentView += UpdateTickerContent;
		}

        private void UnSignTickerEvent()
        {
            _ticker.OnUpdateTickerContentView -= UpdateTickerContent; 
        }

        /// <summary>
        /// Once every country has been sent it returns without updating, so the ticker gets no new
        /// content after the list runs out.
        /// </summary>
        private void UpdateTickerContent()
        {
			if (_playersInfoTickerIndex > _playersInfo.Count - 1) 
			{
				return;
			}

			TickerContent tickerContent = ConvertPlayerInfoToTickerContent(_playersInfo[_playersInfoTickerIndex]);
			_playersInfoTickerIndex++;
            _ticker.UpdateContentInfoWithStep(tickerContent);
        }

        /// <summary>
        /// Sends the first min(TickerDataCount, country count) entries. If the ticker holds 5 and
        /// there are 3 countries, 3 entries are sent and the index ends at 3, so later update
        /// events add nothing.
        /// </summary>
        private void UpdateTickerFirstTime()
        {
            int tickerStepNumber = _ticker.TickerDataCount;

            if (_playersInfo.Count < _ticker.TickerDataCount)
            {
                tickerStepNumber = _playersInfo.Count;
            }

            TickerContent[] tickerContents = new TickerContent[tickerStepNumber];
            _playersInfoTickerIndex = 0;

            for (int i = 0; i < tickerStepNumber; i++)
            {
                tickerContents[i] = ConvertPlayerInfoToTickerContent(_playersInfo[i]);
                _playersInfoTickerIndex++;
            }

            _ticker.UpdateContentInfo(tickerContents);
            _ticker.Initialize();
        }

        /// <summary>
        /// A null entry is logged and turned into null ticker content rather than skipped.
        /// </summary>
        private TickerContent ConvertPlayerInfoToTickerContent(CountryRankings playerInfo)
        {
            if (playerInfo == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: CountryRankings is null", GetType().Name));
                return null;
            }

			return new TickerContent
			{
				Avatar = null,
				Name = playerInfo.Name,
				Points = playerInfo.Ranking
			};
        }

		/// <summary>
		/// Linear search by name that returns the first match's index, or -1 when no team in the
		/// previous list has that name.
		/// </summary>
		private int GetLastIndex(TeamsRankings[] lastTeams, TeamsRankings curentTeam)
		{
			int lastIndex = -1;

			for(int i = 0; i < lastTeams.Length; i++)
			{
				if (lastTeams [i].Name == curentTeam.Name) {
					lastIndex = i;
					return lastIndex;
				}
			}

			return lastIndex;
		}
    }
}
