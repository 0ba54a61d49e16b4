/*
 * Edits live-play options stored in Cache.kvsOption: marker speed, drawing quality, movie
 * playback, marker colour change and event sound effects. Labels are set before the dialog shows.
 * SetLiveData reads the stored values into the controls after the base show step and again after a
 * reset. Switch taps write their option immediately, while the slider value is saved only by
 * OnPushDecide. The other exits are sample play, which calls decideAction, and calibration, which
 * opens another dialog.
 */
using UnityEngine;

/// <summary>
/// ライブ設定ダイアログ
/// </summary>
public class SpeedSettingDialogController : BaseDialogController {

	[Space]

	// 速度設定スライダー
	public UISlider speedSlider;
	
	// ラベル
	public UILabel lblMusicSpeed;
	public UILabel lblMusicSpeedHI;
	public UILabel lblMusicSpeedLOW;
	public UILabel lblSamplePlay;
	public UILabel lblSamplePlayDone;
	public UILabel lblSpeckName;
	public UILabel lblSpeckLow;
	public UILabel lblSpeckMid;
	public UILabel lblSpeckHigh;
	public UILabel lblMovieSetting;
	public UILabel lblMovieSettingON;
	public UILabel lblMovieSettingOFF;
	public UILabel lblTuning;
	public UILabel lblTuningDone;
	public UILabel lblChangeMarkerColor;
	public UILabel lblChangeMarkerColorON;
	public UILabel lblChangeMarkerColorOFF;
	public UILabel lblEnjoySE;
	public UILabel lblEnjoySEON;
	public UILabel lblEnjoySEOFF;

	public SpriteSwitchingComponent[] spswSpecSwitchList;
	public SpriteSwitchingComponent spswMovieSwitchOn;
	public SpriteSwitchingComponent spswMovieSwitchOff;
	public SpriteSwitchingComponent spswMarkerLineColorSwitchOn;
	public SpriteSwitchingComponent spswMarkerLineColorSwitchOff;

	public GameObject objEnjoySeRoot;
	public SpriteSwitchingComponent spswEnjoySeOn;
	public SpriteSwitchingComponent spswEnjoySeOff;

	public GameObject[] buttonCoverList;

	public UILabel lblSetDefault;
	public UILabel lblDone;

	/// <summary>
	/// Set by SetData, this decides whether the event sound-effect row is shown.
	/// </summary>
	private APP_DEFINE.LIVE.STAGE_KIND stageKind;

	/// <summary>
	/// パス情報
	/// </summary>
	public override string Path {
		get {
			return "Prefabs/Dialog/Live/SpeedSettingDialog";
		}
	}

	/// <summary>
	/// 初期化（必要なデータはこの時点で受け取る）
	/// </summary>
	/// <returns>自身を返す</returns>
	/// <param name="args">Arguments.</param>
	public override DialogController SetData(params object[] args){
		this.stageKind = GetArgs<APP_DEFINE.LIVE.STAGE_KIND>(0, args);
		return this;
	}

	/// <summary>
	/// 表示する前の処理を書く
	/// </summary>
	protected override void ViewActionPrep() {
		// Every button cover starts hidden each time the dialog is prepared.
		for (int i = 0; i < buttonCoverList.Length; i++){
			UtilComponent.SetActive(buttonCoverList[i], false);
		}

		SetLabels();
		base.ViewActionPrep();
	}

