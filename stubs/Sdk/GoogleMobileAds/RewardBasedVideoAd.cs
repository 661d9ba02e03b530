/*
 * Stand-in for Google Mobile Ads' RewardBasedVideoAd: one shared video that loads on the next frame
 * after LoadAd, and when shown plays and closes at once (OnAdClosed); it then has to be loaded again.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd _instance = new RewardBasedVideoAd();

        private bool _isLoaded;
        private string _adUnitId;

        private RewardBasedVideoAd()
        {
        }

        public event EventHandler<EventArgs> OnAdClosed;

        public static RewardBasedVideoAd Instance
        {
            get { return _instance; }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            _adUnitId = adUnitId;
            MobileAdsRunner.NextFrame(() => _isLoaded = true);
        }

        public bool IsLoaded()
        {
            return _isLoaded;
        }

        public void Show()
        {
            if (!_isLoaded)
            {
                return;
            }

            _isLoaded = false;
            Debug.Log("AdMob: rewarded video " + _adUnitId + " shown and closed");
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }
}
