/*
 * Row view for one team in a rating list: it exposes the position, icon, name and points widgets
 * for other code to fill, and offers helpers that switch the highlight, recolour the texts and
 * show a coloured position frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Start
{
    public class TeamInRatingView : MonoBehaviour, IRatingElement
    {
        [SerializeField] private Text _positionHolder;
        [SerializeField] private Image _positionFrameHolder;
        [SerializeField] private Image _iconHolder;
        [SerializeField] private Text _nameHolder;
        [SerializeField] private Text _pointsHolder;
        [SerializeField] private GameObject _highlightedBackground;
        [SerializeField] private Image _positionIndicatorHolder;

        public Text PositionHolder => _positionHolder;

        public Image IconHolder => _iconHolder;

        public Text NameHolder => _nameHolder;

        public Text PointsHolder => _pointsHolder;

        /// <summary>
        /// Turning the highlight on also forces all three texts to white. Turning it off leaves
        /// their colour unchanged, so a caller that wants another colour must call SetTextColor
        /// afterwards.
        /// </summary>
        public void SetHighlightedBackgroundState(bool state)
        {
            _highlightedBackground.SetActive(state);
            if (state == true)
            {
                SetTextColor(Color.white);
            }
        }

        public void SetTextColor(Color color)
        {
            _positionHolder.color = color;
            _nameHolder.color = color;
            _pointsHolder.color = color;
        }

        /// <summary>
        /// The frame object is shown whenever a colour is set, and nothing in this class hides it
        /// again.
        /// </summary>
        public void SetPositionFrame(Color color)
        {
            _positionFrameHolder.color = color;
            _positionFrameHolder.gameObject.SetActive(true);
        }

        /// <summary>
        /// Swaps which Image the field refers to, only when both the held one and the argument are
        /// non-null.
        /// </summary>
        public void SetPositionInmdicator(Image indicator)
        {
            if(_positionIndicatorHolder != null && indicator != null)
            {
                _positionIndicatorHolder = indicator;
            }
        }

        public void SetActiveState(bool state)
        {
        }
    }
}
