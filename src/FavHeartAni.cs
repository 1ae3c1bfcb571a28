/*
 * Shows a row of heart sprites whose visible count follows a level, moving the shown count toward
 * a requested target one heart at a time. Update steps __level toward __targetLevel once per
 * updateLevelDelay interval, and __UpdateHeart repaints the sprites from __level and the tint set
 * by Enable or Disable.
 */
using UnityEngine;

public class FavHeartAni : MonoBehaviour
{

    public UIWidget widgetHeart;
    public UISprite[] spriteHeartBackground;
    public UISprite[] spriteHeartForeground;

    public float updateLevelDelay = 0.3f;

    Color __color = new Color(1,1,1);

    float __alpha = 1.0f;
    float __updateTimeLevel = 0f;
    int __targetLevel = 1;
    int __level = 1;

    /// <summary>
    /// Setting level only changes the target, so Update animates toward it; reading it returns the
    /// count currently shown.
    /// </summary>
    [HideInInspector] public int level { get { return __level; } set { __targetLevel = value; } }

    void Start()
    {
    }

	/// <summary>
	/// Jumps straight to forceLevel with no stepping, because current and target become equal and
	/// Update stays idle.
	/// </summary>
	public void SetLevel(int forceLevel)
	{
		__targetLevel = forceLevel;
		__level = forceLevel;
		__UpdateHeart();
	}

    public void Enable()
    {
        __color = new Color(1,1,1);
        __UpdateHeart();
    }

    public void Disable()
    {
        __color = new Color(0.5f, 0.5f, 0.5f);
        __UpdateHeart();
    }

    void Update()
    {
        if (__targetLevel != __level)
        {
            // Zero means no step is pending, so the first mismatched frame only records the start
            // time. With delay 0.3, level 1 and target 3, the level becomes 2 after more than 0.3
            // s, then 3 after another 0.3 s, and the timer returns to zero.
            if (__updateTimeLevel == 0f)
            {
                __updateTimeLevel = Time.time;
            }
            else if (Time.time - __updateTimeLevel > updateLevelDelay)
            {
                if (__targetLevel > __level)
                {
                    __level++;
                }
                else if (__targetLevel < __level)
                {
                    __level--;
                }

                if (__targetLevel == __level)
                {
                    __updateTimeLevel = 0f;
                }
                else
                {
                    __updateTimeLevel = Time.time;
                }

                __UpdateHeart();
            }
        }
    }

    void __UpdateHeart()
    {
        int i = 0;
        // spriteHeartBackground is indexed with the same i, so it must be at least as long as the
        // foreground array; background sprites are recolored but never hidden.
        for (; i < Mathf.Min(__level, spriteHeartForeground.Length); i++)
        {
            spriteHeartForeground[i].gameObject.SetActive(true);
            spriteHeartForeground[i].color = __color;
            spriteHeartForeground[i].alpha = __alpha;
            spriteHeartBackground[i].color = __color;
            spriteHeartBackground[i].alpha = __alpha;
        }

        for (; i < spriteHeartForeground.Length; i++)
        {
            spriteHeartForeground[i].gameObject.SetActive(false);
            spriteHeartForeground[i].color = __color;
            spriteHeartForeground[i].alpha = __alpha;
            spriteHeartBackground[i].color = __color;
            spriteHeartBackground[i].alpha = __alpha;
        }
    }
}
