/*
 * Satellite enemy that slides into view and then patrols left and right between x -0.8 and 0.8
 * near the far screen edge. It fires a laser Delay seconds after patrol starts and every Period
 * seconds after that. Each spawn reruns Init, which resets HP, timers and state and starts the
 * entry coroutine. After HoldTime seconds it retreats through Out and despawns; each bullet hit
 * removes one HP. It stops moving while the laser charges.
 */
using UnityEngine;
using System.Collections;

public class EnemySatellite : Enemy
{
    private static readonly float minX = -0.8f;
    private static readonly float maxX = 0.8f;
    
    // animation
    public Animation LaserAnim;
    public Transform LaserAnchor;
    
    public int laserIdx;
    public float laserDuration;
    
    public int maxHP = 20;
    
    
    public float xVel = 0.3f;
    
    public float Delay = 1f;
    public float Period = 7f;
    
    public float HoldTime = 25f;
    
    private float x;
    private float z;
    
    private float remainTime;
    
    private int hp = 20;
    
    /// <summary>
    /// Cleared during the laser charge so the patrol holds still; the laser is spawned only after
    /// it is set again.
    /// </summary>
    private bool __canMove = true;
    public bool canMove { get { return __canMove; } }
    
    public Transform DestroyEffect;
    
    public IEnumerator ShootLaser()
    {
        __canMove = false;
        
        // Play animation
        
        LaserAnim.Play();
        yield return new WaitForSeconds(1.75f);
        
        __canMove = true;
        
        // create laser
        Transform laser = GlobalVariables.Instance.EnemyLaser(laserIdx);
        Transform tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(laser);
        
        tm.position = LaserAnchor.position;

        tm.GetComponent<EnemyLaser>().Init(LaserAnchor, laserDuration);
            
        yield return null;
    }
    
    // pattern 
    enum State {
        Show,
        Left,
        Right,
        Out
    }
    
    private State state;
    
    private float elapsedTime;
    
    public override bool IsDead { get { return hp <= 0; } protected set { } }
    
    /// <summary>
    /// Patrol depth; the -2.5 default is overwritten in Init from the screen edge.
    /// </summary>
    private float zPos = -2.5f;
    
    void Start () {
    }
    
    void OnSpawned()
    {
        Init();
    }
    
    private void Init()
    {
        zPos = Bullet.ScreenMaxZ() + 0.3f;
        
        state = State.Show;
        
        remainTime = Delay;
        
        hp = maxHP;
        
        elapsedTime = 0f;
        StartCoroutine(Show());
    }
    
    IEnumerator Show()
    {
        x = Random.Range(minX, maxX);
        z = zPos - 0.6f;
        
        transform.position = new Vector3(x, 0, z);
        
        float time = 1f;
        
        while(true)
        {
            yield return null;
            time -= Time.deltaTime;
            if(time < 0f)
            {
                transform.position = new Vector3(x, 0, zPos);
                break;
            }
            else
            {
                // Rises 0.6 units over one second, from zPos - 0.6 to zPos; with 0.4 s left, z is
                // zPos - 0.24.
                z = zPos - time * 0.6f;
                transform.position = new Vector3(x, 0, z);
            }
        }
        
        // Patrol direction is a coin flip.
        if(Random.Range(0, 1f) < 0.5f)
        {
            state = State.Left;
        }
        else
        {
            state = State.Right;
        }
    }
    
    /// <summary>
    /// Mirror of Show: it slides back 0.6 units over one second, then despawns.
    /// </summary>
    IEnumerator Out()
    {
        float z = zPos;
        
        transform.position = new Vector3(x, 0, z);
        
        float time = 0f;
        
        while(true)
        {
            yield return null;
            time += Time.deltaTime;
            if(time > 1.0f)
            {
                z = zPos - 0.6f;
                transform.position = new Vector3(x, 0, z);
                break;
            }
            else
            {
                z = zPos - time * 0.6f;
                transform.position = new Vector3(x, 0, z);
            }
        }
        
        Despawn();
    }
	
	// Update is called once per frame
	void Update () {
        if(PatternManager.Instance.NowPause)
            return;
        
        float dt = Time.deltaTime;
        
        elapsedTime += dt;
        
        // HoldTime
        if(state != State.Out && elapsedTime > HoldTime)
        {
            // HoldTime counts from Init and overrides any state, even Show. Out starts only once
            // because the state check excludes it afterwards.
            state = State.Out;
            StartCoroutine(Out());
        }
        
        UpdateShine(dt);
        
        // While entering or leaving, the coroutine owns the position and the laser countdown does
        // not run.
        if(state == State.Show)
        {
            return;
        }
        
        if(state == State.Left)
        {
            if(__canMove)
            {
                float dx = dt * xVel;
                x -= dx;
                if(x < minX)
                {
                    // Clamps at the edge and reverses, dropping the overshoot.
                    x = minX;
                    state = State.Right;
                }

                transform.position = new Vector3(x, 0, zPos);
            }
        }
        else if (state == State.Right)
        {
            if(__canMove)
            {
                float dx = dt * xVel;
                x += dx;
                if(x > maxX)
                {
                    x = maxX;
                    state = State.Left;
                }

                transform.position = new Vector3(x, 0, zPos);
            }
        }
        else if(state == State.Out)
        {
            return;
        }
        else
        {
            DebugEx.Log("unknown state");
            Despawn();
            return;
        }
        
        // The countdown runs through the whole patrol, including while the laser charges.
        remainTime -= dt;
        if(remainTime <= 0)
        {
            StartCoroutine(ShootLaser());
            remainTime = Period;
        }
    }
    
    void OnTriggerEnter(Collider collider) {
        
        if(hp <= 0)         return;
        
        if(collider.tag == "Bullet") {
            
            Bullet bullet = collider.GetComponent<Bullet>();
            
            bullet.HitEnemy(this.gameObject, Elemental.None, Damaged, true, true);
        }
    }
    
    public override void Damaged(Elemental elemental, float damage, float ignoreDefense, float armorPen, bool isDot)
    {
        if(hp <= 0)         return;
        
        // Each hit costs exactly 1 HP, whatever the damage.
        hp -= 1;
        
        Shine(isDot);
        
        if(hp <= 0) {
            GlobalVariables.SpawnEffect(DestroyEffect, transform.position);
            
            Despawn();
        }
    }
    
    /// <summary>
    /// Destroys at once with the effect, without any HP check.
    /// </summary>
    public void Stop()
    {
        GlobalVariables.SpawnEffect(DestroyEffect, transform.position);
        
        Despawn();
    }
}
