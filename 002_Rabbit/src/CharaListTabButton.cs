/*
 * A tab button above the chara list that holds that tab's sort and filter state. It loads the
 * saved sort type, order and attribute for a given list type from local storage. Its caption shows
 * a current/max count, and when current reaches max the count takes a different color code and an
 * icon appears. Material tabs show only their name. Selected and Unselected swap the background
 * color, toggle the collider and shift widget depths by 10, so calls must alternate to keep the
 * depths balanced.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// キャラリスト上部アイドルタブボタン
/// </summary>
public class CharaListTabButton : ContentsBehaviour
{
    [SerializeField]
    private BoxCollider boxCollider;                        // ボタン押下可否制御
    [SerializeField]
    private UISprite buttonBg;                              // ボタン背景
    [SerializeField]
    private UILabel buttonText;                             // ボタンテキスト
    [SerializeField]
    private UISprite icon;                                  // キャラ一覧ボタンアイコン

    [SerializeField]
    private List<UIWidget> widgets = new List<UIWidget>();  // ボタン上のUI要素

    [SerializeField]
    private Color selectedColor;                            // ボタン色_選択時
    [SerializeField]
    private Color unselectedColor;                          // ボタン色_非選択時

    [SerializeField]
    private string buttonTextColorCode;                     // テキストカラーコード
    [SerializeField]
    private string buttonTextColorCodeForMax;               // テキストカラー(上限)コード
    /// <summary>
    /// Arguments are the tab name, color code, current and max. The color code sits just before
    /// current and [-] closes the color, so current 48 and max 50 shows as name, spaces, colored
    /// 48, then /50.
    /// </summary>
    [SerializeField]
    private string buttunTextFormat = "{0}   {1}{2}[-]/{3}";

    internal APP_DEFINE.SORT.CARD_SORT_TYPE sortType { get; set; }     // ソートタイプ
    internal APP_DEFINE.SORT.CARD_SORT_TYPE prioritySortType { get; set; }     // ソートタイプ
    internal APP_DEFINE.SORT.CARD_FILTER_TYPE filterType { get; set; } // フィルタータイプ
    internal ArrayList charaFilterIds { get; set; }                    // フィルター対象characterIdリスト
    internal List<int> skillSortTypes { get; set; }                    // スキルソートタイプ
    internal bool isSortOrder { get; set; }                            // ソート順
    internal APP_DEFINE.CARD.ATTRIBUTE targetAttribute { get; set; }   // 参照対象属性
    internal APP_DEFINE.SORT.CARD_TAB_TYPE tabType { get; set; }       // 実行中のタブタイプ
    internal float scrollValue { get; set; }                           // スクロールバー位置

    /// <summary>
    /// The last count passed to Modify(current, max); Modify(max) reuses it.
    /// </summary>
    private int current;

    internal void Init()
    {
        // Defaults used before any saved setting is loaded, with empty filter and skill-sort
        // lists.
        this.sortType = APP_DEFINE.SORT.CARD_SORT_TYPE.LEVEL;
        this.prioritySortType = APP_DEFINE.SORT.CARD_SORT_TYPE.NOT;
        this.filterType = APP_DEFINE.SORT.CARD_FILTER_TYPE.NOT;
        this.charaFilterIds = new ArrayList();
        this.skillSortTypes = new List<int>();
        this.isSortOrder = true;
        this.targetAttribute = APP_DEFINE.CARD.ATTRIBUTE.RED;
    }

    /// <summary>
    /// ソート、フィルタリングの状態を読込む
    /// </summary>
    /// <param name="charaListTabType">Chara list tab type.</param>
    internal void LoadTabSetting(APP_DEFINE.SORT.CARD_TAB_TYPE charaListTabType, BaseCharaListLayer.CHARA_LIST_TYPE charaListType)
    {
        tabType = charaListTabType;

        // Each group of list types reads its own saved keys, and formation lists also force DECK
        // as the priority sort. Storage lists ignore the tab type. Unlisted list types keep their
        // current values.
        switch (charaListType)
        {
            case BaseCharaListLayer.CHARA_LIST_TYPE.OVERLIMIT:      // 個性を覚醒させる
            case BaseCharaListLayer.CHARA_LIST_TYPE.POWERUP:        // 育成/強化
            case BaseCharaListLayer.CHARA_LIST_TYPE.AROUSAL:        // 【移動前のシーン：キャラ詳細】覚醒
                this.sortType = Cache.kvsLocal.GetBaseSelectListSortType(tabType);
                this.isSortOrder = Cache.kvsLocal.GetBaseSelectListSortOrderType(tabType);
                this.targetAttribute = Cache.kvsLocal.GetBaseSelectListAttrType(tabType);
                break;
            case BaseCharaListLayer.CHARA_LIST_TYPE.F_GROUPSET:
            case BaseCharaListLayer.CHARA_LIST_TYPE.FORMATION:
                this.sortType = Cache.kvsLocal.GetFormationListSortType(tabType);
                this.isSortOrder = Cache.kvsLocal.GetFormationListSortOrderType(tabType);
                this.targetAttribute = Cache.kvsLocal.GetFormationListAttrType(tabType);
                this.prioritySortType = APP_DEFINE.SORT.CARD_SORT_TYPE.DECK;
                break;
            case BaseCharaListLayer.CHARA_LIST_TYPE.SALE:
            case BaseCharaListLayer.CHARA_LIST_TYPE.MOVE_TO_STORAGE:
            case BaseCharaListLayer.CHARA_LIST_TYPE.LIST:
                this.sortType = Cache.kvsLocal.GetListSortType(tabType);
                this.isSortOrder = Cache.kvsLocal.GetListSortOrderType(tabType);
                this.targetAttribute = Cache.kvsLocal.GetListAttrType(tabType);
                break;
            case BaseCharaListLayer.CHARA_LIST_TYPE.MATLIST:
                this.sortType = Cache.kvsLocal.GetMatSelectListSortType(tabType);
                this.isSortOrder = Cache.kvsLocal.GetMatSelectListSortOrderType(tabType);
                this.targetAttribute = Cache.kvsLocal.GetMatSelectListAttrType(tabType);
                break;
            case BaseCharaListLayer.CHARA_LIST_TYPE.STORAGE_LIST:
            case BaseCharaListLayer.CHARA_LIST_TYPE.STORAGE_SELL:
            case BaseCharaListLayer.CHARA_LIST_TYPE.MOVE_TO_LIST:
                this.sortType = Cache.kvsLocal.GetCharaStorageSortType();
                this.isSortOrder = Cache.kvsLocal.GetCharaStorageSortOrderType();
                this.targetAttribute = Cache.kvsLocal.GetCharaStorageAttrType();
                break;
        }
    }

    internal void Modify(int current, int max)
    {
        // Stores the new count first so the caption and icon both use it.
        this.current = current;
        Modify(max);
    }

    internal void Modify(int max)
    {
        SetButtonText(max);
        SetIcon(max);
    }

    /// <summary>
    /// アイドルタブテキスト
    /// </summary>
    private void SetButtonText(int max)
    {
        string tabText = string.Empty;
        switch (tabType)
        {
            case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
                tabText = MST_MESSAGE.CHARA.CHARA_TAB_0;
                break;
            case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
                tabText = MST_MESSAGE.CHARA.CHARA_TAB_1;
                break;
            default:
                break;
        }

        // Material tabs show just the name, with no count or color.
        if (APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL == tabType)
        {
            buttonText.text = tabText;
            return;
        }

        string textColorCode = string.Empty;
        // A count at or above max uses the max color, for example 50/50 or 51/50.
        if (max <= current)
        {
            textColorCode = buttonTextColorCodeForMax;
        }
        else
        {
            textColorCode = buttonTextColorCode;
        }

        string tabTextWithColorCode = string.Format(buttunTextFormat, tabText, textColorCode, current, max);
        buttonText.text = tabTextWithColorCode;
    }

    /// <summary>
    /// アイコンを矯正したインスタンスの数によって差し替える
    /// </summary>
    private void SetIcon(int max)
    {
        bool showIcon = false;
        // The icon appears only when the limit is reached on a non-material tab.
        if (max <= current && APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL != tabType)
        {
            showIcon = true;
        }
        icon.gameObject.SetActive(showIcon);
    }

    #region ボタンのアクティブ状態を制御

    /// <summary>
    /// リストボタンを選択状態にする
    /// </summary>
    internal void Selected()
    {
        // The selected tab stops taking taps, and its widgets are raised 10 depth levels above
        // their unselected depth.
        this.boxCollider.enabled = false;
        buttonBg.color = selectedColor;

        foreach (UIWidget widget in widgets)
        {
            widget.depth += 10;
        }
    }

    /// <summary>
    /// リストボタンを非選択状態にする
    /// </summary>
    internal void Unselected()
    {
        // Re-enables taps and lowers the widgets by the 10 depth levels that Selected added.
        this.boxCollider.enabled = true;
        buttonBg.color = unselectedColor;

        foreach (UIWidget widget in widgets)
        {
            widget.depth -= 10;
        }
    }

    #endregion
}
