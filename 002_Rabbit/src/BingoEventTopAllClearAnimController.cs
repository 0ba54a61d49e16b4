using System;

using UnityEngine;

/// <summary>
/// ビンゴイベントTOP画面のビンゴカード全クリア演出用のクラス
/// アニメーターで演出を再生し、アニメーションイベント OnEndAnimation で終了を通知する.
/// </summary>
public class BingoEventTopAllClearAnimController : ContentsBehaviour
{
	public Animator mainAnimator;

	/// <summary>
	/// 演出開始のトリガー名
	/// </summary>
	public string animStartTrigger = "StartAnim";

	/// <summary>
	/// 演出終了時の処理
	/// </summary>
	protected Action endAction;

	/// <summary>
	/// 演出を開始する.
	/// </summary>
	/// <param name="listData">全クリアしたビンゴのデータ</param>
	/// <param name="endAction">演出終了時の処理</param>
	public virtual void InitAnimation(MstEventBingoListData listData, Action endAction)
	{
		this.endAction = endAction;

		// アニメーターが無ければそのまま終了
		if (mainAnimator == null)
		{
			OnEndAnimation();
			return;
		}
		mainAnimator.SetTrigger(animStartTrigger);
	}

	/// <summary>
	/// 演出終了(アニメーションイベントから呼ばれる)
	/// </summary>
	public void OnEndAnimation()
	{
		if (endAction != null)
		{
			endAction();
			endAction = null;
		}
	}
}