	//ラベル初期設定
	private void SetLabels(){
		//タイトル
		lblTitle.SetLabel(MST_MESSAGE.OPTION.LIVE_SETTING_TITLE);
		//速度設定
		lblMusicSpeed.SetLabel(MST_MESSAGE.OPTION.MUSIC_SPEED_TITLE);
		lblMusicSpeedHI.SetLabel(MST_MESSAGE.OPTION.MUSIC_SPEED_HI);
		lblMusicSpeedLOW.SetLabel(MST_MESSAGE.OPTION.MUSIC_SPEED_LOW);
		//サンプル再生
		lblSamplePlay.SetLabel(MST_MESSAGE.OPTION.SAMPLE_PLAY_TITLE);
		lblSamplePlayDone.SetLabel(MST_MESSAGE.BUTTON.EXECUTION);
		//描画処理設定
		lblSpeckHigh.SetLabel(MST_MESSAGE.OPTION.SPECK_SETTING_HIGH);
		lblSpeckMid.SetLabel(MST_MESSAGE.OPTION.SPECK_SETTING_MID); 
		lblSpeckLow.SetLabel(MST_MESSAGE.OPTION.SPECK_SETTING_LOW);
		//ライブ動画設定
		lblMovieSetting.SetLabel(MST_MESSAGE.OPTION.MOVIE_SETTING_TITLE);
		lblMovieSettingON.SetLabel(MST_MESSAGE.OPTION.SET_ON);
		lblMovieSettingOFF.SetLabel(MST_MESSAGE.OPTION.SET_OFF);
		//調整設定
		lblTuning.SetLabel(MST_MESSAGE.OPTION.TUNING_TITLE);
		lblTuningDone.SetLabel(MST_MESSAGE.BUTTON.EXECUTION);
		//音ゲーマーカー線の色を変えるかどうか
		lblChangeMarkerColor.SetLabel(MST_MESSAGE.OPTION.CHANGE_MARKER_COLOR_TITLE);
		lblChangeMarkerColorON.SetLabel(MST_MESSAGE.OPTION.SET_ON);
		lblChangeMarkerColorOFF.SetLabel(MST_MESSAGE.OPTION.SET_OFF);
		//ライブ演出SEを再生するかどうか
		lblEnjoySE.SetLabel(MST_MESSAGE.OPTION.ENJOY_SE_SETTING_TITLE);
		lblEnjoySEON.SetLabel(MST_MESSAGE.OPTION.SET_ON);
		lblEnjoySEOFF.SetLabel(MST_MESSAGE.OPTION.SET_OFF);
		//ボタン
		lblSetDefault.SetLabel(MST_MESSAGE.OPTION.SET_DEFAULT);
		lblDone.SetLabel(MST_MESSAGE.BUTTON.EXECUTION);
	}

	/// <summary>
	/// 表示の次の処理を書く
	/// </summary>
	protected override void ViewActionWillApper() {
		base.ViewActionWillApper();
		// Runs after the base step, so the controls show the values currently stored.
		SetLiveData();
	}

	//保存データ読み込んで表示
	private void SetLiveData(){
		// スライダー設定
		if (speedSlider) { 
			// The slider is optional; without it, the stored speed is neither shown nor saved.
			speedSlider.value = Cache.kvsOption.markerSpeed;
		}

		//画質設定
		SpecSwitchChange(Cache.kvsOption.isLowSpeckMode, Cache.kvsOption.isLowestSpeckMode);

		//ライブ動画設定
		MovieSwitchChange(Cache.kvsOption.isPlayMovie);

		//マーカーカラーを変えるかどうか
		ChangeMarkerLineColorSwitchChange(Cache.kvsOption.isChangeInnerColor);

		//ライブ演出SE設定
		UtilComponent.SetActive(objEnjoySeRoot, this.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT);
		// The row itself is shown only for EVENT stages, but the switch sprites are updated from
		// the stored flag in every case.
		ChangeEnjoySeSwitchChange(Cache.kvsOption.isUseEnjoySe);
	}

	//標準設定にする
	public void ResetKvsData(){
		// Restores the stored live options to their defaults, then redraws every control from
		// them.
		Cache.kvsOption.ResetLive();
		SetLiveData();
	}

	//描画を標準に設定
	public void SpecSwitchNormal(){
		// The three drawing buttons store a pair of flags: normal is false/false, light is
		// true/false and lightest is true/true.
		Cache.kvsOption.isLowSpeckMode = false;
		Cache.kvsOption.isLowestSpeckMode = false;
		SpecSwitchChange(Cache.kvsOption.isLowSpeckMode,Cache.kvsOption.isLowestSpeckMode);
	}

	//描画を軽量に設定
	public void SpecSwitchMid(){
		Cache.kvsOption.isLowSpeckMode = true;
		Cache.kvsOption.isLowestSpeckMode = false;
		SpecSwitchChange(Cache.kvsOption.isLowSpeckMode,Cache.kvsOption.isLowestSpeckMode);
	}

	//描画を超軽量に設定
	public void SpecSwitchLow(){
		Cache.kvsOption.isLowSpeckMode = true;
		Cache.kvsOption.isLowestSpeckMode = true;
		SpecSwitchChange(Cache.kvsOption.isLowSpeckMode,Cache.kvsOption.isLowestSpeckMode);
	}

