/*
 * One stage marker in the challenge stage list. SetClear, SetNow and SetUnknown each record the
 * stage number and switch the marker's objects, sprite, colour and pulsing scale tween to that
 * state, and SetBoss shows the boss texture. A click reports the stage through OnClickDel.
 */
using UnityEngine;

public class ChallengeStageItem : MonoBehaviour
{
	public GameObject	clearObj;
	public GameObject	unknownObj;
	public GameObject	nowObj;

	public UISprite		nowSprite;
	public TweenScale	nowTweenScale;

	public UILabel		numLabel;
	public UITexture	bossTexture;


	public int			stageNum;
	public voidDelArgInt		OnClickDel;

	public delegate void		voidDelArgInt(int s);




	public void SetClear(int stageNum)
	{
		this.stageNum = stageNum;

		clearObj.SetActive(true);
		unknownObj.SetActive(false);
		
		nowSprite.spriteName = "ms_challenge_icon1";
		nowSprite.color = GlobalVariables.SelectColor;
		nowTweenScale.enabled = false;

		numLabel.text = stageNum.ToString();

	}
	public void SetNow(int stageNum)
	{
		this.stageNum = stageNum;

		clearObj.SetActive(false);
		unknownObj.SetActive(false);
		
		nowSprite.spriteName = "ms_challenge_icon2";
		nowSprite.color = GlobalVariables.SelectColor;
		nowTweenScale.enabled = true;

		numLabel.text = stageNum.ToString();
	}
	public void SetUnknown(int stageNum)
	{
		this.stageNum = stageNum;

		clearObj.SetActive(false);
		unknownObj.SetActive(true);

		nowSprite.spriteName = "ms_challenge_icon1";
		nowSprite.color = GlobalVariables.DefaultColor;
		nowTweenScale.enabled = false;

		numLabel.text = stageNum.ToString();
	}

	public void SetBoss(int bossIdx, int i)
	{
		// A negative index clears the texture.
		if(bossIdx >= 0)
		{
			bossTexture.mainTexture = ResourceManager.Instance.BossPlaneTexture(bossIdx);
		}
		else
		{
			bossTexture.mainTexture = null;
		}

	}


	public void	OnClicked()
	{
		// GlobalVariables.ChallengeStage is set only when a listener is attached. It is set before
		// the listener runs, so the listener can read the new value.
		if(OnClickDel != null)
		{
			GlobalVariables.ChallengeStage = stageNum;
			OnClickDel(stageNum);
		}
	}
}
