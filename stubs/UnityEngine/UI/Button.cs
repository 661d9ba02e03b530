/*
 * Stand-in for Unity's Button: holds the click listeners; a host taps the button by invoking onClick.
 */
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return _onClick; }
            set { _onClick = value; }
        }

        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}
