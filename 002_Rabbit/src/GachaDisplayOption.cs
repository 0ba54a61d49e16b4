/*
 * Page settings for the gacha page. Its first panel is always a new GachaTopDisplayOption with the
 * default gacha id of -1.
 */
using static APP_DEFINE;

/// <summary>
/// ガチャオプション
/// TOPだけ違うよ
/// </summary>
public class GachaDisplayOption : PageDisplayOption
{
    public GachaDisplayOption() : base()
    {

    }

    public GachaDisplayOption(AppData appData) : base()
    {

    }

    public override PAGE_ID PageId
    {
        get
        {
            return PAGE_ID.GACHA;
        }
    }

    public override PanelDisplayOption FirstPanelDisplayOption
    {
        get
        {
            return new GachaTopDisplayOption();
        }
    }
}
