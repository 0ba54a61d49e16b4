/// <summary>
/// Fills two labels with the cached user's paid coin and free paid coin counts, each formatted with
/// the shop unit string, then marks the view prepared.
/// </summary>
public class PaidCoinViewModalController : ModalController 
{
		public UILabel paidCoin;
		public UILabel freePaidCoin;

		protected override void ViewActionPrep ()
		{
				UtilComponent.SetLabel (paidCoin, string.Format (MESSAGE_DEFINE.MODAL.SHOP_UNIT, Cache.user.param.paidCoin));
				UtilComponent.SetLabel (freePaidCoin, string.Format (MESSAGE_DEFINE.MODAL.SHOP_UNIT, Cache.user.param.freePaidCoin));
				ViewPreped ();
		}
}
