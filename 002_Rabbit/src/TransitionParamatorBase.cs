using System;
using UnityEngine;

/// <summary>
/// 値を transitionTime 秒かけて変化させるコンポーネントの基底.
/// SetTransition で始め、毎フレーム ChangeParamator(0..1) を呼び、1 に達したら EndTransition.
/// </summary>
public class TransitionParamatorBase : MonoBehaviour
{
	/// <summary>
	/// 変化にかける時間（秒）. 0 以下なら次の Update で終わる.
	/// </summary>
	public float transitionTime = 0.3f;

	protected bool isTransition;
	protected float transitionNowTime;
	protected Action<TransitionParamatorBase> transitionEndAction;

	/// <summary>
	/// 変化を最初から始める. endAction は終わったときに一度だけ呼ばれる.
	/// </summary>
	protected void SetTransition(Action<TransitionParamatorBase> endAction)
	{
		transitionEndAction = endAction;
		transitionNowTime = 0f;
		isTransition = true;
	}

	/// <summary>
	/// rate: 0 で開始時、1 で終了時.
	/// </summary>
	protected virtual void ChangeParamator(float rate)
	{
	}

	protected virtual void EndTransition()
	{
		isTransition = false;
		var action = transitionEndAction;
		transitionEndAction = null;
		if (action != null)
		{
			action(this);
		}
	}

	protected virtual void Update()
	{
		if (!isTransition)
		{
			return;
		}
		transitionNowTime += Time.deltaTime;
		float rate = transitionTime > 0f ? Mathf.Clamp01(transitionNowTime / transitionTime) : 1f;
		ChangeParamator(rate);
		if (rate >= 1f)
		{
			EndTransition();
		}
	}
}
