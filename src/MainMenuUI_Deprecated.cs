/*
 * Drives a main menu built from child panels found by name under a fixed anchor path, keeping one
 * current panel visible together with a shared Common panel that is hidden only while Shop is
 * shown. Button handlers route through ChangePanel, which either swaps instantly or starts a
 * sliding coroutine, and isChanging blocks new changes until the slide ends. Collection and shop
 * items report a selection back here, so a highlight sprite is reparented onto them and their text
 * is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuUI_Deprecated : MonoBehaviour {
	/// <summary>
	/// Panel indices double as positions in Names and panels, so Names must stay in the same order
	/// with Count entries; the slide direction also comes from comparing these numbers.
	/// </summary>
	public class ePanel {
		public const int Common = 0;
		public const int Shop = 1;
		public const int Rank = 2;
		public const int Hanger = 3;
		public const int Invite = 4;
		public const int Mail = 5;
		public const int Collection = 6;
		public const int Setting = 7;
		public const int Result = 8;
		public const int Count = 9;

		public static string[] Names = new string[] { "Common", "Shop", "Rank", "Hanger", "Invite", "Mail", "Collection", "Setting", "Result" };
	};
	/// <summary>
	/// Filled with a panel name, so Shop gives Camera/Anchor/ShopPanel, which is looked up relative
	/// to this object's transform.
	/// </summary>
	private const string PanelPathFormat = "Camera/Anchor/{0}Panel";

	public UILabel collectionDesc;
	public UISprite collectionSelected;
	public UILabel shopDesc;
	public UILabel shopCost;
	public UISprite shopSelected;

	GameObject[] panels;
	int currentPanel;
	bool isChanging;
	Transform tm;

	void Awake() {
		GlobalVariables.CheckExist();

		tm = transform;
		panels = new GameObject[ePanel.Count];
		for (int i=0;i<ePanel.Count;++i) {
			panels[i] = FindPanel(ePanel.Names[i]);
			// Rank is the starting panel and Common sits beside it, so both start active and every
			// other panel starts hidden.
			if (i==ePanel.Rank || i==ePanel.Common) {
				panels[i].SetActive(true);
			}
			else {
				panels[i].SetActive(false);
			}
		}
		currentPanel = ePanel.Rank;
	}

	GameObject FindPanel(string name) {
		return tm.Find(string.Format(PanelPathFormat, name)).gameObject;
	}

	// Use this for initialization
	void Start () {
		// Returning from a game with a result jumps straight to the Result panel without
		// animating.
		if (GlobalVariables.Instance.IsResult) {
			ChangePanel(ePanel.Result, false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnBtnStart() {
		Application.LoadLevel("Game");
	}

	void OnBtnRank() {
		ChangePanel(ePanel.Rank, true);
	}

	void OnBtnShop() {
		ChangePanel(ePanel.Shop, true);
	}

	void OnBtnHanger() {
		ChangePanel(ePanel.Hanger, true);
	}

	void OnBtnInvite() {
		ChangePanel(ePanel.Invite, true);
	}

	void OnBtnMail() {
		ChangePanel(ePanel.Mail, true);
	}

	void OnBtnCollection() {
		ChangePanel(ePanel.Collection, true);
	}

	void OnBtnSetting() {
		ChangePanel(ePanel.Setting, true);
	}

	void ChangePanel(int panel, bool animate) {
		// A request for the current panel, or any request made during a slide, is dropped rather
		// than queued.
		if (currentPanel==panel || isChanging) {
			return;
		}
		if (!animate) {
			panels[currentPanel].SetActive(false);
			// Common is hidden on entering Shop and restored on leaving it; moves between other
			// panels leave it as it is.
			if (currentPanel!=ePanel.Shop && panel==ePanel.Shop) {
				panels[ePanel.Common].SetActive(false);
			}
			else if (currentPanel==ePanel.Shop && panel!=ePanel.Shop) {
				panels[ePanel.Common].SetActive(true);
			}
			currentPanel = panel;
			panels[currentPanel].SetActive(true);
		}
		else {
			StartCoroutine(AnimateChangePanel(panel));
		}
	}

	IEnumerator AnimateChangePanel(int panel) {
		isChanging = true;
		// A lower target index slides in from the left: the new panel starts at -640 and both
		// panels move right. Otherwise the new panel starts at +640 and both move left.
		bool isLeft = currentPanel>panel;

		Transform tmOld = panels[currentPanel].transform;
		Transform tmNew = panels[panel].transform;

		float xNew = isLeft?-640f:640f;
		tmNew.localPosition = new Vector3(xNew,0f,0f);
		panels[panel].SetActive(true);

		Transform tmCommon = panels[ePanel.Common].transform;
		int flagCommon = 0;
		// -1 : Current Common In, New Common Out
		// 0 : Both no change
		// 1 : Current Common Out, New Common In
		if (currentPanel!=ePanel.Shop && panel==ePanel.Shop) {
			flagCommon = -1;
		}
		if (currentPanel==ePanel.Shop && panel!=ePanel.Shop) {
			flagCommon = 1;
			tmCommon.localPosition = new Vector3(xNew,0f,0f);
		}

		float xOld = 0f;
		// Ten steps of 64 cover the 640-unit offset. Moving right, the new panel goes -640, -576 …
		// -64 and the old panel goes 0, 64 … 576, and the final positions are then snapped
		// exactly.
		for (int i=0;i<10;++i) {
			tmNew.localPosition = new Vector3(xNew,0f,0f);
			tmOld.localPosition = new Vector3(xOld,0f,0f);
			if (isLeft) {
				xNew += 64f;
				xOld += 64f;
			}
			else {
				xNew -= 64f;
				xOld -= 64f;
			}
			if (flagCommon!=0) {
				// Common follows the new panel when coming back from Shop, and follows the old
				// panel off screen when leaving for Shop.
				tmCommon.localPosition = new Vector3(flagCommon==1?xNew:xOld ,0f,0f);
			}
			yield return new WaitForSeconds(0.01f);
		}

		tmNew.localPosition = new Vector3(0f,0f,0f);
		tmOld.localPosition = new Vector3(isLeft?640f:-640f,0f,0f);
		if (flagCommon!=0) {
			tmCommon.localPosition = new Vector3(flagCommon==1?0f:(isLeft?640f:-640f),0f,0f);
		}
		// The old panel is deactivated only after it has slid off, and the flag is cleared last.
		panels[currentPanel].SetActive(false);
		currentPanel = panel;

		isChanging = false;
	}

	public void OnCollectionItem(Transform tmItem, string desc) {
		// Reparenting the highlight onto the tapped item and zeroing its local position centres it
		// on that item; MarkAsChanged flags the widget for redraw at its new spot.
		collectionSelected.cachedTransform.parent = tmItem;
		collectionSelected.cachedTransform.localPosition = Vector3.zero;
		collectionSelected.MarkAsChanged();
		collectionDesc.text = desc;
	}

	public void OnShopItem(Transform tmItem, string desc, int cost) {
		shopSelected.cachedTransform.parent = tmItem;
		shopSelected.cachedTransform.localPosition = Vector3.zero;
		shopSelected.MarkAsChanged();
		shopDesc.text = desc;
		shopCost.text = string.Format("{0}", cost);
	}
}
