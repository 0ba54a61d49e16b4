/*
 * Display settings for the gacha direction panel: a fixed panel id and BGM, a title taken from the
 * panel-name table, header and footer hidden but kept, and the back button off. The public fields
 * carry the chosen gacha, the isMultiple value and the gacha panel id to that panel.
 */
using static APP_DEFINE;

/// <summary>
/// ガチャ結果オプション
/// </summary>
public class GachaDirectionDisplayOption : PanelDisplayOption
{
    public GachaData selectGachaData;
    public int isMultiple;
    public int gachaPanelId;

    public GachaDirectionDisplayOption() : base()
    {

    }

    public GachaDirectionDisplayOption(AppData param) : base(param)
    {

    }

    public override PANEL_ID PanelId
    {
        get
        {
            return PANEL_ID.GACHA_DIRECTION;
        }
    }

    public override string Title
    {
        get
        {
            return MST_MESSAGE.PANEL_NAME_DICT[PanelId];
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

    public override BGM_ID BgmId
    {
        get
        {
            return BGM_ID.GACHA_AUDIENCE;
        }
    }

    public override bool ActiveBackButton
    {
        get
        {
            return false;
        }
    }
}
