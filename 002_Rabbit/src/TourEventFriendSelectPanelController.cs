/*
 * On back, hides the live stage if the current page is a live page. It then fades the event BGM
 * out over 0.5 seconds and runs the base back handling.
 */
using UnityEngine;

/// <summary>
/// 探索イベント フレンド選択パネルコントローラ
/// </summary>
public class TourEventFriendSelectPanelController : LiveFriendSelectPanelController
{
	//-------------
	#region public

	/// <summary>
	/// < 戻るボタンを押したタイミングのアクション
	/// </summary>
	public override void OnBack()
	{
		BaseLivePageController livePageController = AppMgrs.page.CurrentPageInfo.Page as BaseLivePageController;
		if( livePageController )
		{
			livePageController.StageApear( false );
		}

		EventPageController eventPageController = AppMgrs.page.CurrentPageInfo.Page as EventPageController;
		eventPageController.FadeOutBGM( 0.5f );

		base.OnBack();
	}
	#endregion public
}
