/*
 * Mine dropped by a skill. Init resets HP and tweens the mine out to a random x with a small z
 * jitter while it grows from a tenth of its size. After 0.2 s it starts drifting along z at its
 * speed. Each bullet hit counts as one regardless of damage, and at zero HP it despawns with an
 * effect.
 */
using UnityEngine;
using System.Collections;

public class EnemyMine : MonoBehaviour {
    
    public float maxHP;
    
    private float hp;
    
    public Transform DestroyEffect;
    
    public float speed;
    
    /// <summary>
    /// Keeps Update from moving the mine until the launch tween has finished.
    /// </summary>
    private bool isInit;
    
    public void Init()
    {
        hp = maxHP;
        isInit = false;
        
        StartCoroutine(Launch());
    }
    
    IEnumerator Launch()
    {
        // Targets are picked per launch while the tweens start from the spawn point, so mines
        // spawned together fan out from one spot.
        Vector3 position = new Vector3(Random.Range(-1.2f, 1.2f), 0, transform.position.z + Random.Range(-0.3f, 0.3f));
        transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        TweenPosition.Begin(gameObject, 0.2f, position);
        TweenScale.Begin(gameObject, 0.2f, Vector3.one);
        
        yield return new WaitForSeconds(0.2f);
        
        isInit = true;
    }
    
    // Update is called once per frame
	void Update () {
        if(PatternManager.Instance.NowPause)    return;
        
        if(!isInit) return; // wait tween
        
        Vector3 pos = transform.position;
        
        pos.z += speed * Time.deltaTime;
        
        transform.position = pos;
	}
    
    void Despawn()
    {
        PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Despawn(transform);
    }
    
    void OnTriggerEnter(Collider collider) {
        
        if(hp <= 0)         return;
        
        if(collider.tag == "Bullet") {
            
            Bullet bullet = collider.GetComponent<Bullet>();
            
            bullet.HitEnemy(this.gameObject, Elemental.None, Damaged, true, true);
        }
        
        if(collider.tag == "Player") {
            
            // bombing
            Player player = collider.GetComponent<Player>();
            
            if(player != null) {
                player.Damaged(100, Elemental.None);
            }
            
            // do not destroy EnemyMine at collision with player
        }
        
    }
    
    public virtual void Damaged(Elemental elemental, float damage, float ignoreDefense, float armorPen, bool isDot = false)
    {
        if(hp <= 0)         return;
        
        // Damage values are ignored, so maxHP acts as a hit count: with maxHP 3 the mine dies on
        // the third hit.
        hp -= 1;
        
        if(hp <= 0) {
            GlobalVariables.SpawnEffect(DestroyEffect, transform.position);
            Despawn();
        }
    }
    
    
}
