/*
 * Deck selection for scenario stages, built on the live deck panel. On appear it clears any
 * supporter, shows the stage background and covers the assist button when assists are disabled.
 * StartLive picks its path from the stage's assist use type: necessary goes to the assist item
 * flow, disabled starts directly, and any other value follows the user's always-check setting.
 * OnGetAssistItem refuses to continue with an empty list when an assist is required. Tapping a
 * character slot opens the formation list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ライブのデッキ画面
/// </summary>
public class LiveScenarioDeckSelectPanelController :  LiveDeckSelectPanelController
{
	public LiveBackGroundImage liveBackgroundImage;
	public GameObject bgHideObjects;
	
	/// <summary>
	/// Set on appear from MusicInterface; StartLive and OnGetAssistItem read it, so they rely on
	/// ViewActionWillApper having run.
	/// </summary>
	MstScenarioStageData mScenarioStageData;
	
	// 処理開始時の決定ボタンを隠す処理が入っています
	// タップして決定する前に押してでしまう事を避ける処理です。
	// (ロックを掛ける前にボタンを押されてしまった時、ここにボタンを置いてますので)
	[SerializeField]
	private GameObject objAssitButtonShadow;
	
	[SerializeField]
	private UILabel lblStoryNotice;
	[SerializeField]
	private UILabel lblNotAssit;
	[SerializeField]
	private NeedCostView needCostView;
	
	protected override void ViewActionPrep()
	{
		UtilComponent.SetLabel(this.lblStoryNotice, MST_MESSAGE.LIVE.STORY_NOTICE);
		UtilComponent.SetLabel(this.lblAssitBtn, MST_MESSAGE.LIVE.ASSIST_BTN_TITLE);
		UtilComponent.SetLabel(this.lblNotAssit, MST_MESSAGE.LIVE.NOT_ASSIST);
		
		base.ViewActionPrep();
	}
	
	//　画面生成後処理
	protected override void ViewActionWillApper()
	{
		base.ViewActionWillApper();
		
		int imageId = MusicInterface.Instance.mstStageGroup.stage_background_id;
		int level = MusicInterface.Instance.mstStageData.difficulty_label;
		
		// Scenario stages take no supporter, so any supporter left from friend selection is
		// cleared.
		MusicInterface.Instance.supportData = null;
		UtilComponent.SetActive(this.bgHideObjects, true);
		this.liveBackgroundImage.ChangeBackGroundImage(imageId, level);
		
		this.mScenarioStageData = MusicInterface.Instance.mstScenarioStageData;
		
		// The shadow covers the assist button only when assists are disabled for this stage.
		UtilComponent.SetActive(this.objAssitButtonShadow, this.mScenarioStageData.assistUseType == APP_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE.DISABLED);
		
		LiveScenarioDeckSelectPanelDisplayOption dispOpt = (LiveScenarioDeckSelectPanelDisplayOption)this.panelDispOpt;
		
		this.needCostView.Init(this.mScenarioStageData, MusicInterface.Instance.isScenarioRelease);
	}

	//決められたタイプで挙動を変更させる
	public override void StartLive()
	{
		if (IsProcess(true, true, true, true))
		{
			return;
		}
		isSkipGame = false;
		isSampleGame = false;
		// The assist item list is reset to empty before a path is chosen, so no earlier selection
		// carries over.
		MusicInterface.Instance.SetAssistItemData(new List<MstAssistItemData>());
		
		switch(mScenarioStageData.assistUseType)
		{
			case APP_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE.NECESSARY :
				//必ず使う
				UseAssistItem();
				return;
			case APP_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE.DISABLED : 
				//使えない、つまりなんで始めます。
				StartGame();
				return;
			default : 
				//選択できる
				if(Cache.kvsUser.isAlwaysCheckAssistItem)
				{
					//毎回このアイテムを使うか？
					UseAssistItem();
				}else{
					StartGame();
				}
				break;
		}
	}
	
	//多分アシスト使うときによばれます。
	//親の処理を使わず、使うアイテムを見てオーバーライドしました。
	protected override void OnGetAssistItem(List<MstAssistItemData> getItemList)
	{
		// An empty list on a stage that requires an assist shows a message and stops there.
		if(getItemList.Count == 0 && mScenarioStageData.assistUseType == APP_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE.NECESSARY)
		{
			DialogManager.Show<MessageDialogController> (false).SetMessage(MST_MESSAGE.MST_UNLOCK.LIVE_NO_USE_ASSIST_ITEM);
			return;
		}
		
		base.OnGetAssistItem(getItemList);
	}
	
	protected override void HideObjectWhenStartGame()
	{
		base.HideObjectWhenStartGame();
		// The background-hide objects are turned off when the game starts, in addition to what the
		// base hides.
		UtilComponent.SetActive(this.bgHideObjects, false);
	}
	
	//ここからはフレンドリストを使っており、
	//その他キャラ一覧を使っているストーリーでは使わないのです！
	protected override void GoCharaListPanel(BaseDataView baseDataView)
	{
		CharaDataView charaDataView = (CharaDataView)baseDataView;

		//フレンド用の処理変数置き場所退避
		this.changeDeckNo = charaDataView.DeckNo;
		BaseLivePageController livePageController = AppMgrs.page.CurrentPageInfo.Page as BaseLivePageController;
		if (livePageController)
		{
			livePageController.StageApear(false);
		}

		CharaFormationListPanelDisplayOption nextOption = new CharaFormationListPanelDisplayOption(Cache.user.deck[charaDataView.DeckNo], charaDataView.userCharaData, charaDataView.SlotId);

		if(charaDataView.userCharaData != null) {
			// The slot's current character is excluded from the choices in the formation list.
			nextOption.AddRemoveCharaIds(charaDataView.userCharaData.charaUniqueId);
		}
		AppMgrs.scene.Next (nextOption, true);
	}

}
