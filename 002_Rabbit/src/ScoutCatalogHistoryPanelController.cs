/*
 * Lists the user's scout history. ViewActionPrep sets the column labels and requests the history,
 * and the success handler copies the entries into a list and builds one row per entry under List.
 * ViewActionWillApper hides the catalog page header while this panel is shown.
 */
using System.Collections.Generic;
using UnityEngine;
public class ScoutCatalogHistoryPanelController : PanelController
{
	public Transform List;

	public UILabel lblScoutDate;

	public UILabel lblScoutMember;

	public UILabel lblCost;

	public UILabel lblBack;

	protected override void ViewActionPrep()
	{
		lblScoutDate.SetLabel(MST_MESSAGE.SCOUT_CATALOG.SCOUT_DATE);
		lblScoutMember.SetLabel(MST_MESSAGE.SCOUT_CATALOG.SCOUT_MEMBER);
		lblCost.SetLabel(MST_MESSAGE.SCOUT_CATALOG.COST);
		lblBack.SetLabel(MST_MESSAGE.BUTTON.BACK);
		ApiGetScoutLogData();
	}

	/// <summary>
	/// Hides the header only when the current page is the scout catalog, then finishes appearing.
	/// </summary>
	protected override void ViewActionWillApper()
	{
		ScoutCatalogPageController scoutCatalogPageController = AppMgrs.page.CurrentPageInfo.Page as ScoutCatalogPageController;
		if (scoutCatalogPageController != null)
		{
			scoutCatalogPageController.IsHeaderInfo(false);
		}
		ViewDidApper();
	}

	private void ApiGetScoutLogData()
	{
		IDictionary<object, object> dictionary = new Dictionary<object, object>();
		// The request sends an empty parameter dictionary; rows are built only in the success
		// handler.
		ApiAccess ac = new ApiAccess("card/scout/history/index", dictionary, ApiSuccessGetScoutLogData, ApiErrorViewApper);
		AppMgrs.access.AccessSet(ac);
	}

	private void ApiSuccessGetScoutLogData(Access access, AppData resultData)
	{
		List<AppData> list = new List<AppData>();
		// Copies each history entry into a plain list that Init goes through in response order.
		foreach (AppData item in resultData["action"]["scout_history"])
		{
			list.Add(item);
		}
		Init(list);
		ViewPreped();
	}

	private void Init(List<AppData> scoutHistoryData)
	{
		// With an empty history no rows are made, and ViewPreped comes only from the success
		// handler.
		if (scoutHistoryData.Count != 0)
		{
			foreach (AppData item in scoutHistoryData)
			{
				ScoutCatalogHistoryDataView scoutCatalogHistoryDataView = PrefabBehaviour.Load<ScoutCatalogHistoryDataView>(PREFAB_PATH.PARTS.SCOUT_CATALOG.SCOUT_HISTORY_VIEW, List);
				scoutCatalogHistoryDataView.Init(item);
				scoutCatalogHistoryDataView.ViewWillApper();
			}
			ViewPreped();
		}
	}

	public override void OnBack()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
		base.OnBack();
	}
}
