/*
 * Shows panorama rows. ViewActionPrep needs no server call; each show loads three row views into
 * the table, wires each to ShowPanoramaImage, and lays the table out one frame later. Tapping a
 * row shows objPhotoArea, and ClosePanoramaImage hides it again.
 */
using UnityEngine;

/// <summary>
/// カード版イメージ（PANORAMA）
/// </summary>
public class GalleryPanoramaPanelController : PanelController
{
	public	UITable				tblParent;					// テーブルオブジェクト
	public	UIScrollView		scrollView;					// スクロールビュー
	public	GameObject			objPhotoArea;				// カードのパノラマ写真表示

	/// <summary>
	/// 通信前準備
	/// </summary>
	protected override void ViewActionPrep()
	{
		ViewPreped();
	}

	/// <summary>
	/// 表示時
	/// </summary>
	protected override void ViewActionWillApper()
	{
		CreateList();
		ViewDidApper();
	}

	/// <summary>
	/// ページを作成する
	/// </summary>
	private void CreateList()
	{
		// Creates three rows on every call, parented under tblParent.
		for(int i = 0; i < 3; i++)
		{
			GalleryPanoramaListRowDataView galleryPanoramaListRowDataView = PrefabBehaviour.Load<GalleryPanoramaListRowDataView>(PREFAB_PATH.PARTS.GALLERY.PANORAMA_LIST_ROW_DATA_VIEW, this.tblParent.transform, null);
			galleryPanoramaListRowDataView.CreateListRow(
															ShowPanoramaImage
														);
			galleryPanoramaListRowDataView.ViewWillApper();
		}

		// Layout waits one frame so the rows loaded above are in the table before Reposition runs.
		CallbackWaitForFrame(TableReposition, 1);
	}

	/// <summary>
	/// テーブルを再計算
	/// </summary>
	private void TableReposition()
	{
		this.tblParent.Reposition();
		// The scroll is reset after Reposition so the view starts at the beginning of the new
		// layout.
		this.scrollView.ResetPosition();
	}

	/// <summary>
	/// フロントイメージ画像をタップ時
	/// </summary>
	/// <param name="baseDataView">選択されたデータ</param>
	private void ShowPanoramaImage(BaseDataView baseDataView) {
		// パノラマ画像を表示
		UtilComponent.SetActive(
			this.objPhotoArea,
			true
		);
	}

	/// <summary>
	/// パノラマ画像を閉じる
	/// </summary>
	public void ClosePanoramaImage() {
		// パノラマ画像を非表示
		UtilComponent.SetActive(
			this.objPhotoArea,
			false
		);
	}
}
