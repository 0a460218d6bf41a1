/*
 * Persistent game-services helper built on EasyMobile's GameServiceManager. It opens the
 * leaderboard UI and reports the saved best score to the Rank_Meter leaderboard, but only when the
 * service is initialised. Logout signs out and then initialises the service again.
 */
using UnityEngine;
using System;
using EasyMobile;

public class GoogleManager : MonoBehaviour 
{
    public enum RangType
    {
        world,
        friendes
    }
    public enum TimeType
    {
        alltime,
        weak,
        today
    }

    bool bLoginSucceeded;

    [HideInInspector]
    public TimeType timeType;
    [HideInInspector]
    public RangType rangType;

    string[] strRankIDS;
    string[] strRankUserNames;

    public static GoogleManager _instance = null; 

    void Awake() 
    {
		// Only the first instance sets up the two ten-slot rank arrays and survives scene loads.
		if(_instance == null) 
        {			
			_instance = this; 
            strRankIDS = new string[10];
            strRankUserNames = new string[10];

            for (int i=0;i<10;i++)
            {
                strRankIDS[i] = string.Empty;
                strRankUserNames[i] = string.Empty;
            }

            DontDestroyOnLoad(gameObject);
		} 
	}

    void Login()
    {
    }
    public void ShowGoogleLeaderboardUI()
    {
        GameServiceManager.ShowLeaderboardUI();
    }

	/*
	 * Leaderboard
	 */

	public void PostScore() 
    {
        if (GameServiceManager.IsInitialized())
        {
            // The stored best score goes through Convert.ToInt64 before it is reported, which
            // throws if the value cannot be converted; the callback does nothing with the result.
            GameServiceManager.ReportScore(Convert.ToInt64(DataManager._instance.userDatas.strBestScore), "Rank_Meter", (bool success) =>
            {
                if (success)
                {
                    // Success
                }
            });
        }
    }

    public void PostMeter()
    {
    }
    public void Logout()
    {
        // Init is called straight after sign-out so the service is set up again.
        GameServiceManager.SignOut();
        GameServiceManager.Init();
    }
}
