/*
 * Runs the event box gacha screen. On preparation it reads the event id from the display option
 * and requests the user's box gacha list. The success handler merges the server's step states with
 * master data into a dictionary keyed by step id, which the top view renders along with draw and
 * reset callbacks. A draw stores the gacha id, calls the result API, updates that shared
 * dictionary and the item counters, then switches to result mode. A reset replaces the stored
 * gacha's step entry with the server's new statuses. Back leaves result mode first and only leaves
 * the panel from top mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rabbit.Model;
using UnityEngine;

public class EventBoxGachaPanelController : PanelController
{
	/// <summary> 画面の表示モード </summary>
	private enum DispMode
	{
		/// <summary>
		/// TOP shows the draw screen with header and footer; RESULT hides them and plays the result
		/// view.
		/// </summary>
		TOP,
		RESULT,
	}

	[SerializeField]
	private EventBoxGachaTopDataView topView;

	[SerializeField]
	private EventBoxGachaResultDataView resultView;

	public UIGrid gridUserItem;
	public UISprite userItemBg;
	public GameObject baseUserItemDataView;

	public GameImageView backGroundImage;

	//Lang
	public UILabel lblItemTitle;
	public UILabel lblExchangeTitle;
	public UILabel lblHelpTitle;
	public UILabel lblBoxDetailButton;
	public UILabel lblBoxResetButton;

	// パネルに渡されたデータ
	private int eventId;
	/// <summary>
	/// Gacha id of the latest draw or reset request. The success handlers use it to find that
	/// gacha's step entry, so it must be set before each request is sent.
	/// </summary>
	private int eventBoxGachaId;

	private EventBoxGachaPanelDisplayOption dispOption;

	/// <summary> 画面状態 </summary>
	private DispMode dispMode;

	/// <summary>
	/// チュートリアルモデルを保持する
	/// </summary>
	protected IEventSubTutorialModel _eventSubTutorialModel;

	/// <summary> 交換項目ごとの残り交換可能回数 </summary>
	private IDictionary<int, int> exchangeCount = new Dictionary<int, int>();

	/// <summary> ボックスガチャステップ情報の辞書 <ステップID, ユーザーのボックスガチャデータ> </summary>
	private Dictionary<int, UserEventBoxGachaData> dicUserGachaBoxData = new Dictionary<int, UserEventBoxGachaData>();

	/// <summary> ユーザーが持っているアイテムのリスト </summary>
	private List<EventUserItemDataView> userItemViews = new List<EventUserItemDataView>();

	////////////////////////////////////////////////////////////////////////////////////////////////////////////////

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	#region Panel Function

	protected override void ViewActionPrep()
	{
		// Lang設定
		lblHelpTitle.SetLabel(MST_MESSAGE.PANEL_NAME_DICT[APP_DEFINE.PANEL_ID.EVENT_BOX_GACHA]);
		lblBoxDetailButton.SetLabel(MST_MESSAGE.BOX_GACHA.DETAIL_BUTTON);
		lblBoxResetButton.SetLabel(MST_MESSAGE.BOX_GACHA.RESET_BUTTON);

		dispOption = GetOption<EventBoxGachaPanelDisplayOption>();
		// Without an option, eventId keeps its default of 0, and every later master lookup and
		// request uses that value.
		if( dispOption != null ) {
			eventId = dispOption.eventId;
		}

		// Built only after eventId is known, because the model is tied to that event.
		_eventSubTutorialModel = new EventSubTutorialModel(eventId, APP_DEFINE.EVENT.PANEL_ID.BOX_GACHA);

		// ユーザーのデータ一式通信
		ApiBoxGachaList(eventId);
	}

	protected override void SetSubTutorialList()
	{
		subTutorialList = _eventSubTutorialModel.GetSubTutorialList(102);
	}

	protected override void ViewActionWillApper()
	{
		// 背景画像を変更
		if (backGroundImage != null)
		{
			backGroundImage.LoadImageName(this.getExchangeBgImageName());
		}

		// Counters are rebuilt on every appearance, so they reflect the current master data for
		// this event.
		CreateUserItem();

		// 画面種別を変更する
		ChangeDispMode(DispMode.TOP);

		base.ViewDidApper();
	}

	#region Sub Tutorial
	/// <summary>
	/// サブチュートリアルの表示を行いたい場合override
	/// </summary>
	protected override void CallSubTutorial()
	{
		// 見たことがなければ開始する
		if (_eventSubTutorialModel.IsLookedTargetEvent())
		{
			// Nothing is saved or shown when the event's tutorial has already been seen.
			return;
		}

		subTutorialObjects = new List<GameObject>();

		// The seen state is saved before the tutorial is shown. OnHelpButton calls ViewSubTutorial
		// directly and bypasses this check.
		_eventSubTutorialModel.SaveSubTutorialData();

		// チュートリアルが始まる
		ViewSubTutorial();
	}

	/// <summary>
	/// チュートリアル開始
	/// </summary>
	protected void ViewSubTutorial()
	{
		// チュートリアルがあるか
		if (subTutorialList.Count == 0)
		{
			// ないなら終了
			return;
		}

		// チュートリアルIndexの最初に戻す
		subTutorialIndex = 0;

		// チュートリアル表示
		LoadSubTutorialItem();
	}
	#endregion

	#endregion


	#region Local Function

	/// <summary>
	/// ユーザーアイテムを作成
	/// </summary>
	private void CreateUserItem()
	{
		// 現在所持してるイベントアイテムを取得
		UtilComponent.DestroyChildren(gridUserItem.gameObject);
		int count = 0;

		// 交換が行っているアイテムのタイプを取得
		IDictionary<int, MstEventBoxGachaData> eventDataDict = Cache.mst.GetEventBoxGachaDictionary(eventId);
		// With no master data for the event, the grid stays empty.
		if (eventDataDict == null)
		{
			return;
		}

		// Collects the distinct cost items per drop type, taken from each gacha's first step. For
		// example, two gachas that both cost item 5 of the same type yield one entry with the list
		// [5].
		var exchangeItemTypes = new Dictionary<APP_DEFINE.DROP_TYPE, List<int>>();

		foreach (var item in eventDataDict)
		{
			// 最初のステップを取得し、アイテムを取得
			var stepData = Cache.mst.GetEventBoxGachaFirstStep(item.Value.id);
			if (stepData == null)
			{
				// Gachas without a first step contribute no counter.
				continue;
			}

			var itemType = (APP_DEFINE.DROP_TYPE)stepData.itemType;

			if (exchangeItemTypes.ContainsKey(itemType))
			{
				if (!exchangeItemTypes[itemType].Contains(stepData.itemId))
				{
					exchangeItemTypes[itemType].Add(stepData.itemId);
				}
			}
			else
			{
				exchangeItemTypes.Add(itemType, new List<int>() { stepData.itemId });
			}
		}

		userItemViews.Clear();

		// ユーザーアイテムを作成する
		for (int i = 0; APP_DEFINE.EVENT.EVENT_EXCHANGE_TYPE_ORDER.Count > i; i++)
		{
			// Types that are present but missing from EVENT_EXCHANGE_TYPE_ORDER get no counter.
			// Within a type, item ids keep the order in which they were first seen.
			var type = APP_DEFINE.EVENT.EVENT_EXCHANGE_TYPE_ORDER[i];

			if (exchangeItemTypes.ContainsKey(type))
			{
				foreach (int itemId in exchangeItemTypes[type])
				{
					count++;

					// NOTE: NGUIのGridは初期表示時はTransformの位置通りにnameでソートされて並ぶので、その仕様を利用
					GameObject itemObj = UtilComponent.CopyGameObject(
					baseUserItemDataView,
					gridUserItem.transform
					);

					// 交換してるアイテムを区別する
					var dataView = itemObj.GetComponent<EventUserItemDataView>();

					// Each copy is bound to its type and item before it is shown.
					dataView.InitUserItem(type, itemId);
					dataView.ViewWillApper();

					// Kept so the draw success handler can refresh these counters afterwards.
					userItemViews.Add(dataView);
				}
			}
		}

		// Lays out the copies once all of them exist.
		gridUserItem.Reposition();
	}

	/// <summary>
	/// 交換画面の背景画像
	/// </summary>
	/// <returns>カスタムの画像名</returns>
	private string getExchangeBgImageName()
	{
		// A value of 0 selects the default exchange background. Any other number is formatted into
		// the custom name pattern; for example, 3 is passed as "3".
		int exchangeCustomNameNum = Cache.mst.mstEventData[eventId].exchangeBackImage;

		if (exchangeCustomNameNum == 0)
		{
			// 0の場合はデフォルトの画像を返す
			return APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.EXCHANGE_BG];
		}
		else
		{
			return string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.EXCHANGE_CUSTOM_BG], exchangeCustomNameNum.ToString());
		}
	}

	private void ChangeDispMode(DispMode mode)
	{
		dispMode = mode;

		switch (dispMode)
		{
			case DispMode.TOP:
				{
					// TOP restores header and footer and hides the result view.
					AppMgrs.scene.ApearHeaderFooter();

					topView.ViewWillApper();
					resultView.ViewWillDisappear();
				}
				break;
			case DispMode.RESULT:
				{
					AppMgrs.scene.HideHeaderFooter(true);

					// The result view's back button routes through OnBack, and its one and
					// multiple buttons reuse the top view's handlers. Drawing again from the
					// result screen therefore takes the same request path. The delegates are added
					// each time RESULT is entered.
					resultView.InitButton(OnBack, topView.OnOneButton, topView.OnMultipulButton);
					resultView.ViewWillApper();
				}
				break;
		}
	}

	#endregion


	#region Function

	/// <summary> OnBackイベント </summary>
	public override void OnBack()
	{
		// In result mode, back only returns to the top screen. The panel itself is left only from
		// top mode.
		switch (dispMode)
		{
			case DispMode.TOP:
				BackPrevPanel();
				break;
			case DispMode.RESULT:
				ChangeDispMode(DispMode.TOP);
				break;
		}
	}

	/// <summary>
	/// 戻る処理
	/// </summary>
	void BackPrevPanel()
	{
		// Reads panelDispOpt, not the dispOption field. Without an option of this type, the
		// default back is used.
		var opt = panelDispOpt as EventBoxGachaPanelDisplayOption;

		if (opt == null)
		{
			base.OnBack();
			return;
		}

		// An explicit target needs both a page and a panel. Otherwise a supplied callback is used,
		// and failing that, the default back.
		if (opt.BackPageId != APP_DEFINE.PAGE_ID.NONE &&
			opt.BackPanelId != APP_DEFINE.PANEL_ID.NONE)
		{
			AppMgrs.scene.Next(opt.BackPageId, null, opt.BackPanelId);
		}
		else if (opt.onBackPanelAction != null)
		{
			opt.onBackPanelAction();
		}
		else
		{
			base.OnBack();
		}
	}

	/// <summary> Helpボタンが押された時 </summary>
	public void OnHelpButton()
	{
		// サブチュートリアルの表示
		ViewSubTutorial();
	}

	/// <summary> ガチャボックスの一覧取得 </summary>
	private void ApiBoxGachaList(int eventId)
	{
		// Requests every box gacha of the event. Errors go to ApiErrorViewApper rather than the
		// dialog handling in ApiError.
		IDictionary<object, object> reqData = new Dictionary<object, object>()
		{
			{ "event_id", eventId }
		};

		// Apiアクセスデータを作成
		ApiAccess api = new ApiAccess("event/gacha/box/list", reqData, ApiSuccessBoxGachaList, ApiErrorViewApper);

		// Apiアクセス開始
		AppMgrs.access.AccessSet(api);
	}

	/// <summary> ガチャボックスのリスト取得 </summary>
	private void ApiBoxGachaList(int eventId, int gachaId)
	{
		IDictionary<object, object> reqData = new Dictionary<object, object>()
		{
			{ "event_id", eventId },
			{ "event_box_gacha_id", gachaId }
		};

		// Apiアクセスデータを作成
		ApiAccess api = new ApiAccess("event/gacha/box/list", reqData, ApiSuccessBoxGachaList, ApiErrorViewApper);

		// Apiアクセス開始
		AppMgrs.access.AccessSet(api);
	}

	/// <summary> ガチャボックスの(一覧、ステップ別情報等一式)の通信が成功した時 (view::PrepData) </summary>
	private void ApiSuccessBoxGachaList(Access access, AppData data)
	{
		//使ってるガチャId
		var bingoIds = new HashSet<int>();

		//・user_gacha_status<イベントボックスガチャステップの配列 MST_EventBoxGachaStep>
		//・user_gacha_data<ガチャID別、イベントボックスガチャステップID別の配列>
		if (data != null)
		{
			// Both sections are optional. With null data only the master placeholders below are
			// added.
			var action = data["action"];

			// ユーザーのイベントアイテムの更新
			Cache.user.SetEventItemData(action["user_event_item"]);

			// ユーザーデータを初期化する
			if (action.ContainsKey("user_gacha_status"))
			{
				var userGachaStatus = action["user_gacha_status"];

				foreach (AppData useInfo in userGachaStatus.GetArray())
				{
					// Entries are added with Add, so each step id may appear only once across the
					// status list and the dictionary's existing entries.
					var userGachaBox = new UserEventBoxGachaData(useInfo);

					//ViewData設定
					dicUserGachaBoxData.Add(userGachaBox.stepId, userGachaBox);

					//使ってるガチャId
					bingoIds.Add(userGachaBox.gachaId);
				}

			}

			// 状態の更新
			if (action.ContainsKey("user_gacha_data"))
			{
				var userGachaBoxData = action["user_gacha_data"];

				foreach (KeyValuePair<object, object> obj in userGachaBoxData)
				{
					int stepId;
					// Keys arrive as strings. Non-numeric keys, and step ids with no status entry,
					// are ignored.
					if (int.TryParse((string)obj.Key, out stepId))
					{
						if(dicUserGachaBoxData.ContainsKey(stepId)){
							dicUserGachaBoxData[stepId].UpdateContensInfo((AppData)obj.Value);
						}
					}
				}
			}
		}

		//Mst使って始まってないGachaを取得
		IDictionary<int, MstEventBoxGachaData> mstBoxGachaData = Cache.mst.GetEventBoxGachaDictionary(eventId);
		// Every master gacha the user has not started gets a placeholder for its first step. For
		// example, if the status list only covers gacha 1 at step 12, gacha 2 is added under its
		// first step id.
		foreach (var contents in mstBoxGachaData)
		{
			//ステップ取得
			var firstStep = Cache.mst.GetEventBoxGachaFirstStep(contents.Value.id);

			// Skipped when the gacha already has a status, even if that status is at a later step
			// than the first.
			if (bingoIds.Contains(firstStep.eventBoxGachaId))
			{
				continue;
			}
			if (dicUserGachaBoxData.ContainsKey(firstStep.id))
			{
				continue;
			}
			//ViewData設定
			dicUserGachaBoxData.Add(firstStep.id, new UserEventBoxGachaData(contents.Value.id, firstStep.id));
		}

		if (null != topView)
		{
			// Hands the merged dictionary to the top view together with the draw and reset
			// callbacks; the reset handler passes false as the last argument instead.
			topView.SetData(
				eventId,
				dicUserGachaBoxData,
				ApiBoxGachaResult,
				ApiBoxGachaReset,
				true
			);
		}

		// Reached whether or not data was null, so the panel always finishes preparation after a
		// successful response.
		ViewPreped();
	}


	/// <summary> ガチャボックスの結果を通信 </summary>
	private void ApiBoxGachaResult(int count, int gachaId)
	{
		//ボックスガチャIdを保存
		eventBoxGachaId = gachaId;

		// count is the number of draws requested in one call.
		IDictionary<object, object> reqData = new Dictionary<object, object>()
		{
			{ "event_id", eventId },
			{ "event_box_gacha_id", gachaId },
			{ "count", count },
		};

		// Apiアクセスデータを作成
		ApiAccess api = new ApiAccess("event/gacha/box/result", reqData, ApiSuccessBoxGachaResult, ApiGiveup, ApiError);

		// Apiアクセス開始
		AppMgrs.access.AccessSet(api);
	}

	/// <summary> ガチャボックスの結果取得の通信が成功した時 </summary>
	private void ApiSuccessBoxGachaResult(Access access, AppData data)
	{
		MstEventBoxGachaStepData stepData = null;

		List<MstEventBoxGachaItemData> getItemList = new List<MstEventBoxGachaItemData>();

		//・event_gatapon_limit_log< 実行したGachaID,EventGatapon実行カウント数配列 >
		//・user_gacha_data<イベントボックスガチャステップ実行結果とユーザーのイベントボックスガチャステップの状態配列 >
		//・result<該当アイテムのIDの配列>

		if (data != null)
		{
			var action = data["action"];

			// ユーザーのイベントアイテムの更新
			Cache.user.SetEventItemData(action["user_event_item"]);


			//ステップ情報取得
			if (action.ContainsKey("result"))
			{
				// Takes the first step entry whose gacha id matches the drawn gacha, so one entry
				// per gacha is assumed.
				var stepId = dicUserGachaBoxData.Values.Where(e => eventBoxGachaId == e.gachaId).First().stepId;
				stepData  = Cache.mst.GetEventBoxGachaStep(eventBoxGachaId, stepId);

				if (stepData != null)
				{
					//Mstから景品リストの取得
					var dicItemData = Cache.mst.GetEventBoxGachaItemDictionary(stepData.eventBoxGachaDataId);

					//ResultIdから景品取得
					foreach (AppData resultId in action["result"].GetArray())
					{
						int resultItemId;

						// Result ids are parsed from strings and looked up in the step's prize
						// table. A result of ["7","7"] adds prize 7 twice, so repeated prizes stay
						// separate items.
						if (int.TryParse((string)resultId, out resultItemId))
						{
							getItemList.Add(dicItemData[resultItemId]);
						}
					}
				}
			}

			//データ更新
			if (action.ContainsKey("user_gacha_data"))
			{
				var userBoxData = action["user_gacha_data"];

				foreach (KeyValuePair<object, object> obj in userBoxData)
				{
					int stepId;
					if (int.TryParse((string)obj.Key, out stepId))
					{
						if (dicUserGachaBoxData.ContainsKey(stepId))
						{
							dicUserGachaBoxData[stepId].UpdateContensInfo((AppData)obj.Value);
							// Each returned step also receives the number of prizes obtained in
							// this draw.
							dicUserGachaBoxData[stepId].UpdateDrawCount(getItemList.Count);
						}
					}
				}

			}

		}

		if (null != resultView)
		{
			// Starts the result animation with the prize list before the mode switch shows the
			// view.
			resultView.SetData(getItemList);
		}

		if (null != topView)
		{
			topView.ViewUpdate();
		}


		// ユーザーアイテムの更新
		foreach (var item in userItemViews)
		{
			// Entries may be null if their objects were destroyed, so those are skipped.
			if (null != item)
			{
				item.ViewUpdate();
			}
		}

		// NOTE: アニメーション表示に戻る

		ChangeDispMode(DispMode.RESULT);
	}


	/// <summary> ガチャボックスのリセットを通信 </summary>
	private void ApiBoxGachaReset(int gachaId)
	{
		//ボックスガチャIdを保存
		eventBoxGachaId = gachaId;

		IDictionary<object, object> reqData = new Dictionary<object, object>()
		{
			{ "event_id", eventId },
			{ "event_box_gacha_id", gachaId }
		};

		// Apiアクセスデータを作成
		ApiAccess api = new ApiAccess("event/gacha/box/reset", reqData, ApiSuccessBoxGachaReset, ApiGiveup, ApiError);

		// Apiアクセス開始
		AppMgrs.access.AccessSet(api);
	}

	/// <summary> ガチャボックスのリセットの通信が成功した時 </summary>
	private void ApiSuccessBoxGachaReset(Access access, AppData data)
	{

		if (data != null)
		{
			var action = data["action"];

			// ユーザーデータを初期化する
			if (action.ContainsKey("user_gacha_status"))
			{

				// Removes the reset gacha's current step entry before re-adding statuses. Statuses
				// for steps already held are skipped, so only new steps are added.
				var stepId = dicUserGachaBoxData.Values.Where(e => eventBoxGachaId == e.gachaId).First().stepId;
				dicUserGachaBoxData.Remove(stepId);
				var userGachaStatus = action["user_gacha_status"];

				foreach (AppData gachaStatus in userGachaStatus.GetArray())
				{
					var userGachaBox = new UserEventBoxGachaData(gachaStatus);

					// 登録されてる場合は読み飛ばす
					if (dicUserGachaBoxData.ContainsKey(userGachaBox.stepId))
					{
						continue;
					}

					//ViewData設定
					dicUserGachaBoxData.Add(userGachaBox.stepId, userGachaBox);

				}
			}

		}

		if (null != topView)
		{
			topView.SetData(
				eventId,
				dicUserGachaBoxData,
				ApiBoxGachaResult,
				ApiBoxGachaReset,
				false
			);

			// Refreshes the view after SetData has received the updated dictionary.
			topView.ViewUpdate();
		}
	}

	/// <summary> 通信を諦めた時 </summary>
	public void ApiGiveup(Access access)
	{
		// Giving up marks the panel as errored.
		baseStatus = PrefabBehaviour.BASE_STATUS.ERROR;
	}

	/// <summary> 通信エラー時 </summary>
	private void ApiError(Access access, AppData data)
	{
		// Only server accesses get a dialog; any other access type returns silently.
		var serverAccess = access as ServerAccess;
		if (serverAccess == null)
		{
			return;
		}

		// Code 6945 shows a single-button message whose confirm cancels the access. Other errors
		// offer retry or cancel when the response allows a retry, and otherwise only cancel.
		if (serverAccess.MatchResponseCode(6945))
		{
			DialogManager.Show<MessageDialogController>()
				.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
				.SetMessage(ServerAccess.GetErrorMessage(serverAccess))
				.SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, _ =>
				{
					access.Cancel(false);
				});
		}
		else if (serverAccess.Response.IsRetry)
		{
			serverAccess.ShowRetryOrCancelDialog();
		}
		else
		{
			serverAccess.ShowCancelDialog(null);
		}
	}

	#endregion
}
