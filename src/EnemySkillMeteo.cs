/*
 * Creates one meteor at the player's x when toPlayer is set and a player exists, otherwise at a
 * random x in -1..1. After 4 s it returns to the pool.
 */
using UnityEngine;
using System.Collections;

public class EnemySkillMeteo : EnemySkillBase {
    
    public Transform MeteoPrefab;
    
    public bool toPlayer;
    
    public EnemyMeteo meteo;
    
    public override IEnumerator Play()
    {
        float xStart = 0f;
        
        if(toPlayer && Player.Instance != null)
        {
            xStart = Player.Instance.Position.x;
        }
        else
        {
            xStart = Random.Range(-1f, 1f);
        }
        
        Transform tm = Instantiate(MeteoPrefab, new Vector3(xStart, 0f, -4f), Quaternion.identity) as Transform;
        
        meteo = tm.GetComponent<EnemyMeteo>();
        
        meteo.Init(xStart, toPlayer);
        
        yield return new WaitForSeconds(4f);
        
        meteo = null;
        
        Despawn();
        
        yield return null;
    }

    /// <summary>
    /// Also cancels a meteor still in flight; after the 4 s wait the reference is null, so a late
    /// Stop leaves nothing to cancel.
    /// </summary>
    public override void Stop()
    {
        base.Stop();
        
        if(meteo != null)
            meteo.Stop();
    }
}
