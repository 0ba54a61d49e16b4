/*
 * Shows a mission event's area clear rewards and per-mission rewards one area at a time, with a
 * looping strip of area-name tabs for switching areas. ViewActionPrep sorts the user's areas by
 * area number and builds the reward dictionaries, skipping hidden areas unless they are open. It
 * then points the tab strip at the stay area and creates the tabs. CreateRewardGroupDataView
 * rebuilds the list for currentAreaId and starts WaitMoldingTime, which lays out the list, fades
 * it in and clears isSwitching. Update watches the tab under contentPoints[1] and rebuilds when
 * its area id changes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionEventAllRewardCheckModalController : ModalController {
    public UITable tblList;
    public UITable tbMapList;
    public UIScrollView scrollView;
    public Transform trTabParent;
    public LoopContents loopContents;
    /// <summary>
    /// SwitchCollider walks every element, so each slot must be assigned; the colliders are off
    /// from an arrow press until WaitMoldingTime finishes.
    /// </summary>
    public BoxCollider[] bcList = new BoxCollider[5];
    public Transform trTabPositonX;
    public UILabel lblBase;
    public AreaMissionRewardGroupDataView areaRewardGroupDataView;

    /// <summary>
    /// Starts as the option's stayAreaId and is then taken from the name of the tab that Update
    /// finds.
    /// </summary>
    protected int currentAreaId;

    private int eventId;
    private MissionEventTopApiData apiData;
    /// <summary>
    /// Maps area id to clear reward; its enumeration order sets both the tab order and startIndex.
    /// </summary>
    private IDictionary<int, List<ItemApiData>> areaReward = new Dictionary<int, List<ItemApiData>>();
    /// <summary>
    /// Maps area id to an inner dictionary of mission content id to that mission's reward.
    /// </summary>
    private IDictionary<int, IDictionary<int, List<ItemApiData>>> areaMapRewardDict = new Dictionary<int, IDictionary<int, List<ItemApiData>>>();
    /// <summary>
    /// Stays true until the first WaitMoldingTime run ends, which keeps Update idle and lets
    /// base.ViewActionWillApper run there once.
    /// </summary>
    protected bool isFirst = true;
    protected bool isSwitching;

    public void Update() {
        if (isFirst || isSwitching)
            return;

        // Tab objects are named by area id in CreateRewardTabData, so the name parses back to the
        // area; a child with a non-numeric name would make int.Parse throw.
        foreach (Transform point in loopContents.contentPoints[1].transform) {
            if (currentAreaId != int.Parse(point.name)) {
                currentAreaId = int.Parse(point.name);
                CreateRewardGroupDataView();
            }
        }
    }

    protected override void ViewActionPrep() {
        var opt = modalDispOpt as MissionEventAllRewardCheckModalDisplayOption;

        eventId = opt.eventId;
        currentAreaId = opt.stayAreaId;
        apiData = opt.apiData;

        CreateRewardList();

        // startIndex is the stay area's position among the tabs: areas enumerated as 10, 20, 30
        // with stay area 20 give 1.
        var startIndex = 0;
        foreach (var area in areaReward) {
            if (area.Key != currentAreaId) {
                startIndex++;
            } else {
                break;
            }
        }

        loopContents.firstActiveIdx = startIndex;

        CreateRewardTabData();

        ViewPreped();
    }

    protected override void ViewActionWillApper() {
        base.ViewActionWillApper();

        CreateRewardGroupDataView();
    }

    private void CreateRewardList() {
        IDictionary<int, UserEventMissionAreaData> orderaryUserEventMissionAreaDatas = new Dictionary<int, UserEventMissionAreaData>();
        // Rebuilt in areaNo order and written back, so the loops below and later lookups see
        // sorted areas.
        foreach (var userEventMissionAreaData in
            apiData.uEventData.OrderBy(k => k.Value.mAreaData.areaNo)) {
            orderaryUserEventMissionAreaDatas.Add(userEventMissionAreaData.Key,
                userEventMissionAreaData.Value);
        }

        apiData.uEventData = orderaryUserEventMissionAreaDatas;

        foreach (var userEventMissionAreaData in apiData.uEventData) {
            var areaId = userEventMissionAreaData.Key;

            // Hidden areas get no tab and no rewards unless the API data says they are open.
            if (Cache.mst.eventMissionAreaData[eventId][areaId].isHideArea && !apiData.isOpenHideArea)
                continue;

            if (!areaReward.ContainsKey(areaId)) {
                areaReward.Add(userEventMissionAreaData.Key,
                    userEventMissionAreaData.Value.mAreaData.clearReward);
            }

            if (areaMapRewardDict.ContainsKey(areaId))
                continue;

            areaMapRewardDict.Add(areaId, new Dictionary<int, List<ItemApiData>>());

            // Collects every mission content whose map belongs to this area, keyed by content id.
            foreach (var mapData in Cache.mst.eventMissionMapData[eventId]) {
                if (mapData.Value.areaId != areaId)
                    continue;

                foreach (var contentData in Cache.mst.eventMissionContentData[eventId]) {
                    if (mapData.Key != contentData.Value.mapId)
                        continue;

                    areaMapRewardDict[areaId].Add(
                        contentData.Key,
                        contentData.Value.reward
                    );
                }
            }
        }
    }

    protected void CreateRewardGroupDataView() {
        // Blocks Update and hides the list and scroll bar until WaitMoldingTime restores them.
        isSwitching = true;
        scrollView.GetComponent<UIPanel>().alpha = 0;
        scrollView.verticalScrollBar.alpha = 0;

        UtilComponent.DestroyChildren(tbMapList.gameObject);

        areaRewardGroupDataView.ViewWillApper();
        // The area clear reward counts as obtained when the area status is CLEAR or COMPLETE.
        areaRewardGroupDataView.CreateRewardData(areaReward[currentAreaId],
            apiData.uEventData[currentAreaId].areaStatus ==
            APP_DEFINE.EVENT.AREA_STATUS.CLEAR ||
            apiData.uEventData[currentAreaId].areaStatus ==
            APP_DEFINE.EVENT.AREA_STATUS.COMPLETE);

        foreach (var areaMapReward in areaMapRewardDict[currentAreaId]) {
            var missionContentData = Cache.mst.eventMissionContentData[eventId][areaMapReward.Key];
            var areaRewardView = PrefabBehaviour.Load<AreaMissionRewardGroupDataView>(
                PREFAB_PATH.PARTS.EVENT.EVENT_AREA_MISSION_REWARD_GROUP,
                tbMapList.transform, "rewardGroup");
            areaRewardView.ViewWillApper();

            var contentId = areaMapReward.Key;
            var mapId = missionContentData.mapId;
            // A mission's reward counts as obtained only when its status is CLEAR; the lookup
            // assumes the user data holds this map and content.
            var isClear = apiData.uEventData[currentAreaId].uMapDataDict[mapId].userMissionContentData[contentId]
                .missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR;

            areaRewardView.CreateRewardData(areaMapReward.Value, isClear, Cache.mst.eventMissionContentData[eventId][areaMapReward.Key]);
        }

        StartCoroutine(WaitMoldingTime());
    }

    protected IEnumerator WaitMoldingTime() {
        // After 0.3 s, each step waits one frame, so every layout pass sees the previous pass's
        // result before the list is faded in.
        yield return new WaitForSeconds(0.3f);
        
        tbMapList.Reposition();
        yield return null;
        tblList.Reposition();
        yield return null;
        scrollView.ResetPosition();
        yield return null;
        scrollView.GetComponent<UIPanel>().alpha = 1;
        scrollView.verticalScrollBar.alpha = 1;
        yield return null;
        isSwitching = false;
        yield return null;
        SwitchCollider(true);
        yield return null;
        if (isProcess)
            ProcessDecrement();

        // Only on the first run, base appearance handling runs once the first layout is done.
        if (isFirst) {
            isFirst = false;
            base.ViewActionWillApper();
        }
    }

    private void CreateRewardTabData() {
        var loopContentsDatas = new List<LoopContentInfo>();

        foreach (var area in areaReward) {
            // Each tab copy is named by its area id, which Update parses back.
            var labelObj = UtilComponent.CopyGameObject(lblBase.gameObject, loopContents.transform, true, area.Key.ToString());
            var label = labelObj.GetComponent<UILabel>();
            UtilComponent.SetLabel(label, Cache.mst.eventMissionAreaData[eventId][area.Key].areaName);
            loopContentsDatas.Add(new LoopContentInfo(labelObj));
        }

        loopContents.Init(loopContentsDatas.ToArray());
    }

    public void OnArrow(Transform transform) {
        // Ignores presses while a process is held or the tabs are still moving.
        if (isProcess || loopContents.isPlaying)
            return;

        ProcessIncrement();
        SwitchCollider(false);

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // An arrow to the right of its parent's origin moves to the next tab; any other arrow
        // moves back.
        if (0 < transform.localPosition.x) {
            loopContents.Next();
        } else {
            loopContents.Preb();
        }

        if (isProcess)
            ProcessDecrement();
    }

    protected void SwitchCollider(bool enabled) {
        foreach (var bc in bcList) {
            bc.enabled = enabled;
        }
    }
}
