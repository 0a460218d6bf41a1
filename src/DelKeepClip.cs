/*
 * Returns this object to the shared pool after the given number of seconds.
 */
using UnityEngine;
 
public class DelKeepClip : MonoBehaviour {

    public void SetDelTime(float fTime)
    {	
        PoolsManager.POOL_OBJS.Despawn(transform, fTime);
    }
}
