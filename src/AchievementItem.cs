/*
 * Fills one scroll-list row for a basic, daily or weekly achievement and handles claiming its
 * reward. Each Init method stores the row's data record, category and reset callback, reads the
 * claimed state and the current and target progress, then passes them to SetClear for the button,
 * medal and slider and to SetReward for the reward icons. InitNull blanks the row.
 * OnClickTakeRewardBtn sends a claim for the stored category and index. On success it may use the
 * granted item through UseItem and then calls the reset callback, so an Init method must run
 * before the button is clicked.
 */
using UnityEngine;

public class AchievementItem : cUIScrollListBase
{
	public UITexture GirlTexture = null;
	public UISprite MedalSprite = null;
	public UILabel TitleLabel = null;
	public UILabel DescLabel = null;
	public UISlider ProgressSlider = null;
	public UILabel ProgressLabel = null;

	public UILabel RewardLabel = null;
	public UILabel TakeRewardBtnLabel = null;

	public GameObject RewardExpObj = null;
	public GameObject RewardCashObj = null;
	public GameObject RewardGhemObj = null;
	public GameObject RewardFPObj = null;
	public GameObject RewardTitleObj = null;
	public GameObject RewardItemObj = null;

	public UILabel RewardExpLabel = null;
	public UILabel RewardCashLabel = null;
	public UILabel RewardGhemLabel = null;
	public UILabel RewardFPLabel = null;
	public UILabel RewardTitleLabel = null;
	public UILabel RewardItemLabel = null;

	public GameObject TakeRewardBtnObj = null;
	public GameObject TakeRewardBtnDisableObj = null;
	public BoxCollider TakeRewardBtnCollider = null;

	/// <summary>
	/// Chooses which of the three record fields below is read; each Init method sets it and leaves
	/// only its matching record non-null.
	/// </summary>
	AchievementCategory category;
	AchievementInfozData infozData = null;
	DailyAchievementInfozData dailyInfozData = null;
	WeeklyAchievementInfozData weeklyInfozData = null;

	/// <summary>
	/// Callback supplied by the owner through an Init method and invoked at the end of a successful
	/// claim response.
	/// </summary>
	voidDelNoArg resetDel;

	public delegate void voidDelNoArg();

	delegate void UseItemDel();

	/// <summary>
	/// Sent as the mission index for daily and weekly claims and used as the key into the user's
	/// daily and weekly claimed maps; basic rows use infozData.nIdx instead. It stays -1 until
	/// InitDaily or InitWeekly runs.
	/// </summary>
	int gInfoIdx = -1;

	//여기부터 미리 없는 프로퍼티 생성 (뒤늦은 기획수정에 대한 스피드 대처)
	static readonly Vector3 rewardObjStartPos = new Vector3(80.0f, 0.0f, 0.0f);

	/// <summary>
	/// Horizontal step added after each shown exp, cash, Ghem or FP reward, so the next icon sits
	/// to its right; placement starts at rewardObjStartPos.
	/// </summary>
	static readonly float rewardObjEXPWidth = 97.0f;
	static readonly float rewardObjCashWidth = 90.0f;
	static readonly float rewardObjGhemWidth = 90.0f;
	static readonly float rewardObjFPWidth = 95.0f;

	/// <summary>
	/// Localization key templates filled with the DailyWeeklyAchievementType name of a periodic
	/// record, e.g. a type named X gives the title key PeriodicAchievement_X_Title.
	/// </summary>
	static readonly string PeriodicAchievementTitleFormat = "PeriodicAchievement_{0}_Title";
	static readonly string PeriodicAchievementDescFormat = "PeriodicAchievement_{0}_Desc";

	/// <summary>
	/// Lowest slider value used once progress is above zero, so a small ratio still draws a visible
	/// bar.
	/// </summary>
	static readonly float sliderMin = 0.05f;
	//여기까지 미리 없는 프로퍼티 생성 (뒤늦은 기획수정에 대한 스피드 대처)

	void Start()
	{
		// Fixed captions are set once at start; the Init methods only change per-achievement text.
		RewardLabel.text = LanguageData.UIString(LanguageKey.AchievementItem_Reward_Label);
		TakeRewardBtnLabel.text = LanguageData.UIString(LanguageKey.AchievementItem_TakeReward_Btn);
	}

