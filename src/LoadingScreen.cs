/*
 * Full-screen loading view reached through CommonUI. Each Show rebuilds the content: the
 * background, a random tip, one randomly chosen featured card with its names and weapon
 * descriptions, and the other card slots filled from the remaining loading cards. It then appears
 * with the progress bar at zero. Callers feed progress through UpdateProgress and close the view
 * with Hide.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LoadingScreen : MonoBehaviour
{
    public static LoadingScreen Instance
    {
        get
        {
            return CommonUI.Instance.LoadingScreen;
        }
    }

    private static readonly string backgroundString = "Textures/Loading/ms_loadingbg";

    public GameObject obj;
    public UIProgressBar progressBar;
    public UITexture background;
    public GameObject cardFlar;

    public UILabel girlNameLabel;
    public UILabel planeNameLabel;

    public UILabel weaponTitleLabel;
    public UILabel weaponDescLabel;

    public UILabel subweaponTitleLabel;
    public UILabel subweaponDescLabel;

    public UILabel tipLabel;

    public BigPlayingCardItem mainCardItem;

    public List<BigPlayingCardItem> otherCardItems = new List<BigPlayingCardItem>();

    public void Start()
    {
        weaponTitleLabel.text = LanguageData.UIString(LanguageKey.Loading_WeaponType_Title_0);
        subweaponTitleLabel.text = LanguageData.UIString(LanguageKey.Loading_WeaponType_Title_1);
    }

    private void Init()
    {
        background.mainTexture = Resources.Load(backgroundString) as Texture;

        tipLabel.text = LanguageData.GetRandomGameTipstring();

        // Integer Random.Range excludes its maximum, so the featured index runs from 0 to Size−2.
        int mainIdx = UnityEngine.Random.Range(0, GameData.LoadingCardInfoz.Size - 1);
        PlayingCardInfozData aPlayingCard = GameData.playingCards.GetPlayingCard(GameData.LoadingCardInfoz.GetCardIdx(mainIdx));
        planeNameLabel.text = LanguageData.CardName(aPlayingCard.nName_Idx);
        girlNameLabel.text = LanguageData.GirlName(aPlayingCard.nGirlIdx);

        weaponDescLabel.text = LanguageData.UIString(GameData.LoadingCardInfoz.GetWeaponDescKey(mainIdx));
        subweaponDescLabel.text = LanguageData.UIString(GameData.LoadingCardInfoz.GetSubWeaponDescKey(mainIdx));

        mainCardItem.Init(-1, aPlayingCard);
        mainCardItem.SetEnable(true);
		mainCardItem.showStar();

        // Lists every loading card except the featured one, then fills the other slots from a
        // random start (0 to Count−2), wrapping to the beginning; e.g. with 4 entries, start 3 and
        // three slots, the slots get entries 3, 0 and 1.
        List<int> cardlist = new List<int>();
        for (int i = 0; i < GameData.LoadingCardInfoz.Size; i++)
        {
            if (mainIdx == i)
            {
                continue;
            }
            cardlist.Add(GameData.LoadingCardInfoz.GetCardIdx(i));
        }
        int cardIdx = UnityEngine.Random.Range(0, cardlist.Count - 1);

        for (int i = 0; i < otherCardItems.Count; i++)
        {
            aPlayingCard = GameData.playingCards.GetPlayingCard(cardlist[cardIdx]);           
            otherCardItems[i].Init(-1, aPlayingCard);
            otherCardItems[i].SetEnable(false);
			otherCardItems[i].showStar();

            if (cardIdx >= cardlist.Count - 1)
            {
                cardIdx = 0;
            }
            else
            {
                cardIdx++;
            }
        }
    }

    /// <summary>
    /// Init runs on every Show, so each loading pass picks new cards and a new tip.
    /// </summary>
    public void Show()
    {
        Init();
        obj.SetActive(true);
        progressBar.value = 0;
    }

    public void UpdateProgress(float progress)
    {
        progressBar.value = progress;
    }

    public void Hide()
    {
        obj.SetActive(false);
    }
}
