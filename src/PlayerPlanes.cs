/*
 * Manages the player's squad of planes during play. Start builds plane data from the deck held in
 * GlobalVariables, initializes each plane and its card button, selects the first filled slot and
 * points the Player singleton at that plane's launcher, HP, passive and weapon. Change,
 * ChangeContinueMode and PassiveRevival swap or restore the active plane. They tween the old plane
 * back to its slot under this transform and reparent the new one under the Player, with a short
 * pause coroutine around the swap. The selected field is the shared state that the swap,
 * positioning and voice methods all read. Slot 5 also serves the timed friend-wingman coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerPlanes : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Instance is null before this component wakes and
	/// after it is destroyed.
	/// </summary>
	static PlayerPlanes instance;
	public static PlayerPlanes Instance { get { return instance; } } 

	/// <summary>
	/// Start fills this only when the base-card indices match at least one set-deck skill;
	/// otherwise it keeps whatever was assigned before.
	/// </summary>
	public SetDeckGameData.SetDeckSkill[] setDeckSkillArray;

	public PlayerPlane[] planes; // 0 ~ 5, 6'th plane is dummy plane for level up
	public PlaneCardBtnUI[] btns; // 0 ~ 5
	public SkillBtnUI SkillBtn;
	public SkillCutScene SkillCutScene;
	/// <summary>
	/// One entry per plane, fetched from each plane's components in Start; NextWave skips null
	/// entries.
	/// </summary>
	private PlayerPlaneNextWave[] nextWaves;

	private int selected = -1 ; // None : -1, Other : 0 ~ 5 
			
	/// <summary>
	/// Layout constants used by UpdateBtnsPosition; the selected button is scaled by
	/// BtnScaleSelected and the others by BtnScale.
	/// </summary>
	const float BtnWidth = 98;
	const float BtnHeight = 95;
	const float BtnScale = 1.1f;
	const float BtnScaleSelected = 1.2f;
	const float xMargin = -2;
	const float yMargin = -2;
	const int numBtn = 6;
	const float BtnTweenDuration = 0.2f;

	public AudioClipName SkillBtnSound;
	public AudioClipName SkillCutSceneSound;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}

	/// <summary>
	/// Counts plane swaps. Start resets it to 0, and Change and ChangeContinueMode each add one.
	/// </summary>
	private int _changeCount;
	public int ChangeCount {
		get { return _changeCount; }
		private set { _changeCount = value; }
	}
	
	/// <summary>
	/// Counts only filled slots (non-null PlaneData) whose HP is zero or below, so empty and locked
	/// slots never count as dead.
	/// </summary>
	public int DeadCount {
		get {
			int cnt = 0;

			for (int i = 0; i < planes.Length; i++) {
				if (planes[i].PlaneData != null) {
                    if (planes[i].CurHP <= 0) {
                        cnt++;
                    }
				}
			}

			return cnt;
		}
	}

	/// <summary>
	/// Takes the largest GainExp over filled slots rather than a sum, starting from 0, so negative
	/// bonuses yield 0. For example, bonuses of 0.1 and 0.25 give 0.25.
	/// </summary>
	public float PassiveBonusExp {
		get {
			float passiveMaxBonus = 0f;
			for (int i = 0; i < planes.Length; i++) {
				if (planes[i].PlaneData != null && passiveMaxBonus < planes[i].PlaneData.Passive.GainExp) {
					passiveMaxBonus = planes[i].PlaneData.Passive.GainExp;
				}
			}
			return passiveMaxBonus;
		}
	}

	/// <summary>
	/// Uses the same max-over-filled-slots rule as PassiveBonusExp, applied to GainGhem.
	/// </summary>
	public float PassiveBonusGhem {
		get {
			float passiveMaxBonus = 0f;


			for (int i = 0; i<planes.Length; i++) {
				if (planes[i].PlaneData != null && passiveMaxBonus < planes[i].PlaneData.Passive.GainGhem) {
					passiveMaxBonus = planes[i].PlaneData.Passive.GainGhem;
				}

			}
			return passiveMaxBonus;
		}
	}

	public int SelectedPlaneIdx {
		get { return this.selected; }
	}
			
	/// <summary>
	/// Buttons and planes must be initialized before the Player is pointed at the selected plane,
	/// and before the button layout reads selected.
	/// </summary>
	public void Start()
	{
		// Skill 세팅
		int[] skillIdxs = GameData.setDeckGameData.GetMatchedSkillIdxs (GlobalVariables.Instance.BaseCardIdxz);
		// When no skill matches, setDeckSkillArray is left untouched.
		if (skillIdxs.Length > 0) {
			this.setDeckSkillArray = new SetDeckGameData.SetDeckSkill[skillIdxs.Length];
			for (int i = 0; i < skillIdxs.Length; ++i) {
				this.setDeckSkillArray [i] = GameData.setDeckGameData.GetSetDeckSkill (skillIdxs [i]);
			}
		}

		// 비행기 세팅

		int cardMaxInGame = GlobalVariables.CardMaxInGame;
		
		PlayerPlaneData[] planeDatas = new PlayerPlaneData[cardMaxInGame];

		// The card index decides the slot state. A value of 0 or more builds plane data and an
		// active button, -1 marks an empty slot, and -2 or less a locked one; both of the latter
		// leave the data null.
		for (int i = 0; i < cardMaxInGame; ++i) {
			if (GlobalVariables.Instance.CardIdxz[i] >= 0) {
				planeDatas[i] = new PlayerPlaneData(
					GameData.playingCards.GetPlayingCard(GlobalVariables.Instance.CardIdxz[i]),
					GlobalVariables.Instance.CardLevelz[i],
					GlobalVariables.Instance.CardLuckz[i],
					GlobalVariables.Instance.CardWingmanz[i],
					GlobalVariables.Instance.UserCards[i]);
				btns[i].Init(i, planeDatas[i]);
			} else if (-1 == GlobalVariables.Instance.CardIdxz[i]) {
				planeDatas[i] = null;
				btns[i].SetEmpty();
			} else if (GlobalVariables.Instance.CardIdxz[i] <= -2) {
				planeDatas[i] = null;
				btns[i].SetLock();
			}
		}

		int firstIdx = -1;

		// Every plane is initialized, including those with null data, while firstIdx records the
		// lowest filled slot. For example, card indices [-1, 7, 3, ...] give firstIdx 1.
		for (int i = 0; i < cardMaxInGame; ++i) {
			if (null != planeDatas[i] && 0 > firstIdx) {
				firstIdx = i;
			}
			planes [i].Init (planeDatas[i]);
		}

		this.selected = -1;

		if (0 <= firstIdx) {
			this.selected = firstIdx;
		} else {
			// With no filled slot the method stops here, so the Player binding, button layout,
			// nextWaves and ChangeCount are all left unset.
			DebugEx.LogError ("Null Planes");
			return;
		}

		// Make Player point to selected plane
		Player.Instance.bulletLauncher = planes[selected].launcher;
		Player.Instance.bulletLauncher.Reset();
		Player.Instance.playerPlane = planes[selected];
		Player.Instance.SetWingTrail(planes[selected]);
		Player.Instance.SetHP(planes[selected].CurHP, planes[selected].HP);
		Player.Instance.Passive = planes[selected].PlaneData.Passive;
		// Unlike the swap methods, Start also plays the selected plane's sub-weapon and its
		// wingman.
		Player.Instance.WeaponLauncher.SetInfo(planes[selected].PlaneData);
		Player.Instance.WeaponLauncher.Play((SubWeapon)planes[selected].PlaneData.SubWeapon);
		
		planes[selected].PlayWingman();
		Player.Instance.Changed();

		UpdateBtnsPosition();

		// 넥스트 웨이브 설정

		nextWaves = new PlayerPlaneNextWave[planes.Length];

		// Each plane's next-wave helper is given its slot position. GetComponent is used without a
		// null check, so every plane object is expected to carry a PlayerPlaneNextWave.
		for (int i = 0; i < planes.Length; ++i) {
			PlayerPlaneNextWave nextWave = planes [i].GetComponent<PlayerPlaneNextWave>();
			nextWave.SetPosition(this.GetPosition(i));
			nextWaves[i] = nextWave;
		}

		ChangeCount = 0;
	}

	/// <summary>
	/// Slots sit in a row along x, 0.4 apart starting at 1.0, at y -0.3. A live plane sits at z
	/// 0.25, while a dead or missing one is pushed back to z 2.0. For example, a live plane at
	/// index 2 gives (0.2, -0.3, 0.25).
	/// </summary>
	public Vector3 GetPosition(int index)
	{

		if (null != planes [index]) {
			if (0 >= planes [index].CurHP) {
				return new Vector3(1.0f - index * 0.4f, -0.3f, 2.0f);
			} else {
				return new Vector3(1.0f - index * 0.4f, -0.3f, +0.25f);
			}
		} else {
			return new Vector3(1.0f - index * 0.4f, -0.3f, 2.0f);
		}


	}

	/// <summary>
	/// The selected plane's target under the Player transform is the local origin.
	/// </summary>
	public Vector3 GetSelectedPosition()
	{
		return new Vector3(0,0,0);
	}

	public PlayerPlane SelectedPlane()
	{
		return planes[this.selected];
	}

	/// <summary>
	/// Checks every element of planes except the last and returns true only when none has HP above
	/// 0.
	/// </summary>
	public bool IsAllDie()
	{
		for (int i = 0; i < planes.Length - 1; ++i)
		{
			if (0 < planes[i].CurHP)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Runs the same test as IsAllDie, but also stores the result in GameUI.iSContinue before
	/// returning it.
	/// </summary>
	public bool IsAllDieBeforeContinue () {
        for (int i = 0; i < planes.Length - 1; ++i) {
            if (0 < planes[i].CurHP) {
				GameUI.Instance.iSContinue = false;
				return GameUI.Instance.iSContinue;
			}
		}
		GameUI.Instance.iSContinue = true;
		return GameUI.Instance.iSContinue;
	}

	/// <summary>
	/// Counts planes with HP above 0, excluding the last element as IsAllDie does.
	/// </summary>
	private int LivePlaneNum()
	{
		int num = 0;
		for (int i = 0; i < planes.Length - 1; ++i)
		{
			if (0 < planes[i].CurHP)
			{
				num += 1;
			}
		}
		return num;
	}

	/// <summary>
	/// Ignores requests for the current plane, while the Player is paused, during a next-wave
	/// transition, or for a null slot. Otherwise it swaps the active plane and counts the change.
	/// </summary>
	public void Change(int index)
	{
		if (index == this.selected) return; // Don't need change

		// 등장 후퇴 중에 이동 불가
		if (Player.Instance.NowPause) {
			return;
		}

		// 넥스트 웨이브대기 중에 이동 불가
		if (PatternManager.Instance.NowNextWave) {
			return;
		}

		if (null == planes [index])
			return;

		// The 0.2 s pause matches the tween durations, so NowPause stays set during the swap and
		// blocks overlapping Change calls.
		StartCoroutine(PausePlayer(0.2f));

		// If the friend wingman is still attached to the Player, it is pulled back under this
		// transform and its timer is zeroed. That ends the UseFriendWingman loop on its next
		// unpaused frame.
		if (planes [5].transform.parent != this.transform) {
			planes [5].transform.parent = this.transform;
			friendwingmanTime = 0;
		}

		if (0 <= selected) {
			GoInitialPosition(0.2f);
			planes [selected].launcher.Stop ();
		}
		// Starts the cooldown on the outgoing plane's button before selected is overwritten.
		btns [selected].StartCoolTime ();

		selected = index;

		// GoPlayerPosition reads selected, so it must run after the assignment; it also moves the
		// Player to (0, 0, -0.3).
		GoPlayerPosition(0.2f);

		Player.Instance.bulletLauncher = planes[selected].launcher;
		Player.Instance.bulletLauncher.Reset();
		Player.Instance.playerPlane = planes[selected];
		Player.Instance.SetWingTrail(planes[selected]);
		Player.Instance.SetHP(planes[selected].CurHP, planes[selected].HP);
		Player.Instance.Passive = planes[selected].PlaneData.Passive;
		Player.Instance.WeaponLauncher.SetInfo(planes[selected].PlaneData);
		Player.Instance.Changed();
		Player.Instance.ShieldOn(0.2f);

		// Re-runs the layout so the newly selected button takes the larger scale.
		UpdateBtnsPosition();

		this.ChangeCount++;
	}

	/// <summary>
	/// Performs the same swap as Change but without its guards or the outgoing button's cooldown,
	/// so it runs even while paused or mid-wave. ContinueStart uses it to jump to slot 0.
	/// </summary>
	public void ChangeContinueMode(int index)
	{
		StartCoroutine(PausePlayer(0.2f));
		if (planes [5].transform.parent != this.transform) {
			planes [5].transform.parent = this.transform;
			friendwingmanTime = 0;
		}

		if (0 <= selected)
		{
			GoInitialPosition(0.2f);
			planes [selected].launcher.Stop ();
		}
		
		this.selected = index;
		
		GoPlayerPosition(0.2f);
		
		Player.Instance.bulletLauncher = planes[selected].launcher;
		Player.Instance.bulletLauncher.Reset();
		Player.Instance.playerPlane = planes[selected];
		Player.Instance.SetWingTrail(planes[selected]);
		Player.Instance.SetHP(planes[selected].CurHP, planes[selected].HP);
		Player.Instance.Passive = planes[selected].PlaneData.Passive;
		Player.Instance.WeaponLauncher.SetInfo(planes[selected].PlaneData);
		Player.Instance.Changed();
		Player.Instance.ShieldOn(0.2f);
		
		UpdateBtnsPosition();
		
		this.ChangeCount++;

	}

	/// <summary>
	/// Picks the lowest-index slot, other than the current one, that has HP above 0 and hands it to
	/// Change, whose guards still apply.
	/// </summary>
	public void ChangeByForce()
	{
		int found = -1;

		for (int i = 0; i < btns.Length; ++i)
		{
			if (i == selected)
			{ 
				continue; 
			}
			if (0 >= planes [i].CurHP) {
				continue;
			}

			found = i;
			break;
		}

		this.Change(found);
	}

	public void PassiveRevival () {
		StartCoroutine(PassiveRevivalEnumerator());
	}

	/// <summary>
	/// Refills the current plane instead of swapping it. It sends the plane to its slot, waits 0.2
	/// s, restores full HP, then brings the same plane back; the 0.4 s pause spans both moves.
	/// </summary>
	private IEnumerator PassiveRevivalEnumerator() {
		StartCoroutine(PausePlayer(0.4f));
		if (planes [5].transform.parent != this.transform) {
			planes [5].transform.parent = this.transform;
			friendwingmanTime = 0;
		}

		if (0 <= selected) {
			GoInitialPosition(0.2f);
			planes [selected].launcher.Stop ();
		}
		
		yield return new WaitForSeconds(0.2f);
		
		planes[selected].CurHP = planes[selected].HP;
		Player.Instance.SetHP(planes[selected].HP, planes[selected].HP);

		GoPlayerPosition(0.2f);

		Player.Instance.bulletLauncher.Reset();
		Player.Instance.Changed();
		Player.Instance.ShieldOn(0.2f);

		yield return null;
	}
			
	/// <summary>
	/// Number keys 1 to 6 press the matching card buttons. Key 1 also calls Change(0) directly once
	/// that button's RemainTime has run out.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			btns[0].OnBtnClicked();
			if (0 >= btns[0].RemainTime)
			{
				Change(0);
			}
		}
		else if (Input.GetKeyDown(KeyCode.Alpha2))
		{
			btns[1].OnBtnClicked();
		}
		else if (Input.GetKeyDown(KeyCode.Alpha3))
		{
			btns[2].OnBtnClicked();
		}
		else if (Input.GetKeyDown(KeyCode.Alpha4))
		{
			btns[3].OnBtnClicked();
		}
		else if (Input.GetKeyDown(KeyCode.Alpha5))
		{
			btns[4].OnBtnClicked();
		}
		else if (Input.GetKeyDown(KeyCode.Alpha6))
		{
			btns[5].OnBtnClicked();
		}
	}

	/// <summary>
	/// Lays the buttons out left to right, centered on x 0. The total width is five unselected
	/// widths plus margins and one selected width, and startX begins at minus half of it. For
	/// example, 5 × (98 × 1.1 − 2) + 98 × 1.2 = 529 + 117.6 = 646.6, so startX is −323.3.
	/// </summary>
	private void UpdateBtnsPosition()
	{
		float startX = (numBtn - 1) * (BtnWidth * BtnScale + xMargin) + (BtnScaleSelected * BtnWidth);
		startX = -(startX / 2);

		float w;
		float h;

		w = BtnWidth * BtnScaleSelected;
		h = BtnHeight * BtnScaleSelected;

		float w2;
		float h2;

		w2 = BtnWidth * BtnScale;
		h2 = BtnHeight * BtnScale;

		for (int i = 0; i < btns.Length; ++i)
		{
			if (i == selected)
			{
				TweenScale.Begin(btns[i].gameObject, BtnTweenDuration, new Vector3(BtnScaleSelected, BtnScaleSelected, 1));
				// For centered widgets, h − size/2 puts every button's top edge at h + yMargin, so
				// the smaller buttons hang lower than the selected one.
				TweenPosition.Begin(btns[i].gameObject, BtnTweenDuration, new Vector3(startX+ w / 2, h - h / 2 + yMargin, 0));
				startX += w + xMargin;
			}
			else
			{
				TweenScale.Begin(btns[i].gameObject, BtnTweenDuration, new Vector3(BtnScale, BtnScale, 1));
				TweenPosition.Begin(btns[i].gameObject, BtnTweenDuration, new Vector3(startX + w2 / 2, h - h2 / 2 + yMargin, 0));
				startX += w2 + xMargin;
			}
		}
	}

	public GameObject FriendWingmanHUD;
	public PlaneCardBtnUI FriendWingmanIcon;
	/// <summary>
	/// Set when the friend wingman starts, which blocks further UseWingman calls.
	/// </summary>
	private bool friendWingmanPlayNow;

	public void UseWingman()
	{
		if (!friendWingmanPlayNow && !Player.Instance.NowPause) {
			friendWingmanPlayNow = true;

			StartCoroutine(UseFriendWingman());
		}
	
	}

	/// <summary>
	/// Seconds left for the friend wingman. UseFriendWingman counts it down from 10, and the swap
	/// methods set it to 0 to end the run early.
	/// </summary>
	public float friendwingmanTime = 10;
	/// <summary>
	/// Moves slot 5 under the Player beside the active plane and fires it for 10 unpaused seconds,
	/// darkening button 5 in proportion. It then returns the plane to its slot and marks its button
	/// dead.
	/// </summary>
	private IEnumerator UseFriendWingman()
	{
		// 부모 바꾸고 화면 중앙으로 이동 멈춘 상태 등장 이펙트
		planes[5].transform.parent = Player.Instance.transform;
		TweenPosition.Begin (planes [5].gameObject, 0.2f, new Vector3(-0.35f, 0, 0.25f));
		TweenScale.Begin(planes[5].gameObject, 0.2f, new Vector3(1.05f, 1.05f, 1.05f));

		friendwingmanTime = 10;

		yield return new WaitForSeconds(0.25f);

		// 쿨타임 시작 : 끝나면 초기 위치
		FriendWingmanIcon.Init(5, planes[5].PlaneData);
		FriendWingmanHUD.gameObject.SetActive(true);
		planes[5].launcher.Play();
		while (true) {
			if (Player.Instance.NowPause) {
				yield return null;
				continue;
			}
			friendwingmanTime -= Time.deltaTime;

			// Passes the fraction of time elapsed; for example, 7.5 s left gives SetBlack(0.25).
			btns[5].SetBlack(1.0f - friendwingmanTime / 10);
			if(0 >= friendwingmanTime)
				break;
			
			yield return null;
		}

		FriendWingmanHUD.gameObject.SetActive(false);

		// 초기 위치로
		planes[5].transform.parent = this.transform;
		TweenPosition.Begin(planes[5].gameObject, 0.2f, GetPosition(5));
		TweenScale.Begin(planes[5].gameObject, 0.2f, new Vector3(0.9f, 0.9f, 0.9f));
		planes[5].launcher.Stop();
		btns[5].SetDie();

		yield return null;
	}

	/// <summary>
	/// A bomb runs only when the Player is not paused, cleared or dead, no bomb is already running,
	/// and ItemManager grants one. The bomb uses the selected plane's element.
	/// </summary>
	public void UseSkill()
	{
		if (Player.Instance.NowPause) {
			return;
		}

		if (Player.Instance.IsClear())
		{
			return;
		}

		if (Player.Instance.IsDead())
		{
			return;
		}
		
		if (BombManager.Instance.IsRun())
		{
			return;
		}
		
		if (ItemManager.Instance.UseBomb())
		{
			BombManager.Instance.Run(this.SelectedPlane().elemental);
			
			this.PlayAttackSkillVoiceSound();
		}
	}

	/// <summary>
	/// Loads the selected plane's girl voice with the attack-skill postfix; the two methods below
	/// differ only in the postfix. All three need selected to be a valid slot.
	/// </summary>
	public void PlayAttackSkillVoiceSound() {
		AudioClip clip = ResourceManager.Instance
			.LoadVoice(GameData.girls.voiceFileName(GameData.playingCards.GetGirlIdx(
				this.planes[this.selected].Idx)), AudioManager.AttackSkillVoicePostFix());
		AudioManager.Instance.playVoiceSound(clip, 2.0f);
	}

	public void PlaySupportSkillVoiceSound() {
		AudioClip clip = ResourceManager.Instance
			.LoadVoice(GameData.girls.voiceFileName(GameData.playingCards.GetGirlIdx(
				this.planes[this.selected].Idx)), AudioManager.SupportSkillVoicePostFix());
		AudioManager.Instance.playVoiceSound(clip, 2.0f);
	}

	public void PlayRecoverySkillVoiceSound()
	{
		AudioClip clip = ResourceManager.Instance
			.LoadVoice(GameData.girls.voiceFileName(GameData.playingCards.GetGirlIdx(
				this.planes[this.selected].Idx)), AudioManager.RecoverySkillVoicePostFix());
		AudioManager.Instance.playVoiceSound(clip, 2.0f);
	}

	/// <summary>
	/// Pause and Resume bracket the delay. Callers start this as a coroutine and do not wait for
	/// it.
	/// </summary>
	private IEnumerator PausePlayer(float delay)
	{
		Player.Instance.Pause();

		yield return new WaitForSeconds(delay);

		Player.Instance.Resume();
	}

	/// <summary>
	/// Reparents the selected plane under this component, then tweens it to its slot, clears its z
	/// rotation and shrinks it to 0.9.
	/// </summary>
	public void GoInitialPosition(float duration)
	{
		planes[selected].transform.parent = this.transform;
		TweenPosition.Begin(planes[selected].gameObject, duration, GetPosition(selected));
		Vector3 rv = planes[selected].transform.rotation.eulerAngles;

		rv.z = 0;

		TweenRotation.Begin(planes[selected].gameObject, duration, Quaternion.Euler(rv));
		TweenScale.Begin(planes[selected].gameObject, duration, new Vector3(0.9f, 0.9f, 0.9f));
	}

	/// <summary>
	/// Reparents before tweening so the origin from GetSelectedPosition is relative to the Player,
	/// which is first moved to (0, 0, -0.3).
	/// </summary>
	public void GoPlayerPosition(float duration)
	{
		planes[selected].transform.parent = Player.Instance.transform;
		Player.Instance.transform.position = new Vector3(0, 0, -0.3f);
		Player.Instance.ResetPosition();
		TweenPosition.Begin(planes[selected].gameObject, duration, GetSelectedPosition());
		TweenScale.Begin(planes[selected].gameObject, duration, new Vector3(1.05f, 1.05f, 1.05f));
	}

	/// <summary>
	/// Does the same as GoPlayerPosition but places the Player at (0.7, 0, -1).
	/// </summary>
	public void GoPlayerPositionSet(float duration)
	{
		planes[selected].transform.parent = Player.Instance.transform;
		Player.Instance.transform.position = new Vector3(0.7f, 0, -1f);
		Player.Instance.ResetPosition();
		TweenPosition.Begin(planes[selected].gameObject, duration, GetSelectedPosition());
		TweenScale.Begin(planes[selected].gameObject, duration, new Vector3(1.05f, 1.05f, 1.05f));
	}

	/// <summary>
	/// Returns the active plane to its slot, then after 0.6 s pushes each plane 5 units back in z,
	/// staggered 0.1 s apart, and waits out the 2.5 s tween.
	/// </summary>
	public IEnumerator RaidTimeover()
	{
		GoInitialPosition(0.4f);

		yield return new WaitForSeconds(0.6f);

		for (int i = 0; i < planes.Length; ++i)
		{
			yield return new WaitForSeconds(0.1f);
			TweenPosition.Begin(planes[i].gameObject, 2.5f, GetPosition(i) + new Vector3(0, 0, -5));
		}

		yield return new WaitForSeconds(2.5f);
	}

	/// <summary>
	/// Clears every button's cooldown and starts each plane's next-wave coroutine clamped to
	/// duration; callers can yield on this to wait that long.
	/// </summary>
	public IEnumerator NextWave(float duration)
	{
		for(int i = 0; i<btns.Length; ++i)
		{
			btns[i].ResetCoolTime();
		}

		for (int i = 0; i < nextWaves.Length; ++i)
		{
			if (null != nextWaves[i])
			{
				nextWaves[i].timeClamp (0.0f, duration);
				StartCoroutine(nextWaves[i].NextWave());
			}
		}
		yield return new WaitForSeconds(duration);
	}

	/// <summary>
	/// Uses the first letter of the uppercased element name; for example, an element named Water
	/// gives skill_icon_W.
	/// </summary>
	private string skillIconSpriteName(PlayerPlane plane) {
		return "skill_icon_" + plane.elemental.ToString().ToUpper()[0];
	}

	/// <summary>
	/// Marks the current button dead, then revives every filled slot with 1 HP and resets its
	/// button. Finally it switches to slot 0 through ChangeContinueMode, which skips Change's
	/// guards.
	/// </summary>
	public void ContinueStart()
	{
		btns [SelectedPlaneIdx].SetDie ();

		int cardMaxInGame = GlobalVariables.CardMaxInGame;
		for (int i = 0; i < cardMaxInGame; ++i)
		{

			if (null != planes[i].PlaneData) {

				planes[i].CurHP = 1;
				btns [i].ResetDie ();
			}
		}

		ChangeContinueMode (0);
	}

}
