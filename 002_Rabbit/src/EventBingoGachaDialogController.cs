/*
 * Shows a dialog listing bingo event gachas. SetData stores the gacha dictionary, and before the
 * dialog appears it builds one gacha row per entry plus a merged item ratio list. Each row reports
 * execute and cancel presses back here. Execute opens a count-check dialog loaded from the event's
 * asset bundle, and that dialog's decision flows into StartExec, which forwards the gacha and
 * count to decideAction and hides this dialog. The isProcess counter is raised on execute and
 * lowered on the count-check cancel or in StartExec, so further execute presses are ignored while
 * one is pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventBingoGachaDialogController : BaseDialogController{
	// ガシャ情報データビュー
	public EventGachaDataView prfabGachaDataView = null;
	// ガシャ情報リスト
	public UIGrid grid = null;
	// 反映先
	public Transform makeObjRoot = null;
	// 排出割合
	public EventGachaRatioListDataView gachaRatioDataView = null;

	public IDictionary<int, MstEventBingoGachaData> targetGachaDict{ get; private set; }
	public Action<MstEventBingoGachaData, int> selectDataCallback{ get; private set; }

	public override string PrefabName
	{
		get { return "EventBingoGachaDialog"; }
	}

	/// <summary>
	/// 引き数指定
	/// </summary>
	/// <param name="args">
	/// .一つ目にIDictionary<int, MstEventBingoGachaData>,
	/// </param>
	public override DialogController SetData(params object[] args){

		// 情報セット
		this.targetGachaDict      = this.GetArgs<IDictionary<int, MstEventBingoGachaData>>(0, args);
		// Only the first argument is read, and targetGachaDict must be non-null before the dialog
		// appears, since ViewActionWillApper enumerates it.
		return this;
	}

	/// <summary>
	/// 表示前処理.
	/// </summary>
	protected override void ViewActionWillApper()
	{
		// ガシャ情報初期化
		this.InitGachaDataView(this.targetGachaDict);
		// The dictionary values are copied into a list in enumeration order, because the ratio
		// view is built from a list of gachas.
		List<MstEventBingoGachaData> wkList = new List<MstEventBingoGachaData>();
		foreach(KeyValuePair<int, MstEventBingoGachaData> v in this.targetGachaDict)
		{
			wkList.Add(v.Value);
		}
		// 排出割合初期化
		this.InitGachaRatioDataView(wkList);

		base.ViewActionWillApper();
	}

	/// <summary>
	/// ガシャ情報の初期化
	/// </summary>
	private void InitGachaDataView(IDictionary<int, MstEventBingoGachaData> targetGachaDict)
	{
		// コンテンツ
		this.prfabGachaDataView.SetActive(false);
		// The template stays inactive and each clone is activated after setup. userDict may be
		// null, in which case every row gets a null user item.
		IDictionary<int, UserEventItemData> userDict = BingoEventData.instance.userItemHaving;
		foreach (KeyValuePair<int, MstEventBingoGachaData> v in targetGachaDict)
		{
			EventGachaDataView view = (EventGachaDataView)UnityEngine.Object.Instantiate(this.prfabGachaDataView);
			view.transform.ReParentTransform(this.makeObjRoot);
			UserEventItemData userItem = null;
			// A row whose useItemId the user does not hold also gets null as its user item.
			if(userDict != null && userDict.ContainsKey(v.Value.useItemId)){
				userItem = userDict[v.Value.useItemId];
			}
			view.InitGachaDataView(
				v.Value,
				userItem,
				this.OnPushedExec,
				this.OnPushedCancel);
			view.SetActive(true);
		}
	}
	/// <summary>
	/// ガシャの排出割合の初期化
	/// </summary>
	private void InitGachaRatioDataView(List<MstEventBingoGachaData> targetGachaList)
	{
		if(this.gachaRatioDataView == null){
			return;
		}

		// Merges item lists per inner key across distinct bingoGachaDataId values. Two gachas
		// sharing the same bingoGachaDataId add their items only once. Two gachas with different
		// ids that both have key 3 get their lists concatenated under key 3.
		IDictionary<int, List<MstEventBingoGachaItemData>> data = new Dictionary<int, List<MstEventBingoGachaItemData>>();
		List<int> bingoGachaIdList = new List<int>();
		foreach(MstEventBingoGachaData gacha in targetGachaList)
		{
			if(bingoGachaIdList.Contains(gacha.bingoGachaDataId))
			{
				continue;
			}
			bingoGachaIdList.Add(gacha.bingoGachaDataId);
			if(Cache.mst.bingoGachaItemData.ContainsKey(gacha.bingoGachaDataId)){
				IDictionary<int, List<MstEventBingoGachaItemData>> bingoGachaItemDictionary = Cache.mst.bingoGachaItemData[gacha.bingoGachaDataId];
				foreach(KeyValuePair<int, List<MstEventBingoGachaItemData>> kv in bingoGachaItemDictionary)
				{
					if(!data.ContainsKey(kv.Key))
					{
						data.Add(kv.Key, new List<MstEventBingoGachaItemData>());
					}
					foreach(MstEventBingoGachaItemData item in kv.Value)
					{
						data[kv.Key].Add(item);
					}
				}
			}
		}

		this.gachaRatioDataView.InitGachaRatio(data);
	}

	/// <summary>
	/// ガシャ実行ボタン.
	/// </summary>
	private void OnPushedExec(EventGachaDataView gachaDataView)
	{
		// Ignores presses while a previous execute is still pending.
		if(this.isProcess){
			return;
		}
		this.ProcessIncrement();
		AssetBundleManager.Instance.LoadPrefab(
			APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(gachaDataView.gachaData.eventId),
			UtilFile.GetPrefabName<EventBingoGachaCountCheckDialogController>(),
			(prefab) => {
			DialogManager.Show<EventBingoGachaCountCheckDialogController>(prefab, false)
				.SetData(gachaDataView)
				.SetDecideAction((args) => {
					// The count-check dialog's decide arguments are the gacha data and the chosen
					// count, in that order.
					this.StartExec((MstEventBingoGachaData)args[0], (int)args[1]);
				})
				.SetCancelAction((args) => {
					// Cancelling the count check releases the process lock taken above, so the
					// dialog accepts presses again.
					this.ProcessDecrement();
				});
			},
			false);
	}
	/// <summary>
	/// ガシャ実行
	/// </summary>
	private void StartExec(MstEventBingoGachaData gachaData, int count)
	{
		// 決定アクション呼び出す
		if(this.decideAction != null){
			this.decideAction(gachaData, count);
		}

		// ガシャ引数を決めてプロセスとして終了
		if(this.isProcess)
		{
			// Releases the lock taken in OnPushedExec before hiding.
			this.ProcessDecrement();
		}
		this.Hide();
	}

	/// <summary>
	/// ガシャキャンセルボタン
	/// </summary>
	private void OnPushedCancel()
	{
		// Without a cancelAction, the dialog simply hides itself.
		if(this.cancelAction != null){
			this.cancelAction();
		} else {
			this.Hide();
		}
	}
}
