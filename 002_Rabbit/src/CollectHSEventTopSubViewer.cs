/*
 * Shows the high-score collect-event top view, changing only how the ranking and point block is
 * filled.
 */
using UnityEngine;

public class CollectHSEventTopSubViewer : CollectEventTopSubViewer {
	[Header("ハイスコアイベント用")]
	public UILabel lblHighScoreText;
	public UILabel lblEventHighScore;
	public string strFormatScore = "{0:#,0}";


	/// <summary>
	/// Uses userHighScoreRanking instead of userRanking, and also shows the total high score with
	/// the same "#,0" grouping.
	/// </summary>
	protected override void SetRankingInfo(CollectTopEventApiData eventApiData){
		if (eventApiData.userHighScoreRanking > 0) {
			UILabelExtension.SetLabel (lblRanking, string.Format (MST_MESSAGE.FORMAT.RANKING, eventApiData.userHighScoreRanking));
		} else {
			UILabelExtension.SetLabel (lblRanking, strZeroRanking);
		}
		UILabelExtension.SetLabel(lblHighScoreText, MST_MESSAGE.EVENT.EVENT_COLLECT_HIGH_SCORE);
		UILabelExtension.SetLabel(lblEventPoint, string.Format(strPointFormat, eventApiData.eventPoint));
		UILabelExtension.SetLabel(lblEventHighScore, string.Format(strFormatScore, eventApiData.eventTotalHighScore));

	}

}
