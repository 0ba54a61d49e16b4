/*
 * Display options for the speed setting modal, bound to its prefab. They carry the stage kind,
 * which decides whether the enjoy SE row shows, and the sample-play action, both fixed at
 * construction.
 */
using System;
using UnityEngine;

//	スピード設定モーダル
public class SpeedSettingModalDisplayOption : ModalDisplayOption {

	public Action actionPlaySample{ get; private set; }
	public APP_DEFINE.LIVE.STAGE_KIND	stageKind { get; private set; }

	public SpeedSettingModalDisplayOption (APP_DEFINE.LIVE.STAGE_KIND stageKind,Action actionPlaySample ) : base( PREFAB_PATH.MODAL.SPEED_SETTING_MODAL )
	{
		this.stageKind = stageKind;
		this.actionPlaySample = actionPlaySample;
	}
}
