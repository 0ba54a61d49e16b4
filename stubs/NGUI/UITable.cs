// Stand-in for NGUI (UITable): written from the game's callers, not from NGUI's source.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places its children in rows and columns sized by their widgets' bounds: columns children to a
/// row (0: one row), each column as wide as its widest child, each row as tall as its tallest, with
/// padding around every child, going down (or up).
/// </summary>
public class UITable : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Direction
	{
		Down,
		Up,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom,
	}

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;
	public bool hideInactive = true;
	/// <summary>
	/// keepWithinPanel is read nowhere in this stub, unlike NGUI, which pushes the table back
	/// inside its panel after repositioning.
	/// </summary>
	public bool keepWithinPanel = false;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;
	public Comparison<Transform> onCustomSort;
	/// <summary>Set to lay the children out on the next Update.</summary>
	public bool repositionNow
	{
		get { return mReposition; }
		set
		{
			if (value)
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	protected UIPanel mPanel;
	protected bool mInitDone = false;
	protected bool mReposition = false;

	public List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeSelf)) list.Add(t);
		}
		if (sorting != Sorting.None)
		{
			Comparison<Transform> cmp = null;
			if (sorting == Sorting.Alphabetic) cmp = UIGrid.SortByName;
			else if (sorting == Sorting.Horizontal) cmp = UIGrid.SortHorizontal;
			else if (sorting == Sorting.Vertical) cmp = UIGrid.SortVertical;
			else if (onCustomSort != null) cmp = onCustomSort;
			if (cmp != null)
			{
				// A stable insertion sort: children that compare equal keep their sibling order,
				// which NGUI's List.Sort does not promise.
				for (int i = 1; i < list.Count; ++i)
				{
					Transform t = list[i];
					int j = i - 1;
					while (j >= 0 && cmp(list[j], t) > 0) { list[j + 1] = list[j]; --j; }
					list[j + 1] = t;
				}
			}
			else Sort(list);
		}
		return list;
	}

	protected virtual void Sort(List<Transform> list) { }

	protected virtual void Init()
	{
		mInitDone = true;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
	}

	protected virtual void Start()
	{
		Init();
		Reposition();
		enabled = false;
	}

	protected virtual void LateUpdate()
	{
		if (mReposition) Reposition();
		enabled = false;
	}

	protected virtual void OnValidate()
	{
		if (!Application.isPlaying && NGUITools.GetActive(this)) Reposition();
	}

	/// <summary>Lays the children out now.</summary>
	[ContextMenu("Execute")]
	public virtual void Reposition()
	{
		if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this)) Init();
		mReposition = false;
		RepositionVariableSize(GetChildList());
		if (onReposition != null) onReposition();
	}

	protected void RepositionVariableSize(List<Transform> children)
	{
		int count = children.Count;
		if (count == 0) return;
		int cols = columns > 0 ? Mathf.Min(columns, count) : count;
		int rows = (count + cols - 1) / cols;

		Bounds[] bounds = new Bounds[count];
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[rows];

		for (int i = 0; i < count; ++i)
		{
			Transform t = children[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);
			Vector3 scale = t.localScale;
			b.min = Vector3.Scale(b.min, scale);
			b.max = Vector3.Scale(b.max, scale);
			bounds[i] = b;
			int c = i % cols, r = i / cols;
			colWidth[c] = Mathf.Max(colWidth[c], b.size.x);
			rowHeight[r] = Mathf.Max(rowHeight[r], b.size.y);
		}

		Vector2 ca = NGUIMath.GetPivotOffset(cellAlignment);
		float y = 0f;
		for (int r = 0; r < rows; ++r)
		{
			float x = 0f;
			for (int c = 0; c < cols; ++c)
			{
				int i = r * cols + c;
				if (i >= count) break;
				Transform t = children[i];
				Bounds b = bounds[i];
				Vector3 pos = t.localPosition;
				// the child's bounds start at the cell's left plus padding, aligned in the cell as cellAlignment says
				pos.x = x + padding.x - b.min.x + (colWidth[c] - b.size.x) * ca.x;
				if (direction == Direction.Down)
					pos.y = -(y + padding.y) - b.max.y - (rowHeight[r] - b.size.y) * (1f - ca.y);
				else
					pos.y = y + padding.y - b.min.y + (rowHeight[r] - b.size.y) * ca.y;
				t.localPosition = pos;
				x += colWidth[c] + padding.x * 2f;
			}
			y += rowHeight[r] + padding.y * 2f;
		}

		if (pivot != UIWidget.Pivot.TopLeft)
		{
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			Bounds all = NGUIMath.CalculateRelativeWidgetBounds(transform);
			float fx = Mathf.Lerp(0f, all.size.x, po.x);
			float fy = Mathf.Lerp(-all.size.y, 0f, po.y);
			if (direction == Direction.Up) fy += all.size.y;
			Transform myTrans = transform;
			for (int i = 0; i < myTrans.childCount; ++i)
			{
				Transform t = myTrans.GetChild(i);
				if (!children.Contains(t)) continue;
				Vector3 pos = t.localPosition;
				pos.x -= fx;
				pos.y -= fy;
				t.localPosition = pos;
			}
		}
	}
}
