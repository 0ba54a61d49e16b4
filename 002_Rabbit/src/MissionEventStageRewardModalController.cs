/*
 * Casts the display option to MissionEventStageRewardModalDisplayOption, passes its user area data
 * to the reward list view to fill the gift list, and then calls ViewPreped.
 */
using System;
using const_event = APP_DEFINE.EVENT;

/// <summary>
/// ミッションメニュー報酬モーダル
/// </summary>
public class MissionEventStageRewardModalController : ModalController
{
	#region LMB - View を添付する

	// 説明::イベントリストリストクラス
	public MissionEventRewardListDataView eventRewardListDataView;

	#endregion


	#region Func - Function

	protected override void ViewActionPrep ()
	{
		// DispOpt からキャストしてデータを取得する
		var dispOption = modalDispOpt as MissionEventStageRewardModalDisplayOption;

		// 報酬画面を更新する
		eventRewardListDataView.InitMissionGiftList (dispOption.viewAreaData);

		ViewPreped ();
	}

	#endregion

}
