/*
 * Victory screen. Initialize fills the winning user team's icon and name, the cup statistics, the
 * team's ranking and the player's rating bar. It then sets up optional developer sliders that tune
 * two particle systems live. When _isDevWork is off, the slider panel is hidden. When it is on,
 * each pair of sliders drives the playback speed and emission rate of one system. Starting a new
 * league deletes the current competition, closes this screen and opens the start screen.
 */
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.TournamentResult.Victory
{
    public class VictoryScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;
        
        [Header("CupIcons")]
        [SerializeField] private Sprite[] _cupInResultScreenIcons;
        [SerializeField] private Sprite[] _leageInResultScreenIcons;

        [Header("TeamInfo")]
        [SerializeField] private Image _teamIconHolder;
        [SerializeField] private Text _teamNameHolder;

        [Space]
        [SerializeField, HideInInspector] private Text _rewardValueHolder;
        [SerializeField, HideInInspector] private Image _cupIconHolder;
        
        [SerializeField] private Text _teamRatingPointsHolder;
        [SerializeField] private RatingBarView _ratingBarView;

        [Space]
        [SerializeField] private CupStatisticsView _cupStatisticsView;

        [SerializeField]
        private bool _isDevWork;
        [SerializeField] private ParticleSystem _particleSystem_1;
        [SerializeField] private ParticleSystem _particleSystem_2;

        [SerializeField] private Slider _spedParticler_1;
        /// <summary>
        /// Its value is truncated to int before becoming an emission rate, so 12.8 gives 12.
        /// </summary>
        [SerializeField] private Slider _countParticler_1;

        [SerializeField] private Slider _spedParticler_2;
        [SerializeField] private Slider _countParticler_2;

        /// <summary>
        /// Panel that holds the four sliders; it is deactivated when _isDevWork is off.
        /// </summary>
        [SerializeField] private GameObject _paticlesControlls;

        private GameManager _gameManager;

        public void Initialize()
        {
            // Cached for OnStartNewLeageButtonClicked, so Initialize must run before that handler.
            _gameManager = _uiController.GetGameManager;
            SetWonTeamInfo(_gameManager.CurrentCompetition.UserTeam);
            SetCupStatisticsView(_gameManager.CurrentCompetition.Statistics);
            SetTeamRatingPoints();
            SetRatingBar();
            ParticleControl();
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        public void OnStartNewLeageButtonClicked()
        {
            // There is no null check here, unlike on the defeat screen, so CurrentCompetition must
            // be set.
            _gameManager.CurrentCompetition.DeleteCompetition();

            Close();
            _uiController.ShowScreen(ScreenType.Start);
        }

        private void SetWonTeamInfo(Team teamModel)
        {
            _teamIconHolder.sprite = _uiController.GetContentProvider.GetTeamIcon(teamModel.TeamId);
            _teamNameHolder.text = teamModel.Name.ToUpper();
        }

        private void SetCupStatisticsView(CompetitionStatistics competitionStatistics)
        {
            _cupStatisticsView.GoalsValue.text = competitionStatistics.Goals.ToString();
            _cupStatisticsView.MissesValue.text = competitionStatistics.Missed.ToString();
            _cupStatisticsView.ShotsValue.text = competitionStatistics.Shots.ToString();
            _cupStatisticsView.MatchesValue.text = competitionStatistics.Matches.ToString();
        }

        private void SetTeamRatingPoints()
        {
            // Finds the user team in the ranking list by TeamId and shows its Ranking value.
            _teamRatingPointsHolder.text = _uiController.GetData.TeamsList.Find(v => v.TeamId == _gameManager.CurrentCompetition.UserTeam.TeamId).Ranking.ToString();
        }

        private void SetRatingBar()
        {
            // PlayerInformation here comes from ApplicationController.Instance.DataBaseHolder, not
            // from _uiController.GetData as on the defeat screen.
            _ratingBarView.SetRatingValue((ApplicationController.Instance.DataBaseHolder.PlayerInformation.Ranking));
        }

        private void ParticleControl()
        {
            // Returning before the wiring means the sliders keep whatever listeners they already
            // had.
            if(_isDevWork == false)
            {
                _paticlesControlls.SetActive(false);
                return;
            }

            // Listeners are cleared first so opening the screen again doesn't stack duplicates.
            _spedParticler_1.onValueChanged.RemoveAllListeners();
            _countParticler_1.onValueChanged.RemoveAllListeners();
            _spedParticler_2.onValueChanged.RemoveAllListeners();
            _countParticler_2.onValueChanged.RemoveAllListeners();
            _spedParticler_1.onValueChanged.AddListener((v) =>
            {
                // Slider value is copied straight to playbackSpeed: 1 plays at normal speed and 0
                // freezes the system.
                _particleSystem_1.playbackSpeed = v;
            });
            _countParticler_1.onValueChanged.AddListener((v) =>
            {
                _particleSystem_1.emissionRate = (int)v;
            });


            _spedParticler_2.onValueChanged.AddListener((v) =>
            {
                _particleSystem_2.playbackSpeed = v;
            });
            _countParticler_2.onValueChanged.AddListener((v) =>
            {
                _particleSystem_2.emissionRate = (int)v;
            });
        }
    }
}
