/*
 * Animates an HP bar and its sprite text toward a new value. SetHP and SetHPNew store a target and
 * a duration, and Update moves cur toward target each frame, calling UpdateUI to redraw. While HP
 * drops, a red bar covers the span being lost. Init sets max and snaps everything to full with no
 * animation, so it must run before SetHP, whose gap divides by max.
 */
using UnityEngine;

public class UIHP : MonoBehaviour
{
    public UISlider slider;
    public UISpriteLabel hpLabel;
    public UISprite RedBar;
    public int barLength;

    public static string HP_LABEL_FORMAT = "H {0}I{1}";
    private static readonly float TIME_DEFAULT = 0.5f;
    private static readonly float MIN_BAR_SPEED = 0.2f;
    private static readonly float MAX_BAR_SPEED = 1f;

    private float target;
    private float cur;
    private float max;

    private float remainTime;

    public UILabel nickLevelLabel;

    private float[] scales = new float[10];

    public void UpdateUI()
    {
        if (slider != null)
        {
            // While HP is falling, this value is overridden below: the slider shows the midpoint
            // of target and cur, and the red bar spans from target to cur.
            slider.value = cur / max;
            if (RedBar != null)
            {
                if (remainTime > 0 && target < cur)
                {
                    Vector3 pos = RedBar.transform.localPosition;
                    // Bar positions assume a bar centered on 0 that runs from -barLength/2 to
                    // +barLength/2. With barLength 200, target 50 and max 100, the red bar starts
                    // at x = 0.
                    pos.x = barLength * ((target / max) - 0.5f);
                    RedBar.transform.localPosition = pos;
                    RedBar.width = ((int)(barLength * (cur - target) / max)) + 1;
                    slider.value = (target + cur) / (2 * max);
                    RedBar.gameObject.SetActive(true);
                }
                else
                {
                    RedBar.gameObject.SetActive(false);
                }
            }
        }

        if (hpLabel != null)
        {
            string curStr = ((int)cur).ToString();
            string maxStr = ((int)max).ToString();

            // The array only grows. Unused trailing entries are ignored, because UISpriteLabel
            // reads only as many scales as there are characters.
            if (scales.Length < 3 + curStr.Length + maxStr.Length)
            {
                scales = new float[3 + curStr.Length + maxStr.Length];
            }

            // The first 3 + curStr.Length characters cover the two leading characters, the current
            // digits and the separator. For cur 85 and max 120 in "H 85I120", indices 0 to 4 get
            // scale 1 and 5 to 7 get 0.7.
            for (int i = 0; i < 3 + curStr.Length; i++)
            {
                scales[i] = 1;
            }

            for (int i = 3 + curStr.Length; i < 3 + curStr.Length + maxStr.Length; i++)
            {
                scales[i] = 0.7f;
            }

            hpLabel.SetText(string.Format(HP_LABEL_FORMAT, curStr, maxStr), scales);
        }
    }

    public void Init(float max)
    {
        this.max = max;
        cur = max;
        target = max;
        remainTime = 0;
        UpdateUI();

        if (UserData.Instance != null)
        {
            nickLevelLabel.text = string.Format("Lv.{0}  {1}", UserData.Instance.Rank, UserData.Instance.Nickname);
        }
    }

    public void SetHP(float cur)
    {
        target = cur;
        float gap = Mathf.Abs(target - this.cur) / max;
        // gap is a fraction of max, so the duration is 0.5 s clamped to between gap and 5 x gap
        // seconds. A 20 percent drop takes 0.5 s, a 5 percent drop takes 0.25 s and an 80 percent
        // drop takes 0.8 s.
        remainTime = Mathf.Clamp(TIME_DEFAULT, gap / MAX_BAR_SPEED, gap / MIN_BAR_SPEED);
        UpdateUI();
    }

    public void SetHPNew(float cur)
    {
        target = cur;
        // The bar restarts from empty and fills up to the new value, with the duration based on
        // the whole target fraction.
        this.cur = 0;
        float gap = target / max;
        remainTime = Mathf.Clamp(TIME_DEFAULT, gap / MAX_BAR_SPEED, gap / MIN_BAR_SPEED);
        UpdateUI();
    }

    private void Update()
    {
        if (remainTime > 0)
        {
            float fDeltaTime = Time.deltaTime;
            if (fDeltaTime > remainTime)
            {
                cur = target;
                remainTime = 0;
            }
            else
            {
                // Each frame covers deltaTime / remainTime of the remaining distance, so cur
                // reaches target exactly as remainTime runs out.
                float ratio = fDeltaTime / remainTime;
                cur = cur * (1 - ratio) + target * ratio;
                remainTime -= fDeltaTime;
            }

            UpdateUI();
        }
        else if (cur != target)
        {
            cur = target;
            UpdateUI();
        }
    }
}
