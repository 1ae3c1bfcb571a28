/*
 * Doubly linked list nodes for the pooled scroll list. ListItemBase holds the links, and
 * UIListItem adds the data index and the GameObject it drives, registering itself on that object's
 * cUIScrollListBase.
 */
using UnityEngine;

public class ListItemBase
{
    public ListItemBase Prev;
    public ListItemBase Next;

    public ListItemBase()
    {
        Prev = Next = null;
    }
}

public class UIListItem : ListItemBase
{
    public int Index;
    
    public GameObject Target;

    public UIListItem() : base()
    {
        // -1 marks an unassigned index, so the first SetIndex call, even with 0, counts as a
        // change.
        Index = -1;
        Target = null;
    }

    /// <summary>
    /// Only a changed index does anything; a non-null Target must then carry a cUIScrollListBase,
    /// because the result is used without a check.
    /// </summary>
    public void SetIndex (int index)
    {
        if (Index != index)
        {
            Index = index;

            if (Target != null)
            {
                cUIScrollListBase child = Target.GetComponent<cUIScrollListBase>();

                child.ListItem = this;
            }
        }
    }
}
