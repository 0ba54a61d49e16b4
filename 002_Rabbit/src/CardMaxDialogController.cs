/*
 * Shows a dialog saying that idol cards, material storage or both are at their limit, and offers
 * ways out: the power-up, sale or list screens, the shop, or an immediate storage expansion.
 * SetData takes two force flags that add to the cached over-limit state, and InitTitleMessage and
 * GetTransitionType combine them the same way. The three page buttons only record the target in
 * pageChara and then call ApiGetUserData. The page switch happens in the response callback, so
 * pageChara must be set before the request is sent. Each navigation path calls Hide after it
 * starts its transition.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// アイドルまたは素材の上限ダイアログ
/// </summary>
public class CardMaxDialogController : BaseDialogController
{
	#region Enum

	/// <summary>
	/// 遷移先のおしゃれカードの機能
	/// </summary>
	private enum PAGE_CHARA
	{
		NONE,
		POWER_UP,	// 強化
		SALE,		// 売却
		LIST,		// リスト
	}

	#endregion

	/// <summary>
	/// Receives the one or two limit messages built by InitTitleMessage.
	/// </summary>
	[SerializeField] private UILabel TypeLabel = null;
	[SerializeField] private UILabel lblPractice = null;
	[SerializeField] private UILabel lblFarewell = null;
	[SerializeField] private UILabel lblExpand = null;	
	[SerializeField] private UILabel lblList = null;

	/// <summary>
	/// アイドルフラグ
	/// </summary>
	private bool	isForceIdol		= false;
	/// <summary>
	/// 素材フラグ
	/// </summary>
	private bool	isForceMaterial = false;

	/// <summary>
	/// 強化・売却・リスト
	/// </summary>
	private PAGE_CHARA pageChara = PAGE_CHARA.NONE;
		
	/// <summary>
	/// Created on the first expand press and reused on later presses.
	/// </summary>
	private ShopExpandManager           shopExpandMgr               = null;
    private System.Action               expandSuccessCallback       = null;

    public override string Path { get { return "Prefabs/Dialog/CardMaxDialog"; } }

	/// <summary>
	/// Argument 0 forces the idol message and argument 1 the material message, even when the cached
	/// user data is under the limit; returns this so calls can be chained.
	/// </summary>
	public override DialogController SetData(params object[] args)
	{
		this.isForceIdol	  = GetArgs<bool>(0, args);
		this.isForceMaterial  = GetArgs<bool>(1, args);
		return this;
	}

	protected override void ViewActionPrep()
	{
		UtilComponent.SetLabel(lblMessage, MST_MESSAGE.LIVE.CARD_MAX_MESSAGE);
		UtilComponent.SetLabel(lblPractice, MST_MESSAGE.CHARA.MEMBER_PRACTICE);
		UtilComponent.SetLabel(lblFarewell, MST_MESSAGE.CHARA.MEMBER_FAREWELL);
		UtilComponent.SetLabel(lblExpand, MST_MESSAGE.CHARA.STORAGE_EXPAND);		
		UtilComponent.SetLabel(lblList, MST_MESSAGE.CHARA.TRANSITION_TO_CHARA_LIST);
		InitTitleMessage();

		ViewPreped();
	}

	/// <summary>
	/// 上限になってるもの
	/// </summary>
	private void InitTitleMessage()
	{
		// Builds the text from whichever limits apply. The newline is added only when the idol
		// line is already there, so a single message has no leading blank line and both limits
		// give two lines.
		StringBuilder sb = new StringBuilder();

		// アイドル
		if (Cache.user.isOverCharaCard || this.isForceIdol) {
			sb.Append(MST_MESSAGE.CARD_MAX_IDOL);
		}

		// 素材
		if (Cache.user.isOverMaterialStorage || this.isForceMaterial) {
			if (sb.Length > 0) {
				sb.Append('\n');
			}
			sb.Append(MST_MESSAGE.CARD_MAX_MATERIAL_STORAGE);
		}

		TypeLabel.text = sb.ToString();
	}
				
	/// <summary>
	/// 強化画面へ
	/// </summary>
	public void OnPowerUp()
	{
		this.pageChara = PAGE_CHARA.POWER_UP;
		this.ApiGetUserData();
	}

	/// <summary>
	/// 売却画面へ
	/// </summary>
	public void OnRemoveChara()
	{
		this.pageChara = PAGE_CHARA.SALE;
		this.ApiGetUserData();
	}

	/// <summary>
	/// リスト画面へ
	/// </summary>
	public void OnListChara()
	{
		this.pageChara = PAGE_CHARA.LIST;
		this.ApiGetUserData();
	}

	/// <summary>
	/// ショップ遷移
	/// このタイミングでは無料石のみ購入可能。
	/// </summary>
	public void OnShop()
	{
		ShopDisplayOption pageOption = new ShopDisplayOption();
		// The shop panel opens on the expansion that matches the current limit.
		APP_DEFINE.SHOP.TRANSITION_TYPE type = GetTransitionType();
		ShopTopPanelDisplayOption panelOption = new ShopTopPanelDisplayOption(type);

		AppMgrs.scene.Next(pageOption, panelOption);
		Hide();
	}

    /// <summary>
    /// ストレージ拡張を行う
    /// </summary>
    public void OnExpandMemberStorage()
    {
        // The dialog is hidden before the expansion starts, and the stored success callback is
        // handed to the manager.
        Hide();

        if (this.shopExpandMgr == null) {
			this.shopExpandMgr = new ShopExpandManager();
		}
		this.shopExpandMgr.Expand(APP_DEFINE.SHOP.TRANSITION_TYPE.EXTENSION_IDOL, this.expandSuccessCallback);
    }

	/// <summary>
	/// ショップ遷移タイプ
	/// </summary>
	private APP_DEFINE.SHOP.TRANSITION_TYPE GetTransitionType()
	{
		// Maps the two conditions to a shop type: both set gives BOTH, idol only gives
		// EXTENSION_IDOL, and any other case, including neither being set, falls to
		// EXTENSION_MATERIAL_STORAGE, so NONE is never returned.
		APP_DEFINE.SHOP.TRANSITION_TYPE type = APP_DEFINE.SHOP.TRANSITION_TYPE.NONE;
		bool idol = (Cache.user.isOverCharaCard || this.isForceIdol);
		bool material = (Cache.user.isOverMaterialStorage || this.isForceMaterial);
		if (idol && material) {
			type = APP_DEFINE.SHOP.TRANSITION_TYPE.BOTH;
		}
		else if (idol) {
			type = APP_DEFINE.SHOP.TRANSITION_TYPE.EXTENSION_IDOL;
		}
		else {
			type = APP_DEFINE.SHOP.TRANSITION_TYPE.EXTENSION_MATERIAL_STORAGE;
		}
		return type;
	}

	// 最新データを取得する
	private void ApiGetUserData()
	{
		// Requests card/deck/top/index with an empty body and refreshes the cached unread style
		// ids before leaving, so the next screen sees current data.
		IDictionary<object,object> defaultSendData = new Dictionary<object,object>();
		ApiAccess api = new ApiAccess("card/deck/top/index", defaultSendData, (access, resultData) => {
			// Each list is cleared and refilled only when its key is in the response; a missing
			// key leaves the cached list as it was.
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
			// Navigation happens only after the response. If pageChara is still NONE, no case
			// matches, nothing opens and the dialog stays.
			switch (this.pageChara) {
			case PAGE_CHARA.POWER_UP:	this.GoCharaPowerUpPage();	break;
			case PAGE_CHARA.SALE:	this.GoCharaSalePage();	break;
			case PAGE_CHARA.LIST:		this.GoCharaListPage();		break;
			}
		});
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// キャラ強化画面への遷移
	/// </summary>
	private void GoCharaPowerUpPage()
	{
		CharaPageDisplayOption pageOption	= new CharaPageDisplayOption();
		CharaTopPanelDisplayOption panelOption	= new CharaTopPanelDisplayOption();
		CharaPowerUpBaseListDisplayOption panelOption2	= new CharaPowerUpBaseListDisplayOption();
		// The chara page opens with the top panel and then the power-up base list, stacked in this
		// order.
		AppMgrs.scene.NextMulti(pageOption, new PanelDisplayOption[]{ panelOption, panelOption2 });
		Hide();
	}

	/// <summary>
	/// キャラ売却画面への遷移
	/// </summary>
	private void GoCharaSalePage()
	{
		// IDOL is the starting tab. Only a material-only limit switches the sale panel to the
		// MATERIAL tab, and BOTH keeps the idol tab.
		APP_DEFINE.SORT.CARD_TAB_TYPE tabType	= APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL;
		APP_DEFINE.SHOP.TRANSITION_TYPE type	= GetTransitionType();
		switch (type) {
		case APP_DEFINE.SHOP.TRANSITION_TYPE.EXTENSION_IDOL:
		case APP_DEFINE.SHOP.TRANSITION_TYPE.BOTH:
			tabType	= APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL;
			break;
		case APP_DEFINE.SHOP.TRANSITION_TYPE.EXTENSION_MATERIAL_STORAGE:
			tabType	= APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL;
			break;
		}
		CharaPageDisplayOption pageOption		= new CharaPageDisplayOption();
		CharaTopPanelDisplayOption panelOption	= new CharaTopPanelDisplayOption();
		CharaListPanelDisplayOption panelOption2	= new CharaListPanelDisplayOption();
		CharaSalePanelDisplayOption panelOption3 = new CharaSalePanelDisplayOption(tabType);
		AppMgrs.scene.NextMulti(pageOption, new PanelDisplayOption[]{ panelOption, panelOption2, panelOption3 });
		Hide();
	}

	/// <summary>
	/// キャラリスト画面への遷移
	/// </summary>
	private void GoCharaListPage()
	{
		CharaPageDisplayOption pageOption		= new CharaPageDisplayOption();
		CharaTopPanelDisplayOption panelOption	= new CharaTopPanelDisplayOption();
		CharaListPanelDisplayOption panelOption2	= new CharaListPanelDisplayOption();
		AppMgrs.scene.NextMulti(pageOption, new PanelDisplayOption[]{ panelOption, panelOption2 });
		Hide();
	}
}
