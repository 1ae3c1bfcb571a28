using Xunit;

public class InGameTests
{
	/// <summary>
	/// The Game scene's root objects as the scene holds them: the pools, the squad with a plane in each
	/// slot (a launcher in front of it), the Player, the UI and the managers.
	/// </summary>
	private static void BuildGameScene()
	{
		foreach (string pool in new[] { "Bullets", "Enemies", "Items", "Skills", "Shadows", "HUD", "Effects" })
		{
			UnityEngine.FrameLoop.AddSceneObject("{\"name\":\"" + pool + "\",\"components\":[{\"type\":\"SpawnPool\",\"poolName\":\"" + pool + "\"}]}");
		}
		UnityEngine.FrameLoop.AddSceneObject("{\"name\":\"Player\",\"tag\":\"Player\",\"localPosition\":[0,0,-0.3],\"components\":[{\"type\":\"Player\"},{\"type\":\"BoxCollider\",\"isTrigger\":true,\"size\":[0.1,0.1,0.1]}]}");
		string planes = "";
		string names = "";
		string btns = "";
		for (int i = 0; i < 6; i++)
		{
			planes += (i > 0 ? "," : "") + "{\"name\":\"Plane" + i + "\",\"localPosition\":[0,0,-0.3],\"components\":[{\"type\":\"PlayerPlane\",\"launcher\":\"Plane" + i
				+ "/Launcher\"},{\"type\":\"PlayerPlaneNextWaveBasic\"}],\"children\":[{\"name\":\"Launcher\",\"localPosition\":[0,0,-0.1],\"components\":[{\"type\":\"PlayerBulletLauncher\"}]}]}";
			names += (i > 0 ? "," : "") + "\"Plane" + i + "\"";
			btns += (i > 0 ? "," : "") + "{\"stars\":[null,null,null,null,null,null]}";
		}
		UnityEngine.FrameLoop.AddSceneObject("{\"name\":\"PlayerPlanes\",\"components\":[{\"type\":\"PlayerPlanes\",\"planes\":[" + names + "],\"btns\":[" + btns + "]}],\"children\":[" + planes + "]}");
		string thirteen = "[null,null,null,null,null,null,null,null,null,null,null,null,null]";
		UnityEngine.FrameLoop.AddSceneObject("{\"name\":\"GameUI\",\"components\":[{\"type\":\"GameUI\",\"ItemTimes\":{\"Objs\":" + thirteen + ",\"Foregrounds\":" + thirteen + "}}]}");
		foreach (string root in new[] { "BackgroundManager", "ItemManager", "BossCutScene", "PatternManager" })
		{
			UnityEngine.FrameLoop.AddSceneObject("{\"name\":\"" + root + "\",\"components\":[{\"type\":\"" + root + "\"}]}");
		}
	}

	private static void LoadShippedTables()
	{
		new UnityEngine.GameObject("InfozHelper").AddComponent<InfozHelper>();
		foreach (System.Collections.IEnumerator download in new[] { ResourceManager.Instance.DownloadInfozBundle(), ResourceManager.Instance.DownloadPlayerModelBundle(0) })
		{
			for (int frame = 0; frame < 3000 && download.MoveNext(); frame++)
			{
				UnityEngine.FrameLoop.Step();
			}
		}
		GameData.LoadFromBundle(1);
		LanguageData.Load();
	}

	[Fact]
	public void StageOnePlaysThroughItsWaves()
	{
		UnityEngine.FrameLoop.Reset();
		LoadShippedTables();
		GlobalVariables g = GlobalVariables.Instance;
		g.MissionType = MissionType.Story;
		g.StageId = 1;
		g.MissionId = 1;
		g.BaseCardIdxz = new[] { 0, -1, -1, -1, -1, -1 };
		g.CardIdxz = new[] { 0, -1, -1, -1, -1, -1 };
		g.CardLevelz = new[] { 1, 1, 1, 1, 1, 1 };
		g.CardLuckz = new int[6];
		g.CardWingmanz = new _CardWingman[6];
		g.UserCards = new UserCardData[6];

		BuildGameScene();
		// This scene has no wave counter or wave notice.
		PatternManager.Instance.waveUI = null;
		PatternManager.Instance.waveNoti = null;

		// The first wave's enemy comes in and the lead plane's gun brings it down.
		Assert.True(UnityEngine.FrameLoop.RunUntil(() => PatternManager.Instance.formationWave != null, 5f));
		Assert.Equal("Wave1", PatternManager.Instance.formationWave.name.Replace("(Clone)", ""));
		Assert.True(UnityEngine.FrameLoop.RunUntil(() => PoolManager.Pools["Bullets"].Count > 0, 3f));
		Assert.True(UnityEngine.FrameLoop.RunUntil(() => g.KillCount >= 1, 15f));
		Assert.Equal(1, g.KillCount);

		// Its coin falls to the Player, and the squad moves on to the second wave.
		Assert.True(UnityEngine.FrameLoop.RunUntil(() => Player.Instance.Coin > 0, 10f));
		Assert.True(UnityEngine.FrameLoop.RunUntil(() => PatternManager.Instance.formationWave.name.StartsWith("Wave2"), 10f));
		Assert.False(Player.Instance.IsDead());
	}

