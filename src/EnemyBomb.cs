/*
 * Runs a one-shot detonation each time the pool hands out this bomb: it shows a target marker from
 * the HUD pool and waits one second. It then plays the blast animation, removes the marker, spawns
 * the explosion effect, damages the player if near enough and returns itself to the bullet pool.
 */
using UnityEngine;
using System.Collections;

// 아군 캐릭터를 인식해서 자폭하는 폭탄
public class EnemyBomb : MonoBehaviour {
    
    public Animation anim;
    
    public Transform hud;
    
    public Transform bombEffect;
    
    /// <summary>
    /// Damage radius in world units; the player is hit only when strictly closer than 0.25.
    /// </summary>
    private float range = 0.25f;
    
    void OnSpawned()
    {
        StartCoroutine(Play());
    }
    
    IEnumerator Play()
    {
        Transform tmHUD = PoolManager.Pools["HUD"].Spawn(GlobalVariables.Instance.EnemyHUDBombTarget());
        
        if(tmHUD != null)
        {
            var hudBombTarget = tmHUD.GetComponent<EnemyHUDBombTarget>();
            hudBombTarget.Show(hud);
        }
        
        yield return new WaitForSeconds(1);
        
        anim.Play();
        
        while(anim.isPlaying)
            yield return null;
        
        if(tmHUD != null)
            PoolManager.Pools["HUD"].Despawn(tmHUD);
        
        // effect
        Instantiate(bombEffect, transform.position, Quaternion.identity);
        
        // damage
        if(Vector3.Distance(Player.Instance.Position, transform.position) < range)
        {
            Player.Instance.Damaged(10, Elemental.None);
        }
        
        Despawn();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void Despawn()
    {
        PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Despawn(transform);
    }
}
