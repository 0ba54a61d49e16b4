/*
 * Lays out one page of pins in a grid. For each id it loads a pin prefab named after that id and
 * fills it either from master data or as an empty slot. It then repositions the grid once, and
 * taps on real pins are passed as the pin view to the callback given to Init.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PinsListView : BaseDataView
{

	/// <summary>
	/// ピン一覧を並べるレイアウトオブジェクト
	/// </summary>
	public UIGrid gridPins;

	public int index { get; private set; }

	/// <summary>
	/// ピンのデータビュー一覧（Key：pinsId, Value：PinsDataView）
	/// </summary>
	public IDictionary<int, PinsMarkDataView> pinsDataViews = new Dictionary<int, PinsMarkDataView>();

	/// <summary>
	/// コールバック
	/// </summary>
	private Action<PinsMarkDataView> callback;

	public void Init(List<int> pinsIds, List<int> clearPinsList, List<int> getPinsList, int index, Action<PinsMarkDataView> callback)
	{
		this.callback = callback;
		this.index = index;
		foreach (var pinsId in pinsIds)
		{
			var pinsMarkDataView = PrefabBehaviour.Load<PinsMarkDataView>(PREFAB_PATH.PARTS.PINS.PINS_MARK_DATA_VIEW, gridPins.transform, pinsId.ToString());
			// Ids without master data still get a slot, drawn by InitNoPins, but they are not
			// registered in pinsDataViews or wired to a button handler; a repeated id that has
			// master data would make Dictionary.Add throw.
			if(Cache.mst.mstPins.ContainsKey(pinsId))
			{
				var mstPinsData = Cache.mst.mstPins[pinsId];
				pinsMarkDataView.InitPinsInfo(mstPinsData, getPinsList);
				pinsMarkDataView.InitBtn(pinsMarkDataView.buttonComponent, CallbackPinsDataView);
				if(clearPinsList.Contains(mstPinsData.pinsId))
				{
					pinsMarkDataView.NewPins();
				}
				pinsDataViews.Add(pinsId, pinsMarkDataView);
			}else{
				pinsMarkDataView.InitNoPins();
			}
			pinsMarkDataView.ViewWillApper();
		}
		// Reposition runs after every child exists, so the grid lays out all pins in one pass.
		gridPins.Reposition();
	}

	private void CallbackPinsDataView(BaseDataView dataView)
	{
		var pinsMarkDataView = (PinsMarkDataView)dataView;

		callback.Invoke(pinsMarkDataView);
	}
}
