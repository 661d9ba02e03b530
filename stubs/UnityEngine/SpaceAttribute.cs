/*
 * Stand-in for Unity's SpaceAttribute: inspector spacing above a field; nothing at run time.
 */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        private readonly float _height;

        public SpaceAttribute()
            : this(8f)
        {
        }

        public SpaceAttribute(float height)
        {
            _height = height;
        }

        public float height
        {
            get { return _height; }
        }
    }
}
