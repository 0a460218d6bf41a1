/*
 * These tests cover the ad manager's polling and the hourly coin popup. Ads become ready only with
 * time, so tests wait 30 seconds or loop one second at a time until GetVideoReady is true.
 * StartAfterHours saves a past collection time and an earn-money level, then restarts on the same
 * directory, so whether the popup shows is decided at start.
 */
using System;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    [Fact]
    public void AfterAnAdIsShownAndClosedTheNextPollLoadsAnother()
    {
        Play.Start();
        ADSManager ads = ADSManager._instance;
        Host.Wait(30);
        Assert.True(ads.GetVideoReady());
        Assert.True(ads.GetInterstitialReady());

        string strLog = Play.Log(() =>
        {
            ads.ShowRewardedVideo();
            ads.ShowInterstitial();
        });
        Assert.Contains("Ad: rewarded video shown", strLog);
        Assert.Contains("Ad: interstitial shown", strLog);
        Assert.False(ads.GetVideoReady());
        // A video that has been shown is no longer ready and its state is closed. The next 30
        // seconds of polling make both ads ready again.
        Assert.Equal(ADSManager.videoState.closed, ads.vidoState);

        Host.Wait(30);
        Assert.True(ads.GetVideoReady());
        Assert.True(ads.GetInterstitialReady());
    }

    /// <summary>
    /// A start with a video ready, the last hourly coins fHours ago.
    /// </summary>
    static void StartAfterHours(double fHours, int nEarnMoneyLevel)
    {
        string strDir = Play.Start();
        while (!ADSManager._instance.GetVideoReady())
        {
            Host.Wait(1);
        }
        // A negative fHours saves an empty string instead of a date.
        DataManager._instance.userDatas.strLastGetCoinDatatime = fHours < 0 ? string.Empty : DateTime.Now.AddHours(-fHours).ToString();
        DataManager._instance.userDatas.nEarnMoneyLevel = nEarnMoneyLevel;
        DataManager._instance.SaveData();
        Play.Start(strDir);
    }

    [Fact]
    public void AfterHoursAwayThePopupOffersCoinsForTheWholeHoursAndCollectAddsThem()
    {
        StartAfterHours(5.5, 2);
        HourGetCoinUI hour = HourGetCoinUI._instance;
        Assert.True(hour.gameObject.activeSelf);
        // Being away 5.5 hours counts 5 whole hours, which at level 2 offers 150, or 30 per hour.
        Assert.Equal("150", hour.lblEarnCoin.text);

        Assert.Contains("Sound: Coin", Play.Log(() => Host.Click("HourGetCoinUI/btnCollect")));
        Assert.False(hour.gameObject.activeSelf);
        Assert.Equal("150", DataManager._instance.userDatas.strCoins);
        Assert.Equal("150", MainUI._instance.lblCoins.text);
        Assert.Equal("+150", MainUI._instance.lblAddCoin.text);
        Assert.True(DateTime.Now - Convert.ToDateTime(DataManager._instance.userDatas.strLastGetCoinDatatime) < TimeSpan.FromMinutes(1));

        // Under one hour away, no popup shows. With an empty saved time, start shows no popup but
        // still stores a time.
        StartAfterHours(0.9, 2);
        Assert.False(HourGetCoinUI._instance.gameObject.activeSelf);
        StartAfterHours(-1, 0);
        Assert.False(HourGetCoinUI._instance.gameObject.activeSelf);
        Assert.NotEqual(string.Empty, DataManager._instance.userDatas.strLastGetCoinDatatime);
    }

    [Fact]
    public void CollectTwiceAfterARewardedVideoGivesDoubleForAtMostFortyEightHours()
    {
        StartAfterHours(100, 0);
        // One hundred hours are capped at 48, which at level 0 offers 480. Collecting twice after
        // the video adds double, 960.
        Assert.Equal("480", HourGetCoinUI._instance.lblEarnCoin.text);
        Assert.Contains("Ad: rewarded video shown", Play.Log(() => Host.Click("btnCollectx2")));
        Assert.Equal("960", DataManager._instance.userDatas.strCoins);
        Assert.False(HourGetCoinUI._instance.gameObject.activeSelf);
    }

    [Fact]
    public void CollectingAfterARunShowsAnAdByTheOdds()
    {
        Play.Start();
        while (!ADSManager._instance.GetVideoReady() || !ADSManager._instance.GetInterstitialReady())
        {
            Host.Wait(1);
        }
        int nShown = 0;
        // Each of the twelve runs is ended at once by moving the tank behind the view. An ad is
        // shown by chance, so the test only requires that some collects showed one and some did
        // not.
        for (int i = 0; i < 12; i++)
        {
            Host.Tap();
            RoleController._instance.transform.position = new Vector3(-100, 0, 0);
            Host.Wait(0.1f);
            if (Play.Log(() => Host.Click("btnCollect")).Contains("Ad: "))
            {
                nShown++;
            }
            Host.Wait(1.2f);
        }
        Assert.InRange(nShown, 1, 11);
    }
}
