/*
 * Prepares a boss title dialog for a mission event. It hides the set-mission button outside the
 * event's open period and finds the boss mission, which OnSetMission passes to decideAction.
 */
using UnityEngine;

public class MissionEventBossTitleAnimationDialogController : BaseDialogController
{
    public GameObject objSetMissionButton;

    private int missionId;
    private int eventId;

    public override DialogController SetData(params object[] args)
    {
        this.eventId = GetArgs<int>(0, args);
        return this;
    }


    protected override void ViewActionPrep()
    {
        if(!Cache.mst.mstEventData[this.eventId].isOpenDate)
        {
            UtilComponent.SetActive(this.objSetMissionButton, false);
        }

        // The last boss-flagged map in enumeration order wins; if there is none, bossMapId stays
        // 0.
        var bossMapId = 0;
        foreach (var map in Cache.mst.eventMissionMapData[this.eventId])
        {
            if (map.Value.isBossFlg)
            {
                bossMapId = map.Key;
            }
        }
        // missionId becomes the first content on the boss map, and stays 0 if no content matches.
        foreach (var content in Cache.mst.eventMissionContentData[this.eventId])
        {
            if (content.Value.mapId == bossMapId)
            {
                this.missionId = content.Key;
                break;
            }
        }
        this.ViewPreped();
    }

    public void OnSetMission()
    {
        this.decideAction(this.missionId);
    }
}
