/*
 * Stand-in for Unity's Transform: the parent/child hierarchy and the position, rotation and scale
 * of an object, local to its parent, with the world values worked out through the parents.
 * Enumerating a transform gives its children.
 */
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;
        private Vector3 _localPosition = Vector3.zero;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        internal Transform ParentTransform
        {
            get { return _parent; }
        }

        internal Transform RootTransform
        {
            get
            {
                Transform current = this;
                while (current._parent != null)
                {
                    current = current._parent;
                }
                return current;
            }
        }

        internal Vector3 LossyScale
        {
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.LossyScale, _localScale); }
        }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws its own exception about the child being out of bounds.
        /// </summary>
        public Transform GetChild(int index)
        {
            return _children[index];
        }

        /// <summary>
        /// Enumerates a copy of the child list, so children moved away during the loop are still
        /// visited; Unity's enumerator reads the live list by index and so can skip them.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(_children).GetEnumerator();
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>
        /// Moves this transform under the parent (null: to the root), keeping its world position,
        /// rotation and scale if asked. Components that become active or inactive on the way are
        /// told as SetActive would.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, _parent))
            {
                return;
            }
            List<KeyValuePair<GameObject, bool>> before = ActiveStates();
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = LossyScale;
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            _parent = parent;
            if (parent != null)
            {
                parent._children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = parent == null ? Vector3.one : parent.LossyScale;
                _localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            MessageSender.ApplyActiveChanges(before);
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 inParent = _localPosition + _localRotation * Vector3.Scale(_localScale, position);
            return _parent == null ? inParent : _parent.TransformPoint(inParent);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 1E-10f)
            {
                rotation = Quaternion.LookRotation(direction, Vector3.up);
            }
        }

        /// <summary>Rotates by the Euler angles about this transform's own axes.</summary>
        public void Rotate(Vector3 eulers)
        {
            _localRotation = _localRotation * Quaternion.Euler(eulers);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        internal Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 inParent = _parent == null ? position : _parent.InverseTransformPoint(position);
            Vector3 unscaled = Quaternion.Inverse(_localRotation) * (inParent - _localPosition);
            return new Vector3(Divide(unscaled.x, _localScale.x), Divide(unscaled.y, _localScale.y), Divide(unscaled.z, _localScale.z));
        }

        /// <summary>Each object of this hierarchy, parents first, with whether it is active in the hierarchy now.</summary>
        internal List<KeyValuePair<GameObject, bool>> ActiveStates()
        {
            List<KeyValuePair<GameObject, bool>> states = new List<KeyValuePair<GameObject, bool>>();
            foreach (GameObject gameObject in Hierarchy())
            {
                states.Add(new KeyValuePair<GameObject, bool>(gameObject, gameObject.activeInHierarchy));
            }
            return states;
        }

        /// <summary>This object and all below it, parents first.</summary>
        internal List<GameObject> Hierarchy()
        {
            List<GameObject> objects = new List<GameObject>();
            CollectHierarchy(objects);
            return objects;
        }

        /// <summary>Gives this transform's place, values and children to the one replacing it, then dies.</summary>
        internal void HandOver(Transform replacement)
        {
            replacement._localPosition = _localPosition;
            replacement._localRotation = _localRotation;
            replacement._localScale = _localScale;
            replacement._parent = _parent;
            if (_parent != null)
            {
                _parent._children[_parent._children.IndexOf(this)] = replacement;
            }
            foreach (Transform child in _children)
            {
                child._parent = replacement;
                replacement._children.Add(child);
            }
            _children.Clear();
            _parent = null;
            MarkDestroyed();
        }

        /// <summary>Drops a dying child from this transform, without any activation change.</summary>
        internal void RemoveChild(Transform child)
        {
            _children.Remove(child);
            child._parent = null;
        }

        private void CollectHierarchy(List<GameObject> objects)
        {
            objects.Add(gameObject);
            foreach (Transform child in _children)
            {
                child.CollectHierarchy(objects);
            }
        }

        private static float Divide(float value, float by)
        {
            return by == 0f ? 0f : value / by;
        }
    }
}
