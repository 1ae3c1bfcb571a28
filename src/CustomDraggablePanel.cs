/*
 * Turns an NGUI scroll view into a recycled list. It creates only enough item objects for the
 * visible area plus PreloadCount extra lines, then re-indexes and moves them as the content
 * scrolls, so they can stand in for any of ItemCount data entries. Init builds the pool, linked
 * both in mList and through Prev/Next, and hands each item to the callback to fill. Drags,
 * MoveRelative, SetDragAmount and spring finishes all end in UpdateCurrentPosition, which derives
 * the head or tail index from the scroll offset, renumbers the pool and calls UpdatePosition. Two
 * hidden template copies at the first and last cell give the scroll bounds for the full item
 * count.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomDraggablePanel : UIScrollView
{
	public delegate void OnFinished();

	/// <summary>
	/// Receives a pooled item and the data index it now shows; the same object is reused for many
	/// indices, so it must refill the item's widgets each time.
	/// </summary>
	public delegate void CustomDraggableItemDelegate(UIListItem item, int index);

	public UIGrid Grid;

	/// <summary>
	/// Extra lines (rows or columns) pooled beyond what fits in the clip region; Init adds this
	/// before multiplying by items per line.
	/// </summary>
	public int PreloadCount = 2;

	/// <summary>
	/// Pooled items, whose count stays at the pool size rather than ItemCount; after each
	/// renumbering, list order follows ascending Index.
	/// </summary>
	private List<UIListItem> mList = new List<UIListItem>();

	/// <summary>
	/// Number of data entries represented, which may exceed mList.Count; RemoveItem lowers it by
	/// one.
	/// </summary>
	public int ItemCount;

	public OnFinished OnFinishedFunc;

	public GameObject TemplatePrefab;

	/// <summary>
	/// Inactive copy of TemplatePrefab at the first cell, used only for its widgets' bounds;
	/// RemoveAll leaves it alone, so SetTemplate reuses it across Init calls.
	/// </summary>
	private Transform mFirstTemplate;

	/// <summary>
	/// Inactive copy parked at the cell of the last data index, so the bounds span every entry and
	/// not just the pooled ones.
	/// </summary>
	private Transform mLastTemplate;

	private Vector3 mStartPosition;

	/// <summary>
	/// Reference point: the scroll offset is mFirstPosition minus the current local position.
	/// </summary>
	private Vector3 mFirstPosition;

	/// <summary>
	/// Offset seen by the previous UpdateCurrentPosition; comparing against it gives the scroll
	/// direction.
	/// </summary>
	private Vector3 mPrevPosition;

	/// <summary>
	/// Pool size target: visible lines plus PreloadCount, times items per line.
	/// </summary>
	private int mMinMakeCount;

	private CustomDraggableItemDelegate mCallback;

	public List<UIListItem> List
	{
		get
		{
			return this.mList;
		}
	}

	public UIListItem Head
	{
		get
		{
			return this.mList.Count <= 0 ? null : this.mList[0];
		}
	}

	public UIListItem Tail
	{
		get
		{
			return this.mList.Count <= 0 ? null : this.mList[this.mList.Count - 1];
		}
	}

	/// <summary>
	/// Moves the last pooled item to the front, fixing both the Prev/Next links and mList order;
	/// with zero or one item it does nothing. Indices are left as they are, so callers renumber
	/// afterwards.
	/// </summary>
	public void TailToHead()
	{
		UIListItem tail = this.Tail;
		if (tail == null)
		{
			return;
		}
		if (tail == this.Head)
		{
			return;
		}
		if (tail.Prev != null)
		{
			tail.Prev.Next = null;
		}
		tail.Next = this.Head;
		tail.Prev = null;
		this.Head.Prev = tail;
		this.mList.RemoveAt(this.mList.Count - 1);
		this.mList.Insert(0, tail);
	}

	/// <summary>
	/// Mirror of TailToHead; with two or more items head.Next is never null, so the first relink is
	/// reachable only when it exists.
	/// </summary>
	public void HeadToTail()
	{
		UIListItem head = this.Head;
		if (head == null)
		{
			return;
		}
		if (head == this.Tail)
		{
			return;
		}
		head.Next.Prev = null;
		head.Next = null;
		head.Prev = this.Tail;
		this.Tail.Next = head;
		this.mList.RemoveAt(0);
		this.mList.Insert(this.mList.Count, head);
	}

	/// <summary>
	/// Cached until mCalculatedBounds is cleared. It is built from the two templates rather than
	/// from live items, so the scroll range also covers cells that have no object yet.
	/// </summary>
	public override Bounds bounds
	{
		get
		{
			if (!this.mCalculatedBounds)
			{
				this.mCalculatedBounds = true;
				this.mBounds = CustomDraggablePanel.CalculateRelativeWidgetBounds2(this.mTrans, this.mFirstTemplate, this.mLastTemplate);
			}
			return this.mBounds;
		}
	}

	public override void Start()
	{
		// In edit mode the base setup is skipped and mStartPosition keeps its default.
		if (!Application.isPlaying)
		{
			return;
		}
		base.Start();
		// Init copies this into mFirstPosition, so Init must run after Start or offsets are
		// measured from the zero vector.
		this.mStartPosition = this.mTrans.localPosition;
	}

	public void Init(int count, CustomDraggableItemDelegate callback)
	{
		this.mCallback = callback;
		this.mFirstPosition = this.mStartPosition;
		this.mPrevPosition = this.mStartPosition;
		this.ItemCount = count;
		this.RemoveAll();
		this.mList.Clear();
		if (this.arrangement() == UIGrid.Arrangement.Horizontal)
		{
			// Visible lines are the clip size along the scroll axis over the cell size, truncated.
			// For example, an 800-high clip with 100-high cells gives 8, plus PreloadCount 2 is
			// 10, times 1 per line is 10 items.
			this.mMinMakeCount = (int)(this.panel.finalClipRegion.z / this.Grid.cellWidth);
		}
		else
		{
			this.mMinMakeCount = (int)(this.panel.finalClipRegion.w / this.Grid.cellHeight);
		}
		this.mMinMakeCount += this.PreloadCount;
		this.mMinMakeCount *= this.maxPerLine();
		// A smaller count makes fewer objects than the target, and count 0 makes none.
		int makeCount = Mathf.Min(count, this.mMinMakeCount);
		GameObject itemObject = null;
		UIListItem prevItem = null;
		UIDragScrollView dragScrollView = null;
		for (int i = 0; i < makeCount; i++)
		{
			itemObject = NGUITools.AddChild(this.Grid.gameObject, this.TemplatePrefab);
			// Each item needs a UIDragScrollView pointing at this panel, so that drags starting on
			// an item scroll the list.
			dragScrollView = itemObject.GetComponent<UIDragScrollView>();
			if (dragScrollView == null)
			{
				itemObject.AddComponent<UIDragScrollView>().draggablePanel = this;
			}
			else
			{
				dragScrollView.draggablePanel = this;
			}
			UIListItem item = new UIListItem();
			item.Target = itemObject;
			item.SetIndex(i);
			this.mList.Add(item);
			Transform itemTransform = item.Target.transform;
			float z = itemTransform.localPosition.z;
			itemTransform.localPosition = this.itemPosition(i, z);
			// Zero-padded creation order, e.g. 7 becomes "007"; names are not updated when items
			// are renumbered.
			itemObject.name = string.Format("{0:000}", i);
			item.Prev = prevItem;
			item.Next = null;
			if (prevItem != null)
			{
				prevItem.Next = item;
			}
			prevItem = item;
			// The callback runs after the item is positioned and linked, so it sees its final
			// place.
			this.mCallback(item, i);
		}
		// SetTemplate sizes the bounds for all count entries and springs the content into range;
		// UpdatePosition then places each item by its Index.
		this.SetTemplate(count);
        this.UpdatePosition();
	}

	/// <summary>
	/// Creates the two hidden templates once, scaled like the first pooled item, then moves the
	/// last one to the cell of index count-1 using the same layout as itemPosition. Clearing
	/// mCalculatedBounds makes bounds recompute before the spring target is taken, and the spring's
	/// finish callback re-syncs the pool.
	/// </summary>
	public void SetTemplate(int count)
	{
		Vector3 scale = Vector3.one;
		if (this.mList.Count > 0)
		{
			scale = this.mList[0].Target.transform.localScale;
		}
		if (this.mFirstTemplate == null)
		{
			GameObject firstObject = NGUITools.AddChild(this.Grid.gameObject, this.TemplatePrefab);
			firstObject.SetActive(false);
			firstObject.transform.localScale = scale;
			this.mFirstTemplate = firstObject.transform;
		}
		if (this.mLastTemplate == null)
		{
			GameObject lastObject = NGUITools.AddChild(this.Grid.gameObject, this.TemplatePrefab);
			lastObject.SetActive(false);
			lastObject.transform.localScale = scale;
			this.mLastTemplate = lastObject.transform;
		}
		this.mFirstTemplate.localPosition = Vector3.zero;
		int perLine = this.maxPerLine();
		if (this.arrangement() == UIGrid.Arrangement.Horizontal)
		{
			// Example for Horizontal with perLine 3 and count 10: (10-1)/3 is 3, so the last
			// template sits in column 3, two cell heights down.
			this.mLastTemplate.localPosition = new Vector3(this.Grid.cellWidth * (float)((count - 1) / perLine), -this.Grid.cellHeight * (float)(perLine - 1), 0f);
		}
		else
		{
			this.mLastTemplate.localPosition = new Vector3(this.Grid.cellWidth * (float)(perLine - 1), -this.Grid.cellHeight * (float)((count - 1) / perLine), 0f);
		}
		this.mCalculatedBounds = false;
		Vector3 offset = this.panel.CalculateConstrainOffset(this.bounds.min, this.bounds.max);
		SpringPanel springPanel = SpringPanel.Begin(this.panel.gameObject, this.mTrans.localPosition + offset, 13f);
		springPanel.onFinished = new SpringPanel.OnFinished(this.UpdateCurrentPosition);
	}

	/// <summary>
	/// Same as the base check but against the template bounds, with offsets under 0.001 counting as
	/// inside. The spring path re-syncs when it finishes; the instant path goes through
	/// MoveRelative, which re-syncs at once, and then drops momentum and scroll.
	/// </summary>
	public override bool RestrictWithinBounds(bool instant)
	{
		Vector3 offset = this.panel.CalculateConstrainOffset(this.bounds.min, this.bounds.max);
		if (offset.magnitude > 0.001f)
		{
			if (!instant && this.dragEffect == UIScrollView.DragEffect.MomentumAndSpring)
			{
				SpringPanel springPanel = SpringPanel.Begin(this.panel.gameObject, this.mTrans.localPosition + offset, 13f);
				springPanel.onFinished = new SpringPanel.OnFinished(this.UpdateCurrentPosition);
			}
			else
			{
				this.MoveRelative(offset);
				this.mMomentum = Vector3.zero;
				this.mScroll = 0f;
			}
			return true;
		}
		return false;
	}

	public override void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		// The base call moves the content; the pool is then re-synced to the new position.
		base.SetDragAmount(x, y, updateScrollbars);
		this.UpdateCurrentPosition();
	}

	/// <summary>
	/// Returns the scroll axis this class uses. With no per-line limit it is the grid's own
	/// arrangement; with a limit it is swapped, since a line of maxPerLine items then runs across
	/// the scroll axis.
	/// </summary>
	private UIGrid.Arrangement arrangement()
	{
		if (this.Grid.maxPerLine < 1)
		{
			return this.Grid.arrangement;
		}
		return (this.Grid.arrangement != UIGrid.Arrangement.Vertical) ? UIGrid.Arrangement.Vertical : UIGrid.Arrangement.Horizontal;
	}

	/// <summary>
	/// Items per line, never below 1.
	/// </summary>
	private int maxPerLine()
	{
		if (this.Grid.maxPerLine < 1)
		{
			return 1;
		}
		return this.Grid.maxPerLine;
	}

	/// <summary>
	/// Cell of a data index relative to the grid. Horizontal fills each column top-down: with
	/// perLine 3, index 7 lands in column 2, row 1 (x = 2 cell widths, y = -1 cell height).
	/// Vertical fills each row left to right instead.
	/// </summary>
	private Vector3 itemPosition(int index, float z)
	{
		int perLine = this.maxPerLine();
		if (this.arrangement() == UIGrid.Arrangement.Horizontal)
		{
			return new Vector3(this.Grid.cellWidth * (float)(index / perLine), -this.Grid.cellHeight * (float)(index % perLine), z);
		}
		return new Vector3(this.Grid.cellWidth * (float)(index % perLine), -this.Grid.cellHeight * (float)(index / perLine), z);
	}

	/// <summary>
	/// Re-syncs the pool with the scroll position. It picks the data index for the head or tail at
	/// the current offset, renumbers every pooled item through the callback and moves them to their
	/// cells. Targets are clamped to the data range, and the head and tail checks keep the pool
	/// from running past either end.
	/// </summary>
	public void UpdateCurrentPosition()
	{
		Vector3 offset = this.mFirstPosition - this.mTrans.localPosition;
		if (this.arrangement() == UIGrid.Arrangement.Horizontal)
		{
			// Scrolling on pushes horizontal content toward negative x, which makes offset.x grow;
			// a drop means moving back toward the first item.
			bool towardHead = offset.x < this.mPrevPosition.x;
			if (towardHead)
			{
				// Leading visible column times items per column; e.g. offset.x 350, cellWidth 100
				// and perLine 2 give column 3, index 6.
				int headIndex = (int)(offset.x / this.Grid.cellWidth) * this.maxPerLine();
				headIndex = Mathf.Clamp(headIndex, 0, this.ItemCount - 1);
				if (this.Head != null && this.Head.Index != headIndex && headIndex <= this.ItemCount - this.mList.Count)
				{
					// One whole line is rotated from tail to head before the indices are
					// reassigned upward from headIndex.
					for (int i = 0; i < this.maxPerLine(); i++)
					{
						this.TailToHead();
					}
					this.SetIndexHeadtoTail(headIndex);
					this.UpdatePosition();
				}
			}
			else
			{
				// Column reached by the far edge of the clip region; the pool is then numbered
				// backwards so its last item takes this index.
				int tailIndex = (int)((offset.x + this.panel.finalClipRegion.z) / this.Grid.cellWidth) * this.maxPerLine();
				tailIndex = Mathf.Clamp(tailIndex, 0, this.ItemCount - 1);
				if (this.Tail != null && this.Tail.Index != tailIndex && tailIndex >= this.mList.Count)
				{
					for (int j = 0; j < this.maxPerLine(); j++)
					{
						this.HeadToTail();
					}
					this.SetIndexTailtoHead(tailIndex);
					this.UpdatePosition();
				}
			}
		}
		else
		{
			// Moves smaller than a whole unit of y are ignored, and mPrevPosition keeps its old
			// value so the next change is still compared against it.
			if ((int)offset.y == (int)this.mPrevPosition.y)
			{
				return;
			}
			// Scrolling down raises the content's y, which makes offset.y more negative; a rise
			// means moving back up.
			bool towardHead = offset.y > this.mPrevPosition.y;
			if (towardHead)
			{
				// Starts one row above the first visible row; e.g. -offset.y 450 with cellHeight
				// 100 gives 4.5 - 1 = 3.5, truncated to row 3, which is index 3 at one per line.
				// The int cast truncates toward zero.
				int headIndex = (int)(-offset.y / this.Grid.cellHeight - 1f) * this.maxPerLine();
				headIndex = Mathf.Clamp(headIndex, 0, this.ItemCount - 1);
				if (this.Head != null && this.Head.Index != headIndex && headIndex <= this.ItemCount - this.mList.Count)
				{
					// The vertical branch does not rotate mList: all items are renumbered in
					// place, and bounds are marked for recomputation.
					this.SetIndexHeadtoTail(headIndex);
					this.UpdatePosition();
					this.mCalculatedBounds = false;
				}
			}
			else
			{
				// Row two rows past the clip's lower edge, minus one to reach the previous row's
				// last item; e.g. (450 + 800) / 100 + 2 = 14.5, giving 14 * 1 - 1 = 13.
				int tailIndex = (int)((-offset.y + this.panel.finalClipRegion.w) / this.Grid.cellHeight + 2f) * this.maxPerLine() - 1;
				tailIndex = Mathf.Clamp(tailIndex, 0, this.ItemCount - 1);
				if (this.Tail != null && this.Tail.Index != tailIndex && tailIndex >= this.mList.Count)
				{
					this.SetIndexTailtoHead(tailIndex);
					this.UpdatePosition();
					this.mCalculatedBounds = false;
				}
			}
		}
		this.mPrevPosition = offset;
	}

	public override void MoveRelative(Vector3 relative)
	{
		base.MoveRelative(relative);
		this.UpdateCurrentPosition();
	}

	/// <summary>
	/// Numbers the pool upward from headIndex in mList order and refills each item through the
	/// callback; e.g. headIndex 3 with 10 items gives indices 3 to 12.
	/// </summary>
	public void SetIndexHeadtoTail(int headIndex)
	{
		UIListItem item = null;
        int index = -1;

        for (int i = 0; i < this.mList.Count; i++)
        {
            index = i + headIndex;

            item = this.mList[i];

            item.SetIndex(index);
            this.mCallback(item, index);
        }
        
	}

	/// <summary>
	/// Numbers the pool downward from its last item, so the tail ends on tailIndex; e.g. tailIndex
	/// 13 with 10 items gives indices 4 to 13.
	/// </summary>
	public void SetIndexTailtoHead(int tailIndex)
	{
		UIListItem item = null;
        int index = -1;

        int cnt = this.mList.Count;

        for (int i = 0; i < cnt; i++)
        {
            index = tailIndex - i;

            item = this.mList[cnt - i -1];

            item.SetIndex(index);
            this.mCallback(item, index);
        }
	}

	/// <summary>
	/// Moves every pooled item to the cell for its current Index, keeping each item's own z.
	/// </summary>
	public void UpdatePosition()
	{
		for (int i = 0; i < this.mList.Count; i++)
		{
			Transform itemTransform = this.mList[i].Target.transform;
			float z = itemTransform.localPosition.z;
			itemTransform.localPosition = this.itemPosition(this.mList[i].Index, z);
		}
	}

	/// <summary>
	/// Removes one data entry: later linked items each take the index of the one before them and
	/// are refilled, and ItemCount drops by one. The removed object is then destroyed or reused at
	/// one end of the pool. Example: a pool showing 0-9 of 50 with 3 removed; items 4-9 become 3-8,
	/// ItemCount is 49, and tail 8 is below 48, so the old object is appended as index 9.
	/// </summary>
	public void RemoveItem(UIListItem item)
	{
		if (item.Prev != null)
		{
			item.Prev.Next = item.Next;
		}
		if (item.Next != null)
		{
			item.Next.Prev = item.Prev;
		}

		// Indices below are written directly, not through SetIndex.
		UIListItem tmp =  item.Next as UIListItem;

		int backIndex = item.Index;

		while( tmp != null)
		{
			int tmpBackIndex = tmp.Index;

			tmp.Index = backIndex;

			DebugEx.Log( "tmp.Index --_> " + tmp.Index );

			this.mCallback(tmp, tmp.Index);

			backIndex = tmpBackIndex;

			tmp = tmp.Next as UIListItem;
		}

        UIListItem tailItem = this.Tail;

        this.mList.Remove(item);
		this.ItemCount--;
		// Below the pool target the pool shrinks, since there is no further entry for the object
		// to show.
		if (this.ItemCount < this.mMinMakeCount)
		{
			UnityEngine.Object.DestroyImmediate(item.Target);
		}
		else if (this.Tail.Index >= this.ItemCount - 1)
		{
			// When the tail already shows the last entry, the object is reused above the head, one
			// index lower.
			this.Head.Prev = item;
			item.Next = this.Head;
			item.Prev = null;
			item.Index = this.Head.Index - 1;
			this.mList.Insert(0, item);
			this.mCallback(item, item.Index);
            Vector3 springOffset = this.panel.CalculateConstrainOffset(this.bounds.min, this.bounds.max);
            SpringPanel springPanel = SpringPanel.Begin(this.panel.gameObject, this.mTrans.localPosition + springOffset, 13f);
            springPanel.onFinished = new SpringPanel.OnFinished(this.UpdateCurrentPosition);
        }
		else
		{
			this.Tail.Next = item;
			item.Prev = this.Tail;
			item.Next = null;
			item.Index = this.Tail.Index + 1;
			this.mList.Add(item);
			this.mCallback(item, item.Index);
		}
		int perLine = this.maxPerLine();
		// Same last-cell formula as SetTemplate, using the reduced ItemCount.
		this.mLastTemplate.localPosition = ((this.arrangement() == UIGrid.Arrangement.Horizontal) ? new Vector3(this.Grid.cellWidth * (float)((this.ItemCount - 1) / perLine), -this.Grid.cellHeight * (float)(perLine - 1), 0f) : new Vector3(this.Grid.cellWidth * (float)(perLine - 1), -this.Grid.cellHeight * (float)((this.ItemCount - 1) / perLine), 0f));
		this.mCalculatedBounds = false;
		Vector3 finalOffset = this.panel.CalculateConstrainOffset(this.bounds.min, this.bounds.max);
		SpringPanel springPanel2 = SpringPanel.Begin(this.panel.gameObject, this.mTrans.localPosition + finalOffset, 13f);
		springPanel2.onFinished = new SpringPanel.OnFinished(this.UpdateCurrentPosition);

        UpdatePosition();
	}

	/// <summary>
	/// Destroys each pooled object immediately and empties mList; the two templates are kept.
	/// </summary>
	public void RemoveAll()
	{
		UIListItem item = null;
		for (int i = 0; i < this.mList.Count; i++)
		{
			item = this.mList[i];
			UnityEngine.Object.DestroyImmediate(item.Target);
		}
		this.mList.Clear();
	}

	public void AddItem(int index)
	{
	}

	/// <summary>
	/// Box around every widget corner under both templates, inactive widgets included, in root's
	/// local space. A missing template, or one with no widgets, gives a zero box. Starting min and
	/// max at the float extremes lets the first corner set both.
	/// </summary>
	private static Bounds CalculateRelativeWidgetBounds2(Transform root, Transform firstTemplate, Transform lastTemplate)
	{
		if (firstTemplate == null || lastTemplate == null)
		{
			return new Bounds(Vector3.zero, Vector3.zero);
		}
		UIWidget[] firstWidgets = firstTemplate.GetComponentsInChildren<UIWidget>(true);
		UIWidget[] lastWidgets = lastTemplate.GetComponentsInChildren<UIWidget>(true);
		if (firstWidgets.Length == 0 || lastWidgets.Length == 0)
		{
			return new Bounds(Vector3.zero, Vector3.zero);
		}
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		Matrix4x4 worldToLocalMatrix = root.worldToLocalMatrix;
		bool found = false;
		int i = 0;
		int count = firstWidgets.Length;
		while (i < count)
		{
			UIWidget widget = firstWidgets[i];
			Vector3[] worldCorners = widget.worldCorners;
			for (int j = 0; j < 4; j++)
			{
				Vector3 point = worldToLocalMatrix.MultiplyPoint3x4(worldCorners[j]);
				max = Vector3.Max(point, max);
				min = Vector3.Min(point, min);
			}
			found = true;
			i++;
		}
        for (int k = 0, len = lastWidgets.Length; k < len; k++)
        {
			UIWidget widget2 = lastWidgets[k];
			Vector3[] worldCorners2 = widget2.worldCorners;
			for (int l = 0; l < 4; l++)
			{
				Vector3 point2 = worldToLocalMatrix.MultiplyPoint3x4(worldCorners2[l]);
				max = Vector3.Max(point2, max);
				min = Vector3.Min(point2, min);
			}
			found = true;
        }
        if (found)
		{
			// A zero-size box at min, grown to include max, spans both extremes.
			Bounds result = new Bounds(min, Vector3.zero);
			result.Encapsulate(max);
			return result;
		}
		return new Bounds(Vector3.zero, Vector3.zero);
	}
}
