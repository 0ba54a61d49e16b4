/*
 * Handles the next-page button on the area mission event music select panel. After its guard
 * checks it registers the selected event stage with MusicInterface, hands the stage to the event
 * page when that page is current, and moves to the next screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class AreaMissionEventMusicSelectPanelController : MissionEventMusicSelectPanelController {
	public override void OnPushNextPage() {
		if (isProcess) { return; }
		// Too many characters shows the over-limit modal and stops before any stage data is read.
		if (CheckOverCharaMax()) {
			var modal = new ModalDisplayOption(PREFAB_PATH.MODAL.CHARA_OVER_MODAL, false);
			AppMgrs.scene.ShowModal(modal);
			return;
		}

		// ステージデータが取れた場合はステージデータをAPPに設定
		MstEventStageData stageData = GetSelectStageData() as MstEventStageData;
		// A selection that is not MstEventStageData leaves the panel where it is.
		if (stageData != null) {
			firstStageData = stageData;

			// スタミナが足りないとき
			if (!UserParamDataView.isLostHpValid(stageData.lost_hp, AppMgrs.scene.headerCtrl.userParamData.getCurrentHp)) {
				return;
			}

			// ProcessIncrement and ProcessDecrement bracket the stage setup. The early returns
			// above happen before the increment, so they never leave it unbalanced.
			ProcessIncrement();
			// イベントについているやる気ブーストの抽出
			MstEventStageRatioData ratioData = Cache.mst.GetEventStageRatioData(stageData.eventId, stageData.stage_id);
			Dictionary<int, int> eventAreaMissison = MusicInterface.Instance.eventAreaMissionData;
			MusicInterface.Instance.SetAreaMissionEventStageInfo(stageData, Cache.mst.eventStageGroup[stageData.stage_group_id],
					eventAreaMissison, ratioData, APP_DEFINE.LIVE.STAGE_KIND.EVENT);

			EventPageController ctrl = AppMgrs.page.CurrentPage as EventPageController;
			if (ctrl != null) {
				ctrl.InitStageData(stageData, Cache.mst.eventStageGroup[stageData.stage_group_id]);
			}
			ProcessDecrement();

			// 画面を次に飛ばす
			MoveNext();
		}
	}
}
