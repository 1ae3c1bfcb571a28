/*
 * Drives the player's aircraft in a Unity scene and exposes it as a static singleton. Update runs
 * a state machine: Ready becomes Doing after one second, and Dead becomes End once a falling spin
 * finishes. Each frame it also counts down the plane-change invincibility, the voice cooldown and
 * the shield and magnet timers. Trigger hits go through Damaged, which checks each protection in
 * turn and otherwise destroys the current plane. After that it either revives through a passive
 * roll, opens a continue popup, forces a switch to another plane or ends the run. The CurHP setter
 * is the one place where health changes reach the danger UI and the selected plane's record.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; other scripts read it through Instance.
	/// </summary>
	private static Player instance;
	public static Player Instance{
		get{ return instance;}
		private set{ }
	}
	/// <summary>
	/// Ready → Doing after 1 s of play time, Doing → Dead through Dead(), Dead → End when the fall
	/// passes y -1.5, and EndMission jumps straight to End.
	/// </summary>
	public eGameState state;
	/// <summary>
	/// Counts only while in Ready and is reset in Start, so every run waits one second before the
	/// controller and weapons are updated.
	/// </summary>
	float playTime;

	public PlayerWingTrail WingTrailLeft;
	public PlayerWingTrail WingTrailRight;

	public ParticleSystem particle;
	public Transform DestroyEffect;
	public PlayerBulletLauncher bulletLauncher;
	public Laser Laser;
	public GameObject ItemEffect;
	public GameObject ShieldObj;
	public Renderer ColliderEffObj;
	public PlayerDangerShot DangerShot;
	
	/// <summary>
	/// Grows only through AddCoin and is never cleared in Start.
	/// </summary>
	int currentCoin;
	public int Coin{
		get{ return currentCoin;}
	}

	PlayerController controller;
	WeaponLauncher weaponLauncher;
    public WeaponLauncher WeaponLauncher
    {
        get { return weaponLauncher;}
    }
    public Vector3 Position{
        get{ return transform.position;}
        private set{}
    }

	public PlayerPlane playerPlane;
	public Elemental elemental{
		get{
			return playerPlane != null ? playerPlane.elemental : Elemental.None;
		}
	}
	public int elementalSubType{
		get{
			return playerPlane != null ? playerPlane.PlaneData.BulletStyle : 0;
		}
	}

	/// <summary>
	/// While this id is in GlobalVariables.Instance.IngameItems and the mission is not Challenge,
	/// it absorbs one hit in Damaged and keeps ShieldObj visible when change invincibility runs
	/// out.
	/// </summary>
	const int ShieldItemId = 24;
	/// <summary>
	/// Seconds that must pass between two hit voice lines; damagedVoiceCoolTime counts it down in
	/// Update.
	/// </summary>
	const float DamagedVoiceCoolTime = 7f;

	float MaxHP;
	float HPRegeneration;
	float curHP;
	public AudioClip HitClipBasic;
	public AudioClip HitClipCritical;
	public AudioClip audioStar;
	public AudioClip playerDangerClip;
	
	public int Invincible{ get; set;}
	
	bool pause;
	/// <summary>
	/// Nesting counter for Pause/Resume; the player resumes only when it drops back to zero or
	/// below.
	/// </summary>
	int pauseCount;
	/// <summary>
	/// Set to 4 by Changed; while it is positive, OnTriggerEnter and Damaged ignore every hit.
	/// </summary>
	float changeInvincibleTime;

    public PassiveSkillData Passive { get; set; }
    /// <summary>
    /// Example: AllDamage 0.1, DeadCount 2 and AllDamagePerCrash 0.05 give 1 + 0.1 + 0.1 = 1.2; a
    /// sum below zero is floored to 0. Passive must already be set, which Start does.
    /// </summary>
    public float PassiveAllDamageRatio
    {
        get
        {
            float val = 1f + Passive.AllDamage + PlayerPlanes.Instance.DeadCount * Passive.AllDamagePerCrash;
            return Mathf.Max(val, 0f);
        }
    }

	/// <summary>
	/// Shield adds Passive.ShieldDuration to this base to get shieldTimeMax, which updateShield
	/// also uses as the divisor for the UI bar.
	/// </summary>
	static readonly float ShieldTimeBase = 10;
	public GameObject ShieldEffect;
	float shieldTime;
	float shieldTimeMax = 10;
	
	static readonly float MagnetTimeBase = 10;
	public GameObject MagnetEffect;
	float magnetTime;
	float magnetTimeMax = 10;
	
	/// <summary>
	/// Every write runs the same steps: update the danger effect, then copy the value to the
	/// selected plane.
	/// </summary>
	float CurHP{
		get{
			return curHP;
		}
		set{
			// The danger sound plays only when HP drops. Example with MaxHP 100: going from 20 to
			// 10 shows the effect and plays the clip, while regenerating from 10 to 14 shows the
			// effect silently.
			bool playSE = value < curHP;
			curHP = value;
			if (curHP < MaxHP * 0.15f)
			{
				if (GameUI.Instance != null)
				{
					GameUI.Instance.PlayDangerEffect();
					if (playSE)
					{
						AudioManager.Instance.playSoundEffect(playerDangerClip, 1f);
					}
				}
			}
			else
			{
				if (GameUI.Instance != null)
				{
					GameUI.Instance.StopDangerEffect();
				}
			}
			
			if (PlayerPlanes.Instance != null)
			{
				PlayerPlanes.Instance.SelectedPlane().CurHP = curHP;		//플레인에있는 hp 업데이트
			}
		}
	}
	/// <summary>
	/// Starts negative so the first hit can play a voice line at once.
	/// </summary>
	float damagedVoiceCoolTime = -1; 
	
	/// <summary>
	/// Builds the controller and weapon launcher around this transform. Update and Pause call them,
	/// so Awake must run first.
	/// </summary>
	void Awake()
	{
		instance = this;
		GlobalVariables.CheckExist();
        controller = new PlayerController(transform);
		weaponLauncher = new WeaponLauncher(transform);
	}

	void OnDestroy()
	{
		Instance = null;
	}
	/// <summary>
	/// Resets the per-run scores in GlobalVariables and creates Passive, which Damaged and
	/// PassiveAllDamageRatio read.
	/// </summary>
	void Start(){
		GlobalVariables.Instance.KillCount = 0;
		GlobalVariables.Instance.BossKill = 0;
		GlobalVariables.Instance.KillScore = 0;
		GlobalVariables.Instance.StarScore = 0;
		GlobalVariables.Instance.LiveScore = 0;

		state = eGameState.Ready;
		playTime = 0;

		pauseCount = 0;
		ShieldObj.SetActive(false);
        this.Passive = new PassiveSkillData();
	}

	/// <summary>
	/// Writes the backing field directly, so unlike the CurHP setter it plays no danger sound and
	/// does not copy HP to the plane. It only toggles the danger effect for the 15% threshold.
	/// </summary>
	public void SetHP(float curHP, float maxHP)
	{
		MaxHP = maxHP;
		this.curHP = curHP;

		if (curHP < MaxHP * 0.15f)
		{
			if (GameUI.Instance != null)
			{
				GameUI.Instance.PlayDangerEffect();
			}
		}
		else
		{
			if (GameUI.Instance != null)
			{
				GameUI.Instance.StopDangerEffect();
			}
		}
	}

	/// <summary>
	/// Regenerates HPRegeneration / 10 per second and clamps to [0, MaxHP]. Example: 5 regen over a
	/// 0.02 s frame adds 0.01 HP.
	/// </summary>
	void UpdateHP()
	{
		CurHP = Mathf.Clamp(CurHP + HPRegeneration * Time.deltaTime/10f, 0, MaxHP);

	}

	public void ResetPosition()
	{
		controller.ResetPosition();
	}

	void Update(){
		float dt = Time.deltaTime;
		// When change invincibility ends, ShieldObj is hidden unless the shield item is still held
		// outside Challenge, or the tutorial is at step 30.
		if (changeInvincibleTime > 0)
		{
			changeInvincibleTime -= dt;
			if (changeInvincibleTime <= 0)
			{
				if (TutorialUI.TutorialStep != 30)
				{
					bool keepShield = GlobalVariables.Instance.IngameItems != null && GlobalVariables.Instance.IngameItems.Contains(ShieldItemId) && GlobalVariables.Instance.MissionType != MissionType.Challenge;
					if (!keepShield)
					{
						ShieldObj.SetActive(false);
					}
				}
			}
		}
		
        switch(state)
        {
            case eGameState.Ready:
                playTime += dt;
                if (playTime < 1f)
                {
                    
                }
                else
                {
                    state = eGameState.Doing;
                }
                break;
            case eGameState.Doing:
                UpdateHP();
                // Slow rates are set back to 1 on every Doing frame, so any slowdown set elsewhere
                // lasts at most one frame.
                controller.slowRate = 1f;
                bulletLauncher.slowRate = 1f;
                controller.Update(dt);
                weaponLauncher.Update(dt);
                break;
            case eGameState.Dead:
                // The wreck sinks 1 unit/s while spinning 360°/s; starting from y 0 it crosses
                // -1.5 after 1.5 s, and then the failure sequence runs once.
                Vector3 pos = this.transform.localPosition;
                pos.y -= 1 * dt;
                this.transform.localPosition = pos;
                this.transform.Rotate(0, 0, 360 * dt);
                if (pos.y < -1.5f)
                {
                    state = eGameState.End;
					PatternManager.Instance.StopFail();
					GameUI.Instance.Fail();

					bulletLauncher.Stop();

					controller.Pause();
				
					// GameObject.Find looks the object up by name on each call; if none exists,
					// the GetComponent call throws.
					BackgroundManager back = GameObject.Find("BackgroundManager").GetComponent<BackgroundManager>();
					back.mSpeed = 3;
					back.accelSpeed = 0.5f;
				}
				break;
		}
		
		// The voice cooldown runs in every state, including while paused.
		if (damagedVoiceCoolTime > 0)
		{
			damagedVoiceCoolTime -= dt;
		}
		
		// Shield and magnet timers freeze while any Pause is outstanding.
		if (pauseCount <= 0)
		{
			updateShield();
			updateMagnet();
		}
	}


	/// <summary>
	/// Hits taken during change invincibility are dropped before the collider is inspected, so
	/// enemy bullets stay alive and are not despawned.
	/// </summary>
	void OnTriggerEnter(Collider collider) {
		if (changeInvincibleTime > 0)
		{
			return;
		}

		if (collider.tag == TagHelper.EnemyTag)
		{
			EnemyBase enemy = collider.GetComponent<EnemyBase>();
			if (enemy != null && !enemy.IsDead)
			{
				Damaged(enemy.Damage, enemy.elemental);
			}
		}
		else if (collider.tag == TagHelper.EnemyBulletTag)
		{
			EnemyBullet eb = collider.GetComponent<EnemyBullet>();
			if (eb != null)
			{
				// Only active bullets are returned to the "Bullets" pool. Damage is applied
				// whether or not the bullet was active.
				if (collider.gameObject.activeSelf)
				{
					PoolManager.Pools["Bullets"].Despawn(collider.transform);
				}
				Damaged(eb.damage, eb.elemental);
			}
		}
	}

	/// <summary>
	/// Guards run in this order: tutorial step 30, already dead, change invincibility, timed
	/// shield, shield ball skill, and the shield item. The shield item is used up on its first hit.
	/// A hit that gets past all of them destroys the current plane outright, whatever the damage
	/// value.
	/// </summary>
	public void Damaged(float damage, Elemental enemyElemental)
	{
        if (TutorialUI.TutorialStep == 30)
        {
            return;
        }
	
		if (IsDead())
		{
			return;
		}
		else if (changeInvincibleTime > 0)
		{
			return;
		}
		
		if (OnShield)
		{
			return;
		}
		
		if (SkillShieldBall.Instance != null && SkillShieldBall.Instance.IsProtected)
		{
			return;
		}

		if ( GlobalVariables.Instance.IngameItems != null && GlobalVariables.Instance.IngameItems.Contains( ShieldItemId ) && GlobalVariables.Instance.MissionType != MissionType.Challenge)
		{
			Instance.ShieldObj.SetActive(false);
			GlobalVariables.Instance.IngameItems.Remove(ShieldItemId);
			GameUI.Instance.RemoveItemEffect(ShieldItemId);
			return;
        }

        AudioManager.Instance.playSoundEffect(HitClipCritical, 1f);
        // Going through the setter fires the danger effect and sound and writes 0 into the
        // selected plane's HP.
        CurHP = 0;
        GameUI.Instance.PlayHitEffect();
        GlobalVariables.ShakeCamera();
        LAUtils.Vibrate();

		if (damagedVoiceCoolTime <= 0)
		{
			PlayHitVoiceSound();
			damagedVoiceCoolTime = DamagedVoiceCoolTime;
		}

		PlayDestroyEffect();

        // Example: a RevivalProb of 0.25 revives on about one hit in four, and a revival skips all
        // of the death handling below.
        if (UnityEngine.Random.Range(0f, 1f) < Passive.RevivalProb)
        {
            PlayerPlanes.Instance.PassiveRevival();
        }
        else
        {
            if (playerPlane.BulletLevelUp > 0)
                SpawnLevelUpItem();

            // The push/pop pair brackets the challenge update; the pop happens only in the
            // callback of SendChallengeUpdate.
            if (GlobalVariables.Instance.MissionType == MissionType.Challenge)
            {
                NetworkManager.PushSendState(true);
                GameUI.Instance.SendChallengeUpdate(UserData.Instance.ChallengeStage, UserData.Instance.ChallengeWave, () =>
                {
                    NetworkManager.PopSendState();
                });
            }

            PlayerPlanes.Instance.IsAllDieBeforeContinue();
            // Story, Raid and SpecialMission runs with Continue_Count at most 5 open the continue
            // popup and return before IsAllDie. For example, a count of 5 shows the popup and a
            // count of 6 falls through.
            if (PlayerPlanes.Instance.IsAllDieBeforeContinue())
            {
                if (GlobalVariables.Instance.MissionType == MissionType.Story || GlobalVariables.Instance.MissionType == MissionType.Raid
                    || GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
                {
                    if (GlobalVariables.Continue_Count <= 5)
                    {
                        StartCoroutine(GameUI.Instance.SetContinuePopup());
                        return;
                    }
                }
            }

            // If no plane is left, the run ends. Challenge reports the stage index plus one, and
            // Story reports the mission's nIdx.
            if (PlayerPlanes.Instance.IsAllDie())
    		{
    			PlayGameOverVoiceSound();
    			Dead();

    			switch(GlobalVariables.Instance.MissionType)
    			{
    				case MissionType.Story:
    					int stageIdx = GameData.missions.GetMission( GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId ).nIdx;
    					AnalyticsManager.Play(AnalyticsManager.PlayAction.QuestFail, stageIdx.ToString(), false);
    					break;

    				case MissionType.Challenge:
    					AnalyticsManager.Play(AnalyticsManager.PlayAction.ChallengeFail, (UserData.Instance.ChallengeStage+1).ToString(), false);
    					break;
    			}
    		}
    		else
    		{
    			// Otherwise the current plane's button is marked dead and another plane is forced
    			// in.
    			PlayerPlanes.Instance.btns[PlayerPlanes.Instance.SelectedPlaneIdx].SetDie();
    			PlayerPlanes.Instance.ChangeByForce();
    		}
    	}
    }

	/// <summary>
	/// Runs the same destruction sequence as Damaged but skips every guard and the continue popup
	/// check, so it destroys the current plane even in tutorial step 30.
	/// </summary>
	public void DamagedForTutorial()
	{
		AudioManager.Instance.playSoundEffect(HitClipCritical, 1f);
		CurHP = 0;
		GameUI.Instance.PlayHitEffect();
		GlobalVariables.ShakeCamera();
		LAUtils.Vibrate();

		if (damagedVoiceCoolTime <= 0)
		{
			PlayHitVoiceSound();
			damagedVoiceCoolTime = DamagedVoiceCoolTime;
		}

		PlayDestroyEffect();

        if (UnityEngine.Random.Range(0f, 1f) < Passive.RevivalProb)
        {
            PlayerPlanes.Instance.PassiveRevival();
        }
        else
        {
    		if (playerPlane.BulletLevelUp > 0)
    			SpawnLevelUpItem();
		
    		if (GlobalVariables.Instance.MissionType == MissionType.Challenge)
    		{
    			NetworkManager.PushSendState(true);
    			GameUI.Instance.SendChallengeUpdate( UserData.Instance.ChallengeStage, UserData.Instance.ChallengeWave, () => 
                {
    				NetworkManager.PopSendState();
    			});
    		}
		
    		if (PlayerPlanes.Instance.IsAllDie())
    		{
    			PlayGameOverVoiceSound();
    			Dead();
    		}
    		else
    		{
    			PlayerPlanes.Instance.btns[PlayerPlanes.Instance.SelectedPlaneIdx].SetDie();
    			PlayerPlanes.Instance.ChangeByForce();
    		}
        }
	}
	
	/// <summary>
	/// The body matches DamagedForTutorial: no guards and no continue popup.
	/// </summary>
	public void on(){
		AudioManager.Instance.playSoundEffect(HitClipCritical, 1f);
		CurHP = 0;
		GameUI.Instance.PlayHitEffect();
		GlobalVariables.ShakeCamera();
		LAUtils.Vibrate();

		if (damagedVoiceCoolTime <= 0)
		{
			PlayHitVoiceSound();
			damagedVoiceCoolTime = DamagedVoiceCoolTime;
		}

		PlayDestroyEffect();

        if (UnityEngine.Random.Range(0f, 1f) < Passive.RevivalProb)
        {
            PlayerPlanes.Instance.PassiveRevival();
        }
        else
        {
    		if (playerPlane.BulletLevelUp > 0)
    			SpawnLevelUpItem();

    		if (GlobalVariables.Instance.MissionType == MissionType.Challenge)
    		{
    			NetworkManager.PushSendState(true);
    			GameUI.Instance.SendChallengeUpdate( UserData.Instance.ChallengeStage, UserData.Instance.ChallengeWave, () => 
                {
    				NetworkManager.PopSendState();
    			});
    		}

    		if (PlayerPlanes.Instance.IsAllDie())
    		{
    			PlayGameOverVoiceSound();
    			Dead();
    		}
    		else
    		{
    			PlayerPlanes.Instance.btns[PlayerPlanes.Instance.SelectedPlaneIdx].SetDie();
    			PlayerPlanes.Instance.ChangeByForce();
    		}
        }
	}

	void PlayHitVoiceSound()
	{
		// The clip is found from the plane's Idx, then the card's girl index, then her voice file
		// name plus the hit postfix. This also restarts the cooldown, so callers that set it again
		// get the same value.
		AudioClip voice = ResourceManager.Instance.LoadVoice(GameData.girls.voiceFileName(GameData.playingCards.GetGirlIdx(playerPlane.Idx)),  AudioManager.HitVoicePostFix());
		AudioManager.Instance.playVoiceSound(voice, 2f);
		damagedVoiceCoolTime = DamagedVoiceCoolTime;
	}
	
	public void PlayGameOverVoiceSound()
	{
		AudioClip voice = ResourceManager.Instance.LoadVoice(GameData.girls.voiceFileName(GameData.playingCards.GetGirlIdx(playerPlane.Idx)),  AudioManager.GameOverVoicePostFix());
		AudioManager.Instance.playVoiceSound(voice, 2f);
	}
	
	void PlayMissionClearVoiceSound()
	{
		AudioClip voice = ResourceManager.Instance.LoadVoice(GameData.girls.voiceFileName(GameData.playingCards.GetGirlIdx(playerPlane.Idx)),  AudioManager.MissionClearVoicePostFix());
		AudioManager.Instance.playVoiceSound(voice, 2f);
	}

	public void PlayCrashEnemyVoiceSound()
	{
		AudioClip voice = ResourceManager.Instance.LoadVoice(GameData.girls.voiceFileName(GameData.playingCards.GetGirlIdx(playerPlane.Idx)),  AudioManager.CrashEnemyVoicePostFix());
		AudioManager.Instance.playVoiceSound(voice, 2f);
	}

	/// <summary>
	/// The lower clamp bound is 1, so Heal never leaves HP at 0; Heal(0) on a plane at 0 HP raises
	/// it to 1.
	/// </summary>
	public void Heal(float amount)
	{
		if (IsDead())
		{
			return;
		}
		CurHP = Mathf.Clamp(curHP + amount, 1, MaxHP);
	}

	public void CallDeadF()
	{
		Dead();
	}

	/// <summary>
	/// Ignored during the first second (Ready). Once it runs, the falling animation in Update takes
	/// over and later moves the state to End.
	/// </summary>
	void Dead(){
		if (state == eGameState.Ready)
		{
			return;
		}

		state = eGameState.Dead;
		weaponLauncher.Stop();
		playerPlane.StopWingman();
		ColliderEffObj.gameObject.SetActive(false);
		GlobalVariables.Instance.IsResult = true;
	}
	void PlayDestroyEffect()
	{
		Transform effect = DestroyEffect;
		if (effect != null)
		{
			GlobalVariables.SpawnEffect(effect, transform.position);
		}
	}

	public void AddKillScore(int score){
		GlobalVariables.Instance.KillScore += score;
		GameUI.Instance.SetScore(GlobalVariables.Instance.TotalScore);
	}

	/// <summary>
	/// Each coin adds 10 star score, so 3 coins add 30. TotalScore is recomputed by GlobalVariables
	/// before it is shown.
	/// </summary>
	public void AddCoin(int coin){
		currentCoin += coin;
		GameUI.Instance.SetCoin(currentCoin);
		AudioManager.Instance.playSoundEffect(audioStar, 1.5f);
		
		int starscore = coin * 10;
		GlobalVariables.Instance.StarScore += starscore;
		
		GameUI.Instance.SetScore(GlobalVariables.Instance.TotalScore);
		
		particle.Emit(5);
	}

	public bool IsDead(){
		return state == eGameState.Dead;
	}
	
	/// <summary>
	/// End is reached both by EndMission and by the end of the death fall, so this also reads true
	/// after a failed run.
	/// </summary>
	public bool IsClear()
	{
		return state == eGameState.End;
	}

	public void EndMission(){
		// Repeated calls are ignored, so the clear UI and the shutdown happen once.
		if (state == eGameState.End)
		{
			return;
		}
		state = eGameState.End;
		GameUI.Instance.Clear();

		bulletLauncher.Stop();

		controller.Pause();
		weaponLauncher.Stop();
		playerPlane.StopWingman();

		BackgroundManager back = GameObject.Find("BackgroundManager").GetComponent<BackgroundManager>();
		back.mSpeed = 3;
		back.accelSpeed = 0.5f;
	}

	void GoToMainMenu()
	{
		GlobalVariables.Instance.DespawnAll();
		GlobalVariables.Instance.IsResult = true;
		GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_MAIN;
		Application.LoadLevel("MainMenu");
	}

	public bool NowPause
	{
		get{ return pause;}
	}
	
	/// <summary>
	/// Only the first call shuts systems down; nested calls just raise the counter. Example: Pause
	/// twice and Resume once leaves pauseCount 1, and the player stays paused.
	/// </summary>
	public void Pause()
	{
		if (!pause)
		{
            pause = true;
			collider.enabled = false;
			ColliderEffObj.gameObject.SetActive(false);

			if (bulletLauncher != null)
			{
				bulletLauncher.Stop();
			}
			controller.Pause();
            weaponLauncher.Stop();
			DangerShot.Pause();
            WingTrailLeft.Disable();
            WingTrailRight.Disable();
            playerPlane.StopWingman();
		}
		pauseCount++;
	}
	
	public void Resume()
	{
		pauseCount--;
		if (pauseCount <= 0)
		{
			pause = false;
			collider.enabled = true;
			ColliderEffObj.gameObject.SetActive(true);

			if (bulletLauncher != null)
			{
				bulletLauncher.Play();
			}
			DangerShot.Resume();
			controller.Resume();
			// The sub weapon is restarted from the current plane's data, so a plane switch while
			// paused takes effect on resume.
			weaponLauncher.Play((SubWeapon)playerPlane.PlaneData.SubWeapon);
            WingTrailLeft.Enable();
            WingTrailRight.Enable();
            playerPlane.PlayWingman();
		}
	}
	
	/// <summary>
	/// Clears the shield and magnet and grants 4 s of invincibility. The ShieldStart passive fires
	/// only once because it clears its own flag. AttackType 6 moves at 5, other types at 7.
	/// </summary>
	public void Changed()
	{
		ReleaseShield();
		ReleaseMagnet();
        if (Passive.ShieldStart)
        {
            Passive.ShieldStart = false;
            Shield();
        }
        if (playerPlane.PlaneData.AttackType == 6)
        {
            controller.SetVel(5f);
        }
        else
        {
            controller.SetVel(7f);
        }
        changeInvincibleTime = 4;
	}
	
	/// <summary>
	/// ShieldObj is separate from shieldTime and ShieldEffect, and Damaged does not check it, so
	/// showing it does not by itself block damage.
	/// </summary>
	public void ShieldOn(float delay)
	{
		StartCoroutine(ShieldOnInumerator(delay));
	}
	
	IEnumerator ShieldOnInumerator(float delay)
	{
		DebugEx.Log("<color=#ffffff><b>" + LAUtils.CurrentDateTime.ToString()  + " Begin Shield On</b></color>");

		yield return new WaitForSeconds(delay);
		ShieldObj.SetActive(true);

		DebugEx.Log("<color=#ffffff><b>" + LAUtils.CurrentDateTime.ToString()  + " --End Shield On</b></color>");
		
	}
	
	public void ResumeController()
	{
		controller.Resume();
	}
	
	public void SetShieldTime(float time)
	{
		shieldTime = time;
	}
	
	public bool OnShield
	{
		get { return shieldTime > 0; }
	}
	
	public void Shield()
	{
		//보호막 item+passive 지속시간 더해줌
		shieldTimeMax = ShieldTimeBase + Passive.ShieldDuration;
		
		//새로운 보호막이 얻어지면 기존 보호막이 소멸되고 새로운 보호막 적용
		//새로운 보호막이 기존 보호막보다 약할 경우 기존 보호막이 지속됨.
		if (shieldTime < shieldTimeMax)
		{
			shieldTime = shieldTimeMax;
		}
		
		if (shieldTime > 0 && !ShieldEffect.activeSelf)
		{
			ShieldEffect.SetActive(true);
		}
	}
	
	public void ReleaseShield()
	{
		shieldTime = 0;
		ShieldEffect.SetActive(false);
	}
	
	/// <summary>
	/// Reports the remaining fraction to the UI every unpaused frame, e.g. 7.5 / 15 = 0.5.
	/// </summary>
	void updateShield()
	{
		if (shieldTime > 0)
		{
			shieldTime -= Time.deltaTime;
			if (shieldTime <= 0)
			{
				ShieldEffect.SetActive(false);
			}
		}
		
		GameUI.Instance.ItemTimes.UpdateItem( ItemTimeUI.Key.Shield, shieldTime / shieldTimeMax ); 
	}
	
	public bool OnMagnet
	{
		get { return magnetTime > 0; }
	}
	
	public void Magnet()
	{
		//magnet item+passive 지속시간 더해줌
		magnetTimeMax = MagnetTimeBase + Passive.MagnetDuration;
		
		if (magnetTime < magnetTimeMax)
		{
			magnetTime = magnetTimeMax;
		}
		
		if (magnetTime > 0 && !MagnetEffect.activeSelf)
		{
			MagnetEffect.SetActive(true);
		}
	}
	
	public void ReleaseMagnet()
	{
		magnetTime = 0;
		MagnetEffect.SetActive(false);
	}
	
	void updateMagnet()
	{
		if (magnetTime > 0)
		{
			magnetTime -= Time.deltaTime;
			if (magnetTime <= 0)
			{
				MagnetEffect.SetActive(false);
			}
		}
		
		// The bar is still updated when the magnet is off, in which case it shows 0.
		GameUI.Instance.ItemTimes.UpdateItem( ItemTimeUI.Key.Magnet, magnetTime / magnetTimeMax ); 
	}
	
	/// <summary>
	/// The trails follow the new plane's wing transforms, so this must be called after each plane
	/// change.
	/// </summary>
	public void SetWingTrail(PlayerPlane plane)
	{
		WingTrailLeft.SetTarget(plane.LW);
		WingTrailRight.SetTarget(plane.RW);
	}

	public void GetItem(ItemType type)
	{
		if (type == ItemType.Levelup)
		{
			playerPlane.LevelUp();
		}
		else if (type == ItemType.Magnet)
		{
			Magnet();
		}
		else if (type == ItemType.Shield)
		{
            Shield();
        }
    }

	public void GetSubWeapon(int level)
	{
		int weaponId = playerPlane.PlaneData.SubWeapon;
	}

	/// <summary>
	/// The item drifts toward the horizontal centre at 0.3. Its z speed depends on the player's
	/// depth: pos.z 0 gives -(0.5 + 0.3 * 2 / 2) = -0.8, and pos.z -2 gives -0.5.
	/// </summary>
	void SpawnLevelUpItem()
	{
		Transform instance = PoolManager.Pools[ReadOnlyValues.ITEM_POOL_NAME ].Spawn(GlobalVariables.Instance.LevelupItem());
		Item item = instance.GetComponent<Item>();

		Vector3 pos = transform.position;
		Vector3 dir = Vector3.zero;
		
		if (pos.x < 0)
		{
			dir.x = 0.3f;
		}
		else
		{
			dir.x = -0.3f;
		}

		dir.z = -(0.5f + 0.3f * (pos.z + 2) / 2);
		item.Init( transform.position, dir );
	}

    /// <summary>
    /// Collision stays off for the whole manoeuvre plus 2 s afterwards; main bullets restart when
    /// the loop ends.
    /// </summary>
    public void LoopEvasion()
    {
        StartCoroutine(LoopEvationEnumerator());
    }

    IEnumerator LoopEvationEnumerator()
    {
        collider.enabled = false;
		ColliderEffObj.gameObject.SetActive(false);
        bulletLauncher.Stop();

        float angle = 0;

		Vector3 center = Vector3.zero;
        Vector3 pos = Vector3.zero;
        Quaternion rot = Quaternion.identity;

        float rY = 0.2f;
        float rZ = 0.2f;
        float vel = 1.5f;
        //Angle Linear Velocity

        float angleVel = 360 * vel / (rY + rZ) / Mathf.PI;

        float D = 0.5f;
        float d = D / 2;
        float dist = 0;

        // The plane pulls back d along -z, climbs a half loop of height 2·rY, flies D forward
        // upside down, closes with a second half loop, and returns to the origin.
        while (dist < d)
        {
            dist += vel * Time.deltaTime;
            pos = new Vector3(0, 0, -dist);
            playerPlane.transform.localPosition = pos;
            yield return null;
        }
        pos = new Vector3(0, 0, -d);
        center = new Vector3(0, rY, -d);
        while (angle < 180)
        {
            angle += angleVel * Time.deltaTime;
            pos = center + new Vector3(0, rY * -Mathf.Cos(Mathf.Deg2Rad * angle), rZ * -Mathf.Sin(Mathf.Deg2Rad * angle));
            rot = Quaternion.Euler(-angle, 180, 0);
            playerPlane.transform.localPosition = pos;
            playerPlane.transform.localRotation = rot;
            yield return null;
        }
        // Snaps to the exact half-loop endpoint, because the last frame's angle usually overshoots
        // 180.
        angle = 180;
        pos = center + new Vector3(0, rY * 2, 0);
        rot = Quaternion.Euler(-180, 180, 0);
        
        playerPlane.transform.localPosition = pos;
        playerPlane.transform.localRotation = rot;
        dist = 0;
        while (dist < D)
        {
            dist += vel * Time.deltaTime;
            pos = new Vector3(0, rY * 2, -d + dist);
            playerPlane.transform.localPosition = pos;
            yield return null;
        }
        pos = new Vector3(0, rY * 2, d);
        playerPlane.transform.localPosition = pos;

        center = new Vector3(0, rY, d);
        angle = 180;
        while (angle < 360)
        {
            angle += angleVel * Time.deltaTime;
            pos = center + new Vector3(0, rY * -Mathf.Cos(Mathf.Deg2Rad * angle), rZ * -Mathf.Sin(Mathf.Deg2Rad * angle));
            rot = Quaternion.Euler(-angle, 180, 0);
            playerPlane.transform.localPosition = pos;
            playerPlane.transform.localRotation = rot;
            yield return null;
        }

        dist = 0;
        while (dist < d)
        {
            dist += vel * Time.deltaTime;
            pos = new Vector3(0, 0, d - dist);
            playerPlane.transform.localPosition = pos;
            yield return null;
        }
        // Restores the resting pose; the 180° yaw matches the rotation used throughout the loop.
        playerPlane.transform.localPosition = Vector3.zero;
        playerPlane.transform.localRotation = Quaternion.Euler(0, 180, 0);

        bulletLauncher.Play();

        yield return new WaitForSeconds(2);
        collider.enabled = true;
		ColliderEffObj.gameObject.SetActive(true);
    }
}
