using UnityEngine;

public class StorySideUnlockCheckDisplayOption : ModalDisplayOption {
	
	public System.Action liveCallback;
	public System.Action storyCallback;
	public System.Action canselCallBack;

	/// <summary>
	/// The cancel callback defaults to null, and OnLiveButton checks for null before invoking it.
	/// </summary>
	public StorySideUnlockCheckDisplayOption(string prefabPath, System.Action liveCallback, System.Action storyCallback, System.Action canselCallback = null) : base(prefabPath, false) {
			this.liveCallback = liveCallback;
			this.storyCallback = storyCallback;
			this.canselCallBack = canselCallback;
			
	}
}

public class StorySideUnlockCheckModalController : StoryUnlockCheckModalController {
	// オプション
	public StorySideUnlockCheckDisplayOption subStoryDispOpt { get{ return this.prefabDispOpt as StorySideUnlockCheckDisplayOption; } }
	
	/// <summary>
	/// Unlike the base Init, the clear button shows only on a replay, and ScenarioStageInfo runs
	/// after the grid is repositioned.
	/// </summary>
	public override void Init(){
		// ボタンの表示切替
		UtilComponent.SetActive(this.objClearButton, this.isRelease);
		this.gridButton.Reposition();
		this.ScenarioStageInfo();
	}
	
	// [ボタン] ライブを開始
	public override void OnLiveButton(){
 		//ライフ制限
		int lostHp = this.mScenarioStageData.lost_hp;
		// A replay (isRelease) costs retlyLostHp instead of the first-play lost_hp.
		if( this.isRelease == true ){lostHp = this.mScenarioStageData.retlyLostHp;}//再生開始
		if(UserParamDataView.isLostHpValid(lostHp, AppMgrs.scene.headerCtrl.userParamData.getCurrentHp) == false){
			//失われるライフが最大ライフを超えている
			//編成に進む
			if(this.subStoryDispOpt.canselCallBack != null){
				// When the life cost cannot be paid, control goes back through the cancel callback
				// instead of staying on this modal.
				this.subStoryDispOpt.canselCallBack.Invoke();
			}
			return;
		}

		//所持キャラ数上限オーバーのチェック
		if(Cache.user.isOverCharaCount == true){
			//モーダルの表示依頼
			ModalDisplayOption nextModalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.CHARA_OVER_MODAL, false);
			AppMgrs.scene.ShowModal(nextModalDispOpt, false, true);
			// On this path the cancel callback is invoked only when it is set, as on the
			// life-limit path above.
			var storySideUnlockCheckDisplayOption = modalDispOpt as StorySideUnlockCheckDisplayOption;
			if(storySideUnlockCheckDisplayOption != null && storySideUnlockCheckDisplayOption.canselCallBack != null){
				storySideUnlockCheckDisplayOption.canselCallBack.Invoke();
			}
			return;
		}

		// The live callback is reached only after both the life check and the character-count
		// check pass.
		this.subStoryDispOpt.liveCallback();
	}

	// [ボタン] 編成に移動
	public override void OnStoryButton(){
		this.subStoryDispOpt.storyCallback();
	}
}
