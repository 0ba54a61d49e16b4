/*
 * Shows the notice dialog for opening a grid square. SetData stores the grid model and a status-up
 * total, and the appear step uses them to build the reward view. Confirming or pressing back
 * passes the grid model to the decide action and closes the dialog.
 */
using System;
using UnityEngine;
using Rabbit.Model.RabbitNote.Map;

/// <summary>
/// マスオープン時の通知ダイアログ
/// </summary>
public class GridOpenNoticeDialogController : BaseDialogController
{
	[Space]
	[SerializeField] private Rabbit.Presenter.RabbitNote.Map.GridRewardPresenter gridRewardPresenter;
	[SerializeField] private UILabel lblAttention;
	[SerializeField] private GameImageView titleImageView;
	private IGridRewardModel rewardModel;
	private IGridModel gridModel;
	private Action callbackCloseModal;
	private int totalStatusUpValue;


	public override string Path
	{
		get { return "Prefabs/Dialog/RabbitNote/GridOpenNoticeDialog"; }
	}


	public override DialogController SetData(params object[] args)
	{
		// Argument 0 is the grid and argument 1 is the total status-up value; the reward model
		// below reads both.
		gridModel = GetArgs<IGridModel>(0, args);
		totalStatusUpValue = GetArgs<int>(1, args);
		return this;
	}

	protected override void ViewActionWillApper()
	{
		titleImageView.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.RABBIT_NOTE_GRID_OPEN_NOTICE_TITLE]);
		//報酬IDが正しいかどうかをチェックしてからダイアログを表示する
		MstGrowthBoardGridData grid = gridModel.GetMstGrid();
		// The reward is built only when the grid's reward id exists in the master reward table;
		// otherwise the presenter is never initialized.
		if (Cache.mst.growthBoardGridRewardData.ContainsKey(grid.grid_reward_id))
		{
			rewardModel = new GridRewardModel(grid, true, totalStatusUpValue, true);
			gridRewardPresenter.Initialize(rewardModel);
		}

		UtilComponent.SetLabel(lblAttention, MST_MESSAGE.RABBIT_NOTE.GRID_OPEN_NOTICE_ATTENTION);

		base.ViewActionWillApper();
	}

	/// <summary>
	/// 決定ボタンタップ時
	/// </summary>
	public override void OnDecideButton()
	{
		// Once the dialog is hiding, a repeated tap returns here, so the decide action runs at
		// most once per showing.
		if (!IsShowing)
		{
			return;
		}
		if (this.decideAction != null)
		{
			this.decideAction(new object[] { gridModel });
		}
		Hide();
	}

	/// <summary>
	/// Androidの場合、Backキー押下
	/// </summary>
	public override void OnAndroidBackButton()
	{
		OnDecideButton();
	}
}
