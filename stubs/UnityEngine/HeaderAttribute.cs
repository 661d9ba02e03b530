/*
 * Stand-in for Unity's HeaderAttribute: an inspector heading over a field; nothing at run time.
 */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        private readonly string _header;

        public HeaderAttribute(string header)
        {
            _header = header;
        }

        public string header
        {
            get { return _header; }
        }
    }
}
