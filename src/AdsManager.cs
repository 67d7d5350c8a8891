/*
 * Shows the rewardedVideo placement through Unity Ads and logs how the viewing ended;
 * ShowRewardedAd passes HandleShowResult as the callback, so the result arrives there after the ad
 * closes.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = GetComponent<AdsManager>();
        }
    }

    public void ShowRewardedAd()
    {
        Debug.Log("Showing Rewarded Ad");
        // If the placement is not ready, nothing is shown and no callback fires, so the caller
        // gets no result at all.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // Each outcome only writes a log line.
        switch (result)
        {
            case ShowResult.Failed:
                Debug.Log("The video failed, it must not have been ready");
                break;
            case ShowResult.Skipped:
                Debug.Log("You skipped the ad! No prizes for you!");
                break;
            case ShowResult.Finished:
                Debug.Log("You finished the ad!, here's your prize!");
                break;
        }
    }
}
