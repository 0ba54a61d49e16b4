/*
 * Plays an event animation inside a dialog. SetData stores an optional item, and preparation
 * writes that item to the item view. Just before display, the animator receives the starting
 * Sequence value and the StartAnim trigger. Animation events then call AnimEventNextSequence to
 * advance Sequence, and AnimEventFinishAnimation to hide the dialog, fire EndAnim and run the
 * decide action.
 */
using UnityEngine;

/// <summary>
/// イベント演出を再生するモーダルを操作するダイアログ.
/// </summary>
public class EventAnimDialogController : BaseDialogController
{
	/// <summary>プレハブパス.</summary>
	public override string PrefabName { get { return "MissionEventAreaOpenAnim"; } }

	public ItemInfoDataView itemInfoDataView;

	private ItemApiData itemData;

	/// <summary>
	/// Starts at 1 and is only incremented here. It is protected so that subclasses can read which
	/// step is playing.
	/// </summary>
	protected int sequence = 1;

	/// <summary>初期化.</summary>
	/// <param name="args">各種引数</param>
	public override DialogController SetData(params object[] args)
	{
		this.itemData = this.GetArgs<ItemApiData>(0, args);
		return this;
	}

	/// <summary>
	/// 準備処理の実装.
	/// これはViewPreped()にて呼ばれ、ロード中の表示からロード完了の表示へと移る
	/// このメソッドには、パラメータを画面に反映させる処理を記述する
	/// </summary>
	protected override void ViewActionPrep()
	{
		if (this.itemInfoDataView != null && this.itemData != null)
		{
			this.itemInfoDataView.SetItemLabel(this.itemData, 0);
		}
		this.ViewPreped();
	}



	/// <summary>表示開始直前の処理の実装(アニメ開始を入れている).</summary>
	protected override void ViewActionWillApper()
	{
		base.ViewActionWillApper();
		this.myAnimator.SetInteger("Sequence", this.sequence);
		this.myAnimator.SetTrigger("StartAnim");
	}

	/// <summary>アニメーションイベントの実行API.</summary>
	public void AnimEventFinishAnimation()
	{
		this.Hide();
		
		this.myAnimator.SetTrigger("EndAnim");

		if (this.decideAction != null)
		{
			this.decideAction(new object[0]);
		}
	}

	/// <summary>パーツ置き換えの実行API.</summary>
	public void AnimEventNextSequence()
	{
		this.sequence++;
		this.myAnimator.SetInteger("Sequence", this.sequence);
	}
}
