/*
 * Offers coins earned while away. CheckGetCoinHour works out the reward from the hours since the
 * last collection and shows this panel. The two buttons credit that amount, once or doubled
 * alongside a rewarded video, stamp the collection time and save. The amount is kept only as the
 * label's text, so both handlers parse it back from lblEarnCoin.
 */
using UnityEngine;
using System;

public class HourGetCoinUI : MonoBehaviour {

    //static instance
    public static HourGetCoinUI _instance;

    //public values
    public UILabel lblEarnCoin;
    public GameObject btnCollect;
    public GameObject btnCollectx2;

   
    //awake
    void Awake()
    {
        _instance = this;
        UIEventListener.Get(btnCollect).onClick = OnCollect;
        UIEventListener.Get(btnCollectx2).onClick = OnCollectx2;
        // The panel starts hidden; CheckGetCoinHour is what shows it.
        gameObject.SetActive(false);
    }

    //click btn
    void OnCollect(GameObject obj)
    {
        AudioManager._instance.Spawn2DAudio(PoolNames.Audio_UI_Click);
        AudioManager._instance.Spawn2DAudio(PoolNames.Audio_Coin);

        // The timestamp is written with DateTime.ToString and read back with Convert.ToDateTime,
        // both in the current culture.
        DataManager._instance.userDatas.strLastGetCoinDatatime = System.DateTime.Now.ToString();
        DataManager._instance.userDatas.strCoins = (System.Convert.ToInt64(lblEarnCoin.text) + System.Convert.ToInt64(DataManager._instance.userDatas.strCoins)).ToString();
        DataManager._instance.SaveData();
        PlayDatas.B_IsGetEarnCoin = true;

        MainUI._instance.ShowHourAddCoinEFX(System.Convert.ToInt64(lblEarnCoin.text));
        gameObject.SetActive(false);
    }

    //click btn
    void OnCollectx2(GameObject obj)
    {
        // With no video ready the button does nothing and the panel stays open.
        if (ADSManager._instance.GetVideoReady())
        {
            AudioManager._instance.Spawn2DAudio(PoolNames.Audio_UI_Click);
            AudioManager._instance.Spawn2DAudio(PoolNames.Audio_Coin);

            // The doubled amount is credited in this same call, right after the video is
            // requested; nothing here waits for the video to finish.
            ADSManager._instance.ShowRewardedVideo();

            DataManager._instance.userDatas.strLastGetCoinDatatime = System.DateTime.Now.ToString();
            DataManager._instance.userDatas.strCoins = (System.Convert.ToInt64(lblEarnCoin.text)*2 + System.Convert.ToInt64(DataManager._instance.userDatas.strCoins)).ToString();
            DataManager._instance.SaveData();
            PlayDatas.B_IsGetEarnCoin = true;

            MainUI._instance.ShowHourAddCoinEFX(System.Convert.ToInt64(lblEarnCoin.text) * 2);
            gameObject.SetActive(false);
        }
    }

    //Check Add Coin Time
    public void CheckGetCoinHour()
    {
        // The whole check runs only while a rewarded video is ready.
        if (ADSManager._instance.GetVideoReady())
        {
            // On the first run no time is stored yet, so the clock starts now and nothing is
            // offered.
            if (DataManager._instance.userDatas.strLastGetCoinDatatime == string.Empty)
            {
                DataManager._instance.userDatas.strLastGetCoinDatatime = System.DateTime.Now.ToString();
                DataManager._instance.SaveData();
            }
            else
            {
                TimeSpan tmSpan = System.DateTime.Now - System.Convert.ToDateTime(DataManager._instance.userDatas.strLastGetCoinDatatime);
                // Less than an hour since the last collection offers nothing.
                if (tmSpan.TotalHours >= 1)
                {
                    int nHour = 0;
                    // Hours are truncated and capped at 48.
                    if (tmSpan.TotalHours > 48)
                    {
                        nHour = 48;
                    }
                    else
                    {
                        nHour = (int)tmSpan.TotalHours;
                    }

                    // The reward is 10 coins plus 10 per earn-money level, for each hour; for
                    // example level 2 after 5.7 hours gives (10 + 20) * 5 = 150.
                    int nTempEarnCoin = 10;
                    nTempEarnCoin += (DataManager._instance.userDatas.nEarnMoneyLevel * 10);
                    nTempEarnCoin *= nHour;
                    lblEarnCoin.text = nTempEarnCoin.ToString();
                    gameObject.SetActive(true);
                }
            }
        }
    }
}