	/// <summary>
	/// Puts the row in an empty, unclaimable state: no record, texture or text, the claim button
	/// shown greyed with its collider off, and all reward icons hidden. category, gInfoIdx and
	/// resetDel keep their previous values.
	/// </summary>
	public void InitNull()
	{
		infozData = null;
		dailyInfozData = null;
		weeklyInfozData = null;

		GirlTexture.mainTexture = null;

		TitleLabel.text = string.Empty;
		DescLabel.text = string.Empty;

		TakeRewardBtnObj.SetActive(true);
		TakeRewardBtnCollider.enabled = false;
		TakeRewardBtnDisableObj.SetActive(true);

		MedalSprite.gameObject.SetActive(false);

		RewardExpObj.SetActive(false);
		RewardCashObj.SetActive(false);
		RewardGhemObj.SetActive(false);
		RewardFPObj.SetActive(false);
		RewardTitleObj.SetActive(false);
		RewardItemObj.SetActive(false);
	}

	public void InitBasic(AchievementInfozData infozData, voidDelNoArg resetDel)
	{
		this.infozData = infozData;
		dailyInfozData = null;
		weeklyInfozData = null;

		category = AchievementCategory.Basic;

		this.resetDel = resetDel;

		// A basic achievement counts as claimed when its index is in the user's Achievements
		// collection.
		bool isTakeReward = UserData.Instance.Achievements.Contains(infozData.nIdx);
		int valueNow = AchievementHelper.GetAchievementValueNow(this.infozData);
		int valueMax = AchievementHelper.GetAchievementValueMax(this.infozData);

		// The avatar is the record index modulo 28, with 18 remapped to 17; e.g. nIdx 46 gives 46
		// % 28 = 18, which becomes 17. Daily and weekly rows use the same rule.
		int nAvatarIdx = infozData.nIdx % 28;
		if (nAvatarIdx == 18)
			nAvatarIdx = 17;

		GirlTexture.mainTexture = ResourceManager.Instance.BossGirlTexture(nAvatarIdx);
		
		TitleLabel.text = LanguageData.AchievementTitle(infozData.nIdx);
		DescLabel.text = LanguageData.AchievementDesc(infozData.nIdx);

		SetClear(isTakeReward, valueNow, valueMax);
		
		SetReward(	infozData.nExp, infozData.nCash, infozData.nGhem, infozData.nFP,
		          	infozData.nPlayerTitleIdx, infozData.nItemIdx);
	}

	public void InitDaily(int gInfoIdx, DailyAchievementInfozData dailyInfozData, voidDelNoArg resetDel)
	{
		this.gInfoIdx = gInfoIdx;

		infozData = null;
		this.dailyInfozData = dailyInfozData;
		weeklyInfozData = null;

		category = AchievementCategory.Daily;

		this.resetDel = resetDel;

		// Claimed only if the user's daily map has this gInfoIdx and its value is true; a missing
		// key counts as unclaimed.
		bool isTakeReward = UserData.Instance.DailyAchievements.ContainsKey(gInfoIdx) && UserData.Instance.DailyAchievements[gInfoIdx];
		int valueNow = AchievementHelper.GetDailyAchievementValueNow(this.dailyInfozData);
		int valueMax = AchievementHelper.GetDailyAchievementValueMax(this.dailyInfozData);

		int nAvatarIdx = dailyInfozData.nIdx % 28;
		if (nAvatarIdx == 18)
			nAvatarIdx = 17;

		GirlTexture.mainTexture = ResourceManager.Instance.BossGirlTexture(nAvatarIdx);
		
		// Text comes from the type-based key templates, so periodic records of the same type share
		// a title; the description string gets nValue0 as its {0} argument.
		TitleLabel.text = LanguageData.UIString(string.Format(PeriodicAchievementTitleFormat, ((DailyWeeklyAchievementType)dailyInfozData.nType).ToString()));
		DescLabel.text = string.Format(LanguageData.UIString(string.Format(PeriodicAchievementDescFormat, ((DailyWeeklyAchievementType)dailyInfozData.nType).ToString())) ,dailyInfozData.nValue0);
		
		SetClear(isTakeReward, valueNow, valueMax);
		
		SetReward(	dailyInfozData.nExp, dailyInfozData.nCash, dailyInfozData.nGhem, dailyInfozData.nFP,
		          	dailyInfozData.nPlayerTitleIdx, dailyInfozData.nItemIdx);
	}

