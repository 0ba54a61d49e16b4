/*
 * A plain message dialog for the run game whose close button and Android back key both run the
 * cancel handler.
 */
using UnityEngine;


public class RunGameMessageDialog : BaseDialogController
{
	public override string Path
	{
		get { return "Prefabs/Dialog/RunGame/RunGameMessageDialog"; }
	}

	public override void OnCloseButton()
	{
		OnCancelButton();
	}

	/// <summary>
	/// Androidの場合、Backキー押下
	/// </summary>
	public override void OnAndroidBackButton()
	{
		OnCancelButton();
	}
}
