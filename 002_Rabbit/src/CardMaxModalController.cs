/*
 * Modal shown when card storage is over its limit, offering power-up, sale and shop routes. The
 * title lists one message per overflowing kind: character cards and material storage. The power-up
 * and sale buttons first record the destination in pageChara and request deck data. The success
 * handler refreshes the cached unread style ID lists, then reads pageChara to open the matching
 * character pages. The shop button goes straight to the shop with a transition type derived from
 * the same two overflow flags, and every route hides the modal after asking for the scene change.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using static APP_DEFINE.SORT;

/// <summary>
/// カード上限のモーダル画面のコントローラ
/// </summary>
public class CardMaxModalController : ModalController
{
	/// <summary>
	/// カード管理画面の遷移先
	/// </summary>
	private enum PAGE_CHARA
	{
		NONE,
		POWER_UP,
		SALE,
	}

	[SerializeField]
	private UILabel TypeLabel;

	/// <summary>
	/// カードの管理遷移先番号
	/// </summary>
	private PAGE_CHARA pageChara;

	/// <summary>
	/// 描画より先に呼ばれる処理を記述するファンクション
	/// </summary>
	protected override void ViewActionPrep()
	{
		InitTitleMessage();

		ViewPreped();
	}

	/// <summary>
	/// タイトルメッセージ初期化
	/// </summary>
	private void InitTitleMessage()
	{
		var strBuilder = new StringBuilder();
		if ( Cache.user.isOverCharaCard ) {
			strBuilder.Append(MST_MESSAGE.CARD_MAX_IDOL);
		}

		if ( Cache.user.isOverMaterialStorage ) {
			// A newline separates the two messages only when both flags are set, so a single
			// message has no leading break.
			if (strBuilder.Length > 0) {
				strBuilder.Append('\n');
			}
			strBuilder.Append(MST_MESSAGE.CARD_MAX_MATERIAL_STORAGE);
		}

		TypeLabel.text = strBuilder.ToString();
	}

	/// <summary>
	/// 強化ボタンをクリック
	/// </summary>
	public void OnPowerUp()
	{
		pageChara = PAGE_CHARA.POWER_UP;
		ApiGetUserData();
	}

	/// <summary>
	/// 削除ボタンをクリック
	/// </summary>
	public void OnRemoveChara()
	{
		pageChara = PAGE_CHARA.SALE;
		ApiGetUserData();
	}

	/// <summary>
	/// ショップボタンをクリック
	/// </summary>
	public void OnShop()
	{
		var mdo = new ShopDisplayOption();

		APP_DEFINE.SHOP.TRANSITION_TYPE transitionType = GetTransitionType();
		var toppmdo = new ShopTopPanelDisplayOption(transitionType);
		AppMgrs.scene.Next(mdo, toppmdo);

		HideModal();
	}

	/// <summary>
	/// Both flags give BOTH, and character cards alone give EXTENSION_IDOL. Any other case,
	/// including neither flag set, falls to EXTENSION_MATERIAL_STORAGE.
	/// </summary>
	private APP_DEFINE.SHOP.TRANSITION_TYPE GetTransitionType()
	{
		APP_DEFINE.SHOP.TRANSITION_TYPE transitionType = APP_DEFINE.SHOP.TRANSITION_TYPE.NONE;
		if ( Cache.user.isOverCharaCard && Cache.user.isOverMaterialStorage ) {
			transitionType = APP_DEFINE.SHOP.TRANSITION_TYPE.BOTH;
		} else if ( Cache.user.isOverCharaCard ) {
			transitionType = APP_DEFINE.SHOP.TRANSITION_TYPE.EXTENSION_IDOL;
		} else {
			transitionType = APP_DEFINE.SHOP.TRANSITION_TYPE.EXTENSION_MATERIAL_STORAGE;
		}
		return transitionType;
	}

	/// <summary>
	/// APIを使ってユーザーデータを取得
	/// </summary>
	private void ApiGetUserData()
	{
		IDictionary<object, object> para = new Dictionary<object, object>{};

		var access = new ApiAccess("card/deck/top/index", para, ApiSuccessGetUserData);
		AppMgrs.access.AccessSet(access, loaderType: APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// APIと通信成功後の処理
	/// </summary>
	/// <param name="access"></param>
	/// <param name="resultData"></param>
	private void ApiSuccessGetUserData(Access access, AppData resultData)
	{
		// Each cached unread list is cleared and refilled only when the response carries its key;
		// a missing key leaves the old IDs in place.
		if (resultData["action"].ContainsKey("unread_chara_style_ids"))
		{
			Cache.user.param.unreadCharaStyleIds.Clear();
			foreach (AppData id in resultData["action"]["unread_chara_style_ids"])
			{
				int unreadCharaStyleId = (int)id;
				Cache.user.param.unreadCharaStyleIds.Add(unreadCharaStyleId);
			}
		}

		if (resultData["action"].ContainsKey("result_style_ids_for_story"))
		{
			Cache.user.param.unreadTvCharaStyleIds.Clear();
			foreach (AppData id in resultData["action"]["result_style_ids_for_story"])
			{
				int tvCharaStyleId = (int)id;
				Cache.user.param.unreadTvCharaStyleIds.Add(tvCharaStyleId);
			}
		}

		// With pageChara at NONE, neither case matches and no page opens.
		switch (pageChara)
		{
			case PAGE_CHARA.POWER_UP:
				GoCharaPowerUpPage();
				break;
			case PAGE_CHARA.SALE:
				GoCharaSalePage();
				break;
		}
	}

	/// <summary>
	/// アイドル能力向上画面へ遷移
	/// </summary>
	private void GoCharaPowerUpPage()
	{
		var charaPowerUpMdo = new CharaPageDisplayOption();
		var charaPowerUptopMdo = new CharaTopPanelDisplayOption();
		var charaPowerUpBaseListMdo = new CharaPowerUpBaseListDisplayOption();

		// The top panel and the base list panel are passed in this order to open together with the
		// character page.
		AppMgrs.scene.NextMulti(charaPowerUpMdo, new PanelDisplayOption[] { charaPowerUptopMdo, charaPowerUpBaseListMdo });
		HideModal();
	}

	/// <summary>
	/// カードの売却画面へ遷移
	/// </summary>
	private void GoCharaSalePage()
	{
		CARD_TAB_TYPE cardTabType = CARD_TAB_TYPE.IDOL;
		APP_DEFINE.SHOP.TRANSITION_TYPE transitionType = GetTransitionType();
		// The sale list opens on the material tab only when material storage alone is over.
		// Character overflow, alone or with material, opens the idol tab.
		switch ( transitionType ) {
		case APP_DEFINE.SHOP.TRANSITION_TYPE.EXTENSION_IDOL:
		case APP_DEFINE.SHOP.TRANSITION_TYPE.BOTH:
			cardTabType = CARD_TAB_TYPE.IDOL;
			break;
		case APP_DEFINE.SHOP.TRANSITION_TYPE.EXTENSION_MATERIAL_STORAGE:
			cardTabType = CARD_TAB_TYPE.MATERIAL;
			break;
		}

		var charaPowerUpMdo = new CharaPageDisplayOption();
		var charaSaletopMdo = new CharaTopPanelDisplayOption();
		var charaPowerUpBaseListMdo = new CharaListPanelDisplayOption();
		var charaSaleMdo = new CharaSalePanelDisplayOption(cardTabType);

		AppMgrs.scene.NextMulti(charaPowerUpMdo, new PanelDisplayOption[] { charaSaletopMdo, charaPowerUpBaseListMdo, charaSaleMdo });
		HideModal();
	}
}
