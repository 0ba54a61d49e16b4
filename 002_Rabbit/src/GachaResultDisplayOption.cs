/*
 * Display settings for the gacha result panel, which also carry the result data: the chosen gacha,
 * isMultiple, the panel id, SP gained, current SP, extra items and the characters obtained. The
 * panel has no header, footer or back button, keeps the header and footer, plays the default BGM
 * and takes its title from the panel-name table.
 */
using System.Collections.Generic;
using static APP_DEFINE;

/// <summary>
/// ガチャ結果オプション
/// </summary>
public class GachaResultDisplayOption : PanelDisplayOption
{
    public GachaData selectGachaData;
    public int isMultiple;
    public int gachaPanelId;

    public int getSP;
    public int currentSP;
    public List<ItemApiData> additionalItemList;

    public UserCharaData[] getUserCharaDataList;

    public GachaResultDisplayOption() : base()
    {

    }

    public GachaResultDisplayOption(AppData param) : base(param)
    {

    }

    public override PANEL_ID PanelId
    {
        get
        {
            return PANEL_ID.GACHA_RESULT;
        }
    }

    public override BGM_ID BgmId
    {
        get
        {
            return BGM_ID.DEFAULT;
        }
    }

    public override string Title
    {
        get
        {
            return MST_MESSAGE.PANEL_NAME_DICT[PanelId];
        }
    }

    public override bool ActiveBackButton
    {
        get
        {
            return false;
        }
    }


    public override bool HasHeader
    {
        get
        {
            return false;
        }
    }


    public override bool HasFooter
    {
        get
        {
            return false;
        }
    }

    public override bool KeepHeaderAndFooter
    {
        get
        {
            return true;
        }
    }
}
