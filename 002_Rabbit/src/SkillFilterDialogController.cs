/*
 * Shows a dialog of skill-type filter buttons for one filter type, marking the types already in
 * the passed list. SetData loads the id-to-name map for the filter type and copies the selection.
 * ViewActionPrep sets the labels and mask, then rebuilds the buttons. Each click adds or removes
 * that type and updates the mask. The done button sends the list to decideAction with true. The
 * off button clears the list and sends it with false, then hides the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillFilterDialogController : BaseDialogController
{
    public UIGrid gridFilterButtonParent;

    #region ラベル
    //選択が0個の場合用のマスク
    public GameObject objMask;
    //ラベル名
    public UILabel lblOffFilter;
    public UILabel lblOnFilter;
    #endregion

    int filterType;
    public System.Func<List<int>, bool, bool/*pulsFlg*/> doAction;

    IDictionary<int, string> skillTypeData = new Dictionary<int, string>();
    List<int> selectSortTypes = new List<int>();

    public override string Path { get { return "Prefabs/Dialog/SortFilter/SkillFilterDialog"; } }

    public override DialogController SetData(params object[] args)
    {
        var _filterType = GetArgs<int>(0, args);
        skillTypeData.Clear();
        skillTypeData = Cache.mst.GetSkillTypeData(_filterType);
        // Copies the passed list, so the caller's list is untouched until decideAction receives
        // the dialog's own list.
        selectSortTypes = new List<int>(GetArgs<List<int>>(1, args));
        return this;
    }

    protected override void ViewActionPrep()
    {
        UtilComponent.SetLabel(lblTitle, MST_MESSAGE.FILTER.SKILL_FILTER_TITLE);
        UtilComponent.SetLabel(lblOffFilter, MST_MESSAGE.FILTER.FILTER_BUTTON);
        UtilComponent.SetLabel(lblOnFilter, MST_MESSAGE.FILTER.FILTER_BUTTON);
        // The mask is active only while no type is selected. OnFilterButton re-evaluates it after
        // every toggle.
        UtilComponent.SetActive(objMask, selectSortTypes.Count == 0);
        CreateFiterButton();
        ViewPreped();
    }

    void CreateFiterButton()
    {
        // Clears earlier buttons first, so preparing the dialog again does not duplicate them.
        UtilComponent.DestroyChildren(gridFilterButtonParent.gameObject);
        foreach (var data in skillTypeData)
        {
            var filterButton = PrefabBehaviour.Load<SkillFilterButtonDataView>(PREFAB_PATH.PARTS.FILTER.SKILL_FILTER_BUTTON_VIEW, gridFilterButtonParent.transform, data.Value);
            // Each button is named after and labelled with the type's display name. It starts
            // selected if its key is already in selectSortTypes.
            filterButton.Init(data.Key, data.Value, selectSortTypes.Contains(data.Key));
            filterButton.InitBtn(filterButton.buttonComponent, OnFilterButton);
            filterButton.ViewWillApper();
        }
        gridFilterButtonParent.Reposition();
    }

    public void OnFilterButton(BaseDataView data)
    {
        var filterData = data as SkillFilterButtonDataView;
        var filterType = filterData.filterType;
        // Adds the type when the button reports it is not selected and removes it otherwise, so
        // isSelect is read as the state before this click.
        if (!filterData.isSelect)
        {
            selectSortTypes.Add(filterType);
        }
        else
        {
            // List.Remove drops only the first matching entry and does nothing if the type is
            // absent.
            selectSortTypes.Remove(filterType);
        }
        UtilComponent.SetActive(objMask, selectSortTypes.Count == 0);
    }

    public void OnDoneButton()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        // Sends the dialog's own list, with true, before hiding.
        if (decideAction != null) decideAction(selectSortTypes, true);
        Hide();
    }

    public void OnOffButton()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
        // Cleared before the callback, so the receiver gets an empty list along with false.
        selectSortTypes.Clear();
        if (decideAction != null) decideAction(selectSortTypes, false);
        Hide();
    }
}
