/*
 * Component on each list object that holds the UIListItem currently bound to it.
 */
using UnityEngine;

public class cUIScrollListBase : MonoBehaviour
{
    public UIListItem ListItem;

    protected int index = -1;
    
    public int Index
    {
        get { return index; }
        protected set { index = value; }
    }
}
