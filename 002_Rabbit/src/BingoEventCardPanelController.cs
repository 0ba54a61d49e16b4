/*
 * Drives the bingo card check (qualifying) panel through the base controller's lifecycle.
 * ViewActionPrep requests the active card from the server. On success the response goes into
 * BingoEventData; the first time, BGM is preloaded and ViewPreped continues the lifecycle, and on
 * later fetches the panel is reactivated and ViewDidApper is called directly.
 * ViewActionInstantiate creates the sub-viewer from an asset bundle when none exists yet, then
 * loads the background. ViewActionWillApper starts the event BGM. On the first display it
 * initializes the sub-viewer with the stored response; on later displays it hides the panel and
 * fetches the card again.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>カード確認(予選)パネルページ</summary>
public class BingoEventCardPanelController : EventPanelControllerBase
{
	/// <summary>
	/// Also used as the panel key in the sub-tutorial lookup in OnDetailType.
	/// </summary>
	protected override APP_DEFINE.EVENT.PANEL_ID eventPanelId => APP_DEFINE.EVENT.PANEL_ID.BINGO_CARD_CHECK;

	/// <summary>
	/// Parent for the card prefab created in InstantiateCardBundle.
	/// </summary>
	[SerializeField] private Transform trPostAssetBundleRoot; //アセットバンドルをインスタンスしたあとの子親
	/// <summary>カード確認(予選) </summary>
	[SerializeField] private BingoEventCardSubViewer bingoEventCardSubViewer;

	/// <summary> アクションAPIでもらったレスポンスデータ </summary>
	private AppData resultData;

	/// <summary>ページの情報を参照するためプロパティ化</summary>
	private EventPageController eventPageController
	{
		// Yields null when the current page is not an EventPageController; LoadBackGround checks
		// for that.
		get { return AppMgrs.page.CurrentPageInfo.Page as EventPageController; }
	}

	private BingoEventCardPanelDisplayOption bingoDispOpt
	{
		// Supplies activeBingoCardId to the card request.
		get { return panelDispOpt as BingoEventCardPanelDisplayOption; }
	}

	#region 再定義された UIViewController の動作

	/// <summary>
	/// カード選択に戻る
	/// </summary>
	public override void OnBack()
	{
		// Always goes to the card select panel of this event, whatever the previous screen was.
		AppMgrs.scene.Next(new EventDisplayOption(getEventId), new BingoEventCardSelectPanelDisplayOption(getEventId));
	}

	/// <summary>
	/// ビンゴカードを取得する
	/// </summary>
	protected override void ViewActionPrep()
	{
		ApiBingoCard();
	}

	/// <summary>
	/// ビンゴカード取得 ApiAccess
	/// </summary>
	private void ApiBingoCard()
	{
		// The query names the user, the event, and the card chosen by the display option.
		IDictionary<object, object> _apiQuery = new Dictionary<object, object>()
		{
				{"user_id", Cache.user.param.userId},
				{"event_id", getEventId},
				{"bingo_card_id", bingoDispOpt.activeBingoCardId}
		};
		string _url = string.Format("event/{0}/bingo/card", getEventId);
		// The success and failure handlers below continue the panel lifecycle either way.
		ApiAccess _api = new ApiAccess(_url, _apiQuery, ApiSuccessBingoList, ApiFailedBingoList);
		AppMgrs.access.AccessSet(_api);
	}

	//API終了時通知

	private void ApiSuccessBingoList(ServerAccess _server, AppData _response)
	{
		// Only the "action" node is kept; it is later passed to the sub-viewer's Init on first
		// display.
		resultData = _response["action"];

		// ビンゴイベント中は所持数確認の都合上必要なのでデータ格納しておく
		BingoEventData.instance.SetBingoMustData(getEventId, resultData);

		// On the first fetch the viewer may not exist yet, because it is created later in
		// ViewActionInstantiate; on later fetches this refreshes items and the board.
		if (bingoEventCardSubViewer != null)
		{
			// 各ビンゴアイテムを交換したあと戻ってくるときの処理
			bingoEventCardSubViewer.OnBackFromExchange(_response["action"]["user_event_item"]);
		}

		// despleyed separates the first display from later ones.
		if (!despleyed)
		{
			// 初回表示時はアセットのロードを行う
			PreDownloader.AddAcb(string.Format(APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT, Cache.mst.mstEventData[getEventId].bgmId), AppCriAtom.BIND_TYPE.TEMP);
			ViewPreped();
		}
		else
		{
			//2度目以降は直接ページをアクティブにして、初期画面表示処理
			gameObject.SetActive(true);
			ViewDidApper();
		}
	}

	private void ApiFailedBingoList(Access _access)
	{
		// Reactivates the object, since a repeat fetch from ViewActionWillApper hid it first.
		gameObject.SetActive(true);
		#region エラー処理記述
		baseStatus = BASE_STATUS.ERROR;

		ViewErrorApper();
		#endregion
	}

	/// <summary>
	/// 背景、イベントバナーアセットのロードを行う
	/// * Panelがアクティブになるときに行う必要がある
	/// </summary>
	protected override void ViewActionInstantiate()
	{
		// A viewer that already exists only needs its background; otherwise the card prefab is
		// loaded first.
		if (bingoEventCardSubViewer != null)
		{
			LoadBackGround();
		}
		else
		{
			InstantiateCardBundle();
		}
	}

	/// <summary>
	/// 背景だけ
	/// </summary>
	private void LoadBackGround()
	{
		if (eventPageController == null)
		{
			return;
		}
		//背景のロード
		string bundle = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_BG_ITEM, getEventId);
		// ViewInstantiated is the completion callback, so the lifecycle continues only after the
		// background is in place.
		eventPageController.LoadBackGroundAsset(bundle, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BG_ITEM, new System.Action(ViewInstantiated));
	}

	private void InstantiateCardBundle()
	{
		//カードのロード
		string fileName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, getEventId);
		InstantiateAssetBundle(fileName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BINGO_CARD, trPostAssetBundleRoot, delegate(GameObject instance)
		{
			// The rest of this callback assumes the prefab carries a BingoEventCardSubViewer.
			bingoEventCardSubViewer = instance.GetComponent<BingoEventCardSubViewer>();
			if (bingoEventCardSubViewer.IsUniqueBackGround)
			{
				// 独自背景を持っている場合はアセットのロード
				string bgFileName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BINGO_CARD_BG, Cache.mst.eventBingoCard[getEventId][BingoEventData.instance.activeBingoCardId].mapId);
				// Loads from the same bundle file but a different prefab, parented under the
				// viewer's trBackGround.
				InstantiateAssetBundle(fileName, bgFileName, bingoEventCardSubViewer.trBackGround, delegate(GameObject bgInstance)
				{
					// 背景ロード終わり
					LoadBackGround();
				}, false, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
			}
			else
			{
				// ここで背景ロードも終わるので用済みのロード削除
				LoadBackGround();

				// ロードされているアセットンドルのトップを削除
				var bundlePath = Path.Combine(APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.UNITY_ASSET], fileName);

				// Only in this branch is the top bundle dropped from the preload cache and unused
				// assets unloaded.
				Cache.RemovePreLoadAssetBundle(bundlePath);
				Resources.UnloadUnusedAssets();
			}
		}, true, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
	}

	/// <summary>
	/// パネルがアクティブになる前の最後の処理
	/// </summary>
	protected override void ViewActionWillApper()
	{
		string bgmName = string.Format(APP_DEFINE.EVENT.BGM_NAME, Cache.mst.mstEventData[getEventId].bgmId);

		// BGM再生
		if (AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.BGM).CurrentCueName != bgmName)
		{
			AppMgrs.audio.PlayBgm(bgmName);
		}
		if (despleyed)
		{
			// On a later display the panel is hidden and the card fetched again;
			// ApiSuccessBingoList shows it and calls ViewDidApper.
			gameObject.SetActive(false);
			ApiBingoCard();
		}
		else
		{
			// 初回の表示時
			bingoEventCardSubViewer.Init(getEventId, resultData);
			bingoEventCardSubViewer.SetDetailButton(OnDetailType);
			ViewDidApper();
		}
	}

	/// <summary>
	/// displayTiming is 0, 1 or 2, coming from the sub-viewer's three detail buttons.
	/// </summary>
	public void OnDetailType(int displayTiming)
	{
		List<MstEventSubTutorialData> failedTutorialData = Cache.mst.GetEventSubTutorialData(getEventId, APP_DEFINE.EVENT.EVENT_TYPE.NONE, eventPanelId, displayTiming);
		CallSubTutorial(failedTutorialData);
	}
	#endregion
}
