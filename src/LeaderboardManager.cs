/*
 * Posts leaderboard data twice after the scene starts, at half a second and at one second, through
 * the persistent GoogleManager.
 */
using UnityEngine;

public class LeaderboardManager : MonoBehaviour
{
	void Start () 
	{
        Invoke("PostData", 0.5f);
        Invoke("PostData", 1);
    }
    void PostData()
    {
        GoogleManager._instance.PostMeter();
        GoogleManager._instance.PostScore();
    }
}
