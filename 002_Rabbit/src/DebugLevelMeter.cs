/*
 * Each frame after Start, reads the CRI Atom bus analyzer for bus intBusNo and fills the left and
 * right meter textures from peak levels 0 and 1.
 */
using UnityEngine;

public class DebugLevelMeter : ContentsBehaviour
{
	public int intBusNo;
	public UITexture texMeterLeft;
	public UITexture texMeterRight;

	private bool isInit;

	public string strDpBusSetting = "DspBusSetting_0";

	void Start ()
	{
		isInit = true;
	}

	void Update ()
	{
		if (isInit)
		{
			BusUpdate();
		}
	}

	void BusUpdate ()
	{
		CriAtomExAsr.BusAnalyzerInfo info = CriAtom.GetBusAnalyzerInfo(intBusNo);
		texMeterLeft.fillAmount = info.peakLevels[0];
		texMeterRight.fillAmount = info.peakLevels[1];
	}
}
