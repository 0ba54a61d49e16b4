/*
 * Shows one character filter name as a row that can be toggled on and off. Init stores the filter
 * id, the starting state and the callback, then paints the mark. Each tap plays a sound, flips the
 * state, repaints, and reports the filter id and new state to the callback.
 */
using System;
using UnityEngine;

public class GalleryCharaNameDataView : BaseDataView
{
    public GameObject objSelectMark;
    public UISprite selectLineSprite;
    public UILabel labelText;

    private bool isSelect = false;

    private int filterId;
    private Action<int, bool> selectAction;

    public void Init(MstCharaFilterData mstFilterData, bool isSelect, Action<int, bool> selectAction)
    {
        this.filterId = mstFilterData.charaFilterId;
        this.isSelect = isSelect;
        this.selectAction = selectAction;

        UtilComponent.SetLabel(labelText, mstFilterData.name);
        ChangeMark(isSelect);

        return;
    }

    public void OnCharaName()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);

        this.isSelect = !this.isSelect;
        ChangeMark(this.isSelect);

        // selectAction is invoked without a null check, so Init must run before the row can be
        // tapped.
        this.selectAction(this.filterId, this.isSelect);

        return;
    }

    private void ChangeMark(bool isSelect)
    {
        if (isSelect == true)
        {
            UtilComponent.SetActive(this.objSelectMark, true);
            this.selectLineSprite.color = APP_DEFINE.COLOR.colorSortSelect;
        }
        else
        {
            UtilComponent.SetActive(this.objSelectMark, false);
            // Deselected rows hide the mark and return the line sprite to white.
            this.selectLineSprite.color = APP_DEFINE.COLOR.white;
        }
        return;
    }
}
