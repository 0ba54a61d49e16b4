/*
 * Runs a modal for tuning the marker timing offset with a slider whose value is twice
 * MusicOptionData.markerTiming. Step buttons and reset move the slider. ChangeSpeed, OnPushFront,
 * OnPushBack, CloseModal and OnPushOK write the halved value back. InitModal stores an optional
 * completion callback and enables input on the speed label. ExecSetTiming records the next page
 * and panel in MusicInterface, starts PlayCalibration with the stored scene name, and can open a
 * page transition.
 */
using System;

using UnityEngine;

/// <summary>
/// OtoMarker タイミング調整用 Modal
/// </summary>
public class OtoTimingCheckModal : MonoBehaviour {
	public UISlider speedSlider;
	public UILabel speedLabel;
	public PlayCalibration playCalibration;		//キャリブレーション用オブジェクト
	public bool loadPageTransition;

	/// <summary>
	/// モーダル情報用
	/// </summary> 
	private Action callback = null;
	/// <summary>
	/// ロード文言
	/// </summary>
	public UILabel lblTuningTitle;
	public UILabel lblTuningMessage;
	public UILabel lblComment;
	public UILabel lblSlow;
	public UILabel lblFast;
	public UILabel lblAdjustment;
    public UILabel lblTestBtn;
	public UILabel lblDoneBtn;
	public UILabel lblBackBtn;

	/// <summary>
	/// This is captured from the slider in Awake, and OnPushReset restores it. It stays 0 when
	/// there is no slider.
	/// </summary>
	private float defaultValue;	//!< デフォルト値

	/// <summary>
	/// This step is in slider units, so it moves markerTiming by 0.025.
	/// </summary>
	private const float ONE_MATER = 0.05f;
	public readonly int idxTuning = 1;
	public readonly int idxTimingCheck = 2;
	/// <summary>
	/// This is set only by the two-argument InitModal and is passed to ExecCalibration. Otherwise
	/// it stays empty.
	/// </summary>
	private String nextSceneName = string.Empty;		//次のシーンの名前
	public int useTrack = 1;

	/// <summary>
	/// This is a slider step of 0.02, which is 0.01 of markerTiming. The Left and Right buttons
	/// only move the slider, and markerTiming is written by the handlers that halve the slider
	/// value.
	/// </summary>
	public float addValue = 0.02f;

	public void Awake() {
		if( speedSlider ) {
			// For example, a markerTiming of 0.25 puts the slider at 0.5, and every write-back
			// divides by 2.
			speedSlider.value = MusicOptionData.markerTiming * 2;

			//デフォルト値設定
			defaultValue = speedSlider.value;
		}
		if( speedLabel ) {
			// The label starts rounded to 3 decimals, while ChangeSpeed later formats it with 2.
			speedLabel.text = OtoTools.ToHalfAdjust(MusicOptionData.markerTiming, 3).ToString();
		}
	}

	public void Start() {
		UtilComponent.SetLabel(lblTuningTitle, MST_MESSAGE.OtoGame.OTO_GAME_TUNING_TITLE);
		UtilComponent.SetLabel(lblTuningMessage, MST_MESSAGE.OtoGame.OTO_GAME_TUNING_MESSAGE);
		UtilComponent.SetLabel(lblComment, MST_MESSAGE.OtoGame.OTO_GAME_TUNING_COMMENT);
		UtilComponent.SetLabel(lblSlow, MST_MESSAGE.OtoGame.OTO_GAME_TUNING_SLOW);
		UtilComponent.SetLabel(lblFast, MST_MESSAGE.OtoGame.OTO_GAME_TUNING_FAST);
		UtilComponent.SetLabel(lblAdjustment, MST_MESSAGE.OtoGame.OTO_GAME_TUNING_ADJUST_VALUE);
        UtilComponent.SetLabel(lblTestBtn, MST_MESSAGE.OtoGame.OTO_GAME_TUNING_TEST_MODE);
		UtilComponent.SetLabel(lblDoneBtn, MESSAGE_DEFINE.BUTTON.DONE);
		UtilComponent.SetLabel(lblBackBtn, MST_MESSAGE.BUTTON.BACK);
	}

	/// <summary>
	/// モーダルの初期化
	/// </summary>
	/// <param name="callback">モーダルの終了時に呼ばれるコールバック</param>
	/// <param name="nextScene">シーン名</param>
	public void InitModal(Action callback, String nextScene) {
		nextSceneName = nextScene;
		InitModal(callback);
	}

