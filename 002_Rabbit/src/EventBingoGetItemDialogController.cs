/*
 * Shows an item obtained in a bingo event. When conversion data is supplied, it shows a
 * converted-item view with a conversion message in place of the normal item info. SetData reads
 * the item and conversion data and passes all arguments on to the base SetData. ViewActionPrep
 * fills the views and then signals readiness with ViewPreped.
 */
using UnityEngine;

public class EventBingoGetItemDialogController : EventDialogController
{
    /// <summary>
    /// アイテム情報表示部分／変換アイテムの場合は非表示にしてるので参照で持っている
    /// </summary>
	public ItemInfoDataView itemInfoDataView = null;
	public UITable textTable = null;
	// 閉じるボタンの背景
	public GameImageView modalButtonImage = null;
	// サブテキスト
	public UILabel lblSubText = null;

    [SerializeField]
    private GameObject itemInfo;

    [SerializeField]
    private ConvertItemDataView convertItemView;

    [SerializeField]
    private UILabel convertMessage;

    public ItemApiData itemData;
    private ConvertItemData convertItemData;

	public override string PrefabName
	{
		get { return "EventBingoGetItemDialog"; }
	}

	/// <summary>
	/// 引数指定
	/// </summary>
	/// <param name="args">
	/// .一つ目にイベントID
	/// .二つ目にアイテム情報
	/// .三つ目に変換アイテム情報
	/// </param>
	public override DialogController SetData(params object[] args)
	{
        // Index 0 is left to the base SetData; indices 1 and 2 are read here.
        itemData = GetArgs<ItemApiData>(1, args);
        convertItemData = GetArgs<ConvertItemData>(2, args);
		return base.SetData(args);
	}

	/// <summary>
	/// 表示前処理.
	/// </summary>
	protected override void ViewActionPrep()
	{
		// 閉じるボタンの画像
		if(this.modalButtonImage != null){
			// The button background path is formatted with this event's id.
			this.modalButtonImage.LoadImageName(
                string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.NORMAL_BUTTON_BG], this.eventId)
			);
		}
		this.itemInfoDataView.SetItemLabel(
            itemData
		);

        // The conversion layout needs both the data and the view; otherwise the plain item info is
        // shown.
        if (convertItemData != null && convertItemView != null)
        {
            convertItemView.Init(convertItemData);
            convertMessage.SetLabel(MST_MESSAGE.ITEM.CONVERT_ITEM_MESSAGE);
            itemInfo.SafeActive(false);
            convertItemView.SafeActive(true);
        }
        else
        {
            itemInfo.SafeActive(true);
            convertItemView.SafeActive(false);
        }
		if(this.textTable != null){
			// Flags the text table to lay out again, since label contents changed above.
			this.textTable.repositionNow = true;
		}
		this.lblTitle.SetLabel(MST_MESSAGE.EVENT.EVENT_REWARD_GET);
		// ViewPreped comes last, after all labels and views are set.
		this.ViewPreped();
	}
}
