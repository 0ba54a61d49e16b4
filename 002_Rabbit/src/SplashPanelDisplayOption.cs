/// <summary>
/// Describes the splash panel: it has the SPLASH panel id and SPLASH BGM, shows no header or
/// footer, and the AppData constructor passes its argument to the base.
/// </summary>
public class SplashPanelDisplayOption: PanelDisplayOption {

    public SplashPanelDisplayOption() { }

    public SplashPanelDisplayOption(AppData param) : base(param) {
    }

    public override APP_DEFINE.PANEL_ID PanelId {
        get {return APP_DEFINE.PANEL_ID.SPLASH; }
    }

    public override APP_DEFINE.BGM_ID BgmId {
        get {return APP_DEFINE.BGM_ID.SPLASH;}
    }

    public override bool HasFooter {
        get {return false;}
    }

    public override bool HasHeader {
        get {return false;}
    }
}
