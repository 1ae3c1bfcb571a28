/*
 * Drives the screen where one owned card, chosen beforehand through the static key set by SetKey,
 * is evolved or transcended into its next card. Init reads the base card's info and picks a mode.
 * With no evolve target it transcends, filling the material slots automatically from the
 * inventory. Otherwise it opens one selectable slot per star of the base card; each slot hands off
 * to the material selection panel, which comes back through SetMaterial. The start button checks
 * money and sends the request; on success it updates the saved formations, stores what the result
 * panel should show and switches to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardEvolvePanel : BasePanel
{
    public UILabel EvolveResultFrameTitleLabel;

    public PlayingCardItem baseCardItem;
    public PlayingCardItem resultCardItem;
    public UILabel materialMoneyLabel;
    public PlayingCardItem[] materialItems;
    public GameObject[] NeedCardInfos;

    public UILabel MaterialTitleLabel;
    public UILabel EvolveStartBtnLabel;
    public GameObject EvolveBtn;
    public GameObject BtnDisableObj;
    public Collider BtnCollider;
    public EvolvePlaneView BaseEvolvePlaneView;
    public EvolvePlaneView ResultEvolvePlaneView;

    /// <summary>
    /// Inventory key of the card being upgraded; -1 until SetKey runs, and Init backs out to the
    /// previous panel when no owned card has this key.
    /// </summary>
    private static int baseKey = -1;
    /// <summary>
    /// Set when a slot opens the selection panel, so the next Init in evolve mode keeps the chosen
    /// materials and only re-evaluates the button instead of clearing every slot; Init clears it
    /// again.
    /// </summary>
    private bool doNotResetMaterial = false;
    /// <summary>
    /// Cost worked out by Init for the current mode; the start button refuses to send a request
    /// while the user's money is below it.
    /// </summary>
    private int needMoney = 0;
    /// <summary>
    /// Transcend mode only: inventory key of the owned card assigned to each slot, -1 when no
    /// matching card was found.
    /// </summary>
    public int[] invenIdx = new int[5];
    /// <summary>
    /// Transcend mode only: card info index each slot requires, -1 for a slot that needs no card.
    /// </summary>
    public int[] nMaterialIdx = new int[5];
    protected override void Start()
    {
        EvolveResultFrameTitleLabel.text = LanguageData.UIString(LanguageKey.Evolve_ResultPanel_Title);
        MaterialTitleLabel.text = LanguageData.UIString(LanguageKey.Evolove_MaterialSelect_Label);
        EvolveStartBtnLabel.text = LanguageData.UIString(LanguageKey.Evolve_Start_Btn);
    }

    public static int BaseKey { get { return baseKey; } }

    public static void SetKey(int key)
    {
        baseKey = key;
    }

    public void Init()
    {
        // A missing owned card, card info or upgrade target sends the user back to the previous
        // panel before any slot is touched.
        UserCardData baseCard = UserData.Instance.GetCard(baseKey);
        if (baseCard == null)
        {
            MainMenuPanelManager.Instance.ChangePrevPanel();
            return;
        }

        PlayingCardInfozData baseInfo = GameData.playingCards.GetPlayingCard(baseCard.cardInfoIdx);
        if (baseInfo == null)
        {
            MainMenuPanelManager.Instance.ChangePrevPanel();
            return;
        }

        PlayingCardInfozData resultInfo = null;
        // A card with no evolve target (negative index) is treated as a transcend and takes its
        // target and cost from the transcend fields instead.
        if (baseInfo.nEvolveIdx < 0)
        {
            resultInfo = GameData.playingCards.GetPlayingCard(baseInfo.nTranscend);
            needMoney = baseInfo.nTranscendCost;
            materialMoneyLabel.text = needMoney.ToString();
        }
        else
        {
            resultInfo = GameData.playingCards.GetPlayingCard(baseInfo.nEvolveIdx);
            needMoney = GameData.playingCards.GetEvolveNeedMoney(baseCard.cardInfoIdx);
            materialMoneyLabel.text = needMoney.ToString();
        }


        if (resultInfo == null)
        {
            MainMenuPanelManager.Instance.ChangePrevPanel();
            return;
        }

        // The base is shown with the user's key and exp, and the result as a keyless card with
        // zero exp.
        baseCardItem.Init(baseKey, baseInfo, baseCard.exp, false);
        resultCardItem.Init(-1, resultInfo, 0, false);
        // Only the label colour reflects affordability here; the real money check happens when the
        // start button is clicked.
        if (needMoney <= UserData.Instance.Money)
        {
            materialMoneyLabel.color = Color.white;
        }
        else
        {
            materialMoneyLabel.color = Color.red;
        }

        if (baseInfo.nEvolveIdx < 0)
        {
            if (baseInfo.nSubStar < 2)
            {
                EvolveStartBtnLabel.text = LanguageData.UIString(LanguageKey.Transcend_Start_Btn);
            }
            else
            {
                EvolveStartBtnLabel.text = LanguageData.UIString(LanguageKey.Transcend2_Start_Btn);
            }
            if (baseInfo.nTranscend < 0)
            {
                MainMenuPanelManager.Instance.ChangePrevPanel();
                return;
            }

            for (int i = 0; i < invenIdx.Length; i++)
            {
                invenIdx[i] = -1;    //인벤토리 초기화
                switch (i)
                {
                    case 0:
                        nMaterialIdx[i] = baseInfo.nMaterialIdx0;
                        break;
                    case 1:
                        nMaterialIdx[i] = baseInfo.nMaterialIdx1;
                        break;
                    case 2:
                        nMaterialIdx[i] = baseInfo.nMaterialIdx2;
                        break;
                    case 3:
                        nMaterialIdx[i] = baseInfo.nMaterialIdx3;
                        break;
                    case 4:
                        nMaterialIdx[i] = baseInfo.nMaterialIdx4;
                        break;
                    default:
                        nMaterialIdx[i] = -1;
                        break;
                }
            }
            // Owned cards are matched in list order, each to the first still-empty slot that
            // requires its info index, and the break keeps one card from filling two slots.
            // Example: slots 0 and 1 both need info 300 and the user owns keys 7 and 9 of that
            // info, so key 7 fills slot 0 and key 9 fills slot 1. The base card is never used as
            // its own material.
            for (int i = 0; i < UserData.Instance.Cards.Count; i++)
            {
                for(int j=0; j<invenIdx.Length; j++)
                {
                    if(invenIdx[j] == -1 && nMaterialIdx[j] != -1 && nMaterialIdx[j] == UserData.Instance.Cards[i].cardInfoIdx && UserData.Instance.Cards[i].invenIdx != baseKey)
                    {
                        invenIdx[j] = UserData.Instance.Cards[i].invenIdx;
                        break;
                    }
                }
            }
            // Every slot is rebuilt with its hint hidden and its click handler removed, so in
            // transcend mode materials cannot be picked by hand; the loop expects at least five
            // entries in materialItems and NeedCardInfos.
            for(int i = 0; i < 5; i++)
            {
                if (nMaterialIdx[i] > -1)           //재료에 필요한 카드가 있으면
                {
                    PlayingCardInfozData materialInfo = GameData.playingCards.GetPlayingCard(nMaterialIdx[i]);
                    materialItems[i].Init(invenIdx[i], materialInfo, 0, false);
                    if (invenIdx[i] == -1)  //재료에 필요한 카드가 보유하고 있지 않으면
                        materialItems[i].disableSprite.gameObject.SetActive(true);
                    else
                        materialItems[i].disableSprite.gameObject.SetActive(false);
                }
                else
                {
                    materialItems[i].Init(-1, null, 0, false);
                    materialItems[i].SetEnable(false);
                }
                NeedCardInfos[i].SetActive(false);
                materialItems[i].onClickDel = null;
            }
            BaseEvolvePlaneView.Init(baseInfo);
            ResultEvolvePlaneView.Init(resultInfo);
        }
        else
        {
            // Evolve mode needs one material per star of the base card, and slot i takes a card of
            // star i+1, so a 3-star base opens slots 0 to 2 for 1-, 2- and 3-star materials.
            int star = baseInfo.nStar;
            if (!doNotResetMaterial)
            {
                for (int i = 0; i < 5; i++)
                {
                    // Copied into a per-iteration local because the lambda below captures it;
                    // capturing the for-loop variable i would make every slot see its final value.
                    int starNow = i + 1;
                    if (i < star)
                    {
                        materialItems[i].Init(-1, null, 0, false);
                        materialItems[i].SetEnable(true);
                        materialItems[i].onClickDel = (item) =>
                        {
                            OnClickMaterialCard(starNow);
                        };
                        NeedCardInfos[i].SetActive(true);
                    }
                    else
                    {
                        materialItems[i].Init(-1, null, 0, false);
                        materialItems[i].SetEnable(false);
                        materialItems[i].onClickDel = null;
                        NeedCardInfos[i].SetActive(false);
                    }
                }
                BaseEvolvePlaneView.Init(baseInfo);
                ResultEvolvePlaneView.Init(resultInfo);

                // With all slots freshly emptied, the start button starts disabled until
                // UpdateBtnEnable finds every needed slot filled.
                DisableBtn();
            }
            else
            {
                // Coming back from the selection panel, the slots keep their chosen cards and only
                // the button state is recomputed.
                doNotResetMaterial = false;
                UpdateBtnEnable(star);
            }
        }
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        Init();

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Evolve_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
    }

    public override void HidePanel()
    {
        base.HidePanel();
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    public override IEnumerator ShowPanelPostProcess()
    {
        CheckTutorial();

        yield return null;
    }

    /// <summary>
    /// Called by the selection panel with the slot number it was opened for and the card the user
    /// picked.
    /// </summary>
    public void SetMaterial(int star, PlayingCardItem item)
    {
        SetMaterial(star, item.Key, item.CardData, item.Exp);
    }

    void SetMaterial(int star, int key, PlayingCardInfozData cardData, int exp)
    {
        // Slot numbers are 1-based, so star 2 writes into slot index 1; zero or negative is logged
        // and ignored.
        if (star <= 0)
        {
            DebugEx.LogError("star num error");
            return;
        }

        int idx = star - 1;
        materialItems[idx].Init(key, cardData, exp, false);
        // The button state is not touched here: callers rely on Init's UpdateBtnEnable or call it
        // themselves, as CheckTutorial does.
        NeedCardInfos[idx].SetActive(false);
    }

    private void OnClickMaterialCard(int star)
    {
        // The panel is switched without destroying this one, so slots filled so far survive, and
        // the static star tells the selection panel which star to filter for.
        doNotResetMaterial = true;
        CardEvolveSelectMaterialPanel.SetStar(star);
        MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_EVOLVE_SELECT_MATERIAL);
    }

    public void OnClickedStartEvolveBtn()
    {
        // This money check covers both modes and stops before any request is sent.
        if (UserData.Instance.Money < needMoney)
        {
            CommonPopup.Instance.ShowInsufficientGhemPopup();
            return;
        }

        // Same mode decision as Init: no evolve target means transcend.
        if (baseCardItem.CardData.nEvolveIdx < 0)
        {
            bool isCorrectMaterial = true;
            List<int> invenList = new List<int>();
            List<PlayingCardInfozData> materialCards = new List<PlayingCardInfozData>();
            // Re-reads each required slot from the inventory just before sending, so the request
            // only goes out when every required slot still points at an owned card with exactly
            // the required info index.
            for(int i = 0; i<invenIdx.Length; i++)
            {
                // Slots that need no card are skipped; a missing card or info counts as a wrong
                // material.
                if (nMaterialIdx[i] == -1)
                    continue;
                UserCardData card = UserData.Instance.GetCard(invenIdx[i]);
                PlayingCardInfozData cardData = card == null ? null : GameData.playingCards.GetPlayingCard(card.cardInfoIdx);
                if(cardData == null || cardData.nIdx != nMaterialIdx[i])
                {
                    isCorrectMaterial = false;
                    break;
                }
            }
            if (!isCorrectMaterial)
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Transcend_Start_Btn), LanguageData.UIString(LanguageKey.Evolve_Error_MaterialDesc), () => { }, null, false);
                return;
            }

            List<int> materialIndex = new List<int>();
            materialIndex.Clear();
            // All slots are added in order, including -1 for those needing no card, so the list
            // always has one entry per slot.
            for (int i = 0; i < invenIdx.Length; i++)
            {
                materialIndex.Add(invenIdx[i]);
            }

            LoadingSpinner.Instance.Show();
            // On a successful reply the saved formations are rewritten to use the new card key,
            // and the result panel's static data is set before the switch so its ShowPanel can
            // read it; a failed or unexpected reply only hides the spinner.
            NetworkManager.CardTranscend(baseKey, materialIndex, (p) =>
            {
                LoadingSpinner.Instance.Hide();

                MSGSM_Card_Transcend pp = p as MSGSM_Card_Transcend;
                if (pp != null)
                {
                    if (pp.MSGHeader.bResult)
                    {
                        StartCoroutine(ChangeDeckCard(baseKey, pp.m_Data.nCardIdx));
                        CardEvolveResultPanel.SetEvolveInfo(baseCardItem.CardData, resultCardItem.CardData, materialCards);

                        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_EVLOVE_RESULT);
                    }
                }
            });
        }
        else
        {
            // Evolve mode sends only filled slots, in slot order, pairing each key with its card
            // data for the result screen.
            List<int> materialIndex = new List<int>();
            List<PlayingCardInfozData> materialCards = new List<PlayingCardInfozData>();
            for (int i = 0; i < materialItems.Length; i++)
            {
                if (materialItems[i].Key >= 0)
                {
                    materialIndex.Add(materialItems[i].Key);
                    materialCards.Add(materialItems[i].CardData);
                }
            }

            LoadingSpinner.Instance.Show();
            // The reply is handled exactly as in the transcend branch.
            NetworkManager.CardEvolution(baseKey, materialIndex, (p) =>
            {
                LoadingSpinner.Instance.Hide();

                MSGSM_Player_Evolution pp = p as MSGSM_Player_Evolution;
                if (pp != null)
                {
                    if (pp.MSGHeader.bResult)
                    {
                        StartCoroutine(ChangeDeckCard(baseKey, pp.m_Data.nCardIdx));
                        CardEvolveResultPanel.SetEvolveInfo(baseCardItem.CardData, resultCardItem.CardData, materialCards);

                        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_EVLOVE_RESULT);
                    }
                }
            });
        }
    }

    private void EnableBtn()
    {
        BtnCollider.enabled = true;
        BtnDisableObj.SetActive(false);
    }

    private void DisableBtn()
    {
        BtnCollider.enabled = false;
        BtnDisableObj.SetActive(true);
    }

    /// <summary>
    /// Enables the button only if the first star slots all hold a card; slots beyond star are
    /// ignored, and with star 0 the loop does not run, so the button is enabled.
    /// </summary>
    private void UpdateBtnEnable(int star)
    {
        bool allSelected = true;
        for (int i = 0; i < star; i++)
        {
            if (materialItems[i].CardData == null)
            {
                allSelected = false;
                break;
            }
        }

        if (allSelected)
        {
            EnableBtn();
        }
        else
        {
            DisableBtn();
        }
    }

    /// <summary>
    /// Rewrites every saved formation, replacing this parameter baseKey (which hides the static
    /// field) with resKey and dropping keys of 0 or below, then sends them and yields until the
    /// reply callback fires. Example: [12, 0, 5] with baseKey 5 and resKey 40 becomes [12, 40].
    /// Formations 0 to 4 are sent, so at least five are expected.
    /// </summary>
    public IEnumerator ChangeDeckCard(int baseKey, int resKey)
    {
        List<List<int>> formations = new List<List<int>>();

        for (int i = 0; i < UserData.Instance.Formations.Count; i++)
        {
            List<int> formation = new List<int>();
            for (int m = 0; m < UserData.Instance.Formations[i].Length; m++)
            {
                int key = UserData.Instance.Formations[i][m];
                if (key == baseKey)
                {
                    key = resKey;
                }
                if (key > 0)
                {
                    formation.Add(key);
                }
            }
            formations.Add(formation);
        }

        bool end = false;
        NetworkManager.CardzSet(formations[0], formations[1], formations[2], formations[3], formations[4], (p) =>
        {
            end = true;
        });
        while (!end)
        {
            yield return null;
        }
    }

    private void CheckTutorial()
    {
        if (TutorialUI.TutorialStep == 4)         //트랜센드 시키기
        {
            //재료 선택 버튼을 누르기 위해 여기서 트랜센드 시킬 재료를 컬렉션에서 직접 검색함
            int star1invenIdx = -1;
            int star2invenIdx = -1;
            List<UserCardData> cards = UserData.Instance.Cards;
            // Walks the collection once, putting the first qualifying 1-star card into slot 1 and
            // the first 2-star card into slot 2, and stops as soon as both are found.
            for (int i = 0; i < cards.Count; i++)
            {
                UserCardData orgCard = cards[i];
                PlayingCardInfozData orgCardData = GameData.playingCards.GetPlayingCard(orgCard.cardInfoIdx);
                int orgLevel = GameData.levels.GetLevel(orgCard.exp);
                if (orgLevel < orgCardData.nMaxLevel) continue;       //레벨맥스가 아니면 넘김
                if (UserData.Instance.IsCardInFormation(orgCard.invenIdx)) continue;   //덱에 들어가 있으면 넘김
                if (orgCard.invenIdx == BaseKey) continue;      //선택한 카드면 넘김
                if (UserData.Instance.ExploreCards.Contains(orgCard.invenIdx)) continue;
                if (orgCardData.nStar == 1 && star1invenIdx < 0)
                {
                    SetMaterial(1, orgCard.invenIdx, orgCardData, orgCard.exp);
                    star1invenIdx = orgCard.invenIdx;
                }
                if(orgCardData.nStar == 2 && star2invenIdx < 0)
                {
                    SetMaterial(2, orgCard.invenIdx, orgCardData, orgCard.exp);
                    star2invenIdx = orgCard.invenIdx;
                }
                if(star1invenIdx >= 0 && star2invenIdx>=0)
                {
                    break;
                }
            }
            // The button becomes clickable only if both tutorial slots were filled.
            UpdateBtnEnable(2);

            // The tutorial's click on the start button starts the upgrade, moves the tutorial to
            // step 7 and leaves only the main panel on the navigation stack.
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.TutorialString(LanguageKey.Tutor_19_1), EvolveBtn, new Vector3(0, 90, 0), () =>
            {
                OnClickedStartEvolveBtn();
                TutorialUI.TutorialStep = 7;
                MainMenuPanelManager.Instance.StackClear();
                MainMenuPanelManager.Instance.AddToStack(PanelNames.PANEL_MAIN);
            }));
        }
    }
}
