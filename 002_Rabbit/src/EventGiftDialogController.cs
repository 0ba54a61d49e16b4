/*
 * Shows an event's rewards in a dialog, switching between a ranking-reward view and a
 * point-exchange view, each split into tabs on a looping tab strip. ViewActionPrep loads the
 * event's master data and groups it once. The first appearance calls OnToggle, which flips the
 * mode and rebuilds the tabs and then the list. Each frame Update reads the name of the tab under
 * loopContents.contentPoints[1] and rebuilds the list when it changes. OnToggle and OnArrow hold a
 * process count and disable the colliders in bcList until WaitMoldingTime has laid out the table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Event Rewardデータのダイアログ
/// </summary>
public class EventGiftDialogController : EventDialogController
{
	/// <summary>
	/// リストのtable
	/// </summary>
	[Space]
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
	/// ユーザのポイント
	/// </summary>
	protected int userPoint = 0;

	/// <summary>
	/// リワードの総数
	/// </summary>
	private int totalRewardCount = 0;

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
	/// 交換データ
	/// </summary>
	private ICollection<MstEventExchangeData> mstEventExchange;

	/// <summary>
	/// ランキングデータ
	/// </summary>
	private ICollection<MstEventRankingData> mstEventRanking;

	/// <summary>
	/// スクロールビューのパネル
	/// </summary>
	private UIPanel scrollViewPanel;

	/// <summary>
	/// SwitchCollider turns every element off during a mode switch or tab move, and WaitMoldingTime
	/// turns them back on.
	/// </summary>
	public BoxCollider[] bcList = new BoxCollider[5];

	/// <summary>
	/// The first WaitMoldingTime run clears this, so base.ViewActionWillApper runs only once, after
	/// the first list is laid out.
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
	/// 一番最初に表示するタブのインデックス
	/// </summary>
	private int defaultRewardTabIndex = -1;

	/// <summary>
	/// ポイント表示フォーマット
	/// </summary>
	protected virtual string pointFormat
	{
		get { return MESSAGE_DEFINE.EVENT.EVENT_POINT_COUNT; }
	}

	public override string Path 
	{
		get
		{
			return "Prefabs/Dialog/Event/EventGiftDialog";
		}
	}
		
	public override DialogController SetData(params object[] args)
	{
		// Slot 1 of the arguments is the user's event points. CreateShowList later compares each
		// exchange's needPoint against it.
		userPoint = GetArgs<int>(1, args);
		return base.SetData(args);
	}

	/// <summary>
	/// Tab copies are named by their index. If the child under contentPoints[1] has a name other
	/// than currentObjNo, another tab has moved there and its group is loaded. The check is skipped
	/// while isSwitching is set.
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
		// The panel is cached because CreateList hides it and WaitMoldingTime shows it again on
		// every rebuild.
		scrollViewPanel = scrollView.GetComponent<UIPanel>();
		string eventIdStr = eventId.ToString();
		mstEventExchange = Cache.mst.mstEventExchangeDataWithKeyValue(eventIdStr).Values;
		mstEventRanking = Cache.mst.mstEventRankingDataWithKeyValue(eventIdStr).Values;
		imageBackground.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MODAL_BACK], eventId), false);
		// The toggle to the ranking view is shown only when the event has ranking data.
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
		// isRankingList starts true, so this first toggle flips it and the dialog opens on the
		// exchange view.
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
		totalRewardCount = mstEventExchange.Count;
		// Exchanges are cut into arrays of REWARD_LIST_COUNT in enumeration order. The last array
		// takes the remainder when count reaches the total; with 10 per tab, 23 entries give 10,
		// 10 and 3.
		foreach (MstEventExchangeData data in mstEventExchange)
		{
			count++;
			rewardCount++;
			exchangeList.Add(data);
			// The current group count is the index of the group being filled. The default tab is
			// therefore the group holding the first exchange the user cannot afford; with 10 per
			// tab, a first unaffordable 15th entry gives 1.
			if (data.needPoint > userPoint && defaultRewardTabIndex == -1)
			{
				defaultRewardTabIndex = eventRewardGroupList.Count;
			}
			if (rewardCount == APP_DEFINE.EVENT.REWARD_LIST_COUNT || count == totalRewardCount)
			{
				MstEventExchangeData[] exchanges = new MstEventExchangeData[exchangeList.Count];
				exchangeList.CopyTo(exchanges);
				eventRewardGroupList.Add(exchanges);
				exchangeList.Clear();
				rewardCount = 0;
			}
		}
		// When every exchange is affordable, the last group becomes the default. With no exchanges
		// this stays -1 and no rotation happens.
		if (defaultRewardTabIndex == -1)
		{
			defaultRewardTabIndex = eventRewardGroupList.Count - 1;
		}
		// Rotates the default group to the front. Groups G0, G1, G2 with default 1 become G1, G2,
		// G0, so tab "0" shows G1.
		if (defaultRewardTabIndex > 0)
		{
			List<MstEventExchangeData[]> tmpList =
				eventRewardGroupList.GetRange(0, defaultRewardTabIndex);
			eventRewardGroupList.RemoveRange(0, defaultRewardTabIndex);
			eventRewardGroupList.AddRange(tmpList);
		}

		int mrCount = 0;
		int rankStart = 1;
		int rankEnd = 1;
		eventRankingGroupList = new List<List<MstEventRankingData>>();
		if (mstEventRanking.Count > 0)
		{
			// Each pass puts every entry whose fromRank equals rankStart into one group, then
			// moves rankStart past that group's toRank. Entries 1–1, 2–2 and 3–10 give three
			// groups. The loop ends only once every entry is grouped, which needs ranges chained
			// from rank 1 without gaps.
			while (mrCount < mstEventRanking.Count)
			{
				List<MstEventRankingData> rankings = new List<MstEventRankingData>();
				foreach (MstEventRankingData data in mstEventRanking)
				{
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

	/// <summary>
	/// 切り替えボタンを表示中かどうか
	/// </summary>
	protected virtual void SetActiveToggle()
	{
		UtilComponent.SetActive(imageToggle, mstEventRanking.Count > 0);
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
			// The label comes from the group's first entry: a single rank when fromRank equals
			// toRank, otherwise a range.
			MstEventRankingData data = rankingDataList[i][0];
			if (data.fromRank == data.toRank)
			{
				rankStr = string.Format(APP_DEFINE.EVENT.RANKING_FORMAT_ONE, data.fromRank);
			}
			else
			{
				rankStr = string.Format(APP_DEFINE.EVENT.RANKING_FORMAT_FROMTO, data.fromRank, data.toRank);
			}

			// Update compares the name i with currentObjNo, so tab i selects group i.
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
			// Undoes the rotation from CreateShowList, mapping position i to original group (i +
			// defaultRewardTabIndex) mod len. With 3 groups and default 1, positions 0, 1 and 2
			// are labelled as groups 1, 2 and 0.
			int tabIndex = i + defaultRewardTabIndex;
			if (tabIndex >= len)
			{
				tabIndex -= len;
			}
			// With 10 per tab, original group 2 is labelled 21–30. When the total is smaller, such
			// as 23, toNum becomes 23.
			int listNum = tabIndex * APP_DEFINE.EVENT.REWARD_LIST_COUNT + 1;
			int toNum = (tabIndex + 1) * APP_DEFINE.EVENT.REWARD_LIST_COUNT;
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

		UtilComponent.DestroyChildren(tblList.gameObject);
		int objNo = int.Parse(currentObjNo);
		// currentObjNo indexes the rotated list directly, matching the tab positions.
		MstEventExchangeData[] datas = eventRewardGroupList[objNo];
		foreach (MstEventExchangeData data in datas)
		{
			EventGiftDataView obj = PrefabBehaviour.Load<EventGiftDataView>(
				PREFAB_PATH.PARTS.EVENT.EVENT_GIFT_DATA_VIEW,
				tblList.transform,
				"reward");

			// Entries with repeatTerms equal to 1 get only SetActiveNote. All other entries get
			// the item label and gift info computed against userPoint.
			if(data.repeatTerms != 1)
			{
				// 表示データを設定
				// 回収ポイント
				obj.SetItemLabel((APP_DEFINE.DROP_TYPE)data.itemType, data.itemId, data.itemQuantity);
				// 交換ポイントと獲得状況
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
		// Groups are counted from 1, so objNo is the tab index plus one. For example, "2" skips
		// two groups and loads only the third.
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

			// 表示データを設定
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
		// Waiting one frame lets the destroyed old rows leave and the new rows start before the
		// table is repositioned. The second frame comes before the scroll view is reset to its
		// start.
		yield return null;
		tblList.Reposition();
		yield return null;
		scrollView.ResetPosition();
		isSwitching = false;
		scrollViewPanel.alpha = 1f;
		SwitchCollider(true);
		// ダイアログが閉じられるまでの間にディクリメント（失敗）していたら値を戻す
		if (isProcess)
		{
			ProcessDecrement();
		}
		if (isFirst)
		{
			isFirst = false;
			// This class's override calls OnToggle, so the base appearance step runs only here.
			base.ViewActionWillApper();
		}
	}

	protected virtual void CreateList()
	{
		// The panel stays transparent until WaitMoldingTime sets its alpha back to 1, hiding the
		// rebuild.
		scrollViewPanel.alpha = 0f;
		scrollView.verticalScrollBar.alpha = 0f;

		string title;
		APP_DEFINE.FILE.EVENT.IMAGE_TYPE type; 
		// 表示用データ作成（引数でリストを分ける）
		if (isRankingList)
		{
			// The toggle shows the image for the other view: ranking mode loads the reward-button
			// image, and exchange mode loads the ranking-button image.
			title = MESSAGE_DEFINE.EVENT.EVENT_REWARD_RANKING_TITLE;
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
			imageToggle.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[type], eventId), false);
		}
	}

	/// <summary>
	/// トグルボタン
	/// </summary>
	public virtual void OnToggle()
	{
		// Ignored while a process count is held, so a press cannot overlap a rebuild that
		// WaitMoldingTime has not finished.
		if (isProcess)
		{
			return;
		}
		ProcessIncrement();
		SwitchCollider(false);
		// Keeps Update from treating the rebuilt tabs as a tab change until WaitMoldingTime clears
		// it.
		isSwitching = true;
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
		isRankingList = !isRankingList;
		// Each switch restarts on tab "0", which for exchanges is the rotated default group.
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
		// If the tab animation is still running, the method returns before ProcessIncrement, so
		// colliders stay on.
		if (loopContents.isPlaying)
		{
			return;
		}
		ProcessIncrement();
		SwitchCollider(false);
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
		// Arrows at positive local x advance the strip, and the others go back. Update then sees
		// the new tab and rebuilds the list, and that rebuild's coroutine releases the process
		// count and colliders.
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

		foreach (BoxCollider boxCol in bcList)
		{
			boxCol.enabled = enabled;
		}
	}

}
