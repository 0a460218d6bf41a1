/*
 * Runs the end-of-run screen. ShowGameOverCollectUI turns how far the camera has moved into a coin
 * score and opens the collect panel. Clicking collect may show an ad, banks the coins, records a
 * new best distance and saves. A two-stage fade then plays: PlayGameOverShow fades the start
 * object in, GameOverStartEnd swaps to the end object and tells GameRunManager the game over is
 * ending, and GameOverEndEnd asks GameRunManager to get ready for the next run. PlayDatas.L_lScore
 * carries the score from ShowGameOverCollectUI to OnCollect.
 */
using UnityEngine;
using System;

public class GameOverUI : MonoBehaviour {

    public static GameOverUI _instance;
    public TweenAlpha twAlphaGameOverStart;
    public TweenAlpha twAlphaGameOverEnd;
    public UILabel lblCoin;
    public GameObject objGameOverStart;
    public GameObject objGameOverEnd;
    public GameObject objCollectParent;
    public GameObject btnCollect;

    //private
    private int nSubtract;
    /// <summary>
    /// Reference time for ad frequency, taken once in Awake; nothing here resets it between runs.
    /// </summary>
    private DateTime tmGameStart;
    private TimeSpan tmSpan;

    void Awake()
    {
        _instance = this;
        objCollectParent.SetActive(false);
        UIEventListener.Get(btnCollect).onClick = OnCollect;
        nSubtract = 0;
        tmGameStart = System.DateTime.Now;
    }

    void OnCollect(GameObject obj)
    {
        tmSpan = DateTime.Now - tmGameStart;
        // Minutes since Awake lower every ad chance below. Whole minutes from 0 to 10 subtract
        // that many points, and anything over 10 subtracts 15; for example 7.5 minutes gives 7, so
        // with both ad types ready an ad shows when the roll is under 53.
        if (tmSpan.TotalMinutes > 10)
        {
            nSubtract = 15;
        }
        else
        {
            nSubtract = (int)tmSpan.TotalMinutes;
        }

        if (ADSManager._instance.GetInterstitialReady() && ADSManager._instance.GetVideoReady() )
        {
            // Integer Random.Range returns 0 to 99, so the test gives a chance of 60 - nSubtract
            // percent; the second roll then splits evenly between interstitial and rewarded video.
            int rnd = UnityEngine.Random.Range(0, 100);
            if (rnd < 60 - nSubtract)
            {
                rnd = UnityEngine.Random.Range(0, 100);
                if (rnd < 50)
                {
                    ADSManager._instance.ShowInterstitial();
                }
                else
                {
                    ADSManager._instance.ShowRewardedVideo();
                }
            }
        }
        else if (ADSManager._instance.GetVideoReady())
        {
            // The interstitial was not ready at the first test, so the video gets a 40 - nSubtract
            // percent chance, with a fallback to an interstitial if one is ready now.
            int rnd = UnityEngine.Random.Range(0, 100);
            if (rnd < 40 - nSubtract)
            {
                ADSManager._instance.ShowRewardedVideo();
            }
            else if(ADSManager._instance.GetInterstitialReady())
            {
                rnd = UnityEngine.Random.Range(0, 100);
                if (rnd < 60 - nSubtract)
                {
                    ADSManager._instance.ShowInterstitial();
                }
            }
        }
        else if (ADSManager._instance.GetInterstitialReady())
        {
            int rnd = UnityEngine.Random.Range(0, 100);
            if (rnd < 60 - nSubtract)
            {
                ADSManager._instance.ShowInterstitial();
            }
            else if(ADSManager._instance.GetVideoReady())
            {
                rnd = UnityEngine.Random.Range(0, 100);
                if (rnd < 40 - nSubtract)
                {
                    ADSManager._instance.ShowRewardedVideo();
                }
            }
        }


        PlayGameOverShow();
        // Coins are stored as a decimal string, so the saved value is parsed, the run's score is
        // added and the sum is written back; Convert.ToInt64 throws if the stored text is not a
        // number.
        DataManager._instance.userDatas.strCoins = (PlayDatas.L_lScore + System.Convert.ToInt64(DataManager._instance.userDatas.strCoins)).ToString();

        PlayUI._instance.ShowCoin();
        PlayUI._instance.ShowGameOverAddCoinEFX();

        AudioManager._instance.Spawn2DAudio(PoolNames.Audio_Coin);
        AudioManager._instance.Spawn2DAudio(PoolNames.Audio_UI_Click);

        //best meter
        if (PlayDatas.L_lMeters > System.Convert.ToInt64(DataManager._instance.userDatas.strBestScore))
        {
            // Only a new record is written and posted to the leaderboard; SaveData below persists
            // the coins and any record together.
            DataManager._instance.userDatas.strBestScore = PlayDatas.L_lMeters.ToString();
            GoogleManager._instance.PostScore();
        }
        DataManager._instance.SaveData();
        // Hiding the panel ends the collect step; ShowGameOverCollectUI must run again to show it.
        objCollectParent.SetActive(false);
    }

    public void ShowGameOverCollectUI()
    {
        // The score is the camera's x position scaled by 1 + F_AddMoney and truncated; for example
        // x = 200 with F_AddMoney = 0.5 gives 300.
        PlayDatas.L_lScore = (long)(Camera.main.transform.position.x + Camera.main.transform.position.x * PlayDatas.F_AddMoney);
        lblCoin.text = PlayDatas.L_lScore.ToString();
        objCollectParent.SetActive(true);

        // This only shows the record indicator; the stored best is updated later in OnCollect.
        if (PlayDatas.L_lMeters > System.Convert.ToInt64(DataManager._instance.userDatas.strBestScore))
        {
            PlayUI._instance.ShowGameOverBestMeter();
        }
    }

    private void PlayGameOverShow()
    {
        // Resetting before playing makes the fade start from fully transparent each time, even if
        // the tween has already run.
        twAlphaGameOverStart.from = 0;
        twAlphaGameOverStart.to = 1;
        twAlphaGameOverStart.ResetToBeginning();
        twAlphaGameOverStart.PlayForward();
        objGameOverStart.SetActive(true);
    }

    public void GameOverStartEnd()
    {
        // Second stage: the start object is hidden, and the end object fades out from 1 to 0 while
        // GameRunManager finishes the game over.
        objGameOverStart.SetActive(false);
        twAlphaGameOverEnd.from = 1;
        twAlphaGameOverEnd.to = 0;
        twAlphaGameOverEnd.ResetToBeginning();
        twAlphaGameOverEnd.PlayForward();
        objGameOverEnd.SetActive(true);
        GameRunManager._instance.GameOverEnd();
    }

    public void GameOverEndEnd()
    {
        // Last stage: the end object is hidden and control goes back to GameRunManager for the
        // next run.
        objGameOverEnd.SetActive(false);
        GameRunManager._instance.GameReady();
    }
}
