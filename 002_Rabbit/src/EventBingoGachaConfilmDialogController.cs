/*
 * Confirms an event bingo gacha roll, showing the gacha with the player's event item and the total
 * number of items the chosen rolls will use.
 */
using UnityEngine;

public class EventBingoGachaConfilmDialogController : BaseDialogController
{
    /// <summary>
    /// ガチャ情報受け取り
    /// </summary>
    public MstEventBingoGachaData gachaData
    {
        get;
        private set;
    }

    /// <summary>
    /// ユーザーデータ受け取り
    /// </summary>
    public UserEventItemData eventItemData
    {
        get;
        private set;
    }

    /// <summary>
    /// 何回ガチャを引けるか
    /// </summary>
    public int count
    {
        get;
        private set;
    }

    /// <summary>各種表示</summary>
    public EventGachaDataView gachaDataView;

    /// <summary>アイテム使用数</summary>
    public UILabel lblUseItemCount;

    /// <summary>プレハブ名</summary>
    public override string PrefabName { get { return "EventBingoGachaConfilmDialog"; } }

    /// <summary>
    /// Arguments are the gacha master data, the player's item data and the roll count, in that
    /// order; the same array is then handed to the base SetData.
    /// </summary>
    public override DialogController SetData(params object[] args)
    {
        this.gachaData = GetArgs<MstEventBingoGachaData>(0, args);
        this.eventItemData = GetArgs<UserEventItemData>(1, args);
        this.count = GetArgs<int>(2, args);

        return base.SetData(args);
    }

    protected override void ViewActionWillApper()
    {
        if(this.gachaDataView != null)
        {
            this.gachaDataView.InitGachaDataView(this.gachaData, this.eventItemData, null, null);
        }
        
        // The cost label multiplies the per-roll item count by the number of rolls, so 5 items per
        // roll and 3 rolls show ×15.
        UtilComponent.SetLabel(this.lblUseItemCount, string.Format("×{0}", this.gachaData.useItemQuantity * count));
        base.ViewActionWillApper();
    }
}
