/*
 * Shows an event content reward. The item view is always filled from the reward data, and when
 * conversion data and a convert view are both present, the convert view replaces the item panel.
 * The Android back button behaves like the decide button.
 */
using UnityEngine;

public class EventContentRewardGetDialogConteroller : BaseDialogController 
{
	public ItemInfoDataView itemInfoDataView;
    
	[SerializeField]
	private GameObject itemInfo;

	[SerializeField]
	private ConvertItemDataView convertItemView;

	[SerializeField]
	private UILabel convertMessage;

    private ItemApiData itemData;

    private ConvertItemData convertItemData;

    public override string PrefabName {
        get 
	    {
            return "EventContentRewardGetDialog";
        }
    }

    public override DialogController SetData(params object[] args) 
	{
        // Argument 0 is the reward item and argument 1 optional conversion data; a null conversion
        // shows the plain item panel.
        this.itemData = this.GetArgs<ItemApiData>(0, args);
		this.convertItemData = this.GetArgs<ConvertItemData>(1, args);

        return this;
    }

	protected override void ViewActionPrep()
	{
		this.itemInfoDataView.SetItemLabel(this.itemData, 0);

		// イベント報酬がトレードコードの場合、カード交換ダイアログ表示要請を変換データからおこなう
		if (this.convertItemData != null && this.convertItemView != null)
		{
			this.convertItemView.Init(this.convertItemData);
			this.convertMessage.SetLabel(MST_MESSAGE.ITEM.CONVERT_ITEM_MESSAGE);

			this.itemInfo.SafeActive(false);
			this.convertItemView.SafeActive(true);
		}
		else
		{
			this.itemInfo.SafeActive(true);
			this.convertItemView.SafeActive(false);
		}
		this.ViewPreped();
	}

	public override void OnAndroidBackButton() {
		OnDecideButton();
	}
}
