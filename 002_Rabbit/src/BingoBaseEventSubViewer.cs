/*
 * Runs the shared part of a bingo event page's sub-view: it shows the event period, decides
 * whether the event is open right now, and toggles the closed mask and the item-gacha entry. Init
 * stores eventId and must run first, because the item, gacha and live methods all look up master
 * data by that id. Item views are cloned from a hidden prefab, one per itemId, and are kept in
 * instanceItemDict so later refreshes reuse them. The held counts come from the shared
 * BingoEventData. The navigation handlers forward to the current panel only when that panel is an
 * EventPanelControllerBase.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>ビンゴイベントページのサブビューの基底クラス </summary>
public class BingoBaseEventSubViewer : ContentsBehaviour
{
	/// <summary>振り分け：対象外のイベント期間情報 </summary>
	[SerializeField] private UILabel lblEventTarm;
	[SerializeField] private EventItemDataView baseEventItemPrefab; // ロード用ではなく単純な表示パーツ
	[SerializeField] private UIGrid gridEventItems;
	[SerializeField] private GameObject eventBingoGachaItem; // アイテム獲得ガチャ表示
	[SerializeField] private GameObject eventEndMask; // イベント期間外マスク
	[SerializeField] private UILabel lblEnd; // イベント期間外文言
	[SerializeField] protected GameObject objTips;  // Tips用のオブジェクト
	/// <summary>イベント期間の日時フォーマット</summary>
	[SerializeField] private string strFormatEventDate = "MM/dd(ddd)HH:mm";
	/// <summary>{0} ~ {1} のフォーマットで表示</summary>
	[SerializeField] private string strFormatEventTarm = MESSAGE_DEFINE.EVENT.EVENT_OPEN_TARM;

	[SerializeField] private GameObject objLiveButtonShadow;
	/// <summary>イベントアイテム獲得用のガチャオブジェクト</summary>
	[SerializeField] protected EventItemGachaManager gachaMgr;

	/// <summary> バトルイベントライブとストーリーに入るボタン </summary>
	[SerializeField] private EventLiveSwitchButton switchButton;

	/// <summary>
	/// Set only by Init; every Cache.mst lookup below is keyed by it.
	/// </summary>
	protected int eventId;
	/// <summary>
	/// Stays false until Init runs; while it is false, OnPushEventLiveBase ignores presses.
	/// </summary>
	protected bool isEventOpen = false; // イベント開催中なのかどうか
	/// <summary>
	/// Filled by SetEventGachaData and handed unchanged to the gacha manager in OnEventGacha.
	/// </summary>
	protected IDictionary<int, MstEventBingoGachaData> activeGachaData;
	// プレハブのコピー群
	protected IDictionary<int, EventItemDataView> instanceItemDict;
	/// <summary>
	/// Invoked by subclasses with a display-timing value; it stays null until SetDetailButton is
	/// called.
	/// </summary>
	protected System.Action<int> eventDetailButtonCb; // 詳細ボタン押下時のコールバック

	#region 初期化,再利用
	/// <summary>初期化時に呼ばれます</summary>
	public virtual void Init(int eventId, AppData response = null)
	{
		this.eventId = eventId;
		MstEventData mstEventData = Cache.mst.mstEventData[this.eventId];

		// Both dates pass through ConvertFromLanguage before formatting, while the open check
		// below uses the raw values.
		string beginDate = mstEventData.openDate.ConvertFromLanguage().ToString(strFormatEventDate);
		string endDate = mstEventData.closeDate.ConvertFromLanguage().ToString(strFormatEventDate);
		// strFormatEventTarm receives the begin date as {0} and the end date as {1}.
		UtilComponent.SetLabel(lblEventTarm, string.Format(strFormatEventTarm, beginDate, endDate));

		isEventOpen = AppDateTime.IsWithIn(mstEventData.openDate, mstEventData.closeDate); //今開催中なのかどうか

		// The mask is shown exactly when the event is not open.
		UtilComponent.SetActive(eventEndMask, !isEventOpen);
		UtilComponent.SetLabel(lblEnd, MST_MESSAGE.EVENT.EVENT_CLOSED);

		// Runs after eventId is set, because the gacha lookup depends on it.
		SetEventGachaData();

		// カードチェックページの場合nullなので判定が必要
		if (switchButton != null)
		{
			switchButton.InitSwitch(this.eventId);
		}
	}

	public void SetDetailButton(System.Action<int> eventDetailButtonCb)
	{
		// Replaces any earlier callback; nothing is invoked here.
		this.eventDetailButtonCb = eventDetailButtonCb;
	}

	/// <summary>
	/// 配布物を使ったので表示データを更新する
	/// </summary>
	protected void SetUseEventItemData(AppData userEventItemList)
	{
		// The shared held counts are refreshed first, because UpdateEventItemsData reads them from
		// BingoEventData.
		BingoEventData.instance.UpdateUserItemData(userEventItemList);
		// itemDataの更新
		UpdateEventItemsData(Cache.mst.mstEventData[eventId]);
	}

	/// <summary>
	/// イベント配布物のデータを更新（ユーザー所持数を参照します）
	/// </summary>
	protected virtual void UpdateEventItemsData(MstEventData eventData)
	{
		// With no prefab no views are built, and the gacha flag below is not reset either.
		if (baseEventItemPrefab == null)
		{
			return;
		}

		// 複製用プレハブは非表示
		UtilComponent.SetActive(baseEventItemPrefab, false);

		IDictionary<int, MstEventItemData> mstEventAllItem = Cache.mst.GetAllBingoEventItemData(eventData.eventId);
		// Created lazily so that later calls find and reuse the views made earlier.
		if (instanceItemDict == null)
		{
			instanceItemDict = new Dictionary<int, EventItemDataView>();
		}

		foreach (var eventItem in mstEventAllItem)
		{
			EventItemDataView p = null;
			// Views are keyed by itemId, so an item seen before reuses its view and only new items
			// are cloned.
			if (instanceItemDict.ContainsKey(eventItem.Value.itemId))
			{
				p = instanceItemDict[eventItem.Value.itemId];
			}
			else
			{
				p = Object.Instantiate(baseEventItemPrefab);
				instanceItemDict[eventItem.Value.itemId] = p;
			}

			// Runs on every pass, reused views included, so each view ends up under the grid.
			UtilComponent.ReParentTransform(p.transform, gridEventItems.transform);
			MstEventItemData itemData = eventItem.Value;
			// Items the user has no record of are shown through the overload without a held entry.
			if (BingoEventData.instance.userItemHaving.ContainsKey(itemData.itemId))
			{
				p.InitEvnetItemData(itemData, BingoEventData.instance.userItemHaving[itemData.itemId]);
			}
			else
			{
				p.InitEvnetItemData(itemData);
			}

			UtilComponent.SetActive(p, true);
		}

		// Repositions now and also flags repositionNow, so the newly activated children get laid
		// out.
		gridEventItems.Reposition();
		gridEventItems.repositionNow = true;

		// ガチャ用クラスを動作可能に状態にする
		gachaMgr.isGachaExec = false;
	}

	/// <summary>イベントガチャ用のデータを取得して表示を切り替える</summary>
	private void SetEventGachaData()
	{
		activeGachaData = Cache.mst.GetActiveBingoGachaData(eventId); // イベント期間中のガチャが取得できるはず
		// The entry is shown only when at least one active gacha row exists; null and empty both
		// hide it.
		bool isVisibleGacha = activeGachaData != null && activeGachaData.Count > 0;
		UtilComponent.SetActive(eventBingoGachaItem, isVisibleGacha);
	}
	/// <summary> 開催中のボックスイベントを取得して、モーダルを表示する </summary>
	protected void OnEventGacha()
	{
		// Returns early while IsProcess reports something in progress.
		if (IsProcess(true, true, true, true))
		{
			return;
		}
		// UpdateEventItemsData is given as the callback, so the item views and the gacha flag can
		// be refreshed through it.
		gachaMgr.GachaInit(activeGachaData, UpdateEventItemsData);
		gachaMgr.OnPushExecGacha();
	}
	#endregion

	#region アクションベース

	/// <summary> 招待状選択パネルに更新をリクエストする </summary>
	public virtual void UpdateInvitaitonList(MstEventBingoCardData mBingoCardData)
	{
		// The base version only closes the panel through UpdateEnd.
		UpdateEnd(mBingoCardData);
	}

	/// <summary> カード選択パネルに更新をリクエストする </summary>
	public void UpdateBingoCardList(MstEventBingoCardData mBingoCardData)
	{
		UpdateEnd(mBingoCardData);
	}

	/// <summary>
	/// サブタブ一式のリクエストを受け取り、表示されているパネルを更新する
	/// </summary>
	protected virtual void UpdateEnd(MstEventBingoCardData mBingoCardData = null)
	{
		AppMgrs.scene.BackPanel();
	}


	/// <summary>
	/// ライブボタンを押した時の挙動
	/// </summary>
	protected void OnPushEventLiveBase(int bingoCardId, string bingoCardUniqueId)
	{
		// Presses while the event is closed are ignored without any message.
		if (!isEventOpen) { return; }

		// 空の招待状を使用しようとした時の処理
		if (0 >= bingoCardId)
		{
			DialogManager.Show<MessageDialogController>()
				.SetMessage(MESSAGE_DEFINE.EVENT.EVENT_BINGO_NOT_SELECT);
			return;
		}
		// The event id and both card identifiers are carried into the next scene.
		var next = new BingoEventMusicDisplayOption(eventId, bingoCardId, bingoCardUniqueId);
		AppMgrs.scene.Next(next);
	}
	#endregion

	#region Handler

	/// <summary> ビンゴ交換所に遷移する </summary>
	public void OnExchange()
	{
		if (isProcess) { return; }

		// The as cast gives null for any other panel type, and then nothing happens.
		if (AppMgrs.page.CurrentPanel != null)
		{
			EventPanelControllerBase p = AppMgrs.page.CurrentPanel as EventPanelControllerBase;
			if (p) { p.OnExchange(); }
		}
	}

	/// <summary> アイテム獲得ガチャに遷移する </summary>
	public void OnBoxGacha()
	{
		if (isProcess) { return; }

		if (AppMgrs.page.CurrentPanel != null)
		{
			EventPanelControllerBase p = AppMgrs.page.CurrentPanel as EventPanelControllerBase;
			if (p) { p.OnBoxGacha(); }
		}
	}

	/// <summary>
	/// ボスキャラのストーリーに遷移する
	/// </summary>
	public void OnSpecialStory()
	{
		// Unlike OnExchange and OnBoxGacha, this handler has no isProcess guard.
		if (AppMgrs.page.CurrentPanel != null)
		{
			EventPanelControllerBase p = AppMgrs.page.CurrentPanel as EventPanelControllerBase;
			if (p) { p.OnSpecialStory(); }
		}
	}

	protected void ShowOpenStoryModal(List<int> storyIds, int index, System.Action callback = null)
	{
		// There is no separate CurrentPanel null check; a null panel yields a null cast and the
		// body is skipped.
		EventPanelControllerBase p = AppMgrs.page.CurrentPanel as EventPanelControllerBase;

		if (p)
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			p.ShowOpenStoryModal(storyIds, index, callback);
		}
	}

	public void OnTapStory()
	{
		// The sound plays before the panel checks, so it is heard even when no story opens.
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		if (AppMgrs.page.CurrentPanel != null)
		{
			EventPanelControllerBase p = AppMgrs.page.CurrentPanel as EventPanelControllerBase;
			if (p) { p.OnSpecialStory(); }
		}
	}
	#endregion
}
