/*
 * Drives the bingo card view shown during the qualifying period, on top of the shared sub-viewer.
 * Init builds the map label, the board, the item views and the opening flash animation. It also
 * loads the chosen character image and queues unlocked story ids. When a cell opens, the
 * registered callback refreshes item counts and replays the flash, and EndBingoAction then shows
 * any queued stories. isProcess blocks taps while network, asset, board, animation or gacha work
 * is running. The UpdateEventItemsData override turns off the "clear possible" state on cells the
 * user can no longer afford.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>ビンゴイベントで予選開催中時に表示されるページのサブビュー </summary>
public class BingoEventCardSubViewer : BingoBaseEventSubViewer
{
	#region インスペクタ設定項目

	[Header("Card")]
	[SerializeField] private EventBingoBoardDataView bingoBoardObj; // ビンゴ表示用パーツ（グリッドの初期化とか取得も含む）
	[SerializeField] private EventBingoBoardDataView notSelectBingoBoradView; //空の簡易ビンゴ表示

	[SerializeField] private UILabel lblMapNo;
	[SerializeField] private GameImageView charaImgaeView; // キャラのイラストのロード

	/// <summary>
	/// Public so the panel controller can parent a loaded background under it.
	/// </summary>
	public Transform trBackGround; //背景がついてるてる場合は動的に付け替えられるように

	/// <summary>
	/// A value of NONE makes PlaySe skip the sound for that button.
	/// </summary>
	[SerializeField] private APP_DEFINE.SE_ID detailTapSe; // 詳細ボタンタップ時のSE
	[SerializeField] private APP_DEFINE.SE_ID detail1TapSe; // 詳細ボタン1タップ時のSE
	[SerializeField] private APP_DEFINE.SE_ID detail2TapSe; // 詳細ボタン2タップ時のSE
	[SerializeField] private APP_DEFINE.SE_ID boardTapSe; // ビンゴボードタップ時のSE
	[SerializeField] private APP_DEFINE.SE_ID musicTapSe; // ライブボタンタップ時のSE
	[SerializeField] private APP_DEFINE.SE_ID mapTapSe; // ビンゴマップボタン時のSE

	/// <summary>Card.クリア時自動選曲フラグ</summary>
	[SerializeField] private bool isRandomSelect;
	/// <summary>クリア予想の光らせるエフェクト演出を出すか</summary>
	[SerializeField] private bool isEffectSelect;
	/// <summary>独自背景扱いかどうか</summary>
	[SerializeField] private bool isUniqueBackGround;

	#endregion
	#region プロパティ
	/// <summary> 独自背景扱いかどうかを返す </summary>
	public bool IsUniqueBackGround { get { return isUniqueBackGround; } }
	#endregion

	#region 変数

	//UI設定
	[SerializeField] private string strFormatMapNo = "{0}";

	/// <summary>
	/// Taken from BingoEventData in Init and again in OnBackFromExchange.
	/// </summary>
	protected UserBingoCardStatusData userBingoCardStatus;

	/// <summary>予選のビンゴで開放される可能性があるアプリトップストーリーIDリスト </summary>
	private List<int> openStoryIdList = new List<int>();

	#endregion

	#region BaseBingoEventSubViewer

	/// <summary>処理中かどうか</summary>
	public override bool isProcess
	{
		// Returns true if any source is busy: the base check, network access, asset bundles, the
		// board's own work, its animation, or an opening gacha.
		get
		{
			//通信、ロード中　という時はreturnする
			if (base.isProcess
				|| AppMgrs.access.isProcess
				|| AppMgrs.assettBndle.IsProcessing)
			{
				return true;
			}

			if (bingoBoardObj.isProcess)
			{
				return true;
			}

			if (bingoBoardObj != null && bingoBoardObj.isPlayingAnim)
			{
				return true;
			}

			// ガチャ開封表示中はアドレス遷移を回避する
			if (gachaMgr.isGachaExec)
			{
				return true;
			}

			return false;
		}
	}


	/// <summary>初期化時に呼ばれます</summary>
	public override void Init(int eventId, AppData response = null)
	{
		base.Init(eventId, response);
		ConvertItemManager.Instance.SetData(response);
		// ユーザーが管理者配布アイテムを何個持っているかの格納と表示

		userBingoCardStatus = BingoEventData.instance.activeBingoCardStatusData;

		// The story map is looked up from the active card's mapId and supplies the map number
		// label.
		MstEventBingoStoryMapData mBingoStoryMap = Cache.mst.GetBingoStoryMapData(this.eventId, userBingoCardStatus.mBingoCardData.mapId);

		// マップNo表示
		UtilComponent.SetLabel(lblMapNo, string.Format(strFormatMapNo, mBingoStoryMap.mapNo));

		int bingoCardId = userBingoCardStatus.bingoCardId;

		// ビンゴ表示関係
		if (Cache.mst.eventBingoCard[eventId].ContainsKey(bingoCardId))
		{
			// ビンゴが存在する状態なら空表示を隠す
			UtilComponent.SetActive(notSelectBingoBoradView, false);
		}
		else
		{
			UtilComponent.SetActive(notSelectBingoBoradView, true);
		}

		bingoBoardObj.InitBingoBoard(eventId, bingoCardId, userBingoCardStatus, isRandomSelect, isEffectSelect);
		// 管理者配布イベントアイテムを覚えさせる
		// (before the flash animation, which is handed the item views this makes)
		SetUseEventItemData(response["user_event_item"]);
		// Runs on each opened cell: it refreshes the items from the new response, replays the
		// flash that ends in EndBingoAction, and then passes the action node on.
		bingoBoardObj.SetGridOpenCallback((_resultData) =>
		{ // Cellが開けられたときの処理
			SetUseEventItemData(_resultData["action"]["user_event_item"]);
			bingoBoardObj.StartFlashAnimation(userBingoCardStatus, instanceItemDict, EndBingoAction);
			ConvertItemManager.Instance.SetData(_resultData["action"]);
		});

		if (bingoBoardObj != null)
		{
			// The opening flash runs once during Init, with the item views just built.
			bingoBoardObj.StartFlashAnimation(userBingoCardStatus, instanceItemDict, EndBingoAction);
		}

		// The image is loaded only when a character has been chosen (id above zero).
		if (charaImgaeView != null && BingoEventData.instance.charaSelectId > 0)
		{
			// キャラ画像のロードしてUnloadしない
			string format = APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.BINGO_CHARA_SELECT_IMAGE];
			string imageName = string.Format(format, BingoEventData.instance.eventId, BingoEventData.instance.charaSelectId);
			charaImgaeView.LoadImageName(imageName);
		}

		if (response.ContainsKey("unlock_story_ids"))
		{
			#region reponseからストーリーIDリストを取得してリストに登録する
			// Each unlocked id is cast to int and queued for EndBingoAction.
			foreach (AppData unlockStoryId in response["unlock_story_ids"])
			{
				openStoryIdList.Add((int)unlockStoryId);
			}
			#endregion
		}
	}

	/// <summary> ビンゴ終わったあとの処理 </summary>
	private void EndBingoAction(bool isAllCleared)
	{
		// The story modal opens at index 0 only when at least one id was queued.
		if (openStoryIdList.Count > 0)
		{
			ShowOpenStoryModal(openStoryIdList, 0);
		}
	}
	#endregion
	#region Event handler
	/// <summary>ビンゴマップページへ遷移</summary>
	public void OnBingoMap()
	{
		if (isProcess) { return; }

		PlaySe(mapTapSe);
		var next = new BingoEventCardSelectPanelDisplayOption(eventId);
		AppMgrs.scene.Next(new EventDisplayOption(eventId), next);
	}

	/// <summary>
	/// ビンゴの詳細説明(Tips表示)
	/// </summary>
	public void OnPushEventDetail()
	{
		if (isProcess) { return; }

		PlaySe(detailTapSe);
		// The values 0, 1 and 2 passed by these handlers reach OnDetailType as the display timing.
		eventDetailButtonCb.Invoke(0);
	}

	/// <summary>
	/// ビンゴの詳細説明1(Tips表示)
	/// </summary>
	public void OnPushEventDetailType1()
	{
		if (isProcess) { return; }

		PlaySe(detail1TapSe);
		eventDetailButtonCb.Invoke(1);
	}

	/// <summary>
	/// ビンゴの詳細説明2（Tips表示)
	/// </summary>
	public void OnPushEventDetailType2()
	{
		if (isProcess) { return; }

		PlaySe(detail2TapSe);
		eventDetailButtonCb.Invoke(2);
	}


	/// <summary>ビンゴ選択モーダル表示</summary>
	public void OnBingoDifficultyChange()
	{
		if (isProcess) { return; }

		PlaySe(APP_DEFINE.SE_ID.DONE);

		AssetBundleManager.Instance.LoadPrefab(
			 APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(eventId)
			, UtilFile.GetPrefabName<EventBingoCardSelectDialogController>()
			, (GameObject prefab) =>
			{
				DialogManager.Show<EventBingoCardSelectDialogController>(prefab).SetData
				(
					new object[]
					{
							true,     // 1番目.このダイアログが、「ミッション→」のビンゴから表示されているならtrue
							false,
							isEffectSelect // 3番目.クリア予想の光らせるエフェクトを出せるかどうか.
					}
				)
				.SetDecideAction(args =>
				{
					// args[0] carries the card the user chose in the dialog.
					ChangeBingoCard((MstEventBingoCardData)args[0]);
				});
			}
		);

	}

	/// <summary>選んだ難易度のビンゴカードに書き換えるための遷移</summary>
	private void ChangeBingoCard(MstEventBingoCardData mBingoCard)
	{
		// The select panel is stacked under a card panel for the chosen card, so the card panel
		// rebuilds and requests that card.
		var nextPanels = new List<PanelDisplayOption>()
		{
			new BingoEventCardSelectPanelDisplayOption(eventId),
			new BingoEventCardPanelDisplayOption(eventId, mBingoCard.bingoCardId)
		};
		//ビンゴページに飛び直す
		AppMgrs.scene.NextMulti(new EventDisplayOption(eventId), nextPanels.ToArray());
	}

	/// <summary>ライブボタンが押された時の処理</summary>
	public void OnPushEventLive()
	{
		if (isProcess) { return; }

		PlaySe(musicTapSe);
		// The base method rejects closed events and empty card ids.
		OnPushEventLiveBase(userBingoCardStatus.bingoCardId, userBingoCardStatus.cardUniqueId);
	}
	/// <summary>ビンゴボードが押された時の処理</summary>
	public void OnPushBoard()
	{
		if (isProcess) { return; }
		// Also returns when there is no status, or when the card id is 0, meaning an empty card.
		if (userBingoCardStatus == null || userBingoCardStatus.bingoCardId == 0) { return; } // 空の時はなにもしない

		PlaySe(boardTapSe);

		//ユーザーの持っているアイテム数を使ってフラグの計算
		bool iClear = !isRandomSelect || userBingoCardStatus.isClear; // 	コンプ画面表示可能かどうか

		DialogManager.Show<EventBingoGiftDialogController>().SetData(new object[] { userBingoCardStatus.bingoCardId, userBingoCardStatus, iClear });
	}

	/// <summary>
	/// ガチャモーダルの起動処理
	/// </summary>
	public void OnPushExecGacha()
	{
		// Kept as a public entry point that forwards to the base gacha flow.
		OnEventGacha();
	}

	#endregion

	#region Action Base
	/// <summary> 招待状選択モーダル操作 </summary>
	protected override void UpdateEnd(MstEventBingoCardData mBingoCardData = null)
	{
		//バックで戻っていく（モーダルが閉じる処理）
		AppMgrs.scene.BackPanel();
	}

	protected override void UpdateEventItemsData(MstEventData eventData)
	{
		// The base rebuilds the held counts first, so the comparisons below use fresh numbers.
		base.UpdateEventItemsData(eventData);
		//持っているクリア予定ユーザーアイテムを持っていない場合は通知アイコンを外す
		if (bingoBoardObj != null)
		{
			// ビンゴカードのマスに表示されている他の枠の通知も外す
			foreach (var userBingoGrid in BingoEventData.instance.activeBingoCardStatusData.userBingoGridData)
			{
				// Only cells currently marked as clear-possible are checked again.
				if (userBingoGrid.Value.gridStatus != APP_DEFINE.EVENT.BINGO_GRID_STATUS.CLEAR_POSSIBLE)
				{
					continue;
				}

				// The cell view is found by grid key, and its achievementId selects the required
				// item's master row.
				EventBingoGridDataView gridView = bingoBoardObj.madeGridViewList[userBingoGrid.Key];
				MstEventBingoGridData mGridData = gridView.bingoGridData;
				MstEventItemData mEventItemData = Cache.mst.eventItem[mGridData.achievementId];

				// クリアできない状態でクリアできるマスのパネル表示になっていたら
				if (mGridData.achievementQuantity > BingoEventData.instance.userItemHaving[mEventItemData.itemId].itemCount)
				{
					userBingoGrid.Value.UpdaeClearStatus(APP_DEFINE.EVENT.BINGO_GRID_STATUS.UNACTIVE);
					gridView.animator.SetBool(gridView.strBoolCrelarPossible, false);
				}
			}
		}
	}

	/// <summary>交換所から戻ってきた時の処理</summary>
	public void OnBackFromExchange(AppData userEventItemList)
	{
		//アイテム数の再更新
		SetUseEventItemData(userEventItemList);

		//ビンゴカードの再更新
		userBingoCardStatus = BingoEventData.instance.activeBingoCardStatusData;
		// The board is rebuilt from the refreshed status; no flash animation is started here.
		bingoBoardObj.InitBingoBoard(eventId, userBingoCardStatus.bingoCardId, userBingoCardStatus, isRandomSelect, isEffectSelect);
	}

	protected void PlaySe(APP_DEFINE.SE_ID seId)
	{
		// Buttons whose SE is NONE stay silent.
		if (seId != APP_DEFINE.SE_ID.NONE)
		{
			AppMgrs.audio.PlaySe(seId);
		}
	}
	#endregion

}
