/*
 * Shows the dialog for when character storage is full, with three exits: a sale screen, the shop's
 * storage-expansion page, or expanding storage on the spot. The sale exit first refreshes the
 * cached unread style ids through the card/deck/top/index request, and it opens the sale screen
 * only in that response. The sale and shop exits hide the dialog. The expand path does not hide
 * it; it runs decideAction when the expansion succeeds.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// おしゃれカードの召喚上限ダイアログ
/// </summary>
public class CharaStorageMaxDialogController : BaseDialogController
{
	[Space, SerializeField] private UILabel lblFarewell = null;
	[SerializeField] private UILabel lblExpand = null;

	/// <summary>
	/// Created lazily on the first expand press and reused afterwards.
	/// </summary>
	private ShopExpandManager shopExpandMgr;

	public override string Path { get { return "Prefabs/Dialog/CharaStorageMaxDialog"; } }

	protected override void ViewActionPrep()
	{
		UtilComponent.SetLabel(lblMessage, MST_MESSAGE.CHARA.MEMBER_STORAGE_MAX);
		UtilComponent.SetLabel(lblFarewell, MST_MESSAGE.CHARA.MEMBER_FAREWELL);
		UtilComponent.SetLabel(lblExpand, MST_MESSAGE.CHARA.STORAGE_EXPAND);

		ViewPreped();
	}
						
	/// <summary>
	/// マイキャラ売却画面へ遷移する
	/// </summary>
	public void OnRemoveChara()
	{
		ApiGetUserData();
	}

	/// <summary>
	/// ショップ遷移
	/// このタイミングでは無料石のみ購入可能。
	/// </summary>
	public void OnShop()
	{
		ShopDisplayOption pageOption	= new ShopDisplayOption();
		APP_DEFINE.SHOP.TRANSITION_TYPE type	= APP_DEFINE.SHOP.TRANSITION_TYPE.EXPAND_MEMBER_STORAGE;
		ShopTopPanelDisplayOption panelOption	= new ShopTopPanelDisplayOption(type);

		AppMgrs.scene.Next(pageOption, panelOption);
		Hide();
	}

	/// <summary>
	/// ストレージを拡張する
	/// </summary>
	public void OnExpandMemberStorage()
	{
		if (shopExpandMgr == null) {
			shopExpandMgr = new ShopExpandManager();
		}
		// Wraps decideAction so that the action the caller set runs when the manager reports
		// success.
		System.Action callback = () => { 
			decideAction();
		};
		this.shopExpandMgr.Expand(APP_DEFINE.SHOP.TRANSITION_TYPE.EXPAND_MEMBER_STORAGE, callback);
	}

	// 最新データを取得する
	private void ApiGetUserData()
	{
		IDictionary<object,object> defaultSendData = new Dictionary<object,object>();
		ApiAccess api = new ApiAccess("card/deck/top/index", defaultSendData, (access, resultData) => {
			// A key missing from the response leaves the matching cached list untouched; a key
			// that is present replaces the list entirely.
			if (resultData["action"].ContainsKey("unread_chara_style_ids")) {
				Cache.user.param.unreadCharaStyleIds.Clear();
				foreach (AppData jsonData in resultData["action"]["unread_chara_style_ids"]) {
					int id = (int)jsonData;
					Cache.user.param.unreadCharaStyleIds.Add(id);
				}
			}
			if (resultData["action"].ContainsKey("result_style_ids_for_story")) {
				Cache.user.param.unreadTvCharaStyleIds.Clear();
				foreach (AppData jsonData in resultData["action"]["result_style_ids_for_story"]) {
					int id = (int)jsonData;
					Cache.user.param.unreadTvCharaStyleIds.Add(id);
				}
			}
			this.GoCharaSellPage();
		});
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// マイキャラ売却画面への遷移
	/// </summary>
	private void GoCharaSellPage()
	{
		CharaPageDisplayOption pageOption		= new CharaPageDisplayOption();
		CharaTopPanelDisplayOption panelOption	= new CharaTopPanelDisplayOption();
		CharaListPanelDisplayOption panelOption2	= new CharaListPanelDisplayOption();
		// The third option is typed as CharaListPanelDisplayOption but built as
		// CharaStorageSellPanelDisplayOption, so the storage-sell panel is stacked above the list
		// panel.
		CharaListPanelDisplayOption panelOption3 = new CharaStorageSellPanelDisplayOption();
		AppMgrs.scene.NextMulti(pageOption, new PanelDisplayOption[]{ panelOption, panelOption2, panelOption3 });
		Hide();
	}
}
