/*
 * Shows one area of a tour event. Init stores the area and mission data, fills the number and
 * title, and loads the area image. It then calls SetAreaPict, which shows the active flag and the
 * clear or complete icon for the area's status. SetAreaPict and ChangeViewArea can be called again
 * later to refresh the status and the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class TourEventAreaDataView : BaseDataView
{
	[Header("Icon")]
    public GameObject objClear;
    public GameObject objComplete;

    public GameObject objActive;
    public ActiveCheckComponent activeCheckSelect;
    public UILabel lblNumber;
    public UILabel lblTitle;
    public GameImageView areaImageView;

    public UserEventTourAreaData uTourAreaData { get; private set; }
    public IDictionary<int, UserEventTourMissionData> uMissionData { get; private set; }

    public void Init(UserEventTourAreaData uTourAreaData, IDictionary<int, UserEventTourMissionData> uMissionData)
    {
        this.uTourAreaData = uTourAreaData;
        this.uMissionData = uMissionData;

        MstEventTourArea mTourArea = uTourAreaData.mTourAreaData;
        UtilComponent.SetLabel(lblNumber, "#" + mTourArea.areaNo);
        UtilComponent.SetLabel(lblTitle, uTourAreaData.mTourAreaData.areaName);

        if (areaImageView != null)
        {
            // The image name is built from the event id, the area number and a fixed 1.
            string imagePath = string.Format(
                APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.EVENT_TOUR_SS], 
                uTourAreaData.mTourAreaData.eventId,
                uTourAreaData.mTourAreaData.areaNo, 
                1);
            areaImageView.LoadImageName(imagePath, false);
        }

        SetAreaPict();
    }

    public void SetAreaPict()
    {

        UtilComponent.SetActive(this.objActive, this.uTourAreaData.isActive);
        // Both icons are hidden first so a reused view never shows two at once; NOT_SELECT and
        // unlisted statuses leave both hidden.
        UtilComponent.SetActive(this.objClear, false);
        UtilComponent.SetActive(this.objComplete, false);


		switch (uTourAreaData.areaStatus)
        {
            case APP_DEFINE.EVENT.MAP_STATUS.CLEAR: UtilComponent.SetActive(this.objClear, true); break;

            case APP_DEFINE.EVENT.MAP_STATUS.COMPLETE: UtilComponent.SetActive(this.objComplete, true); break;

            case APP_DEFINE.EVENT.MAP_STATUS.NOT_SELECT: break;
        }

		
    }

    public void ChangeViewArea(bool isSelect)
    {
        // Selection is handed to the ActiveCheckComponent, with null as its second argument.
        activeCheckSelect.OnButton(isSelect, null);
    }

}
