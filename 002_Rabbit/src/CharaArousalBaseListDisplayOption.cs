/// <summary>
/// Options for the arousal base-character list panel. It inherits the character-list options and
/// overrides only the panel id, the title looked up by that id, and the AROUSAL list type.
/// </summary>
public class CharaArousalBaseListDisplayOption : CharaListPanelDisplayOption
{
	public CharaArousalBaseListDisplayOption() : base()
	{
	}

	public CharaArousalBaseListDisplayOption(AppData param)
		: base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.CHARA_AROUSAL_BASE_LIST; }
    }

	public override string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
    }
    public override BaseCharaListLayer.CHARA_LIST_TYPE charaListType
    {
        get { return BaseCharaListLayer.CHARA_LIST_TYPE.AROUSAL; }
    }
}
