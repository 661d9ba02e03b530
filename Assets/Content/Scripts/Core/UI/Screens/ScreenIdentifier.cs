/*
 * Serializable pair, set in the Inspector, that links a ScreenType value to the root GameObject of
 * that screen; both fields are exposed only through read-only properties.
 */
using System;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens
{
    [Serializable]
    public class ScreenIdentifier
    {
        [SerializeField] private ScreenType _screenType;
        [SerializeField] private GameObject _screenRootGameObject;

        public ScreenType ScreenType
        {
            get
            {
                return _screenType;
            }
        }

        public GameObject ScreenRootGameObject
        {
            get
            {
                return _screenRootGameObject;
            }
        }
    }
}
