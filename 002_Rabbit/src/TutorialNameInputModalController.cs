/*
 * Tutorial name entry. An empty user name gets a message modal; otherwise both names go to the
 * name API. On success the input is refreshed from the cached nickname. Outside the first tutorial
 * step the modal ends at once; on the first step it sends a step update and ends when that
 * succeeds. Ending runs the done action, if one exists, and then hides the modal.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialNameInputModalController : ModalController {
	
	public UIInput inputUserName;
	public UIInput inputCharactorName;
	
	// BGMは設定しない
	protected override void ViewActionWillApper() {
		base.ViewActionWillApper();
	}
	
	// 決定
	public void OnPushEnter(){

		//入力が間違っていたらアラートだす
		if(inputUserName.value.Length == 0){
			
			//すべて入力せよ
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
			ModalDisplayOption nextModalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL, false);
			nextModalDispOpt.option["message"] = "名前を入力して下さい";
			//モーダルの表示依頼
			AppMgrs.scene.ShowModal(nextModalDispOpt, true, true);
			return;
		}

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);


		//入力終了した名前を更新
		Dictionary<object, object> requestData = new Dictionary<object, object>{
			{"user_name"	,inputUserName.value},
			{"story_name"	,inputCharactorName.value}
		};
		ApiAccess apiAccess = new ApiAccess("tutorial/name/index", requestData, this.ApiSuccessSetName);
		AppMgrs.access.AccessSet(apiAccess);
	}
	
	// 名前登録に成功
	void ApiSuccessSetName(Access access, AppData resultData) {
		// Shows the nickname now held in the cache, not the raw text that was typed.
		UtilComponent.SetInput(inputUserName, Cache.user.param.nickname);

		// チュートリアルステップ段階送信
		if(Cache.user.param.tutorialData.isFirstStep == false ){
			EndModal();
			return;
		}
		
		Dictionary<object, object> requestData = new Dictionary<object, object>{
			{"step_id"	, Cache.user.param.tutorialStep}
		};
		
		// The access parameter is reused to hold the step-update request.
		access = new ApiAccess("tutorial/update/index", requestData, this.ApiSuccessAdvanceTutorialStep);
		AppMgrs.access.AccessSet(access);
		return;
	}
	
	// チュートリアルステップを進める
	void ApiSuccessAdvanceTutorialStep(Access access, AppData resultData) {
		EndModal();
	}
	
	// モーダルを終了
	void EndModal(){
		if(this.modalDispOpt.action.ContainsKey(BTN_TYPE.DONE)) this.modalDispOpt.action[BTN_TYPE.DONE].Done();
		this.HideModal();
	}
}
