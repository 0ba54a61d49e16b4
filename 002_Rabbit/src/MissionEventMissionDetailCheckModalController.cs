/*
 * Shows one mission's details in a modal: an area-unlock chip, the mission's unlock and reward
 * view, and start or release buttons chosen by mission status and event period. The button
 * handlers call the callbacks held by the display option. The opening animation is held until the
 * unlock view has repositioned. The display option for the stage reward modal also sits here and
 * carries the user area data with a fixed prefab path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// ミッション詳細情報モーダル
/// </summary>
public class MissionEventMissionDetailCheckModalController : ModalController 
{
	/// <summary>scrollView</summary>
	public UIScrollView scrollView;

	/// <summary>エリアUnlock情報</summary>
	public MissionEventAreaChipDataView areaChipDataView;

	/// <summary>ミッション報酬</summary>
	public MissionEventUnlockDataView unlockDataView;

	/// <summary>
	/// Repositioned after the buttons are shown or hidden, so the visible buttons close any gaps.
	/// </summary>
	public UIGrid GridButton;

	/// <summary>開始・決定ボタン親</summary>
	public GameObject objSetMissionButton;

	/// <summary>解除ボタン親</summary>
	public GameObject objReleaceMissionButton;

	UserEventMissionContentData userContentData;

	int eventId;

	MissionEventMissionDetailCheckModalDislpayOption rewardDispOpt;


	protected override void ViewActionPrep ()
	{
		rewardDispOpt = modalDispOpt as MissionEventMissionDetailCheckModalDislpayOption;

		userContentData = rewardDispOpt.uContentData;
		eventId = rewardDispOpt.eventId;

		// エリア解放State
		areaChipDataView.spTargetList = rewardDispOpt.areaChip.spTargetList;
		areaChipDataView.Init (userContentData, 0, null);
		// ミッション状態
		unlockDataView.Init (userContentData, null, null);

		// Buttons are set before ViewPreped so the modal opens with the right ones.
		CheckActiveButton ();

		ViewPreped ();
	}

	//Viewの初回　開く表現開始時に呼ばれる
	protected override void ViewActionWillApper ()
	{
		base.ViewActionWillApper ();

		// The base appear step runs first; the opening animation waits for the coroutine.
		StartCoroutine (SetMissionContent ());
	}

	//開く表現なしの為オーバーライド
	public override void ViewModalAnimation () {
	}

	/// <summary>
	/// コンテンツの再描画
	/// </summary>
	IEnumerator SetMissionContent()
	{
		yield return unlockDataView.Repositions ();
		
		base.ViewModalAnimation();
	}

	/// <summary>
	/// ボタンの表示/非表示
	/// </summary>
	void CheckActiveButton()
	{
		// ミッションのステータス判定
		switch (userContentData.missionStatus) 
		{
		// ACTIVE shows only release, NONE and INTERRUPT show only start, and CLEAR shows neither;
		// any other status leaves both as they were.
		case APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE:
			UtilComponent.SetActive (objSetMissionButton, false );
			UtilComponent.SetActive (objReleaceMissionButton, true);
			break;
		case APP_DEFINE.EVENT.MISSION_STATUS.NONE:
		case APP_DEFINE.EVENT.MISSION_STATUS.INTERRUPT:
			UtilComponent.SetActive (objSetMissionButton, true );
			UtilComponent.SetActive (objReleaceMissionButton, false);
			break;
		case APP_DEFINE.EVENT.MISSION_STATUS.CLEAR:
			UtilComponent.SetActive (objSetMissionButton, false);
			UtilComponent.SetActive (objReleaceMissionButton, false);
			break;
		}
			
		// イベント期間判定
		if ( ! Cache.mst.mstEventData [eventId].isOpenDate) 
		{
			// Outside the event period the start button is hidden, whatever the mission status.
			UtilComponent.SetActive (objSetMissionButton, false);
		}

		// ボタンの位置調整
		GridButton.Reposition();
	}
		

	/// <summary>
	/// ミッション決定
	/// </summary>
	public void OnSetMission()
	{
		// 呼びもと
		rewardDispOpt.addEndAction (userContentData.missionId);
	}
		
	/// <summary>
	/// ミッション解除
	/// </summary>
	public void OnReleaceMission()
	{
		// 呼びもと
		rewardDispOpt.releaseEndAction();

		// Releases first and then closes every modal; OnSetMission closes none itself and leaves
		// that to the callback.
		AppMgrs.scene.HideAllModal (null);
	}
}


/// <summary>
/// ミッションメニュー報酬モーダル DispOPt
/// </summary>
public class MissionEventStageRewardModalDisplayOption : ModalDisplayOption 
{
	#region ctor
	/// <summary>
	/// Uses a fixed prefab path for the stage reward modal.
	/// </summary>
	public MissionEventStageRewardModalDisplayOption(UserEventMissionAreaData viewAreaData) : base(PREFAB_PATH.MODAL.EVENT_MISSION_REWARD_MODAL, false)
	{
		this.viewAreaData = viewAreaData;
	}
	#endregion

	public UserEventMissionAreaData viewAreaData {get; private set;}
}
