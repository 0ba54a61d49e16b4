/*
 * Each appearance asks the server for the pins list and rebuilds one PinsListView from the master
 * pins inside their display period, the obtained ids and the obtained-but-unseen ids, then writes
 * the achievement rate. Selecting a pin shows its name and comment; an unseen one opens
 * PinsUnlockDialogController, whose decide action posts the status call. The equip button posts
 * the change call. All three server replies feed CreatePinsList, so the list is always redrawn
 * from the latest response.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ピンズ一覧: 表示期間内のピンズを並べ、獲得したピンズを装備する.
/// 新しく獲得したピンズはタップで解放ダイアログを開く.
/// </summary>
public class PinsTopPanelController : PanelController
{
	/// <summary>
	/// ピンズリストの親
	/// </summary>
	public Transform trPinsList;

	public UILabel lblAchievement;
	public UILabel lblAchievementRate;
	public UILabel lblPinsName;
	public UILabel lblPinsComment;
	public UILabel lblEquip;

	/// <summary>
	/// 選択中のピンズID (一覧は作り直すのでIDで持つ)
	/// </summary>
	private int selectPinsId;

	/// <summary>
	/// 獲得してまだ見ていないピンズ
	/// </summary>
	private List<int> clearPinsList = new List<int>();

	protected override void ViewActionPrep()
	{
		UtilComponent.SetLabel(lblAchievement, MST_MESSAGE.PINS.ACHIEVEMENT);
		UtilComponent.SetLabel(lblEquip, MST_MESSAGE.PINS.EQUIP_BUTTON);
		ViewPreped();
	}

	protected override void ViewActionWillApper()
	{
		ApiPinsTop();
	}

	/// <summary>
	/// ピンズ一覧取得
	/// </summary>
	private void ApiPinsTop()
	{
		ApiAccess api = new ApiAccess("user/pins/top/index", new Dictionary<object, object>(), ApiSuccessPinsTop);
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	private void ApiSuccessPinsTop(ServerAccess access, AppData resultData)
	{
		CreatePinsList(resultData);
		// ViewDidApper waits for the first reply, so the panel finishes appearing only once the
		// list exists.
		ViewDidApper();
	}

	/// <summary>
	/// ピンズ一覧作成: 獲得済み(get_pins_list)と、獲得してまだ見ていないピンズ(clear_pins_list)
	/// </summary>
	private void CreatePinsList(AppData resultData)
	{
		List<int> getPinsList = new List<int>();
		// The reply must carry action.get_pins_list and action.clear_pins_list; each entry is cast
		// to int.
		foreach (AppData id in resultData["action"]["get_pins_list"]) { getPinsList.Add((int)id); }
		// Replaced on every reply, so OnSelectPins always checks against the newest unseen set.
		clearPinsList = new List<int>();
		foreach (AppData id in resultData["action"]["clear_pins_list"]) { clearPinsList.Add((int)id); }

		List<int> pinsIds = Cache.mst.mstPins.Values
			.Where(e => AppDateTime.IsWithIn(e.displayStartDate, e.displayEndDate))
			.Select(e => e.pinsId).ToList();

		// The old list view is destroyed before the new one is loaded, so repeated replies never
		// stack lists.
		UtilComponent.DestroyChildren(trPinsList.gameObject);
		PinsListView pinsListView = PrefabBehaviour.Load<PinsListView>(PREFAB_PATH.PARTS.PINS.PINS_LIST_VIEW, trPinsList);
		pinsListView.Init(pinsIds, clearPinsList, getPinsList, 0, OnSelectPins);
		pinsListView.ViewWillApper();

		// 達成率
		int getCount = pinsIds.Count(e => getPinsList.Contains(e));
		UtilComponent.SetLabel(lblAchievementRate, string.Format(MST_MESSAGE.PINS.ACHIEVEMENT_RATE, pinsIds.Count == 0 ? 0 : getCount * 100 / pinsIds.Count));
	}

	/// <summary>
	/// ピンズ選択: 新しく獲得したピンズは解放ダイアログを開き、閉じると確認済みにする
	/// </summary>
	private void OnSelectPins(PinsMarkDataView pinsMarkDataView)
	{
		selectPinsId = pinsMarkDataView.pinsData.pinsId;
		UtilComponent.SetLabel(lblPinsName, pinsMarkDataView.pinsData.name);
		UtilComponent.SetLabel(lblPinsComment, pinsMarkDataView.pinsData.comment);

		// Copied into a local so the dialog's decide action posts the id that was tapped, even if
		// selectPinsId changes before it closes.
		int pinsId = selectPinsId;
		if (clearPinsList.Contains(pinsId))
		{
			DialogManager.Show<PinsUnlockDialogController>().SetMessage(pinsMarkDataView.pinsData.name).SetData(pinsId).SetDecideAction(_ =>
			{
				ApiAccess api = new ApiAccess("user/pins/status/index", new Dictionary<object, object> { { "pins_id", pinsId } }, (ServerAccess access, AppData resultData) => CreatePinsList(resultData));
				AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
			});
		}
	}

	/// <summary>
	/// 装備ボタン: 選択中のピンズを装備する(ヘッダーのピンズはuser_dataの更新で変わる). 未獲得のピンズはサーバーが断る
	/// </summary>
	public void OnEquipButton()
	{
		// 0 is the field's starting value, meaning no pin has been selected yet.
		if (selectPinsId == 0) return;

		ApiAccess api = new ApiAccess("user/pins/change/index", new Dictionary<object, object> { { "pins_id", selectPinsId } }, (ServerAccess access, AppData resultData) => CreatePinsList(resultData));
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}
}
