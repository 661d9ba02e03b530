/*
 * Shows the signed-in player's name and country. Initialize reads PlayerInformation from the UI
 * controller and fills the user info view. Close moves on to the start screen, and the
 * change-country button opens the country selection screen.
 */
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.System;
using Assets.Content.Scripts.System.ServerProvider;
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.Login
{
    public class LoginScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;

        [Space(10)]
        [SerializeField]
        private UserInfoView _userInfoView;

        private PlayerInformation _playerInformation;

        public void Initialize()
        {
            _playerInformation = _uiController.GetData.PlayerInformation;
            UpdateUserInfo();
        }

        public void Close()
        {
            _uiController.CloseScreen();
            _uiController.ShowScreen(ScreenType.Start);
        }

        public void OnChangeCountryButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.CountrySelectionScreen);
        }

        private void UpdateUserInfo()
        {
            // A null PlayerInformation only logs an error and leaves the view unchanged.
            if (_playerInformation == null)
            {
                Debug.LogError($"[{GetType().Name}][CheckErrors]ERROR: PlayerInformation is null");
                return;
            }

            SetUserName(GetUserName());

            // In auto-work mode the flag is left unset and a fixed placeholder country name is
            // shown instead of a lookup.
            if (_uiController.IsAutoWork)
            {
                SetCountryName("TEST_NAME");
            }
            else
            {
                SetCountryFlag(Singleton<ApplicationController>.Instance.ContentProvider.GetCountryFlag(_playerInformation.CountryId));
                SetCountryName(Singleton<ApplicationController>.Instance.ContentProvider.GetCountryName(_playerInformation.CountryId));
            }
        }

        private void SetUserAvatar(Sprite avatarSprite)
        {
            _userInfoView.AvatarHolder.sprite = avatarSprite;
        }

        private void SetUserName(string userName)
        {
            _userInfoView.NameHolder.text = userName;
        }

        private string GetUserName()
        {
            int number = 0;
            // A name that parses as an int gets a prefix, so "42" shows as "player42"; digits
            // beyond the int range, or a null name, fail the parse and are returned unchanged.
            var isNumber = int.TryParse(_playerInformation.Name, out number);
            if (isNumber)
            {
                return $"player{_playerInformation.Name}";
            }

            return _playerInformation.Name;
        }

        private void SetCountryFlag(Sprite flagSprite)
        {
            _userInfoView.CountryFlagHolder.sprite = flagSprite;
        }

        private void SetCountryName(string countryName)
        {
            _userInfoView.CountryNameHolder.text = countryName;
        }
    }
}
