/*
 * A list row that shows a wingman's level, name and aircraft; its info and select buttons pass the
 * row's Index to the optional OnInfo and OnSelected callbacks.
 */
using System;
using UnityEngine;

public class WingmanListItem : cUIScrollListBase
{
	public UILabel nameLevelLabel;
	public UILabel aircraftNameLabel;

	public delegate void OnCallback(int _idx);
	public OnCallback OnInfo;
    public OnCallback OnSelected;

	public void Init(int _idx, string _name, int _level, string _aircraftName)
	{
        // Names the object 1000 plus the index; for example, index 7 becomes "1007".
        gameObject.name = (1000 + _idx).ToString();

		nameLevelLabel.text = string.Format ("Lv.{0} {1}", _level, _name);
		aircraftNameLabel.text = _aircraftName;
	}

	public void OnClickedInfoBtn()
	{
        if (OnInfo != null)
		    OnInfo (Index);
	}

    public void OnClickedSelectBtn()
    {
        if (OnSelected != null)
            OnSelected(Index);
    }
}
