using Xunit;

public class InGameTests
{
	[Fact]
	public void StageOnePlaysThroughItsWaves()
	{
		ShippedTables.Load();
		GlobalVariables g = GlobalVariables.Instance;
		g.MissionType = MissionType.Story;
		g.StageId = 1;
		g.MissionId = 1;
		g.BaseCardIdxz = new[] { 0, -1, -1, -1, -1, -1 };
		g.CardIdxz = new[] { 0, -1, -1, -1, -1, -1 };
		g.CardLevelz = new[] { 1, 1, 1, 1, 1, 1 };
		g.CardLuckz = new int[GlobalVariables.CardMaxInGame];
		g.CardWingmanz = new _CardWingman[GlobalVariables.CardMaxInGame];
		g.UserCards = new UserCardData[GlobalVariables.CardMaxInGame];

		GamePlayer.PlayerProgram.BuildScene("Game");
		// The wave counter and wave notice are blank placeholders that throw without their art.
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
