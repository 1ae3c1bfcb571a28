/*
 * Lists the user's cards that can serve as material for one evolve slot, whose star number
 * CardEvolvePanel stores through SetStar before opening this panel. It borrows the shared card
 * list and info UI from MainMenuPanelManager on show and detaches its callbacks on hide. Clicking
 * a card shows its info and remembers it. The select button then writes that card into the waiting
 * evolve panel's slot and returns to it.
 */
using UnityEngine;

public class CardEvolveSelectMaterialPanel : BasePanel
{
    PlayingCardListUI cardList;
    SimpleCardInfoUI simpleCardInfo;

    public UILabel SelectTitleLabel;
    private static int materialStar = 0;

    protected override void Start()
    {
        SelectTitleLabel.text = LanguageData.UIString(LanguageKey.Evolve_MaterialSelect_Title);
    }

    public static int MaterialStar { get { return materialStar; } }

    public static void SetStar(int star)
    {
        materialStar = star;
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        cardList = MainMenuPanelManager.Instance.cardList;
        simpleCardInfo = MainMenuPanelManager.Instance.simpleCardInfo;

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Evolve_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        cardList.SetActive(true);
        cardList.ResetCard(false);
        cardList.SetSize(CardListSize.SelectPanel);
        cardList.onClickItem = OnClickItem;
        // A card qualifies when it is at its max level and at least level 10 × (star + 1), has
        // exactly the slot's star, and is not in a formation, the base card, exploring or locked.
        // Example: for slot 2, a 2-star card must be at max level and at level 30 or above.
        cardList.SetEnableCards((item) =>
        {
            bool enableCard = item.Level >= item.CardData.nMaxLevel &&
                                item.Level >= 10 * (item.CardData.nStar + 1) &&
                                MaterialStar == item.CardData.nStar &&
                                !UserData.Instance.IsCardInFormation(item.Key) &&
                                item.Key != CardEvolvePanel.BaseKey &&
                                !UserData.Instance.ExploreCards.Contains(item.Key) &&
                                !UserData.Instance.IsLockedCard(item.Key);
            return enableCard;
        });

        simpleCardInfo.onClickSelectBtn = OnClickSelectBtn;
    }

    public override void HidePanel()
    {
        base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);

        cardList.onClickItem = null;
        cardList.Clear();
        cardList.SetActive(false);

        simpleCardInfo.onClickSelectBtn = null;
        simpleCardInfo.SetActive(false);
        // Cleared so a later visit does not reuse the previous pick.
        selectedItem = null;
    }

    private PlayingCardItem selectedItem;

    private void OnClickItem(PlayingCardItem item)
    {
        simpleCardInfo.InitDefault(item);
        simpleCardInfo.SetActive(true);

        selectedItem = item;
    }

    private void OnClickSelectBtn()
    {
        // The evolve panel was switched away without being destroyed, so it is still found in the
        // scene with its slots intact.
        CardEvolvePanel panel = FindObjectOfType<CardEvolvePanel>();
        if (panel == null)
        {
            DebugEx.LogError("null evolve panel");
            return;
        }

        panel.SetMaterial(MaterialStar, selectedItem);
        MainMenuPanelManager.Instance.ChangePrevPanel();
    }

    private void CheckTutorial()
    {
        if (TutorialUI.TutorialStep == 5)         //카드보기
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false, LanguageData.TutorialString(LanguageKey.Tutor_19_0), selectedItem.gameObject, Vector3.zero, () =>
            {
                OnClickSelectBtn();
            }));
            Vector3 localPos = TutorialUI.Instance.Obj.transform.localPosition;
            // Places the arrow 5 units right of and 130 units above the tutorial object's local
            // position.
            TutorialUI.Instance.ArrowObj.transform.localPosition = new Vector3(localPos.x + 5, localPos.y + 130, localPos.z);
            TutorialUI.Instance.ArrowObj.SetActive(true);
        }
    }
}
