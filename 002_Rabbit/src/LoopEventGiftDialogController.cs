/*
 * Event present list dialog for loop events, with an exchange reward tab and a round reward tab,
 * starting on the round tab. SetData reads the current round from argument index 2 and hands all
 * arguments to the base. CreateTabData rebuilds the tab strip for the current tab type, and
 * CreateList fills the table below it. OnToggle flips the type and runs both again from the first
 * tab.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// イベントプレゼントリストモーダル.
/// </summary>
public class LoopEventGiftDialogController : EventGiftDialogController
{
	/// <summary>クライアントURLパス.</summary>
	public override string Path
	{
		get
		{
			return "Prefabs/Dialog/Event/12_LoopEvent/LoopEventGiftDialog";
		}
	}

	/// <summary>リワードタブの種類.</summary>
	private enum REWARD_TYPE
	{
		EXCHANGE = 1,
		ROUND
	}

	private REWARD_TYPE currentType = REWARD_TYPE.ROUND;

	/// <summary>
	/// The user's current round; any round lower than this gets a clear icon on its tab.
	/// </summary>
	private int round;

	/// <summary>初期化.</summary>
	/// <param name="args">引数</param>
	public override DialogController SetData(params object[] args)
	{
		this.round = this.GetArgs<int>(2, args);
		return base.SetData(args);
	}

	/// <summary>トグルの状態の設定.</summary>
	protected override void SetActiveToggle()
	{
		UtilComponent.SetActive(this.imageToggle, true);
	}

	/// <summary>タブデータ生成.</summary>
	protected override void CreateTabData()
	{
		this.DestoryLabels();

		// Moves the tab container to the x and z of the tab position marker while keeping its own
		// y.
		this.loopContents.transform.localPosition = new Vector3(this.trTabPositonX.localPosition.x, this.loopContents.transform.localPosition.y,　this.trTabPositonX.localPosition.z);

		switch (this.currentType)
		{
			case REWARD_TYPE.EXCHANGE:
				this.CreateRewardTabData(this.eventRewardGroupList);
				break;

			case REWARD_TYPE.ROUND:
				this.CreateRoundTabData();
				break;
		}
	}

	/// <summary>
	/// Builds one tab per round reward entry of the event, in ascending key order, by copying the
	/// tab template. Each copy is named by its zero-based position, which CreateList later reads
	/// back through currentObjNo. Example: with round 3, the tabs for rounds 1 and 2 show the clear
	/// icon and round 3 does not.
	/// </summary>
	private void CreateRoundTabData()
	{
		var list = new List<LoopContentInfo>();

		var eventRankingRewardGroupList = Cache.mst.eventLoopRewardData[this.eventId];

		int count = 0;
		foreach (var data in eventRankingRewardGroupList.OrderBy(e => e.Key))
		{
			MstEventLoopRewardData mstEventLoopRewardData = data.Value;

			// ラベルタブリストデータ生成
			string format = mstEventLoopRewardData.IsRepeat ? MST_MESSAGE.LOOP_EVENT.REWARD_TAB_REPEAT_FORMAT : MST_MESSAGE.LOOP_EVENT.REWARD_TAB_FORMAT;
			var text = string.Format(format, mstEventLoopRewardData.Round);

			var go = UtilComponent.CopyGameObject(this.tabView.gameObject, this.loopContents.transform, true, count.ToString());
			var view = go.GetComponent<EventExchangeTabView>();
			view.SetName(text);

			view.SetClearIcon(mstEventLoopRewardData.Round < this.round);

			list.Add(new LoopContentInfo(go, null));

			count++;
		}
		// ラベルタブ生成

		var prefab = UtilComponent.GetPreLoadPrefab(PREFAB_PATH.PARTS.CHARA.POINTER);
		this.loopContents.Init(list.ToArray(), prefab);
	}

	/// <summary>リスト生成.</summary>
	protected override void CreateList()
	{
		// スクロールバーを隠す
		this.scrollView.GetComponent<UIPanel>().alpha = 0;
		this.scrollView.verticalScrollBar.alpha = 0;

		string title = string.Empty;
		var imageType = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MODAL_BTN_RANKING;
		switch (this.currentType)
		{
			case REWARD_TYPE.EXCHANGE:
				title = MESSAGE_DEFINE.EVENT.EVENT_REWARD_GIFT_TITLE;
				imageType = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MODAL_BTN_ROUND;

				this.CreateRewardList();
				break;
			case REWARD_TYPE.ROUND:
				title = MST_MESSAGE.LOOP_EVENT.REWAED_ROUND_TITLE;
				imageType = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MODAL_BTN_REWARD;
				// Tab names are zero-based while reward keys are looked up one higher, so tab "0"
				// reads the entry with key 1 and tab "2" the entry with key 3.
				var index = int.Parse(this.currentObjNo) + 1;
				this.CeateRoundList(Cache.mst.eventLoopRewardData[this.eventId][index].Reward);
				break;
		}

		UtilComponent.SetLabel(this.lblTitle, title);
		this.imageToggle.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[imageType], this.eventId), false);
	}


	/// <summary>報酬リストの生成.</summary>
	private void CeateRoundList(List<ItemApiData> rewardList)
	{
		UtilComponent.DestroyChildren(this.tblList.gameObject);

		for (int i = 0; i < rewardList.Count; i++)
		{
			var data = rewardList[i];
			var view = PrefabBehaviour.Load<LoopEventRoundRewardView>(PREFAB_PATH.PARTS.EVENT.LOOP_EVENT_ROUND_REWARD_VIEW, this.tblList.transform);
			view.Init(data);
			view.ViewWillApper();
		}
		this.StartCoroutine(this.WaitMoldingTime());
	}

	/// <summary>トグル時の処理.</summary>
	public override void OnToggle()
	{
		if (this.isProcess)
		{
			return;
		}

		this.ProcessIncrement();
		this.SwitchCollider(false);

		this.isSwitching = true;
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		switch (this.currentType)
		{
			case REWARD_TYPE.EXCHANGE:
				this.currentType = REWARD_TYPE.ROUND;
				break;
			case REWARD_TYPE.ROUND:
				this.currentType = REWARD_TYPE.EXCHANGE;
				break;
		}

		//通常するのはindex0、ラウンド変更時ははindex1から。
		this.currentObjNo = "0";
		this.CreateTabData();
		this.CreateList();
	}
}
