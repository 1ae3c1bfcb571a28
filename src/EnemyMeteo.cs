/*
 * Telegraphed meteor strike. Init puts the object at z -4, starts Play and places the HUD anchor
 * just past the far screen edge. Play shows a warning HUD for 2.5 s, optionally sliding toward the
 * player's x at a capped speed. It then spawns a bomb on the screen edge at its current x and
 * destroys itself. Stop cancels early, returning the HUD and destroying the object.
 */
using UnityEngine;
using System.Collections;

public class EnemyMeteo : MonoBehaviour {
    
    public Transform hud;
    
    public Transform BombPrefab;
    
    private float xStart;
    
    private bool toPlayer;
    
    private Transform tmHUD;
    
    /// <summary>
    /// Maximum sideways drift, in units per second, while chasing.
    /// </summary>
    private readonly float xSpeed = 0.2f;
    
    public void Init(float xStart, bool toPlayer)
    {
        this.xStart = xStart;
        this.toPlayer = toPlayer;
        
        StartCoroutine(Play());
        
        // Play has already run up to its first yield here, so the object sits at xStart when this
        // x is read.
        hud.position = new Vector3(transform.position.x, 0, Bullet.ScreenMaxZ() + 0.2f);
    }
    
    public void Stop()
    {
        if(tmHUD != null)
            PoolManager.Pools["HUD"].Despawn(tmHUD);
        tmHUD = null;
        
        Destroy(gameObject);
    }
    
    IEnumerator Play()
    {
        SetPosition(xStart);
        
        float time = 0;
        
        tmHUD = PoolManager.Pools["HUD"].Spawn(GlobalVariables.Instance.EnemyHUDMeteoEff());
        
        if(tmHUD != null)
        {
            tmHUD.localScale = Vector3.one;
            var hud = tmHUD.GetComponent<UnitHUD>();
            hud.SetPosition(this.hud, Vector3.zero);
            
            tmHUD.animation.Play();
        }
        
        while(true)
        {
            // wait
            yield return null;
            
            float dt = Time.deltaTime;
            
            time += dt;
            
            // chase a player
            if(toPlayer && Player.Instance != null)
            {
                float playerX = Player.Instance.Position.x;
                float deltaX = xSpeed * dt;
                float x = transform.position.x;
                
                if(playerX < x)
                {
                    // Snaps to the player when the gap is smaller than one step, so it never
                    // overshoots. At 60 fps a step is about 0.0033, so a gap of 0.002 ends exactly
                    // on the player.
                    if(x - playerX < deltaX)
                    {
                        SetPosition(playerX);
                    }
                    else
                    {
                        SetPosition(x - deltaX);
                    }
                }
                else if(playerX > x)
                {
                    if(playerX - x < deltaX)
                    {
                        SetPosition(playerX);
                    }
                    else
                    {
                        SetPosition(x + deltaX);
                    }
                }
            }

            if(time >= 2.5f) break;
        }
        
        if(tmHUD != null)
            PoolManager.Pools["HUD"].Despawn(tmHUD);
        tmHUD = null;
        
        PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(BombPrefab, new Vector3(transform.position.x, 0, Bullet.ScreenMaxZ()), Quaternion.identity);
        
        Destroy(gameObject);
    }
    
    void SetPosition(float x)
    {
        transform.position = new Vector3(x, 0, -4);
    }
}
