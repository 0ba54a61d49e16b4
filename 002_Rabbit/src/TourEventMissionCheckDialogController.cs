/*
 * Shows one tour-event mission as a single row copied from a template, titled with the mission's
 * area name. The chosen mission id is returned through decideAction. SetData reads the user
 * mission data and the currently selected mission id, where 0 means none. As with the other
 * mission list, the show animation waits until the row has been repositioned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ミッションイベント_報酬確認_モーダル
/// </summary>
public class TourEventMissionCheckDialogController : BaseDialogController
{
    #region member

    public UIScrollView scrollView;
    public UITable tblList;
    public TourEventMissionDataView missionDataViewBase;

    UserEventTourMissionData uMissionData;
    int selectMissionId;
    /// <summary>
    /// {0} receives the tour area's name.
    /// </summary>
    public string strModalTitleFomat = MESSAGE_DEFINE.EVENT.EVENT_TOUR_MISSION_TITLE;
    [Multiline]
    public string strFormatMissionChange = MESSAGE_DEFINE.EVENT.EVENT_TOUR_MISSION_CHANGE;

    List<TourEventMissionDataView> dataViewList = new List<TourEventMissionDataView>();

    #endregion

    #region Path

    public override string PrefabName { get { return "TourEventMissionCheckDialog"; } }

    #endregion
    public override DialogController SetData(params object[] args)
    {
        uMissionData = GetArgs<UserEventTourMissionData>(0, args);
        selectMissionId = GetArgs<int>(1, args);
        return this;
    }

    #region Flow

    protected override void ViewActionPrep()
    {
        var mMissionData = uMissionData.mTourMissionData;
        var mTourArea = Cache.mst.eventTourAreaData[mMissionData.eventId][mMissionData.tourAreaId];
        UtilComponent.SetLabel(lblTitle, string.Format(strModalTitleFomat, mTourArea.areaName));

        CreateMissionListData();
        ViewPreped();
    }

    protected override void ViewActionWillApper()
    {
        StartCoroutine(CreatePosition());
        base.ViewActionWillApper();
    }

    /// <summary>
    /// Left empty so that the base animation runs at the end of CreatePosition.
    /// </summary>
    public override void PlayShowAnimation()
    {
    }

    private void CreateMissionListData()
    {
        var parts = UtilComponent.CopyGameObject(missionDataViewBase.gameObject, tblList.transform);
        var dataView = parts.GetComponent<TourEventMissionDataView>();
        dataView.Init(uMissionData);
        dataView.InitBtn(dataView.buttonComponent, SetMission);
        dataView.ViewWillApper();
        dataViewList.Add(dataView);
    }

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

    private void SetMission(BaseDataView baseDataView)
    {
        var _dataView = baseDataView as TourEventMissionDataView;
        var mMissionData = _dataView.mMissionData;
        // Confirmation is needed only when a different mission is already selected. With 4
        // selected, tapping 9 asks first. With 0 or 9 selected, it proceeds at once.
        if (selectMissionId != 0 && selectMissionId != mMissionData.tourMissionId)
        {
            DialogManager.Show<ButtonStandardDialogController>()
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                .SetMessage(strFormatMissionChange)
                .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.NONE, (object[] _) =>
                {
                    // decideAction is called without a null check, so callers must set it before a
                    // row is tapped.
                    decideAction(new object[] { mMissionData.tourMissionId});
                    Hide();
                });
        }
        else
        {
            decideAction(new object[] { mMissionData.tourMissionId});
            Hide();
        }
    }
    #endregion
}
