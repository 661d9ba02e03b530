/*
 * Fills the pre-match screen from the cup that the UI controller supplies. It shows the current
 * user match, the home and guest player model textures and their warm-up poses. It then shows
 * either the final-match objects or the stage title with the rating bar. Initialize must run
 * before any other member because it caches the cup in _cup, and every update helper reads that
 * field. The play button passes control to the game manager to start the match, and Close asks the
 * UI controller to close the screen.
 */
using Assets.Content.Scripts.Core.Pawn;
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Screens.HallOfFame;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Matches.NextMatch
{
    public class NextMatchScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;
        [Space(10)]
        [SerializeField]
        private MatchView _currentMatchView;
        [Header("Player Models")]
        [SerializeField]
        private Renderer _homePlayerModelRenderer;
        [SerializeField]
        private Renderer _guestPlayerModelRenderer;
        [SerializeField]
        private PawnAnimatorControllerManager _homePawnAnimatorControllerManager;
        [SerializeField]
        private PawnAnimatorControllerManager _guestPawnAnimatorControllerManager;
        [Header("Changable Objects")]
        [SerializeField]
        private Image _cupIconHolder;
        [SerializeField]
        private Text _commonMatchTitle;
        [SerializeField]
        private Text _finalMatchTitle;
        [SerializeField]
        private RatingBarView _ratingBarView;

        /// <summary>
        /// Cup cached by Initialize. It stays null until then, so the private helpers must not run
        /// first.
        /// </summary>
        private global::Cup _cup;

        public void Initialize()
        {
            // Assigned first because every later step in Initialize reads _cup.
            _cup = _uiController.GetCup;
            UpdateCurrentUserMatchView();
            InitializePlayerModelAnimations();
            UpdatePlayerModels();
            // The final branch shows the cup icon and the final title only, so the rating bar is
            // updated on common matches alone.
            if (_cup.NextMatchIsFinal)
            {
                UpdateFinalMatchObjects();
            }
            else
            {
                UpdateCommonMatchObjects();

                // The rating is written only when the bar has a value holder. Otherwise the bar
                // keeps whatever it showed before.
                if (_ratingBarView.RatingValueHolder != null)
                {
                    _ratingBarView.SetRatingValue(_uiController.GetData.PlayerInformation.Ranking);
                }
            }
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        private void UpdateCurrentUserMatchView()
        {
            UpdateCurrentUserMatchView(_cup.CurrentUserMatch);
        }
        
        private void UpdateCurrentUserMatchView(Match<Team> match)
        {
            _currentMatchView.Initialize(match, false, _uiController.GetContentProvider);
        }

        private void UpdatePlayerModels()
        {
            UpdateHomePlayerModelTexture();
            UpdateGuestPlayerModelTexture();
        }

        private void InitializePlayerModelAnimations()
        {
            _homePawnAnimatorControllerManager.Initialize();
            _guestPawnAnimatorControllerManager.Initialize();

            _homePawnAnimatorControllerManager.SetPosingAction(PawnPosingType.WarmUp);
            _guestPawnAnimatorControllerManager.SetPosingAction(PawnPosingType.WarmUp);
        }

        private void UpdateHomePlayerModelTexture()
        {
            // Only the first material slot gets the new main texture, chosen by the home team's
            // TeamId. Any other material slots stay as they are.
            _homePlayerModelRenderer.materials[0].mainTexture = _uiController.GetContentProvider.GetPlayerModelTexture(_cup.CurrentUserMatch.HomeTeam.TeamId);
        }

        private void UpdateGuestPlayerModelTexture()
        {
            _guestPlayerModelRenderer.materials[0].mainTexture = _uiController.GetContentProvider.GetPlayerModelTexture(_cup.CurrentUserMatch.GuestTeam.TeamId);
        }

        private void UpdateCommonMatchObjects()
        {
            SetCommonMatchTitle();
            ChangeFinalMatchIconActiveState(false);
        }

        private void UpdateFinalMatchObjects()
        {
            SetFinalMatchTitle();
            ChangeFinalMatchIconActiveState(true);
        }

        /// <summary>
        /// The cup icon is shown only for the final and hidden for every other match.
        /// </summary>
        private void ChangeFinalMatchIconActiveState(bool state)
        {
            _cupIconHolder.gameObject.SetActive(state);
        }

        /// <summary>
        /// The stage text goes only into the common title. No code here sets the final title's
        /// text, so it keeps what it already holds.
        /// </summary>
        private void SetStageInfo()
        {
            _commonMatchTitle.text = _cup.CurrentStageInfo;
        }

        /// <summary>
        /// Writes the stage text and then makes the common title the only visible title.
        /// </summary>
        private void SetCommonMatchTitle()
        {
            SetStageInfo();

            _commonMatchTitle.gameObject.SetActive(true);
            _finalMatchTitle.gameObject.SetActive(false);
        }

        private void SetFinalMatchTitle()
        {
            _commonMatchTitle.gameObject.SetActive(false);
            _finalMatchTitle.gameObject.SetActive(true);
        }

        public void OnPlayMatchButtonClicked()
        {
            _uiController.GetGameManager.StartMatch();
        }
    }
}
