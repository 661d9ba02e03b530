/*
 * Screen driven by the UI controller: Initialize runs the match-day step and then the
 * current-match step, and Close asks the controller to close the screen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Leage.Main
{
    public class LeageTableScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;

        [Space(10)]
        [SerializeField]
        private Button _changeTeamButton;

        public void Initialize()
        {
            UpdateLeageView();
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        private void UpdateLeageView()
        {
            SetMatchDay();
            UpdateCurrentMatchView();
        }

        private void SetMatchDay()
        {
        }

        private void UpdateCurrentMatchView()
        {
        }
    }
}
