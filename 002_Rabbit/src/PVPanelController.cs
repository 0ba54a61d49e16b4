/*
 * Shows the PV banner, and either the not-yet-open message or the play button depending on
 * PV_OPEN_FLAG. Tapping play opens MoviePlayDialog with the configured PV file names, warning text
 * and skip text, so playback and any download prompt are left to that dialog.
 */
using UnityEngine;

/// <summary>
/// PV画面: 設定(MST_CONFING.PV_FILE_NAMES)のPVを出し、タップでダウンロード確認(PVDownloadWarningDialog)を経て再生する.
/// 公開前(PV_OPEN_FLAG)は告知だけを出す.
/// </summary>
public class PVPanelController : PanelController
{
	public GameImageView pvBanner;
	public UILabel lblMessage;
	public GameObject objPlay;

	protected override void ViewActionPrep()
	{
		ViewPreped();
	}

	protected override void ViewActionWillApper()
	{
		pvBanner.LoadImageName(MST_CONFING.PV_BANNER_PATH);
		if (!MST_CONFING.PV_OPEN_FLAG)
		{
			UtilComponent.SetLabel(lblMessage, MST_MESSAGE.PV_NOT_OPENED_MESSAGE);
		}
		// The button follows the flag directly, while the label is only written when the PV is
		// closed.
		UtilComponent.SetActive(objPlay, MST_CONFING.PV_OPEN_FLAG);
		ViewDidApper();
	}

	/// <summary>
	/// 再生: 未ダウンロードならMoviePlayDialogがダウンロード確認を出す. 再生が終わるとダイアログは閉じる
	/// </summary>
	public void OnPlay()
	{
		DialogManager.Show<MoviePlayDialog>()
			.SetData(MST_CONFING.PV_FILE_NAMES, MST_MESSAGE.PV_DOWNLOAD_WARNING, MST_MESSAGE.PV_SKIP_MODAL_MESSAGE, true, true, Color.black, 1f);
	}
}
