/*
 * Shows the items of the box that follows the current step of a box gacha when that box is reset.
 * SetData stores the gacha data and the current step id. ViewActionPrep finds the step after that
 * one, loads its item list and sets the title and message. CreateList then clones the template
 * view once per item under the grid before ViewPreped is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventBoxGachaResetDialogController : BaseDialogController 
{
    //----------------------------------------
    // Inspector に置いてあるやつ
    //----------------------------------------

    [SerializeField]
    private UIGrid grid;

    [SerializeField]
    [DisplayName("リストアイテム")] 
    private EventBoxGachaItemDataView original;


    //----------------------------------------
    // フィールド
    //----------------------------------------

    private List<MstEventBoxGachaItemData> dispItemList;
    private MstEventBoxGachaData gachaData;
    private int stepId;

    public override string Path 
    {
        get
        {
            return "Prefabs/Dialog/Event/EventBoxGachaResetDialog";
        }
    }

    //----------------------------------------
    // メソッド
    //---------------------------------------- 

    public override DialogController SetData(params object[] args) {
        // Argument 0 is the gacha master data and argument 1 the current step id; both must be set
        // before ViewActionPrep runs.
        this.gachaData = this.GetArgs<MstEventBoxGachaData>(0, args);
        this.stepId    = this.GetArgs<int>             (1, args);
        return this;
    }

    protected override void ViewActionPrep() {
        
        // The current step is looked up only to read its nextStepId, so the list shown belongs to
        // the next step, not the current one. When the current step is not found, dispItemList is
        // left unset and CreateList adds nothing.
        var mstStep = Cache.mst.GetEventBoxGachaStep(this.gachaData.id, this.stepId);
        if (mstStep != null) 
        {
            mstStep = Cache.mst.GetEventBoxGachaStep(this.gachaData.id, mstStep.nextStepId);
            this.dispItemList = Cache.mst.GetEventBoxGachaItemList(mstStep.eventBoxGachaDataId);
        }

        this.lblTitle.SetLabel(MST_MESSAGE.BOX_GACHA.RESET_MODAL_TITLE);
        this.lblMessage.SetLabel(MST_MESSAGE.BOX_GACHA.RESET_MODAL_MESSAGE);

        CreateList();

        ViewPreped();
    }

    protected override void ViewActionWillApper() 
    {
        base.ViewActionWillApper();
    }

    private void CreateList()
    {
        if (dispItemList == null) return;
        // Sorts in place by orderNo, lowest first, so orders 3, 1, 2 become 1, 2, 3 and the clones
        // are added to the grid in that order.
        dispItemList.Sort((a, b) => a.orderNo - b.orderNo);

        foreach (var item in dispItemList)
        {
            // Each item gets its own copy of the template view parented to the grid, with 0 passed
            // as the second SetData argument.
            var obj = Syrobex.ObjectManager.Instantiate(this.original.gameObject, this.grid.transform);
            var view = obj.GetComponent<EventBoxGachaItemDataView>();
            view.SetData(item, 0);
            view.ViewWillApper();
        }
    }

    private void InitItemDataView(PrefabBehaviour prefabComponent, object data)
    {
        var view = prefabComponent as EventBoxGachaItemDataView;
        view.SetData(data as MstEventBoxGachaItemData, 0);
        view.ViewWillApper();
    }
}
