/*
 * Immutable carrier for the high score modal: the stage group, stage, both scores and the close
 * action are set once in the constructor behind private setters, and the base gets an empty prefab
 * path.
 */
using System;

public class EventGetHighScoreModalDisplayOption : ModalDisplayOption {
	public MstStageGroupData stageGroupData { get; private set; }
	public MstStageData stageData { get; private set; }
	public int highScore { get; private set; }
	public int totalHighScore { get; private set; }
	public Action closeAction { get; private set; }

	public EventGetHighScoreModalDisplayOption(MstStageGroupData stageGroupData, MstStageData stageData, int highScore, int totalHighScore, Action closeAction)
		: base(string.Empty) {
		this.stageGroupData = stageGroupData;
		this.stageData = stageData;
		this.highScore = highScore;
		this.totalHighScore = totalHighScore;
		this.closeAction = closeAction;
	}
}
