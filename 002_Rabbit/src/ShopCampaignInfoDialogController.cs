/*
 * Shows a fixed campaign image: SetData ignores its arguments and returns this, and ViewActionPrep
 * runs the base prep first, then loads shop/campaign_dialog.png into the image view.
 */
using UnityEngine;

public class ShopCampaignInfoDialogController : BaseDialogController
{
	#region SerializeField
    [SerializeField] private GameImageView imageView = null;
    
	#endregion

	#region プロパティ

	/// <summary>
	/// パスを取得
	/// </summary>
	/// <value>The path.</value>
	public override string Path
	{
		get { return "Prefabs/Dialog/Shop/CampaignInfoDialog"; }
	}
	#endregion

	#region メソッド
	public override DialogController SetData( params object[] args )
	{
		return this;
	}

	protected override void ViewActionPrep()
	{
		base.ViewActionPrep();
		imageView.LoadImageName("shop/campaign_dialog.png");
	}
	#endregion
}
