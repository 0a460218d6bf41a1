using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SoundToggleFadesTheMusicOutAndPlaysItAgain()
    {
        Play.Start();
        AudioSource music = AudioManager._instance.GetComponent<Music>().audioSource;
        Assert.True(music.isPlaying);
        Assert.Equal(1, music.volume, 3);

        Host.Click("btnAudio");
        Assert.Equal("UI_Icon_SoundOff", MainUI._instance.sprAudioIcon.spriteName);
        Assert.DoesNotContain("Sound:", Play.Log(() => Host.Click("btnBulletUpgrade")));
        Host.Wait(1.2f);
        Assert.Equal(0, music.volume, 3);
        Assert.False(music.isPlaying);

        Host.Click("btnAudio");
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
        Vector3 vecAnchor = main.btnT[6].transform.localPosition;

        Host.Click("btnShop");
        Host.Wait(0.6f);
        Assert.False(main.objTapStart.activeSelf);
        Assert.True(main.btnBGbtn.activeSelf);
        Assert.Equal(vecAnchor.x + 7 * main.fMoveTankBtnX, main.btnT[6].transform.localPosition.x, 3);

        Assert.Equal("clicked btnBGbtn", Host.Click("btnBGbtn"));
        Host.Wait(0.6f);
        Assert.True(main.objTapStart.activeSelf);
        Assert.False(main.btnBGbtn.activeSelf);
        Assert.Equal(vecAnchor.x, main.btnT[6].transform.localPosition.x, 3);
    }
}
