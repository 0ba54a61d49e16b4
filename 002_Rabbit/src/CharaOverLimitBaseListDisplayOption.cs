/// <summary>
/// Options for the over-limit base-character list. It inherits the character-list options and
/// overrides the panel id, its title and the OVERLIMIT list type.
/// </summary>
public class CharaOverLimitBaseListDisplayOption : CharaListPanelDisplayOption
{
	public CharaOverLimitBaseListDisplayOption() : base()
	{
	}

	public CharaOverLimitBaseListDisplayOption(AppData param)
		: base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get { return APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_BASE_LIST; }
	}

	public override string Title
	{
		get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
	}

	public override BaseCharaListLayer.CHARA_LIST_TYPE charaListType
	{
		get { return BaseCharaListLayer.CHARA_LIST_TYPE.OVERLIMIT; }
	}
}
