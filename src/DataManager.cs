/*
 * Loads the Game Data Editor store from either the encrypted or the plain data file, chosen by
 * bUseEncData, and exposes the user record as userDatas. InitAllData must run before userDatas is
 * read, and ResetAllData saves right after resetting.
 */
using UnityEngine;
using GameDataEditor;

public class DataManager : MonoBehaviour 
{
    public static DataManager _instance;

    public bool bUseEncData;

    public GDEUserDatasData userDatas;


    public void Awake()
    {
        _instance = this;       
    }

    public void InitAllData()
    {
        if (bUseEncData)
        {
            GDEDataManager.Init("gde_data_enc", true);
        }
        else
        {
            GDEDataManager.Init("gde_data", false);
        }
        userDatas = new GDEUserDatasData(GDEItemKeys.UserDatas__userDatas);
    }
    public void ResetAllData()
    {
        userDatas.ResetAll();
        SaveData();
    }
    public void SaveData()
    {
        GDEDataManager.Save();
    }
}
