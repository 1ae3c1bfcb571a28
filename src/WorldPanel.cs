/*
 * Sets up the world menu panel. Awake finds the background, the scroll panel, nine button objects,
 * two popups and a server-index label by scene name. It sizes each button's collider and sprite
 * from buttonSize, fills each label from LanguageData at fontSize, and binds one click handler per
 * button. ShowPanel and HidePanel show and hide the shared title through MainMenuPanelManager, and
 * Update rewrites the server index label every frame according to the area code. The click
 * handlers switch panels, open a popup or open a web view, and the end of a scroll drag starts a
 * coroutine that waits frame by frame until the view nearly stops moving.
 */
using System;
using System.Collections;
using UnityEngine;

public class WorldPanel : BasePanel
{
	// Background image!
	private UITexture textureMainBg;

	// Objects on the canvas.
	private GameObject HardDungeon;

	private GameObject ItemInventory;

	private GameObject Option;

	private GameObject Arbeit;

	private GameObject Support;
	
	private GameObject Community;

	private GameObject WeekdayDungeon;

	private GameObject MyInfo;

	private GameObject AdCrossShock;
	
	// Buttons.
	private UIButton btnHardDungeon;
	
	private UIButton btnItemInventory;
	
	private UIButton btnOption;

	private UIButton btnArbeit;
	
	private UIButton btnSupport;

	private UIButton btnCommunity;

	private UIButton btnWeekdayDungeon;

	private UIButton btnMyInfo;

	private UIButton btnAdCrossShock;

	// Sprites.
	private UISprite spriteHardDungeon;

	private UISprite spriteItemInventory;
	
	private UISprite spriteOption;

	private UISprite spriteArbeit;

	private UISprite spriteSupport;
	
	private UISprite spriteCommunity;
	
	private UISprite spriteWeekdayDungeon;
	
	private UISprite spriteMyInfo;
	
	private UISprite spriteAdCrossShock;
	
	// Labels.
	private UILabel labelHardDungeon;
	
	private UILabel labelItemInventory;
		
	private UILabel labelOption;

	private UILabel labelArbeit;

	private UILabel labelSupport;
	
	private UILabel labelCommunity;
	
	private UILabel labelWeekdayDungeon;
	
	private UILabel labelMyInfo;

	private UILabel labelAdCrossShock;
	
	// 서버 인덱스.
	private UILabel labelServerIndex;
	
	// ScrollView.
	private UIScrollView scrollView;

	// Volume setting popup.
	public VolumeSettingPopup volumeSettingPopup;

	// Ad ANOTHER game popup.
	public AdOtherGamePopup adOtherGamePopup;

	// Size variable of icon.
	public int buttonSize = 192;

	// Size variable of font.
	public int fontSize = 32;

