/*
 * A scroll-list row that shows one player title's name and description, keeps the title index, and
 * passes clicks to a caller-set delegate.
 */
using UnityEngine;

public class TitleItem : cUIScrollListBase
{
	// 정의
	public delegate void OnClickDel( TitleItem item );



	// Public 변수
	public UILabel TitleLabel;
	public UILabel DescLabel;
	public GameObject selectObj;


	public OnClickDel onClickDel;
	public int TitleIdx{ get; private set; }

	public void Init(int titleInfoIdx)
	{
		TitleIdx = titleInfoIdx;
		TitleLabel.text = LanguageData.PlayerTitle(titleInfoIdx);
		DescLabel.text = LanguageData.PlayerTitleDesc(titleInfoIdx);
	}

	public void SetSelect(bool select)
	{
		selectObj.SetActive(select);
	}

	public void OnClicked()
	{
		// Clicks do nothing until a handler is assigned.
		if(onClickDel != null)
			onClickDel(this);
	}
}
