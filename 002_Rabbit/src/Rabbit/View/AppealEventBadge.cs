/*
 * Shows the single status badge of an event map. SetBadge hides every badge object, asks the UI
 * data for this map's badge type, and then shows the matching object and labels. _badgeType
 * remembers the last applied type. UpdateBadgeObj uses it to rebuild only on change, and
 * ReplayAnim uses it to restart the switch animation for DATE_AND_POINT.
 */
using UnityEngine;
using Rabbit.Data;
using static APP_DEFINE;

namespace Rabbit.View { 
public class AppealEventBadge : UtilComponent {
    /// <summary>
    /// Clip name played on pointAnim for the DATE_AND_POINT badge.
    /// </summary>
    private const string SWITCH_BADGE_KEY = "SwitchBadge";

    [SerializeField]
    GameObject _openDate;
    [SerializeField]
    string _openDateFormat;
    [SerializeField]
    UILabel _openDateLabel;

    [SerializeField]
    GameObject _appealPoint;
    [SerializeField]
    string _appealPointFormat;
    [SerializeField]
    UILabel _appealPointLabel;

    [SerializeField]
    GameObject _notSelect;
    [SerializeField]
    GameObject _notRelease;
    [SerializeField]
    GameObject _new;
    [SerializeField]
    GameObject _subjectCountObj;
    [SerializeField]
    UILabel _subjectCount;
    [SerializeField]
    GameObject _clear;
    [SerializeField]
    GameObject _complete;

    [SerializeField]
    Animation pointAnim;

    /// <summary>
    /// Holds the enum's default value until the first SetBadge, and after that the type last shown.
    /// </summary>
    EVENT_MAP_BADGE_TYPE _badgeType;

    internal virtual void SetBadge(AppealEventTopUIData apiData, int mapId) {

        UtilComponent.SetActive(_openDate, false);
        UtilComponent.SetActive(_notSelect, false);
        UtilComponent.SetActive(_notRelease, false);
        UtilComponent.SetActive(_new, false);
        UtilComponent.SetActive(_subjectCountObj, false);
        UtilComponent.SetActive(_clear, false);
        UtilComponent.SetActive(_complete, false);
        UtilComponent.SetActive(_appealPoint, false);

        // Checked before _badgeType is overwritten, because only the old value tells whether the
        // switch clip may still be running.
        if (_badgeType == EVENT_MAP_BADGE_TYPE.DATE_AND_POINT && pointAnim != null) {
            pointAnim.Stop();
        }

        _badgeType = apiData.GetMapBadgeType(mapId);

        switch (_badgeType) {
        case EVENT_MAP_BADGE_TYPE.OPEN_DATE:
            UtilComponent.SetActive(_openDate, true);
            string dateText = apiData.GetMapOpenDate(mapId, _openDateFormat);
            UtilComponent.SetLabel(_openDateLabel, dateText);
            break;
        // This branch fills both the date and point labels and plays the switch clip. It does not
        // activate _openDate or _appealPoint itself.
        case EVENT_MAP_BADGE_TYPE.DATE_AND_POINT:
            if (pointAnim != null) {
                pointAnim.Play(SWITCH_BADGE_KEY);
            }
            string dateTextA = apiData.GetMapOpenDate(mapId, _openDateFormat);
            UtilComponent.SetLabel(_openDateLabel, dateTextA);
            // The needed points come from the map's master data, e.g. a needAppealPt of 1000 is
            // passed to _appealPointFormat as {0}.
            int needPointA = apiData.GetUserMapData(mapId)._mstMapData.needAppealPt;
            string pointTextA = string.Format(_appealPointFormat, needPointA);
            UtilComponent.SetLabel(_appealPointLabel, pointTextA);
            break;
        case EVENT_MAP_BADGE_TYPE.APPEAL_POINT:
            UtilComponent.SetActive(_appealPoint, true);
            int needPoint = apiData.GetUserMapData(mapId)._mstMapData.needAppealPt;
            string pointText = string.Format(_appealPointFormat, needPoint);
            UtilComponent.SetLabel(_appealPointLabel, pointText);
            break;
        case EVENT_MAP_BADGE_TYPE.NOT_SELECT:
            UtilComponent.SetActive(_notSelect, true);
            break;
        case EVENT_MAP_BADGE_TYPE.NOT_RELEASE:
            UtilComponent.SetActive(_notRelease, true);
            break;
        case EVENT_MAP_BADGE_TYPE.NEW:
            UtilComponent.SetActive(_new, true);
            break;
        case EVENT_MAP_BADGE_TYPE.SUBJECT_COUNT:
            UtilComponent.SetActive(_subjectCountObj, true);
            // Shows the number of missions in this map that remain, as returned by the UI data.
            int count = apiData.GetRemainMissionCountInMap(mapId);
            UtilComponent.SetLabel(_subjectCount, count.ToString());
            break;
        case EVENT_MAP_BADGE_TYPE.CLEAR:
            UtilComponent.SetActive(_clear, true);
            break;
        case EVENT_MAP_BADGE_TYPE.COMPLETE:
            UtilComponent.SetActive(_complete, true);
            break;
        }
    }

    public void UpdateBadgeObj(AppealEventTopUIData apiData, int mapId) {
        EVENT_MAP_BADGE_TYPE badgeType = apiData.GetMapBadgeType(mapId);
        // When the type is unchanged nothing is reapplied, so label text such as the subject count
        // is not refreshed either.
        if (badgeType == _badgeType) {
            return;
        }
        SetBadge(apiData, mapId);
        return;
    }

    public void ReplayAnim() {
        // Without an Animation component, replay does nothing for any badge type.
        if (pointAnim == null) { return; }
        
        EVENT_MAP_BADGE_TYPE type = _badgeType;
        switch (type) {
        case EVENT_MAP_BADGE_TYPE.DATE_AND_POINT:
            pointAnim.Stop();
            pointAnim.Play(SWITCH_BADGE_KEY);
            break;
        }
    }
}
} //Rabbit.View
