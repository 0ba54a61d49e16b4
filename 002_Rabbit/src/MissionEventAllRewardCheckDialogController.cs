/*
 * Shows a mission event's rewards one area at a time, with a looping tab strip of area names.
 * ViewActionPrep sorts the areas, builds per-area clear rewards and per-content rewards, points
 * the strip at the starting area and creates the tabs. ViewActionWillApper builds the reward
 * groups for the current area. Update watches the strip and rebuilds when a different area id
 * appears; isFirst and isSwitching keep it idle until the first build finishes and during each
 * rebuild. The base appearance step runs only once, at the end of the first WaitMoldingTime
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MissionEventAllRewardCheckDialogController : BaseDialogController
{
    public UITable tblList;
    public UITable tbMapList;
    public UIScrollView scrollView;
    private int eventId;
    public Transform trTabParent;
    public LoopContents loopContents;
    public Transform trTabPositonX;
    public UILabel lblBase;
    public MissionRewardGroupDataView areaRewardGroupDataView;

    /// <summary>
    /// currentAreaId starts from SetData and then follows the area shown in the strip.
    /// </summary>
    protected int currentAreaId;
    protected bool isFirst = true;
    protected bool isSwitching;

    /// <summary>
    /// Arrow colliders that SwitchCollider toggles together; the array has five entries by default.
    /// </summary>
    public BoxCollider[] bcList = new BoxCollider[5];

    /// <summary>
    /// Maps area id to that area's clear reward list, in sorted area order; it is also the source
    /// of the tab list.
    /// </summary>
    private IDictionary<int, List<ItemApiData>> areaReward = new Dictionary<int, List<ItemApiData>>();

    private MissionEventTopApiData apiData;

    /// <summary>
    /// Maps area id to a map of mission content id to that content's reward list.
    /// </summary>
    private IDictionary<int, IDictionary<int, List<ItemApiData>>> areaMapRewardDict = new Dictionary<int, IDictionary<int, List<ItemApiData>>>();

    public override string PrefabName
    {
        get { return "MissionEventAllRewardCheckDialog"; }
    }

    public override DialogController SetData(params object[] args)
    {
        eventId =GetArgs<int>(0, args);
        currentAreaId = GetArgs<int>(1, args);
        apiData = GetArgs<MissionEventTopApiData>(2, args);
        return this;
    }

    public void Update()
    {
        if (isFirst || isSwitching)
        {
            return;
        }
        // Children of contentPoints[1] are named by area id, as set in CreateRewardTabData, so
        // int.Parse reads the id back from the name.
        foreach (var trPosition in loopContents.contentPoints[1].transform)
        {
            var transPos = (Transform)trPosition;
            if (currentAreaId != int.Parse(transPos.name))
            {
                currentAreaId = int.Parse(transPos.name);
                CreateRewardGroupDataView();
            }
        }
    }

    protected override void ViewActionPrep()
    {
        CreateRewardList();
        // firstActiveIdx counts the areas enumerated before currentAreaId. For example, areas 101,
        // 102 and 103 with current area 103 give 2. If the current area is absent, the result
        // equals the area count.
        var firstActiveIdx = 0;
        foreach (var iter in this.areaReward)
        {
            if(iter.Key != currentAreaId) {
                firstActiveIdx += 1;
            } else {
                break;
            }
        }
        this.loopContents.firstActiveIdx = firstActiveIdx;
        CreateRewardTabData();
        this.ViewPreped();
    }

    protected override void ViewActionWillApper()
    {
        // Does not call the base yet; WaitMoldingTime calls it once, after the first layout.
        CreateRewardGroupDataView();
    }

    private void CreateRewardList()
    {
        var sortedDict = new Dictionary<int, UserEventMissionAreaData>();
        // Rebuilds uEventData in ascending areaNo order, and the later loops and the tab order
        // follow that enumeration.
        foreach(var data in this.apiData.uEventData.OrderBy(k => k.Value.mAreaData.areaNo)){
            sortedDict.Add(data.Key, data.Value);
        }
        this.apiData.uEventData = sortedDict;

        foreach (var areaData in this.apiData.uEventData)
        {
            var areaId = areaData.Key;
            // Hidden areas are left out unless the API data reports them as opened.
            if(Cache.mst.eventMissionAreaData [this.eventId] [areaId].isHideArea && this.apiData.isOpenHideArea==false) {
                continue;
            }
            if(this.areaReward.ContainsKey (areaId) == false) {
                this.areaReward.Add (areaData.Key, areaData.Value.mAreaData.clearReward);
            }
            // An area that is already present is not scanned again for map rewards.
            if(this.areaMapRewardDict.ContainsKey (areaId)) {
                continue;
            }
            this.areaMapRewardDict.Add (areaId, new Dictionary<int, List<ItemApiData>> ());
            // Collects every content whose map belongs to this area, keyed by content id.
            foreach (var map in Cache.mst.eventMissionMapData[eventId])
            {
                if(map.Value.areaId != areaId) {
                    continue;
                }
                foreach (var contentData in Cache.mst.eventMissionContentData[this.eventId])
                {
                    if(map.Key == contentData.Value.mapId){
                        this.areaMapRewardDict [areaId].Add(contentData.Key, contentData.Value.reward);
                    }
                }
            }
        }
    }

    protected void CreateRewardGroupDataView()
    {
        // Blocks Update from starting another rebuild until WaitMoldingTime clears the flag.
        this.isSwitching = true;

        // The list is hidden while it is rebuilt, so the unpositioned rows are not seen.
        this.scrollView.GetComponent<UIPanel>().alpha = 0.0f;
        this.scrollView.verticalScrollBar.alpha = 0.0f;

        this.tbMapList.gameObject.DestroyChildren();

        this.areaRewardGroupDataView.ViewWillApper();
        var cleared = false;
        // The area counts as cleared for either CLEAR or COMPLETE status.
        switch(this.apiData.uEventData[this.currentAreaId].areaStatus) {
            case APP_DEFINE.EVENT.AREA_STATUS.CLEAR:
            case APP_DEFINE.EVENT.AREA_STATUS.COMPLETE:
                cleared = true;
                break;
        }
        this.areaRewardGroupDataView.CreateRewardData(this.areaReward [this.currentAreaId], cleared);

        foreach (var mapReward in this.areaMapRewardDict[this.currentAreaId])
        {
            MissionRewardGroupDataView mapRewardView =
                    PrefabBehaviour.Load<MissionRewardGroupDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_MISSION_REWARD_GROUP, this.tbMapList.transform, "rewardGroup");
            mapRewardView.ViewWillApper();
            var mapId = Cache.mst.eventMissionContentData [this.eventId] [mapReward.Key].mapId;
            // Requires the user data for this area to contain the content's map and the content
            // itself. A content reward is marked cleared only for CLEAR status.
            var cleared2 = this.apiData.uEventData [this.currentAreaId].uMapDataDict [mapId].userMissionContentData [mapReward.Key].missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR;
            mapRewardView.CreateRewardData(mapReward.Value, cleared2, Cache.mst.eventMissionContentData [this.eventId] [mapReward.Key]);
        }
        StartCoroutine(WaitMoldingTime());
    }

    protected IEnumerator WaitMoldingTime()
    {
        // After a short wait, each step runs on a later frame. The inner map table is laid out
        // before the outer table, then the scroll position is reset, and only after that is the
        // list made visible.
        yield return new WaitForSeconds(0.3f);

        this.tbMapList.Reposition();
        yield return null;
        this.tblList.Reposition();
        yield return null;
        this.scrollView.ResetPosition();
        yield return null;
        this.scrollView.GetComponent<UIPanel>().alpha = 1.0f;
        this.scrollView.verticalScrollBar.alpha = 1.0f;
        yield return null;
        // From here on Update may switch areas again, and the arrows are re-enabled next.
        this.isSwitching = false;
        yield return null;
        this.SwitchCollider(true);
        yield return null;
        // Releases the lock taken by OnArrow, if it is still held.
        if(this.isProcess) {
            this.ProcessDecrement();
        }
        if(this.isFirst)
        {
            this.isFirst = false;
            base.ViewActionWillApper();
        }
    }

    private void CreateRewardTabData()
    {
        var contents = new List<LoopContentInfo>();
        // scrollview/contentpoints/cell01/label!! 各エリアが一つのcell!!!
        foreach (var area in this.areaReward)
        {
            // Each tab label is named by area id, which Update parses back.
            var lblObj = UtilComponent.CopyGameObject(this.lblBase.gameObject, this.loopContents.transform, true, area.Key.ToString());
            var lbl = lblObj.GetComponent<UILabel>();
            // ここにエリア名(一話とか
            lbl.SetLabel(Cache.mst.eventMissionAreaData[this.eventId][area.Key].areaName);
            contents.Add(new LoopContentInfo(lblObj, null));
        }
        this.loopContents.Init(contents.ToArray());
    }

    public void OnArrow(Transform transform)
    {
        // 回転中は触れない
        if (this.isProcess || this.loopContents.isPlaying)
        {
            return;
        }
        // The arrow colliders stay disabled after this call. They are re-enabled at the end of the
        // rebuild that follows when Update detects the new area.
        this.ProcessIncrement();
        this.SwitchCollider(false);

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);

        // The strip turns according to the pressed arrow's side: a positive local x calls Next,
        // and any other value calls Preb.
        if (0 < transform.localPosition.x)
        {
            // ここは左右が変わってる
            this.loopContents.Next();
        }
        else
        {
            this.loopContents.Preb();
        }
        // The process lock covers only this call. Input stays blocked afterwards through the
        // disabled colliders and loopContents.isPlaying.
        if(this.isProcess) {
            this.ProcessDecrement();
        }
    }

    /// <summary>
    /// 左右ボタンの回転中は左右クリックを抑止
    /// デフォルトで左右するとき、表示しているタブと戻るべきタブが正しくないので抑止
    /// </summary>
    /// <param name="enabled"></param>
    protected void SwitchCollider(bool enabled)
    {
        // Every entry in bcList is toggled.
        foreach (var col in this.bcList)
        {
            col.enabled = enabled;
        }
    }
}
