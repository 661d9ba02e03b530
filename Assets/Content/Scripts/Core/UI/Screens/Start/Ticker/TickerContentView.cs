/*
 * Serializable bundle of one ticker entry's widgets, held in the Ticker's array, which copies a
 * TickerContent into them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Start.Ticker
{
    [global::System.Serializable]
    public class TickerContentView 
    {
        [SerializeField] private RectTransform _tickerContentViewTransform;
        [SerializeField] private Image _avatarHolder;
        [SerializeField] private Text _nameHolder;
        [SerializeField] private Text _pointsHolder;

        public RectTransform TickerContentViewTransform => _tickerContentViewTransform;

        public void Initialize(TickerContent tickerContent)
        {
            // The avatar image is optional: Unity's bool conversion skips it when unassigned or
            // destroyed. Name and points are written in every case.
            if(_avatarHolder)
            {
                _avatarHolder.sprite = tickerContent.Avatar;
            }
            
            _nameHolder.text = tickerContent.Name;
            _pointsHolder.text = tickerContent.Points.ToString();
        }
    }
}
