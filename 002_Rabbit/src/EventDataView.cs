/// <summary>
/// Holds one system info banner record alongside the banner image and labels that show an event
/// entry.
/// </summary>
public class EventDataView : BaseDataView
{
    public SysInfoBannerData mInfoEventData;

    public GameImageView bannerImageView;
    public UILabel lblTitle;
    public UILabel lblMesasge;
    public UILabel lblActionButton;
    public UILabel lblOpenDataTime;
    public UILabel lblCloceDataTime;

    public void Init()
    {
    }
}
