/// <summary>
/// メドレーイベントのページオプション
/// </summary>
public class MedleyEventDisplayOption : EventDisplayOption
{
    public MedleyEventDisplayOption(int eventId) : base(eventId) { }

    public MedleyEventDisplayOption(AppData appData) : base(appData) { }

    public override APP_DEFINE.PAGE_ID PageId { get { return APP_DEFINE.PAGE_ID.MEDLEY_EVENT; } }

    /// <summary>
    /// The page opens on the medley top panel, built for the same eventId this option holds.
    /// </summary>
    public override PanelDisplayOption FirstPanelDisplayOption
    {
        get
        {
            return new EventMedleyTopPanelDisplayOption(eventId);
        }
    }
}

/// <summary>
/// イベントTOP
/// </summary>
public class EventMedleyTopPanelDisplayOption : EventTopPanelDisplayOption
{
    public EventMedleyTopPanelDisplayOption() : base(0) { }

    public EventMedleyTopPanelDisplayOption(int eventId) : base(eventId) { }

    public EventMedleyTopPanelDisplayOption(AppData param) : base(param) { }

    /// <summary>
    /// Assigns the medley top panel id first, then lets the base class do its own handling of
    /// eventId.
    /// </summary>
    protected override void SetPanelId(int eventId)
    {
        _panelId = APP_DEFINE.PANEL_ID.EVENT_MEDLEY_TOP;
        base.SetPanelId(eventId);
    }
}

/// <summary>
/// メドレー選曲
/// </summary>
public class EventMedleyMusicSelectPanelDisplayOption : EventPanelDisplayOptionBase
{
    private APP_DEFINE.PANEL_ID _panelId = APP_DEFINE.PANEL_ID.EVENT_MEDLEY_MUSIC_SELECT;

    public EventMedleyMusicSelectPanelDisplayOption(int eventId) : base(eventId)
    {
        this.eventId = eventId;
    }

    /// <summary>
    /// MedleyEventTopPanelController.OnMusic uses this constructor to pass on the top screen's API
    /// data. Only this constructor sets eventApiData; the other two leave it at its default null.
    /// </summary>
    public EventMedleyMusicSelectPanelDisplayOption(int eventId, MedleyTopEventApiData eventApiData)
    {
        this.eventId = eventId;
        this.eventApiData = eventApiData;
    }

    public EventMedleyMusicSelectPanelDisplayOption(AppData param) : base(param)
    {
        SetPanelId(eventId);
    }

    public override APP_DEFINE.PANEL_ID PanelId { get { return _panelId; } }

    public MedleyTopEventApiData eventApiData { get; private set; }

    public override string Title { get { return "セットリスト選曲"; } }

    public override bool HasBackAction { get { return true; } }

    public override APP_DEFINE.BGM_ID BgmId { get { return APP_DEFINE.BGM_ID.CONTINUE; } }

    private void SetPanelId(int eventId)
    {
        _panelId = APP_DEFINE.PANEL_ID.EVENT_MEDLEY_MUSIC_SELECT;
    }
}

/// <summary>
/// メドレー協力者選択
/// </summary>
public class MedleyFriendSelectPanelDisplayOption : LiveFriendSelectPanelDisplayOption
{
    public bool isFrame;
    /// <summary>
    /// The base always receives BGM NONE and false; the caller's bgmId is stored afterwards through
    /// setBgmId, and isFrame defaults to false.
    /// </summary>
    public MedleyFriendSelectPanelDisplayOption(APP_DEFINE.BGM_ID bgmId = APP_DEFINE.BGM_ID.NONE, bool isFrame = false) : base(APP_DEFINE.BGM_ID.NONE, false)
    {
        setBgmId = bgmId;
        this.isFrame = isFrame;
    }

    /// <summary>
    /// When rebuilt from AppData, isFrame is read from the "isFrame" key if present and otherwise
    /// stays false; the stored value must be a boxed bool for the cast to succeed.
    /// </summary>
    public MedleyFriendSelectPanelDisplayOption(AppData param) : base(param)
    {
        if (param.ContainsKey("isFrame"))
        {
            isFrame = (bool)param["isFrame"];
        }
    }


    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.EVENT_MEDLEY_FRIEND_SELECT; } }

    /// <summary>
    /// A framed panel reports both a header and a footer; an unframed one reports neither.
    /// </summary>
    public override bool HasHeader { get { return isFrame; } }

    public override bool HasFooter { get { return isFrame; } }

    public override bool HasBackAction { get { return true; } }
}

/// <summary>
/// メドレーデッキ選曲
/// </summary>
public class MedleyDeckSelectPanelDisplayOption : LiveDeckSelectPanelDisplayOption
{
    public bool isFrame;
    /// <summary>
    /// Same pattern as the friend select option, except that the base receives true instead of
    /// false as its second argument.
    /// </summary>
    public MedleyDeckSelectPanelDisplayOption(APP_DEFINE.BGM_ID bgmId = APP_DEFINE.BGM_ID.NONE, bool isFrame = false) : base(APP_DEFINE.BGM_ID.NONE, true)
    {
        setBgmId = bgmId;
        this.isFrame = isFrame;
    }

    /// <summary>
    /// As with the friend select option, isFrame comes from the "isFrame" key only when that key
    /// exists.
    /// </summary>
    public MedleyDeckSelectPanelDisplayOption(AppData param) : base(param)
    {
        if (param.ContainsKey("isFrame"))
        {
            isFrame = (bool)param["isFrame"];
        }
    }

    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.EVENT_MEDLEY_DECK_SELECT; } }

    public override bool HasHeader { get { return isFrame; } }

    public override bool HasFooter { get { return isFrame; } }
}
