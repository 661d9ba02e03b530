/*
 * Stand-in for Unity's ToggleGroup: of the toggles that belong to it, turning one on turns the
 * others off, and unless switching off is allowed the last one on stays on.
 */
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField]
        private bool _allowSwitchOff;

        public bool allowSwitchOff
        {
            get { return _allowSwitchOff; }
            set { _allowSwitchOff = value; }
        }

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in FindObjectsOfType<Toggle>())
            {
                if (other != toggle && other.group == this)
                {
                    other.isOn = false;
                }
            }
        }

        internal bool AnyOtherOn(Toggle toggle)
        {
            foreach (Toggle other in FindObjectsOfType<Toggle>())
            {
                if (other != toggle && other.group == this && other.isOn)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
