/*
 * Homing missile with two phases. In step1 it turns toward the player at a fixed rate while moving
 * slowly; in step2 it flies straight along its last heading, speeding up to a cap. It despawns
 * after damaging the player on contact, or when it leaves the play area. Init must run after each
 * spawn to reset the phase, speed and timer.
 */
using UnityEngine;

public class EnemyGuidedMissile : MonoBehaviour {
    
    private static readonly float MaxVel = 7f;
    private static readonly float Step1Vel = 0.6f;
    private static readonly float step1InitVel = 0f;
    private static readonly float Step2Acc = 5f;
    
    private float vel;
    private float elapsedTime;
    
    /// <summary>
    /// Degrees per second, passed to RotateTowards.
    /// </summary>
    private float angleVel = 80f;   // 각속도
    
    private Vector3 direction = Vector3.zero;
    
    enum State {
        step1,
        step2,
    }
    
    private State state;
    
    private Transform tm;
    
    void Start() {
        tm = transform;
    }
    
    public void Init(Vector3 direction)
    {
        tm = transform;
        state = State.step1;
        vel = Step1Vel;
        elapsedTime = 0f;
        
        SetDirection(direction.normalized);
    }
	
	// Update is called once per frame
	void Update () {
        if(PatternManager.Instance.NowPause) return;
        
        float dt = Time.deltaTime;
        
        elapsedTime += dt;
        
        // update vel
        if(state == State.step1) {
            vel = Step1Vel;
        } else if(state == State.step2) {
            // Speeds up by 5 per second from the step1 speed of 0.6, so after 1.28 s of step2 it
            // reaches the cap of 7.
            vel = Mathf.Clamp(vel + Step2Acc * dt, 0f, MaxVel);
        }
        
        // find player
        var playerTm = Player.Instance.transform;
        Vector3 targetPos = playerTm.position;
        
        // update direction, in step1
        if(state == State.step1) {
            
            // rotate towards to player
            Vector3 targetDir = targetPos - tm.position;
            tm.rotation = Quaternion.RotateTowards(tm.rotation, Quaternion.LookRotation(targetDir), Time.deltaTime * angleVel);
            
            direction = tm.forward;
            
            // change state to step2
            if(Vector3.Angle(targetDir, direction) < 3 && elapsedTime > 0.35f) {
                // Heading locks once it points within 3 degrees of the player, but not before 0.35
                // s; after 1 s it locks regardless.
                state = State.step2;
            }
            else if(elapsedTime > 1f) {
                state = State.step2;
            }
            
        }
        
        // change position
        Vector3 addVec = direction.normalized * vel * dt;
        tm.position += addVec;
        
        // check range to screen
        if(tm.position.z < Bullet.ScreenMaxZ() - 0.2f || tm.position.z > 0.5f || tm.position.x < -1.5f || tm.position.x > 1.5f)
            Despawn();
	}
    
    public void SetDirection(Vector3 direction)
    {
        this.direction = direction;
        // The transform is aligned too, so step1 turning starts from the launch direction.
        tm.forward = direction;
    }
    
    public virtual void Despawn()
    {
        PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Despawn(tm);
    }
    
    void OnTriggerEnter(Collider collider) {
        // hit player
        if(collider.tag == TagHelper.PlayerTag) {
            HitPlayer();
        }
    }
    
    void HitPlayer()
    {
        Player.Instance.Damaged(10, Elemental.None);
        Despawn();
    }
}
