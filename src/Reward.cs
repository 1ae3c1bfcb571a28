/*
 * Pairs a plain reward record with a widget that displays it. RewardData holds a type code, an
 * index, an amount and an optional item index. Reward.SetReward reads the type and turns on the
 * one child view that matches it (card, money, cash, FP, reward box or item icon) while turning
 * the rest off. SetEnable dims or restores the child views together and shrinks the widget when
 * disabled.
 */
using UnityEngine;

public class RewardData {
    /// <summary>
    /// Values of type as the reward widgets read them.
    /// </summary>
    public static class RewardType
    {
        public const int COIN = 2;
        public const int CB = 3;
    }

    public int type;
    public int idx;
    public int amount;
	/// <summary>
	/// Read only for item rewards, where it picks the icon; it is -1 when not given.
	/// </summary>
	public int itemIdx;

    public RewardData(int type, int idx, int amount, int itemIdx = -1)
    {
        this.type = type;
        this.idx = idx;
        this.amount = amount;
		this.itemIdx = itemIdx;
    }
}

public class Reward : MonoBehaviour {
    public PlayingCardItem card;
    public RewardMoney money;
    public RewardCash cash;
    public RewardFP fp;
    public RewardRewardBox rewardBox;
	public GameObject RewardItemObj;
	public UISprite RewardItemSprite;

    public void SetReward(RewardData reward)
    {
        if (reward == null)
        {
            DebugEx.LogError("Null Reward");
            return;
        }
        // Each known type branch activates its own view and hides all others before filling it, so
        // a reused widget shows nothing left over from its previous reward.
        if (reward.type == (int)RewardType.Card)
        {
            card.gameObject.SetActive(true);
			RewardItemObj.SetActive(false);
            money.gameObject.SetActive(false);
            cash.gameObject.SetActive(false);
            fp.gameObject.SetActive(false);
            rewardBox.gameObject.SetActive(false);
            // Here idx is the playing card index; the other arguments are passed as fixed values.
            card.Init(-1, GameData.playingCards.GetPlayingCard(reward.idx), 0, false);
        }
        else if (reward.type == (int)RewardType.Ghem)
        {
            card.gameObject.SetActive(false);
			RewardItemObj.SetActive(false);
            money.gameObject.SetActive(true);
            cash.gameObject.SetActive(false);
            fp.gameObject.SetActive(false);
            rewardBox.gameObject.SetActive(false);
            // For the money, cash and FP types only amount is read and idx is ignored.
            money.SetValue(reward.amount);
        }
        else if (reward.type == (int)RewardType.Cash)
        {
            card.gameObject.SetActive(false);
			RewardItemObj.SetActive(false);
            money.gameObject.SetActive(false);
            cash.gameObject.SetActive(true);
            fp.gameObject.SetActive(false);
            rewardBox.gameObject.SetActive(false);
            cash.SetValue(reward.amount);
        }
        else if (reward.type == (int)RewardType.FP)
        {
            card.gameObject.SetActive(false);
			RewardItemObj.SetActive(false);
            money.gameObject.SetActive(false);
            cash.gameObject.SetActive(false);
            fp.gameObject.SetActive(true);
            rewardBox.gameObject.SetActive(false);
            fp.SetValue(reward.amount);
        }
        else if (reward.type == (int)RewardType.RewardBox)
        {
            card.gameObject.SetActive(false);
			RewardItemObj.SetActive(false);
            money.gameObject.SetActive(false);
            cash.gameObject.SetActive(false);
            fp.gameObject.SetActive(false);
            // Reward boxes are shown with no value set.
            rewardBox.gameObject.SetActive(true);
        }
		else if(reward.type == (int)RewardType.Item) {
			card.gameObject.SetActive(false);
			money.gameObject.SetActive(false);
			cash.gameObject.SetActive(false);
			fp.gameObject.SetActive(false);
			rewardBox.gameObject.SetActive(false);

			RewardItemObj.SetActive(true);
			// Item rewards use itemIdx, not idx, to pick the icon.
			RewardItemSprite.spriteName = GlobalVariables.GetItemIconSpriteName(reward.itemIdx);
		}
        else
        {
			// Unknown types hide the five fixed views and log an error; RewardItemObj is left in
			// whatever state it had.
			card.gameObject.SetActive(false);
            money.gameObject.SetActive(false);
            cash.gameObject.SetActive(false);
            fp.gameObject.SetActive(false);
            rewardBox.gameObject.SetActive(false);
            DebugEx.LogError("unknown Type");
        }
    }

    /// <summary>
    /// Only the five fixed child views are dimmed here, not RewardItemObj; a disabled widget also
    /// shrinks to 90 percent in x and y.
    /// </summary>
    public void SetEnable(bool enable)
    {
        card.SetEnable(enable);
        money.SetEnable(enable);
        cash.SetEnable(enable);
        fp.SetEnable(enable);
        rewardBox.SetEnable(enable);
        if (enable)
        {
            this.transform.localScale = Vector3.one;
        }
        else
        {
            this.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
        }
    }
}
