/*
 * Stand-in for Unity's Animator: plays nothing; keeps its speed, the integer parameters set and
 * the last trigger fired, so that a test can read what the game asked for.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, int> _integers = new Dictionary<string, int>();
        private string _lastTrigger;
        [SerializeField]
        private float _speed = 1f;

        public float speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        /// <summary>The last trigger fired, or null if none was.</summary>
        public string LastTrigger
        {
            get { return _lastTrigger; }
        }

        public void SetTrigger(string name)
        {
            _lastTrigger = name;
        }

        public void SetInteger(string name, int value)
        {
            _integers[name] = value;
        }

        public int GetInteger(string name)
        {
            int value;
            return _integers.TryGetValue(name, out value) ? value : 0;
        }
    }
}
