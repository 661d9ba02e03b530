/*
 * Drives the in-match heads-up display. Initialize works out which side of the current user match
 * is the user's team, then fills both team names and icons and the home and guest match-ball
 * icons. Each side's per-turn shot results arrive as a bool array and are drawn as goal or miss
 * sprites in that side's slot images, while ResetMatchStatistics puts every slot back to the empty
 * sprite. The match-ball methods either show the HUD object with one side's ball and animator
 * trigger, or hide it together with both balls.
 */
namespace Assets.Content.Scripts.Core.UI.Screens.HUDScreen
{
    using global::System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class HUDScreen : MonoBehaviour, IScreen
    {
        #region Fields

        [SerializeField]
        private UIController _uiController;

        /// <summary>
        /// One slot image per turn; SetShot writes at turn modulo MatchLogic.TurnsPerMatch, so it
        /// takes TurnsPerMatch entries for every turn to have a slot.
        /// </summary>
        [SerializeField]
        private Image[] _userTeamShots;

        [SerializeField] 
        private Image[] _aiTeamShots;

        [SerializeField]
        private Sprite _shotInGoal;

        [SerializeField]
        private Sprite _shotMissed;

        [SerializeField]
        private Sprite _shotAbsend;

        [SerializeField]
        private Image _userTeamIcon;

        [SerializeField]
        private Image _aiTeamIcon;

        [SerializeField]
        private Image _matchBallIconHome;

        [SerializeField]
        private Image _matchBallIconGuest;

        [SerializeField]
        private Text _userTeamName;

        [SerializeField]
        private Text _aiTeamName;

        [SerializeField]
        private GameObject _matchBallHome;

        [SerializeField]
        private GameObject _matchBallGuest;

        [SerializeField]
        private Animator _animator;

        /// <summary>
        /// Set by SetTeamModels and null until Initialize has run, so InitializeTeam cannot be used
        /// earlier.
        /// </summary>
        private Team _userTeam;

        private Team _aiTeam;

        #endregion

        #region Method declaration

        /// <summary>
        /// SetTeamModels must come first, because InitializeTeam reads _userTeam and _aiTeam, which
        /// SetTeamModels assigns.
        /// </summary>
        public void Initialize()
        {
            SetTeamModels();
            InitializeTeam(_userTeam, _userTeamName, _userTeamIcon);
            InitializeTeam(_aiTeam, _aiTeamName, _aiTeamIcon);
        }

        public void ResetMatchStatistics()
        {
            ResetShots(_userTeamShots);
            ResetShots(_aiTeamShots);
        }

        public void SetUserStatistics(bool[] shotInfos, int turn)
        {
            SetShot(_userTeamShots, shotInfos, turn);
        }

        public void SetAIStatistics(bool[] shotInfos, int turn)
        {
            SetShot(_aiTeamShots, shotInfos, turn);
        }

        private void SetShot(IList<Image> shotViews, IList<bool> shotInfos, int turn)
        {
            // Turns past the last slot wrap around: the index turn - N * (turn / N) is turn % N
            // with N = TurnsPerMatch, so turn N + 2 lands in slot 2 and overwrites it, and
            // shotInfos is read at that same wrapped index.
            if (turn > MatchLogic.TurnsPerMatch - 1)
            {
                shotViews[turn - MatchLogic.TurnsPerMatch * (turn / MatchLogic.TurnsPerMatch)].sprite =
                    shotInfos[turn - MatchLogic.TurnsPerMatch * (turn / MatchLogic.TurnsPerMatch)] ? _shotInGoal : _shotMissed;
            }
            else shotViews[turn].sprite = shotInfos[turn] ? _shotInGoal : _shotMissed;
        }

        private void ResetShots(IList<Image> shotViews)
        {
            for (int i = 0; i < shotViews.Count; i++)
            {
                shotViews[i].sprite = _shotAbsend;
            }
        }

        private void ResetCompletedShots(IList<Image> shotViews)
        {
            for (int i = 0; i < shotViews.Count; i++)
            {
                shotViews[i].gameObject.SetActive(false);
            }
        }

        private void InitializeTeam(Team team, Text curentTeamName, Image curentTeamIcon)
        {
            curentTeamIcon.sprite = _uiController.GetContentProvider.GetTeamIcon(team.TeamId);
            curentTeamName.text = team.ShortName;
        }

        private void SetTeamModels()
        {
            var currentCompetition = _uiController.GetGameManager.CurrentCompetition;
            var currentUsersMatch = currentCompetition.CurrentUserMatch;
            var currentUesrsTeam = currentCompetition.UserTeam;
            
            // Equality decides the side; if the user's team is not the home team, the guest team
            // is taken as the user's without any further check.
            if (currentUsersMatch.HomeTeam == currentUesrsTeam)
            {
                _userTeam = currentUesrsTeam;
                _aiTeam = currentUsersMatch.GuestTeam;
            }
            else
            {
                _userTeam = currentUsersMatch.GuestTeam;
                _aiTeam = currentUsersMatch.HomeTeam;
            }
            // The match-ball icons follow home and guest rather than user and AI, so they are the
            // same whichever side the user plays.
            _matchBallIconHome.sprite = _uiController.GetContentProvider.GetTeamIcon(currentUsersMatch.HomeTeam.TeamId);
            _matchBallIconGuest.sprite = _uiController.GetContentProvider.GetTeamIcon(currentUsersMatch.GuestTeam.TeamId);

        }

        /// <summary>
        /// This first activates the HUD object, then only the chosen side's ball and trigger; the
        /// other side's ball is left as it was.
        /// </summary>
        public void InitializeMatchBall(Sprite teamIcon, bool isHomeTeam)
        {
            gameObject.SetActive(true);

            if (isHomeTeam)
            {
                SetHomeMatchBall(teamIcon);
                return;
            }

            SetGuestMatchBall(teamIcon);
        }

        /// <summary>
        /// Hides the HUD object itself as well as both balls, so the next InitializeMatchBall call
        /// has to reactivate it.
        /// </summary>
        public void DeactivateMatchBall()
        {
            gameObject.SetActive(false);
            _matchBallHome.SetActive(false);
            _matchBallGuest.SetActive(false);
        }

        private void SetHomeMatchBall(Sprite teamIcon)
        {
            _matchBallHome.SetActive(true);
            _animator.SetTrigger("homeTrigger");
        }

        private void SetGuestMatchBall(Sprite teamIcon)
        {
            _matchBallGuest.SetActive(true);
            _animator.SetTrigger("guestTrigger");
        }

        #endregion
    }
}
