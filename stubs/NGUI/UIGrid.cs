// Stand-in for NGUI (UIGrid): written from the game's callers, not from NGUI's source.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places its children in fixed-size cells, row by row (Horizontal) or column by column
/// (Vertical), maxPerLine to a line (0: one line), sorted as asked, then shifted by the pivot.
/// </summary>
public class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Arrangement
	{
		Horizontal,
		Vertical,
		CellSnap,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>
	/// animateSmoothly and keepWithinPanel are read nowhere in this stub, so children jump straight
	/// to their cells and the grid is not pushed back inside its panel, unlike NGUI, which can
	/// spring them into place and constrain them to the panel.
	/// </summary>
	public bool animateSmoothly = false;
	public bool hideInactive = false;
	public bool keepWithinPanel = false;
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

	protected bool mReposition = false;
	protected UIPanel mPanel;
	protected bool mInitDone = false;

	public bool sorted
	{
		get { return sorting != Sorting.None; }
		set { sorting = value ? Sorting.Alphabetic : Sorting.None; }
	}

	/// <summary>The children that take a cell (active ones only with hideInactive), in layout order.</summary>
	public List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeSelf)) list.Add(t);
		}
		if (sorting != Sorting.None && arrangement != Arrangement.CellSnap)
		{
			// The insertion sort here keeps the sibling order of children that compare equal; NGUI
			// sorts with List.Sort, which does not promise that.
			if (sorting == Sorting.Alphabetic) SortStable(list, SortByName);
			else if (sorting == Sorting.Horizontal) SortStable(list, SortHorizontal);
			else if (sorting == Sorting.Vertical) SortStable(list, SortVertical);
			else if (onCustomSort != null) SortStable(list, onCustomSort);
			else Sort(list);
		}
		return list;
	}

	/// <summary>Insertion sort: keeps the sibling order of equal items.</summary>
	static void SortStable(List<Transform> list, Comparison<Transform> cmp)
	{
		for (int i = 1; i < list.Count; ++i)
		{
			Transform t = list[i];
			int j = i - 1;
			while (j >= 0 && cmp(list[j], t) > 0)
			{
				list[j + 1] = list[j];
				--j;
			}
			list[j + 1] = t;
		}
	}

	protected virtual void Sort(List<Transform> list) { }

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return (index >= 0 && index < list.Count) ? list[index] : null;
	}

	public int GetIndex(Transform trans)
	{
		return GetChildList().IndexOf(trans);
	}

	public void AddChild(Transform trans)
	{
		AddChild(trans, true);
	}

	public void AddChild(Transform trans, bool sort)
	{
		if (trans == null) return;
		trans.parent = transform;
		ResetPosition(GetChildList());
	}

	public bool RemoveChild(Transform t)
	{
		List<Transform> list = GetChildList();
		if (list.Remove(t))
		{
			ResetPosition(list);
			return true;
		}
		return false;
	}

	public static int SortByName(Transform a, Transform b)
	{
		return string.Compare(a.name, b.name, StringComparison.Ordinal);
	}

	public static int SortHorizontal(Transform a, Transform b)
	{
		return a.localPosition.x.CompareTo(b.localPosition.x);
	}

	public static int SortVertical(Transform a, Transform b)
	{
		return b.localPosition.y.CompareTo(a.localPosition.y);
	}

	protected virtual void Init()
	{
		mInitDone = true;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
	}

	protected virtual void Start()
	{
		if (!mInitDone) Init();
		bool smooth = animateSmoothly;
		animateSmoothly = false;
		Reposition();
		animateSmoothly = smooth;
		enabled = false;
	}

	protected virtual void Update()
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
		mReposition = false;
		if (Application.isPlaying && !mInitDone && NGUITools.GetActive(gameObject)) Init();
		ResetPosition(GetChildList());
		if (onReposition != null) onReposition();
	}

	protected virtual void ResetPosition(List<Transform> list)
	{
		mReposition = false;
		int x = 0;
		int y = 0;
		int maxX = 0;
		int maxY = 0;

		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			Vector3 pos = t.localPosition;
			float depth = pos.z;

			if (arrangement == Arrangement.CellSnap)
			{
				if (cellWidth > 0) pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
				if (cellHeight > 0) pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
			}
			else if (arrangement == Arrangement.Horizontal)
			{
				pos = new Vector3(cellWidth * x, -cellHeight * y, depth);
			}
			else
			{
				pos = new Vector3(cellWidth * y, -cellHeight * x, depth);
			}
			t.localPosition = pos;

			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);

			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}

		if (pivot != UIWidget.Pivot.TopLeft)
		{
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			float fx, fy;
			if (arrangement == Arrangement.Horizontal)
			{
				fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
				fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
			}
			else
			{
				fx = Mathf.Lerp(0f, maxY * cellWidth, po.x);
				fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y);
			}
			for (int i = 0; i < list.Count; ++i)
			{
				Transform t = list[i];
				Vector3 pos = t.localPosition;
				pos.x -= fx;
				pos.y -= fy;
				t.localPosition = pos;
			}
		}
	}
}