	[Fact]
	public void BulletDamageTakesElementAndDefenceAndPassesThrough()
	{
		UnityEngine.FrameLoop.Reset();
		GlobalVariables.Instance.StageId = 0;
		new UnityEngine.GameObject("Bullets").AddComponent<SpawnPool>();
		UnityEngine.GameObject enemyObj = new UnityEngine.GameObject("Enemy");
		EnemyPlane enemy = enemyObj.AddComponent<EnemyPlane>();
		enemy.maxHp = 1000;
		enemy.defence = 5;
		enemy.elemental = Elemental.Green;
		enemy.Init(null, 0, 0, 0);
		enemy.Live();

		Bullet bullet = new UnityEngine.GameObject("Bullet").AddComponent<Bullet>();
		bullet.damage = 25f;
		bullet.elemental = Elemental.Red;
		bullet.passThroughNum = 1;
		UnityEngine.FrameLoop.Step();

		// Red beats Green: (25 - 5) x 1.62. The first hit spends the pass and the bullet flies on.
		bullet.HitEnemy(enemyObj, enemy.elemental, enemy.Damaged, true, false);
		Assert.Equal(1000f - 20f * 1.62f, enemy.CurHP, 3);
		Assert.Equal(0, bullet.passThroughNum);
		Assert.True(bullet.gameObject.activeSelf);

		// Green beats Blue, so a Blue bullet deals 0.6 of it.
		bullet.elemental = Elemental.Blue;
		bullet.HitEnemy(enemyObj, enemy.elemental, enemy.Damaged, true, false);
		Assert.Equal(1000f - 20f * 1.62f - 20f * 0.6f, enemy.CurHP, 3);
	}

	[Fact]
	public void BulletPatternFiresCentredFansAndItsMuzzleGoes()
	{
		UnityEngine.FrameLoop.Reset();
		new UnityEngine.GameObject("Bullets").AddComponent<SpawnPool>();
		BulletPattern pattern = UnityEngine.ScriptableObject.CreateInstance<BulletPattern>();
		pattern.bulletNum = 3;
		pattern.angleGap = 30f;
		pattern.speed = 200f;
		pattern.repeat = 2;
		pattern.repeatDelay = 0.5f;

		SpawnPool pool = PoolManager.Pools["Bullets"];
		UnityEngine.Transform muzzle = pool.Spawn(GlobalVariables.Instance.SplittingBullet(), new UnityEngine.Vector3(0f, 0f, -2f), UnityEngine.Quaternion.identity);
		muzzle.GetComponent<SplittingBullet>().Init(pattern, Elemental.Red, 7f, 0f);
		UnityEngine.FrameLoop.Run(1f);

		// Two volleys of three, the muzzle taken back; 200 pattern units a second is one world unit,
		// and angle 0 goes down the screen (+z) with the fan at -30, 0 and 30 degrees.
		Assert.Equal(6, pool.Count);
		EnemyBullet first = pool[0].GetComponent<EnemyBullet>();
		Assert.Equal(7f, first.damage);
		Assert.Equal(Elemental.Red, first.elemental);
		float[] xs = new float[3];
		for (int i = 0; i < 3; i++)
		{
			xs[i] = pool[i].position.x;
			Assert.True(pool[i].position.z > -1.2f);
		}
		System.Array.Sort(xs);
		Assert.True(xs[0] < -0.4f && System.Math.Abs(xs[1]) < 0.01f && xs[2] > 0.4f);
	}
}
