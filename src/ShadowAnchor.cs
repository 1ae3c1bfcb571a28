/*
 * Spawns a shadow from the shadow pool that follows this anchor's parent, using the anchor's local
 * offset and scale, and returns it to the pool on request.
 */
using UnityEngine;

public class ShadowAnchor : MonoBehaviour {
	
	public int shadowIndex;
	
	private Shadow shadow;

	public void DespawnShadow()
	{
		SpawnPool pool = PoolManager.Pools[ReadOnlyValues.SHADOW_POOL_NAME];
		if (shadow != null && pool != null)
		{
			pool.Despawn(shadow.transform);
		}
		// The reference is cleared even when nothing was despawned.
		shadow = null;
	}
	
	public void SpawnShadow()
	{
		Transform prefab = GlobalVariables.Instance.Shadow(shadowIndex);
		SpawnPool pool = PoolManager.Pools[ReadOnlyValues.SHADOW_POOL_NAME];
		if (prefab != null && pool != null)
		{
			shadow = pool.Spawn(prefab).GetComponent<Shadow>();
			shadow.target = transform.parent;
			shadow.position = transform.localPosition;
			shadow.scale = transform.localScale;
			shadow.transform.localScale = transform.localScale;				
		}
	}
}
