/*
 * Stand-in for Unity's Toggle: an on/off state whose change calls the onValueChanged listeners;
 * in a group, turning it on turns the group's other toggles off.
 */
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        public ToggleEvent onValueChanged = new ToggleEvent();

        [SerializeField]
        private bool _isOn;

        [SerializeField]
        private ToggleGroup _group;

        public ToggleGroup group
        {
            get { return _group; }
            set { _group = value; }
        }

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value || (!value && _group != null && !_group.allowSwitchOff && !_group.AnyOtherOn(this)))
                {
                    return;
                }
                _isOn = value;
                if (value && _group != null)
                {
                    _group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(value);
            }
        }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }
}
