/*
 * One row of a rating table, showing position, icon, name and points. The row also has a
 * highlight, a coloured position frame, a position indicator sprite and a light or dark
 * background. The code that fills the list sets all of these through the properties and methods
 * below.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Common
{
    public class ElementInRatingView : MonoBehaviour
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

        [SerializeField]
        private Image _positionIndicatorHolder;

        [SerializeField] private Image _backgraundLight;
        [SerializeField] private Image _backgraundDark;

        public Text PositionHolder
        {
            get { return _positionHolder; }
        }

        public Image IconHolder
        {
            get { return _iconHolder; }
        }

        public Text NameHolder
        {
            get { return _nameHolder; }
        }

        public Text PointsHolder
        {
            get { return _pointsHolder; }
        }

        public void SetHighlightedBackgroundState(bool state)
        {
            _highlightedBackground.SetActive(state);

            // A highlighted row forces white text, but turning the highlight off keeps the current
            // text colour, so a reused row stays white until SetTextColor is called.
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

        public void SetPositionFrame(Color color)
        {
            _positionFrameHolder.color = color;
            // This class only ever shows the position frame and never hides it, so a reused row
            // keeps its frame.
            _positionFrameHolder.gameObject.SetActive(true);
        }

        public void SetActiveState(bool state)
        {
            gameObject.SetActive(state);
        }

        public void SetPositionInmdicator(Sprite indicator)
        {
            // If either the sprite or the holder is missing, the current sprite is left unchanged.
            if ((_positionIndicatorHolder != null) && (indicator != null))
            {
                _positionIndicatorHolder.sprite = indicator;
            }
        }

        public void SetBackGraund(bool isDark)
        {
            // Exactly one background is active: true shows the dark one and false shows the light
            // one.
            _backgraundLight.gameObject.SetActive(!isDark);
            _backgraundDark.gameObject.SetActive(isDark);
        }
    }
}
