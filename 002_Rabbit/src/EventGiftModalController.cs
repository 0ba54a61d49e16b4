/*
 * Shows an event's rewards in a modal, switching between ranking rewards and point exchanges, each
 * split into tabs on a looping strip. The event id and the user's points come from the modal's
 * option dictionary, and ViewActionPrep builds the groups once. The first appearance calls
 * OnToggle, which flips the mode and rebuilds the tabs and list. Update watches the tab under
 * contentPoints[1] and loads its group when the name changes. OnToggle and OnArrow hold a process
 * count and disable the colliders in bcList until WaitMoldingTime finishes the layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Event Rewardデータのモーダルダイアログ
/// </summary>
public class EventGiftModalController : ModalController
{
	/// <summary>
	/// リストのtable
	/// </summary>
	public UITable tblList;

	/// <summary>
	/// スクロールビュー
	/// </summary>
	public UIScrollView scrollView;

	/// <summary>
	/// BG画像
	/// </summary>
	public GameImageView imageBackground;

	/// <summary>
	/// 切り替えボタン（「ランキング報酬」はこのボタンを押す）の画像
	/// </summary>
	public GameImageView imageToggle;

	/// <summary>
	/// タブ
	/// </summary>
	public Transform trTabParent;

	/// <summary>
	/// タブのloopContents
	/// </summary>
	public LoopContents loopContents;

	/// <summary>
	/// タブのポジション
	/// </summary>
	public Transform trTabPositonX;

	/// <summary>
	/// タブオブジェクト
	/// </summary>
	public EventExchangeTabView tabView;

	/// <summary>
	/// ターゲットとなるイベントのID
	/// </summary>
	protected int targetEventId = 0;

	/// <summary>
	/// ユーザのポイント
	/// </summary>
	protected int userPoint = 0;

	/// <summary>
	/// リワードの総数
	/// </summary>
	protected int totalRewardCount = 0;

	/// <summary>
	/// リワードタブのリスト
	/// </summary>
	protected List<MstEventExchangeData[]> eventRewardGroupList;

	/// <summary>
	/// ランキングタブのリスト
	/// </summary>
	protected List<List<MstEventRankingData>> eventRankingGroupList;

	/// <summary>
	/// 画面切り替え中かどうか
	/// </summary>
	protected bool isSwitching = false;

	/// <summary>
	/// SwitchCollider turns every element off during a switch or tab move and back on in
	/// WaitMoldingTime.
	/// </summary>
	public BoxCollider[] bcList = new BoxCollider[5];

	/// <summary>
	/// Cleared on the first layout, so base.ViewActionWillApper runs only once.
	/// </summary>
	protected bool isFirst = true;

	/// <summary>
	/// ランキング一覧を表示するかどうか
	/// </summary>
	protected bool isRankingList = true;

	/// <summary>
	/// 現在のタブ
	/// </summary>
	protected string currentObjNo = "0";

	/// <summary>
	/// ポイント表示フォーマット
	/// </summary>
	protected virtual string pointFormat
	{
		get { return MESSAGE_DEFINE.EVENT.EVENT_POINT_COUNT; }
	}

	/// <summary>
	/// Tab copies are named by index, so a name differing from currentObjNo means another tab now
	/// sits under contentPoints[1] and its group is loaded. The check is skipped while isSwitching
	/// is set.
	/// </summary>
	public void Update()
	{
		if (isSwitching)
		{
			return;
		}

		foreach (Transform t in loopContents.contentPoints[1].transform)
		{
			if (currentObjNo != t.name)
			{
				currentObjNo = t.name;
				CreateList();
			}
		}
	}

	/// <summary>
	/// ビューの準備
	/// </summary>
	protected override void ViewActionPrep()
	{
		// 必要データを取得
		targetEventId = (int)modalDispOpt.option["event_id"];
		// Both option values are unboxed with an int cast, so each key must be present and hold an
		// int.
		userPoint = (int)modalDispOpt.option["user_event_point"];
		imageBackground.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MODAL_BACK], targetEventId), false);
		IDictionary<int, MstEventRankingData> mstEventRanking = Cache.mst.mstEventRankingDataWithKeyValue(targetEventId.ToString());
		// The toggle is shown only when the event has ranking data.
		bool isActiveRankingRewardBtn = (mstEventRanking.Count > 0);
		UtilComponent.SetActive(imageToggle, isActiveRankingRewardBtn);
		CreateShowList();
		ViewPreped();
	}

	/// <summary>
	/// 表示する前
	/// </summary>
	protected override void ViewActionWillApper()
	{
		// isRankingList starts true, so this first toggle opens the exchange view.
		OnToggle();
	}

	/// <summary>
	/// 表示するリストを作成
	/// </summary>
	private void CreateShowList()
	{
		int count = 0;
		int rewardCount = 0;
		eventRewardGroupList = new List<MstEventExchangeData[]>();
		List<MstEventExchangeData> exchangeList = new List<MstEventExchangeData>();
		totalRewardCount = Cache.mst.mstEventExchangeDataWithKeyValue(targetEventId.ToString()).Count;
		foreach (KeyValuePair<int, MstEventExchangeData> kvp in Cache.mst.mstEventExchangeDataWithKeyValue(targetEventId.ToString()))
		{
			count++;
			rewardCount++;
			MstEventExchangeData data = kvp.Value;
			exchangeList.Add(data);
			// Exchanges are grouped REWARD_LIST_COUNT per array in enumeration order, with the
			// remainder in the last array; 23 entries at 10 per tab give 10, 10 and 3. The groups
			// keep their order, so tab i holds group i.
			if (rewardCount == APP_DEFINE.EVENT.REWARD_LIST_COUNT || count == totalRewardCount)
			{
				MstEventExchangeData[] exchanges = new MstEventExchangeData[exchangeList.Count];
				exchangeList.CopyTo(exchanges);
				eventRewardGroupList.Add(exchanges);
				exchangeList.Clear();
				rewardCount = 0;
			}
		}

		int mrCount = 0;
		int rankStart = 1;
		int rankEnd = 1;
		eventRankingGroupList = new List<List<MstEventRankingData>>();
		{//ranking
			IDictionary<int, MstEventRankingData> mstEventRanking = Cache.mst.mstEventRankingDataWithKeyValue(targetEventId.ToString());
			if (mstEventRanking.Count > 0)
			{
				// Each pass puts every entry whose fromRank equals rankStart into one group and
				// moves rankStart past its toRank. Entries 1–1, 2–10 and 11–50 give three groups.
				// The loop ends once all entries are grouped, which needs ranges chained from rank
				// 1 without gaps.
				while (mrCount < mstEventRanking.Count)
				{
					List<MstEventRankingData> rankings = new List<MstEventRankingData>();
					foreach (KeyValuePair<int, MstEventRankingData> kvp in mstEventRanking)
					{
						MstEventRankingData data = kvp.Value;
						if (data.fromRank == rankStart)
						{
							rankEnd = data.toRank;
							rankings.Add(data);
							mrCount++;
						}
					}
					if (rankings.Count > 0)
					{
						eventRankingGroupList.Add(rankings);
						rankStart = rankEnd + 1;
					}

				}
			}
			SetActiveToggle();
		}
	}

	/// <summary>
	/// 切り替えボタンを表示中かどうか
	/// </summary>
	protected virtual void SetActiveToggle()
	{
		// Overridable. This reads the master data again and shows the toggle only when ranking
		// entries exist.
		UtilComponent.SetActive(imageToggle, Cache.mst.mstEventRankingDataWithKeyValue(targetEventId.ToString()).Count > 0);
	}

	/// <summary>
	/// 数値が名前の子を削除
	/// </summary>
	protected void DestoryLabels()
	{
		int preNumber;
		// Only children whose names parse as integers, the index-named tab copies, are destroyed.
		// Object.Destroy completes at the end of the frame.
		List<GameObject> childrenList = UtilComponent.GetAllChildren(loopContents.gameObject);
		foreach (GameObject obj in childrenList)
		{
			if (int.TryParse(obj.name, out preNumber))
			{
				Object.Destroy(obj);
			}
		}
	}

	/// <summary>
	/// タブ機能のデータを作成
	/// </summary>
	protected virtual void CreateTabData()
	{
		DestoryLabels();
		// Puts the strip back at the anchor's x and z, keeping its y, before new tabs are added.
		loopContents.transform.localPosition = new Vector3 (
				trTabPositonX.localPosition.x,
				loopContents.transform.localPosition.y,
				trTabPositonX.localPosition.z);
			
		if (isRankingList)// 表示用データ作成（ランキング）
		{
			CreateRankingTabData(eventRankingGroupList);
		}
		else// 表示用データ作成（交換）
		{
			CreateRewardTabData(eventRewardGroupList);
		}
	}

	/// <summary>
	/// タブデータを生成（ランキング）
	/// </summary>
	/// <param name="rankingDataList">Ranking data list.</param>
	protected void CreateRankingTabData(List<List<MstEventRankingData>> rankingDataList)
	{
		string rankStr = string.Empty;
		List<LoopContentInfo> infoList = new List<LoopContentInfo>();
		int len = rankingDataList.Count;
		for (int i = 0; i < len; i++)
		{
			// The label comes from the group's first entry: one rank when fromRank equals toRank,
			// otherwise a range.
			MstEventRankingData data = rankingDataList[i][0];
			if (data.fromRank == data.toRank)
			{
				rankStr = string.Format(APP_DEFINE.EVENT.RANKING_FORMAT_ONE, data.fromRank);
			}
			else
			{
				rankStr = string.Format(APP_DEFINE.EVENT.RANKING_FORMAT_FROMTO, data.fromRank, data.toRank);
			}

			// Update compares the name i with currentObjNo to decide which group to load.
			GameObject obj = UtilComponent.CopyGameObject(tabView.gameObject, loopContents.transform, true, i.ToString());
			EventExchangeTabView tabObj = obj.GetComponent<EventExchangeTabView>();
			tabObj.SetName (rankStr);
			infoList.Add(new LoopContentInfo(obj, null));
		}
		GameObject point = UtilComponent.GetPreLoadPrefab(PREFAB_PATH.PARTS.CHARA.POINTER);
		loopContents.Init(infoList.ToArray(), point, null);
	}

	/// <summary>
	/// タブデータを生成（リワード）
	/// </summary>
	/// <param name="rewardDataList">Reward data list.</param>
	protected void CreateRewardTabData(List<MstEventExchangeData[]> rewardDataList)
	{
		string rankStr = string.Empty;
		List<LoopContentInfo> infoList = new List<LoopContentInfo>();
		int len = rewardDataList.Count;
		for (int i = 0; i < len; i++)
		{
			// Tab i is labelled by its own position. With 10 per tab, tab 1 shows 11–20, and a
			// total of 23 makes the last tab show 21–23.
			int listNum = i * APP_DEFINE.EVENT.REWARD_LIST_COUNT + 1;
			int toNum = (i + 1) * APP_DEFINE.EVENT.REWARD_LIST_COUNT;
			if (totalRewardCount < toNum)
			{
				toNum = totalRewardCount;
			}
			rankStr = string.Format(APP_DEFINE.EVENT.REWARD_FORMAT, listNum, toNum);

			GameObject obj = UtilComponent.CopyGameObject(tabView.gameObject, loopContents.transform, true, i.ToString());
			EventExchangeTabView tabObj = obj.GetComponent<EventExchangeTabView>();
			tabObj.SetName (rankStr);
			infoList.Add(new LoopContentInfo(obj, null));
		}
		GameObject point = UtilComponent.GetPreLoadPrefab(PREFAB_PATH.PARTS.CHARA.POINTER);
		loopContents.Init(infoList.ToArray(), point, null);
	}

	/// <summary>
	/// リワードリストを作成
	/// </summary>
	protected void CreateRewardList()
	{
		// リストが取得できていなけれ生成しない
		if (eventRewardGroupList.Count <= int.Parse(currentObjNo))
		{
			return;
		}
		// The previous rows are cleared before the selected group's rows are loaded.
		UtilComponent.DestroyChildren(tblList.gameObject);
		int objNo = int.Parse(currentObjNo);
		MstEventExchangeData[] datas = eventRewardGroupList[objNo];
		foreach (MstEventExchangeData data in datas)
		{
			EventGiftDataView obj = PrefabBehaviour.Load<EventGiftDataView>(
				PREFAB_PATH.PARTS.EVENT.EVENT_GIFT_DATA_VIEW,
				tblList.transform,
				"reward");
			// Entries with repeatTerms equal to 1 get only SetActiveNote. The others get the item
			// label and gift info computed against userPoint.
			if(data.repeatTerms != 1)
			{
				obj.SetItemLabel((APP_DEFINE.DROP_TYPE)data.itemType, data.itemId, data.itemQuantity);
				obj.SetGiftInfo(data, userPoint, pointFormat);
			}
			else
			{
				obj.SetActiveNote(data, pointFormat);
			}
			obj.ViewWillApper();
		}
		StartCoroutine(WaitMoldingTime());
	}

	/// <summary>
	/// ランキングリストを生成
	/// </summary>
	/// <param name="rankingDataList">Ranking data list.</param>
	protected void CreateRankingList(List<List<MstEventRankingData>> rankingDataList)
	{
		// リストが取得できていなけれ生成しない
		if (rankingDataList.Count < int.Parse(currentObjNo))
		{
			return;
		}
		UtilComponent.DestroyChildren(tblList.gameObject);
		// Groups are counted from 1, so "2" skips two groups and loads only the third before the
		// loop stops.
		int objNo = int.Parse(currentObjNo) + 1;
		int index = 0;
		foreach (List<MstEventRankingData> datas in rankingDataList)
		{
			index++;
			if (index < objNo)
			{
				continue;
			}
			if (objNo < index)
			{
				break;
			}
			EventGiftRankingGroupDataView obj = PrefabBehaviour.Load<EventGiftRankingGroupDataView>(
				PREFAB_PATH.PARTS.EVENT.EVENT_GIFT_RANKING_GROUP_DATA_VIEW,
				tblList.transform,
				"RankingGroup");
			obj.ViewWillApper();
			obj.CreateData(datas);
			break;
		}
		StartCoroutine(WaitMoldingTime());
	}

	/// <summary>
	/// ビューの生成が完了するまでの間
	/// </summary>
	/// <returns>The molding time.</returns>
	protected IEnumerator WaitMoldingTime()
	{
		// The 0.3 second wait and the frames that follow let new rows start and destroyed rows
		// leave. Only then is the table repositioned, the scroll view reset and the panel shown.
		yield return new WaitForSeconds(0.3f);
		tblList.Reposition();
		yield return null;
		scrollView.ResetPosition();
		yield return null;
		isSwitching = false;
		scrollView.GetComponent<UIPanel>().alpha = 1f;
		yield return null;
		// The collider lock and process count taken by OnToggle or OnArrow are released only here.
		SwitchCollider(true);
		// ダイアログが閉じられるまでの間にディクリメント（失敗）していたら値を戻す
		if (isProcess)
		{
			ProcessDecrement();
		}
		if (isFirst)
		{
			isFirst = false;
			// This class's override calls OnToggle, so the base appearance step runs only on this
			// first layout.
			base.ViewActionWillApper();
		}
	}

	/// <summary>
	/// タブ生成・リスト生成
	/// </summary>
	protected virtual void CreateList()
	{
		// The panel stays hidden until WaitMoldingTime restores its alpha.
		scrollView.GetComponent<UIPanel>().alpha = 0f;
		scrollView.verticalScrollBar.alpha = 0f;
		// 表示用データ作成（引数でリストを分ける）
		string title;
		APP_DEFINE.FILE.EVENT.IMAGE_TYPE type; 
		if (isRankingList)
		{
			title = MESSAGE_DEFINE.EVENT.EVENT_REWARD_RANKING_TITLE;
			// The toggle shows the image for the other view: ranking mode loads the reward-button
			// image.
			type = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MODAL_BTN_REWARD;
			CreateRankingList(eventRankingGroupList);
		}
		else
		{
			title = MESSAGE_DEFINE.EVENT.EVENT_REWARD_GIFT_TITLE;
			type = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MODAL_BTN_RANKING;
			CreateRewardList();
		}
		UtilComponent.SetLabel(lblTitle, title);
		if (eventRankingGroupList != null && eventRankingGroupList.Count > 0)
		{
			imageToggle.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[type], targetEventId), false);
		}
	}

	/// <summary>
	/// トグルボタン
	/// </summary>
	public virtual void OnToggle()
	{
		// Ignored while a process count is held, so a press cannot overlap an unfinished rebuild.
		if (isProcess)
		{
			return;
		}
		ProcessIncrement ();
		SwitchCollider(false);
		// Keeps Update from treating the rebuilt tabs as a tab change until WaitMoldingTime clears
		// it.
		isSwitching = true;
		AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.DONE, null);
		isRankingList = !isRankingList;
		// Each switch restarts on tab "0", the first group.
		currentObjNo = "0";
		CreateTabData();
		CreateList();
	}

	/// <summary>
	/// ループ渡すボタン
	/// </summary>
	public void OnArrow(Transform transform)
	{
		if (isProcess)
		{
			return;
		}
		// While the strip is still animating, the press is dropped before any lock is taken.
		if (loopContents.isPlaying)
		{
			return;
		}
		ProcessIncrement ();
		SwitchCollider(false);
		AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.DONE, null);
		// Positive local x advances the strip, otherwise it goes back. Update then sees the new
		// tab and rebuilds the list, whose coroutine releases the lock.
		if (transform.localPosition.x > 0)
		{
			loopContents.Next();
		}
		else
		{
			loopContents.Preb();
		}
	}

	/// <summary>
	/// イベント中のコライダー切り替え
	/// </summary>
	/// <param name="enabled">If set to <c>true</c> enabled.</param>
	protected void SwitchCollider(bool enabled)
	{
		
		foreach (BoxCollider boxCol in bcList){
			boxCol.enabled = enabled;
		}
	}
}
