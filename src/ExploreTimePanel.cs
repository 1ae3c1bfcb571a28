/*
 * Lets the player choose one of four durations for exploring with one card, then starts the
 * exploration on the server. SetExplore and SetCard store the explore index and card index in
 * static fields before the panel is shown. selectedTime is also static, so the last chosen
 * duration is restored on each open. ShowPanel fills the card summary, stamina cost, duration
 * labels and, outside KR, the gem costs; SelectTime then highlights the chosen button and updates
 * the reward preview and projected experience. The start button checks stamina and gems, sends the
 * request, and on success returns to the explore panel with the card passed through
 * ExplorePanel.sendCard.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ExploreTimePanel : BasePanel {
	public UILabel SelectTitleLabel;
	
	public UILabel Time0BtnLabel;
	public UILabel Time1BtnLabel;
	public UILabel Time2BtnLabel;
	public UILabel Time3BtnLabel;
	
	public UISprite Time0BtnSprite;
	public UISprite Time1BtnSprite;
	public UISprite Time2BtnSprite;
	public UISprite Time3BtnSprite;
	
	// foreach spriteGhem with labelGhem
	// 순번 매핑되어있어 이대로 수정하지 말것!!!!!!!!!!!!!!!!!!!!
	public UISprite[] spriteGhem;
	public UILabel[] labelGhem;
	
	public UILabel ExploreStartBtnLabel;
	public UILabel StaminaLabel;
	
	/// <summary>
	/// Stays -1 until SetExplore is called.
	/// </summary>
	private static int exploreIdx = -1;
	private static int cardIdx;
	
	public PlayingCardItem cardItem;
	public UILabel CardNameLabel;
	public UILabel CardLevelLabel;
	public UILabel CardExpLabel;
	public UILabel CardExpValueLabel;
	public UIProgressBar ExpBar;
	public UIProgressBar GainExpBar;
	public PlayingCardItem[] RewardCards;

	/// <summary>
	/// Index 0–3 of the chosen duration. It persists across panel opens and is read by
	/// OnClickedStartExploreBtn.
	/// </summary>
	public static int selectedTime;
	
	private static readonly string ExpFormat = "{0} / {1}";
	private static readonly string ExpMax = "MAX";
		
	private ExploreInfozData exploreInfozData;
	
	public static void SetExplore(int exploreIdx) {
		ExploreTimePanel.exploreIdx = exploreIdx;
	}
	
	public static void SetCard(int cardIdx) {
		ExploreTimePanel.cardIdx = cardIdx;
	}
	
	protected override void Start () {
		SelectTitleLabel.text		= LanguageData.UIString(LanguageKey.Explore_TimeSelect_Label);
		ExploreStartBtnLabel.text	= LanguageData.UIString(LanguageKey.ExploreTime_Start_Btn);
		CardExpLabel.text			= LanguageData.UIString(LanguageKey.ExploreTime_CardExp_Label);
	}

	public override void ShowPanel () {
		base.ShowPanel ();
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.ExploreTime_Title_Label),
		                                                   string.Empty,
		                                                   true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		
		// If card or table data is missing, setup stops here with an error log, and the rest of
		// the panel keeps what it showed when last filled.
		UserCardData userCard = UserData.Instance.GetCard(cardIdx);
		if(userCard == null) {
			DebugEx.LogError("null user card data");
			return;
		}
		
		PlayingCardInfozData cardInfoz = GameData.playingCards.GetPlayingCard(userCard.cardInfoIdx);
		if(cardInfoz == null) {
			DebugEx.LogError("null card infoz data");
			return;
		}
		
		cardItem.Init(cardIdx, cardInfoz, userCard.exp, false);

		string cardName = LanguageData.CardName(cardInfoz.nName_Idx);
		int level = GameData.levels.GetLevel(userCard.exp);
		CardNameLabel.text = string.Format(LanguageData.UIString(LanguageKey.ExploreTime_CardName_Format), cardName);
		CardLevelLabel.text = string.Format(LanguageData.UIString(LanguageKey.ExploreTime_CardLevel_Format), level);
		
		// Below max level the bar shows progress within the current level: level start 100, next
		// level 250 and card exp 160 give "60 / 150" and a bar of 0.4.
		if(level < cardInfoz.nMaxLevel) {
			int currentExp = userCard.exp - GameData.levels.GetExp(level);
			int limitExp = GameData.levels.GetExp(level+1) - GameData.levels.GetExp(level);
			float expNow = (float)currentExp/(float)limitExp;
			ExpBar.value = expNow;
			CardExpValueLabel.text = string.Format(ExpFormat, currentExp, limitExp);
		} else {
			CardExpValueLabel.text = ExpMax;
			ExpBar.value = 1.0f;
		}
		
		GainExpBar.value = 0.0f;
		
		exploreInfozData = GameData.explores.GetExplore(exploreIdx);
		if(exploreInfozData == null) {
			DebugEx.LogError("null infoz data");
			return;
		}
		
		StaminaLabel.text = exploreInfozData.nNeedSTP.ToString();
		Time0BtnLabel.text = timeString(exploreInfozData.nTime0);
		Time1BtnLabel.text = timeString(exploreInfozData.nTime1);
		Time2BtnLabel.text = timeString(exploreInfozData.nTime2);
		Time3BtnLabel.text = timeString(exploreInfozData.nTime3);
		
		// In KR every gem cost icon is hidden. Elsewhere indexes 0–3 are shown with the matching
		// nNeedGhem field, and any higher index is shown with its label left unchanged.
		if(GlobalVariables.areaCode == AreaCode.KR) {
			for(int i = 0; i < spriteGhem.Length; ++i) {
				if(spriteGhem[i] != null) {
					spriteGhem[i].gameObject.SetActive(false);
				}
			}
		} else {
			for(int i = 0; i < spriteGhem.Length; ++i) {
				if(spriteGhem[i] != null) {
					spriteGhem[i].gameObject.SetActive(true);
					if(labelGhem[i] != null) {
						switch(i) {
						case 0:
							labelGhem[i].text = exploreInfozData.nNeedGhem0.ToString();
							break;
						case 1:
							labelGhem[i].text = exploreInfozData.nNeedGhem1.ToString();
							break;
						case 2:
							labelGhem[i].text = exploreInfozData.nNeedGhem2.ToString();
							break;
						case 3:
							labelGhem[i].text = exploreInfozData.nNeedGhem3.ToString();
							break;
						default:
							// do nothing~
							break;
						}
					}	
				}
			}
		}
		
		// Reapplies the stored choice so the buttons, rewards and exp preview match the last
		// selection.
		SelectTime(selectedTime);
	}
	
	/// <summary>
	/// Input is milliseconds; hours are whole total hours, and any leftover seconds round the
	/// minutes up. 5,430,000 ms (1 h 30 m 30 s) gives hour 1 and minute 31, and 3,600,000 ms gives
	/// only the hour string. The hour part is printed even when it is 0.
	/// </summary>
	private string timeString(int millisecond) {
		TimeSpan ts = TimeSpan.FromMilliseconds(millisecond);
		int hour = (int)ts.TotalHours;
		int minute = ts.Minutes;
		int second = ts.Seconds;
		
		if(second > 0) {
			minute++;
		}
		
		if(minute == 0) {
			return string.Format(LanguageData.UIString(LanguageKey.Common_Time_Hour), hour);
		} else {
			return string.Format(LanguageData.UIString(LanguageKey.Common_Time_Hour), hour)
					+" "+string.Format(LanguageData.UIString(LanguageKey.Common_Time_Minute), minute);
		}
	}
	
	public override void HidePanel () {
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}

	public void SelectTime0() {
		SelectTime(0);
	}

	public void SelectTime1() {
		SelectTime(1);
	}

	public void SelectTime2() {
		SelectTime(2);
	}

	public void SelectTime3() {
		SelectTime(3);
	}

	/// <summary>
	/// SetBtn stores the selection first; the reward and exp previews are then rebuilt for the same
	/// index.
	/// </summary>
	private void SelectTime(int time) {
		SetBtn(time);
		SetReward(time);

		SetExp(time);
	}

	/// <summary>
	/// Projects the experience the card would gain; a value outside 0–3 leaves addExp at 0.
	/// </summary>
	private void SetExp(int time) {
		PlayingCardInfozData cardInfoz = cardItem.CardData;
		int exp = cardItem.Exp;
		int star = cardItem.CardData.nStar;
		
		int addExp = 0;
		if (time == 0)
		{
			addExp = exploreInfozData.nCardExp0 ;
		}
		else if(time == 1)
		{
			addExp = exploreInfozData.nCardExp1 ;
		}
		else if(time == 2)
		{
			addExp = exploreInfozData.nCardExp2 ;
		}
		else if(time == 3)
		{
			addExp = exploreInfozData.nCardExp3 ;
		}
		
		// Star bonus: 5 or more ×1.5, 4 ×1.3, 3 ×1.2, 2 ×1.1, lower stars unchanged. The result is
		// truncated, so 100 exp on a 4-star card gives 130.
		if(star >= 5) {
			addExp = (int)(addExp*1.5f);
		} else if(star == 4) {
			addExp = (int)(addExp*1.3f);
		} else if(star == 3) {
			addExp = (int)(addExp*1.2f);
		} else if(star == 2) {
			addExp = (int)(addExp*1.1f);
		}
		
		// The gain is appended in green using NGUI color markup, with [-] ending the color.
		CardExpLabel.text = LanguageData.UIString(LanguageKey.ExploreTime_CardExp_Label)+string.Format(" [00ff00]+ {0}[-]",addExp);

		int level = GameData.levels.GetLevel(exp);
		
		if(level < cardInfoz.nMaxLevel) {
			int currentExp = exp - GameData.levels.GetExp(level);
			int limitExp = GameData.levels.GetExp(level+1) - GameData.levels.GetExp(level);
			int nextExp = currentExp+addExp;
			// The gain bar shows where the card would end within its current level, clamped to
			// full: 60 of 150 plus 130 gives 190 / 150, clamped to 1.0.
			float expNow = Mathf.Clamp01((float)nextExp/(float)limitExp);
			GainExpBar.value = expNow;
		} else {
			GainExpBar.value = 0.0f;
		}
	}
	
	/// <summary>
	/// Sets selectedTime and highlights only the chosen button; any other value changes nothing.
	/// </summary>
	private void SetBtn(int time) {
		if(time == 0) {
			selectedTime = 0;
			Time0BtnSprite.color = GlobalVariables.SelectColor;
			Time0BtnLabel.color = GlobalVariables.SelectColor;
				
			Time1BtnSprite.color = GlobalVariables.DefaultColor;
			Time1BtnLabel.color = GlobalVariables.DefaultColor;
				
			Time2BtnSprite.color = GlobalVariables.DefaultColor;
			Time2BtnLabel.color = GlobalVariables.DefaultColor;
				
			Time3BtnSprite.color = GlobalVariables.DefaultColor;
			Time3BtnLabel.color = GlobalVariables.DefaultColor;
		} else if(time == 1) {
			selectedTime = 1;
			Time0BtnSprite.color = GlobalVariables.DefaultColor;
			Time0BtnLabel.color = GlobalVariables.DefaultColor;
				
			Time1BtnSprite.color = GlobalVariables.SelectColor;
			Time1BtnLabel.color = GlobalVariables.SelectColor;
				
			Time2BtnSprite.color = GlobalVariables.DefaultColor;
			Time2BtnLabel.color = GlobalVariables.DefaultColor;
				
			Time3BtnSprite.color = GlobalVariables.DefaultColor;
			Time3BtnLabel.color = GlobalVariables.DefaultColor;
		} else if(time == 2) {
			selectedTime = 2;
			Time0BtnSprite.color = GlobalVariables.DefaultColor;
			Time0BtnLabel.color = GlobalVariables.DefaultColor;
				
			Time1BtnSprite.color = GlobalVariables.DefaultColor;
			Time1BtnLabel.color = GlobalVariables.DefaultColor;
				
			Time2BtnSprite.color = GlobalVariables.SelectColor;
			Time2BtnLabel.color = GlobalVariables.SelectColor;
				
			Time3BtnSprite.color = GlobalVariables.DefaultColor;
			Time3BtnLabel.color = GlobalVariables.DefaultColor;
		} else if(time == 3) {
			selectedTime = 3;
			Time0BtnSprite.color = GlobalVariables.DefaultColor;
			Time0BtnLabel.color = GlobalVariables.DefaultColor;
				
			Time1BtnSprite.color = GlobalVariables.DefaultColor;
			Time1BtnLabel.color = GlobalVariables.DefaultColor;
				
			Time2BtnSprite.color = GlobalVariables.DefaultColor;
			Time2BtnLabel.color = GlobalVariables.DefaultColor;
				
			Time3BtnSprite.color = GlobalVariables.SelectColor;
			Time3BtnLabel.color = GlobalVariables.SelectColor;
		}
	}
	
	/// <summary>
	/// Previews up to RewardCards.Length distinct cards that the chosen duration can give.
	/// </summary>
	private void SetReward(int time) {
		if(exploreInfozData == null) {
			DebugEx.LogError("null infoz data");
			
			for(int i = 0; i < RewardCards.Length; ++i) {
				RewardCards[i].gameObject.SetActive(false);
			}		
			
			return;
		}
		
		// Each duration uses only its first reward entry, the _0 field, for the preview.
		RewardInfozData reward = null;
		
		if(time == 0) {
			reward = GameData.rewards.GetReward(exploreInfozData.nRewardInfoIdx0_0);
		} else if(time == 1) {
			reward = GameData.rewards.GetReward(exploreInfozData.nRewardInfoIdx1_0);
		} else if(time == 2) {
			reward = GameData.rewards.GetReward(exploreInfozData.nRewardInfoIdx2_0);
		} else if(time == 3) {
			reward = GameData.rewards.GetReward(exploreInfozData.nRewardInfoIdx3_0);
		}
		
		if(reward == null) {
			DebugEx.LogError("null reward data");
			
			for(int i = 0; i < RewardCards.Length; ++i) {
				RewardCards[i].gameObject.SetActive(false);
			}		
			
			return;
		}
		
		List<RewardData> rewardList = new List<RewardData>();
		
		// Only slots with a probability above zero are listed; the probability value itself is not
		// used.
		if(reward.nProbability0 > 0) {
			rewardList.Add(new RewardData(reward.nIdxType0, reward.nIdx0, reward.nAmount0, -1));
		}
		
		if(reward.nProbability1 > 0) {
			rewardList.Add(new RewardData(reward.nIdxType1, reward.nIdx1, reward.nAmount1, -1));
		}
		
		if(reward.nProbability2 > 0) {
			rewardList.Add(new RewardData(reward.nIdxType2, reward.nIdx2, reward.nAmount2, -1));
		}
		
		if(reward.nProbability3 > 0) {
			rewardList.Add(new RewardData(reward.nIdxType3, reward.nIdx3, reward.nAmount3, -1));
		}
		
		if(reward.nProbability4 > 0) {
			rewardList.Add(new RewardData(reward.nIdxType4, reward.nIdx4, reward.nAmount4, -1));
		}
		
		if(reward.nProbability5 > 0) {
			rewardList.Add(new RewardData(reward.nIdxType5, reward.nIdx5, reward.nAmount5, -1));
		}
		
		List<int> cardList = new List<int>();
		
		for(int i = 0; i < rewardList.Count; ++i) {
			// Direct card rewards add their card index, card boxes add the card of their first box
			// entry, and other reward types are skipped. A card index is listed only once.
			if(rewardList[i].type == (int)RewardType.PLAYING_CARD) {
				int idx = rewardList[i].idx;
				if(cardList.Contains(idx) == false) {
					cardList.Add(idx);
				}
			} else if(rewardList[i].type == (int)RewardType.PLAYING_CARD_BOX) {
				List<RewardBoxInfozData> box = GameData.rewardBoxes.Box(rewardList[i].idx);
				if(box != null && box.Count > 0) {
					int idx = box[0].nPlayingCardIdx;
					if(cardList.Contains(idx) == false) {
						cardList.Add(idx);
					}
				}
			} else {
				
			}
		}
		
		int cardAmount = Mathf.Min(cardList.Count, RewardCards.Length);
		float cardInterval = 80.0f;
		for(int i = 0; i < cardAmount; ++i) {
			PlayingCardInfozData cardInfoz = GameData.playingCards.GetPlayingCard(cardList[i]);
			RewardCards[i].Init(-1, cardInfoz, 0, false);
			RewardCards[i].gameObject.SetActive(true);
			// Cards are centered on x = 0 with 80 units between them, so three cards sit at -80, 0
			// and 80.
			RewardCards[i].transform.localPosition = new Vector3((cardAmount-1)*-cardInterval/2.0f+i*cardInterval,0.0f,0.0f);
		}
		
		// Unused card slots are hidden so entries from a previously selected duration do not
		// remain.
		for(int i = cardAmount; i < RewardCards.Length; ++i) {
			RewardCards[i].gameObject.SetActive(false);
		}
	}

	public void OnClickedStartExploreBtn() {
		// Explore data is looked up again from exploreIdx rather than taken from exploreInfozData.
		ExploreInfozData exploreInfoz = GameData.explores.GetExplore(exploreIdx);
		if(exploreInfoz == null) {
			DebugEx.LogError("null infoz data");
			return;
		}
		
		// Stamina is checked before gems; each failure shows its own popup and sends nothing.
		if(exploreInfoz.nNeedSTP > UserData.Instance.StaminaNow) {
			CommonPopup.Instance.ShowInsufficientStaminaPopup();
			return;
		}
		
		int time = 0;
		int needMoney = 0;
		if(selectedTime == 0) {
			time = exploreInfoz.nTime0;
			needMoney = exploreInfoz.nNeedGhem0;
		} else if(selectedTime == 1) {
			time = exploreInfoz.nTime1;
			needMoney = exploreInfoz.nNeedGhem1;
		} else if(selectedTime == 2) {
			time = exploreInfoz.nTime2;
			needMoney = exploreInfoz.nNeedGhem2;
		} else if(selectedTime == 3) {
			time = exploreInfoz.nTime3;
			needMoney = exploreInfoz.nNeedGhem3;
		} else {
			DebugEx.LogError("unknown time");
			return;
		}
		
		// The gem cost is checked in every area, including KR where the cost labels are hidden.
		if(UserData.Instance.Money < needMoney) {
			CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Common_InsufficientGhem_PopupTitle),
											LanguageData.UIString(LanguageKey.Common_InsufficientGhem_PopupDesc),
										null,
										null,
										false);
			return;
		}
		
		// The spinner stays up until the callback runs, and the callback hides it whether or not
		// the request succeeded.
		LoadingSpinner.Instance.Show();
		NetworkManager.ExploreStart(exploreInfoz.nIdx, cardIdx, time, (Protocol p)=>{
			LoadingSpinner.Instance.Hide();
			MSGSM_Explore_Start resultProtocol = p as MSGSM_Explore_Start;
			
			if(resultProtocol != null && resultProtocol.MSGHeader.bResult) {
				// On success the panel stack is reset to just the main panel, so going back from
				// the explore panel returns to main. sendCard makes that panel show this card's
				// plane model once.
				MainMenuPanelManager.Instance.StackClear();
				MainMenuPanelManager.Instance.AddToStack(PanelNames.PANEL_MAIN);
				ExplorePanel.sendCard = cardIdx;
				MainMenuPanelManager.Instance.ChangePanelWithoutStack(PanelNames.PANEL_EXPLORE);
			}
		});
	}
}
