/*
 * Draws a string as a row of atlas sprites, one child UISprite per character, each named prefix
 * plus the character. SetText grows the sprite pool as needed and never shrinks it, hiding the
 * surplus. It gives each character a scale and a width, then positions them left to right so the
 * row as a whole honors the chosen pivot. Spaces and characters with no atlas sprite take space
 * but are not drawn.
 */
using UnityEngine;

public class UISpriteLabel : MonoBehaviour
{
    public UIWidget.Pivot pivot;
    public UIAtlas atlas;
    public int depth;
    public int spaceWidth;
    public int XMargin;
    public int maxLength = 20;
    public string prefix = "LA_BAR_HP_";

    /// <summary>
    /// The pool, realScales and widths are reallocated together, so all three always have the same
    /// length.
    /// </summary>
    private UISprite[] sprites = new UISprite[0];
    private float[] realScales;
    private float[] widths;

    public void SetText(string text)
    {
        SetText(text, new float[0]);
    }

    public void SetText(string text, float[] scales)
    {
        // Characters past maxLength are not drawn.
        int len = Mathf.Min(text.Length, maxLength);

        // 기존에 만들어진 문자보다 긴 경우에는 추가로
        // 만들어줘야 함.
        if (len > sprites.Length)
        {
            UISprite[] newSprites = new UISprite[len];
            realScales = new float[len];
            widths = new float[len];

            for (int i = 0; i < sprites.Length; i++)
            {
                newSprites[i] = sprites[i];
            }


            for (int i = sprites.Length; i < len; i++)
            {
                // Atlas, depth and layer are copied only when a sprite is created. Changing these
                // fields later does not affect sprites already in the pool.
                GameObject obj = new GameObject(i.ToString());
                obj.layer = gameObject.layer;
                obj.transform.parent = transform;
                newSprites[i] = obj.AddComponent<UISprite>();
                newSprites[i].atlas = atlas;
                newSprites[i].depth = depth;
            }

            sprites = newSprites;
        }


        int sLen = Mathf.Min(len, scales.Length);

        for (int i = 0; i < sLen; i++)
        {
            realScales[i] = scales[i];
        }

        // Missing scales repeat the last given scale, and an empty array means scale 1. Scales [1,
        // 0.7] for five characters give 1, 0.7, 0.7, 0.7, 0.7.
        float lastScale = scales.Length == 0 ? 1 : scales[scales.Length - 1];

        for (int i = sLen; i < len; i++)
        {
            realScales[i] = lastScale;
        }

        // 이제 각각의 문자들은 sprites에 존재
        // 의도된 문자로 바꿈
        float totalWidth = 0;
        for (int i = 0; i < len; i++)
        {
            string spriteName = prefix + text[i];
            UISpriteData data = sprites[i].atlas.GetSprite(spriteName);
            // A space is measured before the sprite lookup result is used, so it always takes
            // spaceWidth times its scale even if the atlas has a sprite with that name.
            if (text[i] == ' ')
            {
                widths[i] = spaceWidth * realScales[i];
                totalWidth += widths[i];
                sprites[i].gameObject.SetActive(false);
            }
            else if (data != null)
            {
                sprites[i].spriteName = spriteName;
                sprites[i].MakePixelPerfect();
                sprites[i].transform.localScale = new Vector3(realScales[i], realScales[i], 1);
                widths[i] = sprites[i].width * realScales[i];
                totalWidth += widths[i];
                sprites[i].gameObject.SetActive(true);
            }
            else
            {
                // A character with no sprite adds zero width but still receives a margin on each
                // side in the layout.
                widths[i] = 0;
                sprites[i].gameObject.SetActive(false);
            }


            // Adding a margin only after the first character gives len - 1 margins, which matches
            // the spacing used in the placement loop.
            if (i != 0)
            {
                totalWidth += XMargin;
            }
        }

        // 나머지를 지움
        for (int i = len; i < sprites.Length; i++)
        {
            widths[i] = 0;
            sprites[i].gameObject.SetActive(false);
        }


        // 정렬시킴
        float startX = 0;
        UIWidget.Pivot realPivot = UIWidget.Pivot.Left;

        // Right and center pivots are converted to left-anchored pivots with a negative start, so
        // the sprites still grow rightward while the row ends at, or is centered on, x = 0.
        if (pivot == UIWidget.Pivot.Left
            || pivot == UIWidget.Pivot.TopLeft
            || pivot == UIWidget.Pivot.BottomLeft)
        {
            startX = 0;
            realPivot = pivot;
        }
        else if (pivot == UIWidget.Pivot.Right)
        {
            startX = -totalWidth;
            realPivot = UIWidget.Pivot.Left;
        }
        else if (pivot == UIWidget.Pivot.TopRight)
        {
            startX = -totalWidth;
            realPivot = UIWidget.Pivot.TopLeft;
        }
        else if (pivot == UIWidget.Pivot.BottomRight)
        {
            startX = -totalWidth;
            realPivot = UIWidget.Pivot.BottomLeft;
        }
        else if (pivot == UIWidget.Pivot.Center)
        {
            startX = -totalWidth / 2;
            realPivot = UIWidget.Pivot.Left;
        }
        else if (pivot == UIWidget.Pivot.Top)
        {
            startX = -totalWidth / 2;
            realPivot = UIWidget.Pivot.TopLeft;
        }
        else if (pivot == UIWidget.Pivot.Bottom)
        {
            startX = -totalWidth / 2;
            realPivot = UIWidget.Pivot.BottomLeft;
        }

        // Widths 10 and 12 with an XMargin of 2 give a totalWidth of 24. With a Center pivot the
        // sprites sit at -12 and 0.
        for (int i = 0; i < len; i++)
        {
            sprites[i].pivot = realPivot;
            sprites[i].transform.localPosition = new Vector3(startX, 0, 0);
            startX += widths[i];
            startX += XMargin;
        }
    }
}
