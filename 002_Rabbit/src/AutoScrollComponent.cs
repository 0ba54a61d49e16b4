/*
 * Cycles a UICenterOnChild through a list of transforms on a timer. Update accumulates time and
 * calls ScrollNext once scrollIntervalTime is reached; ScrollNext advances the index and
 * ScrollTarget wraps it, centers on the item and runs that item's registered callback. In
 * isOnlyNext mode each target is first moved to the right of the rightmost item, so scrolling
 * always moves one way. The arrow objects are refreshed whenever the index changes, and a marquee
 * on the item can replace the interval.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 自動スクロールコンポーネント
/// </summary>
public class AutoScrollComponent : ContentsBehaviour
{

	/// <summary>
	/// スクロール対象UIのコンポーネント
	/// </summary>
	public UICenterOnChild centerOnChild;

	/// <summary>
	/// スクロール対象リスト
	/// Y座標一つしかない前提
	/// </summary>
	public List<Transform> scrollObject;

	/// <summary>
	/// スクロールオブジェクト毎のコールバック
	/// </summary>
	private Dictionary<Transform, Action> actDictionary;

	/// <summary>
	/// 現在のインデックス
	/// </summary>
	private int nowIndex;

	/// <summary>
	/// 一つ前のインデックス
	/// </summary>
	private int _preIndex;

	/// <summary>
	/// 最後にスクロールしてからの時間
	/// </summary>
	private float nowTime;

	/// <summary>
	/// スクロール間隔
	/// </summary>
	public float scrollIntervalTime = 3f;

	/// <summary>
	/// スクロール間隔デフォルト
	/// </summary>
	private float scrollIntervalDefaultTime;

	/// <summary>
	/// 左右の矢印オブジェクト
	/// </summary>
	public GameObject righterObject, lefterObject;

	/// <summary>
	/// 常に次座標を出す・古い座標は削除というフラグ
	/// 未指定の場合はこのまま
	/// </summary>
	public bool isOnlyNext = true;

	/// <summary>
	/// 広告エリアの見切れているオブジェクトに対応する
	/// </summary>
	[SerializeField]
	private bool overrideMarqueeLoopTime = false;

	public int gridWidth = 120;

	public override void Awake()
	{
		base.Awake();
		if(scrollObject==null)
		{
			scrollObject = new List<Transform>();
		}
		nowIndex = 0;
		// int.MaxValue never equals a real index, so the first Update always refreshes the arrows.
		_preIndex = int.MaxValue;
		scrollIntervalDefaultTime=scrollIntervalTime;
	}

	public void SetScrollIndex(Transform target)
	{
		if(scrollObject==null)
		{
			scrollObject = new List<Transform>();
		}
		for(int i=0;i<scrollObject.Count;i++)
		{
			// There is no break, so if the target appears more than once the last match wins.
			if(scrollObject[i]==target)
			{
				nowIndex = i;
			}
		}
	}
	public void AddObject(Transform tran, Action callback=null)
	{
		// コンポーネントが入っていない場合参照されない
		if(tran==null) return;
		scrollObject.Add(tran);
		// コールバックを設定している場合のみ登録
		if(callback!=null)
		{
			if(actDictionary == null) actDictionary = new Dictionary<Transform, Action>();
			// Keyed by transform, so registering the same transform again replaces its callback.
			actDictionary[tran] = callback;
		}
	}
	public void ResetObject()
	{
		scrollObject = new List<Transform>();
	}

	void Start()
	{
		ScrollTarget();
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update()
	{
		nowTime+=Time.deltaTime;
		if(nowTime>=scrollIntervalTime)
		{
			ScrollNext();
		}

		if(nowIndex!=_preIndex)
		{
			CheckSidesObject();
			_preIndex = nowIndex;
		}
	}

	private void CheckSidesObject()
	{
		if(scrollObject==null || scrollObject.Count==0)
		{
			UtilComponent.SetActive(righterObject, false);
			UtilComponent.SetActive(lefterObject, false);
		}
		else if(isOnlyNext)
		{
			UtilComponent.SetActive(righterObject, true);
			UtilComponent.SetActive(lefterObject, false);
		}
		else
		{
			UtilComponent.SetActive(lefterObject, (nowIndex>0));
			// The arrows reflect the bounds: with three items, index 0 shows only the right arrow
			// and index 2 shows only the left one.
			UtilComponent.SetActive(righterObject, (nowIndex<scrollObject.Count-1));
		}
	}

	/// <summary>
	/// 手動指定していないときに使用
	/// </summary>
	public void ScrollNext()
	{
		nowIndex++;
		nowTime =0;
		ScrollTarget();
	}


	/// <summary>
	/// 手動指定していないときに使用
	/// </summary>
	public void ScrollBack()
	{
		nowIndex--;
		// Stops at the first item instead of wrapping the way ScrollTarget does going forward.
		if(nowIndex <= 0)
		{
			nowIndex = 0;
		}
		nowTime = 0;
		ScrollTarget();
	}
	/// <summary>
	/// スクロール
	/// </summary>
	private void ScrollTarget()
	{
		if(centerOnChild==null)
		{
			return;
		}
		if(scrollObject==null || scrollObject.Count==0)
		{
			return;
		}
		// スクロール終了
		if(nowIndex >= scrollObject.Count)
		{
			// This is the wrap-around point: nowIndex may run past the end after ScrollNext, and
			// this sends it back to the first item.
			nowIndex = 0;
		}

		// 必要であれば並び順を入れ替える
		if(isOnlyNext)
		{
			RePosition(nowIndex);
		}

		// スクロールを行う
		var activeObject = scrollObject[nowIndex];
		
		centerOnChild.CenterOn(activeObject);
		if(actDictionary!=null && actDictionary.ContainsKey(activeObject))
		{
			actDictionary[activeObject]();
		}


		if(this.overrideMarqueeLoopTime)
		{
			var marquee = scrollObject[nowIndex].GetComponent<IMarquee>();
			if(marquee!=null && marquee.Get().needMarquee)
			{
				// The next switch waits for the marquee's loop time; items without a needed
				// marquee restore the interval captured in Awake.
				scrollIntervalTime = marquee.Get().GetLoopTime();
			}
			else
			{
				scrollIntervalTime = scrollIntervalDefaultTime;
			}
			
		}
	}

	/// <summary>
	/// 必要であれば並び順を入れ替える
	/// 最も右に寄せていく
	/// </summary>
	/// <param name="index"></param>
	private void RePosition(int index)
	{
		var targetObj = scrollObject[index];

		// 一番右側のオブジェクト探す
		float maxValue = float.MinValue;
		Transform edgeRightObj = null;

		foreach(var obj in scrollObject)
		{
			var position = obj.localPosition;
			if(position.x > maxValue)
			{
				maxValue = obj.localPosition.x;
				edgeRightObj = obj;
			}
		}

		// 一番右の座標位置を基準に一つ右にずらす
		if(edgeRightObj!=null)
		{
			// Example: with items at x 0, 120 and 240 and gridWidth 120, centering index 0 moves
			// it to x 360, right of the current edge.
			targetObj.localPosition = edgeRightObj.localPosition + Vector3.right * gridWidth;
		}
	}

}
