/*
 * Displays one release condition for an appeal event map: either an appeal-point threshold
 * (InitPt) or a required event item count (InitItem). Each call writes a "current / needed" label
 * through a format string supplied by the caller. It colors that label _possibleColor when the
 * condition is met and _defaultColor otherwise, then repositions the table.
 */
using UnityEngine;

public class AppealEventMapReleaseConditionView : PrefabBehaviour {
    [SerializeField]
    private UILabel _lblNeedObject;
    [SerializeField]
    private UILabel _lblCurrentCondition;
    [SerializeField]
    private GameImageView _eventItemView;
    [SerializeField]
    private UITable _tbCondition;

    [SerializeField]
    private Color _defaultColor;
    [SerializeField]
    private Color _possibleColor;

    public void InitPt(string strFormatAppealPt, int currentAppealPt, MstEventAppealMapData mstMapData) {
        // Point conditions have no item, so the item image is hidden here and shown again only by
        // InitItem.
        UtilComponent.SetActive(_eventItemView, false);

        UtilComponent.SetLabel(_lblNeedObject, MESSAGE_DEFINE.EVENT.APPEAL_POINT);
        // The format receives the current value as {0} and the needed value as {1}.
        UtilComponent.SetLabel(_lblCurrentCondition, string.Format(strFormatAppealPt, currentAppealPt, mstMapData.needAppealPt));

        // Equal counts as met, e.g. 500 current against 500 needed gets _possibleColor.
        if (currentAppealPt >= mstMapData.needAppealPt) {
            _lblCurrentCondition.color = _possibleColor;
        }
        else {
            _lblCurrentCondition.color = _defaultColor;
        }
        _tbCondition.Reposition();
    }

    public void InitItem(string strFormatItem, int needItemCount, MstEventItemData mstEventItemData) {
        UtilComponent.SetActive(_eventItemView, true);

        _eventItemView.LoadImageName(mstEventItemData.imageUrl, false);
        UtilComponent.SetLabel(_lblNeedObject, mstEventItemData.readName);

        // An item the user has never held has no entry and counts as 0, so needing 3 shows 0
        // against 3 in _defaultColor.
        int currentItemCount = !Cache.user.eventItemHaving.ContainsKey(mstEventItemData.itemId) ? 0 : Cache.user.eventItemHaving[mstEventItemData.itemId].itemCount;
        UtilComponent.SetLabel(_lblCurrentCondition, string.Format(strFormatItem, currentItemCount, needItemCount));

        if (needItemCount <= currentItemCount) {
            _lblCurrentCondition.color = _possibleColor;
        }
        else {
            _lblCurrentCondition.color = _defaultColor;
        }
        // Label text and icon visibility change width, so the table is laid out again after every
        // init.
        _tbCondition.Reposition();
    }
}
