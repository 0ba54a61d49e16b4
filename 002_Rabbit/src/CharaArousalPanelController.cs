/*
 * Drives the arousal setup screen for the selected base character. On prep it sets fixed labels
 * and requests detail data, using the UR endpoint when the character's rarity is over UR; the
 * success callback stores the material list and checks the user's coin against the cost before
 * ViewPreped lets the lifecycle continue. Instantiate shows the status increase for the main
 * attribute, and WillApper builds the material rows, which decide whether the run button is
 * covered and which warning appears. ApiSynthesis posts the run request and, on success, passes
 * the response through the same detail handler to refresh the stored state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;

public class CharaArousalPanelController : BaseSynthesisTopController {
	/** UR強化演出:使用時の表記：execution */
	[SerializeField] private UILabel lblExcution = null;
	/** 必要な覚醒素材：title */
	[SerializeField] private UILabel lblNeedSoulTitle = null;

	/// <summary>
	/// Set by CreateMatList when any material row reports short; cleared at the start of each rebuild.
	/// </summary>
	private bool isShortMaterial = false;
	/// <summary>
	/// Changed only when the response carries need_game_coin; otherwise it keeps its previous
	/// value.
	/// </summary>
	private bool isShortGold = false;
	/// <summary>
	/// Null when the response lacks material_list, in which case CreateMatList returns without
	/// touching the rows or the warning.
	/// </summary>
	private AppData materialList;
	protected override void ViewActionPrep() {
		// 画面セットアップ
		SetLabels();
		// 通信
		ApiGetArousalDetailChara();
	}
	
	protected override void ViewActionInstantiate() {
		// ステータスアップ情報を取得
		SetArousalStatusUpInfo();
		SetBaseCharaInfo();
		ViewInstantiated();
	}
	
	protected override void ViewActionWillApper() {
		CreateMatList();
		base.ViewActionWillApper();
	}
	
	// 画面ラベルセット
	private void SetLabels() {
		lblExcution.SetLabel(MST_MESSAGE.BUTTON.EXECUTION);
		lblNeedSoulTitle.SetLabel(MST_MESSAGE.CHARA.NEED_SOUL);
	}
	
	// キャラ覚醒情報詳細
	private void ApiGetArousalDetailChara() {
		string url = "card/arousal/detail/index";
		// URならURのマスターを参照するためAPI分ける
		if(Cache.charaSynthesisData.selectedBaseChara.mstChara.isRarityOverUR){
			url = "card/arousal/detail/ur";
		}
			
		IDictionary<object,object> parameters = new Dictionary<object, object>() {
			{"chara_id", Cache.charaSynthesisData.selectedBaseChara.charaUniqueId}
		};
		ApiAccess api = new ApiAccess(url, parameters,
		                              (ServerAccess serverAccess, AppData appData) => {
			// 通信成功時の処理
			ApiSuccessGetIsNewChara(appData);
			// 後処理-切断
			ViewPreped();
		}, ApiErrorViewApper);
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}
	
	// 通信成功時の処理
	private void ApiSuccessGetIsNewChara(AppData appData) {
		AppData action = appData["action"];
		materialList = action.ContainsKey("material_list") ? action["material_list"] : null;
		// Without need_game_coin the gold label and isShortGold are left as they were.
		if(!action.ContainsKey("need_game_coin")) return;
		var needGameCoin = (int)action["need_game_coin"];
		lblNeedGold.SetLabel(string.Format(MST_MESSAGE.ITEM.NEED_GOLD_FORMAT, needGameCoin)) ;
		// A strict comparison: with 900 coins and a cost of 1000 the flag becomes true, while 1000
		// coins against a cost of 1000 is not short.
		if(Cache.user.param.gameCoin < (int)action["need_game_coin"]){
			isShortGold = true;
		}else{
			isShortGold = false;
		}
	}
	
	/** 強化後の覚醒アップ値をセット */
	private void SetArousalStatusUpInfo() {
		UserCharaData chara = Cache.charaSynthesisData.selectedBaseChara;
		int upValue = chara.mstCharaStyle.arousalStatusUpValue;
		// Characters over UR use the UR-specific increase instead of the normal one.
		if(chara.mstChara.isRarityOverUR){
			upValue = chara.mstCharaStyle.arousalUrStatusUpValue;
		}
		
		// Only the label matching the main attribute gets "+value"; the other two keep their
		// current text, and an id matching none of the three cases changes no label.
		switch (IntExtension.ToEnum<APP_DEFINE.CARD.ATTRIBUTE>(Cache.charaSynthesisData.selectedBaseChara.mstChara.mainAttributeId)) {
		case APP_DEFINE.CARD.ATTRIBUTE.RED:
			lblAddRed.SetLabel("+" + upValue);
			break;
		case APP_DEFINE.CARD.ATTRIBUTE.GREEN:
			lblAddGreen.SetLabel("+" + upValue);
			break;
		case APP_DEFINE.CARD.ATTRIBUTE.BULE:
			lblAddBlue.SetLabel("+" + upValue);
			break;
		}
	}

	protected override void CreateMatList() {
		if (materialList == null) return;
		
		UtilComponent.DestroyChildren(trParent);
		// Cleared before the loop so a shortage from an earlier build does not carry over when the
		// rows are rebuilt.
		isShortMaterial = false;
		foreach (AppData data in materialList) {
			var dataView = PrefabBehaviour.Load<MatItemDataView>(PREFAB_PATH.PARTS.CHARA.AROUSAL_MAT_DATA_VIEW,
			                                                     trParent,
			                                                     string.Format("CharaId{0}", 1));
			dataView.InitArousal(data);
			dataView.ViewWillApper(null);	// 個別で書き換えた時にも必要になるので、個別でも

			// Once any row reports short the flag stays true; later rows cannot clear it.
			if ( isShortMaterial == false ) {
				isShortMaterial = dataView.shortFlg ? true : false;
			}

		}

		// 足りない素材がないかチェック
		if ( isShortMaterial ) {
			runBtnCover.SafeActive( true );
			
			lblWarning.SetLabel( MST_MESSAGE.CHARA.SHORT_SOUL_MESSAGE );
		}else if(isShortGold){
			runBtnCover.SafeActive( true );
			
			lblWarning.SetLabel( MST_MESSAGE.CHARA.SHORT_GOLD_MESSAGE );
			lblNeedGold.SetColor( Util.ConvertColor( 255,0,0, 255 ) );
		}else{
			runBtnCover.SafeActive( false );
			
			lblWarning.SetLabel( string.Empty );
		}

		// 再配置
		this.trParent.GetComponent<UIGrid>().Reposition();

		// 何故か挙動がおかしくなるので、1フレーム後にセット
		Observable.TimerFrame( 1, FrameCountType.Update ).Subscribe( _ =>{
			// The scroll reset is deferred one Update frame, until after the grid above has
			// repositioned the rows.
			materialScrollView.ResetPosition();
		} );
	}
	
	/** 強化 */
	public override void ApiSynthesis() {
		// ガード
		if(IsProcess()) return;
		
		string url = "card/arousal/result/index";
		// URならURのマスターを参照するためAPI分ける
		if(Cache.charaSynthesisData.selectedBaseChara.mstChara.isRarityOverUR){
			url = "card/arousal/ur/result";
		}
		
		// 進化素材使用チェック用にキャラの素材を格納
		IDictionary<object,object> parameters = new Dictionary<object, object>() {
			{ "chara_unique_id", Cache.charaSynthesisData.selectedBaseChara.charaUniqueId}
		};
		
		ApiAccess api = new ApiAccess(url, parameters,
		                              (ServerAccess serverAccess, AppData appData) => {
			// The material list used for this run is stored before the result handling, because
			// the result screen reads needMatItem to lay out its consumed-item images.
			Cache.charaSynthesisData.needMatItem = materialList;
			// 合成成功時の処理
			ApiSynthesisSuccess(serverAccess, appData);
			// Refreshes materialList and the gold state from the result response; if it lacks
			// need_game_coin, the earlier gold state remains.
			ApiSuccessGetIsNewChara(appData);
			// 覚醒後の属性値をトップに反映
			lblBaseRed.SetLabel(string.Format(formatValue, (int)appData["action"]["after_red_value"]));
			lblBaseGreen.SetLabel(string.Format(formatValue, (int)appData["action"]["after_green_value"]));
			lblBaseBlue.SetLabel(string.Format(formatValue, (int)appData["action"]["after_blue_value"]));
		});
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}
}
