/// <summary>
/// Base options for the synthesis top panels. It sets panel id CHARA_POWERUP_TOP, looks up the
/// title by that id, and allows returning from file download. The arousal, power-up and over-limit
/// top options derive from it.
/// </summary>
public class CharaSynthesisTopDisplayOption : PanelDisplayOption
{

	public CharaSynthesisTopDisplayOption() : base()
	{
	}

	public CharaSynthesisTopDisplayOption(AppData param)
		: base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get { return APP_DEFINE.PANEL_ID.CHARA_POWERUP_TOP; }
	}

	public override string Title
	{
		get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
	}

	public override bool CanBackFromFileDownload
	{
		get { return true;}
	}
}
