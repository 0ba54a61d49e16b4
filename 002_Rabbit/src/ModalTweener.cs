using System;
using UnityEngine;
///<summary>
/// 表示時のアニメを管理する。初期値にこちらから書き込むため、Defaultの初期値は分からなくて良い
/// </summary>
public class ModalTweener : MonoBehaviour
{
	[SerializeField] private TweenPosition tweenPosition;

	[Header("生成時の初期座標")]
	[SerializeField] private Vector3 defaultPos = Vector3.zero;
	[Header("画面表示時の座標")]
	[SerializeField] private Vector3 firstAppearPos = Vector3.zero;
	[Header("全表示時の座標")]
	[SerializeField] private Vector3 fullAppearPos = Vector3.zero;

	private Action callback;

	private void Awake()
	{
		// Snaps to the start position on creation so that the first tween always starts from a
		// known point.
		SetDefaultPos();
	}

	/// <summary>
	/// 初期座標（外側で生成された時）にいく
	/// </summary>
	public void SetDefaultPos()
	{
		this.transform.localPosition = defaultPos;
	}

	/// <summary>
	/// 最初のオブジェクトが表示されるまでの位置にいく
	/// </summary>
	public void AppearFirst(Action cb = null, float duration = 0.1f)
	{
		// A new call replaces any callback still waiting, so an interrupted move never runs its
		// old callback.
		callback = cb;
		Play(duration, firstAppearPos);
	}

	/// <summary>
	/// 表示の終着点（幅が十分な位置）にいく
	/// </summary>
	public void AppearFull(Action cb = null, float duration = 0.1f)
	{
		callback = cb;
		Play(duration, fullAppearPos);
	}

	/// <summary>
	/// 初期化時の位置にいく
	/// </summary>
	public void Hide(Action cb = null, float duration = 0.1f)
	{
		callback = cb;
		Play(duration, defaultPos);
	}

	private void Play(float duration, Vector3 toPos)
	{
		TweenPosition tmp = TweenPosition.Begin(this.gameObject, duration, toPos);
		// The delegate is found by the method name "Finish", so renaming that method breaks the
		// callback without a compile error.
		tmp.onFinished.Add(new EventDelegate(this, "Finish"));
	}

	private void Finish()
	{
		if (callback != null)
		{
			Action cb = callback;

			// Cleared before the call so that a later tween finishing without its own callback
			// cannot run it again.
			callback = null;
			cb.Invoke();
		}
	}
}
