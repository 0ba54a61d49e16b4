/*
 * When pressed, asks the linked OtoMarkerAlphaTo to SetAppear with 0.8.
 */
using UnityEngine;

public class OtoTuningTapButton : MonoBehaviour {
	public OtoMarkerAlphaTo animAlpha = null;

	public void PushButtonEffect() {
		animAlpha.SetAppear(0.8f);
	}
}
