/*
 * Stand-in for Unity's RequireComponent attribute: AddComponent adds the required component
 * first when the object lacks it.
 */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        private readonly Type _requiredComponent;

        public RequireComponent(Type requiredComponent)
        {
            _requiredComponent = requiredComponent;
        }

        internal Type RequiredComponent
        {
            get { return _requiredComponent; }
        }
    }
}
