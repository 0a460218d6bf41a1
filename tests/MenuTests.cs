/*
 * Each test starts a fresh game with Play.Start, drives it with Host clicks, taps and waits, and
 * reads the results from the singleton UI and data objects. Play.Log captures console output
 * around a single action, so a logged "Sound:" line means a sound played and its absence means
 * silence. The waits between an action and its assertions give fades and slides time to finish
 * before any value is read.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SoundToggleFadesTheMusicOutAndPlaysItAgain()
    {
        Play.Start();
        // The music source is read once from the audio manager's Music component, so the same
        // instance is checked through both toggles.
        AudioSource music = AudioManager._instance.GetComponent<Music>().audioSource;
        Assert.True(music.isPlaying);
        Assert.Equal(1, music.volume, 3);

        // The first click turns sound off. The icon changes, a later button click logs no sound,
        // and after 1.2 seconds the music has faded to zero and stopped.
        Host.Click("btnAudio");
        Assert.Equal("UI_Icon_SoundOff", MainUI._instance.sprAudioIcon.spriteName);
        Assert.DoesNotContain("Sound:", Play.Log(() => Host.Click("btnBulletUpgrade")));
        Host.Wait(1.2f);
        Assert.Equal(0, music.volume, 3);
        Assert.False(music.isPlaying);

        // Turning sound back on logs the toggle's own click sound. Within 0.6 seconds the music is
        // playing again at full volume, and the saved flag is true.
        Assert.Contains("Sound: UI_Click", Play.Log(() => Host.Click("btnAudio")));
        Host.Wait(0.6f);
        Assert.True(music.isPlaying);
        Assert.Equal(1, music.volume, 3);
        Assert.True(DataManager._instance.userDatas.bIsAudio);
    }

    [Fact]
    public void TheBackgroundBesideTheOpenShopClosesIt()
    {
        Play.Start();
        MainUI main = MainUI._instance;
        // The anchor is read before the shop opens, so both the slid position and the returned
        // position can be compared with it.
        Vector3 vecAnchor = main.btnT[6].transform.localPosition;

        Host.Click("btnShop");
        Host.Wait(0.6f);
        Assert.False(main.objTapStart.activeSelf);
        Assert.True(main.btnBGbtn.activeSelf);
        // Opening the shop moves the seventh tank button by seven steps of fMoveTankBtnX. Closing
        // the shop returns it to the anchor.
        Assert.Equal(vecAnchor.x + 7 * main.fMoveTankBtnX, main.btnT[6].transform.localPosition.x, 3);

        // Host.Click returns "clicked <name>" when the click reached that button, which shows the
        // background button caught it.
        Assert.Equal("clicked btnBGbtn", Host.Click("btnBGbtn"));
        Host.Wait(0.6f);
        Assert.True(main.objTapStart.activeSelf);
        Assert.False(main.btnBGbtn.activeSelf);
        Assert.Equal(vecAnchor.x, main.btnT[6].transform.localPosition.x, 3);
    }

    [Fact]
    public void UpgradesTakeTheCoinsAndRaiseLevelAndCostAndWithTooFewNothingChanges()
    {
        Play.Start();
        // With 250 coins, four upgrades at 50 each leave 50. That is below every new cost (77, 59,
        // 59, 90), so each click in the second round must fail.
        DataManager._instance.userDatas.strCoins = "250";
        MainUI main = MainUI._instance;
        string[] strButtons = { "btnBulletUpgrade", "btnPowerUpgrade", "btnWeightUpgrade", "btnEarnMoneyUpgrade" };
        foreach (string strButton in strButtons)
        {
            Assert.Contains("Sound: UI_Upgrade", Play.Log(() => Host.Click(strButton)));
        }
        Assert.Equal("50", main.lblCoins.text);
        Assert.Equal(new string[] { "Lv.1", "Lv.1", "Lv.1", "Lv.1" }, new string[] { main.lblBulletLv.text, main.lblPowerLv.text, main.lblWeightLv.text, main.lblEarnMoneyLv.text });
        string[] strCosts = { "77", "59", "59", "90" };
        Assert.Equal(strCosts, new string[] { main.lblBulletUpNeedCoin.text, main.lblPowerUpNeedCoin.text, main.lblWeightUpNeedCoin.text, main.lblEarnMoneyUpNeedCoin.text });
        Assert.Equal("6", main.lblBulletNum.text);
        Assert.Equal(0.075f, PlayDatas.F_AddMoney, 4);

        foreach (string strButton in strButtons)
        {
            Assert.DoesNotContain("Sound:", Play.Log(() => Host.Click(strButton)));
        }
        Assert.Equal("50", DataManager._instance.userDatas.strCoins);
        Assert.Equal(strCosts, new string[] { main.lblBulletUpNeedCoin.text, main.lblPowerUpNeedCoin.text, main.lblWeightUpNeedCoin.text, main.lblEarnMoneyUpNeedCoin.text });
        Assert.Equal(1, DataManager._instance.userDatas.nBulletLevel);

        // The tap starts a run with the upgraded values applied to the tank, and the shot label
        // drops from the menu's 6 to 5.
        Host.Tap();
        Assert.Equal(3.025f, RoleController._instance.fShotPower, 4);
        Assert.Equal(27.2f, RoleController._instance.fMaxPower, 4);
        Assert.Equal("5", PlayUI._instance.lblBullet.text);
    }

    [Fact]
    public void TheLeaderboardShowsTheReportedBestAndLogoutSignsOutAndInAgain()
    {
        // The directory is kept so the second start reads the same saved best.
        string strDir = Play.Start();
        DataManager._instance.userDatas.strBestScore = "900000";
        DataManager._instance.SaveData();
        // The saved best is reported while the game starts, before any click.
        Assert.Contains("Leaderboard Rank_Meter: reported 900000", Play.Log(() => Play.Start(strDir)));

        Assert.Contains("Leaderboard Rank_Meter: best 900000", Play.Log(() => Host.Click("btnRank")));
        // A single logout click both signs out and signs in again, and the leaderboard still shows
        // the same best afterwards.
        string strLog = Play.Log(() => Host.Click("btnLogout"));
        Assert.Contains("Game service: signed out", strLog);
        Assert.Contains("Game service: signed in", strLog);
        Assert.Contains("Leaderboard Rank_Meter: best 900000", Play.Log(() => Host.Click("btnRank")));
    }

    [Fact]
    public void ShareSendsTheLinkAndAScreenshot()
    {
        Play.Start();
        Assert.Contains("Share: https://play.google.com/store/apps/details?id=com.example.game", Play.Log(() => Host.Click("btnShare")));
        // The screenshot share is not sent during the click itself but during the next 0.05
        // seconds of frames, which is why the second log wraps a wait.
        Assert.DoesNotContain("Share:", Play.Log(() => Host.Click("btnShareScreenshot")));
        Assert.Contains("Share: screenshot (1280x720) Can you be better than me?", Play.Log(() => Host.Wait(0.05f)));
    }
}
