/*
 * Fills an item info popup from a shop entry and slides it in or out with one Animation, played
 * forward to show and in reverse to hide; Start localizes the close button text once.
 */
using UnityEngine;

public class IngameItemInfoPopup : MonoBehaviour
{
    public Animation anim;
    public UISprite IconSprite;
    public UILabel NameLabel;
    public UILabel DescLabel;
    public UILabel BtnLabel;

    void Start()
    {
        // Btn Label
        BtnLabel.text = LanguageData.UIString(LanguageKey.Common_Close_Btn);
    }

    /// <summary>
    /// Builds the atlas sprite name from the lowercased enum member name; for example, a member
    /// named AbcDef maps to ms_ingameitem_abcdef.
    /// </summary>
    string spriteName(IngameItem itemType)
    {
        return string.Format("ms_ingameitem_{0}", itemType.ToString().ToLower());
    }

    public void Show(ShopInfozData infozData)
    {
        if (infozData == null)
        {
            DebugEx.LogError("null infoz data");
            return;
        }

        // The shop entry carries only an index, and the item table lookup supplies the type, name
        // key and description key; a missing item stops here before any widget changes.
        ItemInfozData itemData = GameData.items.GetItem(infozData.nItemInfoIdx);
        if (itemData == null)
        {
            DebugEx.LogError("null infoz data");
            return;
        }

        //각종 인게임 아이템들의 스프라이트는 아틀라스상 이런식으로 이름이 붙여짐
        // ms_ingameitem_( 아이템명 : 소문자 )
        //아이템명은 IngameItem enum 으로 선언
        IconSprite.spriteName = spriteName((IngameItem)itemData.nItemType);

        NameLabel.text = LanguageData.UIString(itemData.szItemName_Key);
        DescLabel.text = LanguageData.UIString(itemData.szItemDesc_Key);

        //Animation Play
        ActiveAnimation.Play(anim, AnimationOrTween.Direction.Forward);
    }

    public void OnClickCloseBtn()
    {
        Hide();
    }

    void Hide()
    {
        ActiveAnimation.Play(anim, AnimationOrTween.Direction.Reverse);
    }
}
