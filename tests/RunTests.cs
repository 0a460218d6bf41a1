using UnityEngine;
using Xunit;

public class RunTests
{
    [Fact]
    public void ARunOfTapsEndsOnTheCollectScreenAndCollectSavesCoinsAndBest()
    {
        string strDir = Play.Start();
        Assert.True(MainUI._instance.gameObject.activeSelf);
        Assert.Equal("0", MainUI._instance.lblCoins.text);

        Play.Run();
        Assert.True(GameOverUI._instance.objCollectParent.activeSelf);
        float fCameraX = Camera.main.transform.position.x;
        Assert.True(fCameraX > 10);
        long lCoins = long.Parse(GameOverUI._instance.lblCoin.text);
        Assert.Equal((long)(fCameraX * (1 + PlayDatas.F_AddMoney)), lCoins);
        long lMeters = PlayDatas.L_lMeters;

        Assert.Contains("Leaderboard Rank_Meter: reported " + lMeters, Play.Log(() => Assert.Equal("clicked btnCollect", Host.Click("btnCollect"))));
        Host.Wait(3);
        Assert.True(MainUI._instance.gameObject.activeSelf);
        Assert.False(PlayUI._instance.gameObject.activeSelf);
        Assert.Equal(lCoins.ToString(), MainUI._instance.lblCoins.text);
        Assert.Equal(lMeters.ToString(), MainUI._instance.lblBestScore.text);

        Play.Start(strDir);
        Assert.Equal(lCoins.ToString(), DataManager._instance.userDatas.strCoins);
        Assert.Equal(lMeters.ToString(), DataManager._instance.userDatas.strBestScore);
        Assert.Equal(lMeters.ToString(), MainUI._instance.lblBestScore.text);
    }
}
