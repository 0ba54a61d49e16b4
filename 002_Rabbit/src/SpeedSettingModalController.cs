/*
 * Drives the live settings modal. During preparation it covers the buttons while a medley event is
 * being played. On appear it loads marker speed, performance spec, movie, marker line color and
 * enjoy SE settings from Cache.kvsOption into the controls. Toggle handlers write their setting to
 * Cache.kvsOption at once and update the paired sprites, whereas the slider's speed is written
 * only when the decide button is pressed. Other buttons open the timing calibration modal or run
 * the caller's sample-play action.
 */
using UnityEngine;

public class SpeedSettingModalController : ModalController
{
	public UISlider speedSlider;
	public UILabel lblSpeckName;

	public string[] strSpeckName;

	public SpriteSwitchingComponent[] spswSpecSwitchList;

	public SpriteSwitchingComponent spswMovieSwitchOn;
	public SpriteSwitchingComponent spswMovieSwitchOff;

	public SpriteSwitchingComponent spswMarkerLineColorSwitchOn;
	public SpriteSwitchingComponent spswMarkerLineColorSwitchOff;

	public GameObject objEnjoySeRoot;
	public SpriteSwitchingComponent spswEnjoySeOn;
	public SpriteSwitchingComponent spswEnjoySeOff;

	public GameObject[] buttonCoverList;

	public string strSpeckFormat = "演出（{0}スペック向け）";

	protected override void ViewActionPrep()
	{
		// All covers are hidden first, so they are left showing only when the event check below
		// turns them back on.
		for (int i=0; i<this.buttonCoverList.Length; ++i)
		{
			UtilComponent.SetActive( this.buttonCoverList[i], false );
		}

		// An event ID of zero or less means no event is being played, so the master lookup is
		// skipped.
		if (MusicInterface.Instance.playEventId > 0)
		{
			MstEventData mstData = Cache.mst.mstEventData [MusicInterface.Instance.playEventId];
			if (mstData.eventType == APP_DEFINE.EVENT.EVENT_TYPE.MEDLEY)
			{
				for (int i=0; i<this.buttonCoverList.Length; ++i)
				{
					UtilComponent.SetActive( this.buttonCoverList[i], true );
				}
			}
		}
		// 親クラスのプレファブ表示前処理　
		base.ViewActionPrep();
	}

	protected override void ViewActionWillApper()
	{
		base.ViewActionWillApper();

		// 通常スペック・低スペック向けのラベル設定
		SetLiveData();
	}

	// データから設定を反映する
	private void SetLiveData()
	{
		// Unity's bool conversion of the component skips the slider when it is not assigned; the
		// same check guards the save in OnPushDecide.
		if( this.speedSlider )
			this.speedSlider.value	= Cache.kvsOption.markerSpeed;

		this.SpecSwitchChange( Cache.kvsOption.isLowSpeckMode, Cache.kvsOption.isLowestSpeckMode );
		this.MovieSwitchChange( Cache.kvsOption.isPlayMovie );
		this.ChangeMarkerLineColorSwitchChange(Cache.kvsOption.isChangeInnerColor);

		// The cast assumes this modal was opened with a SpeedSettingModalDisplayOption. The enjoy
		// SE row is shown only for EVENT stages, but its switch state is loaded either way.
		SpeedSettingModalDisplayOption dispOpt = (modalDispOpt as SpeedSettingModalDisplayOption);

		UtilComponent.SetActive(objEnjoySeRoot, dispOpt.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT);
		this.ChangeEnjoySeSwitchChange(Cache.kvsOption.isUseEnjoySe);
	}


	// デフォルト設定にする
	public void  ResetKvsData()
	{
		// Resets the stored live options, then reloads every control from them so the modal shows
		// the defaults at once.
		Cache.kvsOption.ResetLive();
		this.SetLiveData();
	}


	public void SetSliderSpeed( float value )
	{
		AppDebug.Log( string.Empty, AppDebug.LogType.Todo );
	}


	private void SaveSpeed( float value )
	{
		Cache.kvsOption.markerSpeed = value;
	}


	public void SpecSwitchNormal()
	{
		// The three spec buttons map to flag pairs (low, lowest): normal is (false, false), mid is
		// (true, false) and low is (true, true).
		Cache.kvsOption.isLowSpeckMode = false;
		Cache.kvsOption.isLowestSpeckMode = false;
		this.SpecSwitchChange( Cache.kvsOption.isLowSpeckMode, Cache.kvsOption.isLowestSpeckMode );
	}


	public void SpecSwitchMid()
	{
		Cache.kvsOption.isLowSpeckMode = true;
		Cache.kvsOption.isLowestSpeckMode = false;
		this.SpecSwitchChange( Cache.kvsOption.isLowSpeckMode, Cache.kvsOption.isLowestSpeckMode );
	}


	public void SpecSwitchLow()
	{
		Cache.kvsOption.isLowSpeckMode = true;
		Cache.kvsOption.isLowestSpeckMode = true;
		this.SpecSwitchChange( Cache.kvsOption.isLowSpeckMode, Cache.kvsOption.isLowestSpeckMode );
	}


