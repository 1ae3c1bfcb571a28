/*
 * Popup that requests the ad list from AdCrossShock, waits behind a loading spinner until
 * WaitResponse clears, then fills a CustomDraggablePanel with one AdOtherGameItem per entry.
 * IsShow makes repeated ShowPopup or HidePopup calls do nothing, and showing or hiding only
 * toggles AnimObj. Rows keep their index into adList and read that entry again later.
 */
using UnityEngine;
using System.Collections;

public class AdOtherGamePopup : MonoBehaviour {

	public UILabel		TitleLabel;
	public UILabel		CloseBtnLabel;

	public GameObject	AnimObj;
	
	private AdOtherGameItem itemOtherGame;

	public bool IsShow { get; private set; }

	public CustomDraggablePanel		dragPanel;
	public UILabel					labelNoListInfo;
	
	void Start()
	{
		TitleLabel.text = LanguageData.UIString(LanguageKey.FreeCharge_Title);
		CloseBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Close_Btn);
		
		AnimObj.SetActive(false);
		
		IsShow = false;
	}

	
	public void ShowPopup()
	{
		// Cleared even when the popup is already open, because this runs before the IsShow check.
		labelNoListInfo.text = string.Empty;

		if(IsShow == true)
			return;

		StartCoroutine(ShowEnumerator());
		IsShow = true;

		
		StartCoroutine( BuildGameList() );
	}

	public void HidePopup()
	{
		if(IsShow == false)
			return;
		
		StartCoroutine(HideEnumerator());
		IsShow = false;
	}


	void Update() {

	}
	
	IEnumerator ShowEnumerator()
	{
		AnimObj.SetActive(true);

		yield return null;
	}
	IEnumerator HideEnumerator()
	{

		AnimObj.SetActive(false);
		yield return null;
	}




	IEnumerator BuildGameList() {

		LoadingSpinner.Instance.Show();
		AdCrossShock.Instance.Get_GetList();
		while( AdCrossShock.Instance.WaitResponse ) {
			yield return new WaitForEndOfFrame();
		}

		// An empty list only sets the message; the panel is still initialised, with zero rows.
		if( AdCrossShock.Instance.adList.Count < 1 ) {
			labelNoListInfo.text = LanguageData.UIString(LanguageKey.Error_No_App_List);
		}


		// Fills each row from adList[idx]; idx and appKey are stored so the row's icon polling and
		// its install click refer back to the same entry.
		dragPanel.Init( AdCrossShock.Instance.adList.Count, (UIListItem item, int idx) => {
			AdOtherGameItem	kItem = item.Target.GetComponent<AdOtherGameItem>();

				kItem.textureIcon.mainTexture = AdCrossShock.Instance.adList[ idx ].Texture;
				kItem.labelName.text = AdCrossShock.Instance.adList[ idx ].Name;
				kItem.labelDesc.text = AdCrossShock.Instance.adList[ idx ].Introduce;
				kItem.idx = idx;
				kItem.appKey = AdCrossShock.Instance.adList[idx].AppKey;


				kItem.spriteBtnIcon.spriteName = "ms_item_ghem50000";
				// Every row shows the same value, taken from the reward at index 0.
				kItem.labelBtnValue.text = GameData.AdRewards.GetAdReward( 0 ).nEventValue.ToString();
		});



		LoadingSpinner.Instance.Hide();

		yield return null;
	}

	private void OnClickedCloseBtn()
	{
		HidePopup();
	}
}