	/// <summary>
	/// Every lookup here uses GameObject.Find, which matches only active objects by name, so a
	/// missing or inactive object leaves its field null and its setup block is skipped. buttonSize
	/// and fontSize are read only here, so changing them later does not resize buttons or labels
	/// that are already set up.
	/// </summary>
	protected override void Awake()
	{
		// Get Background object.
		GameObject findobj = GameObject.Find("MainBG");
		if (findobj != null)
		{
			textureMainBg = findobj.GetComponent<UITexture>();
		}

		if (textureMainBg != null)
		{
			// Each 0–255 channel value is divided by 255.0f to map it into Unity's 0..1 colour
			// range. The float literal keeps this from being integer division, which would give 0
			// for every channel below 255.
			textureMainBg.color = new Color(191 / 255.0f, 130 / 255.0f, 64 / 255.0f);
			DebugEx.Log("Main BG color tuned.");
		}

		// Define objects on the canvas.
		this.HardDungeon = GameObject.Find("BtnHardDungeon");
		this.ItemInventory = GameObject.Find("BtnItemInventory");
		this.Option = GameObject.Find("BtnOption");
		this.Arbeit = GameObject.Find("BtnArbeit");
		this.Support = GameObject.Find("BtnSupport");
		this.Community = GameObject.Find("BtnCommunity");
		this.WeekdayDungeon = GameObject.Find("BtnWeekdayDungeon");
		this.MyInfo = GameObject.Find("BtnMyInfo");
		this.AdCrossShock = GameObject.Find("BtnAdCrossShock");

		findobj = GameObject.Find("ScrollPanel");
		if (findobj != null)
		{
			scrollView = findobj.GetComponent<UIScrollView>();
		}

		if (scrollView != null)
		{
			// Every time a drag on the scroll view finishes, OnDragFinished runs, and it starts
			// EnumDragFinished.
			scrollView.onDragFinished += OnDragFinished;
		}

		// Object HardDungeon camp.
		if (this.HardDungeon != null)
		{
			BoxCollider boxc;
			boxc = this.HardDungeon.GetComponent<BoxCollider>();

			if (boxc != null)
			{
				// The collider takes the button size in x and y with zero depth, so the clickable
				// area matches the sprite sized just below. With the default of 192, both are 192
				// by 192.
				boxc.size = new Vector3(this.buttonSize, this.buttonSize, 0f);
			}

			this.btnHardDungeon = this.HardDungeon.GetComponent<UIButton>();
			// GetComponentInChildren checks the object itself and then its descendants, and
			// returns the first UISprite it finds.
			this.spriteHardDungeon = this.HardDungeon.GetComponentInChildren<UISprite>();
			if (this.spriteHardDungeon != null)
			{
				this.spriteHardDungeon.width  = this.buttonSize;
				this.spriteHardDungeon.height = this.buttonSize;
			}

			// The label is only fetched here; its text and font size are set in the label section
			// further down.
			this.labelHardDungeon = this.HardDungeon.GetComponentInChildren<UILabel>();
		}

		// Object ItemInventory camp.
		if (this.ItemInventory != null)
		{
			BoxCollider boxc;
			boxc = this.ItemInventory.GetComponent<BoxCollider>();
			
			if (boxc != null)
			{
				boxc.size = new Vector3(this.buttonSize, this.buttonSize, 0f);
			}

			this.btnItemInventory = this.ItemInventory.GetComponent<UIButton>();
			spriteItemInventory = this.ItemInventory.GetComponentInChildren<UISprite>();
			if (spriteItemInventory != null)
			{
				spriteItemInventory.width  = this.buttonSize;
				spriteItemInventory.height = this.buttonSize;
			}

			this.labelItemInventory = this.ItemInventory.GetComponentInChildren<UILabel>();
		}

		// Object Option camp.
		if (this.Option != null)
		{
			BoxCollider boxc;
			boxc = this.Option.GetComponent<BoxCollider>();
			
			if (boxc != null)
			{
				boxc.size = new Vector3(this.buttonSize, this.buttonSize, 0f);
			}

			this.btnOption = this.Option.GetComponent<UIButton>();
			spriteOption = this.Option.GetComponentInChildren<UISprite>();
			if (spriteOption != null)
			{
				spriteOption.width  = this.buttonSize;
				spriteOption.height = this.buttonSize;
			}
			
			this.labelOption = this.Option.GetComponentInChildren<UILabel>();
		}

		// Object Arbeit camp.
		if (this.Arbeit != null)
		{
			BoxCollider boxc;
			boxc = this.Arbeit.GetComponent<BoxCollider>();
			
			if (boxc != null)
			{
				boxc.size = new Vector3(this.buttonSize, this.buttonSize, 0f);
			}
			
			this.btnArbeit = this.Arbeit.GetComponent<UIButton>();
			spriteArbeit = this.Arbeit.GetComponentInChildren<UISprite>();
			if (spriteArbeit != null)
			{
				spriteArbeit.width  = this.buttonSize;
				spriteArbeit.height = this.buttonSize;
			}
			
			this.labelArbeit = this.Arbeit.GetComponentInChildren<UILabel>();
		}
		
		// Object Support camp.
		if (this.Support != null)
		{
			if(GlobalVariables.areaCode == AreaCode.KR)
			{
				// Deactivating the object does not end this block. The collider, sprite and label
				// are still sized and fetched, and the click handler is still bound below.
				this.Support.SetActive(false);
			}
			
			BoxCollider boxc;
			boxc = this.Support.GetComponent<BoxCollider>();
			
			if (boxc != null)
			{
				boxc.size = new Vector3(this.buttonSize, this.buttonSize, 0f);
			}
			
			this.btnSupport = this.Support.GetComponent<UIButton>();
			spriteSupport = this.Support.GetComponentInChildren<UISprite>();
			if (spriteSupport != null)
			{
				spriteSupport.width  = this.buttonSize;
				spriteSupport.height = this.buttonSize;
			}
			
			this.labelSupport = this.Support.GetComponentInChildren<UILabel>();
		}
		
		// Object Community camp.
		if (this.Community != null)
		{
			BoxCollider boxc;
			boxc = this.Community.GetComponent<BoxCollider>();
			
			if(boxc != null)
			{
				boxc.size = new Vector3(this.buttonSize, this.buttonSize, 0f);
			}
			
			this.btnCommunity = this.Community.GetComponent<UIButton>();
			spriteCommunity = this.Community.GetComponentInChildren<UISprite>();
			if (spriteCommunity != null)
			{
				spriteCommunity.width  = this.buttonSize;
				spriteCommunity.height = this.buttonSize;
			}
			
			this.labelCommunity = this.Community.GetComponentInChildren<UILabel>();
		}
		
		// Object weekday dungeon camp.
		if (this.WeekdayDungeon != null)
		{
			BoxCollider boxc;
			boxc = this.WeekdayDungeon.GetComponent<BoxCollider>();
			
			if (boxc != null)
			{
				boxc.size = new Vector3(this.buttonSize, this.buttonSize, 0f);
			}
			
			this.btnWeekdayDungeon = this.WeekdayDungeon.GetComponent<UIButton>();
			spriteWeekdayDungeon = this.WeekdayDungeon.GetComponentInChildren<UISprite>();
			if (spriteWeekdayDungeon != null)
			{
				spriteWeekdayDungeon.width  = this.buttonSize;
				spriteWeekdayDungeon.height = this.buttonSize;
			}
			
			this.labelWeekdayDungeon = this.WeekdayDungeon.GetComponentInChildren<UILabel>();
		}
		
		// Object MyInfo camp.
		if (this.MyInfo != null)
		{
			BoxCollider boxc;
			boxc = this.MyInfo.GetComponent<BoxCollider>();
			
			if (boxc != null)
			{
				boxc.size = new Vector3(this.buttonSize, this.buttonSize, 0f);
			}
			
			this.btnMyInfo = this.MyInfo.GetComponent<UIButton>();
			spriteMyInfo = this.MyInfo.GetComponentInChildren<UISprite>();
			if (spriteMyInfo != null)
			{
				spriteMyInfo.width  = this.buttonSize;
				spriteMyInfo.height = this.buttonSize;
			}
			
			this.labelMyInfo = this.MyInfo.GetComponentInChildren<UILabel>();
		}

		// Object AdCrossShock camp.
		if (this.AdCrossShock != null)
		{
			BoxCollider boxc;
			boxc = this.AdCrossShock.GetComponent<BoxCollider>();
			
			if (boxc != null)
			{
				boxc.size = new Vector3(this.buttonSize, this.buttonSize, 0f);
			}

			this.btnAdCrossShock = this.AdCrossShock.GetComponent<UIButton>();
			this.spriteAdCrossShock = this.AdCrossShock.GetComponentInChildren<UISprite>();
			if (this.spriteAdCrossShock != null)
			{
				// The sprite is three quarters of buttonSize while the collider stays at full
				// size. Multiplying before dividing keeps the integer result exact for multiples
				// of four: 3 * 192 = 576, then 576 / 4 = 144.
				spriteAdCrossShock.width  = 3 * this.buttonSize / 4;
				spriteAdCrossShock.height = 3 * this.buttonSize / 4;
				
				// The sprite name is picked by area code. JP and every other area get the same
				// name.
				if(GlobalVariables.areaCode == AreaCode.KR)
				{
					spriteAdCrossShock.spriteName = "ms_icon_world_09";
				}
				else if(GlobalVariables.areaCode == AreaCode.JP)
				{
					spriteAdCrossShock.spriteName = "ms_icon_world_10";
				}
				else
				{
					spriteAdCrossShock.spriteName = "ms_icon_world_10";
				}
			}

			this.labelAdCrossShock = this.AdCrossShock.GetComponentInChildren<UILabel>();
		}

		// Display each string of the labels.
		if (this.labelHardDungeon != null)
		{
			// Each label gets its text from LanguageData.UIString by LanguageKey and the shared
			// fontSize. Labels that were not found stay untouched.
			this.labelHardDungeon.text = LanguageData.UIString(LanguageKey.World_HardDungeon_Btn);
			this.labelHardDungeon.fontSize = this.fontSize;
		}

		if (this.labelItemInventory != null)
		{
			this.labelItemInventory.text = LanguageData.UIString(LanguageKey.World_ItemInventory_Btn);
			this.labelItemInventory.fontSize = this.fontSize;
		}

		if (this.labelOption != null)
		{
			this.labelOption.text = LanguageData.UIString(LanguageKey.World_Option_Btn);
			this.labelOption.fontSize = this.fontSize;
		}

		if (this.labelArbeit != null)
		{
			this.labelArbeit.text = LanguageData.UIString(LanguageKey.World_Arbeit_Btn);
			this.labelArbeit.fontSize = this.fontSize;
		}

		if (this.labelSupport != null)
		{
			this.labelSupport.text = LanguageData.UIString(LanguageKey.World_Support_Btn);
			this.labelSupport.fontSize = this.fontSize;
		}

		if (this.labelCommunity != null)
		{
			this.labelCommunity.text = LanguageData.UIString(LanguageKey.World_Community_Btn);
			this.labelCommunity.fontSize = this.fontSize;
		}

		if (this.labelWeekdayDungeon != null)
		{
			this.labelWeekdayDungeon.text = LanguageData.UIString(LanguageKey.World_Weekday_Btn);
			this.labelWeekdayDungeon.fontSize = this.fontSize;
		}

		if (this.labelMyInfo != null) 
		{
			this.labelMyInfo.text = LanguageData.UIString(LanguageKey.World_MyInfo_Btn);
			this.labelMyInfo.fontSize = this.fontSize;
		}

		if (this.labelAdCrossShock != null) 
		{
			// KR shows the free-charge text, and every other area shows the notice-popup title.
			// This matches OnClickAdOtherGame, which opens the ad popup for KR and the notice web
			// view for JP.
			if(GlobalVariables.areaCode == AreaCode.KR)
			{
				this.labelAdCrossShock.text = LanguageData.UIString(LanguageKey.World_FreeCharge_Btn);
			}
			else if(GlobalVariables.areaCode == AreaCode.JP)
			{
				this.labelAdCrossShock.text = LanguageData.UIString(LanguageKey.NoticePopup_Title);
			}
			else
			{
				this.labelAdCrossShock.text = LanguageData.UIString(LanguageKey.NoticePopup_Title);
			}
			this.labelAdCrossShock.fontSize = this.fontSize;
		}
		
		// Add callback functions with necessary events of buttons.
		EventDelegate.Add(this.btnHardDungeon.onClick, OnClickHardDungeon);
		// Each handler is added to its button's onClick list. These lines read the btn fields
		// assigned in the blocks above, so they must stay after them.
		EventDelegate.Add(this.btnItemInventory.onClick, OnClickItemInventory);
		EventDelegate.Add(this.btnOption.onClick, OnClickOption);
		EventDelegate.Add(this.btnArbeit.onClick, OnClickArbeit);
		EventDelegate.Add(this.btnSupport.onClick, OnClickSupport);
		EventDelegate.Add(this.btnCommunity.onClick, OnClickCommunity);
		EventDelegate.Add(this.btnWeekdayDungeon.onClick, OnClickWeekdayDungeon);
		EventDelegate.Add(this.btnMyInfo.onClick, OnClickMyInfo);
		EventDelegate.Add(this.btnAdCrossShock.onClick, OnClickAdOtherGame);
		
		// Get volume setting popup.
		findobj = GameObject.Find("VolumeSettingPopup");
		if (findobj != null)
		{
			// OnClickOption reads this popup only at click time, so finding it after the buttons
			// are bound still works.
			this.volumeSettingPopup = findobj.GetComponent<VolumeSettingPopup>();
		}

		// Get ad another game panel.
		findobj = GameObject.Find("AdOtherGamePopup");
		if (findobj != null)
		{
			this.adOtherGamePopup = findobj.GetComponent<AdOtherGamePopup>();
		}
		
		// 서버 인덱스.
		findobj = GameObject.Find("ServerIndex");
		if (findobj != null)
		{
			// Update writes to this label every frame.
			this.labelServerIndex = findobj.GetComponent<UILabel>();
		}
	}

