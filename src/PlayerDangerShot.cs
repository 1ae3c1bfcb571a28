/*
 * Fires a counter-attack when a collider tagged as an enemy bullet enters this object's trigger,
 * then waits out a 0.2-second cooldown that Update counts down. Shoot plays a random voice clip
 * and picks a pattern from the player's plane type: NF and SA use ShootLaser, DB uses ShootArrow,
 * AC uses ShootShotGun, and other types fire nothing. Each pattern looks up its bullet count and
 * damage percentage by the plane's evade skill level and returns early if no entry exists. Pause
 * and Resume turn the trigger response off and on.
 */
using UnityEngine;
using System.Collections;

public class PlayerDangerShot : MonoBehaviour
{
	/// <summary>
	/// Seconds that must pass after a counter-attack before another can fire.
	/// </summary>
	float	coolTime = 0.2f;
	float	remainTime;
	public AudioClip[]	clips;
	bool nowPause = false;

	void Shoot ()
	{
		PlaneType planeType = Player.Instance.playerPlane.PlaneType;
		// The clip plays for every plane type, even one that matches no pattern.
		AudioManager.Instance.playVoiceSound (clips [Random.Range (0, clips.Length)], 2.0f);

		if (planeType == PlaneType.NF) {
			ShootLaser ();
		} else if (planeType == PlaneType.SA) {
			ShootLaser ();
		} else if (planeType == PlaneType.DB) {
			ShootArrow ();
		} else if (planeType == PlaneType.AC) {
			ShootShotGun ();
		}
	}

	void ShootShotGun ()
	{
		int level = Player.Instance.playerPlane.PlaneData.evadeSkillLevel;
		EvadeSkillLevelInfozData infoz = GameData.evadeSkillLevels.GetEvadeSkillLevel (level);
		if (infoz == null) {
			DebugEx.LogError ("null infoz data");
			return;
		}
		
		int numBullet = infoz.nNum;
		
		for (int i=0; i<numBullet; ++i) {
			Transform tmBullet =
				PoolManager.Pools [ReadOnlyValues.BULLET_POOL_NAME].Spawn (GlobalVariables.Instance.Bullet (28),
			                                                                 transform.position, Quaternion.identity);
			Bullet bullet = tmBullet.GetComponent<Bullet> ();
			// Fans the bullets evenly over -40° to 40°: nNum 5 gives -40, -20, 0, 20, 40.
			float angle = -40 + i * 80f / (infoz.nNum - 1);
			// Angle 0 points toward -z, and positive angles lean toward +x.
			Vector3 dir = new Vector3 (Mathf.Sin (angle * Mathf.Deg2Rad), 0.0f, -Mathf.Cos (angle * Mathf.Deg2Rad));
			bullet.SetDirection (dir);
			// nDamage is a percentage of plane damage: 100 damage with nDamage 150 gives 150.
			bullet.damage = Player.Instance.playerPlane.Damage * (infoz.nDamage/100.0f);
			bullet.SetSpeed (2f, 5.0f);

			Bullet3	bullet3 = tmBullet.GetComponent<Bullet3>();
			if (bullet3 != null)
			{
				bullet3.SetElemental(Player.Instance.elemental, Player.Instance.elementalSubType);
				// Element level is the skill level divided by four and truncated: level 7 gives 1.
				bullet3.SetLevel((int)(level/4.0f));
			}
			
		}
	}
	
	void ShootArrow ()
	{
		StartCoroutine	(ShootArrowEnumerator());
	}

