/*
 * Drives one cell of an event bingo board. InitBingoList resets the stamp and movement flags,
 * applies a status, and fills the condition panels from the grid master data. It also keeps the
 * data and the move callback for later presses. The status is mirrored into Animator bool
 * parameters whose names are serialized strings, and OnEnable applies them again from the stored
 * status. Board-level code plays effects through the trigger methods and polls isAnimStampEnd,
 * which an animation event sets. It receives the cell's data through the move callback when a
 * press passes the status and event-period checks.
 */
using System;
using UnityEngine;

/// <summary>
/// グリット用の情報が表示できるViewクラス
/// </summary>
public class EventBingoGridDataView : BaseDataView
{
	/// <summary>グリッド用のアニメーターです</summary>
	public Animator animator;

	/// <summary>中心画像の表示を切り替えるパネル</summary>
	public GameObject objCenterPanel;
	/// <summary>グリッド情報からの中心画像</summary>
	public GameImageView charaSymbolImage;
	/// <summary>グリッド情報からの難易度アイコン</summary>
	public UISprite difficultyIcon;

	/// <summary>グリッド情報からの枠色</summary>
	public UISprite[] bingoBordColor;

	[Header("-----------------")]
	/// <summary>グリッド情報からのあらすじ</summary>
	public UILabel lblDescription;

	[Header("-----------------")]
	/// <summary>コンボ達成用のパネル</summary>
	public GameObject comboPanelRoot;
	/// <summary>グリッド情報からの達成必要数表示</summary>
	public UILabel lblComboCount;
	/// <summary>グリッド情報からの達成説明表示</summary>
	public UILabel lblComboText;

	[Header("-----------------")]
	/// <summary>グレード達成用のパネル</summary>
	public GameObject gradePanelRoot;
	/// <summary>グレード画像表示用テクスチャ</summary>
	public GameImageView imgGrade;
	/// <summary>グリッド情報からの達成表示</summary>
	public UILabel lblGrade;
	/// <summary>グリッド情報からの達成説明表示</summary>
	public UILabel lblGradeText;
	/// <summary>グリッド情報からの必要スコア表示</summary>
	public UILabel lblNeedScore;

	[Header("-----------------")]
	/// <summary>アイテム達成用のパネル</summary>
	public GameObject itemPanelRoot;
	/// <summary>アイテムテクスチャ</summary>
	public GameImageView imgItem;
	/// <summary>グリッド情報からの達成必要数</summary>
	public UILabel lblItemCount;
	/// <summary>グリッド情報からの達成説明表示</summary>
	public UILabel lblItemText;

	[Header("-----------------")]
	/// <summary>フルコン達成用のパネル</summary>
	public GameObject fullComboPanelRoot;
	/// <summary>フルコン表記</summary>
	public UILabel lblFullCombo;

	[Header("-----------------")]
	/// <summary>ミスして良い回数（ミス数達成）用のパネル</summary>
	public GameObject missPanelRoot;
	/// <summary>グリッド情報からの達成表示</summary>
	public UILabel lblMissCount;
	/// <summary>グリッド情報からの達成説明表示</summary>
	public UILabel lblMissText;

	[Header("-----------------")]
	/// <summary>パーフェクト回数（パーフェクト数達成）用のパネル</summary>
	public GameObject perfectPanelRoot;
	/// <summary>グリッド情報からの達成表示</summary>
	public UILabel lblPerfectCount;
	/// <summary>グリッド情報からの達成説明表示</summary>
	public UILabel lblPerfectText;

	[Header("-----------------")]
	/// <summary>スコア達成用のパネル</summary>
	public GameObject scorePanelRoot;
	/// <summary>グリッド情報表示</summary>
	public UILabel lblScoreCount;
	/// <summary>グリッド情報表示</summary>
	public UILabel lblScoreText;

	[Header("-----------------")]
	/// <summary>ステージデータ用のパネル</summary>
	public GameObject stageDataRoot;
	/// <summary>ステージ情報表示</summary>
	public UILabel lblStageData;
	/// <summary>ステージ情報表示</summary>
	public UILabel lblStageName;
	/// <summary>ステージ情報表示</summary>
	public UILabel lblStageDifficult;

	/// <summary>
	/// ビンゴ情報
	/// </summary>
	public MstEventBingoGridData bingoGridData;

