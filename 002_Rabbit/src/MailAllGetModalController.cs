/*
 * Lists each gift passed under "message_list" as its own view inside a scroll view, using the base
 * list-modal helpers for preparation and layout.
 */
using UnityEngine;

public class MailAllGetModalController : ModalController
{
	// ギフトDataViewを格納する親オブジェクトを指定
	public GameObject giftParent;
	public UITable giftTable;
	public UIScrollView	 scrollView;

    //----------------------------------------------------------------------
	/// <summary>
	/// ここからモーダル表示。
	/// アイテムをすべて受け取るパスを表示する
	/// </summary>
	//----------------------------------------------------------------------
	// ModalViewAction処理
	protected override void ViewActionPrep ()
	{
        // Removes views left from an earlier display so gifts are not listed twice.
        UtilComponent.DestroyChildren(giftParent);

		ListModalSetInActionPrep (ViewPreped, scrollView);

	}

	protected override void ViewActionWillApper (){

		Transform root = giftParent.transform;
		int cnt = 0;
		// Without this key no views are made and the helper receives a count of 0.
		if (modalDispOpt.option.ContainsKey ("message_list")) {
			AppData messages = ((AppData)modalDispOpt.option ["message_list"]);
			foreach (AppData apiData in messages ) {
				ItemApiData itemApiData = new ItemApiData(apiData);
				// Each view is named "{itemType}_{itemId}" after its gift.
				MailGiftDataView  view = CreateGiftDataView ( itemApiData, root, string.Format("{0}_{1}",itemApiData.itemType , itemApiData.itemId));
				view.ViewWillApper ();
				cnt++;
			}
		}
		// The helper receives the number of views created along with the base display call.
		ListModalSetInActionWillApper (base.ViewActionWillApper, scrollView, giftTable, cnt);
	}

	//----------------------------------------------------------------------
	private MailGiftDataView CreateGiftDataView( ItemApiData itemApiData, Transform trParent, string prefabName ){

		MailGiftDataView menu;
		// 設定したオブジェクト配下にMailGiftDataViewを作成
		menu = PrefabBehaviour.Load<MailGiftDataView>(PREFAB_PATH.PARTS.MAIL.MAIL_GIFT_VIEW, trParent, prefabName );
		// アイテム情報設定
		menu.SetItemLabel ( itemApiData );
		// 操作ボタン
		menu.SetMoveButton( itemApiData );

		return menu;
	}
}
