/*
 * Carries what the character detail panel needs to show one character: owned card data when there
 * is one, a ViewCharaData built for display, an optional brooch list, and flags that hide the
 * image or the lock. Each constructor fills a different subset of these fields. The
 * ViewCharaData-based constructor leaves userCharaData null and always hides the lock. BgmId
 * reports DEFAULT until SetBgmID replaces it.
 */
using System.Collections.Generic;


public class CharaDetailPanelDisplayOption : PanelDisplayOption
{
    private APP_DEFINE.BGM_ID _bgmId = APP_DEFINE.BGM_ID.DEFAULT;

    public UserCharaData userCharaData;

    public ViewCharaData viewCharaData;

    public List<UserBroochData> userBroochDataList;

    /// <summary>
    /// Only the ViewCharaData constructor sets this. The other constructors leave it false.
    /// </summary>
    public bool isHideCharaImage { get; private set; }
    public bool isHideLock;

	public CharaDetailPanelDisplayOption() : base()
	{
	}

	public CharaDetailPanelDisplayOption(UserCharaData userCharaData,List<UserBroochData> userBroochDataList = null,bool isHideLock = false)
    {
        this.userCharaData = userCharaData;
        this.userBroochDataList = userBroochDataList;
	    // userCharaData must not be null here, because its master data and secret flag build the
	    // view data.
	    this.viewCharaData = new ViewCharaData(userCharaData.mstChara, userCharaData.isSecret);
	    this.isHideLock = isHideLock;
	}

    public CharaDetailPanelDisplayOption(string charaUniqueId, bool isHideLock = false)
    {
        // Looks the card up in the user cache by its unique id. This constructor leaves the brooch
        // list null.
        userCharaData = Cache.user.chara[charaUniqueId];
        viewCharaData = new ViewCharaData(userCharaData.mstChara, userCharaData.isSecret);
        this.isHideLock = isHideLock;
    }

    public CharaDetailPanelDisplayOption(ViewCharaData charaData, bool isHideCharaImage = false, List<UserBroochData> broochDataList = null)
    {
        this.userCharaData = null;
        this.viewCharaData = charaData;
        this.userBroochDataList = broochDataList;
        this.isHideCharaImage = isHideCharaImage;
        // There is no owned card on this path, so the lock is hidden whatever the caller passes.
        this.isHideLock = true;
    }

	public CharaDetailPanelDisplayOption(AppData param)
		: base(param)
	{
	}

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.CHARA_DETAIL; }
    }

    public override APP_DEFINE.BGM_ID BgmId
    {
        get { return _bgmId; }
    }

    public override bool CanBackFromFileDownload
    {
        get { return true; }
    }
    
    /// <summary>
    /// 外から再生したいBGMIDを指定する
    /// </summary>
    public void SetBgmID(APP_DEFINE.BGM_ID setBgmId)
    {
        // The BgmId override returns this stored value, so call this before the panel reads BgmId.
        _bgmId = setBgmId;
    }

    public override string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
    }

    /// <summary>
    /// Virtual so that subclasses can change it. The long-tap detail options return false. Here it
    /// is always true.
    /// </summary>
    public virtual bool isSaleBtnActive
    {
        get { return true; }
    }
}
