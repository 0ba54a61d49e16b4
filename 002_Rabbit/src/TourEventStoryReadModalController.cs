/*
 * Fills the story-read modal. Chapter and story names come from the cached story selection, while
 * the display option supplies only the read flag that shows or hides the clear marker.
 */
using UnityEngine;


public class TourEventStoryReadModalController : ModalController {

	public UILabel lblChapter;			//チャプター名
	public UILabel	lblStoryTitle;		//ストーリー名
	public GameObject	objClear;		//クリア情報

	/// <summary>
	/// ビューのアクションの入り口
	/// 初期化を行います
	/// </summary>
	protected override void ViewActionPrep() {

		TourEventStoryReadModalDisplayOption modalDispOp = modalDispOpt as TourEventStoryReadModalDisplayOption;

		//チャプター
		UtilComponent.SetLabel(lblChapter, Cache.storySelectData.mChapter.chapterName);
		//ストーリー
		UtilComponent.SetLabel(lblStoryTitle, Cache.storySelectData.mStory.storyName);

		//クリア情報
		UtilComponent.SetActive(objClear, modalDispOp.isRead);


		ViewPreped();
	}
}
