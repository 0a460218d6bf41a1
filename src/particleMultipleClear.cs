/*
 * Returns a pooled effect to the pool once all its particles have finished. The list holds the
 * particle system on this object or, if there is none, those on its direct children. It is built
 * once, by whichever of OnEnable or Start runs first. Each LateUpdate then despawns objDelObj, or
 * this object when that is unset, as soon as no system in the list is alive.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class particleMultipleClear : MonoBehaviour {
    public GameObject objDelObj;
    List<ParticleSystem> lstPs;

    private void Start()
    {
        // The null check keeps the list from being built twice, and from being rebuilt when the
        // pooled object is enabled again.
        if (lstPs==null)
        {
            lstPs = new List<ParticleSystem>();
            if(GetComponent<ParticleSystem>()!=null)
            {
                lstPs.Add(GetComponent<ParticleSystem>());
            }
            else
            {
                // Only direct children are searched, not deeper descendants.
                for (int i = 0; i < transform.childCount; i++)
                {
                    if (transform.GetChild(i).GetComponent<ParticleSystem>() != null)
                    {
                        lstPs.Add(transform.GetChild(i).GetComponent<ParticleSystem>());
                    }
                }
            }           
        }
    }
    void OnEnable()
    {
        if (lstPs == null)
        {
            lstPs = new List<ParticleSystem>();
            if (GetComponent<ParticleSystem>() != null)
            {
                lstPs.Add(GetComponent<ParticleSystem>());
            }
            else
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    if (transform.GetChild(i).GetComponent<ParticleSystem>() != null)
                    {
                        lstPs.Add(transform.GetChild(i).GetComponent<ParticleSystem>());
                    }
                }
            }
        }
    }
    private void LateUpdate()
    {
        for (int i = 0; i < lstPs.Count; i++)
        {
            // IsAlive(true) also counts child systems, so any living system keeps the object out
            // for another frame; with an empty list the first LateUpdate despawns at once.
            if (lstPs[i].IsAlive(true))
            {
                return;
            }
        }
            
        if(objDelObj!=null)
        {
            PoolsManager.POOL_OBJS.Despawn(objDelObj.transform);
        }
        else
        {
            PoolsManager.POOL_OBJS.Despawn(transform);
        }      
    }
}
