/*
 * A pooled enemy with scaled HP, damage and defence, an optional pooled HP bar, a shadow and
 * drops. A spawner calls Init with a formation and drop counts; this resets HP, HUD, collider and
 * shadow, but the enemy stays dead until Live. Bullet triggers then send hits to Damaged, which
 * lowers CurHP. The CurHP setter calls Crash at zero, which scores, drops coins, items and
 * power-ups, and calls the PlayDestroyEffect hook. Remove does the same teardown without score or
 * drops.
 */
using UnityEngine;

public class EnemyBase : Enemy
{	
	public bool showHPBar = false;
	
	public Transform HUD;

	public ShadowAnchor shadowAnchor = null;
	
	public float damage = 10.0f;
	public float defence = 0.0f;
	
    public AudioClip ExplosionAudioClip;

    public int Star = 1;

    /// <summary>
    /// The formation this enemy belongs to, which may be null; Crash and Remove tell it to drop
    /// this enemy.
    /// </summary>
    protected EnemyFormation formation = null;

    /// <summary>
    /// Multiplier on the damage field, set through SetFactors; damage 10 with a factor of 1.5 gives
    /// Damage 15.
    /// </summary>
    private float damageFactor = 1.0f;
    public float Damage
    {
        get { return damage * damageFactor; }
    }

    protected float currentHP = 0;

	public int maxHp = 10;
    public float hpFactor = 1.0f;

    public Elemental elemental = Elemental.None;

    public int ItemNum { get; private set; }
    public int StarNum { get; private set; }
    public int PowerNum { get; private set; }
 
    public GameObject ItemObj;

    /// <summary>
    /// Base HP times hpFactor, so maxHp 10 with hpFactor 2.5 gives 25; raid bosses set hpFactor
    /// back to 1.
    /// </summary>
    public float MaxHP
    {
        get { return maxHp * hpFactor; }
    }
    public float CurHP
    {
        get { return currentHP; }
        // All HP changes pass through here. The value is clamped to 0..MaxHP, the bar is shown the
        // first time HP drops below max, and its fill becomes HP/MaxHP (15 of 25 gives 0.6). At 0,
        // Crash is called, which returns at once if the enemy is already dead.
        set
        {
            float max = MaxHP;
            currentHP = Mathf.Clamp(value, 0, max);
            if (barHP != null)
            {
                if (barHP.gameObject.activeInHierarchy == false && currentHP < max)
                {
                    barHP.gameObject.SetActive(true);
                }

                barHP.value = Mathf.Clamp01(currentHP / max);
            }

            if (currentHP <= 0)
            {
                Crash();
            }
        }
    }
	/// <summary>
	/// Base score that Crash uses in Challenge and PVP missions.
	/// </summary>
	[SerializeField]
    protected int  point  = 0;
	
    protected Transform tm;

    protected UnitHUD unitHud;
    protected UISlider barHP;

    public override bool IsDead  { get; protected set; }

    protected virtual void Start()
    {
        tm = transform;
		IsDead = false;
    }

    private bool isRaidBoss = false;
    public bool IsRaidBoss
    {
        get
        {
            return isRaidBoss;
        }
    }

    protected virtual void Update()
    {
        float dt = Time.deltaTime;

        UpdateShine(dt);
    }

    /// <summary>
    /// Copies HP, damage and defence from table data. A phase index only overrides the phase
    /// component when it is above 0, so 0 keeps the prefab's own value.
    /// </summary>
    public void ApplyData(EnemyInfozData infozData)
    {
        maxHp = infozData.nHp;
        damage = infozData.nDamage;
        defence = infozData.nDefence;

        if (infozData.nInitPhaseIdx > 0)
        {
            EnemyPlanePhase planePhase = GetComponent<EnemyPlanePhase>();
            if (planePhase != null)
            {
                planePhase.initPhase = infozData.nInitPhaseIdx;
            }
        }

        if (infozData.nInitBulletPhaseIdx > 0)
        {
            EnemyBulletPhase bulletPhase = GetComponent<EnemyBulletPhase>();
            if (bulletPhase != null)
            {
                bulletPhase.initPhase = infozData.nInitBulletPhaseIdx;
            }
        }
    }

