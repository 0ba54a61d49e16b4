/*
 * Detail panel options for the long-tap view. It takes the same character data as the regular
 * detail options. The header and footer are shown by default and can be switched with SetFrame,
 * and the sale button is always off.
 */
using System.Collections.Generic;


public class CharaLongTapDetailPanelDisplayOption : CharaDetailPanelDisplayOption
{
    /// <summary>
    /// These are public, so callers can set them directly as well as through SetFrame.
    /// </summary>
    public bool _isHeader = true;
    public bool _isFooter = true;

	public CharaLongTapDetailPanelDisplayOption() : base()
	{
	}

	public CharaLongTapDetailPanelDisplayOption(UserCharaData userCharaData,List<UserBroochData> userBroochDataList = null,bool isHideLock = false)
        :base(userCharaData, userBroochDataList, isHideLock)
    {

    }

    /// <summary>
    /// Passes only the view data, so the base hides the lock, leaves the image shown and leaves the
    /// brooch list null.
    /// </summary>
    public CharaLongTapDetailPanelDisplayOption(ViewCharaData viewCharaData)
        :base(viewCharaData)
    {

    }

	public CharaLongTapDetailPanelDisplayOption(AppData param)
		: base(param)
	{
	}

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.CHARA_LONG_TAP_DETAIL; }
    }

    public override bool HasHeader
    {
        get { return _isHeader; }
    }

    public override bool HasFooter
    {
        get { return _isFooter; }
    }

    public override string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
    }
    
    /// <summary>
    /// HasHeader and HasFooter just return these fields, so call this before the panel reads them.
    /// </summary>
    public void SetFrame(bool isHeader, bool isFooter)
    {
        _isHeader = isHeader;
        _isFooter = isFooter;
    }

    public override bool isSaleBtnActive
    {
        get { return false; }
    }
}
