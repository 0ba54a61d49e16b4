/*
 * Shows a scout's pick-up characters as horizontally paged cards, with page dots and arrows. Init
 * groups the shown characters by pick-up sortNo and then by rarity. It splits each rarity group
 * into pages of at most three and creates each page through CreatePickUpListView.
 * CreatePickUpListView numbers pages with scrollPointNum, which indexes both listViewDic and
 * scrollPoint.points, so it must run only after Init has sized that array. Update follows the page
 * UICenterOnChild has centered, moves the dot to it and hides the arrow at either end; OnArrow
 * centers the neighbouring page.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoutCatalogPickUpDataView : BaseDataView
{
	public UIGrid gridCharaCard;
	private string pickUpName;
	public ScrollPointComponent scrollPoint;
	public GameObject objScrollPointer;
	public UIGrid gridScrollPoint;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public UICenterOnChild centerOnChild;
	public UILabel lblNoChara;

	private ScoutDetailData scoutData;

	private int scrollPointNum;

	/// <summary>
	/// Most cards one page can hold.
	/// </summary>
	private const int MAX_PAGE_ITEM_COUNT = 3;

	private const int FIRST_LIST_VIEW_COUNT = 0;

	private ScoutCatalogPickUpListView activeListView;

	/// <summary>
	/// Total page count, summed once in Init; at zero, Update leaves the arrows as they are.
	/// </summary>
	private int maxListViewCount;

	/// <summary>
	/// Pages keyed by their index, so OnArrow can find the neighbouring page.
	/// </summary>
	private IDictionary<int, ScoutCatalogPickUpListView> listViewDic = new Dictionary<int, ScoutCatalogPickUpListView>();

	private void Update()
	{
        GameObject centeredObject = gridCharaCard.GetComponent<UICenterOnChild>().centeredObject;
        if (centeredObject != activeListView)
        {
            // When the centered object changes, the active page and the highlighted dot follow it.
            activeListView = centeredObject.GetComponent<ScoutCatalogPickUpListView>();
            scrollPoint.SwitchingPoint(activeListView.index);
        }
        if (maxListViewCount != 0)
        {
            // The left arrow hides on page 0 and the right arrow on the last page; e.g. with 4
            // pages, index 3 shows only the left arrow.
            bool hasPreviousPage = activeListView.index != 0;
            bool hasNextPage = activeListView.index != maxListViewCount - 1;
            UtilComponent.SetActive(leftArrow, hasPreviousPage);
            UtilComponent.SetActive(rightArrow, hasNextPage);
        }
    }

    public void Init(List<MstScoutPickUpData> selectPickUpDatas, ScoutDetailData scoutData)
    {
        this.scoutData = scoutData;
        IDictionary<int, Dictionary<int, List<ViewCharaData>>> charasBySortNo = new Dictionary<int, Dictionary<int, List<ViewCharaData>>>();
        IDictionary<int, List<int>> rareIdsBySortNo = new Dictionary<int, List<int>>();
        int shownCharaCount = 0;
        // Characters come from both the normal and the secret id maps of each pick-up; those with
        // isShow false are skipped and not counted.
        foreach (MstScoutPickUpData item in selectPickUpDatas)
        {
            if (!rareIdsBySortNo.ContainsKey(item.sortNo))
            {
                rareIdsBySortNo.Add(item.sortNo, new List<int>());
            }
            if (!charasBySortNo.ContainsKey(item.sortNo))
            {
                charasBySortNo.Add(item.sortNo, new Dictionary<int, List<ViewCharaData>>());
            }
            foreach (KeyValuePair<int, int> scoutPickUpCharaIdsDict in item.scoutPickUpCharaIdsDict)
            {
                int scoutCharaId = scoutPickUpCharaIdsDict.Value;
                // The map value is a scout chara id, looked up under the scout's holdingScoutId.
                MstScoutCharaData mstScoutCharaData = Cache.mst.scoutChara[scoutData.holdingScoutId][scoutCharaId];
                if (mstScoutCharaData.isShow)
                {
                    MstCharaData mstCharaData = Cache.mst.chara[mstScoutCharaData.charaId];
                    int rareId = Cache.mst.chara[mstScoutCharaData.charaId].mstCharaRare.rareId;
                    // rareIdsBySortNo records each rarity once, in first-seen order, so it can be
                    // sorted later without touching the character lists.
                    if (!charasBySortNo[item.sortNo].ContainsKey(rareId))
                    {
                        charasBySortNo[item.sortNo].Add(rareId, new List<ViewCharaData>());
                        rareIdsBySortNo[item.sortNo].Add(rareId);
                    }
                    charasBySortNo[item.sortNo][rareId].Add(new ViewCharaData(mstCharaData, mstScoutCharaData.isSecret));
                    shownCharaCount++;
                }
            }
            foreach (KeyValuePair<int, int> scoutPickUpSecretCharaIdsDict in item.scoutPickUpSecretCharaIdsDict)
            {
                int scoutCharaId = scoutPickUpSecretCharaIdsDict.Value;
                MstScoutCharaData mstScoutCharaData = Cache.mst.scoutChara[scoutData.holdingScoutId][scoutCharaId];
                if (mstScoutCharaData.isShow)
                {
                    MstCharaData mstCharaData = Cache.mst.chara[mstScoutCharaData.charaId];
                    int rareId = Cache.mst.chara[mstScoutCharaData.charaId].mstCharaRare.rareId;
                    if (!charasBySortNo[item.sortNo].ContainsKey(rareId))
                    {
                        charasBySortNo[item.sortNo].Add(rareId, new List<ViewCharaData>());
                        rareIdsBySortNo[item.sortNo].Add(rareId);
                    }
                    charasBySortNo[item.sortNo][rareId].Add(new ViewCharaData(mstCharaData, mstScoutCharaData.isSecret));
                    shownCharaCount++;
                }
            }
        }
        // The empty-state label shows only when no character passed the isShow check.
        UtilComponent.SetActive(lblNoChara, shownCharaCount == 0);
        foreach (KeyValuePair<int, Dictionary<int, List<ViewCharaData>>> sortNoCharas in charasBySortNo)
        {
            foreach (KeyValuePair<int, List<ViewCharaData>> rareCharas in sortNoCharas.Value)
            {
                // Each rarity group needs ceil(n / 3) pages; e.g. 7 characters give 3 pages of 3,
                // 3 and 1. The float cast keeps the division from truncating.
                maxListViewCount += (int)Math.Ceiling((float)rareCharas.Value.Count / MAX_PAGE_ITEM_COUNT);
            }
        }
        // The dot array is sized before any page exists, because CreatePickUpListView fills it by
        // index.
        scrollPoint.points = new SpriteSwitchingComponent[maxListViewCount];
        List<ViewCharaData> list = new List<ViewCharaData>();
        using (IEnumerator<KeyValuePair<int, List<int>>> enumerator = rareIdsBySortNo.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, List<int>> sortNoRareIds = enumerator.Current;
                List<int> rareIds = sortNoRareIds.Value;
                // Sort followed by Reverse orders the rarity ids from highest to lowest within
                // each sortNo.
                rareIds.Sort();
                rareIds.Reverse();
                for (int j = 0; j < rareIds.Count; j++)
                {
                    // The chunk list is reused; each page builds its cards inside Init, before the
                    // list is cleared.
                    list.Clear();
                    int rareId = rareIds[j];
                    foreach (ViewCharaData charaData in charasBySortNo[sortNoRareIds.Key][rareId])
                    {
                        // A full page is flushed only when a fourth character arrives, so the call
                        // after the loop always flushes a non-empty last page.
                        if (list.Count < MAX_PAGE_ITEM_COUNT)
                        {
                            list.Add(charaData);
                            continue;
                        }
                        CreatePickUpListView(list);
                        list.Clear();
                        list.Add(charaData);
                    }
                    CreatePickUpListView(list);
                }
            }
        }
        gridScrollPoint.Reposition();
        scrollPoint.UpdateBackgroundAnchors(20);
        // The first dot is highlighted only when at least one page exists, since the array is
        // empty otherwise.
        if (maxListViewCount != 0)
        {
            scrollPoint.SwitchingPoint(0);
        }
    }

    public void CreatePickUpListView(List<ViewCharaData> charaList)
    {
        ScoutCatalogPickUpListView scoutCatalogPickUpListView = PrefabBehaviour.Load<ScoutCatalogPickUpListView>(PREFAB_PATH.PARTS.SCOUT_CATALOG.SCOUT_CATALOG_PICKUP_LIST_VIEW, gridCharaCard.transform);
        scoutCatalogPickUpListView.Init(charaList, scoutData, scrollPointNum);
        scoutCatalogPickUpListView.ViewWillApper();
        // Add throws on a duplicate key, so scrollPointNum must keep rising across calls.
        listViewDic.Add(scrollPointNum, scoutCatalogPickUpListView);
        GameObject scrollPointObject = UtilComponent.CopyGameObject(objScrollPointer, scrollPoint.transform, true);
        scrollPoint.points[scrollPointNum] = scrollPointObject.GetComponent<SpriteSwitchingComponent>();
        scrollPointNum++;
        gridCharaCard.Reposition();
    }

    /// <summary>
    /// The arrows are told apart by the sign of their x scale: positive steps to the next page,
    /// otherwise to the previous one. This relies on Update having hidden the arrow at either end,
    /// so the neighbouring index exists in listViewDic.
    /// </summary>
    public void OnArrow(Transform transform)
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        int pageStep = -1;
        if (0f < transform.localScale.x)
        {
            pageStep = 1;
        }
        centerOnChild.CenterOn(listViewDic[activeListView.index + pageStep].transform);
    }
}
