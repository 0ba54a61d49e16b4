/*
 * Unlock-check modal that handles two kinds of stage. When the last unlock condition has type 12,
 * it shows scenario-stage data: name, difficulty, life cost, clear conditions with their clear
 * status, and attention labels. The live and story buttons then run the callbacks from
 * StoryUnlockCheckDisplayOption. Otherwise each overridden method defers to the
 * UnlockCheckModalController base. ViewActionPrep reads is_release and clear_data_list before the
 * base prep runs. Init then decides isScenarioStage, which CreateUnlockCondition, OnLiveButton and
 * OnStoryButton all branch on.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Read back through storyDispOpt, which casts prefabDispOpt with as, so a modal opened with
/// another option type sees null there.
/// </summary>
public class StoryUnlockCheckDisplayOption : ModalDisplayOption {
	
	public System.Action liveCallback;
	public System.Action storyCallback;

	public StoryUnlockCheckDisplayOption(string prefabPath, System.Action liveCallback, System.Action storyCallback) : base(prefabPath, false) {
			this.liveCallback = liveCallback;
			this.storyCallback = storyCallback;
	}
}

public class StoryUnlockCheckModalController : UnlockCheckModalController {
    [Header("--ScenarioLive--")]
	public GameObject objItemInfo;
	public UISprite spItemInfo;
	public GameObject objClearButton;
	public UILabel lblLiveButtonText;
	public UILabel lblLostHp;
	public UILabel lblStoryItemCount;

	[SerializeField]
	public UILabel lblCharaMissionAttention;
	[SerializeField]
	public UILabel lblSkillApplyAttention;
	
	[SerializeField]
	public UIGrid gridAttentionLabel;
	
	/// <summary>
	/// Set in Init from the type of the last unlock condition; every overridden method below
	/// branches on it.
	/// </summary>
	protected bool isScenarioStage;
	/// <summary>
	/// Filled by ScenarioStageInfo from the last condition's stage_id, and left unset when that
	/// method returns early.
	/// </summary>
	protected MstScenarioStageData mScenarioStageData;
	/// <summary>
	/// True when is_release is passed: the retry life cost retlyLostHp replaces lost_hp, and the
	/// story button is shown.
	/// </summary>
	protected bool isRelease;
	/// <summary>
	/// Clear status per condition, matched to the condition views by index in
	/// CreateUnlockCondition.
	/// </summary>
	protected List<UnlockClearDataApiData> unlockClearDataList;
	// オプション
	public StoryUnlockCheckDisplayOption storyDispOpt { get{ return this.prefabDispOpt as StoryUnlockCheckDisplayOption; } }
	
	// ビュー表示前(ビュー表示直前の準備)
	protected override void ViewActionPrep() {
		// Both keys are optional; without them isRelease stays false and unlockClearDataList stays
		// null.
		if(this.modalDispOpt.option.ContainsKey("is_release"))this.isRelease = (bool)this.modalDispOpt.option["is_release"];
		if(this.modalDispOpt.option.ContainsKey("clear_data_list"))this.unlockClearDataList = (List<UnlockClearDataApiData>)this.modalDispOpt.option["clear_data_list"];
		base.ViewActionPrep();
	}
	
	// 初期化
	public override void Init(){
		//シナリオステージかチェック
		int unlockType = -1;
		// Each pass overwrites unlockType, so only the last condition counts; with no conditions
		// it stays -1 and the normal base path is taken.
		foreach(AppData unlockData in this.mUnlockData.unlockCondition){
			unlockType = (int)unlockData["type"];
		}
		// Example: conditions of type 3 then 12 give 12, a scenario stage, while 12 then 3 give 3,
		// a normal stage.
		this.isScenarioStage = unlockType == 12;

		//シナリオステージかどうかで分岐
		if(this.isScenarioStage == false){
			//通常のステージ（ストーリー側参照）
			base.Init();
		}else{
			this.isCreateConditionDataView = false;
			//シナリオステージの情報に表示を変更
			this.ScenarioStageInfo();
			UtilComponent.SetActive(this.objItemInfo, true);
			UtilComponent.SetActive(this.objCloceButton, false);
			UtilComponent.SetActive(((Component)lblLostHp).gameObject, true);
			UtilComponent.SetActive(this.objLiveButton, true);
			// The same name format with 2 is the first sprite passed to every condition view in
			// CreateUnlockCondition.
			UtilComponent.SetSprite(this.spItemInfo, string.Format(APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_NAME, this.mScenarioStageData.partId, 2));
			UtilComponent.SetActive(this.objStoryButton, this.isRelease);
			// Needs an entry in storyItemCountDic for the last viewed part id; the dictionary
			// indexer is used without a key check.
			UtilComponent.SetLabel(lblStoryItemCount, string.Format("{0}枚所持", Cache.storySelectData.storyItemCountDic[Cache.kvsUser.lastViewPartId]));
		}
	}
	
	// シナリオステージの情報を取得
	protected void ScenarioStageInfo(){
		//ステージid取得
		//今の所１ステージの解放しかないのでforで抜けなくてよし(シナリオは1ステージのみ解放のため)
		int stageId = -1;
		// With no conditions stageId stays -1, and the method returns before anything is
		// displayed.
		foreach(AppData unlockData in this.mUnlockData.unlockCondition){
			stageId = (int)unlockData["stage_id"];
		}
		
		//ステージid不正値
		if(stageId == -1){
			return;
		}
		
		//情報取得
		this.mScenarioStageData = Cache.mst.GetMstScenarioStageDataOne(stageId);
		//ステージグループの情報を取得
		MstScenarioStageGroupData mScenarioStageGroupData = Cache.mst.scenarioStageGroupData[mScenarioStageData.stage_group_id];
		// 条件の達成方法
		string completeText = string.Format(MESSAGE_DEFINE.MODAL.SCENARIO_LIVE_CONNENCTION_TEXT, mScenarioStageData.clearConditionCount);

		//追撃モードが有効ならば
		if( this.mScenarioStageData.skillApplyType != APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE.NONE ){
			completeText = MESSAGE_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE_MESSAGE_FORMAT[this.mScenarioStageData.skillApplyType] + completeText;
		}

		//支援招集モードが有効ならば
		if( this.mScenarioStageData.assistUseType != APP_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE.NONE ){
			// Each prefix is prepended, so with both modes on the text reads assist prefix, then
			// skill prefix, then the count text.
			completeText = MESSAGE_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE_MESSAGE_FORMAT[this.mScenarioStageData.assistUseType] + completeText;
		}

		// 詳細テキスト
		UtilComponent.SetLabel(this.lblDetailText, completeText);
		UtilComponent.SetLabel(this.lblLiveName, mScenarioStageGroupData.stageName);
		// 難易度
		APP_DEFINE.LIVE.DIFFICULTY difficult = UtilComponent.ConvertEnumVaule<APP_DEFINE.LIVE.DIFFICULTY>(mScenarioStageData.difficulty_label);
		UtilComponent.SetLabel(this.lblDifficulty,APP_DEFINE.LIVE.DEFFICULTY_NAME[difficult]);

		//ライフ表記
		int lostHp = this.mScenarioStageData.lost_hp;
		if( this.isRelease == true ){lostHp = this.mScenarioStageData.retlyLostHp;}//再生開始時
		UtilComponent.SetLabel(lblLiveButtonText, "ストーリーライブ開始！");
		// Example: a lostHp of 15 shows as "(LIFE   -15)".
		UtilComponent.SetLabel(lblLostHp, string.Format("(LIFE   -{0})", (int)lostHp));
		
		//難易度レベルでの難易度星評価(審査)
		if(difficultStarGrid != null)difficultStarGrid.SetStar(mScenarioStageData.difficulty_id);
		
		//条件の生成
		CreateUnlockCondition(this.mScenarioStageData.clearCondition);

		// Both loops break on the first chara or team condition, so at most one flag ends up true,
		// chosen by whichever kind comes first.
		bool chkLiveChara = false;
		bool chkLiveTeam = false;
		for( int i = 0; i<conditionDataViewList.Count; i++){
			//折りたたみ表記のチェック
			if( conditionDataViewList[i].unlockcConditionData.conditionType == APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_CHARA_EXCLUDE ||
			    conditionDataViewList[i].unlockcConditionData.conditionType == APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_CHARA_INCLUDE ){	

				chkLiveChara = true;
				break;
			}
			if( conditionDataViewList[i].unlockcConditionData.conditionType == APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_TEAM_EXCLUDE ||
			    conditionDataViewList[i].unlockcConditionData.conditionType == APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_TEAM_INCLUDE ){	

				chkLiveTeam = true;
				break;
			}
		}
		// The attention label is shown when either flag is set, and its text depends on the kind
		// found.
		UtilComponent.SetActive(lblCharaMissionAttention, chkLiveChara || chkLiveTeam);
		if( chkLiveChara ){
			UtilComponent.SetLabel(lblCharaMissionAttention, MESSAGE_DEFINE.MST_UNLOCK.LIVE_CHARA_INCLUDE_ATTENTION);
		}else if( chkLiveTeam ){
			UtilComponent.SetLabel(lblCharaMissionAttention, MESSAGE_DEFINE.MST_UNLOCK.LIVE_TEAM_INCLUDE_ATTENTION);
		}

		// The second attention label shows the text for the stage's skillApplyType whenever that
		// type is not NONE.
		bool chkSkillApply = ( this.mScenarioStageData.skillApplyType != APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE.NONE );
		UtilComponent.SetActive(lblSkillApplyAttention, chkSkillApply);
		if(chkSkillApply){
			UtilComponent.SetLabel(lblSkillApplyAttention, MESSAGE_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE_ATTENTION_FORMAT[this.mScenarioStageData.skillApplyType]);
		}

		if( gridAttentionLabel != null ){
			// Lays the attention labels out again after some of them were shown or hidden.
			gridAttentionLabel.Reposition();
		}
	}
	
	// 条件の生成初期処理
	protected override void CreateUnlockCondition(AppData unlockCondition) {
		//シナリオステージかどうかで分岐
		if(this.isScenarioStage == false){
			//通常のステージ（ストーリー側参照）
			base.CreateUnlockCondition(unlockCondition);
			
		}else{
			// Index into both conditionDataViewList and unlockClearDataList. Views are reused
			// rather than created, so the view list must hold at least as many entries as there
			// are conditions.
			int count = 0;
			
			//条件の取得
			foreach(AppData data in unlockCondition){
				//条件オブジェクト生成
				ConditionsDataView conditionDataView = conditionDataViewList[count];
				//生成したオブジェクトに条件情報を渡し初期化
				conditionDataView.Init(data);
				//条件のアイテムのスプライト変更
				conditionDataView.SetItemSprite(string.Format(APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_NAME, this.mScenarioStageData.partId, 2),
				                                string.Format(APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_NAME, this.mScenarioStageData.partId, 1));
			
				//クリア情報取得
				if(this.unlockClearDataList.Count > count){
					// A clear status is used only when the entry at the same index has the same
					// conditionType; otherwise the view is marked not cleared. With no entry at
					// that index, IsConditionsClaer is not called.
					bool isClear = false;
					if(this.unlockClearDataList[count].conditionType == conditionDataView.unlockcConditionData.conditionType){
						isClear = this.unlockClearDataList[count].isClearStatus;
					}
					//クリア or 未クリア
					conditionDataView.IsConditionsClaer(isClear);
				}

				// ビュー表示直前のパーツ更新
				conditionDataView.ViewWillApper();
				
				//次の条件
				count++;
			}
		}
	}
	
	// [ボタン] ライブを開始
	public override void OnLiveButton(){
		//シナリオステージかどうかで分岐
		if(this.isScenarioStage == false){
			//ライフ制限
			//通常のステージ（ストーリー側参照）
			base.OnLiveButton();
			
		}else{
			//ライフ制限
			int lostHp = this.mScenarioStageData.lost_hp;
			if( this.isRelease == true ){lostHp = this.mScenarioStageData.retlyLostHp;}//再生開始
			// Checks the life cost against the current HP; if the check fails, the button does
			// nothing further.
			if(UserParamDataView.isLostHpValid(lostHp, AppMgrs.scene.headerCtrl.userParamData.getCurrentHp) == false){
				return;
			}
			//所持キャラ数上限オーバーのチェック
			if(Cache.user.isOverCharaCount == true){
				//モーダルの表示依頼
				ModalDisplayOption nextModalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.CHARA_OVER_MODAL, false);
				// When the character count is over the limit, the over-limit modal opens instead
				// and the live callback is skipped.
				AppMgrs.scene.ShowModal(nextModalDispOpt, false, true);
				return;
			}
			
			storyDispOpt.liveCallback();
		}
	}

	// [ボタン] 編成に移動
	public override void OnStoryButton(){
		//シナリオステージかどうかで分岐
		if(this.isScenarioStage == false){
			//通常のステージ（ストーリー側参照）
			base.OnStoryButton();

		}else{
			storyDispOpt.storyCallback();
		}
	}
}
