/*
 * The run game's pause dialog. SetData stores the score and the two item counts, and Start writes
 * them and the fixed captions into the labels. Exiting asks for confirmation and then moves to the
 * run game title; cancelling that confirmation allows exit to be tapped again.
 */
using UnityEngine;

public class RunGamePauseDialog : BaseDialogController
{
	public override string Path
	{
		get { return "Prefabs/Dialog/RunGame/RunGamePauseDialog"; }
	}

	private int score;
	private int itemCount;
	private int subItemCount;


	public override DialogController SetData(params object[] args)
	{
		// The arguments are ordered as score, item count and sub-item count.
		score = GetArgs<int>(0, args);
		itemCount = GetArgs<int>(1, args);
		subItemCount = GetArgs<int>(2, args);
		return this;
	}

	/// <summary>
	/// Adds thousands separators with no decimals, for example 1234567 becomes "1,234,567".
	/// </summary>
	private const string COUNT_FORMAT = "{0:#,0}";

	[SerializeField]
	private UILabel lblBestScore;
	[SerializeField]
	private UILabel lblItemCount;
	[SerializeField]
	private UILabel lblSubItemCount;

	[SerializeField]
	private UILabel currentScore;
	[SerializeField]
	private UILabel getItem;
	[SerializeField]
	private UILabel itemSpoon;
	[SerializeField]
	private UILabel itemPudding;
	[SerializeField]
	private UILabel giveUp;

	public void Start()
	{
		lblBestScore.SetLabel(string.Format(COUNT_FORMAT, score));
		
		string format = MST_MESSAGE.ITEM.DEFAULT_UNIT;

		lblItemCount.SetLabel(string.Format(format, itemCount));
		lblSubItemCount.SetLabel(string.Format(format, subItemCount));
		
		currentScore.SetLabel(MST_MESSAGE.RUN_GAME.CURRENT_SCORE);
		getItem.SetLabel(MST_MESSAGE.RUN_GAME.GET_ITEM);
		itemSpoon.SetLabel(MST_MESSAGE.RUN_GAME.ITEM_SPOON);
		itemPudding.SetLabel(MST_MESSAGE.RUN_GAME.ITEM_PUDDING);
		giveUp.SetLabel(MESSAGE_DEFINE.ACCESS.RESUME_BTN);
	}

	public void OnExit()
	{
		if (isProcess)
		{
			return;
		}
		// Blocks repeated exit taps until the confirmation is cancelled.
		ProcessIncrement();

		DialogManager.Show<RunGameMessageDialog>(false).
		SetMessage(MST_MESSAGE.RUN_GAME.GIVE_UP, 0).
		SetDecideButton(
			MESSAGE_DEFINE.ACCESS.RESUME_BTN,
			APP_DEFINE.SE_ID.DONE,
			_ =>
			{
				// ゲームをやめる
				AppMgrs.scene.Next(new RunGameDisplayOption(), new RunGameTitlePanelDisplayOption());
			}
		).
		SetCancelButton(
			MESSAGE_DEFINE.BUTTON.CANCEL,
			APP_DEFINE.SE_ID.CANCEL,
			_ =>
			{
				// Releases the guard so that exit can be tapped again after cancelling.
				ProcessDecrement();
			});
	}

	public override void OnCloseButton()
	{
		OnCancelButton();
	}

	/// <summary>
	/// Androidの場合、Backキー押下
	/// </summary>
	public override void OnAndroidBackButton()
	{
		OnCancelButton();
	}
}
