/*
 * Options for the storage list panel. It uses the STORAGE_LIST list type with its own panel id and
 * title. The extra constructor forwards the list type of the panel the caller came from to the
 * base.
 */
using APP = APP_DEFINE;

public class CharaStorageListPanelDisplayOption : CharaListPanelDisplayOption
{
	public CharaStorageListPanelDisplayOption() : base()
	{
	}

	public CharaStorageListPanelDisplayOption(AppData param)
		: base(param)
	{
	}

	public CharaStorageListPanelDisplayOption(BaseCharaListLayer.CHARA_LIST_TYPE prevListType)
		: base(prevListType)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get { return APP_DEFINE.PANEL_ID.CHARA_STORAGE_LIST; }
	}

	public override string Title
	{
		get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
	}

	public override BaseCharaListLayer.CHARA_LIST_TYPE charaListType
	{
		get { return BaseCharaListLayer.CHARA_LIST_TYPE.STORAGE_LIST; }
	}
}
