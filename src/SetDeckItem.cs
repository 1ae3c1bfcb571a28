/*
 * Each row in the set-deck list shows one set-deck skill: a coloured title combining skill name
 * and effect, its index, a class icon with matching background sprites, and the deck's cards. Each
 * card slot is shown or hidden depending on whether the skill defines a card there, and each shown
 * card is dimmed when the user does not own it. Start resets the cached skill and card indices to
 * -1, and UpdateInfo fills everything from a SetDeckSkill.
 */
using UnityEngine;

public class SetDeckItem : cUIScrollListBase
{
    [HideInInspector]public int skillIdx;
    [HideInInspector]public string skillName;
    [HideInInspector]public string skillEffectDesc;

    public UILabel			labelTitle;
    public UILabel			labelIdx;
    public UISprite			spriteClass;

    [HideInInspector]public Color FontGoldColor = new Color(155.0f/255.0f, 129.0f/255.0f, 40.0f/255.0f);
    [HideInInspector]public Color FontGrayColor = new Color(132.0f/255.0f, 132.0f/255.0f, 132.0f/255.0f);
    [HideInInspector]public Color FontWhilteColor = new Color(255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f);

    /// <summary>
    /// Sized to GlobalVariables.CardCountInDeck. Reset fills it with -1.
    /// </summary>
    [HideInInspector]public int[] cardIdx = new int[GlobalVariables.CardCountInDeck];

    public UISprite[]       	spriteBg                    = new UISprite[2];
	public UISprite[]  			spriteArea                  = new UISprite[2];

    /// <summary>
    /// UpdateInfo indexes this array up to CardCountInDeck, so every slot must be assigned a
    /// PlayingCardItem.
    /// </summary>
    public PlayingCardItem[]    playingCardItem = new PlayingCardItem[GlobalVariables.CardCountInDeck];

    /// <summary>
    /// Uses NGUI colour markup to colour the skill name. For example, name "A" and description "B"
    /// give "[ffaa00]A[-] - B".
    /// </summary>
    public string title { get { return string.Format("[ffaa00]{0}[-] - {1}", skillName, skillEffectDesc); } }

	void Start ()
    {
        Reset();
	}

    private void Reset()
    {
        skillIdx = -1;
        skillName = string.Empty;
        skillEffectDesc = string.Empty;
        for (int i = 0; i < GlobalVariables.CardCountInDeck; i++)
        {
            cardIdx[i] = -1;
        }
    }

    /// <summary>
    /// A null skill leaves the row as it was.
    /// </summary>
    public void UpdateInfo(SetDeckGameData.SetDeckSkill setDeckSkill)
    {
        if (setDeckSkill == null)
            return;

        skillIdx = setDeckSkill.SkillIdx;
        skillName = setDeckSkill.GetNameString();
        skillEffectDesc = setDeckSkill.GetDescString();

        labelTitle.text = title;
        labelIdx.text = setDeckSkill.SkillIdx.ToString();
        
        // Classes 0–2 share the same background and area sprites and differ only in the class
        // icon, while class 3 uses its own pair. Any other class leaves the previous sprites in
        // place.
        switch (setDeckSkill.Class)
        {
            case 0:
                spriteClass.spriteName = "LAreward_tb";
                spriteBg[0].spriteName = "ms_setdeck_bg3";
                spriteBg[1].spriteName = "ms_setdeck_bg3";
                spriteArea[0].spriteName = "ms_setdeck_bg4";
                spriteArea[1].spriteName = "ms_setdeck_bg4";
                break;
            case 1:
                spriteClass.spriteName = "LAreward_ta";
                spriteBg[0].spriteName = "ms_setdeck_bg3";
                spriteBg[1].spriteName = "ms_setdeck_bg3";
                spriteArea[0].spriteName = "ms_setdeck_bg4";
                spriteArea[1].spriteName = "ms_setdeck_bg4";
                break;
            case 2:
                spriteClass.spriteName = "LAreward_ts";
                spriteBg[0].spriteName = "ms_setdeck_bg3";
                spriteBg[1].spriteName = "ms_setdeck_bg3";
                spriteArea[0].spriteName = "ms_setdeck_bg4";
                spriteArea[1].spriteName = "ms_setdeck_bg4";
                break;
            case 3:
                spriteClass.spriteName = "LAreward_tss";
                spriteBg[0].spriteName = "ms_setdeck_bg2";
                spriteBg[1].spriteName = "ms_setdeck_bg2";
                spriteArea[0].spriteName = "ms_setdeck_bg1";
                spriteArea[1].spriteName = "ms_setdeck_bg1";
                break;
            default:
                break;
        }

        for (int i = 0; i < GlobalVariables.CardCountInDeck; ++i)
        {
            // A card index of -1 or below marks an empty slot, and its card object is hidden.
            if (setDeckSkill.GetCardIdx(i) > -1)
            {
                playingCardItem[i].Init(-1, GameData.playingCards.GetPlayingCard(setDeckSkill.GetCardIdx(i)));
                playingCardItem[i].gameObject.SetActive(true);

                // 유저가 보유한 경우
                if (UserData.Instance.GetInvenIdxByCardIdx(setDeckSkill.GetCardIdx(i)) > -1)
                {
                    playingCardItem[i].disableSprite.gameObject.SetActive(false);
                }                    
                else
                {
                    playingCardItem[i].disableSprite.gameObject.SetActive(true);
                }
            }
            else
            {
                playingCardItem[i].gameObject.SetActive(false);
            }
        }
    }
}
