/*
 * Warning shown before starting a new league. Initialize caches the controller's cup, then shows
 * its current stage text, the teams of the user's current match with short names and icons, and
 * the player's rating bar. Confirming deletes the current competition, except in auto-work mode,
 * and then closes the screen.
 */
using Assets.Content.Scripts.Core.UI.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Warning
{
    public class NewLeageWarningScreen : MonoBehaviour, IScreen
    {
        [SerializeField] private UIController _uiController;

        [SerializeField] private Text _currentStageInfo;
        [SerializeField] private MatchView _currentMatchView;

        [Space]
        [SerializeField] private RatingBarView _ratingBarView;

        /// <summary>
        /// global:: names the Cup type in the global namespace.
        /// </summary>
        private global::Cup _cup;

        public void Initialize()
        {
            _cup = _uiController.GetCup;
            UpdateCurrentStageInfo();
            UpdateCurrentMatchView();
            UpdateRatingBar();
        }

        private void UpdateCurrentMatchView()
        {
            // In auto-work mode the match view keeps its previous contents, while stage info and
            // the rating bar still update.
            if(_uiController.IsAutoWork == true)
            {
                return;
            }

            _currentMatchView.SetHomeTeamName(_cup.CurrentUserMatch.HomeTeam.ShortName);
            _currentMatchView.SetGuestTeamName(_cup.CurrentUserMatch.GuestTeam.ShortName);
            _currentMatchView.SetHomeTeamIcon(_uiController.GetContentProvider.GetTeamIcon(_cup.CurrentUserMatch.HomeTeam.TeamId));
            _currentMatchView.SetGuestTeamIcon(_uiController.GetContentProvider.GetTeamIcon(_cup.CurrentUserMatch.GuestTeam.TeamId));
        }

        private void UpdateCurrentStageInfo()
        {
            _currentStageInfo.text = _cup.CurrentStageInfo;
        }

        /// <summary>
        /// Unlike the defeat and victory screens, this handler doesn't open the start screen
        /// itself.
        /// </summary>
        public void OnStartNewLeageButtonClicked()
        {
            if (_uiController.IsAutoWork == false)
            {
                _uiController.GetGameManager.CurrentCompetition.DeleteCompetition();
            }

            Close();
        }

        private void UpdateRatingBar()
        {
            _ratingBarView.SetRatingValue(_uiController.GetData.PlayerInformation.Ranking);
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }
    }
}
