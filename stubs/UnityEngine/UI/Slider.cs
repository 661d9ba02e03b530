/*
 * Stand-in for Unity's Slider: a value whose change calls the onValueChanged listeners.
 */
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        private SliderEvent _onValueChanged = new SliderEvent();

        [SerializeField]
        private float _value;

        public SliderEvent onValueChanged
        {
            get { return _onValueChanged; }
            set { _onValueChanged = value; }
        }

        public float value
        {
            get { return _value; }
            set
            {
                // Unlike Unity, no clamp to minValue..maxValue (0..1 by default): any value is
                // kept.
                if (_value != value)
                {
                    _value = value;
                    _onValueChanged.Invoke(value);
                }
            }
        }

        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }
    }
}