	/// <summary>
	/// Fires nInfoz.nNum arrows 0.07 s apart as a coroutine, each one aimed at the nearest enemy at
	/// the time it fires.
	/// </summary>
	IEnumerator ShootArrowEnumerator()
	{
		int baseLevel = Player.Instance.playerPlane.PlaneData.BaseLevel;
		int level = Player.Instance.playerPlane.PlaneData.evadeSkillLevel;
		EvadeSkillLevelInfozData infoz = GameData.evadeSkillLevels.GetEvadeSkillLevel (level);
		
		if (infoz == null) {
			DebugEx.LogError("null infoz data");
			yield break;
		}

		for (int i=0; i<infoz.nNum; i++) {
			// Enemies are found again for each arrow, so enemies that die or spawn between shots
			// are taken into account.
			Enemy[] enemies = GameObject.FindObjectsOfType<Enemy> ();
			Enemy nearEnemy = null;
			float distMin = float.MaxValue;
			
			for (int k=0; k<enemies.Length; ++k) {
				// Enemies at a greater z than this object are skipped, so only those at or behind
				// its z can be targets.
				if (enemies[k].transform.position.z > transform.position.z)
					continue;
				
				float dist = Vector3.Distance (enemies [k].transform.position, transform.position);

				if (dist < distMin) {
					nearEnemy = enemies [k];
					distMin = dist;
				}
			}
			
			// With no enemy in range, that arrow is not fired, but the 0.07-second wait still
			// runs.
			if (nearEnemy != null) {
				Transform tmBullet = PoolManager.Pools [ReadOnlyValues.BULLET_POOL_NAME].Spawn (GlobalVariables.Instance.Bullet (27), transform.position, Quaternion.identity);
				Bullet bullet = tmBullet.GetComponent<Bullet> ();
				Vector3 direction = (nearEnemy.transform.position - transform.position).normalized;
				bullet.SetDirection (direction);
				// Arrow damage comes from the plane's base level, not from its current Damage.
				bullet.damage = LAUtils.BaseDamageValue(baseLevel, level/4.0f);
				bullet.SetSpeed (3f, 3.0f);
				
				Bullet3	bullet3 = tmBullet.GetComponent<Bullet3>();
				
				if (bullet3 != null)
				{
					bullet3.SetElemental(Player.Instance.elemental, Player.Instance.elementalSubType);
					bullet3.SetLevel((int)(level/4.0f));
				}
			}
			
			yield return new WaitForSeconds (0.07f);
		}

		yield return null;
	}
	
	void ShootMissile ()
	{
		for (int i=0; i<5; i++) {
			Transform tmBullet = PoolManager.Pools ["Bullets"].Spawn (GlobalVariables.Instance.Missile (Player.Instance.playerPlane.PlaneData.BulletStyle), 
			                                                            transform.position, Quaternion.identity);
			Missile bullet = tmBullet.GetComponent<Missile> ();	
			// Random x in [-1, 1] and z of -1, so missiles fly toward -z with random sideways
			// drift.
			Vector3 direction = new Vector3 (Random.Range (-1.0f, 1.0f), 0.0f, -1.0f);
			bullet.SetDirection (direction);
			bullet.Init();
			bullet.damage = Player.Instance.playerPlane.Damage * 2.0f;
		}
	}
	
	void ShootLaser ()
	{
		int level = Player.Instance.playerPlane.PlaneData.evadeSkillLevel;
		EvadeSkillLevelInfozData infoz = GameData.evadeSkillLevels.GetEvadeSkillLevel (level);
		
		if (infoz == null) {
			DebugEx.LogError("null infoz data");
			return;
		}
		
		for (int i=0; i<infoz.nNum; ++i) {
			float angleLimit = Mathf.PI;
			// A random angle over the whole circle: 0 points toward +z and π/2 toward +x.
			float angle = Random.Range (-angleLimit, angleLimit);
			float x = Mathf.Sin (angle);
			float z = Mathf.Cos (angle);
			
			Transform tmBullet = 
				PoolManager.Pools ["Bullets"].Spawn (GlobalVariables.Instance.Missile2(), transform.position, Quaternion.identity);
			Missile bullet = tmBullet.GetComponent<Missile> ();	
			bullet.SetDirection (new Vector3 (x, 0.0f, z));
			bullet.SetSpeed (2f, 4.0f);
			bullet.SetAngleVel (150, 300);
			bullet.damage = Player.Instance.playerPlane.Damage * (infoz.nDamage/ 100.0f);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Counts the cooldown down; the value may fall slightly below zero, which OnTriggerEnter
		// treats as ready.
		if (remainTime > 0) {
			remainTime -= Time.deltaTime;
		}
		
	}

	public void Pause()
	{
		nowPause = true;
	}

	public void Resume()
	{
		nowPause = false;
	}

	void OnTriggerEnter (Collider collider)
	{
		if (nowPause)
			return;

		if (remainTime > 0)
			return;
		 
		// Only enemy bullets fire the counter-attack, and firing restarts the cooldown.
		if (collider.tag == TagHelper.EnemyBulletTag) {
			Shoot ();
			remainTime = coolTime;
		}
	}
}
