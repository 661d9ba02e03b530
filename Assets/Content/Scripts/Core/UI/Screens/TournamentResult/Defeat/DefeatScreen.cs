/*
 * Defeat screen for a finished tournament. Initialize caches the game manager, then fills cup
 * statistics, the user team's name and icon, and that team's ranking from the team list. It also
 * sets the player's rating bar and poses a player model as sad, wearing the team's texture. The
 * button handlers use the cached _gameManager, so Initialize must run first. Starting a new league
 * deletes the competition if one exists, closes this screen and shows the start screen.
 */
using Assets.Content.Scripts.Core.Pawn;
using Assets.Content.Scripts.Core.UI.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.TournamentResult.Defeat
{
    public class DefeatScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;

        [Space]
        [SerializeField] private CupStatisticsView _cupStatisticsView;
        [SerializeField] private Image _userTeamIconHolder;
        [SerializeField] private Text _userTeamNameHolder;

        [SerializeField] private Text _teamRatingPointsHolder;
        [SerializeField] private RatingBarView _ratingBarView;

        [SerializeField] private Renderer _playerModelRenderer;
        [SerializeField] private PawnAnimatorControllerManager _pawnAnimatorControllerManager;

        private GameManager _gameManager;

        public void Initialize()
        {
            // Every step below reads CurrentCompetition, so it must be set when Initialize runs.
            _gameManager = _uiController.GetGameManager;
            SetCupStatisticsView(_gameManager.CurrentCompetition.Statistics);
            SetTeamInfo(_gameManager.CurrentCompetition.UserTeam);
            SetTeamRatingPoints();
            SetRatingBar();
            InitializePlayerModelAnimation();
            UpdatePlayerModelTexture();
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        public void OnStartNewLeageButtonClicked()
        {
            // Guarded so the screen can still close and move on when no competition is held.
            if(_gameManager.CurrentCompetition != null)
            {
                _gameManager.CurrentCompetition.DeleteCompetition();
            }

            Close();
            _uiController.ShowScreen(ScreenType.Start);
        }

        private void SetCupStatisticsView(CompetitionStatistics competitionStatistics)
        {
            _cupStatisticsView.GoalsValue.text = competitionStatistics.Goals.ToString();
            _cupStatisticsView.MissesValue.text = competitionStatistics.Missed.ToString();
            _cupStatisticsView.ShotsValue.text = competitionStatistics.Shots.ToString();
            _cupStatisticsView.MatchesValue.text = competitionStatistics.Matches.ToString();
        }

        private void SetTeamInfo(Team team)
        {
            _userTeamNameHolder.text = team.Name.ToUpper();
            _userTeamIconHolder.sprite = _uiController.GetContentProvider.GetTeamIcon(team.TeamId);
        }

        private void SetTeamRatingPoints()
        {
            // Finds the user team in the ranking list by TeamId and shows its Ranking value.
            _teamRatingPointsHolder.text = _uiController.GetData.TeamsList.Find(v => v.TeamId == _gameManager.CurrentCompetition.UserTeam.TeamId).Ranking.ToString();
        }

        private void SetRatingBar()
        {
            // The bar shows the player's ranking, not the team's ranking shown above.
            _ratingBarView.SetRatingValue(_uiController.GetData.PlayerInformation.Ranking);
        }

        private void InitializePlayerModelAnimation()
        {
            // The manager is initialized before a pose is requested from it.
            _pawnAnimatorControllerManager.Initialize();
            _pawnAnimatorControllerManager.SetPosingAction(PawnPosingType.Sad);
        }

        private void UpdatePlayerModelTexture()
        {
            // Renderer.materials returns per-renderer instances, so replacing the first material's
            // texture changes only this model.
            _playerModelRenderer.materials[0].mainTexture = _uiController.GetContentProvider.GetPlayerModelTexture(_gameManager.CurrentCompetition.UserTeam.TeamId);
        }

        /// <summary>
        /// Unlike the new-league handler, this neither deletes the competition nor closes this
        /// screen.
        /// </summary>
        public void OnBackButtomClick()
        {
            _uiController.ShowScreen(ScreenType.Start);
        }
    }
}
