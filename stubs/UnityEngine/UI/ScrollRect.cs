/*
 * Stand-in for Unity's ScrollRect: the scrolled content and the horizontal position, whose change
 * calls the onValueChanged listeners with the new position.
 */
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        private ScrollRectEvent _onValueChanged = new ScrollRectEvent();

        [SerializeField]
        private RectTransform _content;

        private float _horizontalNormalizedPosition;

        public RectTransform content
        {
            get { return _content; }
            set { _content = value; }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return _onValueChanged; }
            set { _onValueChanged = value; }
        }

        public float horizontalNormalizedPosition
        {
            get { return _horizontalNormalizedPosition; }
            set
            {
                _horizontalNormalizedPosition = value;
                // Listeners run at once, on every set, with y 0; Unity reports moves later, in
                // LateUpdate.
                _onValueChanged.Invoke(new Vector2(value, 0f));
            }
        }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }
    }
}
