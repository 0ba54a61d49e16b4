/*
 * Display settings for the gacha top panel: no title, back button or currency display, closable,
 * and allowed to go back from a file download, with the gacha-top BGM. It also carries GachaId for
 * the panel to read.
 */
using static APP_DEFINE;

/// <summary>
/// ガチャトップオプション
/// </summary>
public class GachaTopDisplayOption : PanelDisplayOption
{
    /// <summary>
    /// -1 is the value used when no gacha id is given, as in GachaDisplayOption.
    /// </summary>
    public GachaTopDisplayOption(int gachaId = -1)
    {
        GachaId = gachaId;
    }

    public GachaTopDisplayOption(AppData param) : base(param)
    {

    }

    public override PANEL_ID PanelId
    {
        get
        {
            return PANEL_ID.GACHA_TOP;
        }
    }

    public override string Title
    {
        get
        {
            return MST_MESSAGE.PANEL_NAME_DICT[PanelId];
        }
    }

    /// <summary>
    /// タイトルを持つかどうか。
    /// </summary>
    public override bool HasTitle
    {
        get
        {
            return false;
        }
    }

    public override bool ActiveBackButton
    {
        get
        {
            return false;
        }
    }

    public override bool ActiveCurrecy
    {
        get
        {
            return false;
        }
    }

    public override BGM_ID BgmId
    {
        get
        {
            return BGM_ID.GACHA_TOP;
        }
    }

    public override bool IsClosable
    {
        get
        {
            return true;
        }
    }

    public override bool CanBackFromFileDownload
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Set only by the int constructor. The AppData constructor does not set it, so it stays 0
    /// there.
    /// </summary>
    public int GachaId { get; private set; }
}
