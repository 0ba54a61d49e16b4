/*
 * Shows a single obtained bingo item with the event's button image. The display option opens the
 * get-item prefab and stores the item, plus the event id when it is built from a bingo list entry.
 * The controller loads that event's button image, labels the item view and asks the text table to
 * reposition.
 */
using UnityEngine;

public class EventBingoGetItemModalDisplayOption : ModalDisplayOption {
	public int eventId { get; protected set; }
	public ItemApiData itemData { get; protected set; }

	/// <summary>
	/// The bingo list entry is stored as the item data itself, so it serves both as the event id
	/// source and as the shown item.
	/// </summary>
	public EventBingoGetItemModalDisplayOption(MstEventBingoListData getItemData) : base(PREFAB_PATH.MODAL.EVENT_BINGO_GET_ITEM_MODAL) {
		this.eventId = getItemData.eventId;
		this.itemData = getItemData;
	}

	/// <summary>
	/// Here eventId stays 0, so the button image path is formatted with 0.
	/// </summary>
	public EventBingoGetItemModalDisplayOption(ItemApiData itemData) : base(PREFAB_PATH.MODAL.EVENT_BINGO_GET_ITEM_MODAL) {
		this.itemData = itemData;
	}
}

public class EventBingoGetItemModalController : ModalController {
	public ItemInfoDataView itemInfoDataView;
	public UITable textTable;
	public GameImageView modalButtonImage;
	public UILabel lblSubText;

	protected override void ViewActionPrep() {
		EventBingoGetItemModalDisplayOption modalOpt = modalDispOpt as EventBingoGetItemModalDisplayOption;

		// Without this option type the modal is still marked prepared, so display goes on with
		// nothing filled in.
		if(modalOpt == null) {
			ViewPreped();
			return;
		}

		//PopupButtonの画像
		if(modalButtonImage != null) {
			modalButtonImage.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.NORMAL_BUTTON_BG], modalOpt.eventId), false);
		}

		itemInfoDataView.SetItemLabel(modalOpt.itemData);

		if(textTable != null) {
			textTable.repositionNow = true;
		}
		ViewPreped();
	}
}