	private void SpecSwitchChange( bool isLowSpeck, bool isLowestSpeck )
	{
		int index = 0;

		// The lowest flag wins over the low flag; for example, low true with lowest true gives
		// index 2.
		if( isLowestSpeck ) {
			index = 2;
		}
		else if( isLowSpeck ) {
			index = 1;
		}
		else {
			index = 0;
		}

		// Only the switch at index is lit. The label is rewritten only when strSpeckName has an
		// entry at that index; for example, index 1 with a two-name array formats strSpeckFormat
		// with strSpeckName[1]. With fewer than three switches, the lowest setting lights none of
		// them.
		for( int i = 0; i < this.spswSpecSwitchList.Length; ++i ) {
			bool isON = i == index;
			this.spswSpecSwitchList[i].SetViewSpriteImage( isON );
			if( isON && this.strSpeckName.Length > i ) {
				UtilComponent.SetLabel( this.lblSpeckName, string.Format( strSpeckFormat, strSpeckName[i] ) );
			}
		}
	}

	/*
	 *  演出設定
	 */
	public void OnPushMovieSwitchOn()
	{
		this.MovieSwitchChange( true );

	}

	public void OnPushMovieSwitchOff()
	{
		this.MovieSwitchChange( false );
	}

	private void MovieSwitchChange(bool flg)
	{
		// The option is stored first, then the sprites are set as a pair, one showing on and the
		// other off; each sprite is skipped if unassigned.
		Cache.kvsOption.isPlayMovie = flg;
		if (this.spswMovieSwitchOn)
			this.spswMovieSwitchOn.SetViewSpriteImage(flg);
		if (this.spswMovieSwitchOff)
			this.spswMovieSwitchOff.SetViewSpriteImage(!flg);
	}

	/*
	 * アイドルラインの設定
	 */
	public void OnPushColorSwitchOn()
	{
		this.ChangeMarkerLineColorSwitchChange(true);
	}

	public void OnPushColorSwitchOff()
	{
		this.ChangeMarkerLineColorSwitchChange(false);
	}

	private void ChangeMarkerLineColorSwitchChange(bool flg)
	{
		Cache.kvsOption.isChangeInnerColor = flg;
		this.spswMarkerLineColorSwitchOn.SetViewSpriteImage(flg);
		this.spswMarkerLineColorSwitchOff.SetViewSpriteImage(!flg);
	}


	/*
	 * エンジョイSEの設定
	 */
	public void OnPushEnjoySeSwitchOn()
	{
		this.ChangeEnjoySeSwitchChange(true);
	}

	public void OnPushEnjoySeSwitchOff()
	{
		this.ChangeEnjoySeSwitchChange(false);
	}

	private void ChangeEnjoySeSwitchChange(bool flg)
	{
		Cache.kvsOption.isUseEnjoySe = flg;
		this.spswEnjoySeOn.SetViewSpriteImage(flg);
		this.spswEnjoySeOff.SetViewSpriteImage(!flg);
	}


	/*
	 * タイミング調整ボタン
	 */
	public void OnPushCalibration()
	{
		// The current music interface state is saved before moving to the calibration modal.
		Cache.kvsUser.musicBreakData.SaveMusicInterfaceInfo(MusicInterface.Instance);

		ModalDisplayOption dispOpt = new ModalDisplayOption( PREFAB_PATH.MODAL.TIMING_CHECK_MODAL );
		// The next-page and next-panel IDs are forwarded only when this modal received them, so
		// the calibration modal gets the same destination.
		if (modalDispOpt.option.ContainsKey (CalibrationModalController.KeyNameNextPageID)) {
			dispOpt.option[CalibrationModalController.KeyNameNextPageID] = modalDispOpt.option [CalibrationModalController.KeyNameNextPageID];
		}
		if (modalDispOpt.option.ContainsKey (CalibrationModalController.KeyNameNextPanelID)) {
			dispOpt.option [CalibrationModalController.KeyNameNextPanelID] = modalDispOpt.option [CalibrationModalController.KeyNameNextPanelID];
		}

		TreeData data = TreeData.Map;
		data["LoadMusicInterface"] = new TreeData(true);
		dispOpt.option[CalibrationModalController.keyNameParam] = data;
		AppMgrs.scene.ShowModal( dispOpt );
	}


	public void OnPushDecide()
	{
		// The slider value is saved only here; OnPushSamplePlay hides the modal without saving it,
		// while the toggles were already saved when they were pressed.
		if( this.speedSlider )
			this.SaveSpeed( this.speedSlider.value );

		this.HideModal();
	}


	public void OnPushSamplePlay()
	{
		SpeedSettingModalDisplayOption dispOpt = ( modalDispOpt as SpeedSettingModalDisplayOption );
		// The caller's action runs before the modal is hidden; with no action, the button only
		// closes the modal.
		if( dispOpt.actionPlaySample != null ) {
			dispOpt.actionPlaySample();
		}
		this.HideModal();
	}

}