	public void InitWeekly(int gInfoIdx, WeeklyAchievementInfozData weeklyInfozData, voidDelNoArg resetDel)
	{
		this.gInfoIdx = gInfoIdx;

		infozData = null;
		dailyInfozData = null;
		this.weeklyInfozData = weeklyInfozData;

		category = AchievementCategory.Weekly;

		this.resetDel = resetDel;

		// Same claimed test as in InitDaily, against the weekly map.
		bool isTakeReward = UserData.Instance.WeeklyAchievements.ContainsKey(gInfoIdx) && UserData.Instance.WeeklyAchievements[gInfoIdx];
		int valueNow = AchievementHelper.GetWeeklyAchievementValueNow(this.weeklyInfozData);
		int valueMax = AchievementHelper.GetWeeklyAchievementValueMax(this.weeklyInfozData);

		int nAvatarIdx = weeklyInfozData.nIdx % 28;
		if (nAvatarIdx == 18)
			nAvatarIdx = 17;

		GirlTexture.mainTexture = ResourceManager.Instance.BossGirlTexture(nAvatarIdx);
		
		TitleLabel.text = LanguageData.UIString(string.Format(PeriodicAchievementTitleFormat, ((DailyWeeklyAchievementType)weeklyInfozData.nType).ToString()));
		DescLabel.text = string.Format(LanguageData.UIString(string.Format(PeriodicAchievementDescFormat, ((DailyWeeklyAchievementType)weeklyInfozData.nType).ToString())) ,weeklyInfozData.nValue0);
		
		SetClear(isTakeReward, valueNow, valueMax);
		
		SetReward(	weeklyInfozData.nExp, weeklyInfozData.nCash, weeklyInfozData.nGhem, weeklyInfozData.nFP,
		          	weeklyInfozData.nPlayerTitleIdx, weeklyInfozData.nItemIdx);
	}

	/// <summary>
	/// Picks one of three states: claimed (button hidden, medal shown), cleared but unclaimed
	/// (button active and clickable) or in progress (button shown greyed, collider off). Cleared
	/// means valueNow &gt;= valueMax, so a target of 0 counts as cleared at once.
	/// </summary>
	void SetClear(bool isTakeReward, float valueNow, float valueMax)
	{
		bool isClear = (valueNow >= valueMax);
		
		if (isTakeReward)
		{
			TakeRewardBtnObj.SetActive(false);
			MedalSprite.gameObject.SetActive(true);
		}
		else if (isClear)
		{
			TakeRewardBtnObj.SetActive(true);
			TakeRewardBtnCollider.enabled = true;
			TakeRewardBtnDisableObj.SetActive(false);
			MedalSprite.gameObject.SetActive(false);
		}
		else
		{
			TakeRewardBtnObj.SetActive(true);
			TakeRewardBtnCollider.enabled = false;
			TakeRewardBtnDisableObj.SetActive(true);
			MedalSprite.gameObject.SetActive(false);
		}

		// Progress display: 3 of 10 gives slider 0.3 and label 3/10, and 1 of 50 gives 0.02,
		// raised to sliderMin 0.05. A value of 0 hides the foreground bar instead of clamping it
		// up.
		if (!isClear)
		{
			if (valueNow == 0)
			{
				ProgressSlider.foregroundWidget.gameObject.SetActive(false);
			}
			else
			{
				ProgressSlider.foregroundWidget.gameObject.SetActive(true);
				ProgressSlider.value = Mathf.Clamp(valueNow / valueMax, sliderMin, 1.0f);
			}
			
			ProgressLabel.text = string.Format("{0}/{1}", valueNow, valueMax);
		}
		else
		{
			ProgressSlider.foregroundWidget.gameObject.SetActive(true);
			ProgressSlider.value = 1.0f;
			ProgressLabel.text = LanguageData.UIString(LanguageKey.AchievementItem_Clear_Label);
		}
	}

	/// <summary>
	/// Hides every reward object, then shows and positions only those present. Exp, cash, Ghem and
	/// FP are shown when above 0, title and item when the index is 0 or more. Each of the first
	/// four advances the x position by its width; e.g. with only exp and FP, exp sits at x 80 and
	/// FP at 80 + 97 = 177.
	/// </summary>
	void SetReward(int nExp, int nCash, int nGhem, int nFP,
	               int nPlayerTitleIdx, int nItemIdx)
	{
		Vector3 nextPos = rewardObjStartPos;//80(시작점)

		RewardExpObj.SetActive(false);
		RewardCashObj.SetActive(false);
		RewardGhemObj.SetActive(false);
		RewardFPObj.SetActive(false);
		RewardTitleObj.SetActive(false);
		RewardItemObj.SetActive(false);

		if (nExp > 0)
		{
			RewardExpLabel.text = nExp.ToString();

			RewardExpObj.transform.localPosition = nextPos;
			RewardExpObj.SetActive(true);

			nextPos += new Vector3(rewardObjEXPWidth, 0.0f, 0.0f);
		}

		if (nCash > 0)
		{
			RewardCashLabel.text = nCash.ToString();

			RewardCashObj.transform.localPosition = nextPos;
			RewardCashObj.SetActive(true);

			nextPos += new Vector3(rewardObjCashWidth, 0.0f, 0.0f);
		}

		if (nGhem > 0)
		{
			RewardGhemLabel.text = nGhem.ToString();

			RewardGhemObj.transform.localPosition = nextPos;
			RewardGhemObj.SetActive(true);

			nextPos += new Vector3(rewardObjGhemWidth, 0.0f, 0.0f);
		}

		if (nFP > 0)
		{
			RewardFPLabel.text = nFP.ToString();

			RewardFPObj.transform.localPosition = nextPos;
			RewardFPObj.SetActive(true);

			nextPos += new Vector3(rewardObjFPWidth, 0.0f, 0.0f);
		}

		if (nPlayerTitleIdx >= 0)
		{
			string titleName = LanguageData.PlayerTitle(nPlayerTitleIdx);
			RewardTitleLabel.text = string.Format(LanguageData.UIString(LanguageKey.AchievementItem_RewardTitle_Format), titleName);

			RewardTitleObj.transform.localPosition = nextPos;
			RewardTitleObj.SetActive(true);
		}

		if (nItemIdx >= 0)
		{
			// The displayed name is the localized string for the item table entry's name key.
			ItemInfozData itemInfoz = GameData.items.GetItem(nItemIdx);

			string itemName = LanguageData.UIString(itemInfoz.szItemName_Key);

			RewardItemLabel.text = itemName;

			RewardItemObj.transform.localPosition = nextPos;
			RewardItemObj.SetActive(true);
		}
	}


