/*
 * Round animation dialog that counts the round label up from the previous round to the current
 * one, then runs the base event animation.
 */
using UnityEngine;

/// <summary>
/// Loopイベント周回表示演出ダイアログコントローラー.
/// </summary>
public class LoopEventRoundAnimDialogController : EventAnimDialogController
{

	/// <summary>周回数ラベル.</summary>
	[SerializeField, DisplayName("周回数")]
	private CountUpLabel roundLabel;

	/// <summary>周回数フォーマット.</summary>
	[SerializeField, DisplayName("周回数フォーマット")]
	private string roundFormat;

	/// <summary>周回数.</summary>
	private int round;

	/// <summary>初期化.</summary>
	/// <param name="args">引数</param>
	public override DialogController SetData(params object[] args)
	{
		// Reads only argument index 1 as the round, so the base item data stays unset and the base
		// preparation skips the item label.
		this.round = this.GetArgs<int>(1, args);
		return this;
	}

	/// <summary>準備処理.</summary>
	protected override void ViewActionPrep()
	{
		if (this.roundLabel != null)
		{
			// Example: with round 5, the label counts from 4 to 5.
			this.roundLabel.InitCountUp(this.round - 1, this.round);
		}
		base.ViewActionPrep();
	}
}
