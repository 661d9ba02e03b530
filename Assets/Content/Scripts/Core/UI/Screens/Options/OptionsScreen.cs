/*
 * Sets up the options screen on Initialize. It wires the sound, no-ad and restore buttons and
 * enables new-game only when cup saves exist. It then fills the user info, rating bar and season
 * panel from the UI controller's data. Each button handler opens another screen through the UI
 * controller by ScreenType, and nothing else here changes data.
 */
using Assets.Content.Scripts.Core.UI.Common;
using Assets.Content.Scripts.Core.UI.Screens.HallOfFame;
using Assets.Content.Scripts.System.ServerProvider.SQLite;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Options
{
    public class OptionsScreen : MonoBehaviour, IScreen
    {
        [SerializeField]
        private UIController _uiController;
        [SerializeField]
        private SeasonInfoView _seasonInfoView;
        [Header("Buttons")]
        [SerializeField]
        private SoundButton _soundButton;
        [SerializeField]
        private RestoreButton _restoreButton;
        [SerializeField]
        private Button _startNewGameButton;
        [SerializeField]
        private NoAdButton _noAdButton;
        [Header("User Info")]
        [SerializeField]
        private UserInfoView _userInfoView;
        [Space(10)]
        [SerializeField]
        private RatingBarView _ratingBarView;

        public void Initialize()
        {
            SetSoundButton();
            SetNoAdButton();
            SetRestoreButton();
            SetStartNewGameButtonState();
            UpdateUserInfoPanel();
            UpdateRatingBarView();
            SetSeson();
        }

        public void Close()
        {
            _uiController.CloseScreen();
        }

        private void SetSoundButton()
        {
            _soundButton.Initialize();
        }

        private void SetRestoreButton()
        {
            _restoreButton.SetListeners();
        }

        private void SetStartNewGameButtonState()
        {
            // The new-game button can be pressed only when cup saves already exist. Otherwise it
            // stays disabled.
            _startNewGameButton.interactable = _uiController.GetGameManager.CupGameSavesExist;
        }

        private void SetNoAdButton()
        {
            _noAdButton.SetListeners();
        }

        public void OnStartNewGameButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.NewGameWarningScreen);
        }

        public void OnChangeCountryButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.CountrySelectionScreen);
        }

        public void OnRatingButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.RatingScreen);
        }

        public void OnHallOfFameButtonClicked()
        {
            _uiController.ShowScreen(ScreenType.HallOfFameScreen);
        }

        private void UpdateRatingBarView()
        {
            _ratingBarView.SetRatingValue(_uiController.GetData.PlayerInformation.Ranking);
        }

        private void UpdateUserInfoPanel()
        {
            _userInfoView.CountryFlagHolder.sprite = _uiController.GetContentProvider.GetCountryFlag(GetUserCountryId());
            // The name comes from the entry in the data's country list whose countryId matches the
            // user's. The flag is fetched from the content provider with the same id.
            _userInfoView.CountryNameHolder.text = _uiController.GetData.CountrysList.Find(v => v.countryId == GetUserCountryId()).name;
            _userInfoView.NameHolder.text = GetUserName();
        }

        /// <summary>
        /// A name that parses as an int gets a prefix, so "1234" becomes "player1234" and "-5"
        /// becomes "player-5". Any other name, such as "Striker", is returned unchanged.
        /// </summary>
        private string GetUserName()
        {
            int number = 0;
            bool isNumber = int.TryParse(_uiController.GetData.PlayerInformation.Name, out number);

            if (isNumber)
            {
                return string.Format("player{0}",_uiController.GetData.PlayerInformation.Name);
            }

            return _uiController.GetData.PlayerInformation.Name;
        }
        
        private int GetUserCountryId()
        {
            return _uiController.GetData.PlayerInformation.CountryId;
        }

        private void SetSeson()
        {
            List<AllSeasonsInfo> allSeasons = _uiController.GetData.AllSeasonsInfo;
            int days = _uiController.GetData.SeasonEndTime.Days;
            int hours = _uiController.GetData.SeasonEndTime.Hours;

            // The season entry is picked by the number of season finalist entries. For example, 2
            // finalists select allSeasons[2], the third season, whose name is shown in upper case.
            _seasonInfoView.NameHolder.text = allSeasons[_uiController.GetData.SeasonPlayersFinalists.Count].Name.ToUpper();
            _seasonInfoView.DaysLeftHolder.text = string.Format("{0} DAYS LEFT", days);

            // For example, 3 days gives "3 DAYS LEFT" and 1 day gives "1 DAY LEFT". Zero or
            // negative days fall through to the hours count, as in "5 HOURS LEFT".
            if (days == 1)
            {
                _seasonInfoView.DaysLeftHolder.text = string.Format("{0} DAY LEFT", days);
            }
            else if (days < 1)
            {
                _seasonInfoView.DaysLeftHolder.text = string.Format("{0} HOURS LEFT", hours);
            }
        }
    }
}
