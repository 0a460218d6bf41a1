/*
 * Holds per-run values in static fields and per-tank tables set in the Inspector. InitAll needs
 * DataManager's data to be loaded. It zeroes score and meters, copies the upgrade levels, audio
 * flag and chosen tank from the saved user data, and then derives the bullet count and the money
 * bonus.
 */
using UnityEngine;

public class PlayDatas : MonoBehaviour 
{
    public static PlayDatas _instance;

    public int[] nTankAddBullet;
    public int[] nAddPowerLevel;
    public int[] nMinusWeightLevel;
    public int[] nAddMoneyLevel;

    public float[] fUnlockTankMeters;


    public static long L_lScore;
    public static long L_lMeters;
    public static int N_nBullet;

    public static int N_nChooseTankIndex;
    public static int N_nPowerLevel;
    public static int N_nWeightLevel;
    public static int N_nBDAddBullet;

    public static bool B_ISAudio;
    public static bool B_IsGetEarnCoin;

    public static float F_AddMoney;
   
    void Awake()
    {
        _instance = this;
        B_IsGetEarnCoin = false;
    }
    public void InitAll()
    {
        N_nWeightLevel = 0;
        N_nPowerLevel = 0;
        L_lMeters = 0;//初始化坐标
        L_lScore = 0;//初始化分数
        N_nWeightLevel = DataManager._instance.userDatas.nWeightLevel;
        N_nPowerLevel = DataManager._instance.userDatas.nPowerLevel;
        B_ISAudio = DataManager._instance.userDatas.bIsAudio;

        N_nChooseTankIndex = DataManager._instance.userDatas.nChooseTankIndex;
        
        SetBullet();
        SetAddMoney();
    }

    public void SetBullet()
    {
        // A base of 5 plus the saved bullet level plus N_nBDAddBullet; level 3 with 1 extra gives
        // 9.
        N_nBullet = 5 + DataManager._instance.userDatas.nBulletLevel + N_nBDAddBullet;
    }

    public void SetAddMoney()
    {
        // Each earn-money level adds 0.075 and each point in the chosen tank's entry adds 0.015;
        // level 2 with an entry of 4 gives 0.15 + 0.06 = 0.21. N_nChooseTankIndex must index
        // nAddMoneyLevel.
        F_AddMoney = DataManager._instance.userDatas.nEarnMoneyLevel * 0.075f;
        F_AddMoney += nAddMoneyLevel[N_nChooseTankIndex] * 0.015f;
    }

}
