/*
 * Shows a large data list on an NGUI grid while only instantiating prefabs for entries near the
 * visible area. InitSetting must run first: it measures preloadArea into two limit transforms,
 * destroys it, creates a hidden pool parent and sets the position function. InitData then lays out
 * every entry as a ContentsInfo and calls UpdateActivate, which shows entries inside the limits
 * and pools the rest. Update repeats that pass whenever checkTrigger has moved from its last
 * checked position by an amount UtilComponent.CheckDiffSize accepts against the cell size.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 大量表示プログラム
/// 座標はEditorで指定したGridコンポーネントを前提に動く
/// </summary>
public class DataViewListComponent : ContentsBehaviour
{
	/// <summary>
	/// 表示するUIを決める最低限のエリア
	/// </summary>
	public UISprite preloadArea = null;
	private Transform limitBottomLeft = null;
	private Transform limitTopRight = null;

	/// <summary>
	/// 判定定基準になるオブジェクト
	/// </summary>
	public Transform checkTrigger;

	/// <summary>
	/// Movement threshold used by Update; it is replaced by the grid cell size in InitSetting.
	/// </summary>
	private Vector2 checkDiffSize = Vector2.one;
	private class ContentsInfo
	{
		public PrefabBehaviour prefabComponent = null;
		/// <summary>
		/// Set when an instance was only hidden in place rather than returned to the pool.
		/// </summary>
		public bool isPoolParent = false;
		public ContentsInfo(object data, int idx, Vector2 pos )
		{
			this.data = data;
			this.idx = idx;
			this.pos = pos;
		}
		public Vector2 pos { get; private set;}// 座標
		public object data { get; private set;}
		public int idx { get; private set;}

	}

	// 表示テーブル
	private List<ContentsInfo> contentsInfoList = new List<ContentsInfo>();
	
	private Vector3 prePosition = Vector3.zero;


	private string prefabName;
	private Action<PrefabBehaviour, object> dataViewInitAction;
	
	// 描画位置を求める関数を外部渡しすることで柔軟に
	private delegate Vector2 CalculatePositionFunc(int idx);
	private CalculatePositionFunc calculatePositionFunc;

	// 再利用するオブジェクトの親
	private Transform parentPool;

	// 座標計算用
	private Transform culcPosition;

	// 制御用親
	private Transform parentList;

	// 再利用するオブジェクトの保有リスト
	LinkedList<PrefabBehaviour> poolList = new LinkedList<PrefabBehaviour>();

	private UIScrollView _scrollView;

	private UIGrid grid;

	private bool isReuseObj = true;

	public void Update()
	{
		if(checkTrigger==null)
		{
			return;
		}
		// 動いた分の補正を行う
		var diffPos = (Vector2)(checkTrigger.localPosition - prePosition);
		// prePosition is refreshed only inside UpdateActivate, so small moves accumulate until
		// they pass the threshold.
		if(UtilComponent.CheckDiffSize(diffPos, this.checkDiffSize))
		{
			UpdateActivate();
		}
	}

	private void Init()
	{
		if(preloadArea == null)
		{
			return;
		}
		// 表示領域を計算する
		limitBottomLeft = UtilComponent.MakeTranceform("limit_bottom_left", checkTrigger.parent.transform);
		limitTopRight = UtilComponent.MakeTranceform("limit_top_right", checkTrigger.parent.transform);
		var bounds = NGUIMath.CalculateRelativeWidgetBounds(preloadArea.transform.parent, preloadArea.transform, true);
		limitBottomLeft.localPosition = bounds.min;
		limitTopRight.localPosition = bounds.max;

		// preloadArea serves only to measure the area and is removed once its bounds are stored.
		UtilComponent.DestroyObj( preloadArea.gameObject );
		poolList = new LinkedList<PrefabBehaviour>();
		parentPool = UtilComponent.MakeTranceform("pool_objects", checkTrigger.parent);
		// The inactive parent keeps pooled instances hidden.
		UtilComponent.SetActive( parentPool, false );
		if(null == _scrollView && null != checkTrigger)
		{
			_scrollView = checkTrigger.GetComponent<UIScrollView>();
		}
	}
	public void InitSetting(string prefabName, Action<PrefabBehaviour, object> dataViewInitAction, UIGrid grid)
	{
		Init();
		this.prefabName = prefabName;
		this.dataViewInitAction = dataViewInitAction;
		this.grid = grid;
		checkDiffSize = new Vector2(grid.cellWidth, grid.cellHeight);
		this.parentList = grid.transform;
		if(culcPosition == null)
		{
			// Helper transform under the grid, used to turn local entry positions into world
			// positions for CheckDisplay.
			culcPosition = UtilComponent.MakeTranceform("calc_position",this.grid.transform);
		}
		calculatePositionFunc = CalculatePositionOnGrid;
	}

	/// <summary>
	/// 表示位置を計算する関数
	/// </summary>
	/// <param name="idx"></param>
	private Vector2 CalculatePositionOnGrid(int idx)
	{
		if(grid == null)
		{
			return Vector2.zero;
		}
		int colum = idx % grid.maxPerLine;
		int row = idx / grid.maxPerLine;
		// Example: with maxPerLine 3 and cells of 100 by 80, idx 7 is column 1, row 2, giving
		// (100, -160).
		return new Vector2(colum* grid.cellWidth, -row*grid.cellHeight);

	}



	/// <summary>
	/// 付加情報を元にテーブル作成
	/// </summary>
	public void InitData<T>(List<T> dataList)
	{
		// 表示を一旦クリアする
		PoolPrefabAll();

		contentsInfoList.Clear();
		
		foreach(var data in dataList)
		{
			var idx = contentsInfoList.Count;
			// The index equals the list count at this point, so positions follow insertion order.
			var pos = calculatePositionFunc(contentsInfoList.Count);
			var info = new ContentsInfo(data, idx, pos);
			contentsInfoList.Add(info);
		}
		UpdateActivate();
	}

	/// <summary>
	/// 更新
	/// </summary>
	public void UpdateActivate()
	{
		prePosition = checkTrigger.localPosition;
		var length = contentsInfoList.Count;
		if(length.Equals(0)) return;


		var firstInfo = contentsInfoList[0];
		var lastInfo = contentsInfoList[contentsInfoList.Count-1];

		List<ContentsInfo> showInfo = new List<ContentsInfo>();
		
		foreach(var info in contentsInfoList)
		{
			culcPosition.localPosition = info.pos;
			bool isChecked = CheckDisplay(culcPosition.position);
			// 生成する必要があるかどうか判断
			isChecked |= info.Equals(firstInfo);
			isChecked |= info.Equals(lastInfo);
			if(isChecked == true)
			{
				if(isReuseObj)
				{
					 // Showing is deferred until the loop ends, so instances pooled later in this
					 // pass can be reused for these entries.
					 showInfo.Add(info);
				}
				else
				{
					ShowPrefabComponent(info);
				}
			}
			else
			{
				PoolPrefab(info, isReuseObj);
			}
		}
		foreach(var info in showInfo)
		{
			ShowPrefabComponent(info);
		}
	}

	private void PoolPrefabAll()
	{
		foreach(var info in contentsInfoList)
		{
			PoolPrefab(info, true);
		}
	}

	/// <summary>
	/// 座標情報から生成するプレハブを判別して渡す
	/// </summary>
	private void PoolPrefab(ContentsInfo info, bool isReuseObj)
	{
		if(info.prefabComponent == null)
		{
			// 含まれていない
			return;
		}

		UtilComponent.SetActive(info.prefabComponent, false);
		if(isReuseObj)
		{
			// プールに入れる
			info.prefabComponent.transform.parent = this.parentPool;
			poolList.AddLast(info.prefabComponent);
			// Clearing the reference makes ShowPrefabComponent treat the entry as new and rebind
			// its data.
			info.prefabComponent = null;
		}
		else
		{
			info.isPoolParent = true;
		}
	}

	/// <summary>
	/// デフォルト、または指定でプレハブを生成して指定位置に送る
	/// 指定はデータまで反映しない
	/// </summary>
	private void ShowPrefabComponent(ContentsInfo info)
	{
		// True both for pooled reuse and for fresh loads; only an instance hidden in place skips
		// the data callback.
		var isCreate = info.prefabComponent==null;
		if(isCreate==false && info.isPoolParent==false)
		{
			// すでに存在している
			return;
		}

		PrefabBehaviour obj = info.prefabComponent;
		if(obj == null && poolList.Count>0)
		{
			// 再利用でプールにあるものを使う
			obj = poolList.First.Value;
			poolList.RemoveFirst();
		}
		if(obj==null)
		{
			// 新規作成
			obj = PrefabBehaviour.Load<PrefabBehaviour>(prefabName, this.parentList, System.String.Format("{0:D10}",info.idx));
		}
		// Parent, scale and position are reset for every shown instance, since pooled ones come
		// from the pool parent.
		obj.transform.parent = this.parentList;
		// スケールをリセット
		obj.transform.localScale = Vector3.one;
		// 座標をリセット
		obj.transform.localPosition = info.pos;

		info.prefabComponent = obj;
		info.isPoolParent = false;
		if(isCreate==true)
		{
			UtilComponent.SetActive(obj, true);
			dataViewInitAction(obj, info.data);
		}
		else
		{
			// すでに中身は反映されているので表示
			UtilComponent.SetActive(obj, true);
		}
	}


	/// <summary>
	/// 最低表示領域にあるかどうか
	/// </summary>
	private bool CheckDisplay(Vector2 targetPos)
	{
		if(limitTopRight!=null)
		{
			// Compared in world space: a point must lie within both limit corners on x and y to
			// count as shown.
			if(limitTopRight.position.y < targetPos.y) return false;
			if(limitTopRight.position.x < targetPos.x) return false;
		}

		if(limitBottomLeft!=null)
		{
			if(limitBottomLeft.position.y > targetPos.y) return false;
			if(limitBottomLeft.position.x > targetPos.x) return false;
		}

		return true;
	}

	internal void SetScrollValue(float value)
	{
		var scroll = checkTrigger.GetComponent<UIScrollView>();
		if(scroll == null) return;

		if(scroll.movement.Equals(UIScrollView.Movement.Vertical) && scroll.verticalScrollBar != null)
		{
			if(scroll.shouldMoveVertically)
			{
				scroll.verticalScrollBar.value = value;
			}
			else
			{
				// When the content fits without scrolling, the bar is set to the start instead.
				scroll.verticalScrollBar.value = 0;
			}
		}

		if(scroll.movement.Equals(UIScrollView.Movement.Horizontal) && scroll.horizontalScrollBar != null)
		{
			if(scroll.shouldMoveHorizontally)
			{
				scroll.horizontalScrollBar.value = value;
			}
			else
			{
				scroll.horizontalScrollBar.value = 0;
			}
		}
	}

	internal float GetScrollValue()
	{
		var scroll = checkTrigger.GetComponent<UIScrollView>();
		if(scroll == null)
			return 0f;

		// Returns the bar for the scroll direction; other movement types or a missing bar give 0.
		if(scroll.movement.Equals(UIScrollView.Movement.Vertical) && scroll.verticalScrollBar != null)
		{
			return scroll.verticalScrollBar.value;
		}

		if(scroll.movement.Equals(UIScrollView.Movement.Horizontal) && scroll.horizontalScrollBar != null)
		{
			return scroll.horizontalScrollBar.value;
		}
		return 0f;

	}

	
	public void ResetPosition()
	{
		// Both helpers do nothing until Init has found a UIScrollView on checkTrigger.
		if(null != _scrollView)
		{
			_scrollView.ResetPosition();
		}
	}	
	public void UpdatePosition()
	{
		if(null != _scrollView)
		{
			_scrollView.UpdatePosition();
		}
	}

}
