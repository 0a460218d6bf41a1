/*
 * These tests play whole runs with Play.Run, or partial runs with taps. They check the tank's
 * physics, pooled objects, the streaming map, tank unlocks and what a run saves. Several tests set
 * the tank's rigidbody or position directly to force a case, such as a capped speed, a fast flight
 * or falling off the left edge, without playing it out. Play.Spawned lists only pooled clones that
 * are out, so an empty list means the object went back to the pool. Tests that keep the data
 * directory restart with Play.Start(strDir) to check what was written to disk.
 */
using System.Linq;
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
        // Coins are the camera's x times one plus the earn-money bonus, truncated by the cast. For
        // example, camera x 120.9 with a bonus of 0.075 gives (long)129.9675, which is 129.
        Assert.Equal((long)(fCameraX * (1 + PlayDatas.F_AddMoney)), lCoins);
        long lMeters = PlayDatas.L_lMeters;
        Assert.Equal(lMeters.ToString(), PlayUI._instance.lblMeters.text);

        // Collect reports the run's meters to the leaderboard and writes them into
        // gde_data.saved.json as the best score, since this first run beats the fresh best of "0".
        Assert.Contains("Leaderboard Rank_Meter: reported " + lMeters, Play.Log(() => Assert.Equal("clicked btnCollect", Host.Click("btnCollect"))));
        Assert.Contains("\"strBestScore\": \"" + lMeters + "\"", System.IO.File.ReadAllText(System.IO.Path.Combine(strDir, "gde_data.saved.json")));
        // Three seconds after collecting, the menu is back, the tank is at x -10 and the camera at
        // 0, ready for another run.
        Host.Wait(3);
        Assert.True(MainUI._instance.gameObject.activeSelf);
        Assert.False(PlayUI._instance.gameObject.activeSelf);
        Assert.Equal(lCoins.ToString(), MainUI._instance.lblCoins.text);
        Assert.Equal(lMeters.ToString(), MainUI._instance.lblBestScore.text);
        Assert.Equal(-10, RoleController._instance.transform.position.x, 3);
        Assert.Equal(0, Camera.main.transform.position.x, 3);

        // Restarting on the same directory shows that the coins and the best came from the file,
        // not from memory.
        Play.Start(strDir);
        Assert.Equal(lCoins.ToString(), DataManager._instance.userDatas.strCoins);
        Assert.Equal(lMeters.ToString(), DataManager._instance.userDatas.strBestScore);
        Assert.Equal(lMeters.ToString(), MainUI._instance.lblBestScore.text);
    }

    [Fact]
    public void ATapThrowsTheTankForwardAndItsBulletBurstsOnTheRoadAndGoesBackToThePool()
    {
        Play.Start();
        Rigidbody2D body = RoleController._instance.rigbody;
        // One tap fires a shot, leaves 4 on the shot label, hides the menu, shows the play UI and
        // throws the tank up and forward.
        Assert.Contains("Sound: Shoot", Play.Log(Host.Tap));
        Assert.False(MainUI._instance.gameObject.activeSelf);
        Assert.True(PlayUI._instance.gameObject.activeSelf);
        Assert.Equal("4", PlayUI._instance.lblBullet.text);
        Assert.True(body.velocity.x > 0 && body.velocity.y > 0);
        Assert.Single(Play.Spawned(PoolNames.strBullet[0]));
        Assert.Single(Play.Spawned(PoolNames.strEFXShoot[0]));

        // Within two seconds the bullet bursts on the road. The bullet, both effects and every
        // shoot and boom sound clone must then be back in the pool.
        Assert.Contains("Sound: Boom", Play.Log(() => Host.Wait(2)));
        Assert.Empty(Play.Spawned(PoolNames.strBullet[0]));
        foreach (string strName in new string[] { PoolNames.strEFXShoot[0], PoolNames.strEFXBoom[0], PoolNames.Audio_Shoot, PoolNames.Audio_Boom1, PoolNames.Audio_Boom2, PoolNames.Audio_Boom3 })
        {
            Assert.Empty(Play.Spawned(strName));
        }
    }

    [Fact]
    public void AsTheCameraFollowsTheMapStreamsInAheadIsRecycledBehindAndChangesColour()
    {
        string strDir = Play.Start();
        // A best of 100 is saved before a restart, so the best marker spawns at start reading
        // "Best.100m".
        DataManager._instance.userDatas.strBestScore = "100";
        DataManager._instance.SaveData();
        Play.Start(strDir);
        Assert.Equal("Best.100m", Play.Spawned(PoolNames.BestMeter).Single().GetComponent<ShowMeters>().text.text);
        Color colSky = SkyColor._instance.sprMain.color;

        Host.Tap();
        RoleController tank = RoleController._instance;
        // With gravity off, the tank moves at a fixed 60 units per second at height 5. Eight
        // seconds of this carry the camera past 400 (60 × 8 = 480) and past the best marker, which
        // plays BestRecord.
        tank.rigbody.gravityScale = 0;
        tank.rigbody.velocity = new Vector2(60, 0);
        tank.transform.position = new Vector3(tank.transform.position.x, 5, 0);
        Assert.Contains("Sound: BestRecord", Play.Log(() => Host.Wait(8)));

        float fCameraX = CameraFllowX._instance.transform.position.x;
        Assert.True(fCameraX > 400);
        Assert.True(Camera.main.fieldOfView > 60);
        Assert.NotEqual(colSky, SkyColor._instance.sprMain.color);
        Assert.Equal(PlayDatas.L_lMeters.ToString(), PlayUI._instance.lblMeters.text);
        ShowMeters meter = Play.Spawned(PoolNames.ShowMeter).Single().GetComponent<ShowMeters>();
        // The only meter marker out is the one at 500, and its line's far end sits at (500, 500,
        // 0).
        Assert.Equal("500m", meter.text.text);
        Assert.Equal(new Vector3(500, 500, 0).ToString(), meter.line.GetPosition(1).ToString());

        // No map piece may lie more than 200 behind the camera, and at least one base piece must
        // lie over 100 ahead. The two background layers get a wider margin of 700.
        foreach (string strName in PoolNames.Maps.Append(PoolNames.strBaseMap))
        {
            Assert.All(Play.Spawned(strName), t => Assert.True(t.position.x > fCameraX - 200));
        }
        Assert.Contains(Play.Spawned(PoolNames.strBaseMap), t => t.position.x > fCameraX + 100);
        Assert.All(Play.Spawned(PoolNames.strBGL2), t => Assert.True(t.position.x > fCameraX - 700));
        Assert.All(Play.Spawned(PoolNames.strBGL3), t => Assert.True(t.position.x > fCameraX - 700));
    }

    [Fact]
    public void AShotPushesTheTankTowardItsShotPointBoostsTheFirstCapsTheSpeedAndTheLastStopsIt()
    {
        Play.Start();
        RoleController tank = RoleController._instance;
        Host.Tap();
        // The first shot sets the velocity to the tank-to-shot-point vector times fShotPower times
        // 1.5, and raises the gravity scale to 7.
        Vector3 vecPush = (tank.transShotPos.position - tank.transform.position) * tank.fShotPower * 1.5f;
        Assert.Equal(vecPush.x, tank.rigbody.velocity.x, 3);
        Assert.Equal(vecPush.y, tank.rigbody.velocity.y, 3);
        Assert.Equal(7, tank.rigbody.gravityScale);

        // Later shots clamp the velocity to twice fMaxPower in x and fMaxPower in y, in either
        // direction, as the +500 and -500 cases show.
        tank.rigbody.velocity = new Vector2(500, 500);
        Host.Tap();
        Assert.Equal(new Vector2(tank.fMaxPower * 2, tank.fMaxPower).ToString(), tank.rigbody.velocity.ToString());
        tank.rigbody.velocity = new Vector2(-500, -500);
        Host.Tap();
        Assert.Equal(new Vector2(-tank.fMaxPower * 2, -tank.fMaxPower).ToString(), tank.rigbody.velocity.ToString());
        Assert.InRange(tank.rigbody.angularVelocity, -tank.fMaxRotate, tank.fMaxRotate);
        Assert.Equal(0.2f, tank.rigbody.sharedMaterial.friction);

        // The fourth and fifth taps spend the last shots. Friction then goes from 0.2 to 1, and a
        // further tap fires nothing.
        Host.Tap();
        Host.Tap();
        Assert.Equal("0", PlayUI._instance.lblBullet.text);
        Assert.Equal(1, tank.rigbody.sharedMaterial.friction);
        Assert.DoesNotContain("Sound: Shoot", Play.Log(Host.Tap));
    }

    [Fact]
    public void FallingBehindTheLeftEdgeOfTheViewEndsTheRunAndNoBestMeansNoReport()
    {
        Play.Start();
        Host.Tap();
        // Moving the tank to x -100 puts it behind the view's left edge. A tenth of a second is
        // enough to end the run with 4 shots still unused.
        RoleController._instance.transform.position = new Vector3(-100, 0, 0);
        Host.Wait(0.1f);
        Assert.True(GameRunManager._instance.IsGameOverStopGame());
        Assert.True(GameOverUI._instance.objCollectParent.activeSelf);
        Assert.Equal("4", PlayUI._instance.lblBullet.text);
        Assert.False(PlayUI._instance.objBestScore.activeSelf);

        // Without a new best, collect reports nothing to the leaderboard and the saved best stays
        // "0".
        Assert.DoesNotContain("Leaderboard", Play.Log(() => Host.Click("btnCollect")));
        Assert.Equal("0", DataManager._instance.userDatas.strBestScore);
    }

    [Fact]
    public void PassingItsDistanceUnlocksTheNextTankWhichCanThenBeChosen()
    {
        string strDir = Play.Start();
        MainUI main = MainUI._instance;
        // A click on a locked tank's button does not land, and its lock icon is shown.
        Assert.Contains("did not land", Host.Click("btnT1"));
        Assert.True(main.objLockIco[1].activeSelf);

        // A full run passes the second tank's distance, which plays Unlock and fills the unlock
        // bar. The lock icon clears only after collecting and returning to the menu, and the next
        // tank's button still does not take clicks.
        Assert.Contains("Sound: Unlock", Play.Log(Play.Run));
        Assert.Equal("T2", PlayUI._instance.sprUnlockTankIcon.spriteName);
        Assert.Equal(1, PlayUI._instance.prgUnlock.value);
        Host.Click("btnCollect");
        Host.Wait(3);
        Assert.False(main.objLockIco[1].activeSelf);
        Assert.Contains("did not land", Host.Click("btnT2"));

        // btnT1 selects index 1. Its toggle, shop icon, info labels and model switch over, and its
        // shots use the strBullet[1] prefab.
        Assert.Equal("clicked btnT1", Host.Click("btnT1"));
        Assert.True(main.togChoose[1].value);
        Assert.False(main.togChoose[0].value);
        Assert.Equal("T2", main.sprShopBtnIcon.spriteName);
        Assert.Equal("6", main.lblBulletNum.text);
        Assert.Equal(new string[] { "+1", "+20%", "-3%", "+lv.1" }, new string[] { main.lblTankInfoBullet.text, main.lblTankInfoPower.text, main.lblTankInfoWeight.text, main.lblTankInfoMoney.text });
        Assert.True(RoleController._instance.objTanks[1].activeSelf);
        Assert.False(RoleController._instance.objTanks[0].activeSelf);
        Host.Tap();
        Assert.Single(Play.Spawned(PoolNames.strBullet[1]));
        Assert.Equal(0.015f, PlayDatas.F_AddMoney, 4);

        // The restart confirms that both the chosen tank and the unlock were saved.
        Play.Start(strDir);
        Assert.True(MainUI._instance.togChoose[1].value);
        Assert.True(DataManager._instance.userDatas.bLockTankState[1]);
    }
}
