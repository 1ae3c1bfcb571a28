/*
 * Shows a popup where the player picks one of their titles. Show plays the opening animation and
 * sound, and then Init rebuilds the list: entry 0 comes first, followed by each positive entry of
 * the user's titles. Clicking a row moves the highlight and records the choice. Confirm sends a
 * changed choice to the server before hiding, while Cancel only hides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TitlePopup : MonoBehaviour
{
	// Public 변수
	public UILabel titleLabel;
	public UILabel CancelBtnLabel;
	public UILabel OKBtnLabel;
	public AudioClip	PopupShowClip;
	public CustomDraggablePanel dragPanel;
	private TitleItem selectedItem;
	/// <summary>
	/// Starts as the player's current title and is compared with it on confirm.
	/// </summary>
	private int selectedTitleIdx;
	public TitleItem tutoItem = null;
	
	// private
	private List<int> titles = new List<int>();
	private static readonly Vector3 panelPosition = new Vector3(0.0f, 134.0f, 0.0f);
	private static readonly int TutoTitleIdx = 2;
	
	public bool isShow = false;

	void Start()
	{
		titleLabel.text = LanguageData.UIString(LanguageKey.TitlePopup_Title_Label);
		OKBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
		CancelBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Cancel_Btn);
		
		isShow = false;
	}
	
	void Init()
	{
		dragPanel.transform.localPosition = panelPosition;
		
		// 타이틀 리스트 초기화
		titles.Clear();
		// Entry 0 is always listed first, even though it is not read from the user's titles.
		titles.Add(0);
		for(int i=0; i<UserData.Instance.PlayerTitles.Count; i++)
		{
			if(UserData.Instance.PlayerTitles[i] > 0)
			{
				titles.Add(UserData.Instance.PlayerTitles[i]);
			}
		}
		
		selectedItem = null;
		selectedTitleIdx = UserData.Instance.PlayerTitleIdx;
		dragPanel.Init(titles.Count, (item,idx)=>
			{
				TitleItem titleItem = item.Target.GetComponent<TitleItem>();
				if(titles[idx] == TutoTitleIdx)
					tutoItem = titleItem;
				titleItem.Init(titles[idx]);
				if(selectedTitleIdx == titles[idx])
				{
					titleItem.SetSelect(true);
					selectedItem = titleItem;
				}
				else
				{
					titleItem.SetSelect(false);
					// If the row that held the selection now shows a different title, the stale
					// reference is dropped, so only the row matching selectedTitleIdx stays
					// highlighted.
					if(selectedItem == titleItem)
						selectedItem = null;
				}
				titleItem.onClickDel = OnClickTitleItem;
			});
	}

	void OnClickTitleItem(TitleItem item)
	{
		if(selectedItem != null)
			selectedItem.SetSelect(false);

		selectedItem = item;
		selectedTitleIdx = item.TitleIdx;
		selectedItem.SetSelect(true);		
	}

	public void Show()
	{
		if(isShow)
			return;
		
		isShow = true;
		StartCoroutine(ShowEnumerator());
	}
	IEnumerator ShowEnumerator()
	{
		ActiveAnimation ani = ActiveAnimation.Play(animation,AnimationOrTween.Direction.Forward);
		AudioManager.Instance.playSoundEffect(PopupShowClip, 1f );
		while(ani.isPlaying)
			yield return null;
		
		// The list is filled only after the opening animation stops.
		Init();
	}

	public void Hide()
	{
		// 아이템 리스트를 비우기
		dragPanel.Init(0, (item, idx)=>{});

		// 애니메이션 실행
		ActiveAnimation.Play(animation,AnimationOrTween.Direction.Reverse);
		isShow = false;
	}	

	public void OnClickConfirmBtn()
	{
		// An unchanged choice skips the network call.
		if(selectedTitleIdx != UserData.Instance.PlayerTitleIdx )
		{
			
			LoadingSpinner.Instance.Show();
			int titleIdx = selectedTitleIdx;
			// ( 0 =백작) 보이지 않기 때문에, 작위가 정해지지 않았을 때와 동일
			if(titleIdx==0)
				titleIdx = -1;
			// Hide runs from the reply callback, so the popup stays open behind the spinner until
			// the server answers.
			NetworkManager.SetPlayerTitle(titleIdx, (Protocol p)=>
            {
                LoadingSpinner.Instance.Hide();
				Hide();
            });
		}
		else
		{
			Hide();
		}
	}

	public void OnClickCancelBtn()
	{
		Hide();
	}
}
