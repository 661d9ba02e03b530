/*
 * Stand-in for Google Mobile Ads' InterstitialAd: a requested ad loads on the next frame
 * (OnAdLoaded), and a shown ad opens (OnAdOpening) and closes at once (OnAdClosed) and has to be
 * loaded again.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string _adUnitId;
        private bool _isLoaded;

        public InterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            MobileAdsRunner.NextFrame(() =>
            {
                _isLoaded = true;
                if (OnAdLoaded != null)
                {
                    OnAdLoaded(this, EventArgs.Empty);
                }
            });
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
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            Debug.Log("AdMob: interstitial " + _adUnitId + " shown and closed");
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            _isLoaded = false;
        }
    }
}
