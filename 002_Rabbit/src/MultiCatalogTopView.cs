/*
 * Lists the charas of one multi-catalog item as a grid that can be filtered and sorted. Init fills
 * the title and message labels, loads the title image, binds the list component to CharaViewInit,
 * resets sortParam to no filter with chara-id order, and builds the list. CreateList filters
 * mCharaList by sortParam.filterType and sorts the result using sortType, isSortDefault and
 * targetAttribute. It then passes the result to the list component and updates the sort label and
 * icons. OnSort and OnSortOrder change the sort state and rebuild, and a tapped row is passed to
 * charaTapCallback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// マルチカタログTopView
/// </summary>
public class MultiCatalogTopView : PrefabBehaviour
{
    [SerializeField, DisplayName("カタログ名")]
    private UILabel catalogTitleLabel;

    [SerializeField, DisplayName("メンバー一覧")]
    private UILabel memberListLabel;

    [SerializeField, DisplayName("保留メッセージ1")]
    private UILabel reserveMessage1Label;

    [SerializeField, DisplayName("保留メッセージ2")]
    private UILabel reserveMessage2Label;

    [SerializeField, DisplayName("保留ボタン文言")]
    private UILabel reserveButtonLabel;

    [SerializeField, DisplayName("ナナコレアイコン")]
    private GameImageView titleImageView;

    [SerializeField, DisplayName("DataVIewListComponent")]
    private DataViewListComponent viewList;

    [SerializeField, DisplayName("Grid")]
    private UIGrid grid;

    [SerializeField, DisplayName("ソート名")]
    private UILabel sortButtonNameLabel;

    [SerializeField, DisplayName("昇順/降順")]
    private UILabel sortOrderNameLabel;

    [SerializeField, DisplayName("昇順降順切り替えアイコン")]
    private GameObject arrowSortOrderObj;

    [SerializeField, DisplayName("矢印アイコン")]
    private GameObject arrowObj;

    [SerializeField, DisplayName("属性切り替えアイコン")]
    private GameObject attributeSortOrderObj;

    [SerializeField, DisplayName("属性切り替えボタン左アイコン")]
    private UISprite spAttributeSortLeft;

    [SerializeField, DisplayName("属性切り替えボタン真ん中アイコン")]
    private UISprite spAttributeSortCenter;

    [SerializeField, DisplayName("属性切り替えボタン右アイコン")]
    private UISprite spAttributeSortRight;

    /// <summary>
    /// mCharaList holds every entry of the item. Each CreateList call filters from it into a new
    /// local list, so a filter can be changed back without losing entries.
    /// </summary>
    private Action<MstMultiCatalogCharaData> charaTapCallback;
    private CharaSortParam sortParam = new CharaSortParam();
    private List<MstMultiCatalogCharaData> mCharaList = new List<MstMultiCatalogCharaData>();
    private List<MstMultiCatalogCharaData> displayCharaList = new List<MstMultiCatalogCharaData>();

    /// <summary>
    /// isSortDefault true means the order label reads SORT_DOWN with the arrow unrotated.
    /// targetAttribute is the leading attribute used only for ATTRIBUTE sorting, and OnSort resets
    /// both.
    /// </summary>
    private bool isSortDefault = true;
    private APP_DEFINE.CARD.ATTRIBUTE targetAttribute = APP_DEFINE.CARD.ATTRIBUTE.RED;

    /// <summary>
    /// 初期設定
    /// </summary>
    public void Init(int _itemId, Action<MstMultiCatalogCharaData> _charaTapCallback)
    {
        MstItemData CatalogData = Cache.mst.item[_itemId];
        MstMultiCatalogItemData itemData = Cache.mst.MstMultiCatalogItem[_itemId];
        this.mCharaList = Cache.mst.GetMultiCatalogCharaList(_itemId);
        this.charaTapCallback = _charaTapCallback;
        // The catalog's own name is used when it is non-empty, and otherwise the general item
        // master's name.
        UtilComponent.SetLabel(this.catalogTitleLabel, !string.IsNullOrEmpty(itemData.Name) ? itemData.Name : CatalogData.name);
        UtilComponent.SetLabel(this.memberListLabel, MST_MESSAGE.MULTI_CATALOG.MEMBER_LIST);
        UtilComponent.SetLabel(this.reserveMessage1Label, MST_MESSAGE.MULTI_CATALOG.RESERVE_MESSAGE1);
        UtilComponent.SetLabel(this.reserveMessage2Label, MST_MESSAGE.MULTI_CATALOG.RESERVE_MESSAGE2);
        UtilComponent.SetLabel(this.reserveButtonLabel, MST_MESSAGE.MULTI_CATALOG.RESERVE);
        this.titleImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_MULTI_CATALOG;
        this.titleImageView.LoadImageTypeImage();

        // Rows are built from the chara data view prefab inside grid, and each one is set up by
        // CharaViewInit.
        this.viewList.InitSetting(PREFAB_PATH.PARTS.CHARA.MULTI_CATALOG_CHARA_DATA_VIEW, this.CharaViewInit, this.grid);


        // Starting state: no display override, order by chara id, and no filter. The filter id and
        // skill lists start empty, so profile or skill filtering matches nothing until the sort
        // dialog fills them.
        this.sortParam.displayType = APP_DEFINE.SORT.CARD_SORT_TYPE.NOT;
        this.sortParam.sortType = APP_DEFINE.SORT.CARD_SORT_TYPE.CHARA_ID;
        this.sortParam.filterType = APP_DEFINE.SORT.CARD_FILTER_TYPE.NOT;
        this.sortParam.charaFilterIds = new System.Collections.ArrayList();
        this.sortParam.skillSortTypes = new List<int>();

        this.CreateList();
    }

    /// <summary>
    /// リスト作成
    /// </summary>
    private void CreateList()
    {
        List<MstMultiCatalogCharaData> displayCharaList = new List<MstMultiCatalogCharaData>();
        for (int i = 0; i < this.mCharaList.Count; i++)
        {
            // Each entry is tested against the single active filter type. A filter type not
            // handled here adds nothing, which leaves the list empty.
            switch (this.sortParam.filterType)
            {
                // なし
                case APP_DEFINE.SORT.CARD_FILTER_TYPE.NOT:
                    displayCharaList.Add(this.mCharaList[i]);
                    break;
                // 限界突破可能
                case APP_DEFINE.SORT.CARD_FILTER_TYPE.NEXT_AROUSAL_UR:
                    // Keeps only charas for which the master row reports that the UR limit break
                    // is possible.
                    if (Cache.mst.chara[this.mCharaList[i].CharaId].IsPossibleOverlimitUr())
                    {
                        displayCharaList.Add(this.mCharaList[i]);
                    }
                    break;
                // プロフィールフィルター
                case APP_DEFINE.SORT.CARD_FILTER_TYPE.CHARA_PROFILE_ID:
                    // Keeps the entry if its chara style's filter ids contain any selected id. The
                    // break stops after the first hit, so the entry is added only once. Example:
                    // with selected ids {3, 7} and style ids {7}, the entry is added once, on the
                    // id 7.
                    foreach (var filterID in sortParam.charaFilterIds)
                    {
                        if (Cache.mst.chara[this.mCharaList[i].CharaId].mstCharaStyle.charaFilterIds.Contains((int)filterID))
                        {
                            displayCharaList.Add(this.mCharaList[i]);
                            break;
                        }
                    }
                    break;
                // アピールスキル効果絞込
                case APP_DEFINE.SORT.CARD_FILTER_TYPE.APPEAL_SKILL:
                    // Keeps the entry if the chara has an appeal skill whose sort_type equals any
                    // selected type. A chara with no appeal skill is never kept.
                    if (this.sortParam.skillSortTypes != null)
                    {
                        foreach (var xSortType in this.sortParam.skillSortTypes)
                        {
                            MstSkillData _mSkill = Cache.mst.chara[this.mCharaList[i].CharaId].appealSkill;
                            if (_mSkill != null && _mSkill.sort_type == xSortType)
                            {
                                displayCharaList.Add(this.mCharaList[i]);
                                break;
                            }
                        }
                    }
                    break;
                // 所持カード絞込
                case APP_DEFINE.SORT.CARD_FILTER_TYPE.OWNED:
                    // Owned means a matching charaId among the user's charas or, failing that, in
                    // charaStorage. The storage scan runs only when the first scan finds none, so
                    // an owned entry is added at most once.
                    bool isOwned = false;
                    foreach (UserCharaData charaData in Cache.user.chara.Values)
                    {
                        if (charaData.mstChara.charaId == this.mCharaList[i].CharaId)
                        {
                            isOwned = true;
                            displayCharaList.Add(this.mCharaList[i]);
                            break;
                        }
                    }
                    if (!isOwned)
                    {
                        foreach (UserCharaStorageData charaStorageData in Cache.user.charaStorage.Values)
                        {
                            if (charaStorageData.mstChara.charaId == this.mCharaList[i].CharaId)
                            {
                                displayCharaList.Add(this.mCharaList[i]);
                                break;
                            }
                        }
                    }
                    break;
                // 未所持カード絞込
                case APP_DEFINE.SORT.CARD_FILTER_TYPE.NOT_OWNED:
                    // The entry is added only when both scans find no match.
                    bool isCharaOwned = false;
                    foreach (UserCharaData charaData in Cache.user.chara.Values)
                    {
                        if (charaData.mstChara.charaId == this.mCharaList[i].CharaId)
                        {
                            isCharaOwned = true;
                            break;
                        }
                    }
                    if (!isCharaOwned)
                    {
                        foreach (UserCharaStorageData charaStorageData in Cache.user.charaStorage.Values)
                        {
                            if (charaStorageData.mstChara.charaId == this.mCharaList[i].CharaId)
                            {
                                isCharaOwned = true;
                                break;
                            }
                        }
                        if (!isCharaOwned)
                        {
                            displayCharaList.Add(this.mCharaList[i]);
                        }
                    }
                    break;
            }
        }
        // Each comparison builds a SortSetting from the current sortType, order flag and
        // attribute. List.Sort is not stable, so entries that compare equal may change their
        // relative order between rebuilds.
        displayCharaList.Sort((a, b) => SortLogic.GetMultiCatalogParam(new SortLogic.SortSetting(this.sortParam.sortType, this.isSortDefault, this.targetAttribute),a, b));
        this.viewList.InitData(displayCharaList);
        UtilComponent.SetLabel(this.sortButtonNameLabel, APP_DEFINE.SORT.GetSortName(this.sortParam.sortType));
        // Attribute sort replaces the order arrow with the three attribute sprites. Other sorts
        // show the arrow, unrotated for the default order and turned 180 degrees for the reverse
        // order.
        if (this.sortParam.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE)
        {
            UtilComponent.SetActive(this.arrowSortOrderObj, false);
            UtilComponent.SetActive(this.attributeSortOrderObj, true);
            this.UpdateAttribute();
        }
        else
        {
            UtilComponent.SetActive(this.arrowSortOrderObj, true);
            UtilComponent.SetActive(this.attributeSortOrderObj, false);
            if (this.isSortDefault)
            {
                UtilComponent.SetLabel(this.sortOrderNameLabel, MST_MESSAGE.SORT.SORT_DOWN);
                this.arrowObj.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                UtilComponent.SetLabel(this.sortOrderNameLabel, MST_MESSAGE.SORT.SORT_UP);
                this.arrowObj.transform.localEulerAngles = new Vector3(0, 0, 180);
            }
        }

    }

    /// <summary>
    /// 属性切り替えボタン更新
    /// </summary>
    private void UpdateAttribute()
    {
        // Maps the card attribute to the gallery's main attribute, and any value other than RED or
        // BULE falls to GREEN. The left, centre and right sprites take entries 0, 1 and 2 of that
        // attribute's colour entry.
        APP_DEFINE.GALLERY.MAIN_ATTRIBUTE mainAttribute;
        switch (this.targetAttribute)
        {
            case APP_DEFINE.CARD.ATTRIBUTE.RED:
                mainAttribute = APP_DEFINE.GALLERY.MAIN_ATTRIBUTE.RED;
                break;
            case APP_DEFINE.CARD.ATTRIBUTE.BULE:
                mainAttribute = APP_DEFINE.GALLERY.MAIN_ATTRIBUTE.BLUE;
                break;
            default:
                mainAttribute = APP_DEFINE.GALLERY.MAIN_ATTRIBUTE.GREEN;
                break;
        }
        UtilComponent.SetSprite(this.spAttributeSortLeft, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[mainAttribute][0]);
        UtilComponent.SetSprite(this.spAttributeSortCenter, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[mainAttribute][1]);
        UtilComponent.SetSprite(this.spAttributeSortRight, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[mainAttribute][2]);
    }

    /// <summary>
    /// DataViewInitCallBack
    /// </summary>
    private void CharaViewInit(PrefabBehaviour _prefab, object _data)
    {
        MultiCatalogCharaDataView charaView = _prefab as MultiCatalogCharaDataView;
        MstMultiCatalogCharaData charaData = _data as MstMultiCatalogCharaData;
        charaView.Init(charaData);
        // The row's info label shows displayType when one is set. Otherwise it shows the current
        // sort key, so the visible value follows the sort.
        charaView.SetInfoLabel(this.sortParam.displayType != APP_DEFINE.SORT.CARD_SORT_TYPE.NOT ? this.sortParam.displayType : this.sortParam.sortType, true);
        charaView.CheckURParticle();
        // Pressing the row's button calls ShowDetail with that row.
        charaView.InitBtn(charaView.pressBtn, this.ShowDetail);
        charaView.ViewWillApper();
    }

    /// <summary>
    /// 表示切り替え
    /// </summary>
    private void ShowDetail(BaseDataView _prefab)
    {
        // Forwards the tapped row's catalog entry to the callback given to Init.
        MultiCatalogCharaDataView charaView = _prefab as MultiCatalogCharaDataView;
        this.charaTapCallback(charaView.MstMultiCatalogCharaData);
    }

    /// <summary>
    /// ソート選択
    /// </summary>
    public void OnSort()
    {
        CharaSortParam param = this.sortParam;
        // The current settings go to the dialog. On decide, sortParam is replaced by the dialog's
        // first argument, the order resets to default and the attribute to RED, and then the list
        // is rebuilt.
        DialogManager.Show<MultiCatalogSortDialogController>(false).SetData(APP_DEFINE.SORT.SORT_TYPE.MULTI_CATALOG, param).SetDecideAction((args) =>
        {
            this.isSortDefault = true;
            this.targetAttribute = APP_DEFINE.CARD.ATTRIBUTE.RED;
            this.sortParam = (CharaSortParam)args[0];
            this.CreateList();
        }).SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL);
    }

    /// <summary>
    /// ソート順
    /// </summary>
    public void OnSortOrder()
    {
        // When sorting by attribute, the leading attribute cycles RED to GREEN to BULE and back to
        // RED. Any other sort type only toggles isSortDefault. Either way the list is filtered and
        // sorted again.
        if (this.sortParam.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE)
        {
            switch (this.targetAttribute)
            {
                case APP_DEFINE.CARD.ATTRIBUTE.RED:
                    this.targetAttribute = APP_DEFINE.CARD.ATTRIBUTE.GREEN;
                    break;
                case APP_DEFINE.CARD.ATTRIBUTE.GREEN:
                    this.targetAttribute = APP_DEFINE.CARD.ATTRIBUTE.BULE;
                    break;
                case APP_DEFINE.CARD.ATTRIBUTE.BULE:
                    this.targetAttribute = APP_DEFINE.CARD.ATTRIBUTE.RED;
                    break;
            }
        }
        else
        {
            this.isSortDefault = !this.isSortDefault;
        }
        this.CreateList();
    }
}