    /// <summary>
    /// Loads and attaches a model only while renderObj is unset and an asset name is given; the
    /// model is centred on this enemy.
    /// </summary>
    public void LoadPlaneObject(EnemyInfozData infozData)
    {
        if (renderObj == null && false == string.IsNullOrEmpty(infozData.szModelAssetName))
        {
            Object prefab = ResourceManager.Instance.LoadEnemyModel(infozData.szModelBundleName, infozData.szModelAssetName);
            GameObject go = GameObject.Instantiate(prefab) as GameObject;
            go.transform.parent = this.transform;
            go.transform.localPosition = Vector3.zero;
            renderObj = go.GetComponent<Renderer>();

            // 보스의 경우에는 항상 강제로 삽입
            if (name.Contains("MidBoss"))
            {
                go.AddComponent<EnemyPlaneTweener>();
            }
        }
    }

    /// <summary>
    /// Writes the raw HP fields directly, bypassing the CurHP setter, so no bar update or Crash
    /// happens. Init clears the raid flag and refills HP, so this call has to come after Init.
    /// </summary>
    public void SetRaidBoss(int curHP, int maxHP)
    {
        hpFactor = 1.0f;
        maxHp = maxHP;
        currentHP = curHP;
        isRaidBoss = true;
    }

	/// <summary>
	/// Resets state for a new spawn: full HP, and an HP bar when showHPBar is set and a "HUD" pool
	/// exists. It also enables the collider, spawns the shadow, and shows the item marker only when
	/// items or power-ups will drop.
	/// </summary>
	private void Init(){
		currentHP = MaxHP;
		
		if (showHPBar)
		{
			Transform hudTransform = null;
			if (PoolManager.Pools.ContainsKey("HUD"))
			{
                hudTransform = PoolManager.Pools["HUD"].Spawn(GlobalVariables.Instance.EnemyHUD());
			}
			
			if (hudTransform != null)
			{
				// The bar is sized from the HUD marker's local scale: y gives the uniform scale
				// and x/y gives the width. A marker scaled (2, 0.5) yields scale 0.5 and width
				// 400.
				float sx = HUD.transform.localScale.x;
				float sy = HUD.transform.localScale.y;
				hudTransform.position = new Vector3(100, 0, 0);
				hudTransform.localScale = new Vector3(sy, sy, 1);
                unitHud = hudTransform.GetComponent<UnitHUD>();
				unitHud.target = transform;
                unitHud.offset = HUD.transform.localPosition;
                barHP = unitHud.GetComponent<UISlider>();
				barHP.value = 1;
				EnemyHpBar hpbar = unitHud.GetComponent<EnemyHpBar>();
				hpbar.SetWidth((int)((sx / sy)*100.0f));
				hpbar.SetElemental(this.elemental);

				hudTransform.gameObject.SetActive(true);
			}
		}

        // Left dead here, so bullets and damage are ignored until Live is called.
        IsDead = true;
		
		if (collider != null)
		{
			collider.enabled = true;
		}
		
		if (shadowAnchor != null)
		{
			shadowAnchor.SpawnShadow();
		}
        if (ItemObj != null)
        {
            if (ItemNum > 0 || PowerNum > 0)
            {
                ItemObj.SetActive(true);
            }
            else
            {
                ItemObj.SetActive(false);
            }
        }

        isRaidBoss = false;
	}
	
	/// <summary>
	/// Stores the formation and drop counts before the private Init runs, because Init reads
	/// ItemNum and PowerNum to set the item marker.
	/// </summary>
	public virtual void Init(EnemyFormation formation, int starNum, int itemNum, int powerNum)
    {
		this.formation = formation;
        StarNum = starNum;
        ItemNum = itemNum;
        PowerNum = powerNum;

        Init();
	}
	
    public virtual void Live()
    {
		IsDead = false;
	}
    /// <summary>
    /// Only colliders tagged "Bullet" with a Bullet component count; the bullet is given this
    /// enemy's element and its Damaged method as the callback.
    /// </summary>
    protected virtual void OnTriggerEnter(Collider collider)
    {
        if (IsDead)
        {
			return;
		}

		if (collider.tag == "Bullet")
        {
			Bullet bullet = collider.GetComponent<Bullet>();
			if (bullet != null)
            {
				bullet.HitEnemy(this.gameObject, this.elemental, new Bullet.BulletEnemyDamageDelegate(this.Damaged), true, true);
			}
		}
	}
	
	protected virtual void PlayDestroyEffect()
    {
	}
	
