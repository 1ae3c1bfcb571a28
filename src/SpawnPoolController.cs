/*
 * Wraps a named PoolManager pool for list UIs. The pool is looked up by POOL_NAME on first use and
 * cached, items are spawned from ListItemPrefab at unit scale, and DespawnAll returns them all to
 * the pool.
 */
using UnityEngine;

[System.Serializable]
public class SpawnPoolController
{
	public string POOL_NAME = string.Empty;
	
	public GameObject ListItemPrefab;
	
	private SpawnPool spawnPool;
	private UIGrid uiGrid;
	
	public SpawnPool ListSpawnPool
	{
		get
		{
			if (spawnPool == null)
			{
				spawnPool = PoolManager.Pools[POOL_NAME];
			}
			return spawnPool;
		}
	}
	
	public T CreateListItem<T>() where T : Component
	{
		GameObject obj = ListSpawnPool.Spawn(ListItemPrefab.transform).gameObject;
		obj.transform.localScale = Vector3.one;
		return obj.GetComponent<T>();
	}
	
	public void ListReposition()
	{
		// Caches the pool's UIGrid on the first call; if the pool has none, the lookup repeats on
		// every call.
		if (uiGrid == null)
		{
			uiGrid = PoolManager.Pools[POOL_NAME].GetComponent<UIGrid>();
			if (uiGrid != null)
				uiGrid.Reposition();
		}
		else
			uiGrid.Reposition();
	}
	
	public void DespawnAll()
	{
		ListSpawnPool.DespawnAll();
	}
}
