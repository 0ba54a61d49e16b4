using UnityEngine;
using System;

/// <summary>
/// 有効/無効の2択ボタンの表示を切替するComponent
/// ボタンを跨いで有効/無効の設定を維持したい場合に利用する
/// このコンポーネントが付いたボタンにUIButtonのササインはバインドさせず、OnPushButton()をバインドさせる
/// 使用時はPrefabを作成する事
/// </summary>
public class ActiveCheckComponent : ContentsBehaviour
{
	public GameObject objActive;
	public GameObject objInActive;
	public bool isActive;

	// 呼び出し時のコールバック
	Action callback;
	/// <summary>
	/// 表示時の初期化
	/// </summary>
	/// <param name="isActive">初期化時の有効/無効</param>
	/// <param name="callback">押下時のコールバック</param>
	public void OnButton(bool isActive, Action callback = null)
	{
		// Stored so OnPushButton can read it later; the callback is replaced on every call, and
		// passing null leaves a later push doing nothing.
		this.isActive = isActive;
		this.callback = callback;

		UtilComponent.SetActive(objActive, this.isActive);
		UtilComponent.SetActive(objInActive, !this.isActive);
	}

	/// <summary>
	/// ボタンへの割り当てを行った場合に利用するAPI
	/// </summary>
	public void OnPushButton()
	{
		// The callback fires only while the button is in its active state; pushing it while
		// inactive does nothing.
		if (this.isActive && callback != null) { callback(); }
	}
}
