/*
 * Enemy that follows the Bezier path handed to it by Init, flashes and loses HP when bullets hit
 * it, and despawns either when the path ends or when HP reaches zero. Update does nothing while
 * the pattern is paused.
 */
using UnityEngine;

public class EnemyDrone : Enemy {
    
    public int MaxHP = 500;
    
    public Transform DestroyEffect;
    
    private int hp;
    
    public Bezier2Player player;
    
    private float elapsedTime;
    
    /// <summary>
    /// Death is derived from hp alone and the setter ignores writes, so only Init and Damaged
    /// change it.
    /// </summary>
    public override bool IsDead { get { return (hp <= 0); } protected set { } }
    
    public void Init(Bezier2Curve curve, Vector3 offset)
    {
        hp = MaxHP;

        player = new Bezier2Player(curve, transform);
        player.Init(offset);
    }
	
	// Update is called once per frame
	void Update () {
        if (PatternManager.Instance.NowPause)   return;
        
        float dt = Time.deltaTime;
        
        elapsedTime += dt;
        
        UpdateShine(dt);
        
        if(player != null) {
            if(player.IsEnd()) {
                player = null;
                Despawn();
            } else {
                player.Update(dt);
            }
        }
	}
    
    // operate from collider
    void OnTriggerEnter(Collider collider) { 
        
        // Once dead, further contacts are ignored, so a dying drone neither takes more hits nor
        // hurts the player.
        if(hp <= 0) return;
        
        if(collider.tag == "Bullet") {
            
            Bullet bullet = collider.GetComponent<Bullet>();
            
            bullet.HitEnemy(this.gameObject, Elemental.None, Damaged, true, true);
        }
        
        if(collider.tag == "Player") {
            
            Player player = collider.GetComponent<Player>();
            
            if(player != null) {
                player.Damaged(100, Elemental.None);
            }
            
        }
        
    }
    
    public override void Damaged(Elemental elemental, float damage, float ignoreDefense, float armorPen, bool isDot = false)
    {
        if(hp <= 0) return;
        
        // Every hit removes at least 1 HP: a damage of 0.4 still costs 1, and 37.9 is cut to 37 by
        // the int cast.
        hp -= (int)Mathf.Max(1, damage);
        
        Shine(isDot);
        
        if(hp <= 0) {
            GlobalVariables.SpawnEffect(DestroyEffect, transform.position);
            Despawn();
        }
    }
}
