/*
 * Dialog variant of the bingo grid view. It runs the base description first, so panel visibility,
 * icons and the stage section come from there. It then replaces the labels of the active condition
 * panel with dialog wording and sets the two stage heading labels.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// イベントグリット用情報表示View
/// </summary>
public class EventBingoGridDataViewForDialog : EventBingoGridDataView
{
	/// <summary> ステージ名タイトル</summary>
	[SerializeField] private UILabel lblStageTitle;
	/// <summary> ステージ難易度タイトル</summary>
	[SerializeField] private UILabel lblDifficultTitle;
	/// <summary> ステージ情報表示</summary>
	[SerializeField] private UILabel lblItemDescription;

	/// <summary>
	/// グリッド情報の表示方法を入れ替えて表示
	/// </summary>
	/// <param name="bingoGridData"> ビンゴマスタ情報 </param>
	/// <param name="isRandomSelect"> ランダムが絡む移動中 </param>
	/// <param name="isEffectSelect"> ランダムが絡む移動中 </param>
	protected override void InitGridDescription(MstEventBingoGridData bingoGridData, bool isRandomSelect, bool isEffectSelect)
	{
		// The base must run first; the lines below only overwrite labels it has already filled and
		// shown.
		base.InitGridDescription(bingoGridData, isRandomSelect, isEffectSelect);

		// 共通項目ダイアログ時に補足情報を付与
		UtilComponent.SetLabel(this.lblStageTitle, MST_MESSAGE.MST_UNLOCK.LIVE_NAME_TITLE);
		// The headings are set for every grid, even when the base has hidden the stage panel.
		UtilComponent.SetLabel(this.lblDifficultTitle, MST_MESSAGE.MST_UNLOCK.DIFFICULTY_TITLE);

		// FULL_COMBO, UNKNOWN and any other type keep the base text unchanged.
		switch (bingoGridData.achievementType)
		{
			case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.COMBO_COUNT:
				// The count goes through the dialog format instead of the plain number the base
				// writes.
				UtilComponent.SetLabel(this.lblComboCount, string.Format(MST_MESSAGE.EVENT.BINGO_COMBO_COUNT_DIALOG, bingoGridData.achievementQuantity));
				UtilComponent.SetLabel(this.lblComboText, MST_MESSAGE.EVENT.BINGO_COMBO_TITLE_DIALOG);
				break;

			case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.COLLECT_ITEM:
				UtilComponent.SetLabel(this.lblItemText, MST_MESSAGE.EVENT.BINGO_ITEM_TITLE_DIALOG);
				// lblItemDescription is filled only here, for item grids; other types leave it as
				// it was.
				UtilComponent.SetLabel(this.lblItemDescription, MST_MESSAGE.EVENT.BINGO_ITEM_DESCRIPTION);
				break;

			case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.GAME_GRADE:
				// The grade label is rebuilt from the rank string with the dialog format, while
				// the rank image set by the base stays.
				UtilComponent.SetLabel(this.lblGrade, string.Format(MST_MESSAGE.EVENT.BINGO_GRADE_DIALOG, APP_DEFINE.LIVE.GetRankString(bingoGridData.needRank)));
				UtilComponent.SetLabel(this.lblGradeText, MST_MESSAGE.EVENT.BINGO_GRADE_TITLE_DIALOG);
				break;

			case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.MISS:
				UtilComponent.SetLabel(this.lblMissCount, string.Format(MST_MESSAGE.EVENT.BINGO_MISS_COUNT_DIALOG, bingoGridData.achievementQuantity));
				UtilComponent.SetLabel(this.lblMissText, MST_MESSAGE.EVENT.BINGO_MISS_TITLE_DIALOG);
				break;

			case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.PERFECT:
				UtilComponent.SetLabel(this.lblPerfectCount, string.Format(MST_MESSAGE.EVENT.BINGO_PERFECT_COUNT_DIALOG, bingoGridData.achievementQuantity));
				UtilComponent.SetLabel(this.lblPerfectText, MST_MESSAGE.EVENT.BINGO_PERFECT_TITLE_DIALOG);
				break;

			case APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.SCORE:
				UtilComponent.SetLabel(this.lblScoreCount, string.Format(MST_MESSAGE.EVENT.BINGO_SCORE_COUNT_DIALOG, bingoGridData.achievementQuantity));
				UtilComponent.SetLabel(this.lblScoreText, MST_MESSAGE.EVENT.BINGO_SCORE_TITLE_DIALOG);
				break;

			default:
				break;
		}
	}
}
