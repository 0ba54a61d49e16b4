/*
 * Shows one event mission area as a selectable chip. Init stores the area's master row, the top
 * API data and the index, then looks up the user's area entry by area id and fills the labels.
 * SetAreaPicture then picks which state object is shown. The open and clear coroutines play an
 * optional animation or dialog and then clear the matching pending flag through
 * ResetOpenAreaDataView or ResetClearAreaDataView, each of which redraws the picture. The state
 * objects, format strings and animation controllers used here are inherited from
 * MissionEventAreaChipLayer.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class MissionEventAreaDataView : MissionEventAreaChipLayer {

	private MissionEventTopApiData topApiData;
	private UserEventMissionAreaData uAreaData;

	public MstEventMissionAreaData mAreaData { get; private set; }

	public string fmtWarningSelectArea { get { return MST_MESSAGE.EVENT.MISSION_WARNING_SELECT_AREA; } }

	/// <summary>
	/// Write-only from outside and read once in Start, so it must be set before Unity calls Start
	/// for the material and particle effect to play.
	/// </summary>
	public bool PlayParticleOnStart { private get; set; }

	void Start(){
		if(PlayParticleOnStart){
			effectMaterial.Play();
			effectParticle.SetActiveSystem(true);
		}
	}

	public void Init(MstEventMissionAreaData mAreaData, MissionEventTopApiData topApiData, int index){

		this.mAreaData = mAreaData;
		this.index = index;
		this.topApiData = topApiData;

		//エリアデータの作成
		this.uAreaData = this.topApiData.uEventData[this.mAreaData.areaId];
		// eventId must be set before SetAreaPicture runs, because its NOT_SELECT branch reads the
		// event master row by this id.
		eventId = this.topApiData.eventId;

		SetFormatText();

		//画像が一枚のやつは非表示状態で初期化
		if(dispObj == null){
			// With no dispObj, every state object and the achievement button start hidden before
			// SetAreaPicture chooses which to turn on.
			UtilComponent.SetActive(objClear,false);
			UtilComponent.SetActive(objNotOpen,false);
			UtilComponent.SetActive(objActive,false);
			UtilComponent.SetActive(objUnActive,false);
			UtilComponent.SetActive(objNotSelect,false);
			UtilComponent.SetActive(objAchivmentButton,false);
		}

		//エリアの画像を設定
		SetAreaPicture();

		//エリアネームを設定
		UtilComponent.SetLabel(lblChipName,this.mAreaData.GetAreaName(formatCreateCount));

		// The optional component gets the clear map count of this same area, read back from
		// topApiData by the user entry's area id.
		if(objActiveComponent != null){
			objActiveComponent.Init(this.topApiData.uEventData[uAreaData.mAreaData.areaId].clearMapCount);
		}

		// Shows cleared maps against the area's map total; for example, 3 cleared of 5 maps fills
		// formatAchivment with 3 and 5. The detail plate starts hidden and OnDisplayAchivmentPlate
		// toggles it.
		UtilComponent.SetLabel(lblAchivment,string.Format(formatAchivment, uAreaData.clearMapCount, uAreaData.uMapDataDict.Count ));
		UtilComponent.SetActive(objAchivmentDetail, false);


		// The open date is formatted with strFormatWarningOpenDate and becomes the first argument
		// of the warning text.
		string strOpenDate = DateTimeExtension.ConvertFromLanguage(this.mAreaData.openDate).ToString(strFormatWarningOpenDate);
		// Uses the master clearMissionCount when it is zero or more, and otherwise falls back to
		// clearMapCount; for example, -1 and 4 give 4.
		int clearMissionCount = (Cache.mst.eventMissionAreaData[eventId][this.mAreaData.areaId].clearMissionCount >= 0) ? Cache.mst.eventMissionAreaData[eventId][this.mAreaData.areaId].clearMissionCount : Cache.mst.eventMissionAreaData[this.topApiData.eventId][this.mAreaData.areaId].clearMapCount;
		// strFormatWarningText is replaced by its own filled result, so after this the field holds
		// the finished text rather than the template.
		strFormatWarningText = string.Format(strFormatWarningText, strOpenDate, clearMissionCount);


	}

	/// <summary>
	/// Plays the select sound, flips isShowAchivment and shows or hides the detail plate to match.
	/// </summary>
	public void OnDisplayAchivmentPlate(){
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);

		if(isShowAchivment){
			isShowAchivment = false;
			UtilComponent.SetActive(objAchivmentDetail, false);
		} else {
			isShowAchivment = true;
			UtilComponent.SetActive(objAchivmentDetail, true);
		}
	}


	/// <summary>
	/// An area listed in openAreaIds is drawn as NOT_SELECT, and one in clearAreaIds as ACTIVE,
	/// whatever the stored status says. This holds until ResetOpenAreaDataView or
	/// ResetClearAreaDataView clears the flag.
	/// openAreaIds is checked first, so it wins when an id is in both lists.
	/// </summary>
	private void SetAreaPicture(){

		var status = uAreaData.areaStatus;
		if(topApiData.openAreaIds.Contains(uAreaData.mAreaData.areaId)){
			status = APP_DEFINE.EVENT.AREA_STATUS.NOT_SELECT;
		} else if(topApiData.clearAreaIds.Contains(uAreaData.mAreaData.areaId)) {
			status = APP_DEFINE.EVENT.AREA_STATUS.ACTIVE;
		}

		// A status not listed below leaves the shown object and the achievement button as they
		// were.
		switch(status){
		case APP_DEFINE.EVENT.AREA_STATUS.CLEAR:
			ChangeObject(objClear);
			UtilComponent.SetActive(objAchivmentButton, true);
			break;
		case APP_DEFINE.EVENT.AREA_STATUS.COMPLETE:
			ChangeObject(objComplete);
			UtilComponent.SetActive(objAchivmentButton, true);
			break;
		case APP_DEFINE.EVENT.AREA_STATUS.NOT_OPEN:
			ChangeObject(objNotOpen);
			UtilComponent.SetActive(objAchivmentButton, false);


			// The open-date object is visible only while the area's isOpenDate is false. The label
			// fills strFormatOpenTarm with the date formatted by strFormatOpenDate.
			UtilComponent.SetActive(objOpenDate, !uAreaData.mAreaData.isOpenDate);
			String strDate = DateTimeExtension.ConvertFromLanguage(uAreaData.mAreaData.openDate).ToString(strFormatOpenDate);
			UtilComponent.SetLabel(lblOpenDate, string.Format(strFormatOpenTarm, strDate));
			break;
		case APP_DEFINE.EVENT.AREA_STATUS.NOT_SELECT:
			ChangeObject(objNotSelect);

			// activeEventOpen is optional, and its button state follows the event's own
			// isOpenDate.
			if(activeEventOpen != null){
				activeEventOpen.OnButton(Cache.mst.mstEventData[eventId].isOpenDate);
			}

			UtilComponent.SetActive(objAchivmentButton, false);
			break;
		case APP_DEFINE.EVENT.AREA_STATUS.ACTIVE:
			ChangeObject(objActive);
			UtilComponent.SetActive(objAchivmentButton, true);
			break;
		case APP_DEFINE.EVENT.AREA_STATUS.UNACTIVE :
			ChangeObject(objUnActive);
			UtilComponent.SetActive(objAchivmentButton, true);
			break;
		}

		// activeSelect is read without a null check, so every chip needs it assigned.
		activeSelect.OnButton(uAreaData.isSelect);

		// The consume marker is set only for statuses other than NOT_OPEN and NOT_SELECT, and
		// stays as it was for those two. It turns on when any map in the area has isConsumeOpen.
		if(activeConsume != null){
			if(status != APP_DEFINE.EVENT.AREA_STATUS.NOT_OPEN 
			   && status != APP_DEFINE.EVENT.AREA_STATUS.NOT_SELECT){
				var flg = false;
				foreach(var map in uAreaData.uMapDataDict) {
					if(map.Value.isConsumeOpen) {
						flg = true;
						break;
					}
				}
				activeConsume.OnButton(flg);
			}
		}
	}

	/// <summary>
	/// ContextMenu also lets each animation be started from the component's menu in the Unity
	/// editor.
	/// </summary>
	[ContextMenu("PlayOpenAnimation")]
	public void PlayOpenAnimation(){
		StartCoroutine(AnimEventAreaOpen());

	}

	[ContextMenu("PlayClearAnimation")]
	public void PlayClearAnimation(){
		StartCoroutine(AnimEventAreaClear());
	}

	/// <summary>
	/// With neither controller, the open flag is cleared at once. A modal controller takes
	/// priority: the flag is cleared and the chip redrawn before the dialog prefab loads, and the
	/// dialog's decide action ends the modal effect state. Otherwise the animation runs, its finish
	/// callback clears the flag, and this coroutine waits frame by frame while isAction is true.
	/// </summary>
	IEnumerator AnimEventAreaOpen(){

		if(openAnimCtrl == null && openModalCtrl == null){
			ResetOpenAreaDataView();
			yield break;
		}

		// Marks the effect as running while keeping the current modal state. The final call
		// switches the effect off again.
		SetIsEffect(true, isModalOpen);

		if(openModalCtrl != null){
			//演出の終了制御
			SetIsEffect(isEffectExce, true);

			ResetOpenAreaDataView();

			AssetBundleManager.Instance.LoadPrefab(APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(eventId), UtilFile.GetPrefabName<EventAnimDialogController>() , (prefab) => {
				var eventDialog = DialogManager.Show<EventAnimDialogController>(prefab);
				eventDialog.SetDecideAction((args) => {
					SetIsEffect(isEffectExce, false);
				});
			});
		} else if(openAnimCtrl != null) {
			openAnimCtrl.Init(false, false, null,() => {
				ResetOpenAreaDataView();
			});

			while(openAnimCtrl.isAction){
				yield return null;
			}

		}else {
			ResetOpenAreaDataView();
		}

		SetIsEffect(false, isModalOpen);

	}

	void ResetOpenAreaDataView(){
		// Clears this area's open flag in topApiData, then redraws using whatever status that
		// leaves.
		topApiData.ResetOpenApiFlg(uAreaData.mAreaData.areaId);
		SetAreaPicture();
	}

	IEnumerator AnimEventAreaClear(){

		// Without a clear animation, the clear flag is dropped at once and the chip redrawn.
		if(clearAnimCtrl == null){
			ResetClearAreaDataView();
			yield break;
		}

		SetIsEffect(true, isModalOpen);
		UtilComponent.SetActive(clearAnimCtrl, true);
		// Only the first clear reward is passed to the animation, or null when there are none; for
		// example, rewards [A, B] pass A.
		var reward = topApiData.uEventData[mAreaData.areaId].mAreaData.clearReward.Any() ? topApiData.uEventData[mAreaData.areaId].mAreaData.clearReward[0] : null;
		clearAnimCtrl.Init(false, true, reward, () => {
			ResetClearAreaDataView();
		});

		// Waits frame by frame until the animation finishes, then ends the effect state.
		while(clearAnimCtrl.isAction){
			yield return null;
		}

		SetIsEffect(false, isModalOpen);
	}

	void ResetClearAreaDataView(){
		// Removing the id drops the forced ACTIVE state, so the redraw uses the stored status
		// unless the id is still in openAreaIds.
		topApiData.clearAreaIds.Remove(uAreaData.mAreaData.areaId);
		SetAreaPicture();
	}

	/// <summary>
	/// Replaces the user entry only; nothing changes on screen until SetAreaPicture runs again, for
	/// example through one of the reset methods.
	/// </summary>
	public void UpdataUserData(UserEventMissionAreaData uAreaData){
		this.uAreaData = uAreaData;
	}
}
