/*
 * Drives one map chip on the mission event map. Init takes a UserEventMissionMapData, shows one
 * status object through ChangeObject, and fills the map number, open-date and achievement labels.
 * A tap on an open chip moves to the stage scene. A tap on a not-open or not-selectable chip shows
 * a message modal with the open date and the number of missions that must be cleared.
 * PlayAnimation runs the clear animation only on the chip whose mapId matches MissionEventData's
 * clearMapId, and isProcess stays true while it runs, so taps are ignored.
 */
using System.Collections;
using UnityEngine;

public class MissionEventMapChipDataView : MissionEventMapChipLayer
{
	public GameObject objClear;
	public GameObject objNotOpen;
	public GameObject objSelect;

	public GameObject objAchivmentButton;

	private GameObject dispObj;

	/// <summary>
	/// Set by StartAnimation for the whole clear animation and read by isProcess.
	/// </summary>
	public bool isPlayAnimation { get; private set; }

	/// <summary>
	/// 処理中フラグ
	/// </summary>
	public override bool isProcess {
		get {
			// Busy whenever the base view, network access or asset bundle loading is busy, so
			// pushes are ignored during loads.
			if ( base.isProcess || AppMgrs.access.isProcess || AppMgrs.assettBndle.isProcess ) { return true; }
			if ( isPlayAnimation ) { return true; }
			return false;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="missionMapData"></param>
	public void Init( UserEventMissionMapData missionMapData )
	{
		eventId = missionMapData.eventId;
		userEventMissionMapData = missionMapData;

		isPlayAnimation = false;

		// dispObj is null only before the first ChangeObject, so the first Init hides every status
		// object; later calls rely on ChangeObject hiding the previous one.
		if ( dispObj == null ) {
			SetActive (objClear, false);
			SetActive (objNotOpen, false);
			SetActive (objSelect, false);
			SetActive (objNotSelect, false);
		}

		switch(userEventMissionMapData.mapStatus){
		case APP_DEFINE.EVENT.MAP_STATUS.CLEAR:
			ChangeObject(objClear);
			SetActive( objAchivmentButton, true );
			break;
		case APP_DEFINE.EVENT.MAP_STATUS.NOTOPEN:
			ChangeObject(objNotOpen);
			SetActive( objAchivmentButton, false );
			break;
		case APP_DEFINE.EVENT.MAP_STATUS.NOT_SELECT:
			ChangeObject(objNotSelect);
			SetActive( objAchivmentButton, false );
			break;
		default:
			// The default branch covers ACTIVE and any other status such as UNACTIVE: both show
			// objSelect, and activeSelect's button is on only for ACTIVE.
			bool isActive = (userEventMissionMapData.mapStatus == APP_DEFINE.EVENT.MAP_STATUS.ACTIVE);
			activeSelect.OnButton(isActive);
			ChangeObject(objSelect);
			SetActive( objAchivmentButton, true );
			break;
		}

		SetLabel(lblEffectId, string.Format(formatCreateCount, userEventMissionMapData.mMapData.mapNo));

		// The open-date object and the opening object are shown one at a time, chosen by
		// isCloseDate.
		SetActive( objOpenDate, userEventMissionMapData.isCloseDate );
		SetActive( objOpening, !userEventMissionMapData.isCloseDate );

		string date = userEventMissionMapData.mMapData.openDate.ToString(strFormatOpenDate);
		SetLabel( lblOpenDate, string.Format(strFormatOpenTarm, date ) );

		// The plate is hidden on every Init. With the default format, 3 cleared out of 5 shows
		// "課題.....3/5".
		SetActive( objAchivment, false );
		SetLabel( lblAchivment, string.Format( formatAchivment, userEventMissionMapData.missionClearCount, userEventMissionMapData.missionMaxCount ));
	}
	/// <summary>
	/// Hides the previously shown status object, shows obj and remembers it, so only the latest
	/// status object is visible.
	/// </summary>
	private void ChangeObject(GameObject obj){
		if ( dispObj != null ) {
			SetActive (dispObj, false);
		}
		SetActive (obj, true);
		dispObj = obj;
	}

	/// <summary>
	/// 課題ボタン押したときのやつー
	/// </summary>
	public void OnDisplayAchivmentPlate()
	{
		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.SELECT, null );
		// Flips isShowAchivment and the plate's visibility together so they stay in step.
		if ( isShowAchivment ) {
			isShowAchivment = false;
			SetActive( objAchivment, false );
		} else {
			isShowAchivment = true;
			SetActive( objAchivment, true );
		}
	}

	/// <summary>
	/// マップ押してばばーンするやつー
	/// </summary>
	public void OnPushMissionStage()
	{
		// Ignored while busy, which includes this chip's own clear animation.
		if ( isProcess ) { return; };

		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE, null );
		var dispOption = new MissionEventStageDisplayOption(eventId, userEventMissionMapData.mapId);

		AppMgrs.scene.Next(new EventDisplayOption(eventId), dispOption, true);
	}
	public void OnPushNotActice()
	{
		// Does nothing while busy or while the event itself is outside its open dates.
		if ( isProcess || !Cache.mst.mstEventData[eventId].isOpenDate ) { return; };

		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE, null );

		// Only NOTOPEN and NOT_SELECT chips show the warning; for any other status the tap only
		// plays the sound effect.
		if(userEventMissionMapData.mapStatus == APP_DEFINE.EVENT.MAP_STATUS.NOTOPEN
			|| userEventMissionMapData.mapStatus == APP_DEFINE.EVENT.MAP_STATUS.NOT_SELECT){
			string date = userEventMissionMapData.mMapData.openDate.ToString(strFormatWarningOpenDate);
			var dispOption = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
			dispOption.option["message"] = string.Format(strFormatWarningText,
				date,
				Cache.mst.eventMissionMapData[eventId][userEventMissionMapData.mMapData.mapNo].clearMissionCount);
			AppMgrs.scene.ShowModal(dispOption, false, true);
		}else{
			return;
		}
	}

	/// <summary>
	/// クリアアニメーション開始処理
	/// </summary>
	public void PlayAnimation()
	{
		// Only the chip whose map was just cleared animates; every other chip returns at once.
		if ( MissionEventData.instance.clearMapId != userEventMissionMapData.mapId ) { return; }
		StartCoroutine( StartAnimation() );
	}

	/// <summary>
	/// アニメーション開始
	/// </summary>
	/// <returns></returns>
	private IEnumerator StartAnimation()
	{
		// The flag covers the whole coroutine, so isProcess, and through it the parent map's
		// CheckPlayAnimation, report busy until it ends.
		isPlayAnimation	 = true;
		yield return StartCoroutine( CheckClearAnimation() );

		isPlayAnimation = false;
	}

	/// <summary>
	/// クリアアニメーションをチェック
	/// </summary>
	/// <returns></returns>
	private IEnumerator CheckClearAnimation()
	{
		// Without a clear animation controller nothing plays and clearMapId is left unchanged.
		if( clearAnimCtrl == null ){ yield break;}

		SetActive( clearAnimCtrl, true );

		clearAnimCtrl.Init( null );

		while ( clearAnimCtrl.isAction ) {
			yield return null;
		}

		// Resets the cleared map ID to 0 so a later PlayAnimation call does not replay the
		// animation.
		MissionEventData.instance.SetClearMapId( 0 );

		yield return null;
	}
}
