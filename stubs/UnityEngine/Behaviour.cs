/*
 * Stand-in for Unity's Behaviour: a component that can be enabled and disabled. Enabling a woken
 * MonoBehaviour on an active object calls its OnEnable.
 */
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                if (value && behaviour != null && behaviour.IsAwake && gameObject.activeInHierarchy)
                {
                    MessageSender.Send(behaviour, "OnEnable");
                }
            }
        }
    }
}
