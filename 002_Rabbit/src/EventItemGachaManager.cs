/*
 * Runs an event gacha draw. OnPushExecGacha loads and shows a selection dialog, and its decide
 * action sends the chosen gacha and count to the result API. On success, the returned unique IDs
 * are mapped to master item data. The effect view is then initialized directly, or first
 * instantiated from an asset bundle when none is set. The effect's end callback clears isGachaExec
 * and passes the event's master data to the callback given to GachaInit, so GachaInit must run
 * before any draw.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class EventItemGachaManager : ContentsBehaviour
{
	// -------------------------------------------------- define
	
	// -------------------------------------------------- variable
	
	public bool isGachaExec = false;
	/// <summary> イベントID </summary>
	private int eventId;
	/// <summary> 現在行われているガチャ一覧 </summary>
	private IDictionary<int, MstEventBingoGachaData>	activeGachaData;
	
	private Action<MstEventData> endCallback;
	
	public EventGachaEffectDataView effectDataView;
	
	/// <summary>
	/// Kept across the asynchronous response and prefab load, because SuccessGachaExec and
	/// GetGachaEffectPrefab both read it.
	/// </summary>
	private MstEventBingoGachaData								selectGachaData;
	private List<MstEventBingoGachaItemData>	getItemList;
	
	// -------------------------------------------------- method
	
	public void GachaInit(IDictionary<int, MstEventBingoGachaData> activeGachaData, Action<MstEventData> endCallback)
	{
		eventId = BingoEventData.instance.eventId;
		this.activeGachaData = activeGachaData;
		this.endCallback = endCallback;
	}
	
	public void SetEffectDataView(EventGachaEffectDataView effectDataView)
	{
		this.effectDataView = effectDataView;
	}
	
	/// <summary>
	/// 抽選
	/// </summary>
	public void OnPushExecGacha()
	{
		if (isProcess == true)	return;
		ProcessIncrement();
		
		// ガチャ選択 → 抽選の確認ダイアログ
		
		string assetPath = APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(eventId);
		string prefabName = UtilFile.GetPrefabName<EventBingoGachaDialogController>();
		AssetBundleManager.Instance.LoadPrefab(assetPath, prefabName, (GameObject prefab) => {
			EventBingoGachaDialogController dialog = DialogManager.Show<EventBingoGachaDialogController>(prefab);
			dialog.SetData(new object[] { activeGachaData })
				.SetDecideAction((object[] args) => {
					// The dialog returns the gacha data at index 0 and the draw count at index 1.
					MstEventBingoGachaData selectGachaData = (MstEventBingoGachaData) args[0];
					int count = (int)args[1];
					OnSelectGachaExec(selectGachaData, count);
				})
				.SetCancelAction((object[] objs) => {
					this.isGachaExec = false;
					if (isProcess == true)
						ProcessDecrement();
				});
		});
		ProcessDecrement();
	}
	
	private void OnSelectGachaExec(MstEventBingoGachaData gachaData, int count)
	{
		// No draw starts while another API access is in progress.
		if (AppMgrs.access.isProcess == true)	return;
		
		isGachaExec = true;
		
		selectGachaData = gachaData;
		
		string api = string.Format("event/{0}/gacha/result", gachaData.eventId);
		
		IDictionary<object, object> parameters = new Dictionary<object, object>();
		parameters.Add("event_id", gachaData.eventId);
		parameters.Add("event_bingo_gacha_id", gachaData.bingoGachaId);
		parameters.Add("count", count);
		
		// The failure callback only clears isGachaExec.
		ApiAccess apiAccess = new ApiAccess(api, parameters, SuccessGachaExec, (Access _) => { this.isGachaExec = false; });
		AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}
	
	private void SuccessGachaExec(ServerAccess access, AppData appData)
	{
		this.getItemList = new List<MstEventBingoGachaItemData>();
		AppData gachaData = appData["action"]["result"];
		// Both keys are optional. When either is missing, the user item data stays as it was or
		// the result list stays empty.
		if(gachaData.ContainsKey ("gacha_item_list"))
		{
			BingoEventData.instance.UpdateUserItemData(gachaData["gacha_item_list"]);
		}
		if(gachaData.ContainsKey ("gacha_data_unique_id"))
		{
			foreach(AppData item in gachaData["gacha_data_unique_id"])
			{
				// IDs arrive as strings and are parsed to int. IDs with no master entry are left
				// out of the list.
				MstEventBingoGachaItemData getItemData = Cache.mst.GetBingoGachaItemData(selectGachaData.bingoGachaDataId, Int32.Parse((string)item));
				if(getItemData != null)
				{
					this.getItemList.Add(getItemData);
				}
			}
		}
		
		// An already assigned view is used directly. Otherwise the effect prefab is loaded from
		// the event bundle first.
		if(this.effectDataView != null)
		{
			this.effectDataView.InitGachaEffect(selectGachaData, this.getItemList, this.EndGachaEffect);
		}
		else
		{
			string assetBundle 	= string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, this.eventId);
			string prefabName 	= APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_GACHA_RESULT;
			AppMgrs.assettBndle.LoadPrefab(assetBundle, prefabName, this.GetGachaEffectPrefab);
		}
	}
	
	private void GetGachaEffectPrefab(GameObject prefab)
	{
		GameObject cloneObj = Instantiate(prefab) as GameObject;
		UtilComponent.ReParentTransform(cloneObj.transform, this.transform);
		// The prefab must carry an EventGachaEffectDataView, because InitGachaEffect is called on
		// it at once.
		this.effectDataView = cloneObj.GetComponent<EventGachaEffectDataView>();
		
		this.effectDataView.InitGachaEffect(this.selectGachaData, this.getItemList, this.EndGachaEffect);
	}
	
	private void EndGachaEffect()
	{
		this.isGachaExec = false;
		
		// Looked up by the event ID taken in GachaInit, so the callback receives that event's
		// master record.
		MstEventData eventData = Cache.mst.mstEventData[this.eventId];
		this.endCallback(eventData);
	}
}
