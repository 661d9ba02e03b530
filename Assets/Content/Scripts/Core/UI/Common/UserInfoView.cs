/*
 * Serializable set of references to the UI elements that show a user's avatar, country flag, name
 * and country name, exposed read-only so other code can fill them.
 */
using System;

using UnityEngine;
using UnityEngine.UI;


namespace Assets.Content.Scripts.Core.UI.Common
{
    [Serializable]
    public class UserInfoView
    {
        [SerializeField] private Image _avatarHolder;
        [SerializeField] private Image _countryFlagHolder;
        [SerializeField] private Text _nameHolder;
        [SerializeField] private Text _countryNameHolder;

        public Image AvatarHolder { get { return _avatarHolder; } }

        public Image CountryFlagHolder { get { return _countryFlagHolder; } }

        public Text NameHolder { get { return _nameHolder; } }

        public Text CountryNameHolder { get { return _countryNameHolder; } }
    }
}
