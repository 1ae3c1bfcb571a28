/*
 * Fills one stage row in the stage list and reports taps to a delegate supplied by the caller.
 * InitQuest stores stageId and the delegate, then sets the name, stage number, lock overlay and
 * element balls. OnClicked passes the stored stageId to that delegate, so a tap does nothing until
 * InitQuest has given the row a delegate.
 */
using UnityEngine;

using System.Collections.Generic;

public class QuestItem : MonoBehaviour {
    public UILabel NameLabel;
    public UILabel RemainTimeLabel;
    public UILabel EventLabel;
    public UILabel StageLabel;
    public GameObject EventObj;
    public UISprite[] ElementalSprites;
    public UITexture GirlTexture;
    public GameObject disableObj;
    public UISprite ClearSprite;
    static readonly string EmptyElementalSprite = "ability07";

    /// <summary>
    /// The callback receives the tapped row's stage id.
    /// </summary>
    public delegate void OnClickDel(int stageId);

    private int stageId = -1;
    public OnClickDel onClickDel;

    public void InitQuest(int stageId, string name, List<Elemental> elementals, OnClickDel del) {
        this.stageId = stageId;
        NameLabel.text = name;
        EventObj.SetActive(false);

        if (StageLabel != null) {
            if (GlobalVariables.Instance.MissionType == MissionType.SingleMission) {
                // The stage number restarts with each act. With a StagePerAct of 10, stage 13
                // shows ((13-1)%10)+1 = 3, and stage 10 shows 10.
                StageLabel.text = string.Format(LanguageData.UIString(LanguageKey.Stage_Num_Format), ((stageId - 1) % LAUtils.StagePerAct) + 1);
            }
            else {
                StageLabel.text = string.Empty;
            }
        }

		if (disableObj != null) {
			if (GlobalVariables.Instance.MissionType == MissionType.SingleMission) {
				// Single-mission stages past the user's StageId get the overlay; the current stage
				// and earlier ones do not.
				if (UserData.Instance.StageId < stageId)
				{
					disableObj.SetActive(true);
				} else {
					disableObj.SetActive(false);
				}
			} else {
				disableObj.SetActive(false);
			}
		}

        onClickDel = del;

        // Element balls fill the slots in order and pulse. The remaining slots show the empty
        // sprite with no tween.
        for (int i=0; i<ElementalSprites.Length; ++i) {
            if (i < elementals.Count) {
                ElementalSprites[i].spriteName = ElementalHelper.ElementalBallSpriteName(elementals[i]);
                ElementalSprites[i].GetComponent<TweenScale>().enabled = true;
            }
            else {
                ElementalSprites[i].spriteName = EmptyElementalSprite;
                ElementalSprites[i].GetComponent<TweenScale>().enabled = false;
            }
        }
    }

    public void OnClicked() {
        if (onClickDel != null) {
            // On click the label shows the same wrapped number as in InitQuest; StageLabel may be
            // unset, as in InitQuest.
            if (StageLabel != null && GlobalVariables.Instance.MissionType == MissionType.SingleMission) {
                StageLabel.text = string.Format(LanguageData.UIString(LanguageKey.Stage_Num_Format), ((stageId - 1) % LAUtils.StagePerAct) + 1);
            }
            onClickDel(this.stageId);
        }
    }
}