	/// <summary>
	/// The IsDead guard keeps a second zero-HP write from scoring and dropping loot twice.
	/// </summary>
	protected virtual void Crash()
    {
		if (IsDead)
    {
			return;
		}

        if (Random.value < 0.1f)
        {
            Player.Instance.PlayCrashEnemyVoiceSound();
        }

        if (ExplosionAudioClip != null)
        {
            AudioManager.Instance.playSoundEffect(ExplosionAudioClip, 0.5f);
        }
		
		DespawnHUD();
		DespawnShadow();

        // Score is awarded only in Challenge and PVP. Challenge gives point × stage index × 10, so
        // point 3 in stage 2 gives 60. PVP gives point × 10 × the PVP ratio, truncated to an int.
        if(GlobalVariables.Instance.MissionType == MissionType.Challenge)
        {
            Player.Instance.AddKillScore(point * GlobalVariables.Instance.ChallengeStageIdx * 10);
        }
        else if(GlobalVariables.Instance.MissionType == MissionType.PVP)
        {
            Player.Instance.AddKillScore((int)((point * 10) * MissionManager.Instance.PVPScoreRatio));
        }

        if (ItemObj != null)
        {
            ItemObj.SetActive(false);
        }

        if (formation != null)
        {
			formation.RemoveEnemy(this);
		}

        GenerateCoin(this.StarNum);
        GenerateItem(this.ItemNum);	
        GeneratePower(this.PowerNum);

        IsDead = true;
		
		PlayDestroyEffect();
   }

    /// <summary>
    /// Takes the enemy out like Crash but with no sound, score or drops; it does nothing if the
    /// enemy is already dead.
    /// </summary>
    public void Remove()
    {
        if (IsDead)
        {
            return;
        }
        DespawnHUD();
        DespawnShadow();

        if (formation != null)
        {
            formation.RemoveEnemy(this);
        }

        IsDead = true;

        PlayDestroyEffect();
    }
	
	/// <summary>
	/// Clears the bar's target before returning it to the "HUD" pool. It also disables the
	/// collider, so a dead enemy receives no more trigger hits.
	/// </summary>
	protected void DespawnHUD(){
		if (unitHud != null)
		{
            unitHud.target = null;
            PoolManager.Pools["HUD"].Despawn(unitHud.transform);
			unitHud = null;
		}

		if (collider != null)
		{
			collider.enabled = false;
		}
	}
	
	private void DespawnShadow(){
		if (shadowAnchor != null)
		{
			shadowAnchor.DespawnShadow();
		}
	}
	
	/// <summary>
	/// The base coroutine delays the pool return by one frame, while the HUD and shadow are
	/// released immediately.
	/// </summary>
	public override void Despawn(){
		base.Despawn();
		
		DespawnHUD();
		DespawnShadow();
	}

    private static readonly int Coin01Value = 5;

    /// <summary>
    /// Splits num coin units into large coins worth Coin01Value and small ones: large = num/7 − 1,
    /// floored at 0, and small = num − 5 × large. For num 20 this gives 1 large and 15 small, 16
    /// coins; for num 6 it gives 6 small.
    /// </summary>
    protected void GenerateCoin(int num)
    {
        int Coin01Num = num / 7 - 1;
        if (Coin01Num < 0)
        {
            Coin01Num = 0;
        }
        int Coin00Num = num - (Coin01Value * Coin01Num);


        int genNum = Coin01Num + Coin00Num;
        float radiusFactor = 0.03f;

        // Each coin steps 0.03 further out, but above 10 coins the step becomes 0.3/count so the
        // spread stays near 0.3; 16 coins step 0.01875.
        if (genNum > 10)
        {
            radiusFactor = 0.3f / (float)genNum;
        }

        for (int i = 0; i < genNum; ++i)
        {
            float i_radiusFactor = (i * radiusFactor);
            // Angles in 0..π keep the sine non-negative, so the z offset is never negative.
            float r = Random.Range(0.0f, Mathf.PI);
            Vector3 gap = new Vector3(i_radiusFactor * Mathf.Cos(r), 0.0f, i_radiusFactor * Mathf.Sin(r));
            // The first Coin01Num coins use coin prefab index 1; the rest use index 0.
            int spawnNum = i < Coin01Num ? 1 : 0;
           
			Transform itemInstance = PoolManager.Pools[ReadOnlyValues.ITEM_POOL_NAME].Spawn(GlobalVariables.Instance.Coin(spawnNum));


            Coin coin = itemInstance.GetComponent<Coin>();
            // Scatter speed grows by 0.02 per unit, capped at 1.2 (num 20 gives ±0.4 on x); the z
            // velocity is zero or negative.
            float initRandomRange = Mathf.Clamp(num * 0.02f, 0, 1.2f);

            Vector3 initRandomVel = new Vector3(Random.Range(-initRandomRange, initRandomRange), 0.0f, Random.Range(-initRandomRange, 0.0f));
            
            coin.Init(tm.position + gap, initRandomVel);
        }
    }

