/*
 * Plays the arousal result sequence. ResultProcess replaces the cached base character with the
 * latest user data, tints the scene by main attribute for characters that are not over UR, places
 * the consumed materials into centred slots, and fills the before, added and total stat labels
 * before calling ViewPreped. Update turns taps into Animator parameters: it starts from standBy,
 * sets skip in most states, and calls OnFinish in the four arousal and shine states. It also fires
 * the end trigger when arousalEndFlg is set, and after ShowArousal it counts the total labels up
 * by one per frame. OnFinish waits for FinishAnimation, shows the server notice, then hides the
 * result camera and calls OnOK.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

public class CharaArousalResultPanelController : BaseSynthesisResultController {
	/** 完全にメニューを切り替える時に非アクティブにするカメラ */
	public Camera arousalResultCamera = null;
	/** 表示している親のキャラデータビュー */
	public CharaCardDataView baseImageView = null;
	/** キャラ情報パネル */
	public UIWidget completeWidget = null;
	/** キャラ情報-進化成功！表示タグ */
	public UISprite normalSuccess = null;
	/** 演出用エフェクト */
	public GameObject inObjectEffect = null;
	/** キャラのEXPゲージ */
	public CharaExpGauge charaExpGauge = null;
	/** 強化エフェクト */
	public GameObject normalArrowRed = null;
	/// <summary>
	/// animateArrowRed replaces normalArrowRed when the red value rises; the green and blue pairs
	/// below follow the same rule in ResultProcess.
	/// </summary>
	public GameObject animateArrowRed = null;
	public GameObject normalArrowGreen = null;
	public GameObject animateArrowGreen = null;
	public GameObject normalArrowBlue = null;
	public GameObject animateArrowBlue = null;
	public UILabel lblNowLevel = null;
	public UILabel lblMaxLevel = null;
	public UILabel lblExp = null;
	public UILabel lblNextExp = null;
	[SerializeField] private UILabel lblArousalTitle = null;
	/** 強化前ステータス：Lv.○/○○○ */
	[Header("強化前ステータス")]
	public UILabel lblBeforeRed = null;
	public UILabel lblBeforeGreen = null;
	public UILabel lblBeforeBlue = null;
	/** 追加ステータス：+○○ */
	[Header("追加ステータス")]
	public UILabel lblAddRed = null;
	public UILabel lblAddGreen = null;
	public UILabel lblAddBlue = null;
	/** 合計ステータス：Lv.○/○○○ */
	[Header("合計ステータス")]
	public UILabel lblSuccessRed = null;
	public UILabel lblSuccessGreen = null;
	public UILabel lblSuccessBlue = null;
	/** UPマーク */
	[Header("UPマーク")]
	public UISprite spUpRed = null;
	public UISprite spUpGreen = null;
	public UISprite spUpBlue = null;
	/** 演出用スプライト */
	public Sprite[] noteSprites = null;
	/** 属性別マテリアル */
	public Material[] attributeMaterials = null;
	/** Even演出用アイテム画像 */
	[Header("ItemObjrct")]
	public GameImageView[] evenItems = null;
	/** Odd演出用アイテム画像 */
	public GameImageView[] oddItems = null;
	/** 背景画像 */
	[Header("ColorObjects")]
	public UITexture bgTexture = null;
	/** Bgリスト  */
	public Texture[] bgTextureList = null;
	
	/** 属性色を反映するテクスチャ */
	public UITexture[] colorTextureList = null;
	/** URアイテムアイコン */
	[Header("URitem")]
	public GameImageView idleSoulIcon = null;
	/// <summary>
    /// ワイド画面のOrthographicSize
    /// </summary>
    private const float WIDE_SCREEN_ORTHOGRAPHIC_SIZE = 0.4f;
	
	/// <summary>
	/// Optional; when it is assigned and the screen is super wide, its orthographic size is set to
	/// WIDE_SCREEN_ORTHOGRAPHIC_SIZE during prep.
	/// </summary>
	[SerializeField] private Camera uiEffectCamera = null;
	
	/// <summary>ステータスアップで、数値アニメーションを再生するフラグ</summary>
	private bool statusUpFlg = false;
	/// <summary>
	/// The current values start at the before values and step toward the after values each frame
	/// while statusUpFlg is set.
	/// </summary>
	private int currentRedValue;
	private int currentGreenValue;
	private int currentBlueValue;
	private int afterRedValue;
	private int afterGreenValue;
	private int afterBlueValue;
	/// <summary>
	/// Starts at 1 and rises with each checkItemCount call; once it exceeds the item count, the
	/// effect is hidden. With two items, calls one and two keep it visible and the third hides it.
	/// </summary>
	private int itemCounter = 1;
	
	/// <summary>
	/// Attribute items first, then original items; UR items are not added and only load
	/// idleSoulIcon.
	/// </summary>
	private List<MstArousalItemData> itemList;
	private List<MstArousalItemData> atrItemList;
	private List<MstArousalItemData> orgItemList;
	
	/// <summary>
	/// Set by FinishAnimation; until then OnFinish ignores taps.
	/// </summary>
	private bool isFinishAnimation = false;
	
	protected override void ViewActionPrep() {
		string useExecutonMessage = null;
		// The title message is chosen by the same over-UR test used elsewhere for endpoints and
		// counts.
		if(Cache.charaSynthesisData.selectedBaseChara.mstChara.isRarityOverUR){
			useExecutonMessage = MST_MESSAGE.CHARA.CHARA_OVER_UR_AROUSAL;
		}else{
			useExecutonMessage = MST_MESSAGE.CHARA.CHARA_UNDER_SSR_AROUSL;
		}
		
		UtilComponent.SetLabel(lblArousalTitle, useExecutonMessage);
		
		base.ViewActionPrep();
		//ワイド画面の場合、描画に必要なカメラの再設定を行う
		if(this.uiEffectCamera != null){
			if(AppMgrs.screen.IsSuperWideScreen()){
				uiEffectCamera.orthographicSize = WIDE_SCREEN_ORTHOGRAPHIC_SIZE;
			}
		}
	}
	/// <summary>Update. アニメーションスキップ、アニメーション再生時に操作不能にするフラグ立てを行う</summary>
	public override void Update(){
		base.Update();
		// The state is read each frame so that a tap is routed according to the state that is
		// currently playing.
		var animatorState = this.anim.GetCurrentAnimatorStateInfo(0);
		//アニメーションを飛ばす
		if(Input.GetButtonDown("Fire1")){
			// standByState中の場合
			if(animatorState.fullPathHash == Animator.StringToHash("Base Layer.standBy")){
				//演出する経験値がもはや存在しない場合は、飛ばしを有効にする
				if(itemList.Count == 0){
					// With no consumed items to show, the item part is marked for skipping before
					// the start flag is set.
					anim.SetBool("skipNormalItem", true);
				}
				// 演出開始
				anim.SetBool("start", true);
				//演出開始音
				AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
			// 演出開始後、基本的にはキー入力でジャンプする。経験値演出中、ステータス演出中など、止まる部分以外はここに入る。
			}else if(animatorState.fullPathHash != Animator.StringToHash("Base Layer.normalArousal") 
				&& animatorState.fullPathHash != Animator.StringToHash("Base Layer.completeArousal") 
				&& animatorState.fullPathHash != Animator.StringToHash("Base Layer.normalShineCard") 
				&& animatorState.fullPathHash != Animator.StringToHash("Base Layer.completeShineCard") ){
				// In any state other than standBy and the four arousal and shine states, a tap
				// jumps ahead through the skip flag.
				anim.SetBool("skip", true);
			// 演出
			}else{
				// In those four states a tap goes to OnFinish, which returns until FinishAnimation
				// has run.
				OnFinish();
			}
		}
		if(arousalEndFlg){
			// Cleared at once so the end trigger fires a single time.
			arousalEndFlg = false;
			UserCharaData chara = Cache.charaSynthesisData.selectedBaseChara;
			int maxArousalCnt = chara.mstChara.isRarityOverUR ? chara.mstCharaStyle.maxUrArousalCount : chara.mstCharaStyle.maxArousalCount;
			int charaArousalCnt = chara.mstChara.isRarityOverUR ? chara.arousalUrCount : chara.arousalCount;
			//最終強化だった場合
			if(maxArousalCnt == charaArousalCnt){
				anim.SetTrigger("arousalCompEnd");
			}else{
				anim.SetTrigger("arousalEnd");
			}
		}
		
		if (statusUpFlg){
			// Each value rises by 1 per frame, so a red value going from 100 to 130 takes 30
			// frames; the labels show the intermediate numbers.
			if (currentRedValue < afterRedValue){
				currentRedValue ++;
				UtilComponent.SetLabel(lblSuccessRed, currentRedValue,  false);
			}
			if (currentGreenValue < afterGreenValue){
				currentGreenValue ++;
				UtilComponent.SetLabel(lblSuccessGreen, currentGreenValue,  false);
			}
			if (currentBlueValue < afterBlueValue){
				currentBlueValue ++;
				UtilComponent.SetLabel(lblSuccessBlue, currentBlueValue,  false);
			}
			// The count-up stops only when all three current values equal their after values.
			if (currentRedValue == afterRedValue && currentGreenValue == afterGreenValue && currentBlueValue == afterBlueValue){
				statusUpFlg = false;
			}
		}
	}
	
	/// <summary>キャラ属性別マテリアルの貼り付け</summary>
	private void SetAnimationColor() {
		int attribute = Cache.charaSynthesisData.selectedBaseChara.mstChara.mainAttributeId;
		// The attribute id is used as a 1-based index, so id 1 selects element 0 of bgTextureList.
		bgTexture.mainTexture = bgTextureList[attribute - 1];
		
		// White stays in place for an id that matches no case.
		Color wColor = APP_DEFINE.COLOR.white;
		switch((APP_DEFINE.CARD.ATTRIBUTE)attribute){
		case APP_DEFINE.CARD.ATTRIBUTE.RED:
			wColor = APP_DEFINE.COLOR.colorArousalAnimateAttributeRed;
			break;				
		case APP_DEFINE.CARD.ATTRIBUTE.GREEN:
			wColor = APP_DEFINE.COLOR.colorArousalAnimateAttributeGreen;
			break;				
		case APP_DEFINE.CARD.ATTRIBUTE.BULE:
			wColor = APP_DEFINE.COLOR.colorArousalAnimateAttributeBlue;
			break;				
		}
		
		foreach(var renderer in colorTextureList)
		{
			renderer.color = wColor;
		}
	}
	
	/// <summary>演出用アイテムの設定</summary>
	private void SetItems() {
		//見栄えが良いアイテム順をここに設定
		itemList = new List<MstArousalItemData>();
		atrItemList = new List<MstArousalItemData>();
		orgItemList = new List<MstArousalItemData>();
		
		// Each consumed material is looked up in the arousal item master by item_id and sorted by
		// type; types other than attribute, original and UR are ignored.
		foreach (AppData eatenItem in Cache.charaSynthesisData.needMatItem) {
			// マスタ取得
			var mst = Cache.mst.arousalItem[(int)eatenItem["item_id"]];
			// アイテムタイプで追加
			switch(UtilComponent.ConvertEnumVaule<APP_DEFINE.ITEM.AROUSAL_ITEM_TYPE>(mst.type))
			{
			// 属性アイテム
			case APP_DEFINE.ITEM.AROUSAL_ITEM_TYPE.ATTRIBUTE:
				atrItemList.Add(mst);
				break;
			// 原作アイテム
			case APP_DEFINE.ITEM.AROUSAL_ITEM_TYPE.ORIGINAL:
				orgItemList.Add(mst);
				break;
			// URアイテム
			case APP_DEFINE.ITEM.AROUSAL_ITEM_TYPE.UR:
				this.idleSoulIcon.LoadItemImage(mst.itemId);
				break;
			// その他無し
			default:
				break;
			}
		}
		// アイテムリストに合致した素材情報を格納(ソート用)
		foreach (var at in atrItemList) {
			itemList.Add(at);
		}
		foreach (var org in orgItemList) {
			itemList.Add(org);
		}
		// Evenは0,Oddは1始まり
		int iCnt = itemList.Count;
		// The slots are centred. Odd counts use oddItems around index 2 (1 item uses slot 2, 3
		// items use slots 1–3, 5 items use slots 0–4). Even counts use evenItems around indexes 2
		// and 3 (2 items use slots 2–3, 4 items use slots 1–4, 6 items use slots 0–5). A count of
		// 0 or more than 6 activates no slot.
		switch(iCnt) {
		// 2*0+1
		case 1:
			var oGiv202 = oddItems[2];
			UtilComponent.SetActive(oGiv202.gameObject, true);
			oGiv202.LoadItemImage(itemList[0].itemId);
			break;
		// 2*1+0
		case 2:
			var eGiv300 = evenItems[2];
			var eGiv301 = evenItems[3];
			UtilComponent.SetActive(eGiv300.gameObject, true);
			UtilComponent.SetActive(eGiv301.gameObject, true);
			eGiv300.LoadItemImage(itemList[0].itemId);
			eGiv301.LoadItemImage(itemList[1].itemId);
			break;
		// 2*1+1
		case 3:
			var oGiv310 = oddItems[1];
			var oGiv311 = oddItems[2];		
			var oGiv312 = oddItems[3];
			UtilComponent.SetActive(oGiv310.gameObject, true);
			UtilComponent.SetActive(oGiv311.gameObject, true);
			UtilComponent.SetActive(oGiv312.gameObject, true);
			oGiv310.LoadItemImage(itemList[0].itemId);
			oGiv311.LoadItemImage(itemList[1].itemId);
			oGiv312.LoadItemImage(itemList[2].itemId);
			break;
		// 2*2+0
		case 4:
			var eGiv410 = evenItems[1];
			var eGiv411 = evenItems[2];		
			var eGiv412 = evenItems[3];
			var eGiv413 = evenItems[4];
			UtilComponent.SetActive(eGiv410.gameObject, true);
			UtilComponent.SetActive(eGiv411.gameObject, true);
			UtilComponent.SetActive(eGiv412.gameObject, true);
			UtilComponent.SetActive(eGiv413.gameObject, true);
			eGiv410.LoadItemImage(itemList[0].itemId);
			eGiv411.LoadItemImage(itemList[1].itemId);
			eGiv412.LoadItemImage(itemList[2].itemId);
			eGiv413.LoadItemImage(itemList[3].itemId);
			break;
		// 2*2+1
		case 5:
			var oGiv520 = oddItems[0];
			var oGiv521 = oddItems[1];		
			var oGiv522 = oddItems[2];
			var oGiv523 = oddItems[3];
			var oGiv524 = oddItems[4];
			UtilComponent.SetActive(oGiv520.gameObject, true);
			UtilComponent.SetActive(oGiv521.gameObject, true);
			UtilComponent.SetActive(oGiv522.gameObject, true);
			UtilComponent.SetActive(oGiv523.gameObject, true);
			UtilComponent.SetActive(oGiv524.gameObject, true);
			oGiv520.LoadItemImage(itemList[0].itemId);
			oGiv521.LoadItemImage(itemList[1].itemId);
			oGiv522.LoadItemImage(itemList[2].itemId);
			oGiv523.LoadItemImage(itemList[3].itemId);
			oGiv524.LoadItemImage(itemList[4].itemId);
			break;
		// 2*3+0
		case 6:
			var eGiv630 = evenItems[0];
			var eGiv631 = evenItems[1];		
			var eGiv632 = evenItems[2];
			var eGiv633 = evenItems[3];
			var eGiv634 = evenItems[4];
			var eGiv635 = evenItems[5];
			UtilComponent.SetActive(eGiv630.gameObject, true);
			UtilComponent.SetActive(eGiv631.gameObject, true);
			UtilComponent.SetActive(eGiv632.gameObject, true);
			UtilComponent.SetActive(eGiv633.gameObject, true);
			UtilComponent.SetActive(eGiv634.gameObject, true);
			UtilComponent.SetActive(eGiv635.gameObject, true);
			eGiv630.LoadItemImage(itemList[0].itemId);
			eGiv631.LoadItemImage(itemList[1].itemId);
			eGiv632.LoadItemImage(itemList[2].itemId);
			eGiv633.LoadItemImage(itemList[3].itemId);
			eGiv634.LoadItemImage(itemList[4].itemId);
			eGiv635.LoadItemImage(itemList[5].itemId);
			break;
		default:
			break;
		}
	}
	
	/// <summary>ヘッダー・フッターの表示</summary>
	public void ApearHeaderFooter() {
		AppMgrs.scene.ApearHeaderFooter(true, true);
	}
	
   	/// <summary>ステータスのカウントアップ開始</summary>
   	public void ShowArousal() {
		// Setting the flag starts the per-frame count-up in Update.
		statusUpFlg = true;
		AnimationArousalIcon();
	}
	    
	/// <summary>演出アイテム数の確認</summary>
	public void checkItemCount(){
		// アイテム件数を超えたらエフェクトを非表示にする
		if (itemList.Count < itemCounter){
			UtilComponent.SetActive(inObjectEffect, false);
		}
		itemCounter++;
	}
	
	/// <summary>カードのレア度枠を変更</summary>
	public void ChangeFrameImage() {
		// Reloads the rarity frame from the refreshed master data, so it reflects the state after
		// the arousal.
		this.baseImageView.rarityFrameImageView.LoadCharaCardImage(Cache.charaSynthesisData.selectedBaseChara.mstChara.rareId, 1, Cache.charaSynthesisData.selectedBaseChara.isSecret);	// 強化後に変える
	}
	
	protected override void ResultProcess(AppData appData) {
		// 最新のキャラデータを取得
		var chara = Cache.user.chara[Cache.charaSynthesisData.selectedBaseChara.charaUniqueId];
		Cache.charaSynthesisData.selectedBaseChara = chara;
		// URでなければ
		if(!Cache.charaSynthesisData.selectedBaseChara.mstChara.isRarityOverUR){
			// 属性別の色を設定
			SetAnimationColor();
		}
		// 素材一覧をジャンル別に詰める
		SetItems();
		//属性別に各変数に初期値格納
		AppData action = appData["action"];
		if(baseImageView != null) {	// nullならばUIにキャラを配置していない
			baseImageView.InitMaster( new ViewCharaData( Cache.charaSynthesisData.selectedBaseChara.mstChara, Cache.charaSynthesisData.selectedBaseChara.isSecret ) );
		}
		
		UtilComponent.SetLabel(lblName, Cache.charaSynthesisData.selectedBaseChara.mstChara.name);
		UtilComponent.SetLabel(lblNowLevel, string.Format("Lv.{0}/", Cache.charaSynthesisData.selectedBaseChara.lv));
		UtilComponent.SetLabel(lblMaxLevel, Cache.charaSynthesisData.selectedBaseChara.mstChara.maxLv,  false);
		UtilComponent.SetLabel(lblExp, string.Format("{0:#,0}",Cache.charaSynthesisData.selectedBaseChara.exp));
		//次のレベルまでに必要な経験値
		var nextExp = CalculatingFormula.GetNextExp(Cache.charaSynthesisData.selectedBaseChara, 0);
		UtilComponent.SetLabel(lblNextExp, string.Format("NEXT {0:#,0}", nextExp["exp"]));
		charaExpGauge.InitExpRate(Cache.charaSynthesisData.selectedBaseChara.mstChara, Cache.charaSynthesisData.selectedBaseChara.exp);
		
		// The total labels also start at the before values, and Update counts them up to the after
		// values once ShowArousal runs.
		currentRedValue  = (int)action["before_red_value"];
		currentGreenValue  = (int)action["before_green_value"];
		currentBlueValue  = (int)action["before_blue_value"];
		
		UtilComponent.SetLabel(lblBeforeRed, currentRedValue  , false);
		UtilComponent.SetLabel(lblBeforeGreen, currentGreenValue  , false);
		UtilComponent.SetLabel(lblBeforeBlue, currentBlueValue  , false);
		UtilComponent.SetLabel(lblAddRed, GetAddValue((int)action["before_red_value"], (int)action["after_red_value"]), false);
		UtilComponent.SetLabel(lblAddGreen, GetAddValue((int)action["before_green_value"], (int)action["after_green_value"]), false);
		UtilComponent.SetLabel(lblAddBlue, GetAddValue((int)action["before_blue_value"], (int)action["after_blue_value"]), false);
		UtilComponent.SetLabel(lblSuccessRed, (int)action["before_red_value"], false);
		UtilComponent.SetLabel(lblSuccessGreen, (int)action["before_green_value"], false);
		UtilComponent.SetLabel(lblSuccessBlue, (int)action["before_blue_value"], false);
		afterRedValue = (int)action["after_red_value"];
		afterGreenValue = (int)action["after_green_value"];
		afterBlueValue = (int)action["after_blue_value"];
		
		// 合成演出を属性別に変える
		if ( (int)action["before_red_value"] < (int)action["after_red_value"] ) {
			UtilComponent.SetActive(spUpRed.gameObject, true);
			UtilComponent.SetActive(normalArrowRed, false);
			UtilComponent.SetActive(animateArrowRed, true);
		}
		
		// 合成演出を属性別に変える
		if ( (int)action["before_green_value"] < (int)action["after_green_value"] ){
			UtilComponent.SetActive(spUpGreen.gameObject, true);
			UtilComponent.SetActive(normalArrowGreen, false);
			UtilComponent.SetActive(animateArrowGreen, true);
		}
		
		// 合成演出を属性別に変える
		if ( (int)action["before_blue_value"] < (int)action["after_blue_value"] ){
			UtilComponent.SetActive(spUpBlue.gameObject, true);
			UtilComponent.SetActive(normalArrowBlue, false);
			UtilComponent.SetActive(animateArrowBlue, true);
		}
		
		
		// Called only after every label and flag has been set.
		ViewPreped();
	}
	
	/// <summary>覚醒状況表示アイコンを作成・格納</summary>
	public void CreateArousalIcon() {
		var chara = Cache.charaSynthesisData.selectedBaseChara;
		// 既存のアイコンを全て削除
		UtilComponent.DestroyChildren(trParent.transform);
		
		// Nine icons are always created; slots beyond the maximum count for the rarity get a true
		// third flag, so with a maximum of 5, icons 6 to 9 are drawn that way.
		for (int i = 1; i <= 9; i++) {
			var dataView = PrefabBehaviour.Load<ArousalIconDataView>(PREFAB_PATH.PARTS.CHARA.AROUSAL_ICON_DATA_VIEW,
			                                                         trParent.transform,
			                                                         null);
			int maxCount = chara.mstChara.isRarityOverUR ? chara.mstCharaStyle.maxUrArousalCount : chara.mstCharaStyle.maxArousalCount;		// SSR/URで最大値が異なる
			if (maxCount < i) {
				// 最大覚醒数を超える枠
				dataView.SetSprite(chara.mstChara, false, true);
			} else {
				dataView.SetSprite(chara.mstChara, false, false);
			}
			// Each icon is added to iconList, and the children are removed first so that repeated
			// calls do not stack icons.
			iconList.Add(dataView);
			dataView.ViewWillApper(null);
		}
		
		trParent.Reposition();
	}
	
	/// <summary>覚醒演出終了フラグ</summary>
	public void FinishAnimation() {
		isFinishAnimation = true;
	}
	
	/// <summary>アニメーション完了、及びアニメーションスキップ時に処理</summary>
	public void OnFinish(){
		//フェードイン中誤クリックしないように
		if(!isFinishAnimation){
			return;
		}
		// Returns while isProcess is set; ProcessIncrement runs before the notice is shown.
		if(isProcess) {
			return;
		}
		ProcessIncrement();
		// When the notice is closed, the callback hides the result camera and then calls OnOK.
		Cache.charaSynthesisData.serverAccess.ShowNotice(SetCameraActiceWithOK);
	}
	/// <summary>カメラを非表示にした後OK処理を呼ぶ</summary>
	private void SetCameraActiceWithOK() {
		UtilComponent.SetActive(arousalResultCamera.gameObject, false);
		OnOK();
	}
}
