/*
 * Abstract base for enemies. Subclasses supply damage handling and the dead flag. The base drives
 * a brief hit flash through the "_Shine" material value and returns the object to the enemy pool
 * one frame after Despawn.
 */
using UnityEngine;
using System.Collections;

public abstract class Enemy : MonoBehaviour
{
	public Renderer renderObj;
	private float shine = 0;
	private float dotShineTime = 0;
	
    public abstract void Damaged(Elemental elemental, float damage, float ignoreDefense, float armorPen, bool isDot);
    public abstract bool IsDead { get; protected set; }

    protected void UpdateShine(float dt) {
	    if (shine > 0)
		{
			// The flash fades at 12 per second, so a full flash lasts about 0.083 s; it must be
			// called every frame to fade and to run down the cooldown.
			shine -= dt * 12;
			if(shine < 0)
			{
				shine = 0;
			}
			
			if (renderObj != null)
			{
			    foreach(Material cMeterial in renderObj.materials)
			    {
			        cMeterial.SetFloat("_Shine", shine);
			    }
			}
		}
		
		if (dotShineTime > 0)
		{
			dotShineTime -= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// A hit restarts the flash at full strength only once the random 0.03–0.1 s cooldown has run
	/// out; hits during the cooldown are ignored.
	/// </summary>
	protected void Shine(bool isDot)
	{
		if (dotShineTime <= 0)
		{
			dotShineTime = Random.Range(0.03f, 0.1f);
		    shine = 1;
		}
	}

	public virtual void Despawn() {
        StartCoroutine(DespawnAfterFrame());
	}
	
	private System.Collections.IEnumerator DespawnAfterFrame()
	{
		yield return null;
        PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME].Despawn(this.transform);
	}
}
