using UnityEngine;

/// <summary>
/// ObjectTransitioner が順に再生する1件分の遷移.
/// MOVE は moveFrom から moveTo へ移動、ACTIVATE は移動せずにアクティブ状態を isApear にする.
/// </summary>
public class TransitionObject
{
	public enum TRANSITON_TYPE
	{
		MOVE,
		ACTIVATE,
	}

	public TRANSITON_TYPE tranType { get; private set; }
	/// <summary>表示(true)か非表示(false)か.</summary>
	public bool isApear { get; private set; }
	public Vector3 moveFrom { get; private set; }
	public Vector3 moveTo { get; private set; }
	/// <summary>遷移開始からこの項目を始めるまでの秒数.</summary>
	public float apearTime { get; private set; }
	public GameObject tranObj { get; private set; }
	/// <summary>
	/// 作成時に TweenPosition を元から持っていたか.
	/// 持っていなければ終了時に遷移用に追加した TweenPosition を外す.
	/// </summary>
	public bool hasTweenPos { get; private set; }

	public TransitionObject(TRANSITON_TYPE tranType, bool isApear, Vector3 moveFrom, Vector3 moveTo, float apearTime, GameObject tranObj)
	{
		this.tranType = tranType;
		this.isApear = isApear;
		this.moveFrom = moveFrom;
		this.moveTo = moveTo;
		this.apearTime = apearTime;
		this.tranObj = tranObj;
		this.hasTweenPos = tranObj.GetComponent<TweenPosition>() != null;
	}
}
