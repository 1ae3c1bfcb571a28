/*
 * Fills one inventory list row from an owned item and its game data, and handles the row's Use
 * button. Init looks up the item definition and sets the icon, name, amount and description. It
 * then moves the row's widgets to one of two layouts, depending on whether the item can be used
 * from the inventory. OnClickedUseItemBtn checks limits for the item's type. Depending on the
 * type, it confirms use through CommonPopup and GlobalVariables.UseItem, opens the raid panel, or
 * resets challenge missions on the server. After a successful use it calls OnUseItem, which the
 * owning list sets.
 */
using UnityEngine;

public class UserItem : cUIScrollListBase
{
	public UISprite IConItemSprite;
	public UILabel ItemName;
	public UILabel ItemAmount;
	public UILabel ItemDesc;
	public UILabel UseBtnLabel;

	public UISprite ItemNameSprite;
	public UISprite ItemAmountSprite;
	public UISprite ItemDescSprite;
	public GameObject UseBtn;
	
	private UserItemData itemData;
	
	public delegate void OnUseItemDel();
	public OnUseItemDel OnUseItem;

	void Start ()
	{
		UseBtnLabel.text = LanguageData.UIString(LanguageKey.ItemInventory_Item_UseBtn);
	}
	
	public void Init (UserItemData itemData)
	{
		var data = GameData.items.GetItem(itemData.ItemInfoIdx);
		// With no matching definition, the row keeps its previous texts and itemData is not
		// replaced.
		if (data != null)
		{
			IConItemSprite.spriteName = GlobalVariables.GetItemIconSpriteName(data.nIdx);
			ItemName.text = LanguageData.UIString(data.szItemName_Key);
			ItemAmount.text = string.Format(LanguageData.UIString(LanguageKey.Item_Amount), itemData.Amount);
			ItemDesc.text = LanguageData.UIString(data.szItemDesc_Key);
			this.itemData = itemData;
            // Without the Use button, the name and description boxes move right and widen by 100
            // to fill its space.
            if (data.nUsableInInventory == 0)
            {
                UseBtn.SetActive(false);
                ItemAmountSprite.transform.localPosition = new Vector3(210.0f, 26.66667f, 0.0f);
                ItemNameSprite.transform.localPosition = new Vector3(-33.0f, 26.6667f, 0.0f);
                ItemNameSprite.width = 260;
                ItemDescSprite.transform.localPosition = new Vector3(34.0f, -26.6667f, 0.0f);
                ItemDescSprite.width = 360;
            }
            else
            {
                UseBtn.SetActive(true);
                ItemAmountSprite.transform.localPosition = new Vector3(74.0f, 26.66667f, 0.0f);
                ItemNameSprite.transform.localPosition = new Vector3(-101.0f, 26.6667f, 0.0f);
                ItemNameSprite.width = 160;
                ItemDescSprite.transform.localPosition = new Vector3(-34.0f, -26.6667f, 0.0f);
                ItemDescSprite.width = 260;
            }
		}
	}
	
	public void OnClickedUseItemBtn ()
	{
		var itemInfo = GameData.items.GetItem(itemData.ItemInfoIdx);
		DebugEx.Log("Click the button");
		if (itemInfo == null)
			return;
		string desc = string.Format(LanguageData.UIString(LanguageKey.Item_Use_Item_PopupDesc), ItemName.text);
		if (itemInfo.nItemType == ItemGameData.Stamina)
		{
			// Stamina items are refused once current stamina has reached the maximum.
			if (UserData.Instance.StaminaNow >= UserData.Instance.StaminaMax)
			{
				CommonPopup.Instance.SetPopup(ItemName.text, LanguageData.UIString(LanguageKey.Item_Use_Already_Max_Stamina_PopupDesc));
				return;
			}
		}
		else if (itemInfo.nItemType == ItemGameData.FriendSlot)
		{
			// The popup line shows the current limit and the limit after use; for example, 20
			// friends and an nTypeValue of 5 give 20 and 25.
			desc += "\n" + string.Format(LanguageData.UIString(LanguageKey.Item_Use_Item_Now_Format), UserData.Instance.FriendMax, UserData.Instance.FriendMax + itemInfo.nTypeValue);
		}
		else if (itemInfo.nItemType == ItemGameData.AddInventory)
		{
			// Card slots cannot grow past the cap for the user's VIP level; at or above it, a
			// popup shows both numbers and nothing is used.
			if (UserData.Instance.CardMax >= GameData.VIPLevels.GetMaxHaveCard(UserData.Instance.VIPLevel))
			{
				string popupDesc = string.Format(LanguageData.UIString(LanguageKey.Item_Use_InventoryNone_PopupDesc), UserData.Instance.CardMax, GameData.VIPLevels.GetMaxHaveCard(UserData.Instance.VIPLevel));
				CommonPopup.Instance.SetPopup(LanguageData.UIString(itemInfo.szItemName_Key), popupDesc);
				return;
			}
			desc += "\n" + string.Format(LanguageData.UIString(LanguageKey.Item_Use_Item_Now_Format), UserData.Instance.CardMax, UserData.Instance.CardMax + itemInfo.nTypeValue);
		}
		else if (itemInfo.nItemType == ItemGameData.RaidTicket)
		{
			if (UserData.Instance.RaidCashReset <= 0)
			{
				CommonPopup.Instance.SetPopup(ItemName.text, LanguageData.UIString(LanguageKey.Item_UseRaidTicketNone_PopupDesc));
				return;
			}
			// A raid ticket is not consumed here; it only opens the raid panel when cash resets
			// remain.
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_RAID);
			return;
		}
		else if (itemInfo.nItemType == 39)
		{
			// Uses the largest multiple of 10 not above the owned amount: 27 owned gives 20, and
			// fewer than 10 gives 0.
			CommonPopup.Instance.SetPopup(ItemName.text, desc,
			                              () => GlobalVariables.Instance.UseItem(itemInfo, itemData.Idx,
			                                                                       /* nAmount */10 * (itemData.Amount / 10),
			                                                                       () => OnUseItem()),
			                              () => { });
			return;
		}
		else if (itemInfo.nItemType == ItemGameData.ChallengeTicket)
		{
			if (UserData.Instance.ChallengeRemainCashReset <= 0)
			{
				CommonPopup.Instance.SetPopup(ItemName.text, LanguageData.UIString(LanguageKey.Item_Use_Ticket_ResetNone_PopupDesc));
				return;
			}
			// Challenge tickets skip the confirmation popup and go straight to the server; on
			// success, the challenge deck key is reset and the list is rebuilt.
			LoadingSpinner.Instance.Show();
			NetworkManager.ChallengeResetCash(delegate(Protocol p)
			{
				LoadingSpinner.Instance.Hide();
				var resp = p as MSGSM_ChallengeMissionReset;
				if (resp != null && resp.MSGHeader.bResult == true)
				{
					ChallengeDeckPanel.ResetKey();
					OnUseItem();
				}
			});
			return;
		}
		// Every other type asks for confirmation and uses a single item; the cancel action does
		// nothing.
		CommonPopup.Instance.SetPopup(ItemName.text, desc,
		                              () => GlobalVariables.Instance.UseItem(itemInfo, itemData.Idx, /* nAmount */1,
		                                                                       () => OnUseItem()),
		                              () => { });
	}
}
