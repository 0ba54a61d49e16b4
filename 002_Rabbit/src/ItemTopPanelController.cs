/*
 * Shows the user's item lists in three tabs. Preparation queues image downloads and requests the
 * arousal item list, whose success handler stores the main and mob lists and reports the panel
 * prepared; instantiation then opens the main tab. The overlimit list is requested only on the
 * first press of its tab and kept for later presses. Each tab sets tabStatus and the frame colors,
 * then rebuilds the grid from its stored list, so every row is labelled and colored for the active
 * tab, and toggles the round and overlimit markers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アイテムページ_トップパネルのコントローラー
/// </summary>
public class ItemTopPanelController : PanelController
{
    [SerializeField]
    public GameObject itemParent = null;
    [SerializeField]
    public UIScrollView scrollView = null;
    [SerializeField]
    public UIGrid itemList = null;

    [SerializeField]
    public UISprite scrollBackgroundHigh = null;
    [SerializeField]
    public UISprite scrollBackgroundLow = null;

    /// <summary>
    /// Item lists from the server, whose entry values are per-item AppData; each is null until its
    /// API call succeeds.
    /// </summary>
    private AppData mainAppData = null;
    private AppData mobAppData = null;
    private AppData overlimitAppData = null;


    /// <summary>
    /// Active tab; set before each CreateItemList because every row reads it for its label and
    /// color.
    /// </summary>
    private APP_DEFINE.ITEM.MENU_ITEM_LIST_TAB tabStatus;

    [SerializeField] public UISprite spMainRound = null;
    [SerializeField] public UISprite spMobRound = null;
    [SerializeField] public List<UISprite> spOverlimitList;

    [SerializeField] public UILabel lblMainArousal = null;
    [SerializeField] public UILabel lblMobArousal = null;
    [SerializeField] public UILabel lblOverLimit = null;

	[SerializeField] private GameImageView kinakoImageView = null;

	protected override void ViewActionPrep()
    {
        UtilComponent.SetLabel(lblMainArousal, MST_MESSAGE.ITEM.MAIN_AROUSAL_ITEM);
        UtilComponent.SetLabel(lblMobArousal, MST_MESSAGE.ITEM.MOB_AROUSAL_ITEM);
        UtilComponent.SetLabel(lblOverLimit, MST_MESSAGE.ITEM.OVER_LIMIT_ITEM);
        ResourseDownLoad();
    }

    protected override void ViewActionInstantiate()
    {
        OnMainBtn();
		// The kinako image is loaded here but shown only on the overlimit tab.
		kinakoImageView.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.CHARA_KINAKO], false);
		ViewInstantiated();
    }

    /// <summary>
    /// リソースダウンロード
    /// </summary>
    protected void ResourseDownLoad()
    {
        // 自然回復アイテムの画像取得
        PreDownloader.AddArousalItemImage();
        // オーバーリミットアイテムの画像取得
        PreDownloader.AddOverlimitItemImage();
        // きなこ画像取得
        PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.CHARA_KINAKO]);

        // アイテム情報取得API
        ApiGetItemData();
    }


    /// <summary>
    /// 自然回復タブのボタン押下
    /// </summary>
    public void OnMainBtn()
    {
        // スクロール位置をリセット
        scrollView.ResetPosition();

        tabStatus = APP_DEFINE.ITEM.MENU_ITEM_LIST_TAB.MAIN;
        scrollBackgroundHigh.color = APP_DEFINE.COLOR.colorFrameHighBlue;
        scrollBackgroundLow.color = APP_DEFINE.COLOR.colorFrameLowBlue;
        CreateItemList(mainAppData);

        UtilComponent.SetActive(spMainRound, true);
        UtilComponent.SetActive(spMobRound, false);
        // Main and mob tabs hide the kinako image; only OnOverLimitBtn shows it.
        UtilComponent.SetActive(kinakoImageView, false);

        // Overlimit markers are a list of sprites, all hidden on the main and mob tabs and all
        // shown on the overlimit tab.
        for (var i = 0; i < spOverlimitList.Count; i++)
        {
            UtilComponent.SetActive(spOverlimitList[i], false);
        }

    }

    /// <summary>
    /// 移動回復タブのボタン押下
    /// </summary>
    public void OnMobBtn()
    {

        // スクロール位置をリセット
        scrollView.ResetPosition();

        tabStatus = APP_DEFINE.ITEM.MENU_ITEM_LIST_TAB.MOB;
        scrollBackgroundHigh.color = APP_DEFINE.COLOR.colorFrameHighPink;
        scrollBackgroundLow.color = APP_DEFINE.COLOR.colorFrameLowPink;
        CreateItemList(mobAppData);
        UtilComponent.SetActive(spMainRound, false);
        UtilComponent.SetActive(spMobRound, true);
        UtilComponent.SetActive(kinakoImageView, false);
        for (var i = 0; i < spOverlimitList.Count; i++)
        {
            UtilComponent.SetActive(spOverlimitList[i], false);
        }
    }
    /// <summary>
    /// オーバーリミットタブのボタン押下
    /// </summary>
    public void OnOverLimitBtn()
    {
		// Shown before the list exists, so it is visible while the overlimit request is still
		// pending.
		UtilComponent.SetActive(kinakoImageView, true);
        // The first press fetches the list and its success handler builds it; later presses reuse
        // the stored list without a new request.
        if (overlimitAppData == null)
        {
            // アイテム情報取得API
            ApiGetOverlimitData();
        }
        else
        {
            CreateOverlimitList();
        }
    }

    /// <summary>
    /// オーバーリミットアイテムリスト作成
    /// </summary>
    private void CreateOverlimitList()
    {
        // スクロール位置をリセット
        scrollView.ResetPosition();

        tabStatus = APP_DEFINE.ITEM.MENU_ITEM_LIST_TAB.OVER_LIMIT;
        scrollBackgroundHigh.color = APP_DEFINE.COLOR.colorFrameHighYellow;
        scrollBackgroundLow.color = APP_DEFINE.COLOR.colorFrameLowYellow;
        CreateItemList(overlimitAppData);
        UtilComponent.SetActive(spMainRound, false);
        UtilComponent.SetActive(spMobRound, false);
        for (var i = 0; i < spOverlimitList.Count; i++)
        {
            UtilComponent.SetActive(spOverlimitList[i], true);
        }
    }
    /// <summary>
    /// ヘルプボタン
    /// </summary>
    public void OnHelpBtn()
    {
        DialogManager.Show<MessageDialogController>().SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.NONE).SetMessage(MST_MESSAGE.UR_OVERLIMIT_HELP);
    }

    /// <summary>
    /// アイテムリスト作成
    /// </summary>
    private void CreateItemList(AppData data)
    {
        // アイテム削除
        UtilComponent.DestroyChildren(itemParent);

        // Iterating needs non-null data, so a tab must not be built before its list has arrived
        // from the server.
        foreach (KeyValuePair<object, object> kvp in data)
        {
            AppData appData = (AppData)kvp.Value;
            UserItemData userItemData = new UserItemData(appData);
            // Each row object is named after its item id.
            ItemPreDataView itemData = PrefabBehaviour.Load<ItemPreDataView>(PREFAB_PATH.PARTS.ITEM.ITEM_DATA_VIEW, itemParent.transform, userItemData.itemId.ToString());		// 生成
            itemData.SetItemLabel(userItemData, tabStatus);
            itemData.SetColor(tabStatus);
            itemData.ViewWillApper(null);
        }
        // Reposition lays out the new children in the grid once all have been added.
        itemList.Reposition();
    }

    /// <summary>
    /// アイテム情報取得API
    /// </summary>
    private void ApiGetItemData()
    {
        IDictionary<object, object> param = new Dictionary<object, object>();

        ApiAccess access = new ApiAccess(
            "user/item/list/arousal",
            param,
            ApiSuccessGetItemData,
            ApiErrorViewApper
        );
        AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }
    /// <summary>
    /// オーバーリミットアイテム情報取得API
    /// </summary>
    private void ApiGetOverlimitData()
    {
        IDictionary<object, object> param = new Dictionary<object, object>();

        ApiAccess access = new ApiAccess(
            "user/item/list/overlimit",
            param,
            ApiSuccessGetOverlimitData,
            ApiErrorViewApper
        );
        AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// アイテム情報取得時の処理
    /// </summary>
    private void ApiSuccessGetItemData(Access access, AppData resultData)
    {
        // Both lists come from one response, and ViewPreped is called only after both are stored.
        mainAppData = resultData["action"]["item_list"]["main"];
        mobAppData = resultData["action"]["item_list"]["mob"];
        ViewPreped();
    }
    /// <summary>
    /// オーバーリミットアイテム情報取得時の処理
    /// </summary>
    private void ApiSuccessGetOverlimitData(Access access, AppData resultData)
    {
        // Unlike the arousal response, this item_list is the list itself, with no main and mob
        // parts.
        overlimitAppData = resultData["action"]["item_list"];
        CreateOverlimitList();
    }
}
