// Stand-in for the pooling package's SpawnPool: real pooling (Spawn reuses a despawned instance of the same prefab or instantiates one).
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool : MonoBehaviour
{
    /// <summary>Name under PoolManager.Pools; empty means the GameObject's name.</summary>
    public string poolName = string.Empty;

    private readonly List<Transform> spawned = new List<Transform>();
    private readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
    private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

    void Awake()
    {
        if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
        PoolManager.Pools[poolName] = this;
    }

    void OnDestroy()
    {
        SpawnPool p;
        if (PoolManager.Pools.TryGetValue(poolName, out p) && p == this) PoolManager.Pools.Remove(poolName);
    }

    /// <summary>Number of instances spawned and not yet despawned.</summary>
    public int Count { get { return spawned.Count; } }

    public Transform this[int index] { get { return spawned[index]; } }

    public Transform Spawn(Transform prefab)
    {
        return Spawn(prefab, prefab.position, prefab.rotation, null);
    }

    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
    {
        return Spawn(prefab, pos, rot, null);
    }

    public Transform Spawn(GameObject prefab)
    {
        return Spawn(prefab.transform);
    }

    public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
    {
        return Spawn(prefab.transform, pos, rot, null);
    }

    /// <summary>
    /// Takes a despawned instance of this prefab if there is one, otherwise instantiates a new one;
    /// it goes under parent (the pool itself when null), is activated and gets OnSpawned.
    /// </summary>
    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
    {
        Transform inst = null;
        List<Transform> free;
        if (despawned.TryGetValue(prefab, out free))
        {
            while (free.Count > 0 && inst == null)
            {
                inst = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
            }
        }
        if (inst == null)
        {
            GameObject go = (GameObject)Instantiate(prefab.gameObject, pos, rot);
            go.name = prefab.name;
            inst = go.transform;
            prefabOf[inst] = prefab;
        }

        inst.parent = parent != null ? parent : transform;
        inst.position = pos;
        inst.rotation = rot;
        spawned.Add(inst);
        inst.gameObject.SetActive(true);
        inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
        return inst;
    }

    /// <summary>Sends OnDespawned, deactivates the instance and keeps it under the pool for reuse.</summary>
    public void Despawn(Transform instance)
    {
        if (instance == null || !spawned.Remove(instance))
        {
            Debug.LogWarning(string.Format("SpawnPool {0}: {1} was not spawned by this pool", poolName, instance));
            return;
        }

        instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
        instance.gameObject.SetActive(false);
        instance.parent = transform;

        Transform prefab;
        if (!prefabOf.TryGetValue(instance, out prefab)) return;
        List<Transform> free;
        if (!despawned.TryGetValue(prefab, out free))
        {
            free = new List<Transform>();
            despawned.Add(prefab, free);
        }
        free.Add(instance);
    }

    public void DespawnAll()
    {
        for (int i = spawned.Count - 1; i >= 0; i--)
        {
            if (i < spawned.Count) Despawn(spawned[i]);
        }
    }
}
