/*
 * Builds and fills the season history screen. On Initialize, the number of shown seasons is the
 * count of seasons with player finalists plus one. On the first call, that many seasons are copied
 * from the database holder, reversed, and given one instantiated view each, spread over enough
 * instantiated panels. Every Initialize then refreshes the rating bar, the view texts and
 * completed states, and the tab group, whose two actions fill completed views with team or player
 * finalists. The scroll indicator gets the panel count, and Close deactivates it and the tabs
 * before closing the screen.
 */
namespace Assets.Content.Scripts.Core.UI.Screens.HallOfFame
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using Common;
    using Common.ScrollBarIndicator;
    using Common.Toggles;
    using Assets.Content.Scripts.System;
    using Assets.Content.Scripts.System.ServerProvider.SQLite;
    using Assets.Content.Scripts.System.ServerProvider.ServerRequest;
    using UnityEngine;

    public class HallOfFameScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;

        [Space(10)]
        [SerializeField]
        private int _seasonInfoViewsInPanelCount;

        [Space(10)]
        [SerializeField]
        private RatingBarView _ratingBarView;

        [Space(10)]
        [SerializeField]
        private SeasonInfoPanel _seasonInfoPanelPrefab;

        [SerializeField]
        private SeasonInfoView _seasonInfoViewPrefab;

        [Space(10)]
        [SerializeField]
        private Transform _panelsParentTransform;

        [Space(10)]
        [SerializeField]
        private ScrollBarIndicator _scrollBarIndicator;

        [Space(10)]
        [SerializeField]
        private TabTogglesGroup _tabTogglesGroup;

        [Space(10)]
        [Header("Highlight Colors")]
        [SerializeField]
        private Color[] _ratingHighlightColors;

        private SeasonInfoPanel[] _seasonInfoPanels;

        private SeasonInfoView[] _seasonInfoViews;
        /// <summary>
        /// Guards the one-time build of panels and views; later Initialize calls reuse them and
        /// only refresh their contents.
        /// </summary>
        private bool _seasonInfoViewsAreInitialized;

        /// <summary>
        /// Seasons shown: the number of keys in SeasonPlayersFinalists plus one.
        /// </summary>
        private int _activeSeasonsDelta;

        private Action[] _tabTogglesActions;

        private List<AllSeasonsInfo> _allSeasonsInfos;

        private int _panelsCount;
        

        public void Initialize()
        {
            // Must be set before UpdateSeasonInfoViews, which sizes the view array from it; a
            // later change does not resize views already built.
            _activeSeasonsDelta = Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonPlayersFinalists.Count + 1;
            UpdateRatingBarView();
            UpdateSeasonInfoViews();
            InitializeTabTogglesGroup();
            _scrollBarIndicator.Initialize(_panelsCount);
        }

        public void Close()
        {
            _scrollBarIndicator.Deactivate();
            _tabTogglesGroup.Deactivate();
            _uiController.CloseScreen();
        }
        
        public void OnRatingButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.RatingScreen);
        }

        private void UpdateSeasonInfoViews()
        {
            if (!_seasonInfoViewsAreInitialized)
            {
                // ToArray().ToList() gives a separate list, so the Take and the in-place Reverse
                // below leave the holder's collection untouched.
                _allSeasonsInfos = Singleton<ApplicationController>.Instance.DataBaseHolder.AllSeasonsInfo.ToArray().ToList();
                _allSeasonsInfos = _allSeasonsInfos.Take(_activeSeasonsDelta).ToList();
                // Take keeps the first delta seasons in the holder's order, and Reverse shows them
                // last to first; with delta 3, holder seasons 0, 1, 2 end up in views 0, 1, 2 as
                // seasons 2, 1, 0.
                _allSeasonsInfos.Reverse();
                
                // With 4 views per panel: delta 4 gives 1 panel, delta 9 gives 8 / 4 + 1 = 3
                // panels, delta 8 gives 7 / 4 + 1 = 2.
                _panelsCount = _activeSeasonsDelta <= _seasonInfoViewsInPanelCount
                                   ? 1
                                   : (_activeSeasonsDelta - 1) / _seasonInfoViewsInPanelCount + 1;
                
                // Arrays are allocated before instantiation, and panels are created before views
                // because each view is parented to a panel's ParentTransform.
                InitializeSeasonInfoPanelsArray(_panelsCount);
                InitializeSeasonInfoViewsArray(_activeSeasonsDelta);
                
                InstantiateSeasonInfoPanels(_panelsCount);
                InstantiateSeasonInfoViews(_activeSeasonsDelta);

                _seasonInfoViewsAreInitialized = true;
            }
            
            // Runs on every Initialize, so names, dates, completed state and days left are
            // refreshed even when no objects are created.
            InitializeSeasonsInfo(_allSeasonsInfos);
        }

        private void UpdateRatingBarView()
        {
            _ratingBarView.SetRatingValue(_uiController.GetData.PlayerInformation.Ranking);
        }

        private void InitializeTabTogglesGroup()
        {
            // The team filler is element 0 and the player filler element 1 of the array handed to
            // the group.
            _tabTogglesActions = new Action[] { UpdateTeamSeasonsInfo, UpdatePlayerSeasonsInfo };

            _tabTogglesGroup.Initialize(_tabTogglesActions);
        }

        private void InitializeSeasonsInfo(List<AllSeasonsInfo> seasonsInfos)
        {
            // Indexes seasonsInfos by view index, so the list needs an entry for every view; a
            // shorter list throws ArgumentOutOfRangeException.
            for (int i = 0; i < _seasonInfoViews.Length; i++)
            {
                _seasonInfoViews[i].NameHolder.text = seasonsInfos[i].Name.ToUpper();
                _seasonInfoViews[i].StartDateHolder.text = ConvertDate(seasonsInfos[i].Start);
                _seasonInfoViews[i].EndDateHolder.text = ConvertDate(seasonsInfos[i].End);
                // A view is completed when its season id is a key in SeasonPlayersFinalists; the
                // tab actions later fill only views with this flag set.
                _seasonInfoViews[i].SetCompletedState(Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonPlayersFinalists.ContainsKey(seasonsInfos[i].SeasonId));

                if (!_seasonInfoViews[i].IsCompleted)
                {
                    // Only open seasons get a days-left text, taken as the whole days of
                    // SeasonEndTime.
                    _seasonInfoViews[i].DaysLeftHolder.text = Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonEndTime.Days.ToString();
                }
            }
        }

        /// <summary>
        /// Keeps the text from index 5 on; a five-character string gives an empty result and a
        /// shorter one throws ArgumentOutOfRangeException.
        /// </summary>
        private string ConvertDate(string date) => date.Substring(5);

        private void UpdateTeamSeasonsInfo()
        {
            var teamsFinalists = Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonTeamsFinalists;

            // With no team finalists at all, nothing is filled and the views keep whatever they
            // showed before.
            if (teamsFinalists.Count == 0)
            {
                return;
            }

            InitializeSeasonInfoViewsWithTeamsData(teamsFinalists);
        }

        private void UpdatePlayerSeasonsInfo()
        {
            var playersFinalists = Singleton<ApplicationController>.Instance.DataBaseHolder.SeasonPlayersFinalists;
            
            if (playersFinalists.Count == 0)
            {
                return;
            }
            
            InitializeSeasonInfoViewsWithPlayersData(playersFinalists);
        }

        private void InitializeSeasonInfoViewsWithTeamsData(IDictionary<int, List<SeasonTeamsFinalistsData>> teamsFinalistses)
        {
            // Starts at 1, so the first view is never filled here; each completed view's season id
            // must be a key of the team dictionary, or the indexer throws KeyNotFoundException.
            for (int i = 1; i < _allSeasonsInfos.Count; i++)
            {
                if (!_seasonInfoViews[i].IsCompleted)
                {
                    continue;
                }
                
                InitializeSeasonInfoViewRatingElementsWithTeams(_seasonInfoViews[i], teamsFinalistses[_allSeasonsInfos[i].SeasonId]);
            }
        }

        private void InitializeSeasonInfoViewsWithPlayersData(IDictionary<int, SeasonPlayersFinalistsData[]> playersFinalists)
        {
            // Same walk as the team version: view 0 is skipped, open seasons are skipped, and a
            // missing season id throws KeyNotFoundException.
            for (int i = 1; i < _allSeasonsInfos.Count; i++)
            {
                if (!_seasonInfoViews[i].IsCompleted)
                {
                    continue;
                }
                
                InitializeSeasonInfoViewRatingElementsWithPlayers(_seasonInfoViews[i], playersFinalists[_allSeasonsInfos[i].SeasonId]);
            }
        }

        private void InitializeSeasonInfoViewRatingElementsWithTeams(SeasonInfoView seasonInfoView, List<SeasonTeamsFinalistsData> seasonFinalists)
        {
            // Highlighting runs before the length check, so the colors are applied even when the
            // data is rejected below.
            HighlightRatingElements(seasonInfoView.ElementInRatingViews);
            // Sorts the dictionary's own list in place by ascending position, so positions 3, 1, 2
            // become 1, 2, 3.
            seasonFinalists.Sort((c1, c2) => c1.position - c2.position);

            // Needs at least one finalist per rating row; finalists beyond the row count are not
            // shown.
            if (seasonFinalists.Count < seasonInfoView.ElementInRatingViews.Length)
            {
                Debug.LogError($"[{GetType().Name}][Teams finalists data is not valid!");
                return;
            }
            for (int i = 0; i < seasonInfoView.ElementInRatingViews.Length; i++)
            {
                seasonInfoView.ElementInRatingViews[i].IconHolder.sprite = Singleton<ApplicationController>.Instance.ContentProvider.GetTeamIcon(seasonFinalists[i].teamId);
                seasonInfoView.ElementInRatingViews[i].NameHolder.text = Singleton<ApplicationController>.Instance.ContentProvider.GetTeamName(seasonFinalists[i].teamId).ToUpper();
                seasonInfoView.ElementInRatingViews[i].PointsHolder.text = seasonFinalists[i].ranking.ToString();
                seasonInfoView.ElementInRatingViews[i].PositionHolder.text = seasonFinalists[i].position.ToString();
            }
        }

        private void InitializeSeasonInfoViewRatingElementsWithPlayers(SeasonInfoView seasonInfoView, IList<SeasonPlayersFinalistsData> seasonFinalists)
        {
            HighlightRatingElements(seasonInfoView.ElementInRatingViews);
            // Copies into a new list before sorting, so unlike the team version the dictionary's
            // array keeps its order.
            var sortedFinalists = seasonFinalists.ToList();
            sortedFinalists.Sort((c1, c2) => c1.position - c2.position);

            if (sortedFinalists.Count < seasonInfoView.ElementInRatingViews.Length)
            {
                Debug.LogError($"[{GetType().Name}][Players finalists data is not valid!");
                return;
            }
                
            for (int i = 0; i < seasonInfoView.ElementInRatingViews.Length; i++)
            {
                seasonInfoView.ElementInRatingViews[i].IconHolder.sprite = Singleton<ApplicationController>.Instance.ContentProvider.GetCountryFlag(sortedFinalists[i].countryId);
                seasonInfoView.ElementInRatingViews[i].NameHolder.text = sortedFinalists[i].playerName.ToUpper();
                seasonInfoView.ElementInRatingViews[i].PointsHolder.text = sortedFinalists[i].ranking.ToString();
                seasonInfoView.ElementInRatingViews[i].PositionHolder.text = sortedFinalists[i].position.ToString();
            }
        }

        /// <summary>
        /// Places views into panels by their one-based number divided by
        /// _seasonInfoViewsInPanelCount, with multiples of it stepped back a panel. With a count of
        /// 4: v 0..3 go to panel 0, v 4..7 to panel 1.
        /// </summary>
        private void InstantiateSeasonInfoViews(int viewsCount)
        {
            for (int v = 0; v < viewsCount; v++)
            {
                // Together with the step-back below, panelIndex equals v /
                // _seasonInfoViewsInPanelCount; with 4 per panel, v 7 gives 8 / 4 = 2, stepped
                // back to 1, and v 8 gives 9 / 4 = 2.
                int panelIndex = (v + 1) / _seasonInfoViewsInPanelCount;

                if (v + 1 >= _seasonInfoViewsInPanelCount && (v + 1) % _seasonInfoViewsInPanelCount == 0)
                {
                    panelIndex--;
                }
                
                _seasonInfoViews[v] = ObjectCreator<SeasonInfoView>.CreateObjectWithComponent(
                    _seasonInfoViewPrefab, _seasonInfoPanels[panelIndex].ParentTransform);
            }
        }

        private void InstantiateSeasonInfoPanels(int panelsCount)
        {
            for (int i = 0; i < panelsCount; i++)
            {
                _seasonInfoPanels[i] = ObjectCreator<SeasonInfoPanel>
                    .CreateObjectWithComponent(_seasonInfoPanelPrefab, _panelsParentTransform);
            }
        }

        private void InitializeSeasonInfoPanelsArray(int length)
        {
            _seasonInfoPanels = new SeasonInfoPanel[length];
        }

        private void InitializeSeasonInfoViewsArray(int length)
        {
            _seasonInfoViews = new SeasonInfoView[length];
        }

        private void HighlightRatingElements(IList<ElementInRatingView> ratingElements)
        {
            // With fewer rows than colors nothing is highlighted; rows past the color count keep
            // their current colors.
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
    }
}
