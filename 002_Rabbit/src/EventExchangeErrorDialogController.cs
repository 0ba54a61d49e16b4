/*
 * Tells the player an exchange cannot be made, showing the item texture from argument 0 and a cost
 * label built from arguments 1 and 2.
 */
using UnityEngine;


/// <summary>
/// イベント交換所 交換できないことを伝えるダイアログ.
/// </summary>
public class EventExchangeErrorDialogController : BaseDialogController
{
	[SerializeField] 
	private UITexture uiTexture;
	[SerializeField] [DisplayName ( "コスト" )] 
	private UILabel costLabel;

	public override string Path {
		get
		{
			return "Prefabs/Dialog/Event/EventExchangeErrorDialog";
		}
	}

	// セットアップ初期化
	public override DialogController SetData(params object[] args)
	{
		this.uiTexture.mainTexture 	= this.GetArgs<Texture>(0, args);
		var maxCost     = this.GetArgs<int>(1, args);
		// The label uses colour markup to show the current cost in red, then a slash and the
		// maximum, for example 3/10 with the 3 in red.
		var currentCost = this.GetArgs<int>(2, args);

		// 消費量/残量
		costLabel.SetLabel ( "[FF0000]"+currentCost+"[-]/"+maxCost );

		return this;
	}


	// 準備をする
	protected override void ViewActionPrep()
	{
		// タイトル
		lblTitle.SetLabel ( MESSAGE_DEFINE.EVENT.EVENT_UNABLE_EXCHANGE );

		ViewPreped();
	}
}
