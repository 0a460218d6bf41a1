// Stand-in for Easy Mobile (EasyMobile): the ad, game-service and native share services. Nothing is shown here: what
// would appear on screen is logged. An ad loads when asked, is ready until it is shown, and raises its completed event
// when the shown ad closes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EasyMobile
{
    public enum BannerAdPosition
    {
        BottomRight
    }

    public static class AdManager
    {
        static bool bInterstitialReady, bRewardedReady;

        public static event Action InterstitialAdCompleted;
        public static event Action RewardedAdCompleted;

        public static void ShowBannerAd(BannerAdPosition position) { Debug.Log("Ad: banner shown at " + position); }
        public static void HideBannerAd() { Debug.Log("Ad: banner hidden"); }
        public static void DestroyBannerAd() { Debug.Log("Ad: banner destroyed"); }

        public static void LoadInterstitialAd()
        {
            bInterstitialReady = true;
            Debug.Log("Ad: interstitial loaded");
        }

        public static void LoadRewardedAd()
        {
            bRewardedReady = true;
            Debug.Log("Ad: rewarded video loaded");
        }

        public static bool IsInterstitialAdReady() { return bInterstitialReady; }
        public static bool IsRewardedAdReady() { return bRewardedReady; }

        public static void ShowInterstitialAd()
        {
            if (bInterstitialReady)
            {
                bInterstitialReady = false;
                Debug.Log("Ad: interstitial shown");
                InterstitialAdCompleted?.Invoke();
            }
        }

        public static void ShowRewardedAd()
        {
            if (bRewardedReady)
            {
                bRewardedReady = false;
                Debug.Log("Ad: rewarded video shown");
                RewardedAdCompleted?.Invoke();
            }
        }
    }

    /// <summary>
    /// Signed in from the start, as the service's own start would do; keeps the best score reported to each
    /// leaderboard while the game runs.
    /// </summary>
    public static class GameServiceManager
    {
        static bool bInitialized = true;
        static readonly Dictionary<string, long> dicBest = new Dictionary<string, long>();

        public static bool IsInitialized() { return bInitialized; }

        public static void Init()
        {
            bInitialized = true;
            Debug.Log("Game service: signed in");
        }

        public static void SignOut()
        {
            bInitialized = false;
            Debug.Log("Game service: signed out");
        }

        public static void ReportScore(long score, string leaderboardName, Action<bool> callback)
        {
            if (bInitialized && (!dicBest.TryGetValue(leaderboardName, out long best) || score > best))
            {
                dicBest[leaderboardName] = score;
            }
            Debug.Log("Leaderboard " + leaderboardName + ": " + (bInitialized ? "reported " + score : "not signed in"));
            callback(bInitialized);
        }

        public static void ShowLeaderboardUI()
        {
            if (!bInitialized)
            {
                Debug.Log("Leaderboard: not signed in");
                return;
            }
            foreach (KeyValuePair<string, long> pair in dicBest)
            {
                Debug.Log("Leaderboard " + pair.Key + ": best " + pair.Value);
            }
        }
    }

    public static class MobileNativeShare
    {
        public static void ShareURL(string url, string subject) { Debug.Log("Share: " + url); }

        public static Texture2D CaptureScreenshot() { return new Texture2D(Screen.width, Screen.height); }

        public static void ShareTexture2D(Texture2D texture, string filename, string message, string subject)
        {
            Debug.Log("Share: " + filename + " (" + texture.width + "x" + texture.height + ") " + message);
        }
    }
}
