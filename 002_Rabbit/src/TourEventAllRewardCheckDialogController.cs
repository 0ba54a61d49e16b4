/*
 * Shows a tour event's rewards per area, with a looping tab strip of area names. ViewActionPrep
 * groups each area's mission rewards from the master, finds the starting tab index, and builds
 * tabs whose object names are area ids. Update reads the tab names under
 * loopContents.contentPoints[1] and rebuilds the reward list when one differs from currentAreaId.
 * isFirst and isSwitching keep Update idle until the first build settles and while any rebuild is
 * settling.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ミッションイベント_報酬確認_モーダル
/// </summary>
public class TourEventAllRewardCheckDialogController : BaseDialogController
{
    public UITable tbMapList;
    public UIScrollView scrollView;
    public Transform trTabParent;
    //Tabのセットアップ
    public LoopContents loopContents;
    //Tabのセットアップ
    public Transform trTabPositonX;
    //trTabParentの親
    public UILabel lblBase;
    protected int currentAreaId;

    private int eventId;
    private TourEventTopApiData apiData;
    protected bool isSwitching;

    public BoxCollider[] bcList = new BoxCollider[5];

    protected bool isFirst = true;

    /// <summary>
    /// The outer key is the area id and the inner key is the mission id, mapped to that mission's
    /// reward list.
    /// </summary>
    private IDictionary<int, IDictionary<int, List<ItemApiData>>> areaMapRewardDict = new Dictionary<int, IDictionary<int, List<ItemApiData>>>();
    
    #region Path

    public override string PrefabName { get { return "TourEventAllRewardCheckDialog"; } }

    #endregion
    public override DialogController SetData(params object[] args) {
        eventId = GetArgs<int>(0, args);
        currentAreaId = GetArgs<int>(1, args);
        apiData = GetArgs<TourEventTopApiData>(2, args);
        return this;
    }
    
    public void Update()
    {
        // Tabs are not checked before the first layout or during a rebuild, so a rebuild is never
        // started in the middle of another.
        if (isFirst || isSwitching)
        {
            return;
        }
        foreach (Transform content in loopContents.contentPoints[1].transform)
        {
            // Tab names must parse as ints. CreateRewardTabData names each copy after its area
            // key, which makes this hold.
            if (currentAreaId != int.Parse(content.name))
            {
                currentAreaId = int.Parse(content.name);
                CreateRewardGroupDataView();
            }
        }
    }

    /// <summary>
    /// 生成処理
    /// </summary>
    protected override void ViewActionPrep() {
        CreateRewardList();

        // index is the position of currentAreaId in userAreaData's enumeration order. Keys 3, 5
        // and 8 with area 8 give 2. If the area is missing, index equals the count.
        var index = 0;
        foreach (var pair in apiData.userAreaData)
        {
            if (pair.Key != currentAreaId)
            {
                index++;
            }
            else
            {
                break;
            }
        }
        loopContents.firstActiveIdx = index;
        CreateRewardTabData();
        ViewPreped();
    }

    protected override void ViewActionWillApper()
    {
        CreateRewardGroupDataView();
    }

    private void CreateRewardList()
    {
        foreach (var pair in apiData.userAreaData)
        {
            var areaId = pair.Key;
            areaMapRewardDict.Add(areaId, new Dictionary<int, List<ItemApiData>>());
            // Every tour mission of the event is scanned for each area, and only those in the area
            // are kept.
            foreach (var missionData in Cache.mst.eventTourMissionData[eventId])
            {
                if (missionData.Value.tourAreaId == areaId)
                {
                    areaMapRewardDict[areaId].Add(missionData.Key, missionData.Value.reward);
                }
            }
        }
    }

    protected void CreateRewardGroupDataView()
    {
        isSwitching = true;
        // The panel and scroll bar are made invisible while rows are replaced. WaitMoldingTime
        // shows them again after layout.
        scrollView.GetComponent<UIPanel>().alpha = 0f;
        scrollView.verticalScrollBar.alpha = 0f;
        UtilComponent.DestroyChildren(tbMapList.gameObject);
        foreach (var rewardGroup in areaMapRewardDict[currentAreaId])
        {
            var prefab = PrefabBehaviour.Load<TourEventRewardGroupDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_TOUR_REWARD_GROUP, tbMapList.transform, "rewardGroup");
            prefab.ViewWillApper();
            // Clear status comes from user mission data, keyed by area and then by mission id.
            var isClear = apiData.userMissionData[currentAreaId][rewardGroup.Key].missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR;
            prefab.CreateRewardData(rewardGroup.Value, isClear: isClear, mMissionData: Cache.mst.eventTourMissionData[eventId][rewardGroup.Key]);
        }

        StartCoroutine(WaitMoldingTime());
    }

    protected IEnumerator WaitMoldingTime()
    {
        // A fixed 0.3 second wait precedes layout. Each later step runs one frame apart.
        yield return new WaitForSeconds(0.3f);

        tbMapList.Reposition();
        yield return null;
        scrollView.ResetPosition();
        yield return null;
        scrollView.GetComponent<UIPanel>().alpha = 1f;
        scrollView.verticalScrollBar.alpha = 1f;
        yield return null;

        // Update may check tabs again once this is cleared, which is before the arrows' colliders
        // come back.
        isSwitching = false;
        yield return null;
        SwitchCollider(enabled: true);
        yield return null;

        // The process count is decremented only if it is still raised at this point.
        if (isProcess)
        {
            ProcessDecrement();
        }
        // The base appear step runs once, after the first list has been laid out.
        if (isFirst)
        {
            isFirst = false;
            base.ViewActionWillApper();
        }
    }


    private void CreateRewardTabData()
    {
        var infos = new List<LoopContentInfo>();
        foreach (var pair in apiData.userAreaData)
        {
            var parts = UtilComponent.CopyGameObject(lblBase.gameObject, loopContents.transform, true, pair.Key.ToString());
            var lblBaes = parts.GetComponent<UILabel>();
            var tourArea = pair.Value.mTourAreaData;
            // Example: area number 2 named X gives the label "#2 X".
            UtilComponent.SetLabel(lblBaes, string.Format("#{0} {1}", tourArea.areaNo, tourArea.areaName));
            infos.Add(new LoopContentInfo(parts));
        }

        loopContents.Init(infos.ToArray());
    }

    public void OnArrow(Transform transform)
    {
        // Arrow taps are ignored while busy or while the tab loop is animating.
        if (isProcess || loopContents.isPlaying)
        {
            return;
        }

        ProcessIncrement();
        // The arrow colliders stay off from here until WaitMoldingTime finishes a rebuild.
        SwitchCollider(false);

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        //右矢印
        if (0 < transform.localPosition.x)
        {
            loopContents.Next();
        }
        else
        {
            loopContents.Preb();
        }
        // The process count is released right after the move starts. The list itself is rebuilt
        // later, when Update sees the new tab.
        if (isProcess)
        {
            ProcessDecrement();
        }
    }

    protected void SwitchCollider(bool enabled)
    {
        foreach (var rayCast in bcList)
        {
            rayCast.enabled = enabled;
        }
    }
}
