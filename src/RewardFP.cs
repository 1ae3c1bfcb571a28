/*
 * Shows an FP reward amount and greys the label and the optional icon when disabled.
 */
using UnityEngine;

public class RewardFP : MonoBehaviour {
    public UILabel valueLabel;
    public UISprite fpSprite;
    public void SetEnable(bool enable)
    {
        if (enable)
        {
            valueLabel.color = Color.white;
            // The icon may be unassigned, so it is tinted only when present.
            if (fpSprite)
            {
                fpSprite.color = Color.white;
            }
        }
        else
        {
            valueLabel.color = Color.gray;
            if (fpSprite)
            {
                fpSprite.color = Color.gray;
            }
        }
    }

    public void SetValue(int value)
    {
        valueLabel.text = value.ToString();
    }
}
