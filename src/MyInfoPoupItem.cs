using UnityEngine;
using System;
using System.Text;

/// <summary>
/// One active boost in the profile popup's list: the item's icon, name and description and the
/// time left until it ends.
/// </summary>
public class MyInfoPoupItem : cUIScrollListBase
{
	public UISprite ItemIconSprite;
	public UILabel ItemNameLabel;
	public UILabel ItemDescLabel;
	public UILabel RemainTimeLabel;

	/// <summary>
	/// An unknown item index leaves the name and description empty; the time left is still shown.
	/// </summary>
	public void InitInfo(UseItemData useItem)
	{
		ItemInfozData itemInfoz = GameData.items.GetItem(useItem.Idx);
		if (itemInfoz != null)
		{
			ItemIconSprite.spriteName = GlobalVariables.GetItemIconSpriteName(itemInfoz.nIdx);
			ItemNameLabel.text = LanguageData.UIString(itemInfoz.szItemName_Key);
			ItemDescLabel.text = LanguageData.UIString(itemInfoz.szItemDesc_Key);
		}
		else
		{
			ItemNameLabel.text = string.Empty;
			ItemDescLabel.text = string.Empty;
		}

		TimeSpan remain = LAUtils.LocalTimeFromEpoch1000(useItem.EndDate) - LAUtils.CurrentDateTime;
		if (remain < TimeSpan.Zero)
		{
			remain = TimeSpan.Zero;
		}
		RemainTimeLabel.text = RemainTimeString(remain);
	}

	/// <summary>
	/// Days and hours show only when there is at least one of them, minutes always, e.g. "2 days
	/// 3 hours 5 minutes" or "40 minutes".
	/// </summary>
	static string RemainTimeString(TimeSpan remain)
	{
		StringBuilder builder = new StringBuilder();
		if (remain.Days >= 1)
		{
			builder.Append(string.Format(LanguageData.UIString(LanguageKey.Common_Time_Day), remain.Days));
			builder.Append(" ");
		}
		if (remain.Days >= 1 || remain.Hours >= 1)
		{
			builder.Append(string.Format(LanguageData.UIString(LanguageKey.Common_Time_Hour), remain.Hours));
			builder.Append(" ");
		}
		builder.Append(string.Format(LanguageData.UIString(LanguageKey.Common_Time_Minute), remain.Minutes));
		return builder.ToString();
	}
}
