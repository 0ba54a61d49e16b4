/*
 * Fetches the user's owned and new background ids from the server, then builds a paged thumbnail
 * list from background master data so the user can pick one and apply it as the home background.
 * ViewActionPrep starts the request, and the success callback fills havingBgIdList and newBgIdList
 * before building the list. Only then does it call ViewPreped, so both lists exist before
 * LoadBgListView or CreateHomeBgListItem run. selectedItem follows the last tapped entry and
 * setItem the applied one. OnTapSetButton moves the applied mark and stores the id in
 * Cache.kvsOption.HomeCustomBgId.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeBgPanelController : PanelController
{
	[SerializeField] private HomeBgSelectiveInfoView	bgSelectiveInfo;
	[SerializeField] private HomeBgListView				bgListView;

	/// <summary>
	/// Last tapped item; null until the first tap.
	/// </summary>
	private HomeBgListItemView selectedItem;
	/// <summary>
	/// Item whose id matches the stored home background id; stays null if that background is not in
	/// the list.
	/// </summary>
	private HomeBgListItemView setItem;

	/// <summary>
	/// Ids under "get_background_list"; they keep non-displayable master entries in the list and
	/// lift the gray-out.
	/// </summary>
	private List<int> havingBgIdList;
	private List<int> newBgIdList;

	protected override void ViewActionPrep()
	{
		bgSelectiveInfo.Init();
		ApiUserBackgroundTopIndex();
	}

	private void ApiUserBackgroundTopIndex()
	{
		IDictionary<object, object> sendData	= new Dictionary<object, object>();
		// The payload is empty; a successful response goes to OnSuccessApiUserBackgroundTopIndex
		// and errors go to ApiErrorViewApper.
		ApiAccess api				= new ApiAccess("user/background/top/index", sendData,	OnSuccessApiUserBackgroundTopIndex,	false, ApiErrorViewApper, null);
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	private void OnSuccessApiUserBackgroundTopIndex(ServerAccess access, AppData responseData)
	{
		AppData actionData	= responseData["action"];

		// An absent key yields an empty list, not null, so the Contains calls made later still
		// work.
		havingBgIdList	= ExtractBackgroundData(actionData, "get_background_list");
		newBgIdList		= ExtractBackgroundData(actionData, "new_background_ids");

		LoadBgListView();

		ViewPreped();
	}

	// ----------------------------------------------------- 

	private void LoadBgListView()
	{
		IDictionary<int, MstBackgroundData> masterData	= Cache.mst.BackgroundData;
		int currentBgId	= Cache.kvsOption.HomeCustomBgId;

		HomeBgListPageView page = null;

		foreach( KeyValuePair<int, MstBackgroundData> item in masterData )
		{
			// An entry is skipped only when IsDisp is false and the user does not own it, so owned
			// backgrounds show even if hidden in master data.
			if( !item.Value.IsDisp() && !havingBgIdList.Contains( item.Value.BackgroundId ) ) continue;

			HomeBgListItemView itemView	= CreateHomeBgListItem(item.Value);
			bool isSetBg				= currentBgId == itemView.BackgroundId;

			if( isSetBg )
			{
				itemView.Set();
				bgSelectiveInfo.SetInfo( item.Value );
				bgSelectiveInfo.ChangeState( HomeBgSelectiveInfoView.State.Set );
				setItem = itemView;
			}

			// page is null for the first item, so the first item always opens a page. Items then
			// fill the current page until CanAdd returns false, and the next item starts a new
			// page.
			if( page && page.CanAdd() )
			{
				page.Add( itemView );
				
				// Flags the page holding the applied background so it can be centered on display.
				if( isSetBg )	{ page.CenterOnDisp = true; }
			}
			else
			{
				page = CreateHomeBgListPage();
				page.Add( itemView );

				if( isSetBg )	{ page.CenterOnDisp = true; }

				bgListView.Add( page );
			}
		}
	}

	protected override void ViewActionDidApper()
	{
		// Scrolls the list once the panel has appeared, after LoadBgListView has already added the
		// pages.
		bgListView.ForceScrollToCenter();
	}

	// ----------------------------------------------------- 

	private List<int> ExtractBackgroundData(AppData actionData, string key)
	{
		List<int> arr = new List<int>();

		if ( actionData.ContainsKey(key) )
		{
			foreach( AppData item in actionData[key] )
			{
				// Each element is added through AppData's conversion to int.
				arr.Add( item );
			}
		}

		return arr;
	}

	private HomeBgListItemView CreateHomeBgListItem( MstBackgroundData bgData )
	{
		HomeBgListItemView itemView = PrefabBehaviour.Load<HomeBgListItemView>(PREFAB_PATH.PARTS.OPTION.BACKGROUND_LIST_ITEM_VIEW, null);
		UtilComponent.SetActive(itemView, true);

		itemView.Init();
		itemView.BackgroundId	= bgData.BackgroundId;
		itemView.SetThumbnail( bgData.BackgroundId );
		itemView.TapEvent		= new HomeBgListItemView.TapEventHandler(OnTapBgItem);

		// The gray-out is lifted when master HadFlg is 1 or the id is among the owned ids;
		// otherwise it keeps Init's state.
		if( bgData.HadFlg == 1 || havingBgIdList.Contains( bgData.BackgroundId ) )
		{
			itemView.ActivateGrayOut( false );
		}

		if( newBgIdList.Contains( bgData.BackgroundId ) )
		{
			itemView.ActivateNewIcon( true );
		}

		return itemView;
	}

	private void OnTapBgItem( HomeBgListItemView item )
	{
		// Tapping the already selected item does nothing, so it is not unselected and reselected.
		if( selectedItem != null && selectedItem.Equals( item ) ) return;

		if( selectedItem != null )
		{
			selectedItem.Unselected();
		}

		selectedItem = item;
		selectedItem.Selected();

		// The id came from master data when the item was built. Below, the state is Set if this is
		// the stored background, EnableSet if owned or HadFlg is 1, and otherwise NotHaving; only
		// Set shows the set icon.
		MstBackgroundData bgData = Cache.mst.BackgroundData[item.BackgroundId];

		bgSelectiveInfo.SetInfo(bgData);

		// 状態セット
		if( Cache.kvsOption.HomeCustomBgId == selectedItem.BackgroundId )
		{
			bgSelectiveInfo.ChangeState( HomeBgSelectiveInfoView.State.Set );
			selectedItem.ActivateSetIcon( true );
		}
		else if( havingBgIdList.Contains( selectedItem.BackgroundId ) || bgData.HadFlg == 1 )
		{
			bgSelectiveInfo.ChangeState( HomeBgSelectiveInfoView.State.EnableSet );
			selectedItem.ActivateSetIcon( false );
		}
		else
		{
			bgSelectiveInfo.ChangeState( HomeBgSelectiveInfoView.State.NotHaving );
			selectedItem.ActivateSetIcon( false );
		}
	}

	private HomeBgListPageView CreateHomeBgListPage()
	{
		HomeBgListPageView bgListPage = PrefabBehaviour.Load<HomeBgListPageView>(PREFAB_PATH.PARTS.OPTION.BACKGROUND_LIST_PAGE_VIEW, null);
		UtilComponent.SetActive(bgListPage, true);
		return bgListPage;
	}

	// 設定ボタンタップ
	public void OnTapSetButton()
	{
		bgSelectiveInfo.RunSetAnimation();
		bgSelectiveInfo.ChangeState( HomeBgSelectiveInfoView.State.Set );
		bgSelectiveInfo.PlaySetSe();

		// The previous applied item is unset first, so only one item keeps the set mark.
		if( setItem != null ) setItem.Unset();
		setItem = selectedItem;
		setItem.Set();

		// LoadBgListView reads this value when the list is next built, to mark and center the
		// applied background.
		Cache.kvsOption.HomeCustomBgId	= selectedItem.BackgroundId;
	}
}
