using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows Unity Ads: an interstitial video on each level and a rewarded video for free coins and
/// gems. UNITY_ADS_TYLE names the placement.
/// </summary>
public class TheAdsManager : MonoBehaviour
{
    public static TheAdsManager Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public void ShowInterstitial()
    {
        ShowAds(UNITY_ADS_TYLE.Video, null);
    }

    /// <summary>
    /// _onWatched runs only when the ad was watched to its end.
    /// </summary>
    public void ShowRewardedVideo(Action _onWatched)
    {
        ShowAds(UNITY_ADS_TYLE.RewardedVideo, _onWatched);
    }

    private void ShowAds(UNITY_ADS_TYLE _eAdsTyle, Action _onWatched)
    {
        Advertisement.Show(_eAdsTyle.ToString(), new ShowOptions
        {
            resultCallback = _result =>
            {
                if (_result == ShowResult.Finished && _onWatched != null)
                {
                    _onWatched();
                }
            }
        });
    }
}
