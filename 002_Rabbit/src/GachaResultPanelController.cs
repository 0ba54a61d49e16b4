/*
 * Shows the result of a gacha draw. Init builds a hidden grid card for every drawn character and
 * picks which ones get a one-by-one reveal animation. Two shared GachaResultDataView objects take
 * turns: the visible one plays while the standby one is loaded with the next card, and the
 * animation calls back UpdateCheckNext, ShowNextCharactor and LastProcess in turn. When the
 * reveals end, or none are needed, a chain of dialogs runs: scout points, then additional items,
 * then bonus items. The buttons only get their colliders back at the end of that chain.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// パネルコントローラ.
/// </summary> 
public class GachaResultPanelController : PanelController {

	/// <summary>
	/// Parent of both animation views; it is hidden when a multiple draw has nothing to reveal and
	/// again after the last reveal.
	/// </summary>
	public Transform trParent;
	public UIGrid gridList;

	public GameImageView backImage1;
	public GameImageView backImage2;
	
	/// <summary>
	/// Both colliders start disabled in Init and are enabled by UpdateCompFinish or when the bonus
	/// step in CheckDeals ends.
	/// </summary>
	public BoxCollider onceCollider;
	public BoxCollider backCollider;

	public UILabel lblGachaRetry;
	public UILabel lblGoToTop;
	public GameObject objReGachaButton;
	public UIGrid gridButtons;
	
	/// <summary>
	/// isMultiple is true only when option.isMultiple equals 1; isFinish is set once dispCardIndex
	/// passes the last reveal; switchShowType flips on every CheckGachaEffectType call.
	/// </summary>
	private bool		isMultiple;
	private bool 		isFinish;
	private bool		switchShowType;

	//パネル表示前に（GameObjectはActive=true,アニメはStart前）１度だけ呼ばれる
	protected override void ViewActionPrep()
	{
		Init();
	}
	
	protected override void ViewActionWillApper()
	{
		GachaResultDisplayOption option = GetOption<GachaResultDisplayOption>();
		// The retry button shows while either a single or a multiple draw can still be run for the
		// selected gacha.
		bool isGachaConotinue = option.selectGachaData.IsAbleExecuteSingleGacha()
			|| option.selectGachaData.IsAbleExecuteMultipleGacha();
		UtilComponent.SetActive(objReGachaButton, isGachaConotinue);
		
		ViewDidApper();
	}
	
	protected override void ViewActionDidApper()
	{		
		base.ViewActionDidApper();
		// Once the reveal sequence has finished, this callback does nothing.
		if (!isFinish) {
			gridButtons.Reposition();
			// The list can only be empty after a multiple draw with no qualifying card, so the
			// reveal is skipped and the flow goes straight to scout points.
			if (0 < showUserCharaDataList.Count) {
				UpdateViewCreate();
			} else {
				AppMgrs.scene.ApearHeaderFooter(true, true);
				UpdateGetScoutPoint();
			}
		}
	}
	
	//========================================================
	private void Init()
	{
		UtilComponent.SetLabel(lblGachaRetry, MST_MESSAGE.GACHA.GACHA_RETRY);			//ガチャをもう一度引く
		UtilComponent.SetLabel(lblGoToTop, MST_MESSAGE.BUTTON.GO_TO_TOP);
		
			// ボタンはまだ押下不可状態（アニメーション終了後に押下可能にする）
		UtilComponent.SetBoxCollider(onceCollider, false);
		UtilComponent.SetBoxCollider(backCollider, false);
		
		GachaResultDisplayOption option = GetOption<GachaResultDisplayOption>();
		GachaPageController pageController = AppMgrs.page.CurrentPage as GachaPageController;
		
		getUserCharaDataList = option.getUserCharaDataList;
		isMultiple = option.isMultiple == 1;
		showUserCharaDataList = new List<UserCharaData>();
		currentAnimateView = pageController.currentGachaResultDataView;
		currentAnimateView.transform.parent = trParent;
		
		if ( isMultiple ) {// 魔法少女図鑑に表示するユーザーキャラデータ数を取得
			foreach (var userCharaData in getUserCharaDataList) {
				// Example: ten draws with two cards of rareId 3 or higher and one new rareId 1
				// card give three reveals; every other card appears only in the grid.
				bool isRareShine = userCharaData.mstCharaRare.rareId >= 3;
				if (isRareShine || userCharaData.newFlg) {	// trueの場合に追加
					showUserCharaDataList.Add(userCharaData);
				}
			}
		} else {
			// A single draw reveals only the first entry, so the list must hold at least one item.
			showUserCharaDataList.Add(getUserCharaDataList[0]);
		}
		
		// The standby view is only needed when there is a second card to swap to.
		if ( 1 < showUserCharaDataList.Count ) {			// 表示するキャラが1枚の場合は不要
			standbyAnimateView = pageController.standbyGachaResultDataView;
			standbyAnimateView.transform.parent = trParent;
		}
		
		if (isMultiple && showUserCharaDataList.Count == 0) { // 10連で新規取得・レア3以上が無かった場合は非表示する
			UtilComponent.SetActive(trParent, false);
		}
		
		// Both backgrounds load the same path, formatted with gachaPanelId.
		backImage1.LoadImageName(string.Format(
			APP_DEFINE.FILE.GACHA.IMAGE_PATHS[APP_DEFINE.FILE.GACHA.IMAGE_TYPE.GACHA_RESULT_BACK], option.gachaPanelId));
		backImage2.LoadImageName(string.Format(
			APP_DEFINE.FILE.GACHA.IMAGE_PATHS[APP_DEFINE.FILE.GACHA.IMAGE_TYPE.GACHA_RESULT_BACK], option.gachaPanelId));
		
		CreateResultCardList();
	}

	/// <summary>
	/// Adds a card for every drawn character, not only the revealed ones. The grid stays inactive
	/// until UpdateGetScoutPoint.
	/// </summary>
	private void CreateResultCardList()
	{
		GachaResultDisplayOption option = GetOption<GachaResultDisplayOption>();
		//gridが入れ替わるため、状態を破棄する
		UtilComponent.DestroyChildren(gridList.gameObject);

		foreach ( var userCharaData in getUserCharaDataList) {
			GachaResultCharaDataView gachaResultView = PrefabBehaviour.Load<GachaResultCharaDataView>(
				PREFAB_PATH.PARTS.CHARA.GACHA_RESULT_CHARA_DATA_VIEW, gridList.transform, string.Format("{0:D4}", dispCardIndex));

			gachaResultView.SetGachaResultInfo(userCharaData);
			gachaResultView.SetBroochIcon(Cache.user.GetCharaEquipBroochDataList(userCharaData.charaUniqueId));
			// A tap and a long press both open the character detail.
			gachaResultView.InitBtn(gachaResultView.pressBtn, ShowCharaDetail);
			
			// Every card shows the SP icon when any scout points were gained.
			gachaResultView.SetSPIcon(option.getSP != 0);
				//長押し時の処理
			gachaResultView.SetLongPressAction(x => ShowCharaDetail(x));
			
			gachaResultView.ViewWillApper();
		}
		
		gridList.Reposition();
		UtilComponent.SetActive(gridList, false);
		// Called once Init has finished building the panel.
		ViewPreped();
	}
		
		//========= Logic =========
	private int dispCardIndex;
	private List<UserCharaData>  showUserCharaDataList;
	private UserCharaData[] getUserCharaDataList;
	
	GachaResultDataView currentAnimateView;
	GachaResultDataView standbyAnimateView;
	
	/// <summary>
	/// Only the first reveal loads the current view here; later cards are loaded into the standby
	/// view by UpdateCheckNext before the swap.
	/// </summary>
	private bool isFirst = true;

	// 1枚表示
	private void UpdateViewCreate()
	{
		if ( isFirst ) {
			isFirst = false;
			UserCharaData charaData = showUserCharaDataList[dispCardIndex];
			currentAnimateView.SetGachaCharaData(charaData, CheckGachaEffectType(charaData),
			                                     UpdateCheckNext, ShowNextCharactor, LastProcess);
			currentAnimateView.ViewWillApper();
		}
		
		currentAnimateView.StartEffect();
	}
	
	// スカウトポイント獲得
	private void UpdateGetScoutPoint()
	{
		UtilComponent.SetActive(gridList, true);
		GachaResultDisplayOption option = GetOption<GachaResultDisplayOption>();
		
		// The dialog shows the points gained and the new total; for example currentSP 40 and getSP
		// 10 show 10 and 50. Closing it moves on to CheckAdditionalItem.
		if (option.getSP != 0) {
			DialogManager.Show<ScoutPointGetDialogController>(false).
				SetData(option.getSP, option.currentSP + option.getSP).
					SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL, _ => CheckAdditionalItem());
		} else {
			CheckAdditionalItem();
		}
		
		UpdateCompFinish();
	}
	
	// 完了時
	private void UpdateCompFinish()
	{
		// Restores the stored BGM volume and plays the default BGM.
		AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.BGM).BaseVolume = Cache.kvsOption.bgmVolume;
		AppMgrs.audio.PlayBgm(APP_DEFINE.BGM_ID.DEFAULT);
		// ボタン押下可能
		UtilComponent.SetBoxCollider(onceCollider, true);
		UtilComponent.SetBoxCollider(backCollider, true);
	}
	
	// 1枚Gachaの演出タイプを交互に決定する（キャラロール　or　レア5背景変更）
	private APP_DEFINE.GACHA.GACHA_EFFECT CheckGachaEffectType(UserCharaData charaData)
	{
		// Because the flag flips on every call, reveals alternate: the first call makes it true
		// and gives SHOW_LOOK, the second gives ROLL_EFFECT.
		switchShowType = !switchShowType;
		
		bool canCharaRoll = (charaData.mstChara.gachaVoiceIds.Count > 0);
		bool canBackRare5	= (charaData.mstCharaRare.rareId == 5);
		
		if (canCharaRoll || canBackRare5) {
			// Checks only the cards already revealed, those below dispCardIndex. A repeated
			// character loses both the voice effect and the rare-5 background.
			for (int count = 0; count < dispCardIndex; count++) {		// ガチャで引いたユーザーキャラデータ数分ループしキャラID比較
				if ( charaData.mstChara.charaId == showUserCharaDataList[count].mstChara.charaId){
					canCharaRoll = false;		// 既に同キャラを引いていた場合はボイス表示させない
					
					if ( canBackRare5 ) {
						canBackRare5 = false;	// 既に同キャラを引いていた場合は背景変更させない
					}
				}
			}
		}
		
		// The flags are joined with bitwise OR. For example, a first reveal of a rareId 5
		// character with voice ids and no earlier duplicate gives SHOW_LOOK | CHARA_VOICE |
		// BACK_TO_RARE5.
		APP_DEFINE.GACHA.GACHA_EFFECT effectType = switchShowType ? APP_DEFINE.GACHA.GACHA_EFFECT.SHOW_LOOK : APP_DEFINE.GACHA.GACHA_EFFECT.ROLL_EFFECT;
		effectType |= canCharaRoll ? APP_DEFINE.GACHA.GACHA_EFFECT.CHARA_VOICE : 0;
		effectType |= canBackRare5 ? APP_DEFINE.GACHA.GACHA_EFFECT.BACK_TO_RARE5 : 0;
		
		return effectType;
	}
	
	// アニメーション終了後にコールされる
	private void UpdateCheckNext()
	{
		// Called by the animation view when an animation ends. With three reveals, the third call
		// raises the index to 3, which sets isFinish and stops the chain.
		dispCardIndex ++;
					
		if (showUserCharaDataList.Count <= dispCardIndex) { // 表示するカードの最後まで行ったら終わる
			isFinish = true;
			return;
		}
		
		UserCharaData charaData = showUserCharaDataList[dispCardIndex];
		// Loads the next card into the hidden view so it is ready when ShowNextCharactor swaps the
		// views.
		standbyAnimateView.SetGachaCharaData(charaData, CheckGachaEffectType(charaData),
		                                     UpdateCheckNext, ShowNextCharactor, LastProcess);
		standbyAnimateView.ViewWillApper();
	}
	
	// 次のユーザーキャラ表示演出
	private void ShowNextCharactor()
	{
		// Once finished, there is no next card to swap in.
		if (isFinish) {
			return;
		}
		
		//入れ替え
		GachaResultDataView temp = standbyAnimateView;
		standbyAnimateView = currentAnimateView;
		currentAnimateView = temp;
		// After the swap the incoming view gets depth 105, which puts it below the view that was
		// just shown at 110.
		currentAnimateView.panel.depth = 105;		// 演出側キャラを前にする
		standbyAnimateView.panel.depth = 110;	// 表示済みデータを前にする
		
		UpdateViewCreate();
	}
	
	// ラスト演出
	private void LastProcess()
	{
		// Runs the closing steps only after UpdateCheckNext has set isFinish: it hides the views,
		// starts the scout-point step and shows the header and footer.
		if (isFinish) {
			UtilComponent.SetActive(trParent, false);
			UpdateGetScoutPoint();
			AppMgrs.scene.ApearHeaderFooter(true, true);
		}
	}
	
		//==========================================================================================================
		// ガチャボーナスがあるか判定
		//	なかったら終了
	private void CheckDeals()
	{
		GachaResultDisplayOption option = GetOption<GachaResultDisplayOption>();
		List<ItemApiData> bonusItemDataList = new List<ItemApiData>();
		
		// 複数回ガチャ
		if (isMultiple) {
			// Chooses the multiple-draw bonus list or the single-draw list to match the draw that
			// was made.
			bonusItemDataList = option.selectGachaData.baseGachaData.multipleBonusItemDataList;
		} else {
			bonusItemDataList = option.selectGachaData.baseGachaData.bonusItemDataList;
		}
		
		// With no bonus, the buttons are enabled at once and the dialog chain ends here.
		if ( bonusItemDataList.Count <= 0 ) {
			UtilComponent.SetBoxCollider(onceCollider, true);
			UtilComponent.SetBoxCollider(backCollider, true);
			return;
		}
		
		// 閉じた時のイベント
		System.Action onClose = () => {
			UtilComponent.SetBoxCollider(onceCollider, true);
			UtilComponent.SetBoxCollider(backCollider, true);
			
		};
		
		// セットガチャか判別
		 APP_DEFINE.GACHA.GACHA_STATUS statusGacha = option.selectGachaData.mGachaGroup.status;
		 // SET status groups use SetGachaBonusDialog, and all others use GachaBonusDialog; both
		 // enable the buttons on decide or cancel.
		 switch ( statusGacha ) {
		 case APP_DEFINE.GACHA.GACHA_STATUS.SET:
			DialogManager.Show<SetGachaBonusDialog>(false).
				SetData(bonusItemDataList, option.selectGachaData.mGachaGroup).
					SetDecideAction(_ => onClose()).
			    		SetCancelAction(_ => onClose());
		 	break;
		 default:
			DialogManager.Show<GachaBonusDialog>(false).
				SetData(bonusItemDataList, option.selectGachaData.mGachaGroup).
					SetDecideAction(_ => onClose()).
			    		SetCancelAction(_ => onClose());
	        break;
	     }
	}
	
	/// <summary>
	/// Middle step of the dialog chain: it shows any additional items, then moves on to CheckDeals
	/// whether the dialog is decided or cancelled.
	/// </summary>
	private void CheckAdditionalItem()
	{
		GachaResultDisplayOption option = GetOption<GachaResultDisplayOption>();
		List<ItemApiData> additinalDataList = new List<ItemApiData>();
		additinalDataList = option.additionalItemList;
		
		if ( additinalDataList.Count <= 0 ) {
			CheckDeals();
			return;
		}
		
		DialogManager.Show<GachaAdditionalItemDialog>(false).
			SetData(additinalDataList).
				SetDecideAction(_ => CheckDeals()).
					SetCancelAction(_ => CheckDeals());
	}
	
	// ガチャTOPへ戻るボタン押下
	public void OnGachaTopPushed()
	{
		if (IsProcess()) {
			return;
		}
		
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		// ガチャＴＯＰ画面へ遷移
		AppMgrs.scene.Next(new GachaDisplayOption(), new GachaTopDisplayOption(-1), true);
	}
	
	// ガチャをもう一度引くボタン押下
	public void OnceMoreButtonPushed()
	{
		if (IsProcess()) {
			return;
		}
		
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		
			// 所持上限判定（所持上限を超えていた場合は、このまま処理を進めさせない。）
		if (Cache.user.CheckOverCharaCount()) {
			return;
		}
		
		GachaResultDisplayOption option = GetOption<GachaResultDisplayOption>();
		
		// On decide, args[0] is the chosen GachaData and args[1] is the int passed as the multiple
		// setting. Cancel calls ProcessDecrement.
		DialogManager.Show<GachaCheckDialog>(false).
			SetData(option.selectGachaData).
				SetDecideAction(args => SelectGachaData((GachaData)args[0], (int)args[1])).
					SetCancelAction(_ => ProcessDecrement());
	}

		// ガチャを引くボタン押下
	private void SelectGachaData(GachaData selectGacha, int selectMultiple)
	{
		// Builds the option for the draw animation panel from the chosen gacha and mode, then
		// opens it together with the gacha page.
		var message = new GachaDirectionDisplayOption();
		message.selectGachaData = selectGacha;
		message.isMultiple = selectMultiple;
		message.gachaPanelId = selectGacha.baseGachaData.gachaPanelId;
		
		//純粋に戻るだけ
		PageDisplayOption pageOption = new GachaDisplayOption();
		
		AppMgrs.scene.NextMulti(pageOption, new PanelDisplayOption[]{message}, true);
		
	}
	
	// キャラ詳細画面へ
	private void ShowCharaDetail(BaseDataView baseDataView)
	{
		CharaDataView charaDataView = baseDataView as CharaDataView;
		UserCharaData userData = charaDataView.userCharaData;
		// Looks the character up again in Cache.user.chara by charaUniqueId, so the detail shows
		// the cached state and not the copy from the draw result.
		if (userData != null) {		//Apiで来た時点のユーザーからキャラクターを取得１
			userData = Cache.user.chara[userData.charaUniqueId];
		}

		CharaDetailPanelDisplayOption option = new CharaDetailPanelDisplayOption(userData, Cache.user.GetCharaEquipBroochDataList(userData.charaUniqueId), false);
		AppMgrs.scene.Next(option, false);
	}
}