	/// <summary>
	/// 移動確定
	/// </summary>
	private Action<MstEventBingoGridData> actDecideMove;

	/// <summary>
	/// Holds the last status passed to SetGridStatus; OnEnable and OnPushPanel read it.
	/// </summary>
	private APP_DEFINE.EVENT.BINGO_GRID_STATUS currentStatus;

	/// <summary>
	/// アロー初期化 bool等を初期化し移動可能にしている
	/// </summary>
	public bool boolKeyActive { get; private set; }

	/// <summary>
	/// アロー初期化 bool等を初期化し移動可能にしている  
	/// スタンプアニメーションが終了したかのフラグ
	/// </summary>
	public bool isAnimStampEnd { get; private set; }

	/// <summary>アニメーターの移動解除キー</summary>
	public string strBoolKeyActive = "isActive";

	/// <summary>開く</summary>
	public string strBoolKeyOpen =  "isOpen";
	/// <summary>移動可能フラグ</summary>
	public string strBoolCrelarPossible = "isClearPossible";


	/// <summary>ビンゴ演出</summary>
	public string strTriggerKeyBingoFlash =  "BingoFlash";
	/// <summary>ビンゴ完成</summary>
	public string strTriggerKeyAllCleared =  "AllCleared";
	/// <summary>中央が開かれる</summary>
	public string strTriggerKeyCenterOpen =  "CenterOpen";
	/// <summary>ポップする</summary>
	public string strTriggerKeyPomp =        "Pomp";

	/// <summary>
	/// 説明文をオーバーライドするかどうか
	/// </summary>
	public bool isOverrideDescription = true;
	/// <summary>
	/// 必要スコアのフォーマット
	/// </summary>
	public string strFormatNeedScore = "{0}";

	/// <summary>
	/// フルコンテキスト
	/// </summary>
	public string strFullCombo = "FULL COMBO";
	/// <summary>
	/// パーフェクトエンドテキスト
	/// </summary>
	public string strMasterCombo = "PERFECT COMBO";
	/// <summary>
	/// ステージの表記フォーマット
	/// </summary>
	public string strFormatStageDiffucltyName = "{0}\n[E8F079]{1}[-]";




	/// <summary>
	///  グリッド表示中は移動可能なフラグに書き換える
	/// </summary>
	public override void OnEnable()
	{
		base.OnEnable();

		if (this.animator == null)
		{ 
			return;
		}
		// Applies the stored flag and status again each time the object is enabled, so the
		// animator parameters match the cell. Without an animator, nothing here runs.
		this.animator.SetBool(this.strBoolKeyActive, this.boolKeyActive);
		this.SetGridStatus(this.currentStatus);
		
	}

	/// <summary>
	/// グリット情報を設定してビュー更新を行う
	/// </summary>
	/// <param name="bingoGridData"> グリッド情報 </param>
	/// <param name="status"> ステータス </param>
	/// <param name="isRandomSelect"> 自動でグリッドを配置する </param>
	/// <param name="isEffectSelect"> クリア演出で中央に表示されたかどうか</param>
	/// <param name="actDecideMove">　移動確定した時のコールバック </param>
	public void InitBingoList(MstEventBingoGridData bingoGridData, APP_DEFINE.EVENT.BINGO_GRID_STATUS status, bool isRandomSelect, bool isEffectSelect, Action<MstEventBingoGridData> actDecideMove = null)
	{
		// Both flags are reset first. SetGridStatus may then set boolKeyActive back to true for a
		// cleared cell.
		boolKeyActive = false;
		isAnimStampEnd = false;
		this.SetGridStatus(status);
		this.InitGridDescription(bingoGridData, isRandomSelect, isEffectSelect);
		// The field is assigned after InitGridDescription, so the description code, overrides
		// included, must use its parameter and not this field.
		this.bingoGridData = bingoGridData;
		// With a null callback, which is the default, OnPushPanel does nothing once its checks
		// pass.
		this.actDecideMove = actDecideMove;
	}

