/*
 * Builds and drives a tabbed rating screen: team standings, players ranked by country and
 * worldwide, the last matches and the player's personal statistics, all read from the UI
 * controller's data. Initialize loads each dataset, builds the row views for each table on its
 * first fill, fills them, then hands the four Show methods to the tab toggles and subscribes to
 * the scroll indicator's step changes. Each Show method turns one panel on and the others off.
 * Close unsubscribes, deactivates the toggles and asks the controller to close the screen. A null
 * dataset is logged and its table is left unbuilt.
 */
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Common.Toggles;
using Assets.Content.Scripts.Core.UI.Common.ScrollBarIndicator;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Rating
{
    public class RatingScreen : MonoBehaviour, IScreen
    {
        /// <summary>
        /// Source of every dataset, of the content provider used for flags and team icons, and of
        /// screen navigation.
        /// </summary>
        [SerializeField] private UIController _uiController;
        [Space]
        [SerializeField] private Image _countryFlagHolder;
        [Space]
        [SerializeField] private RatingBarView _ratingBarView;
        [Header("Players Rating View Rule")]
        [SerializeField] private PlayersRatingViewRule _playersRatingViewRule;
        [Space]
        [SerializeField] private int _lastMatchesCount = 10;
        [Header("Scroll Content Holders")]
        [SerializeField] private ScrollRect _mainScrollRect;
        [SerializeField] private ScrollRect _playersRatingScrollRect;
        [SerializeField] private RectTransform _teamRatingContentHolder;
        [SerializeField] private RectTransform _playerCountryRatingContentHolder;
        [SerializeField] private RectTransform _playerWorldRatingContentHolder;
        [SerializeField] private RectTransform _lastMatchesContentHolder;
        /// <summary>
        /// Shown only by the world tab, together with the world content holder.
        /// </summary>
        [SerializeField] private GameObject _worldRaitingScrol;
        [Header("Scroll Element Prefabs")]
        [SerializeField] private ElementInRatingView _teamInRatingPrefab;
        [SerializeField] private ElementInRatingView _playerInRatingPrefab;
        [SerializeField] private MatchView _matchViewPrefab;
        [Header("Personal Statistics")]
        [SerializeField] private PersonalStatisticsView _personalStatisticsView;
        [Header("Toggles")]
        [SerializeField] private TabTogglesGroup _tabTogglesGroup;
        [SerializeField] private Text _ratingTabLabelHolder;
        [SerializeField] private Image _ratingTabIconHolder;
        /// <summary>
        /// One label per scroll step; ChangeTabTitle indexes this array by the step, so it needs an
        /// entry for every step the indicator reports.
        /// </summary>
        [SerializeField] private Text[] _ratingTabLabelValues;
        /// <summary>
        /// Icons per scroll step; entry 0 is not read, because step 0 shows the player's country
        /// flag instead.
        /// </summary>
        [SerializeField] private Sprite[] _ratingTabIconValues;
        [Header("Visible Or Hidden Objects")]
        [SerializeField] private GameObject _scrollBarGameObject;
        [Header("Highlight Colors")]
        [SerializeField] private Color[] _ratingHighlightColors;
        [Space]
        [SerializeField] private ScrollBarIndicator _scrollBarIndicator;

        /// <summary>
        /// Row pools are created once and reused; rows past the current data are hidden, not
        /// destroyed.
        /// </summary>
        private ElementInRatingView[] _teamInRatingViews;

        private ElementInRatingView[] _playerInCountryRatingViews;
        private ElementInRatingView[] _playerInWorldRatingViews;
        private MatchView[] _matchViews;

        private List<CountryRankings> _playersInCountryInfo;
        private List<WorldRankings> _playersInWorldInfo;
        private List<TeamsRankings> _teamsInfo;
        private PlayerStatistic[] _matchesInfo;

        /// <summary>
        /// Guard flags, so each pool is instantiated only on its first fill and later calls refill
        /// the existing rows.
        /// </summary>
        private bool _teamRatingViewsAreInitialized;
        private bool _playerRatingViewsAreInitialized;
        private bool _matchesViewsAreInitialized;

        private Action[] _tabTogglesActions;

        public void Initialize()
        {
            InitializeTeamsRatingData();
            InitializePlayersRatingData();
            InitializeMatchesData();

            InitializeTabTogglesGroup();

            // Added on every Initialize and removed in Close; pairing each Initialize with a Close
            // keeps ChangeTabTitle from running more than once per step.
            _scrollBarIndicator.OnStepChanged += ChangeTabTitle;

            UpdatePersonalStatistics(_uiController.GetPlayerStatistics);
            UpdateCountryFlag();
            UpdateRatingBarView();
        }

        public void Close()
        {
            _scrollBarIndicator.OnStepChanged -= ChangeTabTitle;

            _tabTogglesGroup.Deactivate();
            _uiController.CloseScreen();
        }

        public void OnOptionsButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.Options);
        }

        private void InitializeScrollBarIndicator()
        {
            // Sizes the indicator to the number of children under the players scroll rect's
            // content.
            _scrollBarIndicator.Initialize(_playersRatingScrollRect.content.childCount);
        }

        private void UpdateRatingBarView()
        {
            _ratingBarView.SetRatingValue(_uiController.GetData.PlayerInformation.Ranking);
        }

        private void InitializeTabTogglesGroup()
        {
            // The group receives the actions in this order: team, player, personal statistics,
            // world.
            _tabTogglesActions = new Action[] { ShowTeamRating, ShowPlayerRating, ShowPersonalStatistics, ShowWorldRating };
            _tabTogglesGroup.Initialize(_tabTogglesActions);
        }

        /// <summary>
        /// Only this tab points the main scroll rect at the team holder and shows the scroll bar
        /// object.
        /// </summary>
        public void ShowTeamRating()
        {
            _teamRatingContentHolder.gameObject.SetActive(true);
            _playersRatingScrollRect.gameObject.SetActive(false);
            _personalStatisticsView.gameObject.SetActive(false);
            _playerWorldRatingContentHolder.gameObject.SetActive(false);
            _worldRaitingScrol.SetActive(false);
            _mainScrollRect.content = _teamRatingContentHolder;

            SetRatingContentActiveState(true);
            SetScrollIndicatorActiveState(true);
        }

        public void ShowPlayerRating()
        {
            _teamRatingContentHolder.gameObject.SetActive(false);
            _playersRatingScrollRect.gameObject.SetActive(true);
            _personalStatisticsView.gameObject.SetActive(false);
            _playerWorldRatingContentHolder.gameObject.SetActive(false);
            _worldRaitingScrol.SetActive(false);

            SetRatingContentActiveState(false);
            SetScrollIndicatorActiveState(true);
        }

        /// <summary>
        /// Hides both the scroll bar object and the scroll indicator; the other three tabs keep the
        /// indicator visible.
        /// </summary>
        public void ShowPersonalStatistics()
        {
            _teamRatingContentHolder.gameObject.SetActive(false);
            _playersRatingScrollRect.gameObject.SetActive(false);
            _personalStatisticsView.gameObject.SetActive(true);
            _playerWorldRatingContentHolder.gameObject.SetActive(false);
            _worldRaitingScrol.SetActive(false);

            SetRatingContentActiveState(false);
            SetScrollIndicatorActiveState(false);
        }
        public void ShowWorldRating()
        {
            _teamRatingContentHolder.gameObject.SetActive(false);
            _playersRatingScrollRect.gameObject.SetActive(false);
            _personalStatisticsView.gameObject.SetActive(false);
            _playerWorldRatingContentHolder.gameObject.SetActive(true);
            _worldRaitingScrol.SetActive(true);

            SetRatingContentActiveState(false);

            SetScrollIndicatorActiveState(true);
        }

        /// <summary>
        /// Runs on each indicator step: hides every label and shows the one at index. Step 0 uses
        /// the player's country flag as the icon; any other step takes the sprite at that index,
        /// e.g. step 2 uses _ratingTabIconValues[2].
        /// </summary>
        private void ChangeTabTitle(int index)
        {
            for (int i = 0; i < _ratingTabLabelValues.Length; i++)
            {
                _ratingTabLabelValues[i].gameObject.SetActive(false);
            }
            _ratingTabLabelValues[index].gameObject.SetActive(true);

            if (index == 0)
            {
                _ratingTabIconHolder.sprite = _uiController.GetContentProvider.GetCountryFlag(_uiController.GetData.PlayerInformation.CountryId);
                return;
            }
            _ratingTabIconHolder.sprite = _ratingTabIconValues[index];
        }

        private void InitializePlayersRatingData()
        {
            _playersInCountryInfo = _uiController.GetData.CountrysRankings;
            _playersInWorldInfo = _uiController.GetData.WorldRankings;

            // Both lists must be present; if either is null, neither player table is built and
            // both pools stay null.
            if (_playersInCountryInfo == null || _playersInWorldInfo == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: CountryRankigs or WorldRankings is null", GetType().Name));
                return;
            }

            UpdatePlayerRatingTable(_playersInCountryInfo, _playersInWorldInfo);
        }

        private void InitializeTeamsRatingData()
        {
            _teamsInfo = _uiController.GetData.TeamsList;

            if (_teamsInfo == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: TeamsRankings is null", GetType().Name));
                return;
            }

            // Sorts the shared list in place, highest Ranking first: for c1 = 40 and c2 = 75, c2 -
            // c1 = 35 is positive, so 75 goes first.
            _teamsInfo.Sort((TeamsRankings c1, TeamsRankings c2) =>
            {
                return c2.Ranking - c1.Ranking;
            });

            // Passes the cup's user team so that its row can be highlighted.
            UpdateTeamRatingTable(_teamsInfo, _uiController.GetCup.UserTeam);
        }

        private void InitializeMatchesData()
        {
            // Copies the statistic list into an array; a null list yields null through the ?.
            // operator.
            _matchesInfo = _uiController.GetData.PlayerStatistic?.ToArray();

            if (_matchesInfo == null)
            {
                Debug.LogError(string.Format("[{0}][CheckErrors]ERROR: PlayerStatistic is null", GetType().Name));
                return;
            }

            UpdateMatchesTable(_matchesInfo);
        }

        private void UpdatePlayerRatingTable(IList<CountryRankings> playersCountryInfo, IList<WorldRankings> playersWorldInfo)
        {
            if (!_playerRatingViewsAreInitialized)
            {
                // Both pools take the same size from the view rule and are created only the first
                // time.
                InitializePlayerCountryRatingTable(_playersRatingViewRule.TotalElementsNumber);
                InitializePlayerWorldRatingTable(_playersRatingViewRule.TotalElementsNumber);
                _playerRatingViewsAreInitialized = true;
            }

            // Hiding every row first means only rows for the current data are visible after the
            // refill.
            DeactivatePlayerInCountryRatingViews();
            DeactivatePlayerInWorldRatingViews();

            InitializePlayerInCountryRatingViews(playersCountryInfo);
            InitializePlayerInWorldRatingViews(playersWorldInfo);
        }

        /// <summary>
        /// Builds the result from the stored player name, not from playerName: a name that parses
        /// as an int becomes "player" plus the digits, so "4071" gives "player4071"; any other name
        /// is returned unchanged.
        /// </summary>
        private string GetProcessedPlayerName(string playerName)
        {
            int n = 0;
            bool isNumeric = int.TryParse(_uiController.GetData.PlayerInformation.Name, out n);

            if (isNumeric == false)
            {
                return _uiController.GetData.PlayerInformation.Name;
            }

            return string.Format("player{0}", _uiController.GetData.PlayerInformation.Name);
        }

        private void InitializePlayerCountryRatingTable(int numberOfPlayers)
        {
            InitializePlayerInCountryRatingViewsArray(numberOfPlayers);
            InstantiatePlayerInCountryRatingViews(numberOfPlayers);
        }

        private void InitializePlayerWorldRatingTable(int numberOfPlayers)
        {
            InitializePlayerInWorldRatingViewsArray(numberOfPlayers);
            InstantiatePlayerInWorldRatingViews(numberOfPlayers);
        }

        /// <summary>
        /// Fills at most TotalElementsNumber rows, fewer when the list is shorter: with a rule of
        /// 50 and 30 entries, rows 0 to 29 are filled and shown. The position comes from the data,
        /// not from the row index, and the row whose name equals the processed player name is
        /// highlighted.
        /// </summary>
        private void InitializePlayerInCountryRatingViews(IList<CountryRankings> playersInfo)
        {
            int numberOfPlayerInRatingsElements = _playersRatingViewRule.TotalElementsNumber;
            string playerName = GetProcessedPlayerName(_uiController.GetData.PlayerInformation.Name);
            int n = 0;
            bool isNumeric = int.TryParse(_uiController.GetData.PlayerInformation.Name, out n);

            if (isNumeric == false)
            {
                playerName = _uiController.GetData.PlayerInformation.Name;
            }

            if (playersInfo.Count < _playersRatingViewRule.TotalElementsNumber)
            {
                numberOfPlayerInRatingsElements = playersInfo.Count;
            }

            HighlightRatingElements(_playerInCountryRatingViews);

            for (int i = 0; i < numberOfPlayerInRatingsElements; i++)
            {
                _playerInCountryRatingViews[i].PositionHolder.text = (playersInfo[i].Position).ToString();
                _playerInCountryRatingViews[i].NameHolder.text = playersInfo[i].Name;
                _playerInCountryRatingViews[i].PointsHolder.text = playersInfo[i].Ranking.ToString();
                _playerInCountryRatingViews[i].SetHighlightedBackgroundState(playersInfo[i].Name == playerName);
                _playerInCountryRatingViews[i].SetActiveState(true);
            }
        }

        /// <summary>
        /// Works like the country table, and also sets each row's flag from that player's country
        /// id.
        /// </summary>
        private void InitializePlayerInWorldRatingViews(IList<WorldRankings> playersInfo)
        {
            int numberOfPlayerInRatingsElements = _playersRatingViewRule.TotalElementsNumber;
            string playerName = GetProcessedPlayerName(_uiController.GetData.PlayerInformation.Name);
            int n = 0;
            bool isNumeric = int.TryParse(_uiController.GetData.PlayerInformation.Name, out n);

            if (isNumeric == false)
            {
                playerName = _uiController.GetData.PlayerInformation.Name;
            }

            if (playersInfo.Count < _playersRatingViewRule.TotalElementsNumber)
            {
                numberOfPlayerInRatingsElements = playersInfo.Count;
            }

            HighlightRatingElements(_playerInWorldRatingViews);

            for (int i = 0; i < numberOfPlayerInRatingsElements; i++)
            {
                _playerInWorldRatingViews[i].PositionHolder.text = (playersInfo[i].Position).ToString();
                _playerInWorldRatingViews[i].IconHolder.sprite = _uiController.GetContentProvider.GetCountryFlag(playersInfo[i].CountryId);
                _playerInWorldRatingViews[i].NameHolder.text = playersInfo[i].Name;
                _playerInWorldRatingViews[i].PointsHolder.text = playersInfo[i].Ranking.ToString();
                _playerInWorldRatingViews[i].SetHighlightedBackgroundState(playersInfo[i].Name == playerName);
                _playerInWorldRatingViews[i].SetActiveState(true);
            }
        }

        private void DeactivatePlayerInCountryRatingViews()
        {
            for (int i = 0; i < _playerInCountryRatingViews.Length; i++)
            {
                _playerInCountryRatingViews[i].SetActiveState(false);
            }
        }

        private void DeactivatePlayerInWorldRatingViews()
        {
            for (int i = 0; i < _playerInCountryRatingViews.Length; i++)
            {
                _playerInWorldRatingViews[i].SetActiveState(false);
            }
        }

        private void InstantiatePlayerInCountryRatingViews(int numberOfViews)
        {
            for (int i = 0; i < numberOfViews; i++)
            {
                _playerInCountryRatingViews[i] = ObjectCreator<ElementInRatingView>.CreateObjectWithComponent(_playerInRatingPrefab, _playerCountryRatingContentHolder);
                // Alternates backgrounds: (i + 1) % 2 == 0 is true for indices 1, 3 and 5, so
                // every second row gets the other background.
                _playerInCountryRatingViews[i].SetBackGraund((i + 1) % 2 == 0);
            }
        }

        private void InstantiatePlayerInWorldRatingViews(int numberOfViews)
        {
            for (int i = 0; i < numberOfViews; i++)
            {
                _playerInWorldRatingViews[i] = ObjectCreator<ElementInRatingView>.CreateObjectWithComponent(_playerInRatingPrefab, _playerWorldRatingContentHolder);
                _playerInWorldRatingViews[i].SetBackGraund((i + 1) % 2 == 0);
            }
        }


        private void InitializePlayerInCountryRatingViewsArray(int numberOfPlayers)
        {
            _playerInCountryRatingViews = new ElementInRatingView[numberOfPlayers];
        }

        private void InitializePlayerInWorldRatingViewsArray(int numberOfPlayers)
        {
            _playerInWorldRatingViews = new ElementInRatingView[numberOfPlayers];
        }

        private void UpdateTeamRatingTable(IList<TeamsRankings> teamModels, Team userTeamModel)
        {
            // The pool size is fixed by the first team count. A later, larger list shows only the
            // first rows, while a smaller one hides the rows past its end.
            if (!_teamRatingViewsAreInitialized)
            {
                InitializeTeamRatingTable(teamModels.Count);
            }

            InitializeTeamInRatingViews(teamModels, userTeamModel);
        }

        private void InitializeTeamRatingTable(int numberOfTeams)
        {
            InitializeTeamInRatingViewsArray(numberOfTeams);
            InstantiateTeamInRatingViews(numberOfTeams);

            _teamRatingViewsAreInitialized = true;
        }

        /// <summary>
        /// Walks the whole pool: rows that have data are shown and filled, the rest are hidden. The
        /// shown position is the row index plus one, which matches the descending sort done when
        /// the data was loaded.
        /// </summary>
        private void InitializeTeamInRatingViews(IList<TeamsRankings> teamModels, Team userTeamModel)
        {
            HighlightRatingElements(_teamInRatingViews);

            for (int i = 0; i < _teamInRatingViews.Length; i++)
            {
                _teamInRatingViews[i].SetActiveState(i < teamModels.Count);
                if (i >= teamModels.Count)
                {
                    continue;
                }

                _teamInRatingViews[i].PositionHolder.text = (i + 1).ToString();
                _teamInRatingViews[i].NameHolder.text = teamModels[i].Name.ToUpper();
                _teamInRatingViews[i].PointsHolder.text = teamModels[i].Ranking.ToString();
                _teamInRatingViews[i].IconHolder.sprite = _uiController.GetContentProvider.GetTeamIcon(teamModels[i].TeamId);

                // With no user team, every row keeps the highlight state it already had.
                if (userTeamModel != null)
                {
                    _teamInRatingViews[i].SetHighlightedBackgroundState(userTeamModel.TeamId == teamModels[i].TeamId);
                }
            }
        }

        private void InstantiateTeamInRatingViews(int numberOfViews)
        {
            for (int i = 0; i < numberOfViews; i++)
            {
                _teamInRatingViews[i] = ObjectCreator<ElementInRatingView>.CreateObjectWithComponent(_teamInRatingPrefab, _teamRatingContentHolder);
                _teamInRatingViews[i].SetBackGraund((i + 1) % 2 == 0);
            }
        }

        private void InitializeTeamInRatingViewsArray(int numberOfTeams)
        {
            _teamInRatingViews = new ElementInRatingView[numberOfTeams];
        }

        /// <summary>
        /// Colors go to the first rows of the pool, not of the data; with 3 colors and a pool of
        /// 10, rows 0 to 2 get colors 0 to 2 whatever the data count.
        /// </summary>
        private void HighlightRatingElements(IList<ElementInRatingView> ratingElements)
        {
            if (ratingElements.Count < _ratingHighlightColors.Length)
            {
                return;
            }

            for (int i = 0; i < _ratingHighlightColors.Length; i++)
            {
                ratingElements[i].SetTextColor(_ratingHighlightColors[i]);
                ratingElements[i].SetPositionFrame(_ratingHighlightColors[i]);
            }
        }

        private void SetRatingContentActiveState(bool state)
        {
            _scrollBarGameObject.SetActive(state);
        }

        private void SetScrollIndicatorActiveState(bool state)
        {
            _scrollBarIndicator.gameObject.SetActive(state);
        }

        /// <summary>
        /// Fills each field from the given statistics, except points, which come from the player's
        /// Ranking.
        /// </summary>
        private void UpdatePersonalStatistics(PlayerStatistics playerStatistics)
        {
            _personalStatisticsView.AccuracyView.Initialize(playerStatistics.Accuracy + "%");
            _personalStatisticsView.TournamentParticipationsView.Initialize(playerStatistics.Participations.ToString());
            _personalStatisticsView.TournamentVictoriesView.Initialize(playerStatistics.TournamentVictories.ToString());
            _personalStatisticsView.MatchVictoriesView.Initialize(playerStatistics.MatchVictories.ToString());
            _personalStatisticsView.PointsView.Initialize(_uiController.GetData.PlayerInformation.Ranking.ToString());
            _personalStatisticsView.MissesView.Initialize(playerStatistics.Misses.ToString());
            _personalStatisticsView.ShotsView.Initialize(playerStatistics.Shots.ToString());
            _personalStatisticsView.SecondPlaceTournamentView.Initialize(playerStatistics.SecondPlaces.ToString());
            _personalStatisticsView.GoalsView.Initialize(playerStatistics.ScoredGoals.ToString());
        }

        private void UpdateMatchesTable(IList<PlayerStatistic> matchModels)
        {
            // When the first record's Id is -1, processing stops here, so no match rows are built
            // or shown.
            if (matchModels[0].Id == -1)
            {
                return;
            }

            if (!_matchesViewsAreInitialized)
            {
                InitializeMatchesTable(_lastMatchesCount);
            }

            InitializeMatchViews(matchModels);
        }

        private void InitializeMatchesTable(int numberOfMatches)
        {
            InitializeMatchViewsArray(numberOfMatches);
            InstantiateMatchViews(numberOfMatches);

            _matchesViewsAreInitialized = true;
        }

        /// <summary>
        /// Shows the smaller of the list count and _lastMatchesCount. Rows past that count are not
        /// touched here. The result comes from comparing goals: 3 to 1 is Won, 1 to 2 is Lose, 2 to
        /// 2 is Draw.
        /// </summary>
        private void InitializeMatchViews(IList<PlayerStatistic> matchModels)
        {
            int numberOfMatchView = matchModels.Count;

            if (numberOfMatchView > _lastMatchesCount)
            {
                numberOfMatchView = _lastMatchesCount;
            }

            for (int i = 0; i < numberOfMatchView; i++)
            {
                _matchViews[i].SetHomeTeamIcon(_uiController.GetContentProvider.GetTeamIcon(matchModels[i].SelfTeamId));
                _matchViews[i].SetGuestTeamIcon(_uiController.GetContentProvider.GetTeamIcon(matchModels[i].EnemyTeamId));
                _matchViews[i].SetHomeScore(matchModels[i].SelfGoals);
                _matchViews[i].SetGuestScore(matchModels[i].EnemyGoals);
                _matchViews[i].SetMatchViewDependingOnResult(matchModels[i].SelfGoals > matchModels[i].EnemyGoals ? MatchResult.Won
                    : matchModels[i].SelfGoals < matchModels[i].EnemyGoals ? MatchResult.Lose : MatchResult.Draw);
                _matchViews[i].gameObject.SetActive(true);
            }
        }

        private void InstantiateMatchViews(int numberOfViews)
        {
            for (int i = 0; i < numberOfViews; i++)
            {
                _matchViews[i] = ObjectCreator<MatchView>.CreateObjectWithComponent(_matchViewPrefab, _lastMatchesContentHolder);
                // Created hidden; InitializeMatchViews activates only the rows that receive data.
                _matchViews[i].gameObject.SetActive(false);
            }
        }

        private void InitializeMatchViewsArray(int length)
        {
            _matchViews = new MatchView[length];
        }

        private void UpdateCountryFlag()
        {
            // Uses the same flag lookup as step 0 of ChangeTabTitle, from the player's country id.
            _countryFlagHolder.sprite = _uiController.GetContentProvider.GetCountryFlag(_uiController.GetData.PlayerInformation.CountryId);
        }
    }
}
