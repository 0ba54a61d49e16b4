/*
 * Fills a tour event's detail panel from unlock data. It shows the unlock message, a progress line
 * formatted by mission type and the clear mark, then lays out the table again.
 */
using UnityEngine;

public class TourEventDetailView : BaseDataView {
	public UITable tbDetail;
	public GameObject objClear;

	public UILabel lblComment;
	public UILabel lblClearCount;

	public string clearCountFormat = "{0}/{1}";
	public string clearGradeFormat = "最高 {0}";
	public string clearMissFormat = "最高 {0}回";

	public void Init(EventUnlockApiData data){

		UtilComponent.SetLabel(lblComment, data.formtatUnlockMessage);
		string strClearCount = string.Empty;
		// Count-style missions show progress over target, for example "120/300". Grade missions
		// show the best rank and miss missions the progress score. A mission type with no case
		// here leaves the label empty.
		switch(data.missionType){
			case APP_DEFINE.EVENT.TOUR_MISSION_TYPE.COMBO:
			case APP_DEFINE.EVENT.TOUR_MISSION_TYPE.PERFECT:
			case APP_DEFINE.EVENT.TOUR_MISSION_TYPE.SCORE:
			case APP_DEFINE.EVENT.TOUR_MISSION_TYPE.CLEAR:
				strClearCount = string.Format(clearCountFormat, data.progressScore, data.clearScore);
				break;
			case APP_DEFINE.EVENT.TOUR_MISSION_TYPE.GRADE:
				// A progressScore of -1 stands for no record yet and is shown as "-".
				if(data.progressScore == -1){
					strClearCount = string.Format(clearGradeFormat, "-");
				}else{
					strClearCount = string.Format(clearGradeFormat, data.progressRank);
				};
				break;
			case APP_DEFINE.EVENT.TOUR_MISSION_TYPE.MISS:
				if(data.progressScore == -1){
					strClearCount = string.Format(clearMissFormat, "-");
				}else{
					strClearCount = string.Format(clearMissFormat, data.progressScore);
				};
				break;
		}
		UtilComponent.SetLabel(lblClearCount, strClearCount);
		UtilComponent.SetActive(objClear, data.isClear);
		tbDetail.Reposition();
	}
}
