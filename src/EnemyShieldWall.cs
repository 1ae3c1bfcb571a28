/*
 * Counts every bullet that enters and spawns a hit effect at the bullet's x on the wall's plane.
 * It then uses up one of the bullet's pass-through charges, or ends the bullet when none are left.
 */
using UnityEngine;

public class EnemyShieldWall : MonoBehaviour {
    
    public int shieldCount;
    
    void OnTriggerEnter(Collider collider)
    {
        if(collider.tag == TagHelper.BulletTag)
        {
            shieldCount++;
            
            var bullet = collider.GetComponent<Bullet>();
            
            Vector3 effectPosition = new Vector3(collider.transform.position.x, transform.position.y, transform.position.z);
            GlobalVariables.SpawnEffect(GlobalVariables.Instance.HitEffect(), effectPosition);
            if(bullet.passThroughNum > 0)
            {
                bullet.passThroughNum--;
            }
            else
            {
                bullet.Hit();
                bullet.Despawn();
            }
        }
    }
}
