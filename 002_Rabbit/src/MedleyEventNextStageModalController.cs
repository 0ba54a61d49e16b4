/*
 * Shown between medley event songs. ViewActionPrep copies the finished stage's result and the next
 * stage's data from the display option. One button carries the running score into the next stage
 * and moves to the friend select panel; the other offers to stop. Both save the break state as
 * MEDLEY_STAY before leaving.
 */
using UnityEngine;

public class MedleyEventNextStageModalController : ModalController
{
	//----------------------------------------------------------------------
	// アニメーション用変数
	//----------------------------------------------------------------------
	public Animator animator;
	/// <summary>
	/// Trigger name fired on animator when the modal appears; nothing fires when animator is unset.
	/// </summary>
	public string	strAnimTrriger;
    //----------------------------------------------------------------------
    // モーダルのプロパティ
    protected OtoStageResult stageResult;
    protected MstEventMedleyListData listData;
    protected int stageCount;
    protected MstEventStageData nextStageData;


    //----------------------------------------------------------------------
    // モーダルの画面表示設定
    //----------------------------------------------------------------------
    /*
     *オトシムリザルトからメドレーイベントの2曲目を選択→次へ押下で
	 * メドレーイベント（5曲目の）次へボタンを押下するまでに出てくるモーダル
     */
    protected override void ViewActionPrep() {
		// The cast throws InvalidCastException unless the modal was opened with a
		// MedleyEventNextStageModalDisplayOption.
		MedleyEventNextStageModalDisplayOption prop = (MedleyEventNextStageModalDisplayOption)modalDispOpt;
        stageResult = prop.stageResult;
        listData = prop.listData;
        stageCount = prop.stageCount;
        nextStageData = prop.nextStageData;

        ViewPreped();
    }

	//----------------------------------------------------------------------
	// アニメーション起動
	protected override void ViewActionWillApper (){	
		base.ViewActionWillApper ();
		if (animator != null) {
			animator.SetTrigger (strAnimTrriger);
		}
	}

    //----------------------------------------------------------------------
    /// <summary>
    /// 次へ　押下
    /// </summary>
    // ページ遷移（押下時）
    public void OnPushNextPage()
    {
        // isProcess blocks a second tap while the next stage's data is being set.
        if (isProcess) return;
        ProcessIncrement();

        int score = stageResult.Score;
        int comboCount = stageResult.combo;
        int numCombo = stageResult.NumMaxCombo;
        int numGreat = stageResult.NumGreatPerformance;
        int numGood = stageResult.NumGoodPerformance;
        int totalGoodCount = stageResult.totalGoodCount;
        int numBad = stageResult.NumBadPerformance;
        int numMiss = stageResult.NumMissed;
        int encoreReachScore = stageResult.encoreReachScore;
        // Counts as full combo only when the stored mid score is full combo and this stage was
        // full combo too.
        bool isFullCombo = MusicInterface.Instance.midScoreData.isFullCombo && stageResult.IsFullCombo;
        var eventSkillEffectValues = MusicInterface.Instance.eventSkillEffectValues;

        // Snapshot of the finished stage, handed to the next stage as its mid score.
        MedleyMidScoreData midScoreData = new MedleyMidScoreData(
            score, comboCount, numCombo, numGreat, numGood, totalGoodCount, numBad, numMiss, encoreReachScore, isFullCombo, eventSkillEffectValues);

        MusicInterface.Instance.SetMedleyEventStageInfo(nextStageData, listData, midScoreData, stageCount, APP_DEFINE.LIVE.STAGE_KIND.EVENT);
        MusicInterface.Instance.SetMedleyEventNextPageInfo();

        ProcessDecrement();

        // Saved before the scene change so a restart finds the medley paused between songs.
        Cache.kvsUser.musicBreakData.breakState = MusicBreakData.BREAK_STATE.MEDLEY_STAY;
        Cache.kvsUser.musicBreakData.Save();

        PageDisplayOption pageOpt = new MedleyEventDisplayOption(nextStageData.eventId);
        PanelDisplayOption panelOpt = new MedleyFriendSelectPanelDisplayOption(APP_DEFINE.BGM_ID.NONE, false);
        AppMgrs.scene.Next(pageOpt, panelOpt, true);

	}

	public void OnPushStayMedley(){
		Cache.kvsUser.musicBreakData.breakState = MusicBreakData.BREAK_STATE.MEDLEY_STAY;
		Cache.kvsUser.musicBreakData.Save();

		ModalDisplayOption dispOpt = new ModalDisplayOption ( PREFAB_PATH.MODAL.BUTTON_STANDARD );	// バックボタンのモーダル表示
		dispOpt.option [APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT] = APP_DEFINE.MODAL.BUTTON_TYPE.TWO;	// ２つ表示
		dispOpt.option ["message"] = MST_MESSAGE.EVENT_MEDLEY_STAY;

		// Yes restarts the application, with the stay state already saved.
		dispOpt.action [ BTN_TYPE.DONE ]   = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, delegate(ModalDisplayOption _modalDispOpt) {
			AppMgrs.app.Reboot();
		});

		// No reopens this modal from the event's asset bundle with the same display option, so the
		// player comes back to this choice.
		dispOpt.action [ BTN_TYPE.CANCEL ] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL, delegate(ModalDisplayOption _modalDispOpt) {
			MedleyEventNextStageModalDisplayOption prop = (MedleyEventNextStageModalDisplayOption)modalDispOpt;
			// The bundle name is built from the next stage's event id.
			string bundleEvent = string.Format ( APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, nextStageData.eventId);
			AppMgrs.scene.ShowModalWithPrefab(prop, bundleEvent, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_MEDLEY_NEXT_STAGE_MODAL);
		});

		// モーダル表示処理
		AppMgrs.scene.ShowModal ( dispOpt );
	}
}
