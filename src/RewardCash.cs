/*
 * Shows a cash reward: the amount as text and an icon chosen by rounding the amount up to the
 * nearest tier in moneyChunks, with a dimmed look when disabled.
 */
using UnityEngine;

public class RewardCash : MonoBehaviour {
    public UILabel valueLabel;
    public UISprite sprite;

    Color labelColor = new Color(1f, 1f, 0f);
    int[] moneyChunks = new int[] { 1, 6, 15, 30, 50, 100 };

    void Start()
    {
        // Keeps the label's own color so that enabling restores it; disabling halves each channel.
        labelColor = valueLabel.color;
    }

    string CashTypeFormat(int value)
    {
        return string.Format("ms_item_cash{0}", value);
    }
    public void SetEnable(bool enable)
    {
        if (enable)
        {
            valueLabel.color = labelColor;
            sprite.color = Color.white;
        }
        else
        {
            valueLabel.color = new Color(labelColor.r/2f, labelColor.g/2f, labelColor.b/2f);
            sprite.color = Color.gray;
        }
    }

    public void SetValue(int value)
    {
        valueLabel.text = value.ToString();
        int idx = 0;
        // Picks the smallest tier that is at least value, or the largest tier if none is; e.g. 10
        // gives 15, 200 gives 100 and 0 gives 1.
        for (int i = 0; i < moneyChunks.Length; i++)
        {
            if (value <= moneyChunks[i])
            {
                idx = moneyChunks[i];
                break;
            }
            if (i == moneyChunks.Length - 1)
            {
                idx = moneyChunks[i];
            }
        }
        sprite.spriteName = CashTypeFormat(idx);
    }

}
