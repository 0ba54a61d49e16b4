/// <summary>
/// Shows the shop purchase dialog built from the response's action.open_shop_data node, with a
/// cancel button that plays the cancel sound.
/// </summary>
public class PaidCoinManager : PurchaseManager
{
	public PaidCoinManager() : base()
	{
	}

	public override void ShowPurchaseModal( AppData response, System.Action<bool> purchaseEndAction )
	{
		DialogManager.Show<PurchaseDialogController>()
			.SetData( response[ "action" ][ "open_shop_data" ] )
			.SetCancelButton( MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL)
			;
	}
}
