/*
 * OnVoice downloads the ACB file strAddAcb and, once the download completes, binds it as a
 * temporary ACB and plays the cue strPlayCueName.
 */
using UnityEngine;

public class DebugLevelMeterPanelController : PanelController
{
	public string strAddAcb = "VOICE_0001.acb";
	public string strPlayCueName = "na_1_2";

	public void OnVoice ()
	{
		ResourceDownLoad rl = new ResourceDownLoad(delegate(AccessKeeper ak){
			AppMgrs.criAtom.AddAcbFile(strAddAcb, AppCriAtom.BIND_TYPE.TEMP);
			AppMgrs.audio.PlayVoice(strPlayCueName);
		});
		rl.AddAcb(strAddAcb, AppCriAtom.BIND_TYPE.TEMP, true);
		AppMgrs.access.AccessKeeperSet(rl, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}
}
