// Stand-in for PoolManager (PathologicalGames): pools of instantiated prefabs. A despawned instance is deactivated and
// handed out again by the next Spawn of its prefab; instances get OnSpawned/OnDespawned messages where they have them.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
        static PoolManager() { Engine.Resetting += Pools.Clear; }
    }

    public class SpawnPoolsDict : Dictionary<string, SpawnPool>
    {
        /// <summary>A new pool on a new object named poolName + "Pool".</summary>
        public SpawnPool Create(string poolName)
        {
            var go = new GameObject(poolName + "Pool");
            SpawnPool pool = go.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            this[poolName] = pool;
            return pool;
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        /// <summary>Prefabs by name, for Spawn(string); each prefab spawned is added.</summary>
        public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
        readonly HashSet<Transform> spawned = new HashSet<Transform>();

        public Transform group { get { return transform; } }

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name.Replace("Pool", "");
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy() { if (PoolManager.Pools.TryGetValue(poolName, out SpawnPool p) && p == this) PoolManager.Pools.Remove(poolName); }

        public Transform Spawn(Transform prefab) { return Spawn(prefab, prefab.position, prefab.rotation, null); }
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab, pos, rot, null); }
        public Transform Spawn(string prefabName) { return Spawn(prefabs[prefabName]); }
        public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot) { return Spawn(prefabs[prefabName], pos, rot, null); }

        /// <summary>A despawned instance of the prefab if there is one, else a new one; placed, parented (to the pool
        /// where parent is null) and activated.</summary>
        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            prefabs[prefab.name] = prefab;
            if (!despawned.TryGetValue(prefab, out List<Transform> free)) despawned[prefab] = free = new List<Transform>();
            free.RemoveAll(t => !t);
            Transform inst;
            if (free.Count > 0) { inst = free[0]; free.RemoveAt(0); }
            else
            {
                inst = Instantiate(prefab.gameObject).transform;
                prefabOf[inst] = prefab;
            }
            inst.SetParent(parent != null ? parent : group, true);
            inst.position = pos;
            inst.rotation = rot;
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            inst.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        public bool IsSpawned(Transform instance) { return instance != null && spawned.Contains(instance); }

        /// <summary>Sends OnDespawned, deactivates the instance and keeps it, under the pool, for the next Spawn.</summary>
        public void Despawn(Transform instance)
        {
            if (!IsSpawned(instance))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (instance != null ? instance.name : "null") + " is not spawned by this pool");
                return;
            }
            spawned.Remove(instance);
            instance.BroadcastMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
            instance.SetParent(group, false);
            despawned[prefabOf[instance]].Add(instance);
        }

        public void Despawn(Transform instance, float seconds) { StartCoroutine(DespawnLater(instance, seconds)); }

        IEnumerator DespawnLater(Transform instance, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (IsSpawned(instance)) Despawn(instance);
        }
    }
}
