/*
 * Fires boss attacks for the shot lists in EnemyBossPart. ShootBullet restarts the shoot
 * animation, then spawns a pooled splitting bullet driven by a freshly built BulletPattern.
 * ShootLaser spawns a pooled laser tied to this transform. Damage and element come from the owning
 * boss, not from the launcher.
 */
using UnityEngine;

public class EnemyBossBulletLauncher : MonoBehaviour
{
    public EnemyBase boss;

    public Animation ShootAnimObj;
    public string ShootAnimName;

    private void PlayAnim()
    {
        if (ShootAnimObj != null)
        {
            // Stopping first makes every shot restart the animation from its beginning, even if it
            // is still playing.
            ShootAnimObj.Stop();

            if (string.IsNullOrEmpty(ShootAnimName))
            {
                ShootAnimObj.Play();
            }
            else
            {
                ShootAnimObj.Play(ShootAnimName);
            }
        }
    }
    
    public void ShootBullet(int bulletPatternIdx)
    {
        PlayAnim();

        BulletPatternInfozData bulletPatternData = GameData.BulletPatterns.GetBulletPattern(bulletPatternIdx);
        // An unknown pattern index still plays the animation but fires nothing.
        if (bulletPatternData != null)
        {
            var bullet = GlobalVariables.Instance.SplittingBullet();
            var tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(bullet);
            var bulletPos = transform.position;
            // Bullets start on the y = 0 plane whatever the launcher's height.
            bulletPos.y = 0;
            tm.position = bulletPos;

            BulletPattern pattern = ScriptableObject.CreateInstance<BulletPattern>();
            pattern.InitInfo(bulletPatternData);

            // Yaw is brought into [-180, 180]; for example 270 becomes -90.
            float a = transform.rotation.eulerAngles.y;
            while(a > 180)
            {
                a -= 360;
            }
            while (a < -180)
            {
                a += 360;
            }

            tm.GetComponent<SplittingBullet>().Init(pattern, boss.elemental, boss.Damage, a);
        }
    }

    /// <summary>
    /// 타켓을 tracking 하는 레이져를 넣는다.
    /// 반드시 레이져 타입은 'Track'이어야 한다
    /// </summary>
    public void ShootLaser(int laserIdx, float duration)
    {
        PlayAnim();

        Transform laser = GlobalVariables.Instance.EnemyLaser(laserIdx);
        Transform laserObj = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(laser);
        laserObj.position = transform.position;
        laserObj.GetComponent<EnemyLaser>().Init(transform, duration);
    }
}
