/// <summary>
/// Describes the splash page: it has the SPLASH page id and a new SplashPanelDisplayOption as its
/// first panel, and the AppData constructor ignores its argument.
/// </summary>
public class SplashPageDisplayOption: PageDisplayOption {

    public SplashPageDisplayOption() { }

    public SplashPageDisplayOption(AppData appData) {
    }

    public override APP_DEFINE.PAGE_ID PageId {
        get { return APP_DEFINE.PAGE_ID.SPLASH;}
    }

    public override PanelDisplayOption FirstPanelDisplayOption {
        get {return new SplashPanelDisplayOption(); }
    }

}
