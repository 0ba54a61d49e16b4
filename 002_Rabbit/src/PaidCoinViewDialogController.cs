/// <summary>
/// 有償・無償魔法石の所持数ダイアログ
/// </summary>
public class PaidCoinViewDialogController : BaseDialogController
{
	public UILabel paidCoin;
	public UILabel freePaidCoin;

	public override string Path
	{
		get { return "Prefabs/Dialog/PaidCoinViewDialog"; }
	}

	protected override void ViewActionWillApper()
	{
		// Both counts are read from the cached user params, so they show whatever was last loaded
		// into Cache.user, formatted through SHOP_UNIT before handing on to the base class.
		UtilComponent.SetLabel(paidCoin, string.Format(MESSAGE_DEFINE.MODAL.SHOP_UNIT, Cache.user.param.paidCoin));
		UtilComponent.SetLabel(freePaidCoin, string.Format(MESSAGE_DEFINE.MODAL.SHOP_UNIT, Cache.user.param.freePaidCoin));
		base.ViewActionWillApper();
	}
}
