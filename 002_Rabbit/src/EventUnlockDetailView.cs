/*
 * Fills one unlock-condition row from EventUnlockApiData. It sets the message and a progress line
 * whose format depends on the mission type, and picks the once or total badge by isIncrement. It
 * then sets the clear marker and repositions the table so the rows fit the new text.
 */
using UnityEngine;

public class EventUnlockDetailView : BaseDataView
{

    public UITable tbDetail;              
    public GameObject objClear;                  
    public UILabel lblComment;                   
    public UILabel lblClearCount;                
    public GameObject objOnceMission;            
    public GameObject objTotalMission;           
    public string clearCountFormat = APP_DEFINE.EVENT.CLEAR_COUNT;
    public string clearGradeFormat = APP_DEFINE.EVENT.CLEAR_GRADE;
    public string clearMissFormat = APP_DEFINE.EVENT.CLEAR_MISS;

    public void Init(EventUnlockApiData data)
    {
        UtilComponent.SetLabel(lblComment, data.formtatUnlockMessage);
        string strClearInfo = string.Empty;

        // Mission types not listed here leave the progress line empty.
        switch (data.missionType)
        {
            case APP_DEFINE.EVENT.MISSION_TYPE.COMBO:
            case APP_DEFINE.EVENT.MISSION_TYPE.PERFECT:
            case APP_DEFINE.EVENT.MISSION_TYPE.SCORE:
            case APP_DEFINE.EVENT.MISSION_TYPE.CLEAR:
                // Progress against the target, e.g. progressScore 3 and clearScore 5.
                strClearInfo = string.Format(clearCountFormat, data.progressScore, data.clearScore);
                break;
            case APP_DEFINE.EVENT.MISSION_TYPE.GRADE:
                // A progressScore of -1 shows "-" instead of a value; grade missions show
                // progressRank rather than the score.
                if (data.progressScore == -1)
                {
                    strClearInfo = string.Format(clearGradeFormat, "-"); 
                }
                else
                {
                    strClearInfo = string.Format(clearGradeFormat, data.progressRank);
                }
                break;
            case APP_DEFINE.EVENT.MISSION_TYPE.MISS:
                if (data.progressScore == -1)
                {
                    strClearInfo = string.Format(clearMissFormat, "-");
                }
                else
                {
                    // Miss missions show the score itself, with no target.
                    strClearInfo = string.Format(clearMissFormat, data.progressScore);
                }
                break;
            case APP_DEFINE.EVENT.MISSION_TYPE.MOVIE:
            case APP_DEFINE.EVENT.MISSION_TYPE.STORY:
                // Movie and story missions use a fixed target of 1.
                strClearInfo = string.Format(clearCountFormat, data.progressScore, 1);
                break;
        }

        UtilComponent.SetActive(objOnceMission, !data.isIncrement);
        UtilComponent.SetActive(objTotalMission, data.isIncrement);

        UtilComponent.SetLabel(lblClearCount, strClearInfo);
        // The clear marker follows isClear on its own, whatever the progress line says.
        UtilComponent.SetActive(objClear, data.isClear);

        if (tbDetail != null)
        {
            tbDetail.Reposition();
        }
    }
}
