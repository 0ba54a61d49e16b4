/*
 * Holds the Inspector-assigned parts of the adventure view: animator, viewers, the command and
 * file managers, UI components and the shared scene info. It also tracks flags used during
 * processing. isProcess reports busy when the base layer, the command manager, the UI or the scene
 * state says work is in progress.
 */
using UnityEngine;
using System;

public class AdvVariableLayer : PrefabBehaviour
{
	public Animator						advAnimator;							// ムービーの再生や停止はAnimationで管理する

	public GameObject					titleViewr;
	public GameObject					mainlViewr;
	public GameObject					logViewr;

	// 管理・UI
	[Header("Manager")]
	public AdvCmdManager				advComandMgr;
	public AdvFileManager				advFileMgr;
	
	[Header("Component")]
	public AdvTitleViewComponent		advTitleView;
	public AdvMenuButtonComponent		advMenuButton;
	public AdvUiComponent				adventureUi;

	// 機能リソース、Enum等
	public AdvInfoManeger				advInfoMgr;

	// 処理中フラグ管理
	protected bool						isInit;
	protected bool						isTimer;					// タイマー設定中:isTypeWrite + isWait + ロード
	protected bool						isParallel;					// 並列で処理が走っている:タッチで進行する状態

	protected MstSceneData				tmpCurrentSceneData;		// 拡張データを使用する際に確保しておく用の一時変数
	protected Action					callback;
	protected bool						isFinish;
	protected bool						isEnd;

	protected SDAdventureViewer			sdAdventureViewer;
	protected TimeMeasurement			timeMeasurement	= new TimeMeasurement();

	/// <summary>
	/// The checks run in order and stop at the first one that is busy. The last check depends on
	/// the flow setting sequenceState to PROCESSING.
	/// </summary>
	public override bool isProcess
	{
		get
		{
			if ( base.isProcess)
			{
				return true;
			}
			if ( advComandMgr.cmdInfo.isDoing)
			{
				return true;
			}
			if ( adventureUi.isUiSetting)
			{
				return true;
			}

			return advInfoMgr.sequenceState == ADVENTURE_DEFINE.STATE.PROCESSING;	// 流れのどこかでPROCESSINGに指定する
		}
	}
}
