using UnityEngine;

/// <summary>
/// チューニング演奏の終了時に、続けるか終えるかを尋ねるダイアログ.
/// Same behaviour as the pause menu, loaded from a different resource path.
/// </summary>
public class OtoTuningDialog : OtoPauseMenu {

	public override string Path {
		get {
			return "OtoItems/Dialog/DialogTuning";
		}
	}
}
