/*
 * Initializes Unity Ads on Start and shows a rewarded video on request, sending the outcome either
 * to the static OnSuccess event with the caller's reason or to OnFail.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour 
{
	private const string 			RewardedId = "rewardedVideo";

	public static event System.Action<WatchAdReason> OnSuccess;
	public static event System.Action                OnFail;

    private void						Start 				()
    {
        Advertisement.Initialize(Advertisement.gameId, false);
    }
        
	public static void					WatchAd 			(WatchAdReason reason)
	{
		// With no OnSuccess subscriber, the call returns before showing anything, and OnFail is
		// not raised.
		if (OnSuccess == null)
		{
			Debug.Log ("OnSuccess has no listners!");
			return;
		}

        ShowRewarded(reason, OnSuccess, OnFail);
    }

    private static void 				ShowRewarded 		(WatchAdReason reason, System.Action<WatchAdReason> onSuccess, System.Action onFail = null)
    {
        if(Advertisement.isInitialized && Advertisement.IsReady(RewardedId))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = result => 
            {
                // Only a Finished result counts as success; skipped and failed results both go to
                // onFail.
                if(result == ShowResult.Finished)
                {
                    if (onSuccess != null)
                    {
                        Debug.Log("Ad succeeded");
                        onSuccess(reason);
                    }
                }
                else
                {
                    if (onFail != null)
                    {
                        Debug.Log("Ad Fails");
                        onFail();
                    }
                }
            };

            Advertisement.Show(RewardedId, options);
        }
        else
        {
            // Failure is also raised when the SDK is not initialized or the placement has no ad
            // ready.
            if (onFail != null)
            {
                Debug.Log("Ad Fails");
                onFail();
            }
        }
    }
}
