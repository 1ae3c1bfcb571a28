/*
 * Fires attacks for ordinary enemies. ShootBullet plays the shoot animation at once but spawns the
 * bullet only after delay seconds in a coroutine, so each call made within the delay queues its
 * own shot. Bullets and lasers are pooled, and damage and element come from enemy.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class EnemyBulletLauncher : MonoBehaviour
{
    public EnemyBase enemy;

    public Animation ShootAnimObj;
    public string ShootAnimName;

    private void PlayAnim()
    {
        if (ShootAnimObj != null)
        {
            // A clip that is already playing is not restarted. Without a name, any playing clip
            // blocks the new play; with a name, only that clip does.
            if(string.IsNullOrEmpty(ShootAnimName))
            {
                if (ShootAnimObj.isPlaying == true)
                {
                    return;
                }

                ShootAnimObj.Play();
            }
            else
            {
                if (ShootAnimObj.IsPlaying(ShootAnimName) == true)
                {
                    return;
                }

                ShootAnimObj.Stop();
                ShootAnimObj.Play(ShootAnimName);
            }
        }
    }

    /// <summary>
    /// 지연 값만큼 기다렸다가 총알 발사
    /// </summary>
    public float delay;
    public void ShootBullet(int bulletPatternIdx)
    {
        PlayAnim();
        StartCoroutine(WaitAndShoot(bulletPatternIdx));
    }
    IEnumerator WaitAndShoot(int bulletPatternIdx)
    {
        // The coroutine runs on this component, so deactivating its GameObject during the wait
        // cancels the shot.
        yield return new WaitForSeconds(delay);

        BulletPatternInfozData bulletPatternData = GameData.BulletPatterns.GetBulletPattern(bulletPatternIdx);
        if (bulletPatternData != null)
        {
            var bullet = GlobalVariables.Instance.SplittingBullet();
            var tm = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME].Spawn(bullet);
            var bulletPos = transform.position;
            // Bullets are placed on the y = 0 plane whatever the launcher's height.
            bulletPos.y = 0;
            tm.position = bulletPos;

            BulletPattern pattern = ScriptableObject.CreateInstance<BulletPattern>();
            pattern.InitInfo(bulletPatternData);

            float a = transform.rotation.eulerAngles.y;
            // Yaw is brought into [-180, 180]; for example 300 becomes -60.
            while (a > 180)
            {
                a -= 360;
            }
            while (a < -180)
            {
                a += 360;
            }

            tm.GetComponent<SplittingBullet>().Init(pattern, enemy.elemental, enemy.Damage, a);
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