	/// <summary>
	/// Sends the category as its int value, with the mission index taken from the basic record's
	/// nIdx or from gInfoIdx for daily and weekly rows. The spinner is hidden as soon as any reply
	/// arrives. A non-matching or failed reply returns without calling resetDel.
	/// </summary>
	public void OnClickTakeRewardBtn()
	{
		int nCateGory = (int)category;
		int nMissionIdx = (int)category == (int)AchievementCategory.Basic ? infozData.nIdx : gInfoIdx;

		LoadingSpinner.Instance.Show();
		NetworkManager.ReqAchievement(nCateGory, nMissionIdx, (Protocol p) =>
		{
			LoadingSpinner.Instance.Hide();

			MSGSM_Req_Achievement msg = p as MSGSM_Req_Achievement;

			if (msg == null)
				return;

			if (!msg.MSGHeader.bResult)
				return;

			// If the reward includes an item, the first owned item with that ItemInfoIdx is used
			// once through UseItem; the popup callback runs only when that use succeeds.
			int itemIdx = -1;
			if ((int)category == (int)AchievementCategory.Basic)
				itemIdx = infozData.nItemIdx;
			else if (category == AchievementCategory.Daily)
				itemIdx = dailyInfozData.nItemIdx;
			else if (category == AchievementCategory.Weekly)
				itemIdx = weeklyInfozData.nItemIdx;

			if (itemIdx >= 0)
			{
				UserItemData useItem = null;
				for (int i = 0; i < UserData.Instance.Items.Count; i++)
				{
					if (UserData.Instance.Items[i].ItemInfoIdx == itemIdx)
					{
						useItem = UserData.Instance.Items[i];
						break;
					}
				}

				ItemInfozData itemInfoz = GameData.items.GetItem(itemIdx);
				
				if (useItem != null && itemInfoz != null)
				{
					UseItem(useItem.Idx, () => {
						if (itemIdx == 21) //덱슬롯 박스
						{
							CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Shop_DeckSlot_PopupTitle),
							                              LanguageData.UIString(LanguageKey.Achievement_DeckSlot_UseDesc), null, null, false);
						}
					});
				}
			}

			// Runs after every successful claim, whether or not an item was found or used.
			resetDel();
		});
	}
	
	/// <summary>
	/// Requests use of one unit of the owned item itemKey and runs del only on a non-null,
	/// successful reply. The request is wrapped in PushSendState(true) and PopSendState, and a
	/// spinner shows until the reply arrives.
	/// </summary>
	void UseItem(int itemKey, UseItemDel del = null)
	{
		NetworkManager.PushSendState(true);
		LoadingSpinner.Instance.Show();
		NetworkManager.UseItem(itemKey, 1, (Protocol p) => {
			LoadingSpinner.Instance.Hide();
			
			MSGSM_Use_Item msg = p as MSGSM_Use_Item;
			
			if (msg != null)
			{
				if (!msg.MSGHeader.bResult)
				{
					return;
				}
				
				if (del != null)
					del();
			}
		});
		NetworkManager.PopSendState();
	}


	
	/// <summary>
	/// These int values are what OnClickTakeRewardBtn sends as the claim category.
	/// </summary>
	enum AchievementCategory
	{
		Basic = 0,
		Daily = 1,
		Weekly = 2,
	}
}
