/*
 * Fills a season-results screen with the name, dates, top teams and top players of the most
 * recently finished season, all read from the controller's shared data. Initialize copies the
 * season list and both finalist dictionaries, then uses the number of player-finalist entries as
 * the count of finished seasons. It picks the season at that count minus one and looks up both
 * finalist sets by that season's SeasonId. Each rating list is highlighted, sorted by position,
 * checked against the number of row views and then written into those rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Screens.HallOfFame;
using Assets.Content.Scripts.System.ServerProvider.ServerRequest;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.SeasonCompletedScreen
{
    public class SeasonCompletedScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private  UIController _uiController;
        [SerializeField] private SeasonInfoView _bestTeamsView;
        [SerializeField] private SeasonInfoView _bestPlayersView;

        [Header("Highlight Colors")]
        [SerializeField] private Color[] _ratingHighlightColors;

        private List<AllSeasonsInfo> _allSeasonsInfos;
        private IDictionary<int, List<SeasonTeamsFinalistsData>> _teamsFinalistses; 
        private IDictionary<int, SeasonPlayersFinalistsData[]> _playersFinalists;
        /// <summary>
        /// Count of seasons that have player finalists, used as a 1-based position in
        /// _allSeasonsInfos: with 3 entries the screen shows element 2. When the dictionary is
        /// empty the value is 0, and the index -1 on the season list throws.
        /// </summary>
        private int _activeSeasonsDelta;

        public void Initialize()
        {
            InitializeSeeasonInfos();
            InitializeFinilists();

            _activeSeasonsDelta = _uiController.GetData.SeasonPlayersFinalists.Count;

            // The same SeasonId keys both finalist dictionaries, so the teams and players shown
            // belong to the season whose name and dates are written here.
            InitializeSeasonsInfo(_bestTeamsView, _allSeasonsInfos[_activeSeasonsDelta - 1]);
            InitializeSeasonInfoViewRatingElementsWithTeams(_bestTeamsView, _teamsFinalistses[_allSeasonsInfos[_activeSeasonsDelta - 1].SeasonId]);

            InitializeSeasonInfoViewRatingElementsWithPlayers(_bestPlayersView, _playersFinalists[_allSeasonsInfos[_activeSeasonsDelta - 1].SeasonId]);
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        public void OnGoToHallOfFameButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.HallOfFameScreen);
        }

        private void InitializeSeeasonInfos()
        {
            _allSeasonsInfos = _uiController.GetData.AllSeasonsInfo;
        }

        private void InitializeFinilists()
        {
            _playersFinalists = _uiController.GetData.SeasonPlayersFinalists;
            _teamsFinalistses = _uiController.GetData.SeasonTeamsFinalists;
        }

        private void InitializeSeasonsInfo(SeasonInfoView seasonInfoView, AllSeasonsInfo seasonsInfo)
        {
            // Name, start and end are filled here; the days-left holder on the view is not touched
            // by this screen.
            seasonInfoView.NameHolder.text = seasonsInfo.Name.ToUpper();
            seasonInfoView.StartDateHolder.text = ConvertDate(seasonsInfo.Start);
            seasonInfoView.EndDateHolder.text = ConvertDate(seasonsInfo.End);
        }

        private string ConvertDate(string date)
        {
            // Keeps everything from character index 5 onward; a string of exactly 5 characters
            // gives an empty result and a shorter one throws ArgumentOutOfRangeException.
            return date.Substring(5);
        }

        /// <summary>
        /// Sorts the list it receives in place, and that list is the same object stored in the
        /// shared teams dictionary, so the stored order changes too.
        /// </summary>
        private void InitializeSeasonInfoViewRatingElementsWithTeams(SeasonInfoView seasonInfoView, List<SeasonTeamsFinalistsData> seasonFinalists)
        {
            HighlightRatingElements(seasonInfoView.ElementInRatingViews);
            // Subtraction comparator orders ascending by position, so position 1 fills the first
            // row.
            seasonFinalists.Sort((SeasonTeamsFinalistsData c1, SeasonTeamsFinalistsData c2) => c1.position - c2.position);

            // With fewer finalists than rows it logs and stops, leaving the rows with only the
            // highlight colours applied above. Finalists beyond the row count are ignored.
            if (seasonFinalists.Count < seasonInfoView.ElementInRatingViews.Length)
            {
                Debug.LogError(string.Format("[{0}][Teams finalists data is not valid!", GetType().Name));
                return;
            }

            for (int i = 0; i < seasonInfoView.ElementInRatingViews.Length; i++)
            {
                seasonInfoView.ElementInRatingViews[i].IconHolder.sprite = _uiController.GetContentProvider.GetTeamIcon(seasonFinalists[i].teamId);
                seasonInfoView.ElementInRatingViews[i].NameHolder.text = _uiController.GetContentProvider.GetTeamName(seasonFinalists[i].teamId).ToUpper();
                seasonInfoView.ElementInRatingViews[i].PointsHolder.text = seasonFinalists[i].ranking.ToString();
                seasonInfoView.ElementInRatingViews[i].PositionHolder.text = seasonFinalists[i].position.ToString();
            }
        }

        private void InitializeSeasonInfoViewRatingElementsWithPlayers(SeasonInfoView seasonInfoView, IList<SeasonPlayersFinalistsData> seasonFinalists)
        {
            HighlightRatingElements(seasonInfoView.ElementInRatingViews);

            // ToList makes a new list, so sorting here does not reorder the array held in the
            // players dictionary.
            var seasonFinalistsList = seasonFinalists.ToList();
            seasonFinalistsList.Sort((SeasonPlayersFinalistsData c1, SeasonPlayersFinalistsData c2) => c1.position - c2.position);

            if (seasonFinalistsList.Count < seasonInfoView.ElementInRatingViews.Length)
            {
                Debug.LogError(string.Format("[{0}][Players finalists data is not valid!", GetType().Name));
                return;
            }

            for (int i = 0; i < seasonInfoView.ElementInRatingViews.Length; i++)
            {
                seasonInfoView.ElementInRatingViews[i].IconHolder.sprite = _uiController.GetContentProvider.GetCountryFlag(seasonFinalistsList[i].countryId);
                seasonInfoView.ElementInRatingViews[i].NameHolder.text = seasonFinalistsList[i].playerName.ToUpper();
                seasonInfoView.ElementInRatingViews[i].PointsHolder.text = seasonFinalistsList[i].ranking.ToString();
                seasonInfoView.ElementInRatingViews[i].PositionHolder.text = seasonFinalistsList[i].position.ToString();
            }
        }

        /// <summary>
        /// Tints the first N rows, where N is the number of colours, and skips all tinting if there
        /// are fewer rows than colours. With 3 colours and 5 rows, rows 0–2 are coloured; with 3
        /// colours and 2 rows, none are.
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
    }
}
