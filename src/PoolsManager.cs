/*
 * Holds a static handle to the "objs" spawn pool, which stays null until InitPool is called.
 */
using PathologicalGames;
using UnityEngine;

public class PoolsManager : MonoBehaviour {


    public static PoolsManager _instance;

    public static SpawnPool POOL_OBJS;

    
    private void Awake()
    {
        _instance = this;
    }

    public void InitPool()
    {
        POOL_OBJS = PoolManager.Pools[PoolNames.POOL];
    }
}
