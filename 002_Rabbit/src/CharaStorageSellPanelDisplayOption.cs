/*
 * Options for selling from storage. It keeps a single filter type and a single filtered id list,
 * both taken only from the IDOL tab button. It also declares its own tabType property and backing
 * field.
 */
using System.Collections;
using APP = APP_DEFINE;

public class CharaStorageSellPanelDisplayOption : CharaListPanelDisplayOption
{
    public CharaStorageSellPanelDisplayOption() : base()
    {
    }

    public CharaStorageSellPanelDisplayOption(CharaListTabButtons[] tabButtons)
    {
        foreach (CharaListTabButtons tab in tabButtons)
        {
            // Non-IDOL tabs are skipped. If several IDOL buttons exist, the values of the last one
            // remain.
            if (!tab.Value.tabType.Equals(APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL))
            {
                continue;
            }
            this.filterType = tab.Value.filterType;
            this.filteredProfileIdList = tab.Value.charaFilterIds;
        }
    }

    public CharaStorageSellPanelDisplayOption(AppData param)
        : base(param)
    {
    }

    public CharaStorageSellPanelDisplayOption(APP_DEFINE.SORT.CARD_TAB_TYPE charaListTabType)
    {
        this.tabType = charaListTabType;
    }

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.CHARA_STORAGE_SELL; }
    }

    public override string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
    }

    public override BaseCharaListLayer.CHARA_LIST_TYPE charaListType
    {
        get { return BaseCharaListLayer.CHARA_LIST_TYPE.STORAGE_SELL; }
    }

    /// <summary>
    /// Hides the base class's tabType. The value set by this type's constructor is read only
    /// through a reference of this type.
    /// </summary>
    internal APP.SORT.CARD_TAB_TYPE tabType
    {
        get { return cardTabType; }
        set { cardTabType = value; }
    }

    public APP_DEFINE.SORT.CARD_FILTER_TYPE filterType;

    /// <summary>
    /// Starts as an empty list. The tab-button constructor replaces it with the IDOL button's list
    /// when one is found.
    /// </summary>
    public ArrayList filteredProfileIdList = new ArrayList();

    private APP_DEFINE.SORT.CARD_TAB_TYPE cardTabType;
}
