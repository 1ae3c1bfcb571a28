/*
 * Shows the outcome of an evolve or transcend. The evolve panel stores the base, result and
 * material info statically through SetEvolveInfo before switching here. ShowPanel fills the card
 * items from that info, locks the tabs, back navigation and user info bar, and starts
 * ShowEvolveAnimation. That coroutine waits for the result animation and then the star animation,
 * passes the result card to the card info panel and switches to it, restoring back navigation
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CardEvolveResultPanel : BasePanel
{
    public BigPlayingCardItem evolveBaseCardItem;
    public BigPlayingCardItem evolveResultCardItem;
    public PlayingCardItem[] materialCardItems;

    public AudioClip resultSound;
    public Animation evolveResultAnim;
    public GameObject evolveResultObject;
    private struct EvolveInfo
    {
        public PlayingCardInfozData baseCardData;
        public PlayingCardInfozData resultCardData;
        public List<PlayingCardInfozData> materialCardDataList;
    }

    /// <summary>
    /// Static so it can be filled before this panel is shown; InitEvolveInfoz dereferences all
    /// three fields, so SetEvolveInfo must have run first.
    /// </summary>
    private static EvolveInfo evolveInfo;

    public static void SetEvolveInfo(PlayingCardInfozData baseCardData, PlayingCardInfozData retCardData, List<PlayingCardInfozData> materialCardDataList)
    {
        evolveInfo.baseCardData = baseCardData;
        evolveInfo.resultCardData = retCardData;
        evolveInfo.materialCardDataList = materialCardDataList;
    }

    Tutorial tutorialType = Tutorial.Tutorial_None;

    public override void ShowPanel()
    {
        base.ShowPanel();

        MainMenuPanelManager.Instance.EnableTabBtns(false);
        MainMenuPanelManager.Instance.EnableChangePrevPanel = false;
        UserInfoUI.Instance.SetEnable(false);

        InitEvolveInfoz();

        // Step 5 is mapped here, and the check after the animation looks for the same Tutorial_5.
        tutorialType = Tutorial.Tutorial_None;
        if (TutorialUI.TutorialStep == 5)
        {
            tutorialType = Tutorial.Tutorial_5;
        }

        StartCoroutine(ShowEvolveAnimation());
    }

    public override void HidePanel()
    {
        base.HidePanel();

        MainMenuPanelManager.Instance.EnableTabBtns(true);
        UserInfoUI.Instance.SetEnable(true);

        evolveResultObject.SetActive(false);
    }

    public override IEnumerator ShowPanelPostProcess()
    {
        yield return null;
    }

    public void InitEvolveInfoz()
    {
        // Both big items are keyed by the card info index and show the info's own exp, not values
        // from the user's inventory entry.
        evolveBaseCardItem.Init(evolveInfo.baseCardData.nIdx, evolveInfo.baseCardData, evolveInfo.baseCardData.nExp);
        evolveBaseCardItem.IsLongTouch(false);
        evolveBaseCardItem.showStar();
        evolveResultCardItem.Init(evolveInfo.resultCardData.nIdx, evolveInfo.resultCardData, evolveInfo.resultCardData.nExp);

        for (int i = 0; i < materialCardItems.Length; i++)
        {
            materialCardItems[i].Init(-1, null, 0, false);
        }

        // Every slot is cleared first, then at most as many materials as there are slots are
        // shown; with 3 materials and 5 slots, slots 3 and 4 stay empty.
        int min = Mathf.Min(evolveInfo.materialCardDataList.Count, materialCardItems.Length);
        for (int i = 0; i < min; i++)
        {
            materialCardItems[i].Init(-1, evolveInfo.materialCardDataList[i], evolveInfo.materialCardDataList[i].nExp, false);
        }
    }

    public IEnumerator ShowEvolveAnimation()
    {
        evolveResultObject.SetActive(true);
        evolveResultAnim.Play();

        // Polls once per frame until the animation stops, and only then plays the sound and the
        // star animation.
        while (evolveResultAnim.isPlaying)
        {
            yield return null;
        }
        AudioManager.Instance.playSoundEffect(resultSound, 1.0f);
        evolveResultCardItem.PlayStarAnimation();

        while (evolveResultCardItem.isStarAnimationPlay) yield return null;
        CardInfoPanel.UpdateInfo(evolveResultCardItem.Key, evolveResultCardItem.CardData, evolveResultCardItem.Exp, false);
        // Back navigation is re-enabled before leaving, because ShowPanel turned it off and
        // HidePanel does not restore it.
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_INFO);
        // Uses the step captured in ShowPanel, not the step current at this point.
        if(tutorialType == Tutorial.Tutorial_5)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.UIString(LanguageKey.Tutorial_New_8), null, Vector3.zero, () =>
            {
                MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
            }));
        }
        
        yield return null;
    }
}