	/// <summary>
	/// グリッドのステータスを書き換えます
	/// </summary>
	/// <param name="status">反映する色</param>
	private void SetGridStatus(APP_DEFINE.EVENT.BINGO_GRID_STATUS status)
	{
		this.currentStatus = status;
		// CLEARD marks the cell active, with open and clear-possible off. CLEAR_POSSIBLE turns
		// clear-possible on and leaves the active flag untouched. UNACTIVE and CLEAR_NOW switch
		// all three off. Any other value only updates currentStatus.
		switch (this.currentStatus)
		{
			case APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEARD:
				// The flag is stored even without an animator, so OnEnable and ClearAnimation can
				// apply it later.
				boolKeyActive = true;

				if (this.animator != null)
				{
					this.animator.SetBool(this.strBoolCrelarPossible, false);
					this.animator.SetBool(strBoolKeyActive, boolKeyActive);
					this.animator.SetBool(strBoolKeyOpen, false);
				}
				break;

			case APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_POSSIBLE:
				if (this.animator != null)
				{
					animator.SetBool(this.strBoolCrelarPossible, true);
					animator.SetBool(strBoolKeyOpen, false);
				}

				break;
			case APP_DEFINE.EVENT.BINGO_GRID_STATUS.UNACTIVE:
			case APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_NOW:
				boolKeyActive = false;
				if (this.animator != null)
				{
					this.animator.SetBool(this.strBoolCrelarPossible, false);
					this.animator.SetBool(strBoolKeyActive, boolKeyActive);
					this.animator.SetBool(strBoolKeyOpen, false);
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// グリッドのバトル条件を表示する
	/// </summary>
	/// <param name="bingoGridData"> グリッド情報 </param>
	/// <param name="isRandomSelect"> グリッドのランダム配置 </param>
	/// <param name="isEffectSelect"> クリア演出で中央に表示されたかどうか</param>
	protected virtual void InitGridDescription(MstEventBingoGridData bingoGridData, bool isRandomSelect, bool isEffectSelect)
	{
		// 共通項目を全て非表示
		UtilComponent.SetActive(this.comboPanelRoot, false);
		UtilComponent.SetActive(this.itemPanelRoot, false);
		UtilComponent.SetActive(this.gradePanelRoot, false);
		UtilComponent.SetActive(this.fullComboPanelRoot, false);
		UtilComponent.SetActive(this.missPanelRoot, false);
		UtilComponent.SetActive(this.perfectPanelRoot, false);
		UtilComponent.SetActive(this.scorePanelRoot, false);
		UtilComponent.SetActive(this.stageDataRoot, false);
		// Holds the achievement text for the stage description format below. The COLLECT_ITEM case
		// leaves it empty.
		string strDescription = string.Empty;

		// 説明文表示
		UtilComponent.SetLabel(this.lblDescription, bingoGridData.description);

		// ステージ情報表示
		var isStgDifficulty = bingoGridData.isUseStageData;


		//-+1 アチーブメント表示
		switch (bingoGridData.achievementType)
		{
			// Each achievement type shows only its own panel. UNKNOWN and other values show none,
			// and UNKNOWN is handled as the centre cell at the end.
			case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.COMBO_COUNT:
				UtilComponent.SetActive(this.comboPanelRoot, true);

				// コンボ数
				strDescription = string.Format("{0}", bingoGridData.achievementQuantity);
				UtilComponent.SetLabel(this.lblComboCount, strDescription);
				UtilComponent.SetLabel(this.lblComboText, MST_MESSAGE.EVENT.BINGO_COMBO_TEXT);
				break;

			case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.COLLECT_ITEM:
				UtilComponent.SetActive(this.itemPanelRoot, true);

				// アイテム数
				var data = Cache.mst.eventItem[bingoGridData.achievementId];
				// The icon comes from the event item record selected by achievementId.
				this.imgItem.LoadImageName(data.imageUrl);
				UtilComponent.SetLabel(this.lblItemCount, string.Format(MST_MESSAGE.ITEM.DEFAULT_UNIT, bingoGridData.achievementQuantity));
				if (this.isOverrideDescription)
				{
					// With overriding on, the master description is replaced by the item title and
					// the required count.
					UtilComponent.SetLabel(this.lblDescription, string.Format(MESSAGE_DEFINE.EVENT.COLLECT_DESCRIPTION, data.title, bingoGridData.achievementQuantity));
				}
				UtilComponent.SetLabel(this.lblItemText, MST_MESSAGE.EVENT.BINGO_ITEM_TEXT);
				break;

			case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.GAME_GRADE:
				UtilComponent.SetActive(this.gradePanelRoot, true);

				//グレード
				var tex = APP_DEFINE.LIVE.GetRankTexture(bingoGridData.needRank);
				// Only the image is guarded here; the grade labels below are set either way.
				if (this.imgGrade != null)
				{
					// The rank texture is assigned directly to the image, which then keeps its
					// size.
					this.imgGrade.texture.mainTexture = tex;
					this.imgGrade.FitImageKeepSize();
				}

				strDescription = string.Format(MESSAGE_DEFINE.EVENT.LABEL_GRADE, APP_DEFINE.LIVE.GetRankString(bingoGridData.needRank));
				UtilComponent.SetLabel(this.lblGrade, strDescription);
				UtilComponent.SetLabel(this.lblGradeText, MST_MESSAGE.EVENT.BINGO_GRADE_TEXT);
				break;

			case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.FULL_COMBO:
				UtilComponent.SetActive(this.fullComboPanelRoot, true);
				
				// isMasterCombo chooses between the two serialized texts, and the chosen one also
				// becomes strDescription.
				if( bingoGridData.isMasterCombo)
				{
					strDescription = this.strMasterCombo;
					UtilComponent.SetLabel(this.lblFullCombo, strMasterCombo);
				}
				else
				{
					strDescription = this.strFullCombo;
					UtilComponent.SetLabel(this.lblFullCombo, strFullCombo);
				}
				

				break;

			case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.MISS:
				UtilComponent.SetActive(this.missPanelRoot, true);

				//ミス数
				strDescription = string.Format("{0}", bingoGridData.achievementQuantity);
				UtilComponent.SetLabel(this.lblMissCount, strDescription);
				UtilComponent.SetLabel(this.lblMissText, MST_MESSAGE.EVENT.BINGO_MISS_COUNT);
				break;

			case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.PERFECT:
				UtilComponent.SetActive(this.perfectPanelRoot, true);

				//パーフェクト数
				strDescription = string.Format("{0}", bingoGridData.achievementQuantity);
				UtilComponent.SetLabel(this.lblPerfectCount, strDescription);
				UtilComponent.SetLabel(this.lblPerfectText, MST_MESSAGE.EVENT.BINGO_PERFECT_COUNT);
				break;

			case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.SCORE:
				UtilComponent.SetActive(this.scorePanelRoot, true);

				//スコア数
				strDescription = string.Format("{0:#,0}", bingoGridData.achievementQuantity);
				// The score uses group separators, so 1234567 becomes 1,234,567 under a culture
				// that groups with commas.
				UtilComponent.SetLabel(this.lblScoreCount, strDescription);
				UtilComponent.SetLabel(this.lblScoreText, MST_MESSAGE.EVENT.BINGO_SCORE_COUNT);
				break;

			default:
				break;
		}

		// Stage info applies only when the master flag is set. A positive eventStageId shows that
		// stage; otherwise a generic any-live line with a difficulty is shown.
		if (isStgDifficulty)
		{
			UtilComponent.SetActive(this.stageDataRoot, true);
			if ( 0 < bingoGridData.eventStageId)
			{
				var data = Cache.mst.GetMstEventStageDataOne(bingoGridData.eventStageId);

				// With no stage record, the stage labels and the needed score are left as they
				// were.
				if(data != null)
				{
					var stgGrpData = Cache.mst.eventStageGroup[data.stage_group_id];
					// The stage's difficulty label is mapped to a tag, and the tag to its display
					// name.
					var diffTag = APP_DEFINE.LIVE.GetDifficulty(data.difficulty_label);
					var diffStgName = APP_DEFINE.LIVE.DEFFICULTY_NAME[diffTag];

					// ステージに記載される難易度が特殊設定ならば
					if (bingoGridData.isOverStageDifficulty)
					{
						diffStgName = diffStgName + MST_MESSAGE.EVENT.BINGO_OVER_STAGE_DIFFICULTY;
					}

					// ステージメインデータを表示
					var stageDescription = string.Format(this.strFormatStageDiffucltyName, stgGrpData.stageName, diffStgName);
					// With the default format, stage name A and difficulty B give A on the first
					// line and B on the second, wrapped in an NGUI colour tag.
					UtilComponent.SetLabel(this.lblStageData, stageDescription);
					UtilComponent.SetLabel(this.lblStageName, stgGrpData.stageName);
					UtilComponent.SetLabel(this.lblStageDifficult, diffStgName);

					// 必要なランクを判別
					int needScore = 0;
					// Picks the stage's score threshold for the needed rank. Ranks other than SS
					// to C leave 0.
					switch (bingoGridData.needRank)
					{
						case APP_DEFINE.LIVE.RANK.SS:
							needScore = data.rank_ss;
							break;

						case APP_DEFINE.LIVE.RANK.S:
							needScore = data.rank_s;
							break;

						case APP_DEFINE.LIVE.RANK.A:
							needScore = data.rank_a;
							break;

						case APP_DEFINE.LIVE.RANK.B:
							needScore = data.rank_b;
							break;

						case APP_DEFINE.LIVE.RANK.C:
							needScore = data.rank_c;
							break;

						default:
							break;
					}

					// With the default "{0}" format, rank SS on a stage whose rank_ss is 900000
					// shows 900000.
					UtilComponent.SetLabel(this.lblNeedScore, string.Format(this.strFormatNeedScore, needScore));
					if (this.isOverrideDescription)
					{
						// The overriding description joins the stage line with the achievement
						// text gathered above, such as the formatted score.
						UtilComponent.SetLabel(this.lblDescription, string.Format(MESSAGE_DEFINE.EVENT.CLEAR_STAGE_DESCRIPTION, stageDescription, strDescription));
					}
				}
			}
			else
			{
				// Without a stage id, an UNKOWN difficulty shows the no-difficulty message, and
				// any other value is mapped through the shared difficulty names. This branch does
				// not override the description.
				var stgDiff = string.Empty;

				// ステージによらない場合
				if ((int)bingoGridData.stageDifficulty == (int)APP_DEFINE.LIVE.DIFFICULTY.UNKOWN)
				{
					stgDiff = MST_MESSAGE.EVENT.BINGO_NONE_STAGE_DIFFICULTY;
				}
				else
				{
					var diffTag = APP_DEFINE.LIVE.GetDifficulty((int)bingoGridData.stageDifficulty);
					stgDiff = APP_DEFINE.LIVE.DEFFICULTY_NAME[diffTag];

					// ステージに記載される難易度が特殊設定ならば
					if (bingoGridData.isOverStageDifficulty)
					{
						stgDiff = stgDiff + MST_MESSAGE.EVENT.BINGO_OVER_STAGE_DIFFICULTY;
					}
				}

				// ステージメインデータを表示
				strDescription = string.Format(this.strFormatStageDiffucltyName, MST_MESSAGE.EVENT.ANY_EVENT_LIVE, stgDiff);
				UtilComponent.SetLabel(this.lblStageData, strDescription);
				UtilComponent.SetLabel(this.lblStageName, MST_MESSAGE.EVENT.ANY_EVENT_LIVE);
				UtilComponent.SetLabel(this.lblStageDifficult, stgDiff);
			}
		}

		// センターかどうか
		if (bingoGridData.achievementType == APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.UNKNOWN)
		{
			// The centre cell reads its card by event id and card id, and picks the difficulty
			// icon from the card type.
			var eventBingo = Cache.mst.eventBingoCard[bingoGridData.eventId][bingoGridData.bingoCardId];
			var mainReward = eventBingo.GetMainRewardItem();

			// 難易度アイコン
			this.difficultyIcon.spriteName = string.Format(APP_DEFINE.EVENT.BINGO_EVENT_ICON_NAME, eventBingo.cardType);


			// The centre image loads only for random placement. The effect flag only shows the
			// panel, and with neither flag the panel keeps its current active state.
			if (isRandomSelect)
			{
				// 中心画像
				var imagePath = string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.BINGO_BOARD_CENTER_ICON], eventBingo.eventId, eventBingo.sortNum);
				// As in the gift view, the path template takes the card's event id and sort
				// number.
				this.charaSymbolImage.LoadImageName(imagePath);
				UtilComponent.SetActive(this.objCenterPanel, true);
			}

			// ビンゴクリア演出の場合は特殊でランダム演出もOFFになっているので、強制表示する
			if (isEffectSelect)
			{
				UtilComponent.SetActive(this.objCenterPanel, true);
			}
		}
	}

	/// <summary>
	/// アニメーターのセットを解除
	/// </summary>
	public void ClearAnimation()
	{
		if (this.animator == null)
		{
			return;
		}
		// Clears clear-possible and open and applies the stored active flag again, returning the
		// animator to the cell's resting state.
		animator.SetBool(this.strBoolCrelarPossible, false);
		this.animator.SetBool(this.strBoolKeyActive, this.boolKeyActive);
		this.animator.SetBool(this.strBoolKeyOpen, false);
	}

	/// <summary>
	/// ビンゴフラッシュ演出の為にセットを解除
	/// </summary>
	public void FlashAnimation()
	{
		if (this.animator == null)
		{
			return;
		}

		// Sets open and active directly on the animator without changing boolKeyActive, so a later
		// OnEnable or ClearAnimation restores the stored value.
		this.animator.SetBool(this.strBoolCrelarPossible, false);
		this.animator.SetBool(this.strBoolKeyOpen, true);
		this.animator.SetBool(this.strBoolKeyActive, true);
	}

	/// <summary>
	/// アニメーターのセットを解除し、フラッシュトリガーを追加
	/// </summary>
	public void BingoFlashStart()
	{
		if (this.animator == null)
		{
			return;
		}

		// Clear-possible is dropped before the flash trigger fires; the other bools stay as they
		// are.
		this.animator.SetBool(this.strBoolCrelarPossible, false);
		this.animator.SetTrigger(this.strTriggerKeyBingoFlash);
	}

	/// <summary>
	/// アニメーター中央が開かれるようにセットを解除し、フラッシュトリガーを追加
	/// </summary>
	public void CenterOpen()
	{
		if (this.animator == null)
		{
			return;
		}

		this.animator.SetBool(this.strBoolCrelarPossible, false);
		// Follows the same pattern as BingoFlashStart, using the centre-open trigger.
		this.animator.SetTrigger(this.strTriggerKeyCenterOpen);
	}

	/// <summary>
	/// 「ビンゴ」演出時のパネル長文化と演出
	/// </summary>
	public void AllCleared()
	{
		// クリア演出時は中央画像はいらないので消す
		UtilComponent.SetActive( this.objCenterPanel, false);

		// The centre panel is hidden even when there is no animator.
		if (this.animator == null)
		{
			return;
		}

		this.animator.SetBool(this.strBoolCrelarPossible, false);
		this.animator.SetTrigger(this.strTriggerKeyAllCleared);

		// 画像中央部分を消すと練習フラッシュが発生するのでそれを消す為に追加
		this.animator.SetTrigger(this.strTriggerKeyCenterOpen);
	}

	/// <summary>
	/// ポップする演出
	/// </summary>
	public void PompPanel()
	{
		if (this.animator == null)
		{
			return;
		}

		this.animator.SetTrigger(strTriggerKeyPomp);
	}

	/// <summary>
	/// スタンプが表示された際のアニメーション終了通知アニメーションイベントコールバック
	/// </summary>
	public void A_EndStamp()
	{
		// Called by an animation event. InitBingoList clears the flag, so callers can poll it per
		// cell after a stamp animation.
		isAnimStampEnd = true;
	}
	#region ClickEvents

	/// <summary>
	/// ビンゴパネルを押下した時のコールバック
	/// </summary>
	public void OnPushPanel()
	{
		// Cleared or just-cleared cells ignore presses.
		if (this.currentStatus == APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEARD
			|| this.currentStatus == APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_NOW)
		{
			return;
		}

		// イベント期間中かどうか
		var data = Cache.mst.mstEventData[this.bingoGridData.eventId];
		// Outside the event's open period, only CLEAR_POSSIBLE cells pass; inside it, other
		// statuses pass too. This reads bingoGridData, so InitBingoList must have run first.
		bool isWithInOpenPeriod = AppDateTime.IsWithIn(data.openDate, data.closeDate);
		if (!isWithInOpenPeriod 
			&& this.currentStatus != APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_POSSIBLE)
		{
			return;
		}


		if (this.actDecideMove != null)
		{
			this.actDecideMove(this.bingoGridData);
		}
	}


	/// <summary>
	/// グリッド背景を書き換える
	/// </summary>
	/// <param name="color"></param>
	public void SetGridColor(string color)
	{
		Color difficultColor;
		// Takes HTML-style colour strings such as "#FF0000" or "red", and applies the parsed
		// colour to every border sprite.
		ColorUtility.TryParseHtmlString(color, out difficultColor);

		foreach (var borderSprite in this.bingoBordColor)
		{
			borderSprite.color = difficultColor;
		}
	}


	#endregion ClickEvents
}
