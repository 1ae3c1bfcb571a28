/*
 * Each Play call spawns a splitting bullet from the bullet pool at this object's position and
 * starts it with the assigned pattern; nothing here runs on its own.
 */
using UnityEngine;

public class BulletPatternPlayer : MonoBehaviour
{
    public BulletPattern pattern;
    public void Play()
    {
        Transform prefab = GlobalVariables.Instance.SplittingBullet();
        Transform bulletFirePosInstance = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(prefab);
        bulletFirePosInstance.position = this.transform.position;

        SplittingBullet bullet = bulletFirePosInstance.GetComponent<SplittingBullet>();
        // The bullet is started with Elemental.None and zeros for the two numeric arguments, so
        // only the pattern varies between players.
        bullet.Init(pattern, Elemental.None, 0, 0);
    }
}
