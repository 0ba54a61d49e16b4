/// <summary>
/// Options for the power-up material list. It inherits the character-list options and overrides the
/// panel id, its title and the MATLIST list type.
/// </summary>
public class CharaPowerUpMatListDisplayOption : CharaListPanelDisplayOption
{
	public CharaPowerUpMatListDisplayOption() : base()
	{
	}

	public CharaPowerUpMatListDisplayOption(AppData param)
		: base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get { return APP_DEFINE.PANEL_ID.CHARA_POWERUP_MAT_LIST; }
	}

	public override string Title
	{
		get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
	}

	public override BaseCharaListLayer.CHARA_LIST_TYPE charaListType
	{
		get { return BaseCharaListLayer.CHARA_LIST_TYPE.MATLIST; }
	}
}
