/*
 * Shows the result of a scenario live stage. Init loads the stage and story master data and turns
 * each clear_data entry from the result API into a mission status. It then decides whether the
 * stage is cleared and fills the labels, condition views and condition animators. Animation then
 * goes through AnimationStart, AnimEventClearCheck and AnimEventParticlePlay, which push the
 * stored clear and new flags into the animators; GetItemAnimationStart clones one item object per
 * new condition. The status list, the clear flag and the new count are filled by Init and read by
 * these later steps. Leaving either runs the caller's end callback or clears the music result and
 * opens the adventure scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScenarioLiveViewer : ContentsBehaviour
{

	public Animator dataViewAnimator; //データビューアニメーター

	public Animator trailAnimator; //軌跡アニメーター

	public UILabel lblStoryNumber; //シナリオナンバー

	public UILabel lblTitle; //タイトル

	public UILabel lblDetailText; //詳細テキスト

	public ActiveCheckComponent clearButton; //塊に戻るボタン

	public List <ScenarioLiveConditionDataView> conditionDataViewList; //解放条件データビューリスト

	public List <ScenarioLiveConditionAnimator> conditionAnimatorList; //条件アニメーター

	public GameObject objShadow; //影オブジェクト

	public GameObject objCopyOriginal; //コピーオリジナル

	public UIGrid gridGetItemParent; //アイテムを付随するグリッド

	public ParticleSystem particleCracker; //クラッカーパーティクル

	//////////////////////////////
	// フィールド変数
	//////////////////////////////

	private MstScenarioStoryData mScenarioStory; //シナリオストーリー

	private MstScenarioStageData mScenarioStage; //シナリオステージ

	private OtoStageResult stageResult; //ステージリザルト

	private PlayResultApiData resultData; //結果API

	private List<APP_DEFINE.STORY.MISSION_STATUS> statusList; //ステータス情報

	private Action endCallback; //終了時のコールバック

	private Action laterRead; //別場面読み込み処理

	private bool isClear; //クリアーフラグ

	/// <summary>
	/// Incremented for each new condition animator in CreateConditionAnimator; Init does not reset
	/// it.
	/// </summary>
	private int newObjectCount; //新規作成されたオブジェクトのカウント

	/// <summary>
	/// Format wrapping the story name in corner brackets for the title label.
	/// </summary>
	public string strStoryTitle = "『　{0}　』";

	public void Init(int stageId, Action endCallback, OtoStageResult stageResult, PlayResultApiData resultData)
	{

		mScenarioStage = Cache.mst.GetMstScenarioStageDataOne(stageId);

		// Story data is loaded from the current music story id only when the selection cache has
		// none yet.
		if(Cache.storySelectData.mStory == null)
		{
			Cache.storySelectData.SetScenarioData(MusicInterface.Instance.storyId);
		}
		mScenarioStory = Cache.storySelectData.mStory;

		this.stageResult = stageResult;

		this.resultData = resultData;

		this.endCallback = endCallback;

		statusList = new List<APP_DEFINE.STORY.MISSION_STATUS>();
		// Number of clear_data entries that count as cleared; the stage is cleared once this
		// reaches clearConditionCount, so 2 hits against a count of 2 clear it and 1 hit does not.
		int clearHitCount = 0;

		//クリア情報リストの作成と、クリア判定
		foreach(AppData tmpClearData in resultData.appData["clear_data"])
		{
			APP_DEFINE.STORY.MISSION_STATUS tmpStatus = APP_DEFINE.STORY.MISSION_STATUS.NOT_CLEAR;	//一時ステータス

			// ONCE counts an entry when clear_flg is nonzero and marks it CLEAR; MULTIPLE counts
			// it when status is nonzero and casts 2 when is_new is 0, otherwise 1, to a status;
			// any other type leaves the entry NOT_CLEAR and uncounted.
			switch(mScenarioStage.clearConditionType)
			{
			case APP_DEFINE.STORY.CLEAR_TYPE.ONCE:

				if((int)tmpClearData["clear_flg"] != 0)
				{
					clearHitCount++;
					tmpStatus = APP_DEFINE.STORY.MISSION_STATUS.CLEAR;

				}else{
					tmpStatus = APP_DEFINE.STORY.MISSION_STATUS.NOT_CLEAR;

				}

				break;

			case APP_DEFINE.STORY.CLEAR_TYPE.MULTIPLE:

				if((int)tmpClearData["status"] != 0)
				{
					clearHitCount++;
					tmpStatus = (APP_DEFINE.STORY.MISSION_STATUS)((int)tmpClearData["is_new"] == 0 ? 2 : 1);

				}else{
					tmpStatus = APP_DEFINE.STORY.MISSION_STATUS.NOT_CLEAR;

				}

				break;

			}

			// statusList keeps the order of clear_data, so entry n lines up with the nth condition
			// view and animator.
			statusList.Add(tmpStatus);


		}


		//クリアーしているかのチェック
		isClear = mScenarioStage.clearConditionCount <= clearHitCount;

		// clear_count may be absent; the button is switched on only when it is present and greater
		// than zero.
		bool clearCountFlg = resultData.appData.ContainsKey("clear_count") && (int)resultData.appData["clear_count"] > 0;

		//塊へ戻るボタンの塊へ戻るボタンセレクター制御用下部
		clearButton.OnButton(clearCountFlg);

		//ステージ情報セット
		SetStageInfo();

		//解放条件の生成
		CreateUnlockCondition(mScenarioStage.clearCondition);

		// Runs after statusList is complete and reads the same clear_data, so animators and
		// statuses share positions.
		CreateConditionAnimator(resultData.appData["clear_data"]);

	}

	//ステージ情報セット
	void SetStageInfo()
	{
		int selectPartNumber = mScenarioStory.partData.partNo; //シナリオパートNo
		int selectChapterNumber = mScenarioStory.chapterData.chapterNo; //シナリオチャプターNo
		int selectStoryNumber = mScenarioStory.storyNo; //シナリオストーリーNo
		string selectStoryTitle = mScenarioStory.storyName; //シナリオタイトル

		//陸シナリオ番号の設定
		UtilComponent.SetLabel (lblStoryNumber, string.Format(MST_MESSAGE.STORY.SIDE_STORY_NO, selectPartNumber, selectChapterNumber, selectStoryNumber));

		//陸タイトルの設定
		UtilComponent.SetLabel (lblTitle, string.Format(strStoryTitle, selectStoryTitle));

		//塊詳細文章の設定
		string conditionLiveDetailText = string.Empty;

		// Picks the detail template by condition type and fills in the required count; any other
		// type leaves the label empty.
		switch(mScenarioStage.clearConditionType)
		{
		case APP_DEFINE.STORY.CLEAR_TYPE.ONCE: //一度判定

			conditionLiveDetailText = string.Format(MST_MESSAGE.STORY.SCENARIO_LIVE_CONNENCTION_TEXT, mScenarioStage.clearConditionCount);
			break;

		case APP_DEFINE.STORY.CLEAR_TYPE.MULTIPLE: //複数回判定

			conditionLiveDetailText = string.Format(MST_MESSAGE.STORY.SCENARIO_LIVE_CONNECTION_MULTIPLE_TEXT, mScenarioStage.clearConditionCount);
			break;
		}

		UtilComponent.SetLabel (lblDetailText, conditionLiveDetailText);

	}

	/// <summary>
	/// 解放条件状態のアニメーター
	/// </summary>
	/// <param name="clearData">Clear data.</param>
	void CreateConditionAnimator(AppData clearData)
	{

		//解放条件判定のアニメーション
		int nowCount = 0;
		// Entries map to animators by position, so conditionAnimatorList needs at least as many
		// items as clear_data has entries.
		foreach(AppData tmpClearData in clearData)
		{
			ScenarioLiveConditionAnimator tmpConditionAnimator = conditionAnimatorList[nowCount];

			tmpConditionAnimator.Init(tmpClearData , stageResult , resultData);

			nowCount++;

			if(tmpConditionAnimator.isNew == true)
			{
				newObjectCount++;
			}
		}

	}


	//解放条件の生成
	void CreateUnlockCondition(AppData unlockCondition)
	{

		int nowCount = 0;

		// The status for each condition is read by the same position, so clearCondition must not
		// have more entries than clear_data.
		foreach( AppData tmpUnlockCondition in unlockCondition )
		{
			ScenarioLiveConditionDataView tmpDataView = conditionDataViewList[nowCount];
			tmpDataView.Init(tmpUnlockCondition);
			tmpDataView.SetStatus(statusList[nowCount]);
			nowCount++;

		}

	}

	//アニメーションスタート
	public void AnimationStart()
	{
		int conditionCount = 0;
		// Only animators not flagged new get their flags here, and a CLEARED status forces isClear
		// on even when the animator's own flag is false; new ones get their flags in
		// AnimEventClearCheck.
		foreach(ScenarioLiveConditionAnimator tmpConditionAnimator in conditionAnimatorList)
		{
			// isNewオブジェクトのChangeInt異常終了対応
			if (tmpConditionAnimator.isNew == false)
			{
				tmpConditionAnimator.animator.SetBool("isClear", tmpConditionAnimator.isClear);
				if (statusList[conditionCount] == APP_DEFINE.STORY.MISSION_STATUS.CLEARED)
				{
					tmpConditionAnimator.animator.SetBool("isClear", true);
				}
				tmpConditionAnimator.animator.SetBool("isNew", tmpConditionAnimator.isNew);
			}
			conditionCount++;
		}

		dataViewAnimator.SetBool("isView",true);

	}

	//アニメーションイベントで呼び出し

	//クリアーチェック
	public void AnimEventClearCheck()
	{

		trailAnimator.SetBool("startFlg",true);

		// clearFlg is 1 when the stage is cleared and 2 otherwise.
		int clearFlgNumber = 2;

		if(isClear)
		{
			clearFlgNumber = 1;

		}

		dataViewAnimator.SetInteger ("clearFlg", clearFlgNumber);

		//データ状態設定
		foreach( ScenarioLiveConditionAnimator tmpConditionAnimator in conditionAnimatorList)
		{
			tmpConditionAnimator.animator.SetBool("isClear",tmpConditionAnimator.isClear);
			tmpConditionAnimator.animator.SetBool("isNew",tmpConditionAnimator.isNew);

		}


		//新規獲得アイテムがある場合
		if(newObjectCount > 0)
		{
			//アイテム獲得アニメーション
			dataViewAnimator.SetBool ("isNew", true);

		}else{

			// With no new conditions the item animation flag is left unset and the shadow object
			// is hidden instead.
			UtilComponent.SetActive (objShadow,false);

		}

	}

	//アニメーションイベントで呼び出し

	//パーティクル発生
	public void AnimEventParticlePlay()
	{
		particleCracker.Play ();

	}

	/// <summary>
	/// アイテム獲得アニメーションスタート
	/// </summary>
	public void GetItemAnimationStart()
	{

		Transform tmpGetItemParent = gridGetItemParent.transform;

		// Makes one clone per new condition, named "0", "1", "2" and so on, then the grid lays
		// them out.
		for(int i = 0;i < newObjectCount;i++)
		{
			//オリジナルオブジェクトのクローン生成
			UtilComponent.CopyGameObject(objCopyOriginal, tmpGetItemParent,true,i.ToString());
		}

		//グリッドの再設定
		gridGetItemParent.Reposition();

	}

	//シナリオ塊選択へ遷移
	public void OnBackStorySelect()
	{

		endCallback();
	}

	//LIVES場面へ遷移 Live One Hit用修正10/20
	public void OnGoAdventureView()
	{

		// The held result and break data are cleared before the adventure scene is opened.
		MusicDataReset();

		AppMgrs.scene.Next(
			new AdventurePageDsiplayOption(),
			new AdventurePanelDisplayOption(false),
			true);
	}

	/// <summary>
	/// 演奏結果を削除
	/// Live One Hitの為、シナリオの物を参照
	/// </summary>
	void MusicDataReset()
	{

		// Drops the held stage result and resets the saved break data and the live stage
		// interface; the forced collection runs before UnloadUnusedAssets so that objects freed
		// here no longer hold references to assets.
		OtoGameLauncher.Instance.StageResult = null;
		Cache.kvsUser.musicBreakData.Reset();
		MusicInterface.ReseteLiveStageInterface();

		//強制GC
		System.GC.Collect();
		Resources.UnloadUnusedAssets();

	}

}
