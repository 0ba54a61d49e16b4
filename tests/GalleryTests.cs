using Xunit;
using static E2E;

/// <summary>
/// End to end through the host program and the stand-in server: the gallery's card list, card detail, photos,
/// idol profiles and panorama, and the PV, each from the host's start.
/// </summary>
public class GalleryTests
{
	/// <summary>
	/// The card gallery sorted by card number and a held card's detail at its max level; the photo a serial
	/// code's mail brings, opened from the album; an open idol's profile and its memo; the panorama from its Home
	/// banner, a group opening the panorama view.
	/// </summary>
	[Fact]
	public void GalleryCardsPhotosProfilesAndPanoramaOpenFromTheMenuAndTheBanner()
	{
		var screens = RunFromHome("tap btnMenu", "settle", "tap menuSerial", "settle", "tap serialCode", "type ALBUM", "tap btnSendCode", "settle",
			"tap MessageDialog/cancelButton", "settle", "tap btnMenu", "settle", "tap menuMail", "settle", "tap btnReadAll", "settle", "tap decideButton", "settle",
			"tap btnMenu", "settle", "tap menuGallery", "settle", "tap sortBtn", "settle", "tap SortButtonDataView_14/buttonComponent", "settle", "screen",
			"tap GalleryCharaDataView_0000000000/pressBtn", "settle", "tap objMaxButton", "settle", "screen",
			"tap btnMenu", "settle", "tap menuPhoto", "settle", "tap GalleryPhotoDataView_5/buttonComponent", "settle", "screen",
			"tap btnMenu", "settle", "tap menuCharaProfile", "settle", "tap mio", "settle", "tap btnMemo", "settle", "screen",
			"tap btnHome", "settle", "tap HomeBannerDataView_7", "settle", "tap GalleryPanoramaGroupDataView/buttonComponent", "settle", "screen");
		Assert.True(screens.Length == 6, string.Join("\n", screens));
		Assert.Contains("lblSortBtnName  \"Number\"", screens[1]);
		Assert.Contains("lblId  \"1001\"", screens[1]);
		Assert.Contains("galleryCardBack  [sprite card_back]", screens[1]);
		Assert.Contains("lblLevel  \"Lv.60\"", screens[2]);
		Assert.Contains("photoImageView  [image photo/photo_0005.png]", screens[3]);
		Assert.DoesNotContain("objNewBadge", screens[3]);
		Assert.Contains("charaText  \"Mio loves to sing.\"", screens[4]);
		Assert.Contains("objPhotoArea  (button)", screens[5]);
	}

	/// <summary>
	/// The PV from its Home banner; the download warning with the PV's banner, refused once, then accepted:
	/// the movie plays and its dialog closes at its end; a second play needs no download.
	/// </summary>
	[Fact]
	public void PvIsDownloadedOncePlaysToItsEndAndItsDialogCloses()
	{
		var screens = RunFromHome("tap HomeBannerDataView_6", "settle", "tap objPlay", "settle", "screen", "tap PVDownloadWarningDialog/cancelButton", "settle", "screen",
			"tap objPlay", "settle", "tap PVDownloadWarningDialog/decideButton", "run 60", "screen", "settle", "screen", "tap objPlay", "run 20", "screen");
		Assert.True(screens.Length == 6, string.Join("\n", screens));
		Assert.Contains("lblMessage  \"Download the PV (1 MB)?", screens[1]);
		Assert.Contains("_banner  [image pv/pv_banner.png]", screens[1]);
		Assert.DoesNotContain("<MoviePlayDialog>", screens[2]);
		Assert.Contains("<MoviePlayDialog>", screens[3]);
		Assert.DoesNotContain("<PVDownloadWarningDialog>", screens[3]);
		Assert.DoesNotContain("<MoviePlayDialog>", screens[4]);
		Assert.Contains("<MoviePlayDialog>", screens[5]);
		Assert.DoesNotContain("<PVDownloadWarningDialog>", screens[5]);
	}
}
