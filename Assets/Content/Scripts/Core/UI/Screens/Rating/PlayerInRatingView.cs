/*
 * Drives one row of a rating list. It exposes the position, icon, name and points holders for
 * callers to fill. It also offers methods to toggle a highlighted background, recolour the three
 * texts, show a coloured position frame, and show or hide the whole row.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Rating
{
    public class PlayerInRatingView : MonoBehaviour, IRatingElement
    {
        [SerializeField]
        private Text _positionHolder;
        [SerializeField]
        private Image _positionFrameHolder;
        [SerializeField]
        private Image _iconHolder;
        [SerializeField]
        private Text _nameHolder;
        [SerializeField]
        private Text _pointsHolder;
        [SerializeField]
        private GameObject _highlightedBackground;

        public Text PositionHolder
        {
            get
            {
                return _positionHolder;
            }
        }
        public Image IconHolder
        {
            get
            {
                return _iconHolder;
            }
        }
        public Text NameHolder
        {
            get
            {
                return _nameHolder;
            }
        }
        public Text PointsHolder
        {
            get
            {
                return _pointsHolder;
            }
        }

        /// <summary>
        /// Turning the highlight on also forces white text. Turning it off leaves the text colour
        /// unchanged, so callers must call SetTextColor to restore another colour.
        /// </summary>
        public void SetHighlightedBackgroundState(bool state)
        {
            _highlightedBackground.SetActive(state);

            if (state)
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
        /// Tints the frame and activates it. Nothing in this class deactivates it again, so a
        /// reused row keeps the frame visible.
        /// </summary>
        public void SetPositionFrame(Color color)
        {
            _positionFrameHolder.color = color;
            _positionFrameHolder.gameObject.SetActive(true);
        }

        /// <summary>
        /// Toggles the row's whole GameObject, including every holder under it.
        /// </summary>
        public void SetActiveState(bool state)
        {
            gameObject.SetActive(state);
        }
    }
}
