/*
 * Pins unlock notice. SetData loads the unlocked pin's image from the int id in the first
 * argument, and the Android back key acts as the decide button.
 */
using UnityEngine;

/// <summary>
/// ピンズ解放ダイアログ.
/// </summary>
public class PinsUnlockDialogController : BaseDialogController {
	public override string Path { get { return "Prefabs/Dialog/PinsUnlockDialog"; } }

	public GameImageView pinsImage = null;

	//-------------------------------------------------

	public override DialogController SetData(params object[] args) {
		// 対象となるピンズのID
		this.pinsImage.LoadItemImage(this.GetArgs<int>(0, args));

		return this;
	}

	//-------------------------------------------------

	public override void OnAndroidBackButton() {
		//何かボタンが押されたら戻る処理
		OnDecideButton();
	}
}
