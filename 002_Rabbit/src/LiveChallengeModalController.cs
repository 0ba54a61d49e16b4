/*
 * Carries the data for a modal that shows a stage's challenge goals, either before a live or as a
 * result after it, and drives that modal. The option holds the stage master entry, the challenge
 * state before play, the state after play when shown as a result, and the result scores. On
 * preparation, the controller fills the stage and music views, the reward label, and up to four
 * goal views per category (grade, combo, clear count) from the challenge master for the stage
 * kind. On appear, it resets icon animations. In result mode it also animates each newly reached
 * goal in turn, then the all-clear animation if the total has just reached 12.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LiveChallengeModalDisplayOption : ModalDisplayOption {

	/// <summary>
	/// ステージデータ
	/// </summary>
	public MstStageData mstStageData { private set; get; }

	/// <summary>
	/// 挑戦情報
	/// </summary>
	public ChallengeClearApiData challengeData { private set; get; }

	/// <summary>
	/// 挑戦情報（リザルト用）
	/// </summary>
	public ChallengeClearApiData afterChallengeData { private set; get; }

	/// <summary>
	/// ステージ種類
	/// </summary>
	public APP_DEFINE.LIVE.STAGE_KIND stageKind { private set; get; }

	/// <summary>
	/// リザルトの場合true、事前の場合false.
	/// </summary>
	public bool isResult { get; private set; }

	/// <summary>
	/// ハイスコア
	/// </summary>
	public int resultHighScore { get; private set; }

	/// <summary>
	/// 最大コンボ数
	/// </summary>
	public int resultMaxCombo { get; private set; }

	/// <summary>
	/// 通常プレイ回数
	/// </summary>
	public int resultClearCount { get; private set; }

	/// <summary>
	/// LiveChallengeModalDisplayOption
	/// </summary>
	/// <param name="prefabPath"></param>
	/// <param name="_stageKind"></param>
	/// <param name="_mstStageData"></param>
	/// <param name="_challenge"></param>
	/// <param name="_resultChallenge"></param>
	/// <param name="endAction"></param>
	public LiveChallengeModalDisplayOption(string prefabPath, APP_DEFINE.LIVE.STAGE_KIND _stageKind, MstStageData _mstStageData, ChallengeClearApiData _challenge, ChallengeClearApiData _resultChallenge = null, Action endAction = null) : base(prefabPath, false) {
		stageKind = _stageKind;
		mstStageData = _mstStageData;
		challengeData = _challenge;
		afterChallengeData = _resultChallenge;
		// Result mode is derived solely from whether after-play data was given.
		isResult = _resultChallenge != null;
		Callback = endAction;
	}

	/// <summary>
	/// リザルトデータ設定.
	/// </summary>
	/// <param name="highScore"></param>
	/// <param name="maxCombo"></param>
	/// <param name="clearCount"></param>
	public void SetResultData(int highScore, int maxCombo, int clearCount) {
		resultHighScore = highScore;
		resultMaxCombo = maxCombo;
		resultClearCount = clearCount;
	}

	/// <summary>
	/// True only if the challenge master matching the stage kind has an entry for this stage id;
	/// other kinds return false.
	/// </summary>
	public bool CheckChallengeData() {
		int stageId = mstStageData.stage_id;
		switch (this.stageKind) {
			case APP_DEFINE.LIVE.STAGE_KIND.NORMAL:
				return Cache.mst.challengeData.ContainsKey(stageId);
			case APP_DEFINE.LIVE.STAGE_KIND.EVENT:
				return Cache.mst.eventChallengeData.ContainsKey(stageId);
		}
		return false;
	}

}

/// <summary>
/// LiveChallengeModalController
/// </summary>
public class LiveChallengeModalController : ModalController {

	/// <summary>
	/// ステージ情報
	/// </summary>
	public StageDataView stageDataView = null;

	/// <summary>
	/// 楽曲情報.
	/// </summary>
	public MusicDataView musicDataView = null;

	/// <summary>
	/// 全達成アニメーション.
	/// </summary>
	public Animator allClearAnimator = null;

	/// <summary>
	/// 挑戦項目：結果
	/// </summary>
	public LiveChallengeItemInfoDataView[] gradeParamViews = null;

	/// <summary>
	/// 挑戦項目：コンボ
	/// </summary>
	public LiveChallengeItemInfoDataView[] comboParamViews = null;

	/// <summary>
	/// 挑戦項目：クリア回数
	/// </summary>
	public LiveChallengeItemInfoDataView[] clearParamViews = null;

	/// <summary>
	/// 達成時進呈情報.
	/// </summary>
	public LiveChallengeItemInfoDataView allClearParamView = null;

	/// <summary>
	/// ボタンエリア.
	/// </summary>
	public GameObject objEndButtonRoot = null;

	/// <summary>
	/// アニメーター用boolキー名
	/// </summary>
	public string boolKeyActive = "isActive";
	/// <summary>
	/// Set true only when the all-clear is first reached during a result animation, and false on
	/// appear.
	/// </summary>
	public string boolKeyFirst = "isFirst";

	/// <summary>
	/// スキップ判定
	/// </summary>
	private bool isSkipped = false;

	/// <summary>
	/// 挑戦モーダル表示オプション
	/// </summary>
	private LiveChallengeModalDisplayOption challengeDispOption { get { return prefabDispOpt as LiveChallengeModalDisplayOption; } }

	/// <summary>
	/// ViewActionPrep
	/// </summary>
	protected override void ViewActionPrep() {
		this.ViewPreped();

		int stageId = challengeDispOption.mstStageData.stage_id;

		// ステージ情報
		if (this.stageDataView != null) {
			this.stageDataView.Init(this.challengeDispOption.mstStageData, true, null);
			this.stageDataView.UpdateHighScore(this.challengeDispOption.resultHighScore, this.challengeDispOption.resultMaxCombo, this.challengeDispOption.resultClearCount);
		}

		// 楽曲情報
		if (this.musicDataView != null) {
			MstStageData mstStageData = challengeDispOption.mstStageData;
			MstMusicData mstMusicData = null;
			switch (challengeDispOption.stageKind) {
				case APP_DEFINE.LIVE.STAGE_KIND.NORMAL:
				default:
					// Normal and any unlisted kind resolve music through stageGroup, while event
					// stages use eventStageGroup; both then index music by music_id.
					mstMusicData = Cache.mst.music[Cache.mst.stageGroup[mstStageData.stage_group_id].music_id];
					break;
				case APP_DEFINE.LIVE.STAGE_KIND.EVENT:
					mstMusicData = Cache.mst.music[Cache.mst.eventStageGroup[mstStageData.stage_group_id].music_id];
					break;
			}
			this.musicDataView.Init(mstMusicData);
		}

		// ここからは一旦表示を非表示にしておいて、アニメーションで表示する
		ChallengeClearApiData challengeApiData = challengeDispOption.challengeData;
		MstStageChallengeData mstChallengeData = null;
		switch (challengeDispOption.stageKind) {
			case APP_DEFINE.LIVE.STAGE_KIND.NORMAL:
			default:
				// Uses the same kind-to-table mapping as CheckChallengeData.
				mstChallengeData = Cache.mst.challengeData[stageId];
				break;
			case APP_DEFINE.LIVE.STAGE_KIND.EVENT:
				mstChallengeData = Cache.mst.eventChallengeData[stageId];
				break;
		}

		AppDataDump.DumpData(mstChallengeData.appData);

		// A slot is filled only where both the view array and the master params have that index.
		// For example, three combo params with four views fill indices 0 to 2.
		for (int apiIndex = 0; apiIndex < 4; ++apiIndex) {
			if (this.gradeParamViews.Length > apiIndex && mstChallengeData.gradeParams.Length > apiIndex) {
				this.gradeParamViews[apiIndex].InitLiveChallengeItem(mstChallengeData.gradeParams[apiIndex], challengeApiData);
			}
			if (this.comboParamViews.Length > apiIndex && mstChallengeData.comboParams.Length > apiIndex) {
				this.comboParamViews[apiIndex].InitLiveChallengeItem(mstChallengeData.comboParams[apiIndex], challengeApiData);
			}
			if (this.clearParamViews.Length > apiIndex && mstChallengeData.clearParams.Length > apiIndex) {
				this.clearParamViews[apiIndex].InitLiveChallengeItem(mstChallengeData.clearParams[apiIndex], challengeApiData);
			}
		}
		// The reward's item type is cast to a drop type for the label.
		this.allClearParamView.SetItemLabel((APP_DEFINE.DROP_TYPE)mstChallengeData.completeItemType, mstChallengeData.completeItemId, mstChallengeData.completeItemQuantity);

	}

	/// <summary>
	/// View開く前の表示開始直前に呼ばれる
	/// </summary>
	protected override void ViewActionWillApper() {
		base.ViewActionWillApper();

		if (this.allClearAnimator != null) {
			bool allClearState = false;
			if (this.challengeDispOption.challengeData != null) {
				// Reflects the state before play. In result mode, iPlayClearAnimation may switch
				// it on later.
				allClearState = (this.challengeDispOption.challengeData.getAllCount == 12);
			}
			
			this.allClearAnimator.SetBool(this.boolKeyActive, allClearState);
			// isFirst false shows the all-clear state without its first-time animation.
			this.allClearAnimator.SetBool(this.boolKeyFirst, false);
		}

		for (int i = 0; i < 4; ++i) {
			// Unlike the length-checked loop in preparation, each of the three arrays needs at
			// least four entries here.
			this.gradeParamViews[i].InitIconAnimation();
			this.comboParamViews[i].InitIconAnimation();
			this.clearParamViews[i].InitIconAnimation();
		}

		int stageId = challengeDispOption.mstStageData.stage_id;
		MstStageChallengeData mstChallengeData = null;
		switch (challengeDispOption.stageKind) {
			case APP_DEFINE.LIVE.STAGE_KIND.NORMAL:
			default:
				mstChallengeData = Cache.mst.challengeData[stageId];
				break;
			case APP_DEFINE.LIVE.STAGE_KIND.EVENT:
				mstChallengeData = Cache.mst.eventChallengeData[stageId];
				break;
		}

		// アニメーション中にすべりこめるようにするため
		UtilComponent.SetActive(this.objEndButtonRoot, true);

		if (mstChallengeData != null) {
			ChallengeClearApiData result = challengeDispOption.challengeData;

			// Only results animate; the pre-live view shows the current state as it is.
			if (this.challengeDispOption.isResult) {
				StartClearAnimation(mstChallengeData, result, this.challengeDispOption.afterChallengeData);
			}
		}
	}

	/// <summary>
	/// 各種クリアアニメーション.
	/// </summary>
	/// <param name="mstChallenge"></param>
	/// <param name="beforeApiData"></param>
	/// <param name="clearApiData"></param>
	public void StartClearAnimation(MstStageChallengeData mstChallenge, ChallengeClearApiData beforeApiData, ChallengeClearApiData clearApiData) {
		// ボタンエリア待機
		UtilComponent.SetActive(this.objEndButtonRoot, false);
		// Buttons stay hidden for one second of the animation and then return.
		AppMgrs.scene.CallbackWaitForSeconds(()=>{
			UtilComponent.SetActive(this.objEndButtonRoot, true);
		}, 1.0f);
		List<LiveChallengeItemInfoDataView> animTargetItemViews = new List<LiveChallengeItemInfoDataView>();
		
		// Animates goals between the before and after values. For example, grade 1 before and 3
		// after animates views 1 and 2. Negative indices and indices past the array are skipped.
		// Grade goals come first, then combo, then clear.
		for (int apiIndex = beforeApiData.grade; apiIndex < clearApiData.grade; ++apiIndex) {
			if (apiIndex < 0) continue;
			if (this.gradeParamViews.Length <= apiIndex) continue;
			animTargetItemViews.Add(this.gradeParamViews[apiIndex]);
		}

		for (int apiIndex = beforeApiData.comboCount; apiIndex < clearApiData.comboCount; ++apiIndex) {
			if (apiIndex < 0) continue;
			if (this.comboParamViews.Length <= apiIndex) continue;
			animTargetItemViews.Add(this.comboParamViews[apiIndex]);
		}

		for (int apiIndex = beforeApiData.clearCount; apiIndex < clearApiData.clearCount; ++apiIndex) {
			if (apiIndex < 0) continue;
			if (this.clearParamViews.Length <= apiIndex) continue;
			animTargetItemViews.Add(this.clearParamViews[apiIndex]);
		}

		this.StartCoroutine(this.iPlayClearAnimation(animTargetItemViews));

	}

	/// <summary>
	/// クリアアニメーション.
	/// </summary>
	/// <param name="itemList"></param>
	/// <returns></returns>
	private IEnumerator iPlayClearAnimation(List<LiveChallengeItemInfoDataView> itemList) {
		// Waits 0.2 s, then 0.5 s before each icon unless isSkipped is set.
		yield return new WaitForSeconds(0.2f);
		foreach (LiveChallengeItemInfoDataView view in itemList) {
			if (this.isSkipped == false) {
				yield return new WaitForSeconds(0.5f);
			}
			view.InitGetIconAnim(true, true);
		}
		yield return null;
		if (this.allClearAnimator != null) {
			if (this.isSkipped == false) {
				yield return new WaitForSeconds(1.0f);
			}
			// Fires only when the total goes from below 12 to exactly 12. afterChallengeData is
			// non-null when this starts from ViewActionWillApper, because isResult requires it.
			if (this.challengeDispOption.challengeData.getAllCount < 12 && this.challengeDispOption.afterChallengeData.getAllCount == 12) {
				this.allClearAnimator.SetBool(this.boolKeyActive, true);
				this.allClearAnimator.SetBool(this.boolKeyFirst, true);
			}
		}
	}

	/// <summary>
	/// OnSkip
	/// </summary>
	public void OnSkip() {
		
	}

	/// <summary>
	/// 戻るボタン.
	/// </summary>
	public void OnPushClose() {
		// Passes the display option's Callback to HideModal.
		this.HideModal(modalDispOpt.Callback);
	}

}
