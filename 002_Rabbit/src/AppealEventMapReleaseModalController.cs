/*
 * Fills a map-release modal from the map master data held in the display option. A map that opens
 * by item shows the item layout, and any other map shows the appeal-point layout; the two are
 * never shown together. In the item layout, one condition view is cloned from a template into the
 * condition table for each needed item. In the point layout, a single clone goes under the point
 * target. After that the template is hidden, and OnRelease closes every modal before it runs the
 * option's handler.
 */
using UnityEngine;

public class AppealEventMapReleaseModalController : ModalController
{
    #region UnitySerializeField

    [SerializeField]
    AppealEventMapReleaseConditionView _conditionViewBase;

    [SerializeField]
    UITable _tbCondition;


    [SerializeField, Header("ImteOpen")]
    GameObject _objItemOpen;

    [SerializeField]
    UITable _tbItemDataView;

    [SerializeField]
    GameObject _objShadow;

    [SerializeField]
    UILabel _lblItemOpenDate;

    [SerializeField]
    UILabel _lblItemDescription;


    [SerializeField, Header("PtOpen")]
    GameObject _objAppealOpen;

    [SerializeField]
    Transform _trConditionTarget;

    [SerializeField]
    UILabel _lblPtOpenDate;

    [SerializeField]
    UILabel _lblPtDescription;

    #endregion

    #region Field
    AppealEventMapReleaseModalDisplayOption _targetDispOpt;

    public string _strFormatWarningOpenDate = "MM/dd HH:mm";

    [SerializeField]
    [Multiline]
    string _strFormatOepnDate = "{0}以降";

    [SerializeField]
    [Multiline]
    string _strFormatOepnAppealPoint = "を達成するとこで開放されます。";

    [SerializeField]
    [Multiline]
    string _strFormatOepnItem = "を消費するとこで開放できます。";


    [SerializeField]
    string _strFormatItemCondition = "{0}/{1}";

    [SerializeField]
    string _strFormatAppealCondition = "{0:#,0}/{1:#,0}";

    #endregion

    #region Method

    protected override void ViewActionPrep()
    {
        // The cast result is kept in a field because OnRelease later calls the handler on the same
        // option.
        _targetDispOpt = modalDispOpt as AppealEventMapReleaseModalDisplayOption;

        // The date is formatted once and then placed into the {0} of _strFormatOepnDate, so both
        // layouts show the same open-date text.
        var openDate = _targetDispOpt._mstMapData.openDate.ToString(_strFormatWarningOpenDate);
        var isOpenItem = _targetDispOpt._mstMapData.isReleaseUseItem;

        UtilComponent.SetActive(_objItemOpen, isOpenItem);
        UtilComponent.SetActive(_objAppealOpen, !isOpenItem);


        if (isOpenItem)
        {
            // The shadow shows exactly when _isPossibleRelease is false.
            UtilComponent.SetActive(_objShadow, !_targetDispOpt._isPossibleRelease);
            UtilComponent.SetLabel(_lblItemOpenDate, string.Format(_strFormatOepnDate, openDate));
            UtilComponent.SetLabel(_lblItemDescription, _strFormatOepnItem);

            // Each entry's Key indexes Cache.mst.eventItem, and its Value is passed to InitItem
            // together with the "{0}/{1}" format.
            foreach (var item in _targetDispOpt._mstMapData.needItemData)
            {
                var view = CreateReleaseCondition(_tbCondition.transform);
                view.InitItem(_strFormatItemCondition, item.Value, Cache.mst.eventItem[item.Key]);
                view.ViewWillApper();
            }
        }
        else
        {
            UtilComponent.SetLabel(_lblPtOpenDate, string.Format(_strFormatOepnDate, openDate));
            UtilComponent.SetLabel(_lblPtDescription, _strFormatOepnAppealPoint);

            var view = CreateReleaseCondition(_trConditionTarget);
            view.InitPt(_strFormatAppealCondition, _targetDispOpt._currentAppealPt, _targetDispOpt._mstMapData);
            view.ViewWillApper();
        }


        // This runs after either branch has made its copies, so only the clones stay visible and
        // the template never shows as an extra row.
        UtilComponent.SetActive(_conditionViewBase, false);

        base.ViewActionPrep();
    }
    /// <summary>
    /// Copies the template's GameObject under the given parent and returns the condition view
    /// component on the copy.
    /// </summary>
    AppealEventMapReleaseConditionView CreateReleaseCondition(Transform target)
    {
        var obj = UtilComponent.CopyGameObject(_conditionViewBase.gameObject, target, true, null);
        return obj.GetComponent<AppealEventMapReleaseConditionView>();
    }

    public void OnRelease()
    {
        // Modals are hidden before the handler runs, so any modal the handler opens is not closed
        // by this hide.
        AppMgrs.scene.HideAllModal();
        _targetDispOpt.CallEventHandler();
    }

    #endregion
}
