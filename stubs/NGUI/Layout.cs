// Stand-in for NGUI's layout and scrolling (UIGrid, UITable, UIScrollView, UIDragScrollView, SpringPanel): Reposition lays children out; scroll views keep their offset.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Places its children in cells of cellWidth x cellHeight, maxPerLine to a line (0: one line).</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        List<Transform> list = NGUITools.ChildrenOf(transform, hideInactive, sorted);
        for (int i = 0; i < list.Count; i++)
        {
            int a = maxPerLine > 0 ? i % maxPerLine : i;
            int b = maxPerLine > 0 ? i / maxPerLine : 0;
            float z = list[i].localPosition.z;
            list[i].localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * a, -cellHeight * b, z)
                : new Vector3(cellWidth * b, -cellHeight * a, z);
        }
    }
}

/// <summary>
/// Places its children in rows of `columns` (0: one row), each column as wide and each row as high as
/// its largest child widget; children are taken in name order when sorted.
/// </summary>
public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool sorted = true;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start() { Reposition(); }

    void LateUpdate()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        List<Transform> list = NGUITools.ChildrenOf(transform, hideInactive, sorted);
        int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
        int rows = (list.Count + cols - 1) / cols;
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[Mathf.Max(1, rows)];
        for (int i = 0; i < list.Count; i++)
        {
            UIWidget w = list[i].GetComponent<UIWidget>();
            float cw = w != null ? w.width * list[i].localScale.x : 0f;
            float ch = w != null ? w.height * list[i].localScale.y : 0f;
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], cw);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], ch);
        }
        float y = 0f;
        for (int r = 0; r < rows; r++)
        {
            float x = 0f;
            for (int c = 0; c < cols && r * cols + c < list.Count; c++)
            {
                Transform t = list[r * cols + c];
                t.localPosition = new Vector3(x + padding.x, -(y + padding.y), t.localPosition.z);
                x += colWidth[c] + padding.x * 2f;
            }
            y += rowHeight[r] + padding.y * 2f;
        }
    }
}

/// <summary>
/// A panel whose content is scrolled by moving the panel's transform while its clip offset moves the
/// other way, so the clip region stays put on screen.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    public enum DragEffect { None, Momentum, MomentumAndSpring }

    public delegate void OnDragNotification();

    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public float momentumAmount = 35f;
    public OnDragNotification onDragFinished;

    protected Transform mTrans;
    protected UIPanel mPanel;
    protected Vector3 mMomentum = Vector3.zero;
    protected float mScroll;
    protected Bounds mBounds;
    protected bool mCalculatedBounds;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    protected virtual void Awake()
    {
        mTrans = transform;
        mPanel = GetComponent<UIPanel>();
    }

    public virtual void Start()
    {
        if (mTrans == null) mTrans = transform;
    }

    /// <summary>The box around every active child widget, in the panel's space.</summary>
    public virtual Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                mBounds = new Bounds(Vector3.zero, Vector3.zero);
                bool found = false;
                foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
                {
                    foreach (Vector3 c in w.worldCorners)
                    {
                        Vector3 p = transform.InverseTransformPoint(c);
                        if (!found) { mBounds = new Bounds(p, Vector3.zero); found = true; }
                        else mBounds.Encapsulate(p);
                    }
                }
            }
            return mBounds;
        }
    }

    /// <summary>Moves the content back inside the clip region: by a spring, or at once when instant.</summary>
    public virtual bool RestrictWithinBounds(bool instant)
    {
        if (panel == null) return false;
        Bounds b = bounds;
        Vector3 offset = panel.CalculateConstrainOffset(b.min, b.max);
        if (offset.sqrMagnitude <= 0.1f) return false;
        if (!instant && dragEffect == DragEffect.MomentumAndSpring)
            SpringPanel.Begin(panel.gameObject, transform.localPosition + offset, 13f);
        else
        {
            MoveRelative(offset);
            mMomentum = Vector3.zero;
            mScroll = 0f;
        }
        return true;
    }

    /// <summary>
    /// Scrolls to a fraction of the range along each axis where the content is larger than the clip
    /// region: x 0 shows the left edge, y 0 the top edge.
    /// </summary>
    public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        if (panel == null) return;
        mCalculatedBounds = false;
        Bounds b = bounds;
        Vector4 cr = panel.finalClipRegion;
        float hw = cr.z * 0.5f, hh = cr.w * 0.5f;
        Vector3 move = Vector3.zero;
        if (b.size.x > cr.z) move.x = cr.x - Mathf.Lerp(b.min.x + hw, b.max.x - hw, x);
        if (b.size.y > cr.w) move.y = cr.y - Mathf.Lerp(b.max.y - hh, b.min.y + hh, y);
        if (move.x != 0f || move.y != 0f) MoveRelative(move);
    }

    /// <summary>Moves the content by relative, keeping the clip region where it is.</summary>
    public virtual void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        if (panel != null)
        {
            Vector2 co = panel.clipOffset;
            co.x -= relative.x;
            co.y -= relative.y;
            panel.clipOffset = co;
        }
    }

    /// <summary>Back to the start: the top left of the content at the top left of the clip region.</summary>
    public void ResetPosition()
    {
        mCalculatedBounds = false;
        SetDragAmount(0f, 0f, false);
    }
}

/// <summary>Lets dragging its object scroll the given scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    /// <summary>The older name of scrollView.</summary>
    public UIScrollView draggablePanel { get { return scrollView; } set { scrollView = value; } }
}

/// <summary>Eases a panel to a target position frame by frame (faster with more strength), then runs onFinished.</summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        Vector3 before = transform.localPosition;
        float t = 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime);
        Vector3 after = before + (target - before) * t;
        bool done = (target - after).sqrMagnitude < 0.0001f;
        if (done) after = target;
        Move(after - before);
        if (done)
        {
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }

    void Move(Vector3 relative)
    {
        UIScrollView sv = GetComponent<UIScrollView>();
        if (sv != null) { sv.MoveRelative(relative); return; }
        transform.localPosition += relative;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