	//スペック設定切替表示変更
	private void SpecSwitchChange(bool isLowSpeck,bool isLowestSpeck){
		// Lowest takes priority over low: flags (true,true) give index 2, (true,false) give 1 and
		// (false,false) give 0; a lone isLowestSpeck also gives 2.
		int index = 0;
		if(isLowestSpeck){
			index = 2;
		} else if(isLowSpeck){
			index = 1;
		} else{
			index = 0;
		}
		var arg = new string[]{MST_MESSAGE.OPTION.HIGH_SPEC, MST_MESSAGE.OPTION.MID_SPEC, MST_MESSAGE.OPTION.LOW_SPEC};
		for (int i = 0; i < spswSpecSwitchList.Length; i++){
			bool flg = i == index;
			spswSpecSwitchList[i].SetViewSpriteImage(flg);
			// Only the selected switch sets the spec name, and the arg.Length check skips any
			// switch beyond the three names.
			if(flg && arg.Length > i){
				lblSpeckName.SetLabel(string.Format(MST_MESSAGE.OPTION.SPEC_FORMAT, arg[i]));
			}
		}
	}

	//ライブで動画を流すON
	public void OnPushMovieSwitchOn(){
		MovieSwitchChange(true);
	}

	//ライブで動画を流すOFF
	public void OnPushMovieSwitchOff(){
		MovieSwitchChange(false);
	}

	//ライブで動画を流すON・OFF切り替え処理
	private void MovieSwitchChange(bool flg){
		// Movie switches store the flag at once and light the ON sprite when it is true and the
		// OFF sprite otherwise; a switch object that is not assigned is skipped.
		Cache.kvsOption.isPlayMovie = flg;
		if (spswMovieSwitchOn) { 
			spswMovieSwitchOn.SetViewSpriteImage(flg);
		}
		if (spswMovieSwitchOff) { 
			spswMovieSwitchOff.SetViewSpriteImage(!flg);
		}
	}

	//音ゲーマーカー線の色を変えるON
	public void OnPushColorSwitchOn(){
		ChangeMarkerLineColorSwitchChange(true);
	}

	//音ゲーマーカー線の色を変えるOFF
	public void OnPushColorSwitchOff(){
		ChangeMarkerLineColorSwitchChange(false);
	}

	//音ゲーマーカー線の色を変えるON・OFF切り替え処理
	private void ChangeMarkerLineColorSwitchChange(bool flg){
		// Stores the flag immediately and shows ON or OFF by which of the two sprites is lit.
		Cache.kvsOption.isChangeInnerColor = flg;
		spswMarkerLineColorSwitchOn.SetViewSpriteImage(flg);
		spswMarkerLineColorSwitchOff.SetViewSpriteImage(!flg);
	}

	//ライブ演出SEを再生するON
	public void OnPushEnjoySeSwitchOn(){
		ChangeEnjoySeSwitchChange(true);
	}

	//ライブ演出SEを再生するOFF
	public void OnPushEnjoySeSwitchOff(){
		ChangeEnjoySeSwitchChange(false);
	}

	private void ChangeEnjoySeSwitchChange(bool flg){
		Cache.kvsOption.isUseEnjoySe = flg;
		this.spswEnjoySeOn.SetViewSpriteImage(flg);
		this.spswEnjoySeOff.SetViewSpriteImage(!flg);
	}

	//調整遷移
	public void OnPushCalibration(){
		// Saves the current music interface state before the calibration dialog opens with the
		// current page and panel ids and a LoadMusicInterface flag; when calibration decides, this
		// dialog hides as well.
		Cache.kvsUser.musicBreakData.SaveMusicInterfaceInfo(MusicInterface.Instance);
		TreeData param = TreeData.Map; param["LoadMusicInterface"] = (AppData)new TreeData(true);
		DialogManager.Show<CalibrationDialogController>(false).SetData(
			AppMgrs.page.CurrentPageId, AppMgrs.page.CurrentPanelId, param
		).SetDecideAction((_) => { 
			Hide();
		});
	}

	//タップした時
	public void OnPushDecide(){
        // DecideAction呼ばずに終了
		// 速度設定
		if (speedSlider) {
			// The slider value is written only here, so the sample-play and calibration paths
			// leave the stored speed unchanged.
			Cache.kvsOption.markerSpeed = speedSlider.value;
		}
		Hide();
	}

	//サンプル再生したとき
	public void OnPushSamplePlay(){
		if (decideAction != null) {
			// Sample play is reported to the caller through decideAction with no arguments before
			// the dialog hides.
			decideAction();
		}
		Hide();
	}

	//端末のBackボタン
	public override void OnAndroidBackButton(){
		//何もしない
	}

}
