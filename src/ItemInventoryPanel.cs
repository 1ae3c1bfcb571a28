/*
 * Lists the user's items in a draggable list while the panel is shown and empties the list on
 * hide. SetUserItems binds each list slot index to UserData.Instance.Items[index] and sets each
 * row's OnUseItem to rebuild the whole list, so counts refresh after a use.
 */
using System;
using UnityEngine;

public class ItemInventoryPanel : BasePanel
{
	public CustomDraggablePanel dragPanel;
	
	public void SetUserItems ()
	{
		dragPanel.Init(UserData.Instance.Items.Count, (UIListItem item, int index) => {
			var script = item.Target.GetComponent<UserItem>();
			script.Init(UserData.Instance.Items[index]);
			script.OnUseItem = () => SetUserItems();
		});
		dragPanel.ResetPosition();
	}

	public override void ShowPanel ()
	{
		base.ShowPanel();

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.ItemInventory_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
		
		SetUserItems();
	}

	public override void HidePanel ()
	{
		base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
        
		// A count of zero with a binder that does nothing empties the list.
		dragPanel.Init(0, (UIListItem item, int index) => {});
		dragPanel.ResetPosition();
	}
}
