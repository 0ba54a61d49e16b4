/*
 * Shows the name, comment and image of the one item passed to SetData. An SP item shows fixed SP
 * text and a special icon in place of the image. Any other item is looked up by itemId in the
 * arousal item master data, which supplies its name, comment and image. Close and back both run
 * cancelAction, then hide.
 */
using Rabbit.Data.RabbitNote;

using UnityEngine;

public class ItemDetailDialogController : BaseDialogController
{
	#region Dialog base methods.
	public override string Path {
		get { return "Prefabs/Dialog/ItemDetailDialog"; }
	}

	public override DialogController SetData(params object[] args) {
		this.itemData = GetArgs<ItemData>(0, args);
		return this;
	}
	#endregion

	[SerializeField] UILabel lblItemName;
	[SerializeField] GameImageView imgItem;
	[SerializeField] GameObject objSpIcon;
	[SerializeField] UILabel lblItemComment;

	ItemData itemData;

	protected override void ViewActionWillApper()
	{
		if (itemData.isSp) {
			UtilComponent.SetLabel (lblItemName, MST_MESSAGE.RABBIT_NOTE.SP);
			UtilComponent.SetLabel (lblItemComment, MST_MESSAGE.RABBIT_NOTE_SP_COMMENT);
		} else {
			var data = Cache.mst.arousalItem [itemData.itemId];
			UtilComponent.SetLabel (lblItemName, data.name);
			UtilComponent.SetLabel (lblItemComment, data.comment);
			imgItem.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_AROUSAL;
			imgItem.LoadItemImage (data.itemId);
		}
			
		// Exactly one of the SP icon and the item image is visible.
		objSpIcon.SetActive (itemData.isSp);
		imgItem.gameObject.SetActive (!itemData.isSp);

		base.ViewActionWillApper();
	}

	#region Dialog Button Event
	public override void OnCloseButton() {
		if(cancelAction != null) {
			cancelAction();
		}
		Hide();
	}

	public override void OnAndroidBackButton ()
	{
		OnCloseButton ();
	}
	#endregion

}
