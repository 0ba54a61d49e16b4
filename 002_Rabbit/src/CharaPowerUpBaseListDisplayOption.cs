/// <summary>
/// Options for the power-up base-character list. It inherits the character-list options and
/// overrides the panel id, its title and the POWERUP list type.
/// </summary>
public class CharaPowerUpBaseListDisplayOption : CharaListPanelDisplayOption
{
	public CharaPowerUpBaseListDisplayOption() : base()
	{
	}

	public CharaPowerUpBaseListDisplayOption(AppData param)
		: base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get { return APP_DEFINE.PANEL_ID.CHARA_POWERUP_BASE_LIST; }
	}

	public override string Title
	{
		get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
	}

	public override BaseCharaListLayer.CHARA_LIST_TYPE charaListType
	{
		get { return BaseCharaListLayer.CHARA_LIST_TYPE.POWERUP; }
	}
}
