/*
 * Drives the game's life cycle through the other managers' singletons. Start calls InitAll, which
 * sets them up in a fixed order: ad polling, saved data, play data, audio, pools, map, UI, camera
 * and player. GameOver sets the flag the camera checks to stop following and shows the collect
 * screen. GameOverEnd resets play data, UI, camera and player, despawns every pooled object and
 * rebuilds the map before returning to the main menu.
 */
using UnityEngine;

public class GameRunManager : MonoBehaviour
{
    public static GameRunManager _instance;

    [HideInInspector]
    public bool bGameOver;                          // 是否已经Game Over
  

    void Awake()
    {
        _instance = this;      
    }
    void Start()
    {
        InitAll();
    }

    
    public void InitAll()
    {
        InitAllData();

        ADSManager._instance.StartRequestADS();

        // Data must be loaded before PlayDatas and AudioManager, whose InitAll methods read
        // userDatas.
        DataManager._instance.InitAllData();
        PlayDatas._instance.InitAll();
        AudioManager._instance.InitAll();

        PoolsManager._instance.InitPool();
      
        MapManager._instance.InitAll();

        MainUI._instance.InitAll();
        PlayUI._instance.InitAll();

        CameraFllowX._instance.InitAll();
        RoleController._instance.InitAll();

        HourGetCoinUI._instance.CheckGetCoinHour();
    }

    void InitAllData()
    {
        bGameOver = false;

    }
    public bool IsGameOverStopGame()
    {
        return bGameOver;
    }
    public void GameOver()
    {
        bGameOver = true;
        GameOverUI._instance.ShowGameOverCollectUI();
    }
    public void GameOverEnd()
    {
        PlayDatas._instance.InitAll();
        PlayUI._instance.InitAll();
        MainUI._instance.InitAll();
        CameraFllowX._instance.InitAll();
        RoleController._instance.InitAll();

        MapManager._instance.MapGameOver();
        PoolsManager.POOL_OBJS.DespawnAll();
        MapManager._instance.InitAll();

        MainUI._instance.gameObject.SetActive(true);
        PlayUI._instance.gameObject.SetActive(false);

        // The hourly coin check runs again only when PlayDatas.B_IsGetEarnCoin is false.
        if (!PlayDatas.B_IsGetEarnCoin)
        {
            HourGetCoinUI._instance.CheckGetCoinHour();
        }
    }
    public void GameReady()
    {
        bGameOver = false;
    }
    public void GameStart()
    {
        MainUI._instance.gameObject.SetActive(false);
        PlayUI._instance.ShowCoin();
        PlayUI._instance.gameObject.SetActive(true);
    }
}
