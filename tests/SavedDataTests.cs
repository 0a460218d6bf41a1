/*
 * These tests check that DataManager keeps saved user data across InitAllData, and that the reset
 * button brings back the new-player values. AssertNewPlayer holds those values: no coins or best,
 * sound on, only the first tank open, and every upgrade at level 0 costing 50.
 */
using GameDataEditor;
using Xunit;

public class SavedDataTests
{
    static void AssertNewPlayer(GDEUserDatasData user)
    {
        Assert.Equal("0", user.strCoins);
        Assert.Equal("0", user.strBestScore);
        Assert.True(user.bIsAudio);
        Assert.Equal(0, user.nChooseTankIndex);
        Assert.Equal(new bool[] { true, false, false, false, false, false, false }, user.bLockTankState);
        Assert.Equal(new int[] { 0, 0, 0, 0 }, new int[] { user.nBulletLevel, user.nPowerLevel, user.nWeightLevel, user.nEarnMoneyLevel });
        Assert.Equal(new string[] { "50", "50", "50", "50" }, new string[] { user.strBulletUpNeedCoin, user.strPowerUpNeedCoin, user.strWeightUpNeedCoin, user.strEarnMoneyUpNeedCoin });
    }

    [Fact]
    public void SavedValuesLastAcrossInitAndResetBringsBackTheDataFile()
    {
        Play.Start();
        DataManager data = DataManager._instance;
        data.InitAllData();
        AssertNewPlayer(data.userDatas);

        data.userDatas.strCoins = "120";
        // The changed array element is written back with Set_bLockTankState before SaveData, and
        // InitAllData then reads both changes back.
        data.userDatas.bLockTankState[3] = true;
        data.userDatas.Set_bLockTankState();
        data.SaveData();
        data.InitAllData();
        Assert.Equal("120", data.userDatas.strCoins);
        Assert.True(data.userDatas.bLockTankState[3]);

        // After the reset, the values in memory and a further InitAllData both give a new player,
        // so the saved file was reset as well.
        Assert.Contains("ResetAllData", Play.Log(() => Host.Click("btnResetAllData")));
        AssertNewPlayer(data.userDatas);
        data.InitAllData();
        AssertNewPlayer(data.userDatas);
    }
}
