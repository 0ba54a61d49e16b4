/*
 * Shows one mission target row on the selected map. Init fills the title, target sprites, gauge
 * and progress label from a UserEventMissionContentData, and picks a total-count gauge or a
 * single-value display by mission type. PlayAnimation marks the mission's content data as
 * animating, animates the gauge from scoreProgress to displayScore, then plays the clear animation
 * if the mission is in the map's clearMissionIds. The animating flag lives in MissionEventData's
 * selected map data, not in this view, and isProcess reads it from there.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Event mission target data view.
/// </summary>
public class MissionEventTargetDataView : BaseDataView
{
	/// <summary>
	/// ミッションタイトル.
	/// </summary>
	public UILabel lblmissionTitle;

	/// <summary>
	/// 選択アイコン.
	/// </summary>
	public GameObject objSelectIcon;

	/// <summary>
	/// 未クリア背景.
	/// </summary>
	public GameObject objNoCrearRoot;

	/// <summary>
	/// クリア背景.
	/// </summary>
	public GameObject objClearRoot;

	/// <summary>
	/// HP用スライド.
	/// </summary>
	public UISlider hpSlider;

	/// <summary>
	/// ミッション達成イメージ　未クリア.
	/// </summary>
	public UISprite spNoClearTarget;

	/// <summary>
	/// ミッション達成イメージ　クリア.
	/// </summary>
	public UISprite spClearTarget;

	/// <summary>
	/// HPラベル.
	/// </summary>
	public UILabel lblHP;

	/// <summary>
	/// ラベルフレーム選択.
	/// </summary>
	public bool isFrame;

	/// <summary>
	/// 合計側の表示オブジェクト.
	/// </summary>
	public GameObject objTotal;

	/// <summary>
	/// 一回の最大値のやつの表示用オブジェクト.
	/// </summary>
	public GameObject objOne;

	/// <summary>
	/// ボタンのコンポーネント.
	/// </summary>
	public ButtonComponent buttonComponent;

	/// <summary>
	/// When null, CheckClearAnimation only refreshes the pictures.
	/// </summary>
	public MissionEventStageClearAnimController clearAnimCtrl;

	private const int SLIDER_MAX_VALUE = 1;

	public string strFormatHP = "{0}/{1}";
	/// <summary>
	/// Used for MISS missions that have no score yet and are not cleared; a clear score of 3 gives
	/// "-/3".
	/// </summary>
	public string strFormatMissHp = "-/{0}";
	public string strFormatClearHP = "[ff216aff]{0}[-]/{1}";

	/// <summary>
	/// ユーザー情報のコンテンツデータ.
	/// </summary>
	/// <value>The user content data.</value>
	public UserEventMissionContentData userContentData { get; private set; }

	/// <summary>
	/// ミッション配置順.
	/// </summary>
	/// <value>The index of the mission.</value>
	public int missionIndex { get; private set; }

	/// <summary>
	/// Slider value per point of score, 1 / clearScore. InitHpSlider sets it and the gauge
	/// animation reuses it.
	/// </summary>
	private float changeValue;

	/// <summary>
	/// 処理中フラグ
	/// </summary>
	public override bool isProcess {
		get {
			if ( base.isProcess || AppMgrs.access.isProcess || AppMgrs.assettBndle.isProcess ) { return true; }
			// Busy while the shared content data for this mission reports that its clear animation
			// is playing.
			if( MissionEventData.instance.selectMapData.userMissionContentData[userContentData.missionId].isPaleyClearAnimation) { return true; }
			return false;
		}
	}

	/// <summary>
	/// 初期化処理.
	/// </summary>
	/// <param name="userContentData">User content data.</param>
	/// <param name="index">Index.</param>
	public void Init ( UserEventMissionContentData userContentData, int index )
	{
		// 値の初期化
		this.userContentData = userContentData;
		missionIndex = index;

		SetLabel( lblmissionTitle, APP_DEFINE.EVENT.MISSION_TYPE_NAME[this.userContentData.mContentData.missionType] );
		if ( spNoClearTarget != null && spClearTarget != null ) {
			// Sprite variant 2 means cleared and 1 means not cleared; the clear sprite always uses
			// 2. Boss maps use the boss name format, and other maps use a format that also takes
			// the row number index + 1.
			int status = userContentData.missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR ? 2 : 1;
			if ( MissionEventData.instance.selectMapData.mMapData.isBossFlg ) {
				SetSprite( spClearTarget, string.Format( APP_DEFINE.EVENT.TARGET_BOSS_FILE_NAME, 2 ) );
				SetSprite( spNoClearTarget, string.Format( APP_DEFINE.EVENT.TARGET_BOSS_FILE_NAME, status ) );
			} else {
				SetSprite( spClearTarget, string.Format( APP_DEFINE.EVENT.TARGET_WIMP_FILE_NAME, index + 1, 2 ) );
				SetSprite( spNoClearTarget, string.Format( APP_DEFINE.EVENT.TARGET_WIMP_FILE_NAME, index + 1, status ) );
			}
			spClearTarget.MakePixelPerfect();
			spNoClearTarget.MakePixelPerfect();
		}

		// Total-type missions show the gauge. Single-value types show objOne and call
		// UpdateScoreProgress at once, while total types keep the old scoreProgress until
		// StartHpSliderAnim updates it. Types not listed leave both objects as they were.
		switch(this.userContentData.mContentData.missionType)
		{
		case APP_DEFINE.EVENT.MISSION_TYPE.PERFECT:
		case APP_DEFINE.EVENT.MISSION_TYPE.SCORE:
		case APP_DEFINE.EVENT.MISSION_TYPE.PLAY:
		case APP_DEFINE.EVENT.MISSION_TYPE.COMBO:
		case APP_DEFINE.EVENT.MISSION_TYPE.GRADE:
			SetActive(objTotal, true);
			SetActive(objOne, false);
			InitHpSlider();
			break;
		case APP_DEFINE.EVENT.MISSION_TYPE.ONE_SCORE:
		case APP_DEFINE.EVENT.MISSION_TYPE.ONE_COMBO:
		case APP_DEFINE.EVENT.MISSION_TYPE.MISS:
		case APP_DEFINE.EVENT.MISSION_TYPE.STORY:
			SetActive (objTotal, false);
			SetActive (objOne, true);
			this.userContentData.UpdateScoreProgress();
			break;
		}

		SetMissionPicture ();

		// The mission is marked cleared after SetMissionPicture, so the row keeps its uncleared
		// picture until CheckClearAnimation calls SetMissionPicture again.
		if(MissionEventData.instance.selectMapData.clearMissionIds.Contains(this.userContentData.missionId)) {
			this.userContentData.SetClearMissionStatus();
		}

		// The label effect is set only when the mission is cleared and no gauge change is pending,
		// that is when scoreProgress already equals displayScore.
		if(this.userContentData.missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR && this.userContentData.scoreProgress == this.userContentData.displayScore) {
			lblHP.effectStyle = isFrame == false ? UILabel.Effect.None : UILabel.Effect.Outline;
		}

		SetLabel( lblHP, string.Format(strFormatHP, this.userContentData.scoreProgress, this.userContentData.mContentData.clearScore) );
		// For a MISS mission with score 0 that is not cleared, this replaces the progress text
		// with "-/clearScore".
		if(this.userContentData.score == 0 &&
			this.userContentData.mContentData.missionType == APP_DEFINE.EVENT.MISSION_TYPE.MISS  &&
			this.userContentData.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR) {
			SetLabel(lblHP, string.Format(strFormatMissHp, this.userContentData.mContentData.clearScore));
		}
	}

	private void InitHpSlider(){
		// One step for each score value from 0 to clearScore. A clearScore of 4 gives 5 steps and
		// changeValue 0.25, so progress 3 puts the slider at 0.75.
		hpSlider.numberOfSteps = userContentData.mContentData.clearScore + 1;
		changeValue = 1.0f / userContentData.mContentData.clearScore;
		hpSlider.value = changeValue * userContentData.scoreProgress;

		// gaugeColor keys are percentages. Counting up picks the largest key not above the current
		// percent: with keys 0, 50 and 80 at 75%, it picks 50. Counting down starts at 100 and
		// picks the smallest key not below it, so 75% picks 80. If no key fits, the colour changes
		// only if the start value is itself a key.
		int colorPar = 0;
		if ( userContentData.mContentData.countType == APP_DEFINE.EVENT.MISSION_COUNT_TYPE.COUNT_UP ) {
			foreach ( var kvp in userContentData.mContentData.gaugeColor ) {
				if ( kvp.Key <= (float)Math.Round ((double)(hpSlider.value * 100), 2)
				    && colorPar <= kvp.Key ) {
					colorPar = kvp.Key;
				}
			}
		} else {
			colorPar = 100;
			foreach ( var kvp in userContentData.mContentData.gaugeColor ) {
				if ( kvp.Key >= (float)Math.Round ((double)(hpSlider.value * 100), 2)
					    && colorPar >= kvp.Key ) {
					colorPar = kvp.Key;
				}
			}
		}
		if(userContentData.mContentData.gaugeColor.ContainsKey(colorPar)) {
			hpSlider.foregroundWidget.color = userContentData.mContentData.gaugeColor[colorPar];
		}
	}

	/// <summary>
	/// ミッション達成状況画像切り替え.
	/// </summary>
	public void SetMissionPicture()
	{
		// Only ACTIVE shows the select icon, and only CLEAR shows the clear background. A status
		// not listed leaves the objects as they were.
		switch ( userContentData.missionStatus ) {
		case APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE:
			// 現在の選択ミッション.
			SetActive( objSelectIcon, true );
			SetActive( objClearRoot, false );
			SetActive( objNoCrearRoot, true );
			break;

		case APP_DEFINE.EVENT.MISSION_STATUS.NONE:
		case APP_DEFINE.EVENT.MISSION_STATUS.INTERRUPT:
			// 未クリア状態.
			SetActive( objSelectIcon, false );

			SetActive( objClearRoot, false );
			SetActive( objNoCrearRoot, true );
			break;

		case APP_DEFINE.EVENT.MISSION_STATUS.CLEAR:
			// クリア済み.
			SetActive( objSelectIcon, false );
			SetActive( objClearRoot, true );
			SetActive( objNoCrearRoot, false );
			break;
		}
	}

	/// <summary>
	/// クリアアニメーション開始処理
	/// </summary>
	public void PlayAnimation()
	{
		StartCoroutine( StartAnimation() );
	}

	/// <summary>
	/// アニメーション開始
	/// </summary>
	/// <returns></returns>
	private IEnumerator StartAnimation()
	{
		// The flag is set on the shared content data first, so isProcess reports busy from the
		// first frame.
		MissionEventData.instance.selectMapData.userMissionContentData[userContentData.missionId].SetIsPalyAnimation(true);
		yield return null;

		yield return StartCoroutine( StartHpSliderAnim() );

		yield return StartCoroutine( CheckClearAnimation() );

		MissionEventData.instance.selectMapData.userMissionContentData[userContentData.missionId].SetIsPalyAnimation(false);
	}

	/// <summary>
	/// クリアアニメーションをチェック
	/// </summary>
	/// <returns></returns>
	private IEnumerator CheckClearAnimation()
	{
		// Missions not in the map's clearMissionIds skip both the clear animation and the picture
		// refresh.
		if(!MissionEventData.instance.selectMapData.clearMissionIds.Contains(userContentData.missionId)) { yield break; }

		if( clearAnimCtrl != null  ){
			clearAnimCtrl.Init( null );
			while (clearAnimCtrl.isAction) {
				yield return null;
			}
		}

		SetMissionPicture();
		yield return null;
	}

	private IEnumerator StartHpSliderAnim(){
		// Single-value mission types have no gauge to animate.
		switch(userContentData.mContentData.missionType)
		{
		case APP_DEFINE.EVENT.MISSION_TYPE.ONE_SCORE:
		case APP_DEFINE.EVENT.MISSION_TYPE.ONE_COMBO:
		case APP_DEFINE.EVENT.MISSION_TYPE.MISS:
		case APP_DEFINE.EVENT.MISSION_TYPE.STORY:
			yield break;
		}

		// When the score has not changed there is nothing to animate.
		if(userContentData.scoreProgress == userContentData.displayScore) {
			yield break;
		}

		int displayScore = userContentData.scoreProgress;
		int nextColorPar = -1;
		float currentScoreValue = userContentData.scoreProgress * changeValue;
		float nextScoreValue = userContentData.displayScore * changeValue;
		// The slider moves in 100 equal steps of one per frame, so the animation takes about 100
		// frames whatever the score difference. updateValue is negative when the target is lower.
		float updateValue = (nextScoreValue - currentScoreValue) / 100;
		float updateScoreValue = 0;
		float nextUpdateScoreValue = 0;

		// 1000 steps let the slider move almost smoothly; the step count goes back to clearScore +
		// 1 at the end.
		hpSlider.numberOfSteps = 1000;
		int endScore = userContentData.displayScore;
		// Start and end are captured before UpdateScoreProgress, which changes scoreProgress.
		int startScore = userContentData.scoreProgress;
		userContentData.UpdateScoreProgress();

		if ( userContentData.mContentData.countType == APP_DEFINE.EVENT.MISSION_COUNT_TYPE.COUNT_UP ) {
			// updateScoreValue is the slider distance for one point of score. Going from 2 to 5
			// with changeValue 0.1 gives 0.1, and the label gains one each time the slider passes
			// 0.3, then 0.4, and so on, never beyond endScore.
			updateScoreValue = (nextScoreValue - currentScoreValue) / (endScore - startScore );
			nextUpdateScoreValue = currentScoreValue + updateScoreValue;
			nextColorPar = 100;
			// The next threshold is the smallest key above the current percentage, or 100 if there
			// is none.
			foreach ( var kvp in userContentData.mContentData.gaugeColor ) {
				if ( hpSlider.value * 100 < kvp.Key
				    && nextColorPar > kvp.Key ) {
					nextColorPar = kvp.Key;
				}
			}

			while ( currentScoreValue < nextScoreValue ) {
				currentScoreValue += updateValue;
				hpSlider.value = currentScoreValue;

				// Crossing a threshold applies that key's colour, if present, and then searches
				// for the next threshold.
				if ( (float)Math.Round ((double)(hpSlider.value * 100), 2) >= nextColorPar ) {
					if(userContentData.mContentData.gaugeColor.ContainsKey(nextColorPar)) {
						hpSlider.foregroundWidget.color = userContentData.mContentData.gaugeColor[nextColorPar];
					}

					nextColorPar = 100;
					foreach ( var kvp in userContentData.mContentData.gaugeColor ) {
						if ( hpSlider.value * 100 < kvp.Key
							&& nextColorPar > kvp.Key ) {
							nextColorPar = kvp.Key;
						}
					}
				}

				// The inner loop catches up when one frame crosses several score points;
				// displayScore stops at endScore.
				if ( currentScoreValue > nextUpdateScoreValue ) {
					while ( currentScoreValue > nextUpdateScoreValue ) {
						if(displayScore < endScore) {
							displayScore++;
						}
						nextUpdateScoreValue += updateScoreValue;
					}
					SetLabel( lblHP, string.Format(strFormatHP, displayScore, userContentData.mContentData.clearScore) );
				}
				yield return null;
			}
		}else {
			// Mirrors the count-up branch. The slider falls, the next threshold is the largest key
			// below the current percentage (0 if none), and displayScore drops toward endScore.
			updateScoreValue = (currentScoreValue - nextScoreValue) / (startScore - endScore );
			nextUpdateScoreValue = currentScoreValue - updateScoreValue;
			nextColorPar = 0;
			foreach ( var kvp in userContentData.mContentData.gaugeColor ) {
				if ( hpSlider.value * 100 > kvp.Key
					&& nextColorPar < kvp.Key ) {
					nextColorPar = kvp.Key;
				}
			}

			while ( currentScoreValue > nextScoreValue ) {
				currentScoreValue += updateValue;
				hpSlider.value = currentScoreValue;

				if ( (float)Math.Round ((double)(hpSlider.value * 100), 2) <= nextColorPar ) {
					if(userContentData.mContentData.gaugeColor.ContainsKey(nextColorPar)) {
						hpSlider.foregroundWidget.color = userContentData.mContentData.gaugeColor[nextColorPar];
					}


					nextColorPar = 0;
					foreach ( var kvp in userContentData.mContentData.gaugeColor ) {
						if ( hpSlider.value * 100 > kvp.Key
							&& nextColorPar < kvp.Key ) {
							nextColorPar = kvp.Key;
						}
					}
				}

				if ( currentScoreValue < nextUpdateScoreValue ) {
					while ( currentScoreValue < nextUpdateScoreValue ) {
						if(displayScore > endScore) {
							displayScore--;
						}
						nextUpdateScoreValue -= updateScoreValue;
					}
					SetLabel( lblHP, string.Format(strFormatHP, displayScore, userContentData.mContentData.clearScore) );
				}

				yield return null;
			}
		}

		// Cleared missions keep the animated label and only get the effect setting; other missions
		// show the updated scoreProgress.
		if ( userContentData.missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR ){
			lblHP.effectStyle = isFrame == false ? UILabel.Effect.None : UILabel.Effect.Outline;
		} else {
			SetLabel( lblHP, string.Format(strFormatHP, userContentData.scoreProgress, userContentData.mContentData.clearScore) );
		}

		hpSlider.numberOfSteps = userContentData.mContentData.clearScore + 1;
		// Snaps to the exact target, because the per-frame steps can stop short of it or pass it.
		hpSlider.value = nextScoreValue;
		// Applies a colour threshold that was reached on the final snap; this check follows
		// the count direction.
		float finalPar = (float)Math.Round ((double)(hpSlider.value * 100), 2);
		if (userContentData.mContentData.countType == APP_DEFINE.EVENT.MISSION_COUNT_TYPE.COUNT_UP ? finalPar >= nextColorPar : finalPar <= nextColorPar){
			if(userContentData.mContentData.gaugeColor.ContainsKey(nextColorPar)) {
				hpSlider.foregroundWidget.color = userContentData.mContentData.gaugeColor[nextColorPar];
			}
		}
	}
}
