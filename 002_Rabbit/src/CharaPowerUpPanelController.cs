/*
 * Runs the character power-up panel, reading the base character and the selected materials from
 * Cache.charaSynthesisData. It shows the gold, exp, level and stat preview, builds the material
 * slot views, and covers the execute button unless materials are chosen and gold is enough. On
 * confirm it may show warning dialogs, then posts the selection to "card/powerup/result/index". A
 * successful reply is cached, SetResult fills the hidden result labels, and the Animator is
 * triggered. The public methods under the animation-method comment are not called inside this
 * class. EndExpRate sets isAllEnd, which lets GoTop clear the selection and change panels.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// キャラ合成強化パネルのコントローラ
/// </summary>
public class CharaPowerUpPanelController : BaseSynthesisTopController
{
	/// <summary>
	/// Only NONE, START and RESULT2 are assigned or tested in this class. NONE lets slot taps open
	/// the material list, START lets a click skip the intro animation, and EndSuccess sets RESULT2.
	/// </summary>
	public enum POWERUP_STATE
	{
		NONE,
		START,
		RESULT,
		RESULT2,
		EXP,
		END
	}

	/// <summary>
	/// Drives the whole result sequence through triggers. Update compares its base-layer state
	/// against the three success state names.
	/// </summary>
	public Animator anim;

	/// <summary>
	/// SetResult activates exactly one of these three objects, chosen by the server's
	/// success_bonus.
	/// </summary>
	public GameObject success;
	public GameObject gSuccess;
	public GameObject bSuccess;

	// 上部のレベル表記
	public UILabel lblCurrentPowerupLevel;

	// 各種ラベル
	public UILabel lblExecution;
	public UILabel lblTargetChara;		// 対象キャラ
	public UILabel lblNeedExp;			// 次のレベルまで
	public UILabel lblNormalSkillTitle;	//アピールスキル名
	public UILabel lblMaterialChara;	// 素材キャラ選択
	public UILabel lblBrilliant;		// 大大成功
	public UILabel lblGreat;			// 大成功
	public UILabel lblSkillTitle;		// スキルタイトル

	//アニメーション制御用ステータス
	public POWERUP_STATE powerupState = POWERUP_STATE.NONE;

	// マテリアルのスクロールビュー
	[SerializeField]
	private UIPanel matScrollPanel;

	//生成したマット選択アイテムをインデックスで参照用
	private List<CharaListView> charaDataViewList;

	/// <summary>
	/// Set true only by EndExpRate. GoTop returns at once until then, and it resets this flag to
	/// false before leaving the panel.
	/// </summary>
	private bool isAllEnd;
	
	//合成した時に実行用フラグ
	private bool compoundFlg;
	
	//生成したマット選択アイテムをインデックスで参照用
	private int index;

	//レベルゲージの初期地
	[Header("リザルト")]
	public CharaExpGauge charaExpGauge;

	//レベルアップ表記です
	public UILabel lblDetailName = null;
	public UILabel lblDetailNowLevel = null;
	public UILabel lblDetailMaxLevel = null;
	
	//ステータスを表記します。
	//-----強化前ステータス-----
	[Header("強化前ステータス")]
	public UILabel lblDetailBeforeRed = null;
	public UILabel lblDetailBeforeGreen = null;
	public UILabel lblDetailBeforeBlue = null;
	//----追加ステータス--------
	[Header("追加ステータス")]
	public UILabel lblDetailAddRed = null;
	public UILabel lblDetailAddGreen = null;
	public UILabel lblDetailAddBlue = null;
	//-----合計ステータス-------
	[Header("合計ステータス")]
	public UILabel lblDetailSuccessRed = null;
	public UILabel lblDetailSuccessGreen = null;
	public UILabel lblDetailSuccessBlue = null;
	
	//-----スキルレベル-----
	public GameObject objResultSkillInfo = null;
	public Animator animDetailSkillNext = null;
	public UILabel lblDetailBeforeSkillLv = null;
	public UILabel lblDetailSuccessSkillLv = null;

	public BoxCollider boxColliderBack = null;

	/// <summary>
	/// Starts as SUCCESS. SetResult overwrites it only when success_bonus matches one of the three
	/// known values, so CheckSuccess plays the trigger for the last recognised result.
	/// </summary>
	APP_DEFINE.CARD.LEVEL_UP_TYPE levelUpType = APP_DEFINE.CARD.LEVEL_UP_TYPE.SUCCESS;

	// リザルトの時に表示する合成前の情報表示
	private UserCharaData beforeBaseChara;
	/// <summary>
	/// Exp before the power-up, taken from before_exp in the server result.
	/// </summary>
	private int startvalue;
	/// <summary>
	/// startvalue plus add_exp. For example, before_exp 1200 and add_exp 300 make the gauge run
	/// from 1200 to 1500.
	/// </summary>
	private int endvalue;

	/// <summary>
	/// Keyed by the COMPOUND state name. Update reads it against 0.1 and resets it after each slot,
	/// so material slots animate one at a time.
	/// </summary>
	TimeMeasurement timeMeasurement = new TimeMeasurement();

	protected override void ViewActionPrep()
	{
		// Labels are filled before the base preparation runs.
		SetLabels();
		base.ViewActionPrep();
	}

	//ラベルの文字を当てはめます
	private void SetLabels()
	{
		//部分的なラベルを初期化
		UtilComponent.SetLabel(this.lblExecution, MST_MESSAGE.BUTTON.EXECUTION);							// 「決定」
		UtilComponent.SetLabel(this.lblTargetChara, MST_MESSAGE.CHARA.POWER_UP_TARGET_CHARA_TITLE);			// 「対象キャラ（強化）」
		UtilComponent.SetLabel(this.lblNeedExp, MST_MESSAGE.CHARA.NEED_EXP);								// 「次のレベルまで」
		UtilComponent.SetLabel(this.lblNormalSkillTitle, MST_MESSAGE.CHARA.CHARA_NO_SKILL_NAME_NORMAL);		// 「アピールスキル」
		UtilComponent.SetLabel(this.lblMaterialChara, MST_MESSAGE.CHARA.POWER_UP_MATERIAL_CHARA_TITLE);		// 「素材キャラ」
		UtilComponent.SetLabel(this.lblBrilliant, MST_MESSAGE.CHARA.POWER_UP_BRILLIANT);					// したのＰＯＰ文字
		UtilComponent.SetLabel(this.lblGreat, MST_MESSAGE.CHARA.POWER_UP_GREAT);							// したのＰＯＰ文字
		UtilComponent.SetLabel(this.lblSkillTitle, MST_MESSAGE.CHARA.CHARA_NO_SKILL_NAME_NORMAL);			// 「アピールスキル」
	}

	protected override void ViewActionWillApper()
	{
		// Shows the current level first. When despleyed is true, SetAddCharaInfo overwrites it
		// with the predicted level.
		UtilComponent.SetLabel(this.lblCurrentPowerupLevel, string.Format("{0}", Cache.charaSynthesisData.selectedBaseChara.lv));
		this.IsRunCheck();

		if (this.despleyed == true)
		{
			// The preview and the slot list are rebuilt only when despleyed is true. The appeal
			// skill and the grid layout below are refreshed on every appearance.
			this.SetAddCharaInfo();
			this.CreateMatList();
		}

		// アピールスキルの表示設定
		SetAppealSkillInfo(Cache.charaSynthesisData.selectedBaseChara);
		(this.trParent.GetComponent<UIGrid>()).Reposition();
		// Called last, after the grid under trParent has been repositioned, so the new slot views
		// are already laid out.
		this.ViewDidApper();
	}

	/// <summary>
	/// Does two jobs each frame. It steps the compound animation backward through the slot views,
	/// and it turns a click into a skip while the intro is playing.
	/// </summary>
	public void Update()
	{
		//アニメーション終了時にPUSHを外したら実行するフラグ
		if (compoundFlg &&
			0.1f < this.timeMeasurement.CheckTime(ANIM_STATE.EnumToString(ANIM_STATE.COMPOUND))
		) {
			// index starts at the last material view that CreateMatList recorded. With three
			// material views, slots 2, 1 and 0 each get COMPOUND, each at least 0.1 apart, and
			// then COMPOUND_END fires once index drops below zero.
			timeMeasurement.Reset(ANIM_STATE.EnumToString(ANIM_STATE.COMPOUND));
			//選択リストで合成した時用
			CharaListView charaListData = charaDataViewList[index];
			charaListData.SetAnimTrigger(ANIM_STATE.EnumToString(ANIM_STATE.COMPOUND));
			index--;

			if (0 > index) {
				compoundFlg = false;
				this.anim.SetTrigger(ANIM_STATE.EnumToString(ANIM_STATE.COMPOUND_END));
			}
		}

		//演出中にクリックした場合、結果表示状態に変化
		if (Input.GetButtonDown("Fire1")) {
			// A click is ignored while any of the three success states plays. Otherwise it sends
			// SKIP, but only while powerupState is START.
			AnimatorStateInfo aniinfo = this.anim.GetCurrentAnimatorStateInfo(0);
			if (!(aniinfo.fullPathHash == Animator.StringToHash("Base Layer." + ANIM_STATE.EnumToString(ANIM_STATE.SUCCESS)) ||
				aniinfo.fullPathHash == Animator.StringToHash("Base Layer." + ANIM_STATE.EnumToString(ANIM_STATE.GREAT_SUCCESS)) ||
				aniinfo.fullPathHash == Animator.StringToHash("Base Layer." + ANIM_STATE.EnumToString(ANIM_STATE.BRILLIANT_SUCCESS)))) {
				//タグの値を調べて処理分け
				if (powerupState == POWERUP_STATE.START) {
					//アニメスキップ用
					this.anim.SetTrigger(ANIM_STATE.EnumToString(ANIM_STATE.SKIP));
				}
			}
		}
	}

	private void SetAddCharaInfo()
	{
		//ベースキャラのデータをローカルに
		UserCharaData baseCharaData = Cache.charaSynthesisData.selectedBaseChara;

		//合計金額と経験値
		int sumGoldCount = CalculatingFormula.GetNeedGold(baseCharaData.lv, Cache.charaSynthesisData.selectionMatChara);
		// Gold needed depends on the base level and on the whole selection list.
		UtilComponent.SetLabel(this.lblNeedGold, string.Format(MST_MESSAGE.ITEM.NEED_GOLD_FORMAT, sumGoldCount));

		// Exp also takes the campaign bonus value for MEMBER_GET_EXP_UP that applies to this base
		// character.
		int sumExp = CalculatingFormula.GetExp(baseCharaData.mstChara.mainAttributeId, Cache.charaSynthesisData.selectionMatChara, Cache.mst.GetBonusValueByCharaId(APP_DEFINE.CAMPAIGN_BONUS_TYPE.MEMBER_GET_EXP_UP, baseCharaData.charaId));
		UtilComponent.SetLabel(this.lblGetExp, string.Format("+EXP {0:#,0}", sumExp));

		//最終的に足りているかどうかによって現在レベルと経験値を当てはめます
		IDictionary<string, int> nextLevelExp = CalculatingFormula.GetNextExp(baseCharaData, sumExp);

		//もし十分にレベルアップした場合もチェック
		UtilComponent.SetLabel(this.lblCurrentPowerupLevel, string.Format("{0}", nextLevelExp["level"]));
		// GetNextExp returns a map with "level" and "exp" keys: the level reached after adding
		// sumExp, and the value shown as the next-level exp.
		UtilComponent.SetLabel(this.lblNextLevelExp, string.Format("{0:#,0}", nextLevelExp["exp"]));

		//追加したキャラのステータスを計算します。
		int addRedValue = CalculatingFormula.GetGrowthTypeAttribute(baseCharaData, APP_DEFINE.CARD.ATTRIBUTE.RED, nextLevelExp["level"]);
		// Growth values are computed for the predicted level, not the current one.
		int addGreenValue = CalculatingFormula.GetGrowthTypeAttribute(baseCharaData, APP_DEFINE.CARD.ATTRIBUTE.GREEN, nextLevelExp["level"]);
		int addBlueValue = CalculatingFormula.GetGrowthTypeAttribute(baseCharaData, APP_DEFINE.CARD.ATTRIBUTE.BULE, nextLevelExp["level"]);

		// Each value is formatted through formatAddAttribute.
		UtilComponent.SetLabel(this.lblAddRed, string.Format(this.formatAddAttribute, addRedValue));
		UtilComponent.SetLabel(this.lblAddGreen, string.Format(this.formatAddAttribute, addGreenValue));
		UtilComponent.SetLabel(this.lblAddBlue, string.Format(this.formatAddAttribute, addBlueValue));

		// アピールスキル
		SetAppealSkillInfo(baseCharaData);
	}

	//素材キャラのリストを作ります
	protected override void CreateMatList()
	{
		// アイテムと併せた数で選択リストを表示するため
		int selectIndex = 0;
		// Rebuilt on every call. Update and HideNoSelectionFrame address its entries by index.
		charaDataViewList = new List<CharaListView>();

		// Old children are destroyed first so repeated calls do not stack duplicate slot views.
		UtilComponent.DestroyChildren(this.trParent);
		// Slot i shows selection i if one exists. Slots past the end of the selection become empty
		// plus slots.
		for (int i = 0; i < APP_DEFINE.CARD.MAX_SELECT_NUM_MAT; ++i) {
			// Pudding expansion can add several views for one slot, so the loop stops once the
			// list reaches the slot maximum.
			if (charaDataViewList.Count >= APP_DEFINE.CARD.MAX_SELECT_NUM_MAT) {
				break;
			}

			SelectCharaData selectData = null;

			if (i < Cache.charaSynthesisData.selectionMatChara.Count) {
				selectData = Cache.charaSynthesisData.selectionMatChara[i];
			}

			// A pudding item selection expands into StockCount views, each showing a quantity of
			// 1. For example, StockCount 3 adds three views and raises selectIndex by 3.
			if (selectData != null && selectData.Type.Equals(APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM)) {
				// 在庫分ビューを展開する
				for (int j = 0; j < selectData.StockCount; ++j) {
					CharaListView charaListData = PrefabBehaviour.Load<CharaListView>(PREFAB_PATH.PARTS.CHARA.CHARA_LIST_VIEW
						, this.trParent
						, string.Format("CharaId{0}", 1)
						);
					charaListData.Init(false);
					charaListData.PuddingItemDataView.Init(selectData.PuddingItemData, 1);		//アイテムは数を1にする
					charaListData.PuddingItemDataView.SetCallback(this.GoMatList);
					charaListData.ViewWillApper(null);
					// 各カードごとに
					charaDataViewList.Add(charaListData);
					selectIndex++;
				}
				// 途中で抜ける為、最後の要素を保持しておく
				index = selectIndex-1;
				// Skips the single-view code below, because this slot's views are already added.
				continue;
			}
			
			// プディングアイテムじゃなかった
			CharaListView charaListDataPlus = PrefabBehaviour.Load<CharaListView>(PREFAB_PATH.PARTS.CHARA.CHARA_LIST_VIEW
				, this.trParent
				, string.Format("CharaId{0}", 1)
				);
			// An empty slot shows a plus view numbered i+1. It does not raise selectIndex, so
			// index stays on the last material view.
			if (selectData == null) {
				charaListDataPlus.Init(true);								// +の表示にしておく
				charaListDataPlus.CharaDataView.InitPowerUp(null, (i+1));
				charaListDataPlus.InitBtn(charaListDataPlus.CharaDataView.pressBtn, this.GoMatList);
			} else {
				// A card selection also counts toward selectIndex and shows the brooch icons
				// equipped on that card.
				if (selectData.Type  == APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD) {
					charaListDataPlus.Init(true);								// +の表示にしておく
					charaListDataPlus.CharaDataView.InitPowerUp(selectData.UserCharaData, (i+1));
					charaListDataPlus.InitBtn(charaListDataPlus.CharaDataView.pressBtn, this.GoMatList);
					charaListDataPlus.CharaDataView.SetBroochIcon(Cache.user.GetCharaEquipBroochDataList(selectData.UserCharaData.charaUniqueId));
					selectIndex++;
				}
			}
			charaListDataPlus.ViewWillApper(null);
			// 各カードごとに
			charaDataViewList.Add(charaListDataPlus);

			// 途中で抜ける為、最後の要素を保持しておく
			index = selectIndex-1;
		}

		// Called only after every slot view has been added.
		this.ViewPreped();
	}

	//リストのカードを押した時に、パネルを切り替えさせます。
	public override void GoMatList(BaseDataView baseDataView)
	{
		// Ignored while a request or transition is in progress.
		if (this.isProcess == true) {
			return;
		}

		// After a successful synthesis, powerupState is no longer NONE, so slot taps stop opening
		// the material list.
		if (this.powerupState == POWERUP_STATE.NONE) {
			CharaPowerUpMatListDisplayOption matListDisplayOption = new CharaPowerUpMatListDisplayOption();

			// タブの状態は固定
			matListDisplayOption.tabType = APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL;

			AppMgrs.scene.Next(matListDisplayOption);
		}
	}

	/// <summary>
	/// 決定ボタン選択
	/// </summary>
	public void OnSynthesis()
	{
		// The skill-max dialog comes first, and its confirm runs the notice check. The user may
		// therefore see two dialogs before ApiSynthesis runs.
		if (IsSkillLevelMax()) {
			SkillLevelMaxCheckModal();
		} else if (IsShowNotice()) {
			RarityCheckModal();
		} else {
			ApiSynthesis();
		}
	}

	/// <summary>
	/// 合成実行
	/// </summary>
	public override void ApiSynthesis()
	{
		//通信中の場合は飛ばします。
		if (this.isProcess == true) {
			// Guards against a second request while one is pending.
			return;
		}
		// Released by the error callback below, or on the success path by GoTop.
		this.ProcessIncrement();

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		//ローカルで保持しているソートをリセットします。
		if (null != this.materialScrollView) {
			this.materialScrollView.ResetPosition();
		}

		// Cards are sent as unique ids. Pudding items are sent as ItemId to StockCount, so each
		// ItemId may appear only once, because Dictionary.Add throws on a duplicate key.
		List<string> materialUniqueIds = new List<string>();
		IDictionary<object, object> materialPuddingItems = new Dictionary<object, object>();
		foreach (SelectCharaData material in Cache.charaSynthesisData.selectionMatChara) {
			switch (material.Type) {
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD:
				materialUniqueIds.Add(material.UserCharaData.charaUniqueId);
				break;
			case APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM:
				materialPuddingItems.Add(material.PuddingItemData.ItemId, material.StockCount);
				break;
			default:
				break;
			}
		}

		// 送るべきパラメタを作る
		IDictionary<object, object> paramData = new Dictionary<object, object>() {
			{"base_unique_id", Cache.charaSynthesisData.selectedBaseChara.charaUniqueId},
			{"material_unique_ids", materialUniqueIds},
			{"pudding_items", materialPuddingItems},
		};

		// The error callback only releases the process count, which leaves the panel usable again.
		ApiAccess powerUpResult = new ApiAccess("card/powerup/result/index"
			, paramData
			, (serverAccess, result) => ApiSynthesisSuccessProccess(serverAccess, result)
			, false
			, (serverAccess) => { this.ProcessDecrement(); }	//APIのエラーハンドリング
			);
		AppMgrs.access.AccessSet(powerUpResult, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}
	/// <summary>
	/// Runs once the server accepts the power-up.
	/// </summary>
	private void ApiSynthesisSuccessProccess(ServerAccess access, AppData resultData)
	{
		AppMgrs.scene.HideHeaderFooter(true, true);
		// 合成結果は一時保存
		Cache.charaSynthesisData.resultData = resultData;
		// GoTop later uses the stored access to show the server notice.
		Cache.charaSynthesisData.serverAccess = access;
		// Must run before the POWER_UP trigger so the result labels are filled and hidden before
		// the animation shows them.
		SetResult();
		this.boxColliderBack.enabled = true;
		this.anim.SetTrigger(ANIM_STATE.EnumToString(ANIM_STATE.POWER_UP));
		// START allows click skipping in Update and blocks slot navigation in GoMatList.
		this.powerupState = POWERUP_STATE.START;

		// ドラッグスクロールビューのクリッピングを修正
		if (null != this.matScrollPanel) {
			// Clipping is turned off during the animation. showHeaderFooter turns soft clipping
			// back on.
			this.matScrollPanel.clipping = UIDrawCall.Clipping.None;
		}
	}

	//成功できる状態かどうかをチェックします。
	private void IsRunCheck()
	{
		// The execute button is uncovered only when materials are selected and gold is sufficient.
		if (this.IsSelectMatChara() && !this.IsShortGold()) {
			UtilComponent.SetActive(this.runBtnCover, false);
			this.lblWarning.text = string.Empty;
		} else {
			UtilComponent.SetActive(this.runBtnCover, true);

			// どちらもないパターンはない
			if (!this.IsSelectMatChara()) {
				UtilComponent.SetLabel(lblWarning, MST_MESSAGE.CHARA.NOSELECT_MEMBER_MESSAGE);
			}

			// This check runs second, so when both conditions fail, the gold message is the one
			// left on the label.
			if (this.IsShortGold()) {
				UtilComponent.SetLabel(this.lblWarning, MST_MESSAGE.CHARA.SHORT_GOLD_MESSAGE);
			}
		}
	}

	//素材が選択されているかどうか
	private bool IsSelectMatChara()
	{
		// Reads the separate count field, not the list. GoTopProccess clears both.
		return (0 == Cache.charaSynthesisData.selectionMatCharaCount) ? false : true;
	}

	//ゴールドを足りているかどうかを診る
	private bool IsShortGold()
	{
		UserCharaData newChara = Cache.charaSynthesisData.selectedBaseChara;
		int nextLvGold  = CalculatingFormula.GetNeedGold(newChara.lv, Cache.charaSynthesisData.selectionMatChara);
		int currentGold = Cache.user.param.gameCoin;

		// The comparison is strict, so having exactly the needed gold is enough. For example,
		// needing 500 with 500 in hand returns false.
		if(currentGold < nextLvGold) {
			return true;
		}

		return false;
	}

	//確認ポップアップを表示させるかどうかを診ます
	private bool IsShowNotice()
	{
		// A confirmation is needed if any material has RareId above 2, is a secret card, or is a
		// card with brooches equipped.
		return this.IsRarityMoreSR() || this.IsSelectSecret() || this.IsSelectBrooch();
	}

	//選択の中にSR以上が含まれているかどうかをチェックします
	private bool IsRarityMoreSR()
	{
		foreach (SelectCharaData selectData in Cache.charaSynthesisData.selectionMatChara) {
			// Checks every selection type, pudding items included.
			if (selectData.RareId > 2) {
				return true;
			}
		}
		return false;
	}

	//ヒミツカードが含まれているかどうか
	protected bool IsSelectSecret()
	{
		foreach (SelectCharaData selectData in Cache.charaSynthesisData.selectionMatChara) {
			if (selectData.Type == APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD && selectData.UserCharaData.isSecret == true) {
				return true;
			}
		}
		return false;
	}

	//ブローチ装備カードが含まれているかどうか
	protected bool IsSelectBrooch()
	{
		foreach (SelectCharaData selectData in Cache.charaSynthesisData.selectionMatChara) {
			if (selectData.Type == APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD 
				&& 0 < Cache.user.GetCharaEquipBroochDataList(selectData.UserCharaData.charaUniqueId).Count) {
				return true;
			}
		}
		return false;
	}

	//素材にSR以上が含まれていた場合に出すモーダル
	private void RarityCheckModal()
	{
		// Recomputes the three conditions that IsShowNotice tested, to build the dialog text.
		bool existsSecret = false;
		bool moreSR = false;
		bool existsBrooch = false;

		// 三種とも見つかったらループを抜ける
		foreach (SelectCharaData selectData in Cache.charaSynthesisData.selectionMatChara) {
			// Secret and brooch checks apply only to cards. Rarity comes from the card master for
			// cards and from the item data for pudding items.
			if (selectData.Type == APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD && selectData.UserCharaData.isSecret == true) {
				existsSecret = true;
			}
			if (selectData.Type  == APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD 
				&& 0 < Cache.user.GetCharaEquipBroochDataList(selectData.UserCharaData.charaUniqueId).Count) {
				existsBrooch = true;
			}
			//チェック
			int rareId = selectData.Type == APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD ? (int)selectData.UserCharaData.mstCharaRare.rareId : selectData.PuddingItemData.RareId;
			if (rareId > 2) {
				moreSR = true;
			}
			// Stops early once all three conditions are found, since nothing more can change.
			if (existsSecret && moreSR && existsBrooch) {
				break;
			}
		}

		// Parts are joined in the order SR, brooch, secret, with SALE_NOTICE_AND only between
		// parts. SR plus secret gives SALE_SR, then SALE_NOTICE_AND, then SALE_SECRET.
		string groupMessage = string.Empty;
		if (moreSR) {
			groupMessage += MST_MESSAGE.CHARA.SALE_SR ;
		} 
		if (existsBrooch) {
			if (groupMessage != string.Empty) {
				groupMessage += MST_MESSAGE.CHARA.SALE_NOTICE_AND;
			}
			groupMessage   += MST_MESSAGE.CHARA.SALE_BROOCH ;
		}
		if (existsSecret) {
			if (groupMessage != string.Empty) {
				groupMessage += MST_MESSAGE.CHARA.SALE_NOTICE_AND;
			}
			groupMessage  += MST_MESSAGE.CHARA.SALE_SECRET ;
		}
		// モーダル（ダイアログ）を開きます。
		DialogManager.Show<ButtonStandardDialogController>()
			.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
			.SetMessage(string.Format(MST_MESSAGE.CHARA.SALE_NOTICE_MESSAGE, groupMessage))
			.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE
				, (object[] modalBtnOpt) =>
				{
					// 登録ボタン
					this.ApiSynthesis();
				}
				);
	}

	//選択している対象キャラのスキルレベルがMAXかどうかチェック
	private bool IsSkillLevelMax()
	{
		// Stays false when the base has no appeal skill or no selection qualifies.
		bool result = false;
		MstCharaData baseMstCharaData = Cache.charaSynthesisData.selectedBaseChara.mstChara;
		MstCharaStyleData baseMstCharaStyleData = Cache.charaSynthesisData.selectedBaseChara.mstCharaStyle;
		
		if (baseMstCharaData.isAppealSkill) {
			// Only the first qualifying selection decides: a card with the same style id, or any
			// selection with PowerupSkillExp above zero.
			foreach (SelectCharaData selectData in Cache.charaSynthesisData.selectionMatChara) {
				if (selectData.Type == APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD
					&& baseMstCharaStyleData.charaStyleId == selectData.UserCharaData.mstCharaStyle.charaStyleId
				) {
					// Counts as maxed when the skill's level entry count is not greater than the
					// current level. With 5 entries, level 5 gives true and level 4 gives false.
					result = Cache.mst.skill[baseMstCharaData.appealSkillId].Count > Cache.charaSynthesisData.selectedBaseChara.appealSkillLv ? false : true;
					break;
				} else if (0 < selectData.PowerupSkillExp) {
					result = Cache.mst.skill[baseMstCharaData.appealSkillId].Count > Cache.charaSynthesisData.selectedBaseChara.appealSkillLv ? false : true;
					break;
				}
			}
		}
		return result;
	}

	//対象キャラのスキルレベルがMAXの時に出すモーダル
	private void SkillLevelMaxCheckModal()
	{
		// モーダル（ダイアログ）を開きます。
		DialogManager.Show<ButtonStandardDialogController>()
			.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
			.SetMessage(MST_MESSAGE.CHARA.SKILL_LEVEL_MAX_MESSAGE)
			.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE
				, (object[] modalBtnOpt) =>
				{
					// 登録ボタン
					if (IsShowNotice()) {
						//レアリティがSR以上かどうか
						RarityCheckModal();
					} else {
						// Reached only when no rarity, secret or brooch notice is needed.
						ApiSynthesis();
					}
				}
				);
	}

	//アニメーション用メソッド--

	//キャラリストの選択外枠を非表示にする
	public void HideNoSelectionFrame()
	{
		// Hides the back frame of views from selectionMatCharaCount up to the maximum minus one.
		// For example, a count of 2 hides views 2 onward.
		for (int i = Cache.charaSynthesisData.selectionMatCharaCount; i < APP_DEFINE.CARD.MAX_SELECT_NUM_MAT; i++) {
			CharaListView charaListData = charaDataViewList[i];
			charaListData.SetAnimTrigger(ANIM_STATE.EnumToString(ANIM_STATE.BACK_IMAGE_HIDE));
		}
	}

	//合成に使用する個体を順番に非表示にする
	public void CompoundCheck()
	{
		// Only raises the flag. Update then plays one slot per 0.1 interval and clears it.
		compoundFlg = true;
	}

	//レベルアップ結果モーダルチェック用
	public void CheckSuccess()
	{
		// Maps the stored result to its trigger. SUPER_SUCCESS plays BRILLIANT_SUCCESS.
		switch(this.levelUpType) {
		case APP_DEFINE.CARD.LEVEL_UP_TYPE.SUCCESS:
			//成功
			this.anim.SetTrigger(ANIM_STATE.EnumToString(ANIM_STATE.SUCCESS));
			break;
		case APP_DEFINE.CARD.LEVEL_UP_TYPE.GREAT_SUCCESS:
			//大成功
			this.anim.SetTrigger(ANIM_STATE.EnumToString(ANIM_STATE.GREAT_SUCCESS));
			break;
		case APP_DEFINE.CARD.LEVEL_UP_TYPE.SUPER_SUCCESS:
			//大大成功
			this.anim.SetTrigger(ANIM_STATE.EnumToString(ANIM_STATE.BRILLIANT_SUCCESS));
			break;
		}
	}

	public void showHeaderFooter()
	{
		// ヘッダーを表示
		AppMgrs.scene.headerCtrl.ActivateBackButton(false, true);
		// Restores the header and footer that ApiSynthesisSuccessProccess hid.
		AppMgrs.scene.ApearHeaderFooter(true, true);
		// ドラッグスクロールビューのクリッピングを修正
		if (null != this.matScrollPanel) {
			this.matScrollPanel.clipping = UIDrawCall.Clipping.SoftClip;
		}
	}

	public void EndSuccess()
	{
		//経験値を動かします。
		this.powerupState = POWERUP_STATE.RESULT2;
		// Sets RESULT2 before starting the gauge, which calls EndExpRate when it finishes.
		this.MoveExpGauge();
	}

	//アニメーション用メソッド終わり--

	//強化結果画面を作ります
	public void SetResult()
	{
		//強化前のキャラデータです。
		beforeBaseChara = Cache.charaSynthesisData.selectedBaseChara;

		//強化後のキャラデータをローカルに入れ替えました。
		Cache.charaSynthesisData.selectedBaseChara = Cache.user.chara[Cache.charaSynthesisData.selectedBaseChara.charaUniqueId];

		// The pre-power-up data is kept in beforeBaseChara, and the cache is switched to the
		// updated entry from Cache.user.chara so later checks see the new level. Stat values come
		// from the "action" child of the server result.
		AppData resultData = Cache.charaSynthesisData.resultData["action"];
		
		//加算パラメチェック用
		this.lblDetailAddRed.color = new Color(
			this.lblDetailAddRed.color.r, 
			this.lblDetailAddRed.color.g, 
			this.lblDetailAddRed.color.b, 0); //一旦0にしておきアニメで変える
		// Added and total stat labels start fully transparent. EndExpRate restores their alpha to
		// 1.
		this.lblDetailAddGreen.color = new Color(
			this.lblDetailAddGreen.color.r, 
			this.lblDetailAddGreen.color.g, 
			this.lblDetailAddGreen.color.b, 0); //一旦0にしておきアニメで変える
		this.lblDetailAddBlue.color = new Color(
			this.lblDetailAddBlue.color.r, 
			this.lblDetailAddBlue.color.g, 
			this.lblDetailAddBlue.color.b, 0); //一旦0にしておきアニメで変える
		
		//ステータス変化結果チェック用
		this.lblDetailSuccessRed.color = new Color(
			this.lblDetailSuccessRed.color.r,
			this.lblDetailSuccessRed.color.g,
			this.lblDetailSuccessRed.color.b, 0); //一旦0にしておきアニメで変える
		this.lblDetailSuccessGreen.color = new Color(
			this.lblDetailSuccessGreen.color.r,
			this.lblDetailSuccessGreen.color.g,
			this.lblDetailSuccessGreen.color.b, 0); //一旦0にしておきアニメで変える
		this.lblDetailSuccessBlue.color = new Color(
			this.lblDetailSuccessBlue.color.r,
			this.lblDetailSuccessBlue.color.g,
			this.lblDetailSuccessBlue.color.b, 0); //一旦0にしておきアニメで変える
		
		//キャラの詳細を開いた時の上の部分です。
		UtilComponent.SetLabel(this.lblDetailName, this.beforeBaseChara.mstChara.name);
		// The header shows the level and maximum from before the power-up.
		UtilComponent.SetLabel(this.lblDetailNowLevel, string.Format("{0}", this.beforeBaseChara.lv));
		UtilComponent.SetLabel(this.lblDetailMaxLevel, string.Format("/{0}", this.beforeBaseChara.mstChara.maxLv));
		
		//-----強化前ステータス-----
		UtilComponent.SetLabel(this.lblDetailBeforeRed, (int)resultData["before_red_value"]);
		UtilComponent.SetLabel(this.lblDetailBeforeGreen, (int)resultData["before_green_value"]);
		UtilComponent.SetLabel(this.lblDetailBeforeBlue, (int)resultData["before_blue_value"]);
		
		//----追加ステータス--------
		UtilComponent.SetLabel(this.lblDetailAddRed, this.GetAddValue((int)resultData["before_red_value"], (int)resultData["after_red_value"]));
		// Each added value is after minus before. For example, a stat going from 120 to 135 shows
		// 15.
		UtilComponent.SetLabel(this.lblDetailAddGreen, this.GetAddValue((int)resultData["before_green_value"], (int)resultData["after_green_value"]));
		UtilComponent.SetLabel(this.lblDetailAddBlue, this.GetAddValue((int)resultData["before_blue_value"], (int)resultData["after_blue_value"]));
		
		//-----合計ステータス-------
		UtilComponent.SetLabel(this.lblDetailSuccessRed, (int)resultData["after_red_value"]);
		UtilComponent.SetLabel(this.lblDetailSuccessGreen, (int)resultData["after_green_value"]);
		UtilComponent.SetLabel(this.lblDetailSuccessBlue, (int)resultData["after_blue_value"]);
		
		//-----スキルレベル-----
		UtilComponent.SetActive(this.objResultSkillInfo, this.beforeBaseChara.mstChara.isAppealSkill);
		UtilComponent.SetLabel(this.lblDetailBeforeSkillLv, string.Format("Lv. {0}", (int)resultData["before_appeal_skill_lv"]));
		// The next arrow is shown and animated only when the skill level actually rose.
		bool isLevelUp = ((int)resultData["after_appeal_skill_lv"]) > ((int)resultData["before_appeal_skill_lv"]);
		UtilComponent.SetActive(this.animDetailSkillNext.gameObject, isLevelUp);
		if (isLevelUp) {
			// 矢印アニメ
			this.animDetailSkillNext.SetTrigger(ANIM_STATE.EnumToString(ANIM_STATE.IS_LEVEL_UP));
		}
		UtilComponent.SetLabel(this.lblDetailSuccessSkillLv, (int)resultData["after_appeal_skill_lv"]);
		
		//成功値で演出を分けます
		switch((int)resultData["success_bonus"]) {
		// success_bonus is compared with the enum's integer values. An unknown value activates no
		// success object.
		case (int)APP_DEFINE.CARD.LEVEL_UP_TYPE.SUCCESS:
			this.levelUpType = APP_DEFINE.CARD.LEVEL_UP_TYPE.SUCCESS;
			UtilComponent.SetActive(this.success, true);
			break;
		case (int)APP_DEFINE.CARD.LEVEL_UP_TYPE.GREAT_SUCCESS:
			this.levelUpType = APP_DEFINE.CARD.LEVEL_UP_TYPE.GREAT_SUCCESS;
			UtilComponent.SetActive(this.gSuccess, true);
			break;
		case (int)APP_DEFINE.CARD.LEVEL_UP_TYPE.SUPER_SUCCESS:
			this.levelUpType = APP_DEFINE.CARD.LEVEL_UP_TYPE.SUPER_SUCCESS;
			UtilComponent.SetActive(this.bSuccess, true);
			break;
		}

		//経験値はここで足しておきます。
		startvalue = (int)resultData["before_exp"];
		endvalue = startvalue + (int)resultData["add_exp"];
		// Sets the gauge at the starting exp. MoveExpGauge later animates it to endvalue.
		this.charaExpGauge.InitExpRate(this.beforeBaseChara.mstChara, startvalue);
	}

	//経験値メーターを将来的に動かします。
	public void MoveExpGauge()
	{
		// Animates from startvalue to endvalue, then calls EndExpRate.
		this.charaExpGauge.InitExpRate(this.beforeBaseChara, startvalue, endvalue, this.EndExpRate);
	}

	//経験値が画面に反映した時に実行します。
	//そのあとどちらかのシーンに飛ぶ処理を呼びます。
	public void EndExpRate()
	{
		//全て動いた時にフラグオン
		//加算パラメチェック用
		this.lblDetailAddRed.color = new Color(
			this.lblDetailAddRed.color.r, 
			this.lblDetailAddRed.color.g, 
			this.lblDetailAddRed.color.b, 1);
		this.lblDetailAddGreen.color = new Color(
			this.lblDetailAddGreen.color.r, 
			this.lblDetailAddGreen.color.g, 
			this.lblDetailAddGreen.color.b, 1);
		this.lblDetailAddBlue.color = new Color(
			this.lblDetailAddBlue.color.r, 
			this.lblDetailAddBlue.color.g, 
			this.lblDetailAddBlue.color.b, 1);
		//ステータス変化結果チェック用
		this.lblDetailSuccessRed.color = new Color(
			this.lblDetailSuccessRed.color.r,
			this.lblDetailSuccessRed.color.g,
			this.lblDetailSuccessRed.color.b, 1);
		this.lblDetailSuccessGreen.color = new Color(
			this.lblDetailSuccessGreen.color.r,
			this.lblDetailSuccessGreen.color.g,
			this.lblDetailSuccessGreen.color.b, 1);
		this.lblDetailSuccessBlue.color = new Color(
			this.lblDetailSuccessBlue.color.r,
			this.lblDetailSuccessBlue.color.g,
			this.lblDetailSuccessBlue.color.b, 1);
	
		// Allows GoTop to proceed. The stat labels above become visible at the same moment.
		this.isAllEnd = true;
	}

	//加算値を計算する
	private int GetAddValue(int beforeVal, int afterVal)
	{
		// Returns a negative number if a stat went down.
		return afterVal - beforeVal;
	}

	//トップへ遷移を開始
	private void GoTopProccess()
	{
		// Clears the list, the count and the numbers together so the next visit starts with no
		// materials.
		Cache.charaSynthesisData.selectionMatChara.Clear();
		Cache.charaSynthesisData.selectionMatCharaCount = 0;
		Cache.charaSynthesisData.selectionMatCharaNo.Clear();

		//最大レベルに達した場合は、base_listに戻る
		if (Cache.charaSynthesisData.selectedBaseChara.lv == Cache.charaSynthesisData.selectedBaseChara.mstChara.maxLv) {
			// A base at its maximum level goes back to the base list.
			AppMgrs.scene.BackPanel(APP_DEFINE.PANEL_ID.CHARA_POWERUP_BASE_LIST);
			this.ProcessDecrement();
		}
		else {
			// Otherwise the page and panel stack is rebuilt to return to this power-up top with
			// the same base.
			CharaPageDisplayOption page = new CharaPageDisplayOption();
			CharaTopPanelDisplayOption top = new CharaTopPanelDisplayOption();
			CharaPowerUpBaseListDisplayOption charaPowerUpBaseListDisplayOption = new CharaPowerUpBaseListDisplayOption();
			CharaPowerUpTopDisplayOption charaPowerUpTopDisplayOption = new CharaPowerUpTopDisplayOption();
			AppMgrs.scene.NextMulti(page, new PanelDisplayOption[] { top, charaPowerUpBaseListDisplayOption, charaPowerUpTopDisplayOption }, true);
			// Releases the process count that GoTop took before showing the notice.
			this.ProcessDecrement();
		}
	}

	//結果モーダルを閉じます。
	public void GoTop()
	{
		// Taps are ignored until the exp gauge has finished.
		if (this.isAllEnd == false) {
			return;
		}
		// Releases the count taken in ApiSynthesis. If the count still shows work in progress, it
		// stops here.
		this.ProcessDecrement();
		if (isProcess == true) {
			return;
		}

		this.isAllEnd = false;
		// Taken again so repeated taps are blocked while the notice is open. GoTopProccess
		// releases it.
		this.ProcessIncrement();
		Cache.charaSynthesisData.serverAccess.ShowNotice(this.GoTopProccess);
	}
}
