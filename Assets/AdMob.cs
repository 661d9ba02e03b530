/*
 * Shows AdMob interstitials on game over and rewarded videos on request, and keeps a saved on/off
 * flag for ads. Awake keeps the object across scenes, seeds the flag and combines it with the
 * no-ads receipt into IsActive. Start loads both ad kinds and, when autoGameOver is set, hooks
 * ShowAd and ShowRewardBasedVideo to GameManager events. Each ad is reloaded after it closes, and
 * closing a rewarded video restarts the match.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMob: MonoBehaviour
{
    #region Fields

    public static bool IsActive;
    /// <summary>
    /// An interstitial may show on every Nth qualifying game over; 0 or less stops ShowAd from
    /// showing any.
    /// </summary>
    public int gameOversToShow = 1;
    [SerializeField]
    private int _matchesToShowAd = 5;
    public bool showOnAwake;
    public bool autoGameOver;
    public ShopItem noAds;

    /// <summary>
    /// Counts only game overs that pass the match, flag and receipt checks, and is never reset.
    /// </summary>
    private int gameOverCounter;

    private InterstitialAd _interstitial;
    private RewardBasedVideoAd _rewardBasedVideoAd;

    /// <summary>
    /// Saved value 0 means ads are enabled; any other value turns them off.
    /// </summary>
    private static string _adsKey = "ADS_KEY";

    private readonly string inter_id = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    private readonly string reward_id = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

    #endregion

    void Awake()
    {
        // Kept across scene loads, so the game over and rewarded video handlers live on; OnDestroy
        // removes what Start subscribed.
        DontDestroyOnLoad(gameObject);
        // Must run before SetDefaultActivityState and GetAdsActivityState, which read and write
        // through ZPlayerPrefs.
        ZPlayerPrefs.Initialize("PREFS_PASSWORD_PLACEHOLDER", SystemInfo.deviceUniqueIdentifier);

        SetDefaultActivityState();

        IsActive = noAds.HasReceipt == false && GetAdsActivityState();
    }

    /// <summary>
    /// Captures the music state at call time, so sound comes back on close only if background music
    /// was on when ShowAd ran. The handlers go on the current interstitial object, which
    /// RequestInterstitial replaces after each close.
    /// </summary>
    void DeprecateSoundWhenShowingAd()
    {
        //Отключение звука во время рекламной паузы
        bool currentSoundState = AudioManager.share.IsBGMusicOn;

        _interstitial.OnAdOpening += (object sender, EventArgs e) =>
        {
            UISoundHandler.ChangeSoundState(false);
            Debug.Log("Sound is On: Muting...");

        };
        _interstitial.OnAdClosed += (object sender, EventArgs e) =>
        {
            if (!currentSoundState)
                return;

            UISoundHandler.ChangeSoundState(true);
            Debug.Log("Enabling sound...");
        };
    }

    void Start()
    {
        RequestInterstitial();
        RequestRewardBasedVideo();

        
        // Only the first interstitial object gets this handler; the ones built after each close do
        // not, so only the first loaded ad is shown automatically.
        if (showOnAwake) 
            _interstitial.OnAdLoaded += (object sender, EventArgs e) =>
            {
                if (noAds.HasReceipt == false)
                    _interstitial.Show();
            };

        if (autoGameOver)
        {
            //Subscribe to the events of AdMob Activity
            GameManager.OnShowAd += ShowAd;
            GameManager.Instance.OnShowAdMobRewarded += ShowRewardBasedVideo;//Для реализации возможности воспроизвести рекламу и получить за это премию
        }
    }

    void OnDestroy()
    {
        RewardBasedVideoAd.Instance.OnAdClosed -= OnSuccess;

        if (autoGameOver)
        {
            GameManager.OnShowAd -= ShowAd;
            GameManager.Instance.OnShowAdMobRewarded -= ShowRewardBasedVideo;
        }
    }

    private bool EnoughMatches()
    {
        return MatchesCounter.MatchesCount >= _matchesToShowAd;
    }

    public void ShowAd()
	{
        DeprecateSoundWhenShowingAd();

		bool activityStatus = GetAdsActivityState();

		// при покупке удаления рекламы, deactivate
		bool showAd = (activityStatus && noAds.HasReceipt == false);

        if (EnoughMatches() && showAd && gameOversToShow > 0)
        {
            // Example with gameOversToShow 3: qualifying game overs raise the counter to 1, 2 and
            // 3, and the ad shows only at 3, then at 6. If no ad is loaded at that moment, the
            // turn is skipped, not deferred.
            if (++gameOverCounter % gameOversToShow == 0 && 
                _interstitial.IsLoaded())
            {
                _interstitial.Show();
                Debug.Log("Showing ad...");
            }
        }
	}

    /// <summary>
    /// Each close destroys the shown ad and builds and loads a new one, so the next game over can
    /// find a loaded ad.
    /// </summary>
    private void RequestInterstitial()
    {
        _interstitial = new InterstitialAd(inter_id);

        _interstitial.OnAdClosed += (object sender, EventArgs e) =>
        {
            _interstitial.Destroy();
            RequestInterstitial();
        };

        AdRequest request = new AdRequest.Builder().Build();
        _interstitial.LoadAd(request);
    }

    private void RequestRewardBasedVideo()
    {
        _rewardBasedVideoAd = RewardBasedVideoAd.Instance;
        // Runs on every close of the rewarded video, so the match restarts whether or not the
        // reward was earned, and the next video is loaded.
        _rewardBasedVideoAd.OnAdClosed += OnSuccess;
        AdRequest request = new AdRequest.Builder().Build();
        _rewardBasedVideoAd.LoadAd(request, reward_id);
    }

    /// <summary>
    /// Loads the next video before restarting the match with the MatchRestart reason.
    /// </summary>
    private void OnSuccess(object sender, EventArgs e)
    {
        _rewardBasedVideoAd.LoadAd(new AdRequest.Builder().Build(), reward_id);
        GameManager.Instance.RestartMatch(WatchAdReason.MatchRestart);
    }

    public void ShowRewardBasedVideo()
    {
        if (_rewardBasedVideoAd.IsLoaded())
        {
            _rewardBasedVideoAd.Show();
        }
                    
    }

    private static bool GetAdsActivityState()
	{
		return ZPlayerPrefs.GetInt(_adsKey) == 0;
	}

	public static void SetAdsActivityState(int stateIndex)
	{
		ZPlayerPrefs.SetInt(_adsKey, stateIndex);
		ZPlayerPrefs.Save();
	}

	/// <summary>
	/// Writes 0 only when the key is missing, so a first launch starts with ads on and a stored
	/// choice is kept.
	/// </summary>
	private static void SetDefaultActivityState()
	{
		if (ZPlayerPrefs.HasKey(_adsKey))
			return;
		
		ZPlayerPrefs.SetInt(_adsKey, 0);
		ZPlayerPrefs.Save();
	}
}