	/// <summary>
	/// This override has an empty body and does not call base.Start.
	/// </summary>
	protected override void Start()
	{
	}

	public override void ShowPanel()
	{
		// base.ShowPanel runs first. Then the shared title gets the world title text and is shown,
		// and MainMenuTab.Etc is marked as the selected tab.
		base.ShowPanel();

		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.World_Title_Label), string.Empty, false);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);

		// 탭 선택 출력 코드
		MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Etc);
	}

	public override void HidePanel()
	{
		// Only the shared title shown in ShowPanel is hidden here. The tab selection is left as it
		// is.
		base.HidePanel();
		
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}

	// Update is called once per frame.
	protected override void Update()
	{
		// For KR, serverIndex is zero-padded by the "0000" format to at least four digits, so 7
		// becomes "0007" and 12345 stays "12345". For any other area, the label is cleared every
		// frame.
		if(GlobalVariables.areaCode == AreaCode.KR)
		{
			// 서버 인덱스.
			labelServerIndex.text = NetworkManager.Instance.serverIndex.ToString("0000");
		}
		else
		{
			// 서버 인덱스.
			labelServerIndex.text = string.Empty;
		}
	}

	// When hard dungeon button is clicked, move to hard dungeon page.
	public void OnClickHardDungeon()
	{
		DebugEx.Log("OnClickHardDungeon");

		// The flag is set before ChangePanel, so it is already in place when the panel switch
		// happens. The inventory, weekday and special-quest handlers follow the same order.
		MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_HARDDUNGEON_LIST);
	}

	// When item inventory button is clicked, move to item inventory page.
	public void OnClickItemInventory()
	{
		DebugEx.Log("OnClickItemInventory");

		MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_ITEM_INVENTORY);
	}

	// When option button is clicked, show the volume setting popup.
	public void OnClickOption()
	{
		DebugEx.Log("OnClickOption");

		// The popup is the one found in Awake. This handler does not change panels.
		volumeSettingPopup.ShowPopup();
	}

	// When Arbeit button is clicked, move to Arbeit page.
	public void OnClickArbeit()
	{
		DebugEx.Log("OnClickArbeit");

		// The mission type, stage name and StageId of 1 are written to GlobalVariables before the
		// panel change, so they are already set when PANEL_SPECIAL_QUEST is shown. The mission
		// info is always built for Saturday, whatever the current day is.
		GlobalVariables.Instance.MissionType = MissionType.Arbeit;
		GlobalVariables.Instance.SpecialQuestStageName = LanguageData.MissionNameString(LanguageKey.Special_Stage_6);
		GlobalVariables.Instance.StageId = 1;

		// Arbeit Reward Data
		GameData.BuildTodaySpecialMissionInfo(DayOfWeek.Saturday);

		MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SPECIAL_QUEST);
	}

	// When Support button is clicked, move to Support page.
	public void OnClickSupport()
	{
		DebugEx.Log("OnClickSupport");

		// Opens the FAQ web view on top of this panel without changing panels.
		WebView.Instance.Show(WebViewType.FAQ);
	}

	// When Community button is clicked, only log it.
	public void OnClickCommunity()
	{
		// Nothing happens on click apart from the log line.
		DebugEx.Log("OnClickCommunity");
	}

	// When Weekday quest button is clicked, move to weekday quest list page.
	public void OnClickWeekdayDungeon()
	{
		DebugEx.Log("OnClickWeekdayDungeon");

		MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_WEEKDAYDUNGEON_LIST);
	}

	// When MyInfo button is clicked, move to MyInfo page.
	public void OnClickMyInfo()
	{
		// Unlike the other handlers, this one writes no log and sets no flag. It only calls
		// ShowMyInfo.
		MainMenuPanelManager.Instance.ShowMyInfo();
	}

	// Function OnClickAdOtherGame.
	public void OnClickAdOtherGame()
	{
		DebugEx.Log("OnClickAdOtherGame");

		// KR opens the ad popup and JP opens the notice web view. For any other area, the click
		// does nothing apart from the log.
		if(GlobalVariables.areaCode == AreaCode.KR)
		{
			this.adOtherGamePopup.ShowPopup();
		}
		else if(GlobalVariables.areaCode == AreaCode.JP)
		{
			WebView.Instance.Show(WebViewType.NOTICE);
		}
	}

	// It is called when dragging the scroll view has finished.
	public void OnDragFinished()
	{
		// Each drag end starts a new coroutine, so quick repeated drags can leave several running
		// at the same time.
		StartCoroutine(this.EnumDragFinished());
	}

	// It is called when ShowAD button is clicked.
	public void OnClickShowAD()
	{
	}

	// Coroutine to adjust drag finished.
	private IEnumerator EnumDragFinished()
	{
		// 현재 위치 기억.
		Vector3 posPrev = this.scrollView.transform.localPosition;

		// Waiting until the end of the frame means posNow is read after any movement applied
		// during that frame.
		yield return new WaitForEndOfFrame();

		Vector3 posNow = this.scrollView.transform.localPosition;
		
		// The loop keeps waiting while the view moved more than 6 units in the last frame. For
		// example, a move from (0,0,0) to (0,8,0) has magnitude 8, so it waits another frame,
		// while a move to (0,5,0) ends the loop. A view that has stopped gives magnitude 0 and
		// also ends the loop.
		while ((posPrev - posNow).magnitude > 6f)
		{
			yield return new WaitForEndOfFrame();
			posPrev = posNow;
			posNow = this.scrollView.transform.localPosition;
		}
		
		// Yielding null waits one more frame before the coroutine finishes.
		yield return null;
	}
}