    protected void GenerateItem(int num)
    {
        for (int i = 0; i < num; ++i)
        {
            float i_radiusFactor = (i * 0.03f);
            float r = Random.Range(0.0f, Mathf.PI);
            Vector3 gap = new Vector3(i_radiusFactor * Mathf.Cos(r), 0.0f, i_radiusFactor * Mathf.Sin(r));
            // Each item is a shield or a magnet with even odds; both start drifting at −0.4 on z.
            float itemTwo = Random.Range(0.0f, 1.0f);
            if (itemTwo < 0.5f)
            {
                Transform itemInstance = PoolManager.Pools[ReadOnlyValues.ITEM_POOL_NAME].Spawn(GlobalVariables.Instance.ShieldItem());
                Item item = itemInstance.GetComponent<Item>();
                item.Init(tm.position + gap, new Vector3(0, 0, -0.4f));
            }
            else
            {
                Transform itemInstance = PoolManager.Pools[ReadOnlyValues.ITEM_POOL_NAME].Spawn(GlobalVariables.Instance.MagnetItem());
                Item item = itemInstance.GetComponent<Item>();
                item.Init(tm.position + gap, new Vector3(0, 0, -0.4f));
            }
        }
	}

    protected void GeneratePower(int num)
    {
        for (int i = 0; i < num; ++i)
        {
            float i_radiusFactor = (i * 0.03f);
            float r = Random.Range(0.0f, Mathf.PI);
            Vector3 gap = new Vector3(i_radiusFactor * Mathf.Cos(r), 0.0f, i_radiusFactor * Mathf.Sin(r));
            Transform itemInstance = PoolManager.Pools[ReadOnlyValues.ITEM_POOL_NAME].Spawn(GlobalVariables.Instance.LevelupItem());
            Item item = itemInstance.GetComponent<Item>();
            item.Init(tm.position + gap, new Vector3(0, 0, -0.4f));
        }
    }

    public void SetFactors(float damageFactor, float hpFactor)
    {
        this.damageFactor = damageFactor;
        this.hpFactor = hpFactor;
    }

    /// <summary>
    /// Defence is scaled by hpFactor and reduced by the ignoreDefense fraction; then the elemental
    /// multiplier applies and the result is floored at 1. With damage 50, defence 10, hpFactor 2
    /// and ignoreDefense 0.5: 50 − 0.5 × 20 = 40, then × 1.62 against a weaker element gives 64.8.
    /// </summary>
    public override void Damaged(Elemental elemental, float damage, float ignoreDefense, float armorPen, bool isDot=false)
    {
        if (IsDead)
        {
            return;
        }
        float tDefence = defence * hpFactor;
        damage -= (1.0f - ignoreDefense) * tDefence;
        damage *= ElementalRatios.GetDamageFactor(elemental, this.elemental);

        if (damage < 1)
        {
            damage = 1;
        }
        if (isRaidBoss == true)
        {
            // The raid manager is told at most CurHP + 1, so overkill on the final hit is not
            // counted in full.
            RaidManager.Instance.Damaged(Mathf.Min(damage, CurHP+1));
        }

        if (!isDot)
        {
            AudioManager.Instance.PlayEnemyHitClip();
        }
        
        CurHP -= damage;
        Shine(isDot);
	}

    /// <summary>
    /// Passes through CurHP, so healing is capped at MaxHP; dead enemies are ignored.
    /// </summary>
    public virtual void Heal(float healAmount)
    {
        if (IsDead)
        {
            return;
        }
        CurHP += healAmount;
    }

    /// <summary>
    /// Setting HP to zero through the setter triggers Crash, with its score and drops, unless the
    /// enemy is already dead.
    /// </summary>
    public void Kill()
    {
        CurHP = 0;
    }
}
