/*
 * One selectable row in a mission list. It is gray when unselected and white when selected, and on
 * click it selects itself and reports its index to OnChange, along with a callback the listener
 * can use to unselect it later.
 */
using UnityEngine;

public class MissionListItem : MonoBehaviour
{
    public UILabel missionNameLabel;
    public delegate void OnChangeListItem(int _idx, OnSelectedCallback _isUnSelectedCallback);
    public OnChangeListItem OnChange;

    public delegate void OnSelectedCallback();

    public UISprite btnSprite;
    bool isSelected=false;
    bool isInActive=false;

    int prevIndex = -1;
    public int Index { get; private set; }
    public bool IsSelected
    {
        get
        {
            return isSelected; 
        }
        set
        {
            isSelected = value;
            Color color = Color.gray;
            if(isSelected)
            {
                color = Color.white;
            }
            btnSprite.color = color;
        }
    }
    public bool IsInActive
    {
        get
        {
            return isInActive;
        }
        set
        {
            isInActive=value;
        }
    }
    public void Init(int _idx)
    {
        // Calling Init again with the same index returns early, so a selected row keeps its
        // selection.
        if (prevIndex == _idx)
            return;

        prevIndex = _idx;

        Index = _idx;
        // The object name counts down from 99999, e.g. index 3 gives "99996", so larger indices
        // get smaller names.
        gameObject.name = (99999 - _idx).ToString();
        missionNameLabel.text = string.Format("미션 {0}", _idx);
        IsSelected = false;
    }
    public void OnClickListItem()
    {
        if (IsSelected)
            return;
        // Without a listener the click is ignored and the row stays unselected.
        if (OnChange != null)
        {
            IsSelected = true;
            OnChange(Index, SetUnselected);
        }
    }
    public void SetUnselected()
    {
        IsSelected = false;
    }
}
