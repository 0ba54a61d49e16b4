/*
 * Shows the event title as a movie dialog instead of an animation. Cancelling the download and the
 * movie ending both call AnimEventFinishAnimation, so decideAction and Hide run either way.
 */
using UnityEngine;

//==============================================================================
/// <summary>
/// ムービーによるイベントタイトルアニメコントローラークラス.
/// </summary>
//==============================================================================
public class EventTitleAnimControllerByMovie : EventTitleAnimController
{
	/// <summary>再生するムービーファイル名.</summary>
	[SerializeField]
	private string usmFileNames;
	/// <summary>ダウンロード時の警告メッセージ.</summary>
	[SerializeField]
	[TextArea]
	private string dlWarningMessage;
	/// <summary>スキップ時のメッセージ.</summary>
	[SerializeField]
	[TextArea]
	private string skipMessage;
	/// <summary>フェードマスクの色.</summary>
	[SerializeField]
	private Color fadeMaskColor;
	/// <summary>レイヤーマスク.</summary>
	[SerializeField]
	private LayerMask layerMask;

	/// <summary>表示準備の処理.</summary>
	protected override void ViewActionPrep()
	{
		// The inspector's file names, warning and skip texts and fade colour go to the dialog as
		// set, with 2f as the last argument.
		DialogManager.Show<MoviePlayDialog>(false)
			.SetCancelDownloadAction(AnimEventFinishAnimation)
			.SetEndMovieAction(AnimEventFinishAnimation)
			.SetData(usmFileNames, dlWarningMessage, skipMessage, true, true, fadeMaskColor, 2f);
	}
}
