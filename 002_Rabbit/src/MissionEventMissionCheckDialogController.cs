/*
 * Lists the missions of one event map as copies of a template view. From the list the user can
 * choose a mission to progress, release the current selection, or unlock a mission early by
 * spending items. SetData fills in the map, the content dictionary keyed by mission id, the
 * selected mission ids and the area chip. ViewActionPrep sets the title and release button and
 * builds the rows. ViewActionWillApper starts CreatePosition, which lays the rows out before
 * running the base show animation. Results go back through addEndAction, releaseEndAction and
 * consumeMissionAction, which callers assign.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ミッションイベント_報酬確認_モーダル
/// </summary>
public class MissionEventMissionCheckDialogController : BaseDialogController
{
	#region member

	public UIScrollView scrollView;
	public UITable tblList;
	public MissionEventUnlockDataView missionDataViewBase;
    public GameObject objReleaseMissionButton;
	[Multiline] public string strFormatMissionChange;

    IDictionary<int, UserEventMissionContentData> uContentDatas;
    UserEventMissionMapData uMapData;

    public Action<int> addEndAction;
    public Action releaseEndAction;
    public Action<int, bool> consumeMissionAction;

    public MissionEventAreaChipDataView areaChip;
    public string strFormatAreaName = "{0}";
    public string strFormatMapName = "{0}";
    public string strModalTitleFomat = "{0} {1}";

    List<MissionEventUnlockDataView> dataViewList = new List<MissionEventUnlockDataView>();
    List<int> selectMissionIds = new List<int>();

    #endregion

    #region Path

    public override string PrefabName { get { return "MissionEventMissionCheckDialog"; } }

    #endregion
    public override DialogController SetData( params object[] args ) {
        uMapData						= GetArgs< UserEventMissionMapData >( 0, args );
        uContentDatas = GetArgs<IDictionary<int, UserEventMissionContentData>>(1, args);
        selectMissionIds = GetArgs<List<int>>(2, args);
        areaChip = GetArgs<MissionEventAreaChipDataView>(3, args);
        return this;
    }

    #region Flow

    protected override void ViewActionPrep()
    {
        // The title joins the formatted area and map names. With the default formats, area "A" and
        // map "B" give "A B".
        var areaName = Cache.mst.eventMissionAreaData[uMapData.mMapData.eventId][uMapData.mMapData.areaId].GetAreaName(strFormatAreaName);
        var mapName = uMapData.mMapData.GetMapName(strFormatMapName);
        UtilComponent.SetLabel(lblTitle, string.Format(strModalTitleFomat, areaName, mapName));
        // The release button is hidden first and shown only if some content is selected and not
        // yet cleared.
        UtilComponent.SetActive(objReleaseMissionButton, false);
        foreach (var pair in uContentDatas)
        {
            if (pair.Value.isSelect && pair.Value.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR)
            {
                UtilComponent.SetActive(objReleaseMissionButton, pair.Value.isSelect);
                break;
            }
        }
            

        CreateMissionListData();
        ViewPreped();
    }

    protected override void ViewActionWillApper()
    {
        StartCoroutine(CreatePosition());
        base.ViewActionWillApper();
    }

    /// <summary>
    /// Left empty so that the base show animation runs only at the end of CreatePosition, after
    /// layout.
    /// </summary>
    public override void PlayShowAnimation()
    {
    }

    private void CreateMissionListData()
    {
        foreach(var content in uContentDatas)
        {
            var missionContent = content.Value;
            // Each copy is parented under tblList. The template is hidden after the loop, so only
            // the copies remain visible.
            var parts = UtilComponent.CopyGameObject(missionDataViewBase.gameObject, tblList.transform);
            var dataView = parts.GetComponent<MissionEventUnlockDataView>();
            dataView.Init(missionContent, SelectMission, SelectConsumeMission);
            dataView.ViewWillApper();
            dataViewList.Add(dataView);
        }
        UtilComponent.SetActive(missionDataViewBase, false);
    }

    /// <summary>
    /// Waits for each row's own reposition, then repositions the table, resets the scroll and plays
    /// the animation. Each step is one frame apart so that every step works from updated sizes.
    /// </summary>
    IEnumerator CreatePosition()
    {
        foreach (var dataView in dataViewList)
        {
            yield return StartCoroutine(dataView.Repositions());
        }
        yield return null;
        tblList.Reposition();
        yield return null;
        scrollView.ResetPosition();
        yield return null;
        base.PlayShowAnimation();
    }

    private void SelectMission(BaseDataView baseDataView)
    {
        var _dataView = baseDataView as MissionEventUnlockDataView;
        var mContentData = _dataView.mContentData;
        AddEndAction(mContentData.missionId);
    }

    /// <summary>
    /// 選んだコンテンツを進捗更新
    /// </summary>
    private void AddEndAction(int missionId)
    {
        // Confirmation is asked only when some mission is already selected, the tapped one is not
        // among them, and it is not cleared. Example: with [5] selected, tapping an uncleared 7
        // asks first. Tapping 5, or tapping anything with the list empty, proceeds at once.
        if (!selectMissionIds.Contains(missionId) && selectMissionIds.Count != 0 && uContentDatas[missionId].missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR)
        {
            DialogManager.Show<ButtonStandardDialogController>()
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                .SetMessage(strFormatMissionChange)
                .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.NONE, (object[] _) => { addEndAction(missionId); });
        }
        else
        {
            // On the direct path the current dialog is hidden before the callback runs. On the
            // confirm path only the callback runs.
            DialogManager.Hide();
            addEndAction(missionId);
        }
    }

    /// <summary>
    /// 選んだコンテンツを解除
    /// </summary>
    public void OnReleaseMission()
    {
        // Without a release callback nothing happens, and the dialog stays open.
        if (releaseEndAction != null)
        {
            releaseEndAction();
            Hide();
        }
    }

    /// <summary>
    /// 先行解放
    /// </summary>
    /// <param name="baseDataView"></param>
    private void SelectConsumeMission(BaseDataView baseDataView)
    {
        // Taps are ignored while the dialog is busy processing.
        if (IsProcess(false, true, true, true)) return;
        var _dataView = baseDataView as MissionEventUnlockDataView;
        var mContentData = _dataView.mContentData;
        EventUnlockApiData unlockData = null;
        // Only the first entry of missionContent is used. unlockData stays null if that dictionary
        // is empty.
        foreach (var pair in mContentData.missionContent)
        {
            unlockData = pair.Value;
            break;
        }

        // Consuming closes every dialog and then passes true. Moving to the live passes false and
        // leaves the dialogs open.
        Action consumeAction = () =>
        {
            DialogManager.HideAll();
            consumeMissionAction(mContentData.missionId, true);
        };
        Action moveLiveAction = () =>
        {
            consumeMissionAction(mContentData.missionId, false);
        };
        // The mission counts as "other" when it is not among the currently selected ids.
        var isSelectOtherMission = !selectMissionIds.Contains(mContentData.missionId);
        // The prefab is loaded from the event's asset bundle, and the dialog is shown in the load
        // callback.
        AssetBundleManager.Instance.LoadPrefab(APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(uMapData.eventId),
                                                UtilFile.GetPrefabName<MissionEventConsumeCheckDialogController>(),
                                                (prefab) =>
                                                {
                                                    // The argument order matches the consume dialog's
                                                    // SetData indices, with the open-date flag last at
                                                    // index 4.
                                                    DialogManager.Show<MissionEventConsumeCheckDialogController>(prefab).SetData(unlockData, isSelectOtherMission,
															consumeAction, moveLiveAction, Cache.mst.mstEventData[uMapData.eventId].isOpenDate)
                                                        .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL);
                                                });
    }

    #endregion
}
