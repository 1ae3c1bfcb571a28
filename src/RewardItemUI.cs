/*
 * Two reward widgets that show a reward as available or greyed out. RewardMoney also shows an
 * amount and picks an icon matched to its size.
 */
using UnityEngine;

public class RewardMoney : MonoBehaviour {
    public UILabel valueLabel;
    public UISprite sprite;

    /// <summary>
    /// Used only until Start replaces it with the label's own color, which SetEnable restores or
    /// halves.
    /// </summary>
    Color labelColor = new Color(0.9058824f, 0.7294118f, 0.0f);

    readonly int[] moneyChunks = { 1000, 5000, 10000, 50000, 100000, 500000 };

    void Start() {
        labelColor = valueLabel.color;
    }

    string MoneyTypeFormat(int value) {
        return string.Format("ms_item_ghem{0}", value);
    }

    public void SetEnable(bool enable) {
        if (enable) {
            valueLabel.color = labelColor;
            sprite.color = Color.white;
        }
        else {
            valueLabel.color = new Color(labelColor.r / 2, labelColor.g / 2, labelColor.b / 2);
            sprite.color = Color.gray;
        }
    }

    public void SetValue(int value) {

        valueLabel.text = value.ToString();

        int id = 0;

        // Picks the smallest chunk at least as large as value, capped at the last chunk. For
        // example, 800 gives 1000, 3000 gives 5000, and 700000 gives 500000.
        for (int i = 0; i < moneyChunks.Length; ++i) {
            if (value <= moneyChunks[i]) {
                id = moneyChunks[i];
                break;
            }
            else if (i == moneyChunks.Length - 1) {
                id = moneyChunks[i];
            }
        }

        sprite.spriteName = MoneyTypeFormat(id);
    }
}

public class RewardRewardBox : MonoBehaviour {
    public UISprite sprite;

    public void SetEnable(bool enable) {
        if (enable) {
            sprite.color = Color.white;
        }
        else {
            sprite.color = Color.gray;
        }
    }
}
