// Stand-in for PoolManager (PathologicalGames): pools found by name, each a component holding prefabs by name;
// Spawn reuses a despawned copy or makes one, Despawn hides it at once or after some seconds.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public List<Transform> prefabs = new List<Transform>();
        readonly Dictionary<Transform, string> dicPrefabOf = new Dictionary<Transform, string>();
        readonly List<Transform> lstSpawned = new List<Transform>();
        readonly List<KeyValuePair<Transform, float>> lstDelayed = new List<KeyValuePair<Transform, float>>();

        void Awake()
        {
            PoolManager.Pools[poolName] = this;
        }

        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
        {
            Transform t = null;
            foreach (KeyValuePair<Transform, string> pair in dicPrefabOf)
            {
                if (pair.Value == prefabName && !lstSpawned.Contains(pair.Key))
                {
                    t = pair.Key;
                    break;
                }
            }
            if (t == null)
            {
                Transform prefab = prefabs.Find(p => p.name == prefabName);
                t = Instantiate(prefab.gameObject).transform;
                t.gameObject.SetActive(false);
                t.parent = transform;
                dicPrefabOf[t] = prefabName;
            }
            t.position = pos;
            t.rotation = rot;
            lstSpawned.Add(t);
            t.gameObject.SetActive(true);
            return t;
        }

        public void Despawn(Transform instance)
        {
            if (lstSpawned.Remove(instance))
            {
                instance.gameObject.SetActive(false);
            }
        }

        public void Despawn(Transform instance, float seconds)
        {
            lstDelayed.Add(new KeyValuePair<Transform, float>(instance, seconds));
        }

        public bool IsSpawned(Transform instance) { return lstSpawned.Contains(instance); }

        public void DespawnAll()
        {
            lstDelayed.Clear();
            foreach (Transform t in lstSpawned.ToArray())
            {
                Despawn(t);
            }
        }

        void Update()
        {
            for (int i = lstDelayed.Count - 1; i >= 0; i--)
            {
                KeyValuePair<Transform, float> pair = lstDelayed[i];
                lstDelayed[i] = new KeyValuePair<Transform, float>(pair.Key, pair.Value - Time.deltaTime);
                if (pair.Value - Time.deltaTime <= 0)
                {
                    lstDelayed.RemoveAt(i);
                    Despawn(pair.Key);
                }
            }
        }
    }
}
