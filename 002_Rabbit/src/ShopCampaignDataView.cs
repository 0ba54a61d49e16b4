/*
 * A shop item cell for campaign offers: Awake wires the info button to a campaign detail dialog,
 * and Init fills the sibling ShopDataView's quantity and price labels, then the campaign image,
 * currency name, amount and remaining-purchase count.
 */
using UnityEngine;



/// <summary>
/// RequireComponent keeps a ShopDataView on the same GameObject; the serialized field must still be
/// assigned to it.
/// </summary>
[RequireComponent(typeof(ShopDataView))]
public class ShopCampaignDataView : BaseDataView
{
	[SerializeField]
	private ShopDataView shopDataView;
	[SerializeField]
	private GameImageView imageView;
	[SerializeField]
	private ButtonComponent infoButton;

	[SerializeField]
	private UILabel lblStone;

	[SerializeField]
	private UILabel lblCount;

	[SerializeField]
	private UILabel lblBonus;

	[SerializeField]
	private UILabel lblLeftCount;

	[SerializeField]
	private GameObject objLeftCount;

	public override void Awake()
	{
		// base.Awake runs before the button is wired.
		base.Awake();
		infoButton.BtnInit(new BtnOption(null, APP_DEFINE.SE_ID.DONE, delegate
		{
			DialogManager.Show<ShopCampaignInfoDialogController>().SetTitle(MST_MESSAGE.SHOP.SHOP_CAMPAIGN_ITEM_DETAIL_TITLE).SetMessage(MST_MESSAGE.SHOP.SHOP_CAMPAIGN_ITEM_DETAIL_TEXT)
				.SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL);
		}), ButtonComponent.Trigger.OnClick);
	}

	public void Init(MstShopData shopData, int leftCount)
	{
		shopDataView.SetItemLabel(shopData);
		imageView.LoadImageName(string.Format("shop/campaign_content_{0}.png", shopData.imageId));
		lblStone.SetLabel(MST_MESSAGE.ITEM.MELODY_STAR_NAME);
		lblCount.SetLabel(string.Format(APP_DEFINE.ITEM.DROP_UNIT_FORMAT[APP_DEFINE.DROP_TYPE.FREE_PAID_COIN], shopData.itemQuantityName));
		lblBonus.SetLabel(MST_MESSAGE.SHOP.SHOP_CAMPAIGN_UNIT);
		lblLeftCount.SetLabel(string.Format(MST_MESSAGE.SHOP.SHOP_CAMPAIGN_LEFT_COUNT, leftCount));
		// The remaining-count group shows only for 1 or more; at 0 it is hidden, although its
		// label is still set.
		objLeftCount.SafeActive(leftCount >= 1);
	}
}
