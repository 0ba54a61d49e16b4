/// <summary>
/// Options for the list that cards are moved to from storage. It inherits the character-list
/// options and overrides the panel id, its title and the MOVE_TO_LIST type.
/// </summary>
public class CharaStorageMoveToListPanelDisplayOption : CharaListPanelDisplayOption
{
	public CharaStorageMoveToListPanelDisplayOption() : base()
	{
	}

	public CharaStorageMoveToListPanelDisplayOption(AppData param)
		: base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get { return APP_DEFINE.PANEL_ID.CHARA_MOVE_TO_LIST; }
	}

	public override string Title
	{
		get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
	}

	public override BaseCharaListLayer.CHARA_LIST_TYPE charaListType
	{
		get { return BaseCharaListLayer.CHARA_LIST_TYPE.MOVE_TO_LIST; }
	}
}
