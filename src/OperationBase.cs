using UnityEngine;

/// <summary>
/// Operation base popup of the main menu: its level and the rewards it has gathered, from
/// UserData.OperationBaseInfo. MainMenuPanelManager creates it once, asks the server for fresh
/// data and shows it; the close button hides it again.
/// </summary>
public class OperationBase : MonoBehaviour
{
	public GameObject AnimObj;
	public UILabel labelTitle;
	public UILabel labelLevel;
	public UILabel labelReward;

	public bool IsShow { get; private set; }

	public void ShowPopup()
	{
		if (IsShow == true) { return; }
		IsShow = true;
		AnimObj.SetActive(true);
		labelTitle.text = LanguageData.UIString(LanguageKey.OperationBase_Title);
	}

	public void HidePopup()
	{
		if (IsShow == false) { return; }
		IsShow = false;
		AnimObj.SetActive(false);
	}

	/// <summary>
	/// The server reply arrives after the popup opens, so the texts follow UserData while shown.
	/// </summary>
	void Update()
	{
		if (IsShow == false) { return; }
		labelLevel.text = string.Format(LanguageData.UIString(LanguageKey.Evolve_Level_Format), UserData.Instance.OperationBaseInfo.Level);
		labelReward.text = string.Format("{0} / {1}", UserData.Instance.OperationBaseInfo.NowRewardNum, UserData.Instance.OperationBaseInfo.Rewardz.Count);
	}

	public void OnClickedCloseBtn()
	{
		HidePopup();
	}
}
