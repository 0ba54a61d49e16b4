/// <summary>
/// Character-list panel settings for DEBUG_TRAST, with a fixed Japanese title and a back button,
/// and declaring charaListType as LIST.
/// </summary>
public class DebugGiftTrastPanelDisplayOption : CharaListPanelDisplayOption
{
    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.DEBUG_TRAST; } }
    public override string Title { get { return "信頼度付与"; } }
    public override bool ActiveBackButton { get { return true; } } 
    public virtual BaseCharaListLayer.CHARA_LIST_TYPE charaListType { get { return BaseCharaListLayer.CHARA_LIST_TYPE.LIST; } }
}
