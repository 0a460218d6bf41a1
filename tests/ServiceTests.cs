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
        Assert.Equal(ADSManager.videoState.closed, ads.vidoState);

        Host.Wait(30);
        Assert.True(ads.GetVideoReady());
        Assert.True(ads.GetInterstitialReady());
    }
}
