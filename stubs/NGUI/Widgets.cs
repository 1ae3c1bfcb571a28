// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UIAtlas, UISpriteData, UIPanel, AnimatedAlpha): they keep their state; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Something placed on the UI that may be anchored to another object's edges.</summary>
public class UIRect : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    public Transform cachedTransform { get { return transform; } }

    public virtual float alpha { get; set; } = 1f;

    /// <summary>Anchors only keep their settings here: there is no screen to lay them out on.</summary>
    public void UpdateAnchors() { }

    /// <summary>Sets every anchor's target (null unanchors it).</summary>
    public void SetAnchor(Transform t)
    {
        leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
    }
}

/// <summary>A rectangle of the UI with a colour, a depth and a size around its pivot.</summary>
public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public delegate void OnDimensionsChanged();
    public OnDimensionsChanged onChange;

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }

    public int width
    {
        get { return mWidth; }
        set { if (mWidth != value) { mWidth = value; if (onChange != null) onChange(); } }
    }

    public int height
    {
        get { return mHeight; }
        set { if (mHeight != value) { mHeight = value; if (onChange != null) onChange(); } }
    }

    /// <summary>The pivot's place in the rectangle: (0,0) bottom left to (1,1) top right.</summary>
    Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }

    /// <summary>The four corners in world space: bottom left, top left, top right, bottom right.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
            float x1 = x0 + mWidth, y1 = y0 + mHeight;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(x0, y0, 0f), t.TransformPoint(x0, y1, 0f),
                t.TransformPoint(x1, y1, 0f), t.TransformPoint(x1, y0, 0f)
            };
        }
    }

    public virtual void MakePixelPerfect() { }

    public void MarkAsChanged() { }
}

/// <summary>A text widget.</summary>
public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
    public int fontSize = 16;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public bool applyGradient;

    /// <summary>With no font to measure, the size stays as set.</summary>
    public void AssumeNaturalSize() { }
}

/// <summary>A widget showing one sprite of an atlas.</summary>
public class UISprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

    public UIAtlas atlas;
    public string spriteName;
    public Type type = Type.Simple;
    public FillDirection fillDirection = FillDirection.Radial360;
    public float fillAmount = 1f;
    public bool invert;

    /// <summary>Takes the size of the sprite as the atlas lists it.</summary>
    public override void MakePixelPerfect()
    {
        UISpriteData sd = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sd == null) return;
        width = sd.width;
        height = sd.height;
    }
}

/// <summary>A widget showing a texture.</summary>
public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

/// <summary>One sprite's place in an atlas.</summary>
[Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x;
    public int y;
    public int width;
    public int height;
}

/// <summary>A set of named sprites.</summary>
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData sd in spriteList)
            if (sd != null && sd.name == name) return sd;
        return null;
    }
}

/// <summary>Holds widgets and clips them to a region; clipOffset moves the region the opposite way when the panel scrolls.</summary>
public class UIPanel : UIRect
{
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
    public Vector2 clipOffset;

    /// <summary>The clip region (centre x, y, width, height) with the scroll offset applied.</summary>
    public Vector4 finalClipRegion
    {
        get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }

    /// <summary>
    /// How far content spanning min..max (in the panel's space) must move so that it stays inside the
    /// clip region, or, when larger than it, covers it.
    /// </summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 cr = finalClipRegion;
        Vector2 aMin = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
        Vector2 aMax = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
        return new Vector3(Constrain(min.x, max.x, aMin.x, aMax.x), Constrain(min.y, max.y, aMin.y, aMax.y), 0f);
    }

    static float Constrain(float min, float max, float aMin, float aMax)
    {
        if (max - min <= aMax - aMin)
        {
            if (min < aMin) return aMin - min;
            if (max > aMax) return aMax - max;
        }
        else
        {
            if (min > aMin) return aMin - min;
            if (max < aMax) return aMax - max;
        }
        return 0f;
    }
}

/// <summary>An alpha set from outside (by an animation) and passed on to the widget or panel beside it.</summary>
public class AnimatedAlpha : MonoBehaviour
{
    public float alpha = 1f;

    void LateUpdate()
    {
        UIRect r = GetComponent<UIRect>();
        if (r != null) r.alpha = alpha;
    }
}
