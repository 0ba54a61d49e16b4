/*
 * Options for the character sale list. It keeps a filter type and a filtered id list for each tab,
 * seeded for the IDOL and MATERIAL tabs with filter NOT and empty lists. The tab-button
 * constructor overwrites those entries from each button's current value. The tab-type constructor
 * only sets the starting tab, and the seeded entries are kept.
 */
using System.Collections.Generic;
using System.Collections;
using APP = APP_DEFINE;

public class CharaSalePanelDisplayOption : CharaListPanelDisplayOption
{

    public Dictionary<APP_DEFINE.SORT.CARD_TAB_TYPE, APP_DEFINE.SORT.CARD_FILTER_TYPE> filterTypes = new Dictionary<APP_DEFINE.SORT.CARD_TAB_TYPE, APP_DEFINE.SORT.CARD_FILTER_TYPE>()
    {
        {APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL, APP_DEFINE.SORT.CARD_FILTER_TYPE.NOT},
        {APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL,APP_DEFINE.SORT.CARD_FILTER_TYPE.NOT}
    };
    public Dictionary<APP_DEFINE.SORT.CARD_TAB_TYPE, ArrayList> filterProfiledIdsDic = new Dictionary<APP_DEFINE.SORT.CARD_TAB_TYPE, ArrayList>()
    {
        {APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL, new ArrayList() },
        {APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL, new ArrayList()}
    };
    public CharaSalePanelDisplayOption() : base()
	{
	}

    public CharaSalePanelDisplayOption(CharaListTabButtons[] tabButtons)
    {
        foreach(CharaListTabButtons tab in tabButtons)
        {
            // Assigning through the indexer replaces an existing key or adds a new one, so tabs
            // other than IDOL and MATERIAL also get entries. If two buttons share a tab type, the
            // later one wins.
            APP.SORT.CARD_TAB_TYPE key = tab.Value.tabType;
            this.filterTypes[key] = tab.Value.filterType;
            this.filterProfiledIdsDic[key] = tab.Value.charaFilterIds;
        }
    }

	public CharaSalePanelDisplayOption(AppData param)
		: base(param)
	{
	}

    public CharaSalePanelDisplayOption(APP_DEFINE.SORT.CARD_TAB_TYPE charaListTabType)
    {
        // Sets the inherited tabType only. Both filter dictionaries keep their seeded entries.
        this.tabType = charaListTabType;
    }

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.CHARA_SALE; }
    }

	public override string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
    }

    public override BaseCharaListLayer.CHARA_LIST_TYPE charaListType
    {
        get { return BaseCharaListLayer.CHARA_LIST_TYPE.SALE; }
    }

}
