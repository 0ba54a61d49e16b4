/*
 * Shows the viewable rabitter messages, 15 per page. Each build adds entries not yet shown to a
 * dictionary keyed by id until the page limit is reached. It then hands all collected entries to
 * the list view and repositions the table in a coroutine. The more button raises the page number
 * and rebuilds the list. The first build stores the first entry's id as the read id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RabbiterDialogController : BaseDialogController {

	public UITable tbItem;
	public UIGrid gridItem;
	public UIScrollView scrollView;
	public DataViewListComponent dataListView;
	public GameObject objMoreReadButton;

	// 現在表示中のメッセージ
	private IDictionary<int, MstRabitterData> rabitterDatas;

	/// <summary>
	/// Counts the entries added so far. This field carries over from one page build to the next.
	/// </summary>
	private int count = 0;

	// 1Pageごとにしたいので設定
	private const int PAGE_VIEW_ITEM_COUNT = 15;

	private int pageNo = 1;	// 何ページ表示してるか

	protected bool isFirst = true;

	public override string Path { get { return ROOT_PATH + "RabbiterDialog"; } }

	protected override void ViewActionPrep()
	{
		rabitterDatas = new Dictionary<int, MstRabitterData>();

		UtilComponent.SetLabel(lblTitle, MST_MESSAGE.RABITTER.RABBITER_TITLE);

		ViewPreped();
	}

	protected override void ViewActionWillApper()
	{
		base.ViewActionWillApper();

		CreateRabitterList();
	}

	private void CreateRabitterList()
	{
		// 閲覧可能なデータ取得
		var lsit = Cache.mst.GetViewRabitterData(AppDateTime.Now);

		// 開く前に最初のRabbiterId設定
		foreach (MstRabitterData data in lsit)
		{
			// The count is zero only before anything has been added, so the read id is set only on
			// the first build.
			if (count == 0)
			{
				// まだ何も表示してないので先頭を設定
				Cache.kvsUser.eventRabitterReadId = data.rabitterId;
			}

			// The limit is 15 times pageNo: page 1 stops at 15 entries and page 2 at 30. Entries
			// already in the dictionary are skipped without being counted.
			if (PAGE_VIEW_ITEM_COUNT * pageNo <= count)
			{
				//表示済み件数以上なら処理を抜ける
				break;
			}

			// queue has value?
			if (!rabitterDatas.ContainsKey(data.rabitterId))
			{
				// Mst 2重登録されてる可能性に対応
				rabitterDatas.Add(data.rabitterId, data);
				count++;
			}
		}

		// 「もっと読む」ボタンを押せるかチェック
		CheckMoreRabitterButton(Cache.mst.GetViewRabitterData(AppDateTime.Now).Count <= rabitterDatas.Count);

		// 取得できたら一行ごとに渡す
		dataListView.InitSetting(PREFAB_PATH.PARTS.RABITTER.RABITTER_DATA_VIEW, CreateRabitterDataView, gridItem);
		{
			List<MstRabitterData> targetList = new List<MstRabitterData>(rabitterDatas.Values);
			dataListView.InitData(targetList);
			StartCoroutine(WaitCreateRabitter());
		}

	}

	private void CreateRabitterDataView(PrefabBehaviour prefabComponent, object data)
	{
		MstRabitterData mstData = data as MstRabitterData;

		RabitterDataView dataView = prefabComponent as RabitterDataView;
		dataView.Init(mstData);
		dataView.ViewWillApper();
	}

	protected IEnumerator WaitCreateRabitter()
	{
		tbItem.Reposition();

		yield return null;

		// The scroll resets only on the first build, so loading more pages keeps the current
		// scroll position.
		if (isFirst)
		{
			isFirst = false;
			scrollView.ResetPosition();
			yield return null;
		}
		yield return null;
	}

	// 外部リンクボタン押したとき
	public void OnTwitterLink()
	{
		Application.OpenURL(MST_CONFING.TWITTER_EVENT_URL);
	}

	public void OnMoreRabitter()
	{
		pageNo++;
		CreateRabitterList();
	}

	private void CheckMoreRabitterButton(bool isShow)
	{
		// Passing true hides the more button; the caller passes true once every viewable entry has
		// been collected.
		UtilComponent.SetActive(objMoreReadButton, !isShow);
	}
}
