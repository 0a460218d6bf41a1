/*
 * Keeps a single persistent ad controller on top of EasyMobile's AdManager. Once StartRequestADS
 * runs, two repeating timers check whether an interstitial and a rewarded video are loaded, and
 * request a load when they are not. Each ad kind has a small state value. The load methods set it
 * to loading, the ad completion events set it to closed, and the public Set methods let other code
 * move it to ok or failed. The show and ready methods ask AdManager directly instead of reading
 * these states.
 */
using UnityEngine;
using EasyMobile;

public class ADSManager : MonoBehaviour
{
    public static ADSManager _instance;

    public enum interstitialState
    {
        loading,
        ok,
        failed,
        closed
    }
    public enum videoState
    {
        loading,
        ok,
        failed,
        closed
    }

    [HideInInspector]
    public interstitialState interState;
    [HideInInspector]
    public videoState vidoState;
    [HideInInspector]
    public bool IsInterstisialsAdReady;
    [HideInInspector]
    public bool IsRewardedVideoAdReady;

    bool bStartRequestADS;
    private void Awake()
    {
        // Only the first instance registers itself, survives scene loads and subscribes to the
        // completion events; a later copy does nothing here.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            // Starting in failed lets the first poll request a load.
            interState = interstitialState.failed;
            vidoState = videoState.failed;
            AdManager.InterstitialAdCompleted += SetInstertitialClosed;
            AdManager.RewardedAdCompleted += SetRewardedVideoClosed;
        }
    }
    public void StartRequestADS()
    {
        // The flag makes repeat calls harmless, so each timer is scheduled once: interstitials
        // every 20 seconds and videos every 30, each first after half a second.
        if (!bStartRequestADS)
        {
            bStartRequestADS = true;
            InvokeRepeating("CheckInterstitial", 0.5f, 20f);
            InvokeRepeating("CheckVideo", 0.5f, 30f);
        }
    }
    private void ShowBanner()
    {
        AdManager.ShowBannerAd(BannerAdPosition.BottomRight);
    }

    private void HidBanner()
    {
        AdManager.HideBannerAd();
    }


    private void OnDestroy()
    {
        if (_instance == this)
        {
            // Only the registered instance destroys the banner, so a second copy leaves it alone.
            AdManager.DestroyBannerAd();
        }
    }

    private void CheckInterstitial()
    {
        if (AdManager.IsInterstitialAdReady())
        {
            return;
        }

        // A load is skipped while one is marked in progress or already marked ok; only the failed
        // or closed state reaches LoadInterstitial.
        if (interState == interstitialState.loading)
        {
            return;
        }
        if (interState == interstitialState.ok)
        {
            return;
        }
        LoadInterstitial();
    }
    private void CheckVideo()
    {
        if (AdManager.IsRewardedAdReady())
        {
            return;
        }
        // Same gating as the interstitial check: only the failed or closed state leads to a new
        // load.
        if (vidoState == videoState.loading)
        {
            return;
        }
        if (vidoState == videoState.ok)
        {
            return;
        }
        LoadRewardedVideo();
    }

    public bool GetInterstitialReady()
    {
        return AdManager.IsInterstitialAdReady();
    }

    public bool GetVideoReady()
    {
        return AdManager.IsRewardedAdReady();
    }
    public void ShowInterstitial()
    {
        if (AdManager.IsInterstitialAdReady())
        {
            AdManager.ShowInterstitialAd();
        }
    }
    public void ShowRewardedVideo()
    {
        if (AdManager.IsRewardedAdReady())
        {
            AdManager.ShowRewardedAd();
        }
    }
    void LoadInterstitial()
    {
        // The state is set before the request so the next poll does not request again while this
        // load runs.
        SetInstertitialLoadingState();
        AdManager.LoadInterstitialAd();
    }

    void LoadRewardedVideo()
    {
        SetRewardedVideoLoadingState();
        AdManager.LoadRewardedAd();
    }

    public void SetInstertitialLoadingState()
    {
        interState = interstitialState.loading;
    }
    public void SetInstertitialOk()
    {
        interState = interstitialState.ok;
    }
    public void SetInstertitialFailed()
    {
        interState = interstitialState.failed;
    }
    public void SetInstertitialClosed()
    {
        interState = interstitialState.closed;
    }

    public void SetRewardedVideoLoadingState()
    {
        vidoState = videoState.loading;
    }
    public void SetRewardedVideoOk()
    {
        vidoState = videoState.ok;
    }
    public void SetRewardedVideoFailed()
    {
        vidoState = videoState.failed;
    }
    public void SetRewardedVideoClosed()
    {
        vidoState = videoState.closed;
    }
}
