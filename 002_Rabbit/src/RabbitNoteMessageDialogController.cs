/*
 * Confirms a stone purchase by showing how many stones will be used, the current total and paid
 * counts, and the counts left after use. SetData must store the consume count before prep reads
 * it.
 */
using System.Collections.Generic;

public class RabbitNoteMessageDialogController : BaseDialogController
{
	public override string Path
	{
		get { return "Prefabs/Dialog/RabbitNote/RabbitNoteMessageDialog"; }
	}

	private int consumeCount;

	public override DialogController SetData(params object[] args)
	{
		consumeCount = GetArgs<int>(0, args);

		return this;
	}

	[UnityEngine.SerializeField]
	private UILabel lblConsumeCount;
	[UnityEngine.SerializeField]
	private UILabel lblCurrentTotalStone;
	[UnityEngine.SerializeField]
	private UILabel lblCurrentPaidStone;
	[UnityEngine.SerializeField]
	private UILabel lblAfterTotalStone;
	[UnityEngine.SerializeField]
	private UILabel lblAfterPaidStone;

	[UnityEngine.SerializeField]
	private UILabel lblHavingStoneTitle;

	protected override void ViewActionPrep()
	{
		lblHavingStoneTitle.SetLabel(MST_MESSAGE.RABBIT_NOTE.HAVE_STONE_2);
		
		lblConsumeCount.SetLabel(string.Format(MST_MESSAGE.FORMAT.FORMAT_USE_STONE, consumeCount));
		// The total label uses the paid-plus-free sum held in the user cache.
		lblCurrentTotalStone.SetLabel(string.Format(MST_MESSAGE.FORMAT.FORMAT_FREE_PAID_COIN, Cache.user.param.paidCoinSum));
		// 有償
		lblCurrentPaidStone.SetLabel(string.Format(MST_MESSAGE.FORMAT.FORMAT_PAID_COIN, Cache.user.param.paidCoin));
		// 消費後残量の表示
		List<int> afterCount = UtilComponent.GetAfterConsumedStoneCountList(consumeCount);
		lblAfterTotalStone.SetLabel(string.Format(MST_MESSAGE.FORMAT.FORMAT_FREE_PAID_COIN, afterCount[0] + afterCount[1]));
		lblAfterPaidStone.SetLabel(string.Format(MST_MESSAGE.FORMAT.FORMAT_PAID_COIN, afterCount[1]));

		base.ViewActionPrep();
	}

	/// <summary>
	/// Androidの場合、Backキー押下
	/// </summary>
	public override void OnAndroidBackButton()
	{
		OnCancelButton();
	}
}
