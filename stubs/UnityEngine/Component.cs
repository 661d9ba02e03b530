/*
 * Stand-in for Unity's Component: something attached to a GameObject. Its name is the object's
 * name; GetComponent takes any type, interfaces included.
 */
namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        /// <summary>The first T on this object or a parent, among active objects.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform current = transform; current != null; current = current.ParentTransform)
            {
                if (current.gameObject.activeInHierarchy)
                {
                    T found = current.gameObject.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        internal override string GetName()
        {
            return _gameObject != null ? _gameObject.name : base.GetName();
        }

        internal override void SetName(string value)
        {
            if (_gameObject != null)
            {
                _gameObject.name = value;
            }
            else
            {
                base.SetName(value);
            }
        }

        internal void Attach(GameObject owner)
        {
            _gameObject = owner;
        }
    }
}
