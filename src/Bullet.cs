/*
 * Moves a pooled projectile forward once SetFlyTarget has aimed it, and returns it to the shared
 * pool after it travels more than 100 units or touches an object tagged Map. On hitting the map it
 * plays one of three explosion sounds and spawns the explosion effect for the currently chosen
 * tank. The bIsStart flag gates movement; enable, disable and destroy all clear it, so a reused
 * bullet stays still until it is aimed again.
 */
using UnityEngine;
using PathologicalGames;

public class Bullet : MonoBehaviour
{
    public float fSpeed;

    private Vector2 vecStartPos;
    private bool bIsStart = false;
    
    private void OnDestroy()
    {
        bIsStart = false;
    }
    private void OnDisable()
    {
        bIsStart = false;
    }
    private void OnEnable()
    {
        bIsStart = false;
    }
    private void FixedUpdate()
    {
        if (bIsStart)
        {
            transform.Translate(Vector3.forward*fSpeed*Time.deltaTime);
            // vecStartPos is a Vector2, so its z is taken as 0 in this distance check.
            if (Vector3.Distance(transform.position, vecStartPos) > 100)
            {
                if (PoolsManager.POOL_OBJS.IsSpawned(this.transform))
                {
                    bIsStart = false;
                    PoolsManager.POOL_OBJS.Despawn(this.transform);
                }
            }
        }
    }

    
    public void SetFlyTarget(Vector3 vecPos)
    {
        bIsStart = false;
        vecStartPos.x = transform.position.x;
        vecStartPos.y = transform.position.y;
        // Setting z to 0 keeps the look target on the 2D plane; LookAt then turns the local
        // forward axis toward it, which is the axis FixedUpdate moves along.
        vecPos.z = 0;
        transform.LookAt(vecPos);
        bIsStart = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Map")
        {
            // The int overload of Random.Range excludes 100, so 0 to 32 picks the first sound, 33
            // to 65 the second and 66 to 99 the third.
            int nR = Random.Range(0, 100);
            if (nR < 33)
            {
                AudioManager._instance.Spawn3DAudio(PoolNames.Audio_Boom1, this.transform.position);
            }else if (nR < 66)
            {
                AudioManager._instance.Spawn3DAudio(PoolNames.Audio_Boom2, this.transform.position);
            }
            else
            {
                AudioManager._instance.Spawn3DAudio(PoolNames.Audio_Boom3, this.transform.position);
            }
            PoolsManager.POOL_OBJS.Spawn(PoolNames.strEFXBoom[PlayDatas.N_nChooseTankIndex], this.transform.position, Quaternion.identity);
            // Only a bullet the pool reports as spawned is despawned.
            if (PoolsManager.POOL_OBJS.IsSpawned(this.transform))
            {
                bIsStart = false;
                PoolsManager.POOL_OBJS.Despawn(this.transform);
            }
        }
    }
}