	/// <summary>
	/// モーダルの初期化
	/// </summary>
	/// <param name="callback">モーダルの終了時に呼ばれるコールバック</param>
	public void InitModal(Action callback) {
		this.callback = callback;
		SetEnable(true);
	}

	public void SetEnable(bool isEnable) {
		if( speedLabel == null ) {
			return;
		}
		// Only the collider on the speed label is switched. Nothing happens if the label or its
		// BoxCollider is missing.
		BoxCollider collider = speedLabel.GetComponent<BoxCollider>();
		if( collider != null ) {
			collider.enabled = isEnable;
		}
	}

	/// <summary>
	/// スピードUIのチェンジ
	/// </summary>
	public void ChangeSpeed() {
		MusicOptionData.markerTiming = speedSlider.value / 2;
		if( speedLabel ) {
			speedLabel.text = string.Format("{0:f2}", MusicOptionData.markerTiming);
		}
	}

	public void OnPushSpeedLeft() {
		if(speedSlider != null){
			speedSlider.value -= addValue;
		}
	}

	public void OnPushSpeedRight() {
		if(speedSlider != null){
			speedSlider.value += addValue;
		}
	}

	public void OnPushReset() {
		if(speedSlider != null){
			speedSlider.value = defaultValue;
		}
	}

	/// <summary>
	/// モーダルを閉じる
	/// </summary>
	public void CloseModal () {
		if(speedSlider){
			MusicOptionData.markerTiming = speedSlider.value / 2;
		}
  	}

	/// <summary>
	/// OKボタン
	/// </summary>
	public void OnPushOK () {
		if( speedSlider != null  ) {
			MusicOptionData.markerTiming = speedSlider.value / 2;
		}

		// When a callback is set, closing is left to it; without one, the modal deactivates its
		// own GameObject.
		if( callback != null ) {
			callback();
		}  
		else {
			gameObject.SetActive(false);
		}
	}

	public void OnPushFront() {
		AppDebug.Log("OnPushFront");
		// Unlike the Left and Right handlers, this writes markerTiming at once.
		speedSlider.value -= ONE_MATER;
		MusicOptionData.markerTiming = speedSlider.value / 2;
	}

	public void OnPushBack() {
		AppDebug.Log("OnPushBack");
		speedSlider.value += ONE_MATER;
		MusicOptionData.markerTiming = speedSlider.value / 2;
	}

	public void OnPushSetTiming() {
		ExecSetTiming();
	}
	public void OnPushCheck() {
		ExecSetTiming();
	}
	public void ExecSetTiming() {
		AppDebug.Log (MusicInterface.Instance.nextPanelID);
		AppDebug.Log (MusicInterface.Instance.nextPageID);
		AppDataDump.DumpData(MusicInterface.Instance.nextPanelDisplayOptionParam, null, AppDebug.LogType.Devlop);

		ExecSetTiming(MusicInterface.Instance.nextPageID,MusicInterface.Instance.nextPanelID,MusicInterface.Instance.nextPanelDisplayOptionParam);
	}
	public void ExecSetTiming(APP_DEFINE.PAGE_ID nextPageID,APP_DEFINE.PANEL_ID nextPanelID,AppData param){
		switch (nextPanelID) {
		// Deck panels get a copy of TreeData.Map, with event_id added for event stages, plus
		// previous-panel options built for deck selection. Every other panel passes null for both.
		case APP_DEFINE.PANEL_ID.LIVE_DECK:
		case APP_DEFINE.PANEL_ID.LIVE_DECK_SCENARIO:
				var mapdata = TreeData.Map;
				if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT) {
					var event_id = (MusicInterface.Instance.mstStageData as MstEventStageData).eventId;
					mapdata ["event_id"] = (int)event_id;

					var mstevenDate = Cache.mst.mstEventData [event_id];
				}
				MusicInterface.Instance.SetTuningPageInfo(nextPageID, 
					mapdata, 
					nextPanelID,
					param,
					MusicInterfaceUtil.MakePrebPanelOptionsForDeckSelect( nextPageID , nextPanelID ));
            break;

        default:
				MusicInterface.Instance.SetTuningPageInfo(nextPageID, 
					null, 
					nextPanelID,
					param,
					null);
			break;
		}

		// Calibration starts only after the tuning page info has been stored. The transition opens
		// only when loadPageTransition is set and both the page and its Transitioner exist.
		playCalibration.ExecCalibration(nextSceneName);
		if (loadPageTransition) {
			if (AppMgrs.page != null) {
				if (AppMgrs.page.Transitioner != null) {
						AppMgrs.page.Transitioner.Open(null);
				}
			}
		}
	}



	private void ExecErrored() {
		//放置
	}
}
