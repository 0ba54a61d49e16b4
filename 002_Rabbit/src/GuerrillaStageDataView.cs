/*
 * Sets the label, star count, point display and background colour for a guerrilla stage from its
 * difficulty label, using its own mapping of labels 1 to 6 to difficulty names and colours.
 */
using UnityEngine;

public class GuerrillaStageDataView : StageDataView
{
	protected override void SetStageInfo(){
		// 難易度ラベル設定
		string difficultyName;
		Color color = Color.white;
		switch(mstStageData.difficulty_label){
			case 1:difficultyName = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.DIFFICULTY.EASY];      color = APP_DEFINE.COLOR.btnBaseColorYellowGreen; break;
			case 2:difficultyName = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.DIFFICULTY.NORMAL];    color = APP_DEFINE.COLOR.btnBaseColorGreen;       break;
			case 3:difficultyName = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.DIFFICULTY.HARD];      color = APP_DEFINE.COLOR.btnBaseColorBlue;		 break;
			case 4:difficultyName = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.DIFFICULTY.EXPERT];    color = APP_DEFINE.COLOR.btnBaseColorPink;		 break;
			case 5:difficultyName = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.DIFFICULTY.MASTER];    color = APP_DEFINE.COLOR.red;					 break;
			case 6:difficultyName = APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.DIFFICULTY.INFERNO];   color = APP_DEFINE.COLOR.red;					 break;
			// Any label outside 1 to 6 returns early, leaving the labels, stars and colour as they
			// were.
			default:return;
		}

		// The override array is indexed by the label itself, so label 3 needs at least four
		// entries. Otherwise the mapped colour stays.
		if(isUseOriginalDifficultColor && mstStageData.difficulty_label < difficultColors.Length){
			color = difficultColors[mstStageData.difficulty_label];
		}

		UtilComponent.SetLabel(	this.difficultyLabel, difficultyName);
		UtilComponent.SetLabel(	this.difficultyStartCount, mstStageData.difficulty_id.ToString());
		if (this.difficultyStarGrid != null) {
			this.difficultyStarGrid.SetStar(mstStageData.difficulty_id);
		}
		
		// 行動ポイント
		SetUsePoint();
		SetBgWidgetColor(color);
	}
}
