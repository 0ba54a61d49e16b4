/// <summary>
/// ライブカリブレーションパネル.
/// </summary>
public class TutorialCalibrationPanelDisplayOption : PanelDisplayOption
{
	/// <summary>
	/// True only when the constructor was given a map that holds an "isBacked" key; the
	/// parameterless constructor always leaves it false.
	/// </summary>
	public bool isPlayedCalibration { get; private set; }
	public TutorialCalibrationPanelDisplayOption()
	{
		this.isPlayedCalibration = false;
	}

	public TutorialCalibrationPanelDisplayOption(AppData appData) : base(appData)
	{
		if (appData != null)
		{
			AppDataDump.DumpData(appData);
		}
		isPlayedCalibration = false;
		// Only the key's presence counts: its value is never read, so "isBacked" set to false
		// still marks calibration as played.
		if (appData != null && appData.IsMap && appData.ContainsKey("isBacked") == true)
		{
			isPlayedCalibration = true;
		}
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get { return APP_DEFINE.PANEL_ID.TUTORIAL_CALIBRATION; }
	}

	public override APP_DEFINE.BGM_ID BgmId
	{
		get	{ return APP_DEFINE.BGM_ID.ADV_DEFAULT; }
	}
}
