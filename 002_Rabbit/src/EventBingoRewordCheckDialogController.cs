/*
 * Lists the rewards for one selected character from the event's character select data. OnDone
 * hands that character id to decideAction and hides the dialog.
 */
using UnityEngine;

public class EventBingoRewordCheckDialogController : EventDialogController
{
    /// <summary>
    /// アイテム情報表示部分
    /// </summary>
    public UITable tableRewordParent;
    public GameObject itemInfoDataViewCopy;

    private int selectCharaId;

    #region implemented abstract members of BaseDialogController
    public override string PrefabName
    {
        get
        {
            return "EventBingoCharaRewordCheckDialog";
        }
    }

    public override DialogController SetData(params object[] args)
    {
        // Only argument 1 is read here; the base SetData receives all arguments.
        selectCharaId = GetArgs<int>(1, args);
        return base.SetData(args);
    }

    protected override void ViewActionPrep()
    {
        var selectMstData = Cache.mst.eventCharaSelect[this.eventId];

        var parent = this.tableRewordParent.transform;
        // selectCharaId must be a key of rewardDic for this event. Each reward becomes a copy of
        // the template, named by its itemName.
        var rewordItems = selectMstData.rewardDic[this.selectCharaId];
        for (var i = 0; i < rewordItems.Count; i++)
        {
            var itemdata = rewordItems[i];
            var obj = UtilComponent.CopyGameObject(this.itemInfoDataViewCopy, parent, true, itemdata.itemName);

            var itemInfo = obj.GetComponent<ItemInfoDataView>();
            itemInfo.SetItemLabel(itemdata);
        }

        // The table is repositioned once after all copies exist, so they are laid out together
        // before ViewPreped.
        this.tableRewordParent.Reposition();
        ViewPreped();
    }
    #endregion

    public void OnDone()
    {
        if (this.decideAction != null)
        {
            this.decideAction.Invoke(this.selectCharaId);
        }

        this.Hide();
    }
}
