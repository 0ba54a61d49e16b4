/*
 * Backs the top screen of a character synthesis, showing the selected base character and what the
 * chosen materials would add. ViewActionPrep first fills the base character's labels and card
 * image from Cache.charaSynthesisData. It then calls CreateMatList, which is empty here and left
 * to subclasses, as is ApiSynthesis. The two SetAppealSkillInfo overloads turn the material
 * selection into appeal skill experience, a gauge, a next-level label and a level-up arrow.
 * ApiSynthesisSuccess stores the server result in the shared cache and moves to a result panel
 * picked by synthesis type and the base character's rarity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 各キャラ合成トップ画面のコントローラー
/// </summary>
public class BaseSynthesisTopController : PanelController
{
	/// <summary>
	/// 進化ボタンカバー
	/// </summary>
	public GameObject runBtnCover;
	/// <summary>
	/// 警告ラベル（Label_nattou）
	/// </summary>
	public UILabel lblWarning;
	/// <summary>
	/// キャラ画像を管理しているPrefabを配置する親Tra
	/// </summary>
	public Transform trImageParent;
	
	#region Label_Level_Area
	public UILabel lblNowLevel;
	public UILabel lblMaxLevel;
	public UILabel lblNextLevelExp;

	//Label_SkillLevel
	public GameObject objSkillInfo;
	public UILabel lblNowSkillLevel;
	public UILabel lblNextSkillLevel;
	public SkillExpGauge skillGauge;
	public Animator animSkillNext;
	#endregion
	
	#region Label_Stamina_Area
	public UILabel lblArousalType;
	public UILabel lblBaseGreen;
	public UILabel lblBaseRed;
	public UILabel lblBaseBlue;

	public UILabel lblNeedGold;
	public UILabel lblGetExp;

	public UILabel lblAddGreen;
	public UILabel lblAddRed;
	public UILabel lblAddBlue;
	#endregion
	
	/// <summary>
	/// 素材一覧スクロール
	/// </summary>
	[SerializeField]
	protected UIScrollView materialScrollView;
	/// <summary>
	/// カードオブジェクトの親
	/// </summary>
	public	Transform	trParent;

	/// <summary>
	/// 表示形式
	/// </summary>
	public string formatValue = "{0}";
	
	/// <summary>
	/// 追加値の場合の表示形式
	/// </summary>
	public string formatAddAttribute = "+{0}";
	
	/// <summary>
	/// 表示設定取得用
	/// </summary>
	public CharaSynthesisTopDisplayOption topDispOpt { get { return panelDispOpt as CharaSynthesisTopDisplayOption; } }

	/// <summary>
	/// ベースキャラのカード表示
	/// </summary>
	protected CharaCardDataView charaCardDataView;
	
	protected override void ViewActionPrep()
	{
		SetBaseCharaInfo();

		// 進化上限突破、覚醒、限界突破でイベント内容を変更致します。
		CreateMatList();
	}

	protected override void ViewActionWillApper()
	{
		// Will-appear runs ViewDidApper straight away, so both stages happen in the same step.
		ViewDidApper();
	}

	/// <summary>
	/// 限界突破先キャラのアピールスキル情報を表示する
	/// </summary>
	/// <param name="userCharaData">ベースキャラデータ</param>
	/// <param name="overlimitCharaData">限界突破先キャラデータ</param>
	/// <param name="isBaseAppealSkill">ベースキャラにアピールスキルがあるか</param>
	/// <param name="isOverAppealSkill">限界突破先にアピールスキルがあるか</param>
	protected void SetAppealSkillInfo(UserCharaData userCharaData, MstCharaData overlimitCharaData, bool isBaseAppealSkill, bool isOverAppealSkill)
	{
		// ベースキャラにアピールスキルがなく、限界突破先にアピールスキルがある場合
		if (!isBaseAppealSkill && isOverAppealSkill)
		{
			// In this case the base has no appeal skill but the overlimit target does. The panel
			// shows Lv. 1 and an empty gauge for the target's skill, and leaves the next-level
			// label and the arrow as they were.
			UtilComponent.SetLabel(
				lblNowSkillLevel, 
				string.Format("Lv. {0}", 1)
			);
			
			if(skillGauge != null)
			{
				skillGauge.InitExpRate(
					overlimitCharaData.appealSkillId,
					0,
					0
				);
			}
		}
		// どちらにもアピールスキルがない場合
		else if (!isBaseAppealSkill)
		{
			// Neither character has an appeal skill, so every skill label keeps its previous text.
			return;
		}
		else
		{
			// 現在のスキルレベル
			UtilComponent.SetLabel(
				lblNowSkillLevel,
				string.Format("Lv. {0}", userCharaData.appealSkillLv)
			);
			
			// スキルに加算される経験値
			int addExp = CalculatingFormula.GetAppealSkillExp(
				overlimitCharaData.charaStyleId,
				Cache.charaSynthesisData.selectionMatChara
			);
			// 現在のスキルの経験値
			if(skillGauge != null)
			{
				// Added experience is computed from the overlimit target's style, but the gauge
				// runs on the base character's skill id, from current experience to current plus
				// added.
				skillGauge.InitExpRate(
					userCharaData.mstChara.appealSkillId,
					userCharaData.appealSkillExp,
					userCharaData.appealSkillExp + addExp
				);
			}

			// 次のスキルレベル
			UtilComponent.SetLabel(
				lblNextSkillLevel,
				CalculatingFormula.GetNextSkillLevel(
					userCharaData.mstChara.appealSkillId,
					userCharaData.appealSkillLv,
					userCharaData.appealSkillExp,
					addExp
				)
			);

			// レベルアップ時は矢印演出を出す
			bool isMax = Cache.mst.skill[overlimitCharaData.appealSkillId].Count <= userCharaData.appealSkillLv;
			// The arrow is hidden first, so it stays off when the target skill is already at its
			// maximum level.
			UtilComponent.SetActive(animSkillNext.gameObject, false);
			if (!isMax)
			{
				// isMax compares the number of levels in the target skill table with the current
				// level; below that, the entry for level + 1 gives the threshold. Example: level
				// 2, 50 exp, 40 added, and the next entry needs 80. Since 90 >= 80, the arrow
				// shows and the isLevelUp trigger fires.
				MstSkillData next = Cache.mst.skill[overlimitCharaData.appealSkillId][(userCharaData.appealSkillLv + 1)];
				bool isLevelUp = (userCharaData.appealSkillExp + addExp) >= next.exp;
				UtilComponent.SetActive(animSkillNext.gameObject, isLevelUp);
				if (isLevelUp)
				{
					animSkillNext.SetTrigger("isLevelUp");
				}
			}
		}
	}
	
	/// <summary>
	/// ベースキャラのアピールスキル情報を表示する
	/// </summary>
	/// <param name="baseChara">ベースキャラデータ</param>
	protected void SetAppealSkillInfo(UserCharaData baseChara)
	{
		// アピールスキルがない場合は何もしない
		if (!baseChara.mstChara.isAppealSkill)
		{
			return;
		}
		
		// スキルに加算される経験値
		int addExp = CalculatingFormula.GetAppealSkillExp(baseChara.mstChara.charaStyleId, Cache.charaSynthesisData.selectionMatChara);
		// Levels of 0 or below are displayed as Lv. 0.
		UtilComponent.SetLabel(lblNowSkillLevel, string.Format("Lv. {0}", (baseChara.appealSkillLv <= 0) ? 0 : baseChara.appealSkillLv));
		// 現在のスキルの経験値
		if(skillGauge != null)
		{
			skillGauge.InitExpRate(baseChara.mstChara.appealSkillId, baseChara.appealSkillExp, baseChara.appealSkillExp + addExp);
		}

		// 次のスキルレベル
		if (0 < baseChara.appealSkillLv)
		{
			UtilComponent.SetLabel(
				lblNextSkillLevel, 
				CalculatingFormula.GetNextSkillLevel(
					baseChara.mstChara.appealSkillId,
					baseChara.appealSkillLv,
					baseChara.appealSkillExp,
					addExp
				)
			);
		}
		else
		{
			// With no level yet, the next label shows the experience that the skill table lists
			// for level 1.
			UtilComponent.SetLabel(lblNextSkillLevel, Cache.mst.skill[baseChara.mstChara.appealSkillId][1].exp);
		}

		// レベルアップ時は矢印演出を出す
		bool isMax = Cache.mst.skill[baseChara.mstChara.appealSkillId].Count <= baseChara.appealSkillLv;
		// Unlike the overload above, the arrow is not hidden first, so at the maximum level its
		// active state is left unchanged.
		if (!isMax)
		{
			MstSkillData next = Cache.mst.skill[baseChara.mstChara.appealSkillId][baseChara.appealSkillLv + 1];
			bool isLevelUp = (baseChara.appealSkillExp + addExp) >= next.exp;
			UtilComponent.SetActive(animSkillNext.gameObject, isLevelUp);
			if (isLevelUp)
			{
				animSkillNext.SetTrigger("isLevelUp");
			}
		}
	}

	public virtual void ApiSynthesis()
	{
	}
	
	/// <summary>
	/// 合成成功共通処理
	/// </summary>
	/// <param name="access"></param>
	/// <param name="resultData"></param>
	protected void ApiSynthesisSuccess(ServerAccess access, AppData resultData)
	{
		// 結果データをキャッシュします。
		Cache.charaSynthesisData.resultData = resultData;
		// Result data and access are cached before any panel change, so the result panel can read
		// them in its own ViewActionPrep.
		Cache.charaSynthesisData.serverAccess = access;
		switch (Cache.charaSynthesisData.synthesisType)
		{
			case CharaSynthesisData.SYNTHESIS_TYPE.POWERUP:
				// Power-up leaves the panel as it is here, and types not listed move nowhere
				// either.
				break;
			case CharaSynthesisData.SYNTHESIS_TYPE.AROUSAL:
				if (Cache.charaSynthesisData.selectedBaseChara.mstChara.isRarityOverUR)
				{
					AppMgrs.scene.Next(new CharaArousalURResultPanelDisplayOption());
				}
				else
				{
					AppMgrs.scene.Next(new CharaArousalResultPanelDisplayOption());
				}
				break;
			case CharaSynthesisData.SYNTHESIS_TYPE.OVERLIMIT:
				// For overlimit, rareId 4 or above picks the UR result panel, whereas arousal
				// picks its UR panel by isRarityOverUR.
				if (Cache.charaSynthesisData.selectedBaseChara.mstChara.rareId >= 4)
				{
					AppMgrs.scene.Next(new CharaOverLimitURResultPanelDisplayOption()
					);
				}
				else
				{
					AppMgrs.scene.Next(new CharaOverLimitResultPanelDisplayOption()
					);
				}
				break;
		}
	}
	
	/// <summary>
	/// ベースになるキャラの情報を登録
	/// </summary>
	protected void SetBaseCharaInfo()
	{
		UserCharaData baseChara = Cache.charaSynthesisData.selectedBaseChara;
	
		//キャラカードパレット情報
		#region label
		if (baseChara.mstChara.isRarityOverUR)
		{
			UtilComponent.SetLabel(lblArousalType, MST_MESSAGE.CHARA.CHARA_OVER_UR_AROUSAL_MEMBER);
		}
		else
		{
			UtilComponent.SetLabel(lblArousalType, MST_MESSAGE.CHARA.CHARA_UNDER_SSR_AROUSL_MEMBER);
		}
		// 各属性値
		IDictionary<string, int> nextExp = CalculatingFormula.GetNextExp(baseChara, 0);
		// With no materials selected the current level is shown; otherwise the level predicted by
		// GetNextExp is shown.
		if (0 == Cache.charaSynthesisData.selectionMatCharaCount)
		{
			UtilComponent.SetLabel(lblNowLevel, string.Format("{0}", baseChara.lv));
		}
		else
		{
			UtilComponent.SetLabel(lblNowLevel, string.Format("{0}", nextExp["level"]));
		}
		// GetNextExp is called with 0 and must return a dictionary holding "level" and "exp" keys.
		// A missing key throws KeyNotFoundException.
		UtilComponent.SetLabel(lblNextLevelExp, string.Format("{0:#,0}", nextExp["exp"]));
		UtilComponent.SetLabel(lblMaxLevel, string.Format("{0}", baseChara.mstChara.maxLv));
		
		UtilComponent.SetLabel(lblBaseGreen, string.Format(formatValue, baseChara.greenValue));
		UtilComponent.SetLabel(lblBaseRed, string.Format(formatValue, baseChara.redValue));
		UtilComponent.SetLabel(lblBaseBlue, string.Format(formatValue, baseChara.blueValue));
		
		// アピールスキル情報
		UtilComponent.SetActive(objSkillInfo, 0 < baseChara.mstChara.appealSkillId);
		#endregion
		//キャラクターガチャカードXL画像
		#region image

		charaCardDataView = 
			PrefabBehaviour.Load<CharaCardDataView>(
				PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW,
				trImageParent,
				"CharaCard"
			);
		// The loaded card is filled with the base character, told it will appear, and scaled to
		// 0.64 on x and y.
		charaCardDataView.InitUser(baseChara);
		charaCardDataView.ViewWillApper(null);
		charaCardDataView.transform.localScale = new Vector3(0.64f, 0.64f, 1f);
		#endregion
	}

	/// <summary>
	/// 素材一覧を生成します。
	/// </summary>
	protected virtual void CreateMatList()
	{
	}

	/// <summary>
	/// 素材一覧へ遷移する
	/// </summary>
	/// <param name="baseDataView"></param>
	public virtual void GoMatList(BaseDataView baseDataView)
	{
		// The default opens the power-up material list, and subclasses can override this for other
		// synthesis types.
		AppMgrs.scene.Next(new CharaPowerUpMatListDisplayOption());
	}
}
