/*
 * Shows a dialog of character filter toggles ordered by sortNo, starting from a copy of the
 * selection passed in. Each toggle reports back through OnFilterName, which adds or removes the id
 * in selectIds and shows the mask only while nothing is selected. The apply button hides the
 * dialog and passes selectIds to decideAction. The off button hides it and calls decideAction with
 * no selection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharaFilterDialogController : BaseDialogController
{
    public GameObject objMask;
    public UIGrid nameGrid;
    public UIScrollView scrollView;
    //ラベル名
    public UILabel lblOffFilter;
    public UILabel lblOnFilter;


    private ArrayList selectIds;

    public override string Path { get { return "Prefabs/Dialog/SortFilter/CharaFilterDialog"; } }

    public override DialogController SetData(params object[] args)
    {
        // Copies the caller's list, so toggling here changes only the dialog's own list until it
        // is handed back.
        selectIds = new ArrayList(GetArgs<ArrayList>(0, args));
        return this;
    }

    protected override void ViewActionPrep()
    {
        var filterNameList = CreateFilterList();
        foreach (var mst in filterNameList)
        {
            var nameData = PrefabBehaviour.Load<GalleryCharaNameDataView>(PREFAB_PATH.PARTS.GALLERY.CHARA_NAME_VIEW, nameGrid.transform);

            //レイヤー対応
            if(nameGrid.transform!=null)nameData.gameObject.SetLayer(nameGrid.transform.gameObject.layer);
            // A toggle starts selected when its charaFilterId is already in selectIds.
            // OnFilterName is the callback that keeps selectIds in step.
            nameData.Init(mst,selectIds.Contains(mst.charaFilterId), OnFilterName);
            nameData.ViewWillApper();
        }

        // Runs once after every name view has been added, so the grid lays out the full set in one
        // pass.
        nameGrid.Reposition();
        //一つも存在していなかったらmaskを押せるようにする
        UtilComponent.SetActive(objMask, selectIds.Count == 0);
        //悪い使い方をしている、なんで継承元のViewActionPrepより前にボタンに文字いれられんだ
        UtilComponent.SetLabel(lblOffFilter, MST_MESSAGE.FILTER.FILTER_BUTTON);
        UtilComponent.SetLabel(lblOnFilter, MST_MESSAGE.FILTER.FILTER_BUTTON);


        scrollView.ResetPosition();

        ViewPreped();
    }

    List<MstCharaFilterData> CreateFilterList()
    {
        List<MstCharaFilterData> mst = new List<MstCharaFilterData>(Cache.mst.charaFilter.Values);
        // Sorts ascending by sortNo. OrderBy is stable, so entries with equal sortNo keep the
        // enumeration order of the cache's dictionary values.
        return mst.OrderBy(a => a.sortNo).ToList();

    }

    protected override void ViewActionWillApper()
    {
        scrollView.ResetPosition();
        base.ViewActionWillApper();
    }


    //名前を設定
    public void OnFilterName(int filterId,bool isSelect)
    {
        //一つ以上選択されていたらマスクを外す
        if (isSelect)
        {
            selectIds.Add(filterId);
        }
        else
        {
            // ArrayList.Remove compares the boxed ints by value and removes only the first match.
            // It does nothing if the id is absent.
            selectIds.Remove(filterId);
        }

        // Example: deselecting the only selected id drops Count to 0, so the mask becomes active
        // again.
        UtilComponent.SetActive(objMask, selectIds.Count == 0);
    }

    public void OnFilterButton()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        Hide();
        // Passes the dialog's own selectIds list, not a copy.
        decideAction(selectIds);
    }
    public void OffFilterButton()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
        Hide();
        decideAction();
    }

}
