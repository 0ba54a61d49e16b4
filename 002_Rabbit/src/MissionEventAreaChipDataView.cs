/*
 * Shows one chip on a mission-event map in one of two modes: as a map chip set up by the first
 * Init from map data, or as a mission chip set up by the second Init from mission-content data.
 * Map setup picks the sprite, hides the state objects, works out a display status from the stored
 * status and the top API data, and shows the matching object through the base ChangeObject. The
 * coroutines play clear, open and bullet effects, wait until each controller stops acting, and
 * then redraw from the stored data. UpdataUserData replaces that data, so calling it before an
 * effect makes the final redraw show the new status.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionEventAreaChipDataView : MissionEventAreaChipLayer {
	public Color				colorAchivmentClear;
	public Color				colorAchivmentNotClear;
	public UILabel[]			lblAchivmentList;
	private MissionEventTopApiData topApiData;
	[Multiline]
	public string fmtWarningSelectMap;

	public void Init( UserEventMissionMapData uMapData, int index, MissionEventTopApiData topApiData ) {
		this.uMapData = uMapData;
		this.topApiData = topApiData;
		// topApiData is dereferenced here and in InitSetMapPicture, so every caller passes it.
		eventId = this.topApiData.eventId;
		// Reset here because the base isProcess returns true while isEffectExce is set.
		isEffectExce = false;
		this.index = index;
		//--------------------------------

		// フォーマットのセット
		SetFormatText();

		// イラストのセット
		if( true == spNoClearTarget && true == spClearTarget ) {
			// fileNo is 1 for a cleared map and 0 otherwise, and it indexes spTargetList, so that
			// list needs at least two entries. The condition uses Unity's object-to-bool test, so
			// both sprites must exist.
			int fileNo = ( APP_DEFINE.EVENT.MAP_STATUS.CLEAR == this.uMapData.mapStatus ) ? 1 : 0;
			SetPicture( fileNo );
		}

		// 初期化
		UtilComponent.SetActive(objClear, false);
		UtilComponent.SetActive(objComplete, false);
		UtilComponent.SetActive(objNotOpen, false);
		UtilComponent.SetActive(objActive, false);
		UtilComponent.SetActive(objNotSelect, false);
		UtilComponent.SetActive(objAchivmentButton, false);

		// マップのセット
		InitSetMapPicture();

		// 名前部分セット
		string title = this.uMapData.mMapData.GetMapName(formatCreateCount);
		UtilComponent.SetLabel(lblChipName, title);

		// With per-mission labels, label i takes the clear or not-clear colour of the i-th entry
		// in userMissionContentData's enumeration order. For example, with 3 labels and 5
		// missions, only the first 3 missions are coloured. Without labels, clear and max counts
		// fill formatAchivment, so a format of "{0}/{1}" gives "2/5".
		if (lblAchivmentList != null && lblAchivmentList.Length > 0) {
			int i = 0;
			foreach (var data in this.uMapData.userMissionContentData) {
				if (lblAchivmentList.Length <= i) break;
				lblAchivmentList[i].color = (data.Value.missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR) ? this.colorAchivmentClear : this.colorAchivmentNotClear;
				i++;
			}
		} else {
			// 実績アチーブメントセット
			UtilComponent.SetLabel(lblAchivment,
				string.Format(formatAchivment,
				this.uMapData.missionClearCount,
				this.uMapData.missionMaxCount));
		}

		// 初期化は閉じておく
		UtilComponent.SetActive(objAchivmentDetail, false);
	}

	/// <summary>
	/// Each press plays the select sound and flips the detail panel between shown and hidden.
	/// </summary>
	public void OnDisplayAchivmentPlate() {
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);
		if (isShowAchivment == true) {
			isShowAchivment = false;
			// 非表示
			UtilComponent.SetActive(objAchivmentDetail, false);
		} else {
			isShowAchivment = true;
			// 表示
			UtilComponent.SetActive(objAchivmentDetail, true);
		}
	}

	/// <summary>
	/// The display status starts from the stored mapStatus. A cleared mission on this map turns it
	/// into ACTIVE unless the map is COMPLETE. Then membership in openMapIds forces NOT_OPEN, and
	/// because that loop runs second it wins. For example, map 3 stored as CLEAR with a newly
	/// cleared mission on map 3 shows ACTIVE; if 3 is also in openMapIds it shows NOT_OPEN.
	/// </summary>
	private void InitSetMapPicture() {
		// 演出から帰って来た時のステータス
		APP_DEFINE.EVENT.MAP_STATUS tmpStatus = uMapData.mapStatus;

		// API取得時の初期化されたステータス
		for( int i = 0; i < topApiData.clearMissionIds.Count; i++ ) {
			int id = Cache.mst.eventMissionContentData[topApiData.eventId][topApiData.clearMissionIds[i]].mapId;
			if (uMapData.mapId == id) {
				//進行中する演出と完了中の演出が、同時に送られてくる場合があるので
				//完了中の演出では、新規で表示させる処理をスルーして進行中の演出で表示させる
				if (uMapData.mapStatus != APP_DEFINE.EVENT.MAP_STATUS.COMPLETE ) {
					tmpStatus = APP_DEFINE.EVENT.MAP_STATUS.ACTIVE;
				}
				break;
			}
		}

		// API取得時の初期化されたステータス
		for( int i = 0; i < topApiData.openMapIds.Count; i++ ) {
			int id = topApiData.openMapIds[i];
			if (uMapData.mapId == id) {
				tmpStatus = APP_DEFINE.EVENT.MAP_STATUS.NOT_OPEN;
				break;
			}
		}

		// マップの情報のセット
		SetMapPicture(tmpStatus);
	}

	/// <summary>
	/// NONE, the default, means "use the stored uMapData.mapStatus". The effect coroutines pass it
	/// when they finish so the chip ends on the real status. Statuses with no case leave the
	/// current object and the achievement button as they are.
	/// </summary>
	public void SetMapPicture(APP_DEFINE.EVENT.MAP_STATUS mapStatus = APP_DEFINE.EVENT.MAP_STATUS.NONE) {
		if (mapStatus == APP_DEFINE.EVENT.MAP_STATUS.NONE) {
			mapStatus = uMapData.mapStatus;
		}
		switch (mapStatus) {
		case APP_DEFINE.EVENT.MAP_STATUS.CLEAR:
			ChangeObject(objClear);
			UtilComponent.SetActive(objAchivmentButton, true);
			break;
		case APP_DEFINE.EVENT.MAP_STATUS.COMPLETE:
			ChangeObject(objComplete);
			UtilComponent.SetActive(objAchivmentButton, true);
			break;
		case APP_DEFINE.EVENT.MAP_STATUS.NOT_OPEN:
			ChangeObject(objNotOpen);
			UtilComponent.SetActive(objAchivmentButton, false);
			// The open-date object is shown only while isOpenDate is false. The label gets
			// openDate formatted with strFormatOpenDate, which is then inserted into
			// strFormatOpenTarm.
			UtilComponent.SetActive(objOpenDate, !uMapData.mMapData.isOpenDate);
			string openDateString = uMapData.mMapData.openDate.ConvertFromLanguage().ToString(strFormatOpenDate);
			UtilComponent.SetLabel( lblOpenDate , string.Format(strFormatOpenTarm, openDateString));
			break;
		case APP_DEFINE.EVENT.MAP_STATUS.NOT_SELECT:
			ChangeObject(objNotSelect);
			UtilComponent.SetActive(objAchivmentButton, false);
			break;
		case APP_DEFINE.EVENT.MAP_STATUS.UNACTIVE:
			ChangeObject(objUnActive);
			UtilComponent.SetActive(objAchivmentButton, true);
			break;
		case APP_DEFINE.EVENT.MAP_STATUS.ACTIVE:
			ChangeObject(objActive);
			UtilComponent.SetActive(objAchivmentButton, true);
			break;
		default:
			break;
		}
		// activeSelect must be assigned; activeConsume is optional.
		activeSelect.OnButton(uMapData.isSelect, null);
		if (activeConsume != null) activeConsume.OnButton(uMapData.isConsumeOpen, null);
	}

	/// <summary>
	/// Sets up a mission chip. topApiData may be null here, but AnimEventInvolveMissionClear
	/// dereferences it, so it must be set before that coroutine runs.
	/// </summary>
	public void Init(UserEventMissionContentData uContentData, int index, MissionEventTopApiData topApiData = null) {
		this.uContentData = uContentData;
		this.index = index;
		this.topApiData = topApiData;

		if (true == spNoClearTarget && true == spClearTarget) {
			int fileNo = (APP_DEFINE.EVENT.MISSION_STATUS.CLEAR == uContentData.missionStatus) ? 1 : 0;
			SetPicture(fileNo);
		}
		SetMissionPicture();
	}

	/// <summary>
	/// 自分のステータスにあわせて、画像を変更する
	/// </summary>
	public void SetMissionPicture() {
		// For ACTIVE and INTERRUPT, activeSelect's object is shown only for the selected mission,
		// yet its button state is always set on. CLEAR keeps objActive visible, adds objClear on
		// top and switches the button off.
		switch( uContentData.missionStatus ) {
			case APP_DEFINE.EVENT.MISSION_STATUS.INTERRUPT:			// INTERRUPTは処理なしでACTIVEと同じ
			case APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE:
				UtilComponent.SetActive(objActive, true);
				UtilComponent.SetActive(activeSelect, uContentData.isSelect);
				UtilComponent.SetActive(objClear, false);
				activeSelect.OnButton(true, null);
				break;
			case APP_DEFINE.EVENT.MISSION_STATUS.CLEAR:
				UtilComponent.SetActive(objActive, true);
				UtilComponent.SetActive(objClear, true);
				activeSelect.OnButton(false, null);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// The same sprite entry goes onto both targets. MakePixelPerfect then resizes each to the
	/// sprite's native size, because the sprites can differ in size.
	/// </summary>
	private void SetPicture(int fileNo) {
		// マップが開放済み
		// 画像を割り当てる
		UtilComponent.SetSprite(spClearTarget, spTargetList[fileNo].spriteName);
		UtilComponent.SetSprite(spNoClearTarget, spTargetList[fileNo].spriteName);
		// 画像を正規のサイズに変更（再生成）
		spClearTarget.MakePixelPerfect();
		spNoClearTarget.MakePixelPerfect();
	}

	/// <summary>
	/// The mission content needs at least one reward, because reward[0] is shown. The coroutine
	/// waits one frame at a time until the controller stops acting, then redraws from uContentData.
	/// </summary>
	public IEnumerator AnimEventMissionClear() {
		if (null == this.clearAnimCtrl) yield break;
		SetIsEffect(true, isModalOpen);

		if( null != this.clearAnimCtrl ) {
			SetIsEffect(true, isModalOpen);
			UtilComponent.SetActive(this.clearAnimCtrl, true);
			this.clearAnimCtrl.Init(false, true, this.uContentData.mContentData.reward[0], null, null);
			while( this.clearAnimCtrl.isAction ) {
				yield return null;
			}
			SetIsEffect(false, isModalOpen);
		}
		SetMissionPicture();
	}

	/// <summary>
	/// Only the controller whose 1-based position equals missionClearCount is started. For example,
	/// a count of 2 starts involveClearAnimCtrl[1]. Its reward comes from the first cleared mission
	/// id. Nothing here waits on the animation, so the effect flag is cleared right away.
	/// </summary>
	public IEnumerator AnimEventInvolveMissionClear() {
		if (null == this.involveClearAnimCtrl) yield break;

		SetIsEffect(true, isModalOpen);
		for( int i = 0; i < this.involveClearAnimCtrl.Count; i++ ) {
			if ((i + 1) == uMapData.missionClearCount) {
				this.involveClearAnimCtrl[i].Init( false, true, uMapData.userMissionContentData[topApiData.clearMissionIds[0]].mContentData.reward[0], null, null );
			}
		}
		SetIsEffect(false, isModalOpen);
	}

	/// <summary>
	/// The effect starts only for the list position matching missionClearCount. If that count is 0
	/// or larger than prefabHomingBulletList.Count, nothing plays and callBack is never invoked.
	/// After starting, frames are yielded while isEffectExce stays true.
	/// </summary>
	public IEnumerator AnimEventBullet(System.Action callBack = null) {
		for( int count = 0;count < prefabHomingBulletList.Count; count++ ) {
			if((count + 1) == uMapData.missionClearCount) {
				SetIsEffect(true, isModalOpen);
				StartEffect(() => {},
							() => {
								SetIsEffect(false, isModalOpen);
								if ( callBack != null ) callBack();
							});
				while( isEffectExce ) {
					yield return null;
				}
			}
		}
	}

	public IEnumerator AnimEventMapClear() {
		if (null == clearAnimCtrl) yield break;

		if( null != clearAnimCtrl ) {
			SetIsEffect(true, isModalOpen);
			UtilComponent.SetActive( clearAnimCtrl, true );
			// The reward is optional here: with no map data or an empty clearReward list, the
			// controller gets null.
			ItemApiData item = null;
			if( null != uMapData.mMapData && null != uMapData.mMapData.clearReward && uMapData.mMapData.clearReward.Count >= 1 ) {
				item = uMapData.mMapData.clearReward[0];
			}
			clearAnimCtrl.Init(false, true, item, null, null);
			while( clearAnimCtrl.isAction ) {
				yield return null;
			}
			SetIsEffect(false, isModalOpen);
		}
		// ステータスセット
		SetMapPicture(APP_DEFINE.EVENT.MAP_STATUS.NONE);
	}

	/// <summary>
	/// Unlike the clear effect, a missing controller does not end the coroutine early, so the chip
	/// is still redrawn from stored status.
	/// </summary>
	public IEnumerator AnimEventMapOpen() {

		if( null != openAnimCtrl ) {
			SetIsEffect(true, isModalOpen);
			UtilComponent.SetActive(openAnimCtrl, true);
			openAnimCtrl.Init(false, true, null, null, null);
			while( openAnimCtrl.isAction ) {
				yield return null;
			}
			SetIsEffect(false, isModalOpen);
		}
		// ステータスセット
		SetMapPicture(APP_DEFINE.EVENT.MAP_STATUS.NONE);
	}

	/// <summary>
	/// データの更新
	/// </summary>
	public void UpdataUserData( UserEventMissionMapData uMapData = null, UserEventMissionContentData uContentData = null ) {
		if(null != uMapData ) {
			this.uMapData = uMapData;
		}
		if(null != uContentData ) {
			this.uContentData = uContentData;
		}
	}
}
