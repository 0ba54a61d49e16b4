/*
 * Shows one info banner and handles taps on it. Init must run before Start, because Start loads
 * the stored banner id into each assigned image view. A tap first records a tracking event, then
 * plays a sound and passes the info record to SysInfoData.ClickEventBanner.
 */
using UnityEngine;

public class BannerDataView : BaseDataView
{
    public GameImageView shadowImageView;                                // GameImageView              : 影のバナー

    public GameImageView bannerImageView;                               // GameImageView                : バナーの画像

    public GameImageView twBannerShadowImageView;

    public SysInfoData mInfoData;
    public SysInfoBannerData mInfoBannerData;

    public void Start()
    {
        SetInfoBannerImage();
    }

    public void Init(SysInfoBannerData mInfoBannerData)
    {
        this.mInfoBannerData = mInfoBannerData;
        // The info record is looked up in the sysinfo cache by the banner's infoId, so the banner
        // data must refer to a cached entry.
        this.mInfoData = Cache.sysinfo.infoData[mInfoBannerData.infoId];
    }

    private void SetInfoBannerImage()
    {
        // Each of the three image views is optional; unassigned ones are skipped and the others
        // still load.
        if (bannerImageView != null)
        {
            bannerImageView.LoadBannerImage(mInfoBannerData.bannerId);
        }
        if (twBannerShadowImageView != null)
        {
            twBannerShadowImageView.LoadBannerImage(mInfoBannerData.bannerId);
        }
        if (shadowImageView != null)
        {
            shadowImageView.LoadBannerImage(mInfoBannerData.bannerId);
        }
    }

    /// <summary>
    /// バナーがクリックされた時の処理
    /// </summary>
    public void OnBanner()
    {
        TrackUserEvent.TrackSysInfoEvent(false, mInfoData);
        ExecuteBannerDetail();
    }

    /// <summary>
    /// Public, so the detail action can run without the tracking call made in OnBanner.
    /// </summary>
    public void ExecuteBannerDetail()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        SysInfoData.ClickEventBanner(mInfoData);
    }

}
