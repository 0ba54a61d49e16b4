/*
 * Drives the scout catalog top panel, which shows either the characters of the held pick-ups or
 * every character of the held scout, with daily and monthly scout counts per character. During
 * prep it finds the held scout, queues its character icons, card images and the catalog image for
 * download, then asks the server for the counts; only the success callback marks prep done.
 * Instantiation gathers held pick-ups by sortNo, selects them all, and packs counts, SP and scout
 * id into one ScoutDetailData shared with whichever data view is built. The switch and select
 * buttons then rebuild the view through CreateDataView, which records the mode in isPickUp.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Scout counts for one character from the server response, with the character id resolved to its
/// scoutCharaId in the held scout.
/// </summary>
public class SecondScoutData
{
    public int scoutCharaId;
    public int charaId;
    public int scoutCount;

    public SecondScoutData(int charaId, AppData appData)
    {
        this.charaId = charaId;
        // Uses AppData's explicit int conversion; the value is one entry of a count table read in
        // ApiSuccessGetScoutData.
        this.scoutCount = (int)appData;
        
        // Fallback: if no shown entry of the held scout matches, scoutCharaId stays equal to
        // charaId.
        this.scoutCharaId = charaId;
        var scoutId = 0;
        // There is no break, so when several scouts are holding, the last one enumerated wins;
        // with none, scoutId stays 0.
        foreach (var data in Cache.mst.scoutData)
        {
            if (data.Value.isHoldingScout)
            {
                scoutId = data.Value.scoutId;
            }
        }
        // Takes the first shown entry for this character; for example, charaId 12 matching an
        // entry with scoutCharaId 305 gives scoutCharaId 305.
        foreach (var data in Cache.mst.scoutChara[scoutId])
        {
            if (data.Value.charaId == this.charaId && data.Value.isShow)
            {
                this.scoutCharaId = data.Value.scoutCharaId;
                break;
            }
        }
    }
}

/// <summary>
/// Bundle handed to both data views; the dictionaries are shared references, so later changes to
/// the controller's holdingPickUpData show up here too.
/// </summary>
public class ScoutDetailData
{
    public int haveSP;
    public int holdingScoutId;
    public IDictionary<int, SecondScoutData> dailyScoutDataList;
    public IDictionary<int, SecondScoutData> monthlyScoutDataList;
    public IDictionary<int, MstScoutPickUpData> holdingPickUpDatas;

    public ScoutDetailData(int haveSP, int holdingScoutId,
        IDictionary<int, SecondScoutData> dailyScoutDataList, IDictionary<int, SecondScoutData> monthlyScoutDataList,
        IDictionary<int, MstScoutPickUpData> holdingPickUpDatas)
    {
        this.haveSP = haveSP;
        this.holdingScoutId = holdingScoutId;
        this.dailyScoutDataList = dailyScoutDataList;
        this.monthlyScoutDataList = monthlyScoutDataList;
        this.holdingPickUpDatas = holdingPickUpDatas;
    }
}

public class ScoutCatalogTopPanelController : PanelController
{
    public Transform trPickUpDataView;
    public TweenAlpha twPickUpDataView;
    public Transform trAllDataView;
    public TweenAlpha twAllDataView;

    public GameObject objSwitchButton;
    public UILabel lblButton;

    public GameObject button;

    public UILabel lblCharaWindow;
    public UILabel lblShowPickUpButton;

    /// <summary>
    /// Set in ResouceDownLoad to the first holding scout found.
    /// </summary>
    private int holdingScoutId;
    /// <summary>
    /// Copied from Cache.user.param.sp when the scout list arrives, then shown in the page header.
    /// </summary>
    private int haveSP;

    /// <summary>
    /// Keyed by scoutCharaId, not by the charaId the server sends.
    /// </summary>
    public IDictionary<int, SecondScoutData> dailyScoutDataList = new Dictionary<int, SecondScoutData>();
    public IDictionary<int, SecondScoutData> monthlyScoutDataList = new Dictionary<int, SecondScoutData>();
    
    /// <summary>
    /// True while the pick-up view is shown; CreateDataView sets it and OnSwitchButton reads it to
    /// choose the other view.
    /// </summary>
    public bool isPickUp = true;
    /// <summary>
    /// Held pick-ups keyed by scoutPickUpId; Init replaces this object once, and the replacement is
    /// the one scoutDetailData keeps.
    /// </summary>
    private IDictionary<int, MstScoutPickUpData> holdingPickUpData = new Dictionary<int, MstScoutPickUpData>();
    /// <summary>
    /// Pick-ups chosen in the select dialog; Init starts it with every held pick-up.
    /// </summary>
    private List<MstScoutPickUpData> selectPickUpDatas = new List<MstScoutPickUpData>();

    private ScoutDetailData scoutDetailData;

    override protected void ViewActionPrep()
    {
        ResouceDownLoad();
    }

    /// <summary>
    /// Pushes the SP value to the page header; this is skipped when the current page is not a
    /// ScoutCatalogPageController.
    /// </summary>
    protected override void ViewActionWillApper()
    {
        var header = AppMgrs.page.CurrentPageInfo.Page as ScoutCatalogPageController;
        if (header != null)
        {
            header.SetHaveSP(haveSP);
            header.IsHeaderInfo(true);
        }

        ViewDidApper();
    }

    /// <summary>
    /// Passes no targets; a SubTutorialScoutCatalogPanelPrefab ignores both and loads its own
    /// image.
    /// </summary>
    protected override void InitSubTutorialPagePrefab(SubTutorialLoadPagePrefab subTutorialItem)
    {
        subTutorialItem.InitLoadPagePrefab(null, null);
    }

    /// <summary>
    /// Each character of the held scout gets a small icon and a medium card image, with the image
    /// type switched by its isSecret flag; the API call starts only after everything is queued.
    /// </summary>
    private void ResouceDownLoad()
    {
        // Stops at the first holding scout; if none is holding, holdingScoutId keeps its previous
        // value, 0 on first use.
        foreach (var data in Cache.mst.scoutData)
        {
            if (data.Value.isHoldingScout)
            {
                holdingScoutId = data.Value.scoutId;
                break;
            }
        }
        foreach (var data in Cache.mst.scoutChara[holdingScoutId])
        {
            PreDownloader.AddImage(
                APP_DEFINE.CARD.ConvertCharaImageType(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S, data.Value.isSecret), data.Value.charaId);
            PreDownloader.AddImage(
                APP_DEFINE.CARD.ConvertCharaImageType(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M, data.Value.isSecret), data.Value.charaId);
        }

        PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_CATALOG]);

        ApiGetScoutData();
    }

    #region API
    /// <summary>
    /// Sends an empty request; failures go to ApiErrorViewApper, and ViewPreped is reached only
    /// through the success callback.
    /// </summary>
    private void ApiGetScoutData()
    {
        IDictionary<object, object> request = new Dictionary<object, object>();

        var api = new ApiAccess("card/scout/list/index", request, ApiSuccessGetScoutData, ApiErrorViewApper);
        AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }
    private void ApiSuccessGetScoutData(Access access, AppData resultData)
    {
        // Expects action.scout_data with two tables, daily_scout_chara_count and
        // m_scout_chara_count, each mapping a character id string to a count.
        var scoutData = resultData["action"]["scout_data"];
        foreach (KeyValuePair<object, object> daily in scoutData["daily_scout_chara_count"])
        {
            // int.Parse throws FormatException on a non-numeric key.
            var charaId = int.Parse((string)daily.Key);

            var scoutData2 = new SecondScoutData(charaId, (AppData)daily.Value);
            // Dictionary.Add throws ArgumentException if two characters resolve to the same
            // scoutCharaId, or if this callback fills the same dictionaries twice.
            this.dailyScoutDataList.Add(scoutData2.scoutCharaId, scoutData2);
        }
        foreach (KeyValuePair<object, object> monthly in scoutData["m_scout_chara_count"])
        {
            var charaId = int.Parse((string)monthly.Key);
            
            var scoutData2 = new SecondScoutData(charaId, (AppData)monthly.Value);
            this.monthlyScoutDataList.Add(scoutData2.scoutCharaId, scoutData2);
        }

        haveSP = Cache.user.param.sp;

        ViewPreped();
    }
    #endregion

    #region InstantiateView
    protected override void ViewActionInstantiate()
    {
        Init();

        ViewInstantiated();
    }

    /// <summary>
    /// Needs haveSP, holdingScoutId and both count dictionaries already filled, since
    /// ScoutDetailData captures the two ints by value here.
    /// </summary>
    private void Init()
    {
        UtilComponent.SetLabel(lblCharaWindow, MST_MESSAGE.SCOUT_CATALOG.SCOUT_ALL_PICKUP);
        UtilComponent.SetLabel(lblButton, MST_MESSAGE.SCOUT_CATALOG.ALL_CHARA_VIEW);
        UtilComponent.SetLabel(lblShowPickUpButton, MST_MESSAGE.SCOUT_CATALOG.SHOW_PICK_UP);

        // Add throws on a repeated scoutPickUpId, so holdingPickUpData must be empty when this
        // runs.
        Cache.mst.scoutPickUpData.Where(pair => pair.Value.isHoldingPickUp()).OrderBy(pair => pair.Value.sortNo)
            .Foreach(pair =>
            {
                holdingPickUpData.Add(pair.Value.scoutPickUpId, pair.Value);
            });
        var holding = new Dictionary<int, MstScoutPickUpData>();
        // Copies the pick-ups into a new dictionary in sortNo order and selects every held
        // pick-up, in that order.
        foreach (var daach in holdingPickUpData.OrderBy(k => k.Value.sortNo))
        {
            holding.Add(daach.Key, daach.Value);
            selectPickUpDatas.Add(daach.Value);
        }
        holdingPickUpData = holding;
        
        // The select button is hidden with zero or one held pick-up, since there is nothing to
        // choose between.
        if (holdingPickUpData.Count <= 1)
        {
            UtilComponent.SetActive(button, false);
        }
        
        scoutDetailData = new ScoutDetailData(haveSP, holdingScoutId, dailyScoutDataList,
            monthlyScoutDataList, holdingPickUpData);

        // For example, 0 held pick-ups hides the switch and shows all characters; 1 shows the
        // switch and the pick-up view; 3 also keeps the select button.
        UtilComponent.SetActive(objSwitchButton, holdingPickUpData.Count != 0);
        CreateDataView(holdingPickUpData.Count != 0);
    }
    #endregion

    private void ResetHoldingPickUp()
    {
        // Clears and refills the same dictionary object that scoutDetailData holds and
        // OnSelectPickUp hands to the dialog, so both see the refresh; selectPickUpDatas is left
        // as it is.
        holdingPickUpData.Clear();
        Cache.mst.scoutPickUpData.Where(pair => pair.Value.isHoldingPickUp()).OrderBy(pair => pair.Value.sortNo)
            .Foreach(pair =>
            {
                holdingPickUpData.Add(pair.Value.scoutPickUpId, pair.Value);
            });
    }

    #region Action ButtonAction
    public void OnSwitchButton()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        // isPickUp holds the current mode, so this branch leaves the pick-up view for the
        // all-character view.
        if (isPickUp)
        {
            ResetHoldingPickUp();
            UtilComponent.SetActive(objSwitchButton, true);
            UtilComponent.SetLabel(lblButton, MST_MESSAGE.SCOUT_CATALOG.PICK_UP_VIEW);
            UtilComponent.SetLabel(lblCharaWindow, MST_MESSAGE.SCOUT_CATALOG.MONTH_SCOUT_LIST);
            UtilComponent.SetActive(button, false);
            CreateDataView(false);
        }
        else
        {
            UtilComponent.SetLabel(lblButton, MST_MESSAGE.SCOUT_CATALOG.ALL_CHARA_VIEW);
            // Names the single selected pick-up's game, or shows a list label for several;
            // selectPickUpDatas needs at least one entry here.
            if (selectPickUpDatas.Count <= 1)
            {
                UtilComponent.SetLabel(lblCharaWindow, selectPickUpDatas[0].pickUpGameName);
            }
            else
            {
                UtilComponent.SetLabel(lblCharaWindow, MST_MESSAGE.SCOUT_CATALOG.ALL_PICK_UP_LIST);
            }
            // With at most one held pick-up, the list label wins and the select button stays
            // hidden; for example, 3 held and 1 selected shows that pick-up's game name with the
            // button visible.
            if (holdingPickUpData.Count <= 1)
            {
                UtilComponent.SetLabel(lblCharaWindow, MST_MESSAGE.SCOUT_CATALOG.ALL_PICK_UP_LIST);
                UtilComponent.SetActive(button, false);
            }
            else
            {
                UtilComponent.SetActive(button, true);
            }
            CreateDataView(true);
        }
    }

    // セレクトボタン
    public void OnSelectPickUp()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        // The dialog gets every held pick-up and the current selection; on decide, args[0] must be
        // a List<MstScoutPickUpData>.
        DialogManager.Show<ScoutPickUpSelectDialogController>(false)
            .SetData(holdingPickUpData.Values, selectPickUpDatas)
            .SetDecideAction(args => { SetPickUpChara((List<MstScoutPickUpData>) args[0]); });
    }

    private void SetPickUpChara(List<MstScoutPickUpData> data)
    {
        // Refills the existing list rather than replacing it, so the object passed to data views
        // stays the same.
        selectPickUpDatas.Clear();
        foreach (var datum in data)
        {
            selectPickUpDatas.Add(datum);
        }

        // Needs at least one chosen pick-up, since index 0 is read whenever the count is 1 or
        // less.
        if (selectPickUpDatas.Count <= 1)
        {
            UtilComponent.SetLabel(lblCharaWindow, selectPickUpDatas[0].pickUpGameName);
        }
        else
        {
            UtilComponent.SetLabel(lblCharaWindow, MST_MESSAGE.SCOUT_CATALOG.SCOUT_ALL_PICKUP);
        }

        // The Transform converts to bool through UnityEngine.Object's implicit operator, which is
        // true while it exists, so this rebuilds the pick-up view.
        CreateDataView(trPickUpDataView);
    }
    #endregion

    /// <summary>
    /// Rebuilds one of the two views from a prefab under its container and records the mode in
    /// isPickUp.
    /// </summary>
    private void CreateDataView(bool isPickUp)
    {
        this.isPickUp = isPickUp;

        if (!this.isPickUp)
        {
            UtilComponent.SetLabel(lblCharaWindow, MST_MESSAGE.SCOUT_CATALOG.SCOUT_ALL_CHARA);
            // Clears the pick-up container before loading the all-character view into
            // trAllDataView.
            UtilComponent.DestroyChildren(trPickUpDataView);
            var dataView = PrefabBehaviour.Load<ScoutCatalogAllDataView>(PREFAB_PATH.PARTS.SCOUT_CATALOG.SCOUT_CATALOG_ALL_VIEW, trAllDataView);
            dataView.Init(scoutDetailData);
            dataView.ViewWillApper();
        }
        else
        {
            // Both containers are emptied, so only the new pick-up view remains.
            UtilComponent.DestroyChildren(trAllDataView);
            UtilComponent.DestroyChildren(trPickUpDataView);
            var dataView = PrefabBehaviour.Load<ScoutCatalogPickUpDataView>(PREFAB_PATH.PARTS.SCOUT_CATALOG.SCOUT_CATALOG_PICKUP_VIEW, trPickUpDataView);
            dataView.Init(selectPickUpDatas, scoutDetailData);
            dataView.ViewWillApper();
        }
    }
}
