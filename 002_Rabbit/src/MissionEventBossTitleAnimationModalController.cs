/*
 * Shows a mission event's boss title and finds the mission behind the set-mission button.
 * ViewActionPrep hides that button when the event's isOpenDate flag is false. It takes the last
 * map flagged as boss in enumeration order and the first content on that map. OnSetMission passes
 * that mission id to endAction when endAction is set.
 */
using UnityEngine;

public class MissionEventBossTitleAnimationModalController : ModalController {
    public GameObject objSetMissionButton;

    private int missionId;
    private MissionEventBossTitleAnimationModalDislpayOption bossTitleDispOpt;

    protected override void ViewActionPrep() {
        bossTitleDispOpt = modalDispOpt as MissionEventBossTitleAnimationModalDislpayOption;

        var eventId = bossTitleDispOpt.eventId;

        if (!Cache.mst.mstEventData[eventId].isOpenDate) {
            UtilComponent.SetActive(objSetMissionButton, false);
        }

        var bossMapId = 0;

        foreach (var mstMapData in Cache.mst.eventMissionMapData[eventId]) {
            if (!mstMapData.Value.isBossFlg)
                continue;
            bossMapId = mstMapData.Key;
        }

        foreach (var contentData in Cache.mst.eventMissionContentData[eventId]) {
            if (contentData.Value.mapId != bossMapId)
                continue;

            missionId = contentData.Key;
            break;
        }

        ViewPreped();
    }

    public void OnSetMission() {
        bossTitleDispOpt.endAction?.Invoke(missionId);
    }
}
