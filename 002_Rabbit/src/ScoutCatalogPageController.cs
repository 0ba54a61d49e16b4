/*
 * Scout catalog page that hosts the catalog panels. It sets its labels, takes the background from
 * the first master scout flagged isHoldingScout, and loads the banner. Panels call IsHeaderInfo to
 * hide or show the header and SetHaveSP to update the SP shown. The buttons open the history
 * panel, the pick-up announcement dialog and a tutorial prefab.
 */
using System.Collections.Generic;
using UnityEngine;
public class ScoutCatalogPageController : PageController
{
	public GameObject headerInfo;

	public UILabel lblHaveSP;

	public UILabel lblAtention;

	public UILabel lblHaveSpTitle;

	public UILabel lblHistory;

	public UILabel lblScoutCatalog;

	public GameImageView backgroundImage;

	[SerializeField]
	private GameImageView bannerImage;

	public void IsHeaderInfo(bool isHeaderInfo)
	{
		if (isHeaderInfo)
		{
			UtilComponent.SetActive(headerInfo, true);
		}
		else
		{
			UtilComponent.SetActive(headerInfo, false);
		}
	}

	protected override void ViewActionPrep()
	{
		lblHaveSpTitle.SetLabel(MST_MESSAGE.SCOUT_CATALOG.HAVING);
		lblHistory.SetLabel(MST_MESSAGE.SCOUT_CATALOG.HISTORY);
		// Stops at the first holding scout in dictionary order; if none is flagged, the background
		// is not loaded.
		foreach (KeyValuePair<int, MstScoutData> item in Cache.mst.scoutData)
		{
			if (item.Value.isHoldingScout)
			{
				// The background image name is put into the scout background path format before it
				// is queued and loaded.
				string path = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_BACKGROUND], item.Value.bgImageName);
				ResourceDownLoad resourceDownLoad = new ResourceDownLoad();
				resourceDownLoad.AddImage(path);
				backgroundImage.LoadImageName(path);
				break;
			}
		}
		lblAtention.SetLabel(MST_MESSAGE.SCOUT_CATALOG_ATTENTION);
		lblScoutCatalog.SetLabel(MST_MESSAGE.SCOUT_CATALOG.SCOUT_CATALOG_TITLE);
		lblAtention.ResetAndUpdateAnchors();
		bannerImage.LoadImageTypeImage();
		ViewPreped();
	}

	public void OnHistory()
	{
		PanelDisplayOption pdo = new ScoutCatalogHistoryPanelDisplayOption();
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		AppMgrs.scene.Next(pdo);
	}

	public void OnNextChance()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		DialogManager.Show<PickUpAnnounceDialogController>();
	}

	public void OnAboud()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		int value = (int)base.PageDisplayOption.PageId;
		string format = PREFAB_PATH.SUB_TUTORIAL.PANEL_FORMAT;
		// The tutorial prefab path uses the page id plus one, e.g. page id 4 formats the path with
		// 5.
		int panelId = value + 1;
		string path = string.Format(format, panelId);
		SubTutorialLoadPagePrefab subTutorialLoadPagePrefab = PrefabBehaviour.Load<SubTutorialLoadPagePrefab>(path, base.transform);
		subTutorialLoadPagePrefab.InitPage(delegate
		{
		});
		subTutorialLoadPagePrefab.InitLoadPagePrefab();
		subTutorialLoadPagePrefab.ViewWillApper();
	}

	/// <summary>
	/// The "#,0" format groups thousands, e.g. 12345 shows as "12,345".
	/// </summary>
	public void SetHaveSP(int haveSP)
	{
		lblHaveSP.SetLabel(haveSP.ToString("#,0"));
	}
}
