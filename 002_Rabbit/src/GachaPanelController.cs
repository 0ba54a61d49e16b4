/*
 * Gets a gacha draw result from the server before the panel is shown, then loads the panel and two
 * result views from one asset bundle. ApiGachaResult sends the request, and ApiSuccessGachaResult
 * stores the drawn characters, updated gacha data, scout points and extra items, queues audio
 * downloads and calls ViewPreped. ViewActionInstantiate then chains three prefab loads: the
 * viewer, then result view one, then result view two. The last load hands both result views to the
 * gacha page and calls ViewInstantiated. GachaPanelViewer.Init reads the stored draw list, so the
 * success handler must have filled it before the viewer is created.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GachaPanelController : PanelController
{
	/// <summary>
	/// Parent transform for all three prefabs loaded from the gacha panel bundle.
	/// </summary>
	public Transform trPrefabRoot;

	[Header("DEBUG")]
	public GachaPanelViewer gachaPanelViewer;

	// ==================================================================
	// FIELD

	private List<UserCharaData> _getUserCharaDataList;
	/// <summary>
	/// Built from update_gacha_data; if that object holds several entries, the last one read is
	/// kept.
	/// </summary>
	private GachaData					_updateGachaData;
	private int _getSP;
	/// <summary>
	/// Scout points before this draw; left unchanged when the response has no scout_count_data.
	/// </summary>
	private int _currentSP;
	private List<ItemApiData> _getAdditionalItemList;

	/// <summary>
	/// Both result views are created here but only handed to
	/// GachaPageController.PoolGachaResultDataView; they are not used again in this class.
	/// </summary>
	private GachaResultDataView currentGachaResultDataView;
	private GachaResultDataView standbyGachaResultDataView;

	// ==================================================================
	// PROPERTY

	public List<UserCharaData> getUserCharaDataList
	{
		get	{ return this._getUserCharaDataList; }
	}

	public GachaData updateGachaData
	{
		get { return this._updateGachaData; }
	}

	// 表示オプション
	public GachaDirectionDisplayOption gachaDirectionDisplayOption
	{
		// Reads the option from the base class on every access, so it always reflects the option
		// the panel was opened with.
		get { return GetOption<GachaDirectionDisplayOption>(); }
	}

	public int getSP
	{
		get { return this._getSP; }
	}

	public int currentSP
	{
		get { return this._currentSP; }
	}

	public List<ItemApiData> GetAdditionalItemList
	{
		get { return this._getAdditionalItemList; }
	}

	// ==================================================================
	// PUBLIC

	// 表示する前の処理
	protected override void ViewActionPrep()
	{
		ApiGachaResult();
	}

	public void ApiGachaResult()
	{
		GachaDirectionDisplayOption option = GetOption<GachaDirectionDisplayOption>();

		IDictionary<object, object> request = new Dictionary<object, object>();
		// isMultiple is sent as an int; the success handler treats 1 as a multi draw and 0 as a
		// single draw.
		request.Add("gacha_id", option.selectGachaData.baseGachaData.gachaId);
		request.Add("multiple_flg", option.isMultiple);

		// ガチャステータスの取得
		MstGachaGroupData mstGachaGroupData = Cache.mst.gachaGroup[option.selectGachaData.baseGachaData.gachaGroupId];

		// APIリクエスト
		string playApiPas;
		// Event gacha groups use a separate endpoint; the success handler repeats this status
		// check to pick the matching master table.
		if (mstGachaGroupData.status == APP_DEFINE.GACHA.GACHA_STATUS.EVENT)
		{
			playApiPas = "gacha/result/event";
		}
		else
		{
			playApiPas = "gacha/result/";
		}

		ApiAccess api = new ApiAccess(
			playApiPas,
			request,
			ApiSuccessGachaResult,
			ApiErrorViewApper
		);

		api.AddSaveResponseToken();

		// The response goes to ApiSuccessGachaResult; errors go to ApiErrorViewApper.
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);

	}

	private void ApiSuccessGachaResult(ServerAccess access, AppData appData)
	{
		GachaDirectionDisplayOption option = GetOption<GachaDirectionDisplayOption>();

		//  課金コインガチャのみ
		if (option.selectGachaData.baseGachaData.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.COIN ||
		    option.selectGachaData.baseGachaData.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN)
		{
			BaseGachaData baseGachaData = option.selectGachaData.baseGachaData;
			// Picks the price to report, e.g. coin 50 and multipleCoin 500 with isMultiple 1
			// reports 500.
			int price = baseGachaData.coin;
			if (option.isMultiple == 1)
			{
				price = baseGachaData.multipleCoin;
			}
			
			APP_DEFINE.METAPS.TrackSpendStone ( 
			                                   APP_DEFINE.METAPS.SUBCATEGORY_SPEND_GACHA, 
			                                   price);
		}


		// Rebuilt on every success, in the order of drop_gacha_data.
		this._getUserCharaDataList = new List<UserCharaData>();
		AppData drop_gacha_data = appData["action"]["drop_gacha_data"];
		foreach (AppData appCharaData in drop_gacha_data)
		{
			// キャラ情報
			UserCharaData userCharaData = new UserCharaData(appCharaData);
			this._getUserCharaDataList.Add(userCharaData);
		}
		
		// ガチャデータ
		foreach (KeyValuePair<object, object> kvp in appData["action"]["update_gacha_data"])
		{
			// Keys are base gacha ids held as strings, e.g. "12" becomes 12; int.Parse throws on a
			// non-numeric key.
			int baseGachaId = int.Parse(kvp.Key.ToString());
			AppData appGachaData = kvp.Value as AppData;


			// ガチャステータスの取得
			MstGachaGroupData mstGachaGroupData = Cache.mst.gachaGroup[option.selectGachaData.baseGachaData.gachaGroupId];
			// The id is resolved in the event gacha master for event groups and in the normal
			// gacha master otherwise; a missing id throws on lookup.
			if (mstGachaGroupData.status == APP_DEFINE.GACHA.GACHA_STATUS.EVENT)
			{
				BaseGachaData baseGachaData = Cache.mst.eventGacha[baseGachaId];
				this._updateGachaData = new GachaData(appGachaData, baseGachaData);
			}
			else
			{
				BaseGachaData baseGachaData = Cache.mst.gacha[baseGachaId];
				this._updateGachaData = new GachaData(appGachaData, baseGachaData);
			}
		}

		// ガチャSP処理
		if(appData["action"].ContainsKey("scout_count_data"))
		{
			// 現在SP
			this._currentSP = (int)appData["action"]["scout_count_data"]["before_scout_point"];

			// 獲得SP
			this._getSP = (int)appData["action"]["scout_count_data"]["get_scout_point"];
		}

		// 追加アイテム
		this._getAdditionalItemList = new List<ItemApiData>();
		// The list is never null after a success; it stays empty when the response has no
		// additional_item_data.
		if(appData["action"].ContainsKey("additional_item_data"))
		{
			AppData additionalItemDataList = appData["action"]["additional_item_data"];

			foreach(AppData additionalItemData in additionalItemDataList)
			{
				ItemApiData itemApiData = new ItemApiData(additionalItemData);
				this._getAdditionalItemList.Add(itemApiData);
			}
		}

		// ガチャAcb事前ダウンロード
		if (option.isMultiple == 0) {
			// A single draw always prefetches its character's audio; indexing [0] throws if
			// drop_gacha_data was empty.
			Cache.mst.GetGachaAcbList (this._getUserCharaDataList[0].mstChara).ForEach ((string fileName) => {
				PreDownloader.AddAcb (fileName, AppCriAtom.BIND_TYPE.TEMP, true);
			});
		} else {
			foreach (UserCharaData userCharaData in _getUserCharaDataList) {
				// A multi draw prefetches audio only for new characters or those at SR rarity or
				// above, comparing rareId against the enum's int value.
				if (userCharaData.newFlg || userCharaData.mstChara.rareId >= (int)APP_DEFINE.CARD.RARE.SR) {
					Cache.mst.GetGachaAcbList (userCharaData.mstChara).ForEach ((string fileName) => {
						PreDownloader.AddAcb (fileName, AppCriAtom.BIND_TYPE.TEMP, true);
					});
				}
			}
		}

		// Reports that prep is done only after all response data is stored.
		ViewPreped();

	}

	// 表示オブジェクトの読み込み
	protected override void ViewActionInstantiate()
	{
		// The bundle name comes from gachaPanelId, so each panel id loads its own bundle.
		InstantiateAssetBundle(
			string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_GACHA_PANEL, gachaDirectionDisplayOption.gachaPanelId),
			APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_GACHA_PANEL,
			trPrefabRoot,
			delegate(GameObject go)
		     {
			gachaPanelViewer = go.GetComponent<GachaPanelViewer>();
			gachaPanelViewer.Init(this);
			// The first result view is loaded only after the viewer exists, which keeps the loads
			// sequential.
			InstantiateResultDataView1();
		});

	}

	/// <summary>
	/// ガチャ結果画面１読み込み
	/// </summary>
	private void InstantiateResultDataView1()
	{
		InstantiateAssetBundle(
			string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_GACHA_PANEL, gachaDirectionDisplayOption.gachaPanelId),
			APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_GACHA_RESULT_PANEL,
			trPrefabRoot,
			delegate(GameObject go)
		     {
			currentGachaResultDataView = go.GetComponent<GachaResultDataView>();
			InstantiateResultDataView2();
		});
	}

	/// <summary>
	/// ガチャ結果画面２読み込み
	/// </summary>
	private void InstantiateResultDataView2()
	{
		InstantiateAssetBundle(
			string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_GACHA_PANEL, gachaDirectionDisplayOption.gachaPanelId),
			APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_GACHA_RESULT_PANEL,
			trPrefabRoot,
			delegate(GameObject go)
		{
			standbyGachaResultDataView = go.GetComponent<GachaResultDataView>();
			GachaPageController gachaPage = AppMgrs.page.CurrentPage as GachaPageController;
			// The page receives both views; ViewInstantiated is called only after this hand-off.
			gachaPage.PoolGachaResultDataView(currentGachaResultDataView, standbyGachaResultDataView);
			ViewInstantiated();
		});
	}

	// 表示したあとの処理
	protected override void ViewActionWillApper()
	{
		// Hides the header and footer before the appear step is reported as finished.
		AppMgrs.scene.HideHeaderFooter(true, true);
		ViewDidApper();
	}
}
