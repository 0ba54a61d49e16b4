/*
 * Lists the user's items in a scroll view. When the panel is about to appear, it requests
 * user/item/list with no parameters. The success callback stores the action.item_list data in
 * Cache.user and rebuilds the grid from Cache.user.useItemHaving, one UseItemDataView per entry.
 * After rebuilding, it repositions the grid, resets the scroll view and calls ViewDidApper, so the
 * panel reports itself shown only once the data has arrived.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アクセサリー X 
/// </summary>
public class UseItemTopPanelController : PanelController 
{
	// スクロールビュー
	public UIScrollView scrollView;

	// パーツリスト
	public UIGrid itemList;
	
	// 所持アイテムがない場合
	public GameObject objNoItem;

	#region implemented abstract members of ManagedBehaviour
	protected override void ViewActionPrep ()
	{
		// Preparation has no work of its own, so it is marked done at once.
		ViewPreped();
	}
	protected override void ViewActionWillApper()
	{
		ApiGetUseItemData();
	}
	#endregion
	
	#region private functions
	/// <summary>
	/// アクセサリー取得
	/// </summary>
	private void ApiGetUseItemData()
	{
		IDictionary<object,object> _params = new Dictionary<object, object>();
		
		ApiAccess api = new ApiAccess( "user/item/list", _params, ApiSuccessGetUseItemData );
		AppMgrs.access.AccessSet( api );
	}
	#endregion
	
	#region API通信コールバック
	/// <summary>
	/// アクセサリー取得成功
	/// </summary>
	/// <param name="access">Access.</param>
	/// <param name="resultData">Result data.</param>
	private void ApiSuccessGetUseItemData( Access access, AppData resultData )
	{
		AppData data = resultData[ "action" ][ "item_list" ];
		
		Cache.user.SetUseItemData( data , true );
		CreateItemList( Cache.user.useItemHaving );

	}

	/// <summary>
	/// 道具リスト作成
	/// </summary>
	/// <param name="itemHavingData">Item having data.</param>
	private void CreateItemList( IDictionary<int,UserUseItemData> itemHavingData )
	{
		// The no-item object is shown only for an empty dictionary, and old rows are destroyed
		// before new ones are added.
		UtilComponent.SetActive( objNoItem, itemHavingData.Count == 0 );
		UtilComponent.DestroyChildren( itemList.gameObject );

		foreach( KeyValuePair<int,UserUseItemData> item in itemHavingData )
		{
			UseItemDataView dataItem = PrefabBehaviour.Load<UseItemDataView>( PREFAB_PATH.PARTS.ITEM.USE_ITEM_DATA_VIEW, itemList.transform, "item" );
			dataItem.SetItem( item.Value );
			dataItem.ViewWillApper();
		}
		itemList.Reposition();
		scrollView.ResetPosition();
		ViewDidApper();
	}
	
	/// <summary>
	/// Waits the molding time.
	/// </summary>
	/// <returns>The molding time.</returns>
	private IEnumerator WaitMoldingTime() 
	{
		//モルドの良い位置を探すのに時間が必要
		yield return new WaitForSeconds(0.2f);
		
		scrollView.ResetPosition();
		ViewDidApper();
	}
	#endregion
}
