/*
 * Chooses which of three gate objects to show for an area, using the stored last gate index and
 * the next area's master data. When the gate is closed, it labels it with the next area's opening
 * date.
 */
using UnityEngine;
using static APP_DEFINE;

/// <summary>
/// エリアミッション ゲート表示
/// </summary>
public class AreaMissionEventGateView : BaseDataView
{
    public GameObject objGateOpen;
    public GameObject objGateNotOpen;
    public GameObject objGateClose;
    public UILabel lblGateOpenDate;
    public string strFormatOpenDate = "MM/dd";
    public string strFormatOpenTarm = "{0}に開放";

    public void Init(MstEventMissionAreaData mAreaData)
    {
        // All three are hidden first so that exactly one ends up active.
        UtilComponent.SetActive(objGateOpen, false);
        UtilComponent.SetActive(objGateNotOpen, false);
        UtilComponent.SetActive(objGateClose, false);
        int lastActionGateIndex = Cache.kvsUser.GetLastActionGateIndex(mAreaData.eventId);
        // Open when the stored index is past this area's number, for example index 4 with areaNo
        // 3; an index equal to areaNo does not count.
        bool isArealast = lastActionGateIndex > mAreaData.areaNo;
        if (isArealast)
        {
            UtilComponent.SetActive(objGateOpen, true);
        }
        else if (Cache.mst.eventMissionAreaData[mAreaData.eventId][mAreaData.areaId + 1].isOpenDate)
        {
            UtilComponent.SetActive(objGateNotOpen, true);
        }
        else
        {
            UtilComponent.SetActive(objGateClose, true);
            // The date is formatted as MM/dd and placed into strFormatOpenTarm.
            string openDate = Cache.mst.eventMissionAreaData[mAreaData.eventId][mAreaData.areaId + 1].openDate.ToString(strFormatOpenDate);
            UtilComponent.SetLabel(lblGateOpenDate, string.Format(strFormatOpenTarm, openDate));
        }
    }
}
