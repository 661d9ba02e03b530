/*
 * Shows a match-ball banner for one side. InitializeMatchBall activates this object, then the
 * chosen side's ball, its animator trigger and the given team icon. DeactivateMatchBall hides the
 * object and both balls, so the next call starts with neither side's ball visible.
 */
namespace Assets.Content.Scripts.Core.UI.Screens.MatchBall
{
    using UnityEngine;
    using UnityEngine.UI;

    public class MatchBallScreen : MonoBehaviour, IScreen
    {

        [SerializeField]
        private GameObject _homeTeamMatchBall;

        [SerializeField]
        private GameObject _guestTeamMatchBall;

        [SerializeField]
        private Image _homeTeamIconHolder;

        [SerializeField]
        private Image _guestTeamIconHolder;

        [SerializeField]
        private Animator _animator;

        public void Initialize()
        {
        }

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

        public void DeactivateMatchBall()
        {
            gameObject.SetActive(false);
            _homeTeamMatchBall.SetActive(false);
            _guestTeamMatchBall.SetActive(false);
        }

        private void SetHomeMatchBall(Sprite teamIcon)
        {
            _homeTeamMatchBall.SetActive(true);
            _animator.SetTrigger("homeTrigger");
            
            // The icon passed in is written to this side's holder after the trigger is set, so
            // each call can show a different team.
            _homeTeamIconHolder.sprite = teamIcon;
        }

        private void SetGuestMatchBall(Sprite teamIcon)
        {
            _guestTeamMatchBall.SetActive(true);
            _animator.SetTrigger("guestTrigger");
            _guestTeamIconHolder.sprite = teamIcon;
        }
    }
}
