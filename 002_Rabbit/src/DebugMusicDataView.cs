/*
 * List row for one stage group. Init shows "id:name" and stores the group with a callback, and
 * OnClick passes that same group back, skipping the call when the callback is null.
 */
using UnityEngine;
using System;

public class DebugMusicDataView : BaseDataView {

    public UILabel labelMusicName;

    private MstStageGroupData stageGroupData;
    private System.Action<MstStageGroupData> callbackStage;

    public void Init(MstStageGroupData stageGroup, System.Action<MstStageGroupData> callStage)
    {
        this.stageGroupData = stageGroup;
        UtilComponent.SetLabel(this.labelMusicName, stageGroupData.stage_group_id + ":" + stageGroupData.stageName);
        this.callbackStage = callStage;
    }

    public void OnClick()
    {
        if (callbackStage != null)
        {
            callbackStage(stageGroupData);
        }
    }
}
