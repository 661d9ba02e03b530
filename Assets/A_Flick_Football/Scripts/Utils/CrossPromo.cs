/*
 * Shows a cross-promotion banner once per saved-preferences state, hiding a set of other objects
 * while it is up, and hides a promo icon after repeated clicks. Start reads and writes PlayerPrefs
 * keys to make these choices. The click and close handlers log a Firebase Analytics event, open
 * _url and show the hidden objects again.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.A_Flick_Football.Scripts.Utils
{
    public class CrossPromo : MonoBehaviour
    {
        [SerializeField]
        private GameObject _bannerGameObject;
        [SerializeField]
        private GameObject _iconGameObject;
        [SerializeField]
        private string _url;
        [SerializeField]
        private GameObject[] _hiddenGameObjects;
        private const string CrossPromoBannerFalseKey = "crosspromo_banner_0";
        private const string CrossPromoBannerTrueKey = "crosspromo_banner_1";
        private const string CrossPromoIconKey = "crosspromo_icon_1";
        private void Start()
        {
            PlayerPrefs.DeleteKey(CrossPromoBannerFalseKey);

            // The banner appears only while this key is absent; setting it right after means later
            // starts skip the banner.
            if (!PlayerPrefs.HasKey(CrossPromoBannerTrueKey))
            {
                ShowBanner();
                PlayerPrefs.SetInt(CrossPromoBannerTrueKey, 1);
            }

            if (PlayerPrefs.HasKey(CrossPromoIconKey))
            {
                // The counter is written as 0 on the first icon click and raised by 1 on each
                // later one, so after seven clicks it holds 6 and the icon is hidden from the next
                // start.
                if (PlayerPrefs.GetInt(CrossPromoIconKey) > 5)
                {
                    _iconGameObject.SetActive(false);
                }
            }

            PlayerPrefs.Save();
        }
        /// <summary>
        /// Passing false hides every listed object while the banner is up; true shows them again.
        /// </summary>
        private void SetHiddenState(bool state)
        {
            for (int i = 0; i < _hiddenGameObjects.Length; i++)
            {
                _hiddenGameObjects[i].SetActive(state);
            }
        }
        private void ShowBanner()
        {
            _bannerGameObject.SetActive(true);
            SetHiddenState(false);
        }
        private void HideBanner()
        {
            _bannerGameObject.SetActive(false);
            SetHiddenState(true);
        }
        public void OpenMarket()
        {
            Application.OpenURL(_url);
        }
        public void LogEvent(string name)
        {
            FirebaseAnalytics.LogEvent(name);
        }
        public void OnIconClick()
        {
            LogEvent("crosspromo_icon_click");
            OpenMarket();
            if (PlayerPrefs.HasKey(CrossPromoIconKey))
            {
                PlayerPrefs.SetInt(CrossPromoIconKey, PlayerPrefs.GetInt(CrossPromoIconKey) + 1);
            }
            else
            {
                PlayerPrefs.SetInt(CrossPromoIconKey, 0);
            }

        }
        public void OnBannerClick()
        {
            LogEvent("crosspromo_banner_click");

            OpenMarket();

            HideBanner();
        }
        public void OnBannerClose()
        {
            LogEvent("crosspromo_banner_close");
            HideBanner();
            SetHiddenState(true);
        }
    }
}
