/*
 * Shows the selected deck as a rotating carousel of five slots, with a stats panel for the slot in
 * front. Plane models and girl textures live in a separate view object. Show builds that view from
 * MainFormationViewObjPrefab and looks up each slot's Plane and GirlTexture children, which
 * SetFormation then fills; Hide destroys the view. Each frame Update turns drags into the shared
 * float pos, then eases pos toward a clicked target or the nearest non-empty slot. It refreshes
 * the stats when the front slot changes and places every widget with SetPos.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuFormationUI : MonoBehaviour {

	public UISprite ElementalSprite;
	public UILabel GirlNameLabel;
	public GameObject[] Stars;
	public UISprite WeaponSprite;
	public UISprite SubWeaponSprite;
	public UISlider LevelSlider;
	public UILabel LevelTitleLabel;
	public UILabel MaxLevelLabel;
	public UISlider AttackSlider;
	public UILabel AttackTitleLabel;
	public UILabel AttackValueLabel;
	public UISlider LuckySlider;
	public UILabel LuckyTitleLabel;
	public UILabel LuckyValueLabel;

	public UILabel MaxLuckyLabel;

	public UILabel WeaponTypeLabel;

	private UnityEngine.Transform[] PlaneParents;
	private Renderer[] GirlTextures;

	public AudioClip SpinClip;

	List<GameObject> planeModels = new List<GameObject>();
	private Vector3 Center = new Vector3(0, 50, 0);
	private Vector3 xVec = new Vector3(190, 0, 0);
	private Vector3 yVec = new Vector3(0, -50, 0);
	
	/// <summary>
	/// Angle in degrees for each whole offset from the front, which SetPos interpolates, so offset
	/// 4.5 gives 315. The closing 360 completes the last gap, and six entries allow at most five
	/// widgets.
	/// </summary>
	private float[] angles = new float[] {0, 90, 150, 210, 270, 360};
	
	private Vector3[] scales = 
		new Vector3[]{
			new Vector3(1.5f, 1.5f, 1.5f),
			new Vector3(0.7f, 0.7f, 0.6f),
			new Vector3(0.6f, 0.6f, 0.5f),
			new Vector3(0.6f, 0.6f, 0.5f),
			new Vector3(0.7f, 0.7f, 0.6f),
		};

	public GameObject[] Widgets;
	public UITexture[] Textures;
	
	/// <summary>
	/// Carousel rotation in slot steps, kept in [0, Widgets.Length]. Widget i sits at offset i -
	/// pos, so pos 2 puts slot 2 in front.
	/// </summary>
	private float pos = 0;

	private int layer = 0;
	private int prevPosForSound = 0;

	private bool touched = false;

	private int prevTouchCount = 0;
	private Vector3 touchPoint = Vector3.zero;

	private float touchLast = 0f;

	private Camera CameraForInput;
	/// <summary>
	/// Negative, so a drag turns this carousel the opposite way from MainMenuBtns. A 100-pixel drag
	/// gives 0.3 steps.
	/// </summary>
	private float moveScale = -0.003f;

	GameObject MainFormationViewObj;
	public Transform MainFormationViewObjPrefab;

	void Awake() {
		CameraForInput = MainMenuPanelManager.Instance.panelCamera.camera;
	}

	/// <summary>
	/// Slot whose stats are shown, or -1 before any. Show uses it to restore the panel.
	/// </summary>
	private int selectedNow = -1;
	private Coroutine starRoutine;
	/// <summary>
	/// Fills the stats panel from the card in slot idx of the selected deck. It clears the panel
	/// when the slot has no card or no card info.
	/// </summary>
	public void UpdateStats(int idx) {
		selectedNow = idx;
		int[] Formations = UserData.Instance.Formations[UserData.Instance.SelectedDeck];
		int cardKey = Formations[idx];
		UserCardData cardData = UserData.Instance.GetCard(cardKey);
		
		PlayingCardInfozData playingCard = null;
		if (cardData != null) {
			playingCard = GameData.playingCards.GetPlayingCard(cardData.cardInfoIdx);
		}
		
		int exp = 0;
		int lucky = 0;
		if (cardData != null) {		
			exp = cardData.exp;
			lucky = cardData.lucky;
		}
		
		if (playingCard != null) {
			ElementalSprite.spriteName = ElementalHelper.ElementalBallSpriteName((Elemental) playingCard.nElementalType);
			GirlNameLabel.text = LanguageData.GirlName(playingCard.nGirlIdx);

			WeaponSprite.spriteName = string.Format("ms_icon_weapon{0}", playingCard.nType);
			SubWeaponSprite.spriteName = string.Format("ms_icon_sub_weapon{0}", playingCard.nSubWeapon);

			
			// Stops any running star animation first, so two animations never toggle the same
			// stars.
			if (starRoutine != null) StopCoroutine(starRoutine);
			starRoutine = StartCoroutine(StarAnimation(playingCard.nTag , playingCard.nStar, playingCard.nSubStar));
	
            int LevelNow = GameData.levels.GetLevel(exp);
            int MaxLevel = playingCard.nMaxLevel;
            LevelTitleLabel.text = string.Format(LanguageData.UIString(LanguageKey.Main_Level_Format), LevelNow);
            // Maps the level onto 0.2–1.0 so a low level still shows some bar. Level 10 of 50
            // gives 10/50 * 0.8 + 0.2 = 0.36.
            LevelSlider.value = ((float)LevelNow / (float) MaxLevel) * 0.8f + 0.2f;
			MaxLevelLabel.text = string.Format(LanguageData.UIString(LanguageKey.Main_MaxLevel_Format), MaxLevel);
			MaxLuckyLabel.text = string.Format(LanguageData.UIString(LanguageKey.Main_MaxLevel_Format), playingCard.nMaxLuck);
			
			int Damage = GameData.playingCards.GetDamage(playingCard.nIdx, LevelNow);
			int MaxDamage = playingCard.nMaxLevelDamage;
            // A zero maximum gives 0. Attack uses the full 0–1 range with no 0.2 floor.
            float DamagePercent = (MaxDamage == 0) ? 0 : (float) Damage / (float) MaxDamage;
			
			int MaxLucky = playingCard.nMaxLuck;
			// A maximum below 1 is raised to 1 so the division is defined. Luck then maps onto
			// 0.2–1.0 like the level.
			if (MaxLucky < 1)
				MaxLucky = 1;
			float LuckyPercent = (float) lucky / (float) MaxLucky * 0.8f + 0.2f;
			
			AttackValueLabel.text = Damage.ToString();
			AttackSlider.value = DamagePercent ;
			LuckyValueLabel.text = lucky.ToString();

			LuckySlider.value = LuckyPercent;
		} else {
			ElementalSprite.spriteName = ElementalHelper.ElementalBallSpriteName(Elemental.None);
			GirlNameLabel.text = string.Empty;
			if (starRoutine != null) StopCoroutine(starRoutine);
			starRoutine = StartCoroutine(StarAnimation(0 , 0, 0));

			WeaponSprite.spriteName = string.Empty;
			SubWeaponSprite.spriteName = string.Empty;

            LevelTitleLabel.text = string.Empty;
			LevelSlider.value = 0f;
			MaxLevelLabel.text = string.Empty;
			MaxLuckyLabel.text = string.Empty;

			AttackValueLabel.text = string.Empty;
			AttackSlider.value = 0f;
			LuckyValueLabel.text = string.Empty;
			LuckySlider.value = 0f;
		}
	}
	
	/// <summary>
	/// Chooses one sprite for all stars from the tag. For tag 0 it uses subStar: 2 gives star3 and
	/// 3 gives star4. It then hides every star, pops the first starNum in 0.15 s apart, and forces
	/// their scale to 1 after 1.5 s.
	/// </summary>
	private IEnumerator StarAnimation(int cardTag, int starNum, int subStar) {

		string spriteName;
		if ( cardTag == 0 ) {  
			switch(subStar) {
				case 2:
					spriteName = "star3";
				break;
				case 3:
					spriteName = "star4";
				break;
				default:
					spriteName = "star2";
				break;
			}
		} else if ( cardTag == 4 ) {
			spriteName = "star3";
		}else if ( cardTag == 5 ) {
			spriteName = "star4";
		}
		else {
			spriteName = "star2";
		}

		for ( int i = 0; i < Stars.Length; ++i ) {
			Stars[i].SetActive(false);
			Stars[i].GetComponent<UISprite>().spriteName = spriteName;
		}
		
		for ( int i = 0; i < starNum; ++i ) {
			EachStarAnimation(i, 5);
			yield return new WaitForSeconds(0.15f);
		}
		
		yield return new WaitForSeconds(1.5f);
		
		for ( int i = 0; i < starNum; ++i ) {
			Stars[i].transform.localScale = new Vector3(1, 1, 1);
		}		
	}
	
	private void EachStarAnimation(int idx, float scale) {
		Stars[idx].transform.localScale = new Vector3(scale, scale, 1);
		Stars[idx].SetActive(true);
		// Shrinks from 5x to normal over 0.2 s. ignoreTimeScale keeps it playing even when
		// Time.timeScale is 0.
		TweenScale tween = TweenScale.Begin(Stars[idx], 0.2f, new Vector3(1, 1, 1));
		tween.ignoreTimeScale = true;
	}

	/// <summary>
	/// Needs the PlaneParents and GirlTextures arrays that Show fills. For each slot with a card,
	/// it instantiates the plane under that slot's Plane transform, adds propellers and sets the
	/// girl texture. Slots without a card hide their texture. A model that fails to load skips its
	/// slot and leaves that texture as it was.
	/// </summary>
	public void SetFormation(int formationIdx) {
		
		int[] Formations = UserData.Instance.Formations[formationIdx];
		for (int i = 0; i < GlobalVariables.CardMaxInFormation; i++) {
			int cardKey = Formations[i];
			UserCardData cardData = UserData.Instance.GetCard(cardKey);
			
			PlayingCardInfozData playingCard = null;
			if (cardData != null) {
				playingCard = GameData.playingCards.GetPlayingCard(cardData.cardInfoIdx);
			}
			
			if (playingCard != null) {
				int j = i;
				
				Object plane = ResourceManager.Instance.LoadPlayerModelDirect(playingCard.nPlaneIdx);
				if (plane == null) {
					continue;
				}

				GameObject model = Instantiate(plane) as GameObject;

				Transform modelTransform = model.transform;
				modelTransform.parent = PlaneParents[j];
				modelTransform.localPosition = Vector3.zero;
				modelTransform.localScale = Vector3.one;
				
				modelTransform.localRotation = Quaternion.Euler(-90, 0, 0);

				planeModels.Add(model);

				List<Transform> propTransforms = new List<Transform>();
				for (int k = 0; k < model.transform.childCount; k++) {
					Transform part = model.transform.GetChild(k);
					// Propeller mounts are direct children whose names contain both "PROP" and
					// "ready".
					if (part.name.Contains("PROP") && part.name.Contains("ready")) {
						propTransforms.Add(part);
					}
				}

				float propScale = 1.5f;
				// A single propeller is drawn at scale 1.5; two or more are drawn at 0.9 each.
				if (propTransforms.Count > 1) {
					propScale = 0.9f;
				}
				for (int a = 0; a < propTransforms.Count; a++) {
					// A wrapper object holds the 90-degree turn and the scale. The prop instance
					// sits at its origin on the PlaneModel layer.
					GameObject go = new GameObject();
					go.name = "Prop";
					go.transform.parent = propTransforms[a];
					go.transform.localPosition = Vector3.zero;
					go.transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));
					go.transform.localScale = new Vector3(propScale, propScale, propScale);
					Transform propPrefab = GlobalVariables.Instance.Prop();
					Transform propT = Instantiate(propPrefab) as Transform;
					propT.parent = go.transform;
					propT.localPosition = Vector3.zero;
					
					propT.gameObject.layer = LayerMask.NameToLayer("PlaneModel");
					
					propT.animation.clip.frameRate = 60;
				}

				GirlTextures[j].material.mainTexture = ResourceManager.Instance.LoadGirlTexture(playingCard.nIdx);
				GirlTextures[j].gameObject.SetActive(true);
			} else {
				GirlTextures[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Each call instantiates a new view, and Hide destroys only the one most recently kept.
	/// Children Camera0 to Camera4 each supply a Plane parent and a GirlTexture renderer.
	/// </summary>
	public void Show() {
		MainFormationViewObj = (Instantiate(MainFormationViewObjPrefab) as Transform).gameObject;
		PlaneParents = new Transform[5];
		GirlTextures = new Renderer[5];
		for (int i = 0; i < 5; ++i) {
			Transform cam = MainFormationViewObj.transform.FindChild("Camera" + i.ToString());
			PlaneParents[i] = cam.FindChild("Plane");
			GirlTextures[i] = cam.FindChild("GirlTexture").renderer;
		}

		SetFormation(UserData.Instance.SelectedDeck);
		
		if (selectedNow != -1) {
			UpdateStats(selectedNow);
		}
	}
	
	/// <summary>
	/// The plane models are children of the view, so they are destroyed with it. The list is only
	/// cleared here.
	/// </summary>
	public void Hide() {
		GameObject.Destroy(MainFormationViewObj);
		
		PlaneParents = null;
		GirlTextures = null;
		MainFormationViewObj = null;
		planeModels.Clear();
	}
	
	void Start() {
		InitInput();

		AttackTitleLabel.text = LanguageData.UIString(LanguageKey.Status_Attack);
		LuckyTitleLabel.text = LanguageData.UIString(LanguageKey.Status_Lucky);

		WeaponTypeLabel.text = LanguageData.UIString(LanguageKey.Main_WeaponType_Label);
	}
	
	private void InitInput()
	{
		layer = 1<<LayerMask.NameToLayer("Touch");
	}

	void Update () {
		// Input and movement pause while the global UI event receiver flag is false.
		if (false == GlobalVariables.Instance.NowUIEventReceiver) {
			return;
		}
		
		ProcessInput(Time.deltaTime);
		
		bool touch = TouchedNow();
		if (!touch) {
			int touchedIdx = -1;

			// After a click, the move takes the shortest way around. With 5 slots, pos 4.5 and
			// target 0 give -4.5, which wraps to 0.5, so pos eases forward across the wrap. An
			// empty target slot stops the easing.
			if (movingNow) {
				float toMove = moveTarget - pos;
				float count = (float) Widgets.Length;
				if (toMove > count / 2f) {
					toMove -= count;
				}
				
				if (toMove < -count / 2f) {
					toMove += count;
				}
				touchedIdx = Mathf.RoundToInt(moveTarget);

				if (checkEmpty(touchedIdx)) {
					
				} else {
					pos += toMove * 0.1f;
				}
			} else {

				// Otherwise the code picks the non-empty slot nearest pos around the ring. From
				// pos 4.6, slot 0 is min(4.6, 0.4) = 0.4 away; the starting maxDist of 5 lets any
				// slot win.
				float maxDist = 5;
				for (int i = 0; i < 5; i++) {
					if (checkEmpty(i)) {
						continue;
					}
					float dist = 0;
					if (i > pos) {
						dist = Mathf.Min(i - pos, pos + 5 - i);
					} else {
						dist = Mathf.Min(pos - i, i + 5 - pos);
					}
					if (dist < maxDist) {
						touchedIdx = i;
						maxDist = dist;
					}
				}

				if (touchedIdx == -1) {  // formation empty
					// With no cards, the code falls back to the rounded pos and folds
					// Widgets.Length back to 0.
					touchedIdx = Mathf.RoundToInt(pos);
					if (touchedIdx == Widgets.Length)
						touchedIdx = 0;
				}
				
				float dist2 = (float) touchedIdx - pos;

				// Wrapping the gap into [-2.5, 2.5] makes the easing take the short way, closing
				// 10% per frame.
				if (dist2 > 2.5f) {
					dist2 -= 5.0f;
				} else if (dist2 < -2.5f) {
					dist2 += 5.0f;
				}

				// The chosen slot is empty only when every slot is, and then pos eases away from
				// it instead.
				if ( checkEmpty(touchedIdx) ) {
					pos -= dist2 * 0.1f;
				}
				else {
					pos += dist2 * 0.1f;
				}
				

			}
			
			// Stats refresh only when the front slot changes, which also restarts the star
			// animation.
			if (touchedIdx >= 0 && touchedIdx < Widgets.Length) {
				if (touchedIdx != selectedNow) {
					UpdateStats(touchedIdx);
				}
			}
			
			if (Widgets.Length > 0) {
				if (pos > Widgets.Length)
					pos -= Widgets.Length;
				if (pos < 0)
					pos += Widgets.Length;
			}
		} else {
			// A drag cancels any move started by a click.
			movingNow = false;
		}
		
		int BtnNum = Widgets.Length;
		for (int i = 0; i < BtnNum; i++) {
			SetPos(i, i - pos);
		}
		
		float posDist = Mathf.Abs(prevPosForSound - pos);
		// Same wrap guard as in MainMenuBtns: with 5 slots, a jump of 4.9 is above 4.05 and plays
		// nothing.
		if (posDist > 0.95f && posDist < BtnNum - 0.95f) {
			AudioManager.Instance.playSoundEffect(SpinClip, 1f);
			prevPosForSound = Mathf.RoundToInt(pos);
		}

		// Stars whose TweenScale is not active and enabled, or that have none, are held at scale 1
		// every frame.
		for ( int i = 0; i < Stars.Length; ++i ) {
			TweenScale tween = Stars[i].GetComponent<TweenScale>();
			if ( tween != null ) {
				if ( !tween.isActiveAndEnabled) {
					Stars[i].transform.localScale = new Vector3(1, 1, 1);
				}
			}
			else {
				Stars[i].transform.localScale = new Vector3(1, 1, 1);	
			}
		}
	}

	
	/// <summary>
	/// Wraps the offset into [0, num), interpolates angle and scale from the tables, and places the
	/// widget on an ellipse 190 wide and 50 deep. Offset 1.5 gives angle 120 and scale (0.65, 0.65,
	/// 0.55). Sine 0.866 and cosine -0.5 then give (164.5, 75, 0), depth 12 and grey 0.3.
	/// </summary>
	private void SetPos(int i, float pos) {
		int num = Widgets.Length;
		if (pos < 0) {
			pos += num;
		}
		if (pos >= num) {
			pos -= num;
		}
		
		int intPos = (int) pos;
		int nextIdx = (intPos + 1) % num;
		float weight = pos - intPos;
		float angle = angles[intPos] * (1-weight) + angles[intPos + 1] * weight;
		Vector3 scaleVec = scales[intPos] * (1-weight) + scales[nextIdx] * weight;
		// 0.017453292 is pi/180, which converts degrees to radians.
		float x = Mathf.Sin(0.017453292f * angle);
		float y = Mathf.Cos(0.017453292f * angle);
		
		Vector3 posVec = Center + xVec * x + yVec * y;

		Widgets[i].transform.localPosition = posVec;
		Widgets[i].transform.localScale = scaleVec;
		
		// Folds the angle to 0–180 from the front, so 300 and 60 get the same depth and
		// brightness.
		float invAngle = angle > 180 ? 360 - angle : angle;

		if (invAngle < 45) {
			Textures[i].depth = 15;
		} else if (invAngle < 90) {
			Textures[i].depth = 14;
		} else if (invAngle < 120) {
			Textures[i].depth = 13;
		} else if (invAngle < 150) {
			Textures[i].depth = 12;
		} else {
			Textures[i].depth = 11;
		}
		
		if (invAngle < 80) {
			// Brightness rises from 0.3 at 80 degrees and clamps at 1.0 below about 18 degrees. At
			// 40 degrees it is 0.3 + 0.5 * 0.9 = 0.75.
			float br = Mathf.Clamp01(0.3f + (80 - invAngle) / 80 * 0.9f);
			Textures[i].color = new Color(br, br, br);
		} else {
			Textures[i].color = new Color(0.3f, 0.3f, 0.3f);
		}
	}

	private void ProcessInput(float dt)
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			ProcessTouchInput(dt);
		} else {
			ProcessMouseInput(dt);
		}
	}
	
	private void ProcessMouseInput(float dt)
	{
		if (Input.GetKeyDown(KeyCode.Mouse0)) {
			RaycastHit hit;
			if (Physics.Raycast(CameraForInput.ScreenPointToRay(Input.mousePosition), out hit, 50f, layer)) {
				touched = true;
				TouchDown(Input.mousePosition);
			}
		}
		else if (Input.GetKey(KeyCode.Mouse0)) {
			if (touched) {
				TouchMove(Input.mousePosition, dt);
			}
		} else
			touched = false;
	}
	
	private void ProcessTouchInput(float dt)
	{
		// A new touch starts a drag only if it hits the Touch layer. touched stays set until every
		// finger lifts.
		if (prevTouchCount == 0 && Input.touchCount > 0) {
			touchPoint.Set(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
			RaycastHit hit;
			if (Physics.Raycast(CameraForInput.ScreenPointToRay(touchPoint), out hit, 50f, layer)) {
				touched = true;
				TouchDown(touchPoint);
			}
		}
		else if(Input.touchCount > 0) {
			if (touched) {
				touchPoint.Set(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
				TouchMove(Input.mousePosition, dt);
			}
		}
		else
			touched = false;
		
		prevTouchCount = Input.touchCount;
	}

	private bool TouchedNow() {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			return touched;
		} else {
			return Input.GetKey(KeyCode.Mouse0);
		}
	}
	
	private void TouchDown(Vector3 posDown)
	{
		touchLast = posDown.x;
	}
	
	private void TouchMove(Vector3 posMove, float dt)
	{
		float diff = posMove.x - touchLast;

		pos += diff * moveScale;

		if (Widgets.Length > 0) {
			if (pos > Widgets.Length)
				pos -= Widgets.Length;
			if (pos < 0)
				pos += Widgets.Length;
		}
		
		touchLast = posMove.x;
	}

	/// <summary>
	/// Clicking the slot already in front (within 0.1 of pos) opens its card info. Clicking any
	/// other slot starts an eased move there through MoveToPos.
	/// </summary>
	private void OnClickedBtn(int idx) {
		if (Mathf.Abs(pos - idx) < 0.1f) {

			int[] Formations = UserData.Instance.Formations[UserData.Instance.SelectedDeck];
			int cardKey = Formations[idx];
			UserCardData cardData = UserData.Instance.GetCard(cardKey);
			
			PlayingCardInfozData playingCard = null;
			int exp = 0;
			if (cardData != null) {
				playingCard = GameData.playingCards.GetPlayingCard(cardData.cardInfoIdx);
				exp = cardData.exp;
			}
			
			if (playingCard != null) {
				CardInfoPanel.UpdateInfo(cardKey, playingCard, exp, false);
				MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_INFO);
			}
		} else {
			MoveToPos(idx);
		}		
	}
	
	private bool movingNow = false;
	private float moveTarget;
	
	private void MoveToPos(int idx) {
		movingNow = true;
		moveTarget = idx;
	}

	public void OnClickedBtn0() {
		OnClickedBtn(0);
	}

	public void OnClickedBtn1() {
		OnClickedBtn(1);
	}

	public void OnClickedBtn2() {
		OnClickedBtn(2);
	}

	public void OnclickedBtn3() {
		OnClickedBtn(3);
	}

	public void OnClickedBtn4() {
		OnClickedBtn(4);
	}

	/// <summary>
	/// Returns true when the slot's card key has no card in the selected deck. As a side effect, an
	/// out-of-range SelectedDeck is reset to 0.
	/// </summary>
	bool checkEmpty(int target) {
		if ( UserData.Instance.SelectedDeck >= UserData.Instance.Formations.Count ) {
			UserData.Instance.SelectedDeck = 0;
		}

		int[] Formations = UserData.Instance.Formations[UserData.Instance.SelectedDeck];
		int cardKey = Formations[target];
		UserCardData cardData = UserData.Instance.GetCard(cardKey);

		if ( cardData == null ) {
			return true;
		}

		return false;
	}
}
