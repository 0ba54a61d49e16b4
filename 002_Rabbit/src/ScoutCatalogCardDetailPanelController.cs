/*
 * Shows details for a catalog character taken from master data rather than from a card the user
 * owns. ViewActionPrep builds viewCharaData from the display option's charaId and secret flag, and
 * ViewActionInstantiate then loads the detail view with it before the base class goes on.
 */
using UnityEngine;
public class ScoutCatalogCardDetailPanelController : BaseDetailPanelController
{
	[SerializeField]
	private ScoutCatalogCharaDetailDataView charaDetailDataView;

	private AppData arusalMaxCharaIds;

	private ScoutCatalogCardDetailPanelDislpayOption cardDetailDispOpt => prefabDispOpt as ScoutCatalogCardDetailPanelDislpayOption;

	protected override void ViewActionPrep()
	{
		// Hides the catalog page header while this panel is open, but only when the current page
		// is the scout catalog.
		ScoutCatalogPageController scoutCatalogPageController = AppMgrs.page.CurrentPageInfo.Page as ScoutCatalogPageController;
		if (scoutCatalogPageController != null)
		{
			scoutCatalogPageController.IsHeaderInfo(false);
		}
		int charaId = cardDetailDispOpt.charaId;
		// No user card is involved here; the view data comes only from the master record.
		userCharaData = null;
		viewCharaData = new ViewCharaData(Cache.mst.chara[charaId], cardDetailDispOpt.isSecret);
		panelTitle = cardDetailDispOpt.Title;
		ViewPreped();
	}

	protected override void ViewActionInstantiate()
	{
		// Depends on viewCharaData, which ViewActionPrep sets, so it must run after prep.
		charaDetailDataView = PrefabBehaviour.Load<ScoutCatalogCharaDetailDataView>(PREFAB_PATH.PARTS.SCOUT_CATALOG.SCOUT_DETAIL_DATA_VIEW, trDetailParent, viewCharaData.MCharaData.charaId.ToString());
		charaDetailDataView.Init(viewCharaData);
		charaDetailDataView.ViewWillApper();
		ViewCardData();
		base.ViewActionInstantiate();
	}

	public override void OnBack()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
		base.OnBack();
	}
}
