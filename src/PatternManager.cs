using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the enemy waves of the mission. The mission's pattern is a prefab under
/// Resources/Pattern (see PatternPath) whose children are its waves, each carrying an
/// EnemyFormationWave. One wave runs at a time; once its enemies are all gone, or its bosses are
/// dead, the squad flies on to the next wave, and after the last one the mission ends; a PvP match
/// plays its waves over again until the squad is down.
/// </summary>
public class PatternManager : MonoBehaviour
{
	public static PatternManager Instance { get; private set; }

	public WaveUI waveUI;
	public WaveNoti waveNoti;
	/// <summary>
	/// Seconds the squad takes between two waves.
	/// </summary>
	private const float NextWaveTime = 2f;

	public EnemyFormationWave formationWave { get; private set; }

	public bool NowPause { get; private set; }
	public bool NowNextWave { get; private set; }
	public bool StopSpawn { get; private set; }
	public bool IsEnd { get; private set; }

	public float WaveTime
	{
		get { return formationWave != null ? formationWave.ElapsedTime : 0f; }
	}

	private List<GameObject> wavePrefabs = new List<GameObject>();
	private int waveIdx = -1;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	IEnumerator Start()
	{
		// Enemies and bullets come from the in-game prefabs, so nothing starts before they are in.
		while (!GlobalVariables.Instance.IsLoaded)
		{
			yield return null;
		}

		string path = PatternPath();
		GameObject pattern = Resources.Load(path) as GameObject;
		if (pattern == null)
		{
			DebugEx.LogError("null pattern : " + path);
			yield break;
		}
		wavePrefabs.Clear();
		for (int i = 0; i < pattern.transform.childCount; i++)
		{
			wavePrefabs.Add(pattern.transform.GetChild(i).gameObject);
		}
		if (wavePrefabs.Count > 0)
		{
			StartWave(0);
		}
	}

	/// <summary>
	/// Under a folder named by the mission type's number: story missions are
	/// "Pattern/0/{stage}_{mission}"; missions picked by one index (special, hard, arbeit) use it
	/// alone, raids their raid index and challenges stage and mission.
	/// </summary>
	public static string PatternPath()
	{
		GlobalVariables g = GlobalVariables.Instance;
		switch (g.MissionType)
		{
			case MissionType.SpecialMission:
			case MissionType.HardMission:
			case MissionType.Arbeit:
				return string.Format("Pattern/{0}/{1}", (int)g.MissionType, g.SpecialMissionIdx);
			case MissionType.Raid:
				return string.Format("Pattern/{0}/{1}", (int)g.MissionType, g.RaidInfoIdx);
			case MissionType.Challenge:
				return string.Format("Pattern/{0}/{1}_{2}", (int)g.MissionType, g.ChallengeStageIdx, g.ChallengeMissionIdx);
			default:
				return string.Format("Pattern/{0}/{1}_{2}", (int)g.MissionType, g.StageId, g.MissionId);
		}
	}

	private void StartWave(int idx)
	{
		if (formationWave != null)
		{
			Destroy(formationWave.gameObject);
		}
		waveIdx = idx;
		GameObject go = Instantiate(wavePrefabs[idx]) as GameObject;
		go.transform.parent = transform;
		formationWave = go.GetComponent<EnemyFormationWave>();
		formationWave.Init();
		formationWave.PreLoadEnemies();

		if (waveUI != null)
		{
			waveUI.SetWave(idx + 1, wavePrefabs.Count);
		}
	}

	void Update()
	{
		if (formationWave == null || NowPause || NowNextWave || IsEnd)
		{
			return;
		}
		formationWave.UpdateWave(Time.deltaTime);

		if (formationWave.AllBossDead() || formationWave.AllEnemyDead())
		{
			formationWave.Clear();
			StartCoroutine(NextWave());
		}
	}

	private IEnumerator NextWave()
	{
		DespawnAllEnemyBullets();

		if (waveIdx + 1 >= wavePrefabs.Count && GlobalVariables.Instance.MissionType != MissionType.PVP)
		{
			IsEnd = true;
			StopSpawn = true;
			if (Player.Instance != null)
			{
				Player.Instance.EndMission();
			}
			yield break;
		}

		NowNextWave = true;
		// Enemies a boss leaves behind go with its wave.
		PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME].DespawnAll();
		if (waveNoti != null)
		{
			waveNoti.ShowNoti(waveIdx + 2, wavePrefabs.Count);
		}
		if (PlayerPlanes.Instance != null)
		{
			yield return StartCoroutine(PlayerPlanes.Instance.NextWave(NextWaveTime));
		}
		else
		{
			yield return new WaitForSeconds(NextWaveTime);
		}

		StartWave((waveIdx + 1) % wavePrefabs.Count);
		NowNextWave = false;
	}

	public void Pause()
	{
		NowPause = true;
	}

	public void Resume()
	{
		NowPause = false;
	}

	/// <summary>
	/// The player is down for good: nothing more spawns and the waves stop.
	/// </summary>
	public void StopFail()
	{
		StopSpawn = true;
		IsEnd = true;
	}

	public void PlayBossCutScene(string name, Elemental elemental, int attackPower)
	{
		if (BossCutScene.Instance != null)
		{
			BossCutScene.Instance.ShowCutscene(name, elemental, attackPower);
		}
	}

	/// <summary>
	/// Takes every enemy bullet and laser back to the bullet pool.
	/// </summary>
	public void DespawnAllEnemyBullets()
	{
		EnemyBullet[] bullets = FindObjectsOfType<EnemyBullet>();
		for (int i = 0; i < bullets.Length; i++)
		{
			bullets[i].Despawn();
		}
		EnemyLaser[] lasers = FindObjectsOfType<EnemyLaser>();
		for (int i = 0; i < lasers.Length; i++)
		{
			lasers[i].Despawn();
		}
	}
}
