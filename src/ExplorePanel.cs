/*
 * Shows the exploration screen. On open it fills each explore slot from the explore table by
 * index, picks a day or night look from the clock, spawns a fresh 3D plane view and shows the
 * active experience-card buff. If the exploration-start flow left a card index in sendCard, the
 * plane view loads that card's model once and the field is reset. Closing the panel destroys the
 * spawned plane view, so each open starts from a new instance.
 */
using UnityEngine;
using System;

public class ExplorePanel : BasePanel {
	public ExploreItem[] ExploreItems;
	public GameObject PlaneViewPrefab;
	private GameObject PlaneViewObj;
	public GameObject NightObj;
	public GameObject DayObj;
	
	public ExploreResultPopup resultPopup;
	
	public UISprite BuffIcon;
	public UILabel BuffLabel;
	
	/// <summary>
	/// Card index of the plane to show on the next Init; -1 means none. It is set from outside
	/// before switching to this panel.
	/// </summary>
	public static int sendCard = -1;
	
	// 우편/선물 기능 보류
	public GameObject btnConfirm;
	public GameObject btnCancel;
	public UILabel labelDesc;
	
	private bool isNight;
	
	public override void ShowPanel () {
		base.ShowPanel ();
		MainMenuPanelManager.Instance.CommonTitle.SetTitle (LanguageData.UIString(LanguageKey.Explore_Title_Label),
		                                                    string.Empty,
		                                                    true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		
		MainMenuPanelManager.Instance.BG.SetActive(false);

		// 우편/선물 기능 보류
		if(GlobalVariables.areaCode != AreaCode.KR) {
			if(btnConfirm != null) {
				btnConfirm.SetActive(false);
			}
			
			if(btnCancel != null) {
				Vector3 temp = btnCancel.transform.localPosition;
				temp.x = 0.0f;
				btnCancel.transform.localPosition = temp;
			}
			
			if(labelDesc != null) {
				labelDesc.gameObject.SetActive(false);
			}
		}
		
		Init();
	}
	
	public override void HidePanel() {
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
		MainMenuPanelManager.Instance.BG.SetActive(true);
		if(PlaneViewObj != null) {
			Destroy(PlaneViewObj);
		}
	}
	
	private void Init () {
		for (int i = 0; i < ExploreItems.Length; i++) {
			ExploreInfozData explore = GameData.explores.GetExplore(i);			
			ExploreItems[i].Init(explore);
		}
		
		// Even hours count as night, so 14:xx is night and 15:xx is day.
		isNight = System.DateTime.Now.Hour % 2 == 0;
		if(isNight == true) {
			DayObj.SetActive(false);
			NightObj.SetActive(true);
		} else {
			DayObj.SetActive(true);
			NightObj.SetActive(false);
		}
		
		PlaneViewObj = Instantiate(PlaneViewPrefab) as GameObject;
		ExplorePlaneView view = PlaneViewObj.GetComponent<ExplorePlaneView>();
		view.SetNight(isNight);
		if(sendCard >= 0) {
			UserCardData card = UserData.Instance.GetCard(sendCard);
			if(card != null) {
				view.Show(card.cardInfoIdx);
			}
			// Cleared even when the card lookup fails, so an old index is never replayed on a
			// later open.
			sendCard = -1;
		}
		
		BuffIcon.gameObject.SetActive(false);
		BuffLabel.gameObject.SetActive(false);
		int buffType;
		// Every used EXP_CARD item overwrites the same icon and label, so with several the last
		// one in the list is shown.
		for(int i = 0; i < UserData.Instance.UseItemList.Count; ++i) {
			if(UserData.Instance.UseItemList[i] == null) {
				continue;
			}
			buffType = GameData.items.GetType(UserData.Instance.UseItemList[i].Idx);
			if(buffType == (int)ItemType.EXP_CARD) {
				ItemInfozData item = GameData.items.GetItem(UserData.Instance.UseItemList[i].Idx);
				BuffIcon.spriteName = GlobalVariables.GetItemIconSpriteName(item.nIdx);
				// fValue is a multiplier: 1.5 gives (int)(100 × 0.5) = "+50%".
				BuffLabel.text = "+" + ((int)(100f*(item.fValue-1f))).ToString() + "%";
				BuffIcon.gameObject.SetActive(true);
				BuffLabel.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Re-fills only the explore slots; the plane view, night state and buff display stay as they
	/// are.
	/// </summary>
	public void Reset () {
		for (int i = 0; i < ExploreItems.Length; i++) {
			ExploreInfozData explore = GameData.explores.GetExplore(i);			
			ExploreItems[i].Init(explore);
		}
	}
	
	public void ShowResult(PlayingCardItem item, int startExp, int endExp) {
		resultPopup.ShowPopUp(item, startExp, endExp);
	}
}
