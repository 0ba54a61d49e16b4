/// <summary>キャラ一覧パネル表示オプション</summary>
using System;
using APP = APP_DEFINE;

/// <summary>
/// Base options for the character list panels. Subclasses override PanelId and charaListType, which
/// defaults to LIST.
/// </summary>
public class CharaListPanelDisplayOption : PanelDisplayOption
{
	public CharaListPanelDisplayOption() :base()
	{
	}

	public CharaListPanelDisplayOption(AppData param) : base(param)
	{
	}

    /// <summary>
    /// Records the list type of the panel the caller came from. The parameterless base constructor
    /// runs implicitly.
    /// </summary>
    public CharaListPanelDisplayOption(BaseCharaListLayer.CHARA_LIST_TYPE prevPanelListType)
    {
        this.prevPanelListType = prevPanelListType;
    }
	
	public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.CHARA_LIST; }
    }

	public override string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
    }

	public virtual BaseCharaListLayer.CHARA_LIST_TYPE charaListType
	{
		get { return BaseCharaListLayer.CHARA_LIST_TYPE.LIST; }
	}

	public System.Action runBtn;

	public override bool HasBackAction
	{
		get { return true; }
	}

	public override bool CanBackFromFileDownload
    {
        get { return true; }
    }

	/// <summary>
	/// False unless set. The scenario formation options set it to true.
	/// </summary>
	public bool FromLive{ get; set; }
	public BaseCharaListLayer.CHARA_LIST_TYPE prevPanelListType;

    /// <summary>
    /// Wraps the private cardTabType, which holds the enum's default value until a caller sets it.
    /// </summary>
    public APP.SORT.CARD_TAB_TYPE tabType
    {
        get { return cardTabType; }
        set { cardTabType = value; }
    }
    private APP_DEFINE.SORT.CARD_TAB_TYPE cardTabType ;
	
}
