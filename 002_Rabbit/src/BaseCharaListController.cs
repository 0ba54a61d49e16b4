/*
 * Drives a character list panel that serves several modes chosen by
 * charaListDispOpt.charaListType: browsing the roster or storage, picking sale or synthesis
 * material, choosing a base character, and editing a deck slot or group. ViewActionWillApper
 * prepares the mode's state in Cache.charaSynthesisData and the side menu, then calls
 * SortCharaList. SortCharaList uses FilterCharaList to rebuild charaDict from Cache.user, sorts
 * it, puts pudding items first on the material tab, and hands the list to dataListView, which
 * builds each cell through CharaDataViewInitAction. Cell taps go to SelectDataView or
 * SelectPuddingItemDataView, which keep the shared selection in step. The run button sends API
 * requests whose success handlers clear the selection and rebuild the list.
 */
using System;
using System.Linq;
using Dlg = DialogController.ButtonEvent;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BaseCharaListController : BaseCharaListLayer
{
    /// <summary>
    /// Sets the reset button's default label. In storage mode, registers the empty-storage image
    /// with PreDownloader before base preparation runs. CheckActivateNotice later loads the same
    /// image name when the storage holds nothing.
    /// </summary>
    protected override void ViewActionPrep()
    {
        UtilComponent.SetLabel(lblResetObj, MST_MESSAGE.FRIEND.FRIEND_MEMBER_BTN_TEXT);
        //Downloaderクラスのインスタンス
        if (isStorage == true)
        {
            PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.CHARA_STORAGE_EMPTY]);
        }
        base.ViewActionPrep();

    }

    /// <summary>
    /// InitTabButton runs before base.ViewActionInstantiate. This way the tab buttons are
    /// initialised, and in storage mode the material tab is hidden, before the base class
    /// instantiates the view.
    /// </summary>
    protected override void ViewActionInstantiate()
    {
        //タブのボタンを初期化
        InitTabButton();
        base.ViewActionInstantiate();
    }

    /// <summary>
    /// Runs each time the panel is about to appear. It applies any tab requested by display options
    /// and reloads per-tab sort settings. It then prepares the shared selection state for the list
    /// type, lays out the side menu, builds the list, records a starting scroll value for the tabs
    /// and finally calls ViewDidApper.
    /// </summary>
    protected override void ViewActionWillApper()
    {
        // OnTapTransition sets this flag to 1 just before it backs out to the list of the other
        // kind. It is read and reset to 0 here, so the tab buttons are re-initialised once on that
        // return and not on later appearances.
        if (Cache.kvsLocal.GetForceInitCharaListButton())
        {
            Cache.kvsLocal.SetForceInitCharaListButton(0);
            InitTabButton();
        }

        // FilterCharaList clears and refills charaDict. Creating the dictionary here when it is
        // null is what lets that Clear call work on the first display.
        if (charaDict == null)
        {
            charaDict = new Dictionary<string, CharaListInfo>();
            
        }

        //委譲コマンドで初期タブ設定がある場合、ボタンの設定を変更
        if (charaListDispOpt != null)
        {
            //初期タブが設定されている場合は、タブのアイコン表示をその通りにする## charaListDispOpt.tabType
            APP_DEFINE.SORT.CARD_TAB_TYPE initType = charaListDispOpt.tabType;
            //初期表示タブが指定されており、既に前画面で表示したタブ状態でない場合、アイコンのみ付け替え。
            if (initType != APP_DEFINE.SORT.CARD_TAB_TYPE.NONE && despleyed == false)
            {
                // The requested tab applies only while despleyed is false, so a tab left selected
                // on an earlier display is kept. Unselected runs while tabType still holds the old
                // tab and Selected runs after the new one is assigned; keep that order.
                currentTabButton.Unselected();
                tabType = initType;
                currentTabButton.Selected();
            }
        }

        //委譲コマンドで初期タブ設定がある場合、ボタンの設定を変更
        if (charaStorageSellDispOpt != null)
        {
            // Unlike the block above, the storage-sell option applies its tab without checking
            // despleyed.
            APP_DEFINE.SORT.CARD_TAB_TYPE initType = charaStorageSellDispOpt.tabType;
            if (initType != APP_DEFINE.SORT.CARD_TAB_TYPE.NONE)
            {
                currentTabButton.Unselected();
                tabType = initType;
                currentTabButton.Selected();
            }
        }

        // The tab key converts to CARD_TAB_TYPE, and the button reloads its stored settings for
        // the current list type. A sale option then overwrites the filter with that tab's entry
        // from its per-tab dictionaries. A storage-sell option sets one filter and id list on both
        // tabs.
        foreach (var item in tabButtons)
        {
            var cardType = UtilComponent.ConvertEnumVaule<APP_DEFINE.SORT.CARD_TAB_TYPE>(item.Key);
            item.Value.LoadTabSetting(cardType, charaListDispOpt.charaListType);
            if (charaSaleDispOpt != null)
            {
                item.Value.filterType = charaSaleDispOpt.filterTypes[cardType];
                item.Value.charaFilterIds = charaSaleDispOpt.filterProfiledIdsDic[cardType];
            }
            if (charaStorageSellDispOpt != null)
            {
                item.Value.filterType = charaStorageSellDispOpt.filterType;
                item.Value.charaFilterIds = charaStorageSellDispOpt.filteredProfileIdList;
            }
        }

        // Sets the explanation label and synthesisType, and decides whether the shared selection
        // starts empty. That selection has three parts that must stay consistent.
        // selectionMatChara holds the ordered entries. selectionMatCharaCount counts the numbers
        // used, where a pudding item counts its StockCount. selectionMatCharaNo holds the first
        // display number of each entry.
        CHARA_LIST_TYPE listType = charaListDispOpt.charaListType;
        switch (listType)
        {
            case CHARA_LIST_TYPE.POWERUP:
                UtilComponent.SetLabel(lblExplainText, MST_MESSAGE.CHARA.LIST_POWERUP_MESSAGE);
                Cache.charaSynthesisData.synthesisType = CharaSynthesisData.SYNTHESIS_TYPE.POWERUP;
                //強化合成用データの初期化。
                Cache.charaSynthesisData.selectionMatChara.Clear();
                Cache.charaSynthesisData.selectionMatCharaCount = 0;
                // The numbering dictionary is nulled here, not cleared. The MATLIST and selling
                // branches recreate it when they run, before AddSelectItemList adds to it.
                Cache.charaSynthesisData.selectionMatCharaNo = null;
                break;
            case CHARA_LIST_TYPE.OVERLIMIT:
                UtilComponent.SetLabel(lblExplainText, MST_MESSAGE.CHARA.LIST_OVERLIMIT_MESSAGE);
                Cache.charaSynthesisData.synthesisType = CharaSynthesisData.SYNTHESIS_TYPE.OVERLIMIT;
                //限界突破用データの初期化。
                Cache.charaSynthesisData.selectionMatChara.Clear();
                Cache.charaSynthesisData.selectionMatCharaCount = 0;
                Cache.charaSynthesisData.selectionMatCharaNo = null;
                break;
            case CHARA_LIST_TYPE.AROUSAL:
                // AROUSAL resets needMatItem but leaves the material selection untouched.
                Cache.charaSynthesisData.needMatItem = null;
                UtilComponent.SetLabel(lblExplainText, MST_MESSAGE.CHARA.LIST_AROUSAL_MESSAGE);
                Cache.charaSynthesisData.synthesisType = CharaSynthesisData.SYNTHESIS_TYPE.AROUSAL;
                break;
            case CHARA_LIST_TYPE.FORMATION:
                UtilComponent.SetLabel(lblExplainText, MST_MESSAGE.CHARA.LIST_FORMATION_MESSAGE);
                Cache.charaSynthesisData.synthesisType = CharaSynthesisData.SYNTHESIS_TYPE.FORMATION;
                break;
            case CHARA_LIST_TYPE.F_GROUPSET:
                //確認モーダルのヘッダーではない場合
                if (AppMgrs.page.BeforeBackPanelId != APP_DEFINE.PANEL_ID.CHARA_LONG_TAP_DETAIL)
                {
                    //隊列編成用データの初期化。
                    Cache.charaSynthesisData.synthesisType = CharaSynthesisData.SYNTHESIS_TYPE.FORMATION;
                    // When returning from the long-tap detail panel, this branch is skipped and
                    // tmpGroupDict keeps its edits. An unfinished group assignment therefore
                    // survives a look at a character's detail.
                    CharaFormationSetGroupListPanelDisplayOption option = (CharaFormationSetGroupListPanelDisplayOption)panelDispOpt;
                    Cache.charaSynthesisData.tmpGroupDict = new Dictionary<int, string>();

                    // Group keys run from 1 to 5, and each key must exist in
                    // selectedDeck.slotGroupDict. The values are chara unique ids, and
                    // SelectDataView and AllListReset use "-1" for an empty group.
                    for (int i = 1; i <= 5; i++)
                    {
                        Cache.charaSynthesisData.tmpGroupDict[i] = option.selectedDeck.slotGroupDict[i];
                    }
                }
                break;
            case CHARA_LIST_TYPE.LIST:
                //材料合成に使用するデータを初期化
                Cache.charaSynthesisData.selectionMatChara.Clear();
                Cache.charaSynthesisData.selectionMatCharaCount = 0;
                Cache.charaSynthesisData.selectionMatCharaNo = null;
                break;
            case CHARA_LIST_TYPE.STORAGE_LIST:
                UtilComponent.SetLabel(lblStorageExplainText, MST_MESSAGE.CHARA.NOTICE_CHARA_MOVE);
                //材料合成に使用するデータを初期化
                Cache.charaSynthesisData.selectionMatChara.Clear();
                Cache.charaSynthesisData.selectionMatCharaCount = 0;
                Cache.charaSynthesisData.selectionMatCharaNo = null;
                break;
            case CHARA_LIST_TYPE.SALE:
            case CHARA_LIST_TYPE.STORAGE_SELL:
            case CHARA_LIST_TYPE.MOVE_TO_LIST:
            case CHARA_LIST_TYPE.MOVE_TO_STORAGE:
                // For selling and moving, a return from the long-tap detail panel keeps the picked
                // characters; any other entry starts with an empty selection.
                if (AppMgrs.page.BeforeBackPanelId != APP_DEFINE.PANEL_ID.CHARA_LONG_TAP_DETAIL)
                {
                    Cache.charaSynthesisData.selectionMatChara.Clear();
                    Cache.charaSynthesisData.selectionMatCharaCount = 0;
                    Cache.charaSynthesisData.selectionMatCharaNo = null;

                    // The numbering dictionary was nulled just above, so a fresh one is created
                    // whenever this branch runs.
                    if (Cache.charaSynthesisData.selectionMatCharaNo == null)
                    {
                        Cache.charaSynthesisData.selectionMatCharaNo = new Dictionary<SelectCharaData, int>();
                    }
                }

                break;
            case CHARA_LIST_TYPE.MATLIST:
                // MATLIST keeps whatever selection is already in the cache. Only a missing
                // numbering dictionary is created, because AddSelectItemList and
                // AddSelectPuddingItemList add entries to it.
                if (Cache.charaSynthesisData.selectionMatCharaNo == null)
                {
                    Cache.charaSynthesisData.selectionMatCharaNo = new Dictionary<SelectCharaData, int>();
                }
                break;
        }

        //お知らせの有効化
        CheckActivateNotice();

        // InitSideMenu runs before the list is built. In selection modes it calls CalcSelectItems,
        // so totals already include a selection kept from before.
        InitSideMenu();


        //一覧の生成
        dataListView.InitSetting(PREFAB_PATH.PARTS.CHARA.CHARA_LIST_VIEW, CharaDataViewInitAction, grid);

        // The parameters are copied from the current tab button. SortCharaList compares them with
        // that button to detect a filter change; here they match, so the first build does not
        // reset the scroll position.
        CharaSortParam param = default(CharaSortParam);
        param.priorityType = currentTabButton.prioritySortType;
        param.sortType = currentTabButton.sortType;
        param.filterType = currentTabButton.filterType;
        param.charaFilterIds = currentTabButton.charaFilterIds;
        param.skillSortTypes = currentTabButton.skillSortTypes;
        SortCharaList(param);


        //タブごとのスクロール位置を初期化
        foreach (var item in tabButtons)
        {
            // Both tabs start from the scroll value of the freshly built list. OnTapIdolButton and
            // OnTapMaterialButton later store the value of the tab being left.
            item.Value.scrollValue = dataListView.GetScrollValue();
        }

        ViewDidApper();
    }

    /// <summary>
    /// The current tab's saved scroll value is applied after base.ViewActionDidApper has finished,
    /// so it is the last position set on the list.
    /// </summary>
    protected override void ViewActionDidApper()
    {
        base.ViewActionDidApper();
        dataListView.SetScrollValue(currentTabButton.scrollValue);
    }

    /// <summary>
    /// 各タブを選択/非選択をカウントと合わせて切り替える
    /// </summary>
    private void InitTabButton()
    {
        // Calls Init on each tab button. In storage mode the MATERIAL tab is then deactivated, so
        // it cannot be chosen there.
        foreach (var item in tabButtons)
        {
            var tabType = UtilComponent.ConvertEnumVaule<APP_DEFINE.SORT.CARD_TAB_TYPE>(item.Key);
            item.Value.Init();
            if (tabType.Equals(APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL) && isStorage == true)
            {
                UtilComponent.SetActive(item.Value, false);
            }
        }
    }

    /// <summary>
    /// サイドメニューの初期化
    /// </summary>
    private void InitSideMenu()
    {
        // The sort arrow follows the current tab's order flag. The switch then shows or hides the
        // transition, move, totals, reset and run controls per list type. MATLIST shows the exp
        // icon, and SALE and STORAGE_SELL show the gold icon; these three also refresh totals
        // through CalcSelectItems.
        UpdateSortOrder(currentTabButton.isSortOrder);
        switch (charaListDispOpt.charaListType)
        {
            case CHARA_LIST_TYPE.LIST:
                UtilComponent.SetSprite(sprTransition, pinkButtonSpriteName);
                UtilComponent.SetActive(ObjTransition, true);
                UtilComponent.SetActive(ObjMove, true);
                UtilComponent.SetActive(SelectInfoObj, false);
                UtilComponent.SetActive(ResetObj, false);
                UtilComponent.SetActive(RunObj, true);
                UtilComponent.SetLabel(lblRunObj, MST_MESSAGE.CHARA.MEMBER_FAREWELL);
                UtilComponent.SetLabel(lblTransition, MST_MESSAGE.CHARA.TRANSITION_CHARA_STORAGE_BUTTON_NAME);
                UtilComponent.SetLabel(lblMove, MST_MESSAGE.CHARA.MOVE_TO_STORAGE_BUTTON_TEXT);

                break;
            case CHARA_LIST_TYPE.MATLIST:
                //画面遷移
                UtilComponent.SetActive(ObjTransition, false);
                UtilComponent.SetActive(ObjMove, false);
                UtilComponent.SetActive(SelectInfoObj, true);
                //選択しているキャラから合計の金銭と経験値を計算する
                CalcSelectItems();
                UtilComponent.SetActive(ResetObj, true);
                UtilComponent.SetActive(RunObj, true);
                UtilComponent.SetLabel(lblRunObj, MESSAGE_DEFINE.BUTTON.DONE);
                UtilComponent.SetActive(iconGold, false);
                UtilComponent.SetActive(iconExp, true);
                break;
            case CHARA_LIST_TYPE.SALE:
                //画面遷移
                UtilComponent.SetActive(ObjTransition, false);
                UtilComponent.SetActive(ObjMove, false);
                UtilComponent.SetActive(SelectInfoObj, true);
                //選択しているキャラから合計の金銭と経験値を計算する
                CalcSelectItems();
                UtilComponent.SetActive(ResetObj, true);
                UtilComponent.SetActive(RunObj, true);
                UtilComponent.SetLabel(lblRunObj, MESSAGE_DEFINE.BUTTON.DONE);
                UtilComponent.SetActive(iconGold, true);
                UtilComponent.SetActive(iconExp,false);
                break;
            case CHARA_LIST_TYPE.FORMATION:
            case CHARA_LIST_TYPE.POWERUP:
            case CHARA_LIST_TYPE.AROUSAL:
            case CHARA_LIST_TYPE.OVERLIMIT:
                // These modes act at once when a cell is tapped (see SelectDataView), so the run
                // and reset buttons are hidden and the run label is blanked.
                UtilComponent.SetActive(ObjTransition, false);
                UtilComponent.SetActive(ObjMove, false);
                UtilComponent.SetActive(SelectInfoObj, false);
                UtilComponent.SetActive(ResetObj, false);
                UtilComponent.SetActive(RunObj, false);
                UtilComponent.SetLabel(lblRunObj, "");
                break;
            case CHARA_LIST_TYPE.F_GROUPSET:
                //画面遷移
                UtilComponent.SetActive(ObjTransition, false);
                UtilComponent.SetActive(ObjMove, false);
                UtilComponent.SetActive(SelectInfoObj, false);
                UtilComponent.SetActive(ResetObj, true);
                UtilComponent.SetActive(RunObj, true);
                // F_GROUPSET relabels the reset button. The other modes keep the label that
                // ViewActionPrep set.
                UtilComponent.SetLabel(lblResetObj, MST_MESSAGE.BUTTON.RESET);
                UtilComponent.SetLabel(lblRunObj, MESSAGE_DEFINE.BUTTON.DONE);
                break;
            case CHARA_LIST_TYPE.STORAGE_LIST:
                UtilComponent.SetActive(ObjTransition, true);
                UtilComponent.SetActive(ObjMove, true);
                UtilComponent.SetActive(SelectInfoObj, false);
                UtilComponent.SetActive(ResetObj, false);
                UtilComponent.SetActive(RunObj, true);
                UtilComponent.SetLabel(lblRunObj, MST_MESSAGE.CHARA.MEMBER_FAREWELL);
                UtilComponent.SetLabel(lblTransition, MST_MESSAGE.CHARA.TRANSITION_CHARA_LIST_BUTTON_NAME);
                UtilComponent.SetLabel(lblMove, MST_MESSAGE.CHARA.MOVE_TO_CHARA_LIST_BUTTON_TEXT);
                break;
            case CHARA_LIST_TYPE.STORAGE_SELL:
                UtilComponent.SetActive(SelectInfoObj, true);
                CalcSelectItems();
                UtilComponent.SetActive(ObjTransition, false);
                UtilComponent.SetActive(ObjMove, false);
                UtilComponent.SetActive(ResetObj, true);
                UtilComponent.SetActive(RunObj, true);
                UtilComponent.SetLabel(lblRunObj, MESSAGE_DEFINE.BUTTON.DONE);
                UtilComponent.SetActive(iconGold, true);
                UtilComponent.SetActive(iconExp, false);
                break;
            case CHARA_LIST_TYPE.MOVE_TO_STORAGE:
                // The move modes show no totals panel; the per-direction selection caps are
                // enforced in SelectDataView, not here.
                UtilComponent.SetActive(ObjTransition, false);
                UtilComponent.SetActive(ObjMove, false);
                UtilComponent.SetActive(ResetObj,true);
                UtilComponent.SetActive(RunObj, true);
                UtilComponent.SetLabel(lblRunObj,MESSAGE_DEFINE.BUTTON.DONE);
                UtilComponent.SetActive(SelectInfoObj, false);
                break;
            case CHARA_LIST_TYPE.MOVE_TO_LIST:
                UtilComponent.SetActive(ObjTransition, false);
                UtilComponent.SetActive(ObjMove, false);
                UtilComponent.SetActive(ResetObj, true);
                UtilComponent.SetActive(RunObj, true);
                UtilComponent.SetLabel(lblRunObj, MESSAGE_DEFINE.BUTTON.DONE);
                UtilComponent.SetActive(SelectInfoObj, false);
                break;
        }
    }

    private void CharaDataViewInitAction(PrefabBehaviour prefabComponent, object data)
    {
        // dataListView calls this for each cell with its CharaListInfo. A cell with myCharaData is
        // a character. A cell without one is either a padding dummy (isDummy) or a pudding item.
        // Character cells wire their press button to SelectDataView, pudding cells register
        // SelectPuddingItemDataView, and dummies get no handler.
        var charaListView = prefabComponent as CharaListView;
        var charaListInfo = data as CharaListInfo;
        var isUser = charaListInfo.myCharaData == null ? false : true;

        //プレハブの初期化
        charaListView.Init(isUser);

        if (charaListInfo.isDummy)
        {
            //ダミー初期化されている場合はダミー設定
            charaListView.InitDummy();
        }
        else
        {
            if (charaListInfo.myCharaData != null)
            {
                //映像の初期化
                charaListView.CharaDataView.Init(charaListInfo.myCharaData);
                //ブローチ設定
                charaListView.CharaDataView.SetBroochIcon(Cache.user.GetCharaEquipBroochDataList(charaListInfo.myCharaData.charaUniqueId));
                //情報ラベルを変更。
                charaListView.CharaDataView.SetInfoLabel(currentTabButton.sortType, false);
                //UR・UR+なら演出アニメーション挿入
                charaListView.CharaDataView.CheckURParticle();
                //各マーク設定
                CheckMark(charaListView.CharaDataView);

                // InitBtn hands the list view itself to SelectDataView, which casts the
                // BaseDataView back to CharaListView.
                charaListView.InitBtn(charaListView.CharaDataView.pressBtn, SelectDataView);
            }
            else
            {
                // stockCount is the count SortCharaList read from Cache.user.puddingItemCountDict,
                // or 0 when the item is absent there.
                charaListView.PuddingItemDataView.Init(charaListInfo.puddingItemData, charaListInfo.stockCount);
                //各マーク設定
                SetPuddingItemMark(charaListView.PuddingItemDataView);

                charaListView.PuddingItemDataView.SetCallback(SelectPuddingItemDataView);
            }
        }
        
        //プレハブの初期化
        charaListView.ViewWillApper(null);
    }

    /// <summary>
    /// キャラリストをソートする。
    /// </summary>
    /// <param name="param"></param>
    private void SortCharaList(CharaSortParam param)
    {
        // This is the central redraw. It persists the sort type and detects a filter change,
        // stores the parameters on the current tab button, and refilters and re-sorts charaDict.
        // It then pushes the rows to dataListView. Sort type keys are grouped by list type:
        // POWERUP, AROUSAL and OVERLIMIT share a per-tab key; FORMATION and F_GROUPSET share
        // another; storage lists use one key with no tab. SALE, STORAGE_SELL and MOVE_TO_STORAGE
        // are not persisted.
        switch (charaListDispOpt.charaListType)
        {
            case CHARA_LIST_TYPE.POWERUP:
            case CHARA_LIST_TYPE.AROUSAL:
            case CHARA_LIST_TYPE.OVERLIMIT:
                Cache.kvsLocal.SetBaseSelectListSortType(tabType, param.sortType);
                break;
            case CHARA_LIST_TYPE.MATLIST:
                Cache.kvsLocal.SetMatSelectListSortType(tabType, param.sortType);
                break;
            case CHARA_LIST_TYPE.FORMATION:
            case CHARA_LIST_TYPE.F_GROUPSET:
                Cache.kvsLocal.SetFormationListSortType(tabType, param.sortType);
                break;
            case CHARA_LIST_TYPE.LIST:
                Cache.kvsLocal.SetListSortType(tabType, param.sortType);
                break;
            case CHARA_LIST_TYPE.STORAGE_LIST:
            case CHARA_LIST_TYPE.MOVE_TO_LIST:
                Cache.kvsLocal.SetCharaStorageSortType(param.sortType);
                break;
        }
        UtilComponent.SetLabel(lblSortBtnName, APP_DEFINE.SORT.GetSortName(param.sortType));

        // This must be computed before the current tab button is overwritten below. For the
        // profile-id filter the id lists are compared by reference. A new list instance with the
        // same ids therefore counts as a change and resets the scroll.
        var isFilterTypesChanged = currentTabButton.filterType != param.filterType;
        //フィルタータイプが同じならさらにフィルター情報を加味
        if (!isFilterTypesChanged && param.filterType == APP_DEFINE.SORT.CARD_FILTER_TYPE.CHARA_PROFILE_ID)
        {
            //フィルターIDの配列が違う場合は変更有りとする
            isFilterTypesChanged = currentTabButton.charaFilterIds != param.charaFilterIds;
        }

        currentTabButton.prioritySortType = param.priorityType;
        currentTabButton.sortType = param.sortType;
        currentTabButton.filterType = param.filterType;

        // A null id list leaves the tab's previous ids in place instead of clearing them.
        if (param.charaFilterIds != null)
        {
            currentTabButton.charaFilterIds = param.charaFilterIds;
        }
        currentTabButton.skillSortTypes = param.skillSortTypes;

        // FilterCharaList reads filterType, charaFilterIds and skillSortTypes from
        // currentTabButton, so it must run after they are assigned above.
        FilterCharaList();

        //フィルター条件を適用
        UtilComponent.SetLabel(lblFilter, APP_DEFINE.SORT.filterNameDic[currentTabButton.filterType]);
        // The filter label is hidden for the NOT filter. Reposition re-lays the label grid after
        // its children's visibility has changed.
        UtilComponent.SetActive(objFilterLabel, currentTabButton.filterType == APP_DEFINE.SORT.CARD_FILTER_TYPE.NOT ? false : true);
        sortButtonLabelGrid.Reposition();



        // Both lambdas take a snapshot list of charaDict, clear it, sort the snapshot and re-add
        // entries in sorted order. Each entry's myIndex stores its sorted position. Attribute
        // sorting uses the tab's targetAttribute instead of sortType and swaps the arrow for the
        // attribute indicator.
        Action changeToAttribute = () => {
            UtilComponent.SetActive(arrowSortOrderObj, false);
            UtilComponent.SetActive(attributeSortOrderObj, true);

            var dic = charaDict.ToList();
            charaDict.Clear();
            //並び替え
            dic.Sort((a, b) => SortLogic.GetAttributeSortParam(param.priorityType, currentTabButton.targetAttribute, currentTabButton.isSortOrder, a.Value, b.Value));
            for (var i = 0; i < dic.Count; i++)
            {
                var item = dic[i];
                item.Value.myIndex = i;
                charaDict.Add(dic[i].Key, dic[i].Value);
            }
            UpdateAttribute();
        };

        Action changeToOthers = () =>
        {
            UtilComponent.SetActive(arrowSortOrderObj, true);
            UtilComponent.SetActive(attributeSortOrderObj, false);
            var dic = charaDict.ToList();
            charaDict.Clear();
            //並び替え
            dic.Sort((a, b) => SortLogic.GetSortParam(param.priorityType, param.sortType, currentTabButton.isSortOrder, a.Value, b.Value));
            for (var i = 0; i < dic.Count; i++)
            {
                var item = dic[i];
                item.Value.myIndex = i;
                charaDict.Add(dic[i].Key, dic[i].Value);
            }
        };

        //属性BTNの有無はこちらの分岐で行う
        if (currentTabButton.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE)
        {
            // Only the ATTRIBUTE sort type calls UpdateAttribute; other sorts show the arrow,
            // whose direction InitSideMenu or OnTapSortOrderButton set.
            changeToAttribute();
        }
        else
        {
            changeToOthers();
        }

        List<KeyValuePair<int, MstPuddingItemData>> itemList;
        int stockCount;
        int i0;

        List<CharaListInfo> dataList = new List<CharaListInfo>();
        // The material tab lists pudding items first, ordered by SortingOrder. Items missing from
        // puddingItemCountDict get a stock of 0, so every master item appears even without stock.
        if (currentTabButton.tabType == APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL)
        {
            itemList = Cache.mst.puddingItem.OrderBy((e) => e.Value.SortingOrder).ToList();
            foreach (var pair in itemList)
            {
                MstPuddingItemData puddingItemData = pair.Value;
                stockCount = 0;
                if (Cache.user.puddingItemCountDict.ContainsKey(puddingItemData.ItemId))
                {
                    stockCount = Cache.user.puddingItemCountDict[puddingItemData.ItemId];
                }
                CharaListInfo charaListInfo = new CharaListInfo(puddingItemData, stockCount);
                dataList.Add(charaListInfo);
            }

            //最後にライン幅分のダミーを
            var maxPerLine = grid.maxPerLine;
            // The remainder decides how many dummies fill the last item row. For example, 7 items
            // with maxPerLine 5 give 7 % 5 = 2, so 5 − 2 = 3 dummies are added and the first
            // character starts a new row. With 10 items the remainder is 0 and no dummies are
            // added.
            var dummyCount = Cache.mst.puddingItem.Count % maxPerLine;
            if (dummyCount != 0)
            {
                for (i0 = 0; i0 < (maxPerLine - dummyCount); i0++)
                {
                    dataList.Add(new CharaListInfo());
                }
            }
        }

        // Characters follow the items in the order charaDict was just refilled.
        dataList.AddRange(charaDict.Values.ToList());

        //データを反映
        dataListView.InitData(dataList);

        //並び順が変わったらスクロール設定初期化
        if (isFilterTypesChanged)
        {
            // Only a filter change resets the scroll position; a sort or order change keeps the
            // user's place.
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// アイコンの下にあるその他マークを各パターンに分けて設定。
    /// </summary>
    /// <param name="charaDataView"></param>
    private void CheckMark(CharaDataView charaDataView)
    {
        // Sets the marks under a character icon for the current list type. LIST and STORAGE_LIST
        // check unread chat and TV chat by the chara style id. FORMATION casts panelDispOpt to the
        // formation option, so that mode must be opened with a
        // CharaFormationListPanelDisplayOption.
        CHARA_LIST_TYPE listType = charaListDispOpt.charaListType;
        switch (listType)
        {
            case CHARA_LIST_TYPE.LIST:
            case CHARA_LIST_TYPE.STORAGE_LIST:
                //キャラNEWを取得
                var isChatNewHave = Cache.user.param.unreadCharaStyleIds.Contains(charaDataView.viewCharaData.MCharaData.charaStyleId);
                var isTVChatNewHave = Cache.user.param.unreadTvCharaStyleIds.Contains(charaDataView.viewCharaData.MCharaData.charaStyleId);
                charaDataView.CheckChat(isChatNewHave, isTVChatNewHave, despleyed);
                break;
            case CHARA_LIST_TYPE.SALE:
            case CHARA_LIST_TYPE.STORAGE_SELL:
                charaDataView.CheckMarkSaleList();
                break;
            case CHARA_LIST_TYPE.MATLIST:
                charaDataView.CheckMarkMatList(despleyed);
                break;
            case CHARA_LIST_TYPE.POWERUP:
                charaDataView.CheckMarkPowerupList();
                break;
            case CHARA_LIST_TYPE.OVERLIMIT:
                charaDataView.CheckMarkOverLimitList();
                break;
            case CHARA_LIST_TYPE.AROUSAL:
                charaDataView.CheckMarkArousalList();
                break;
            case CHARA_LIST_TYPE.FORMATION:
                CharaFormationListPanelDisplayOption option = (CharaFormationListPanelDisplayOption)panelDispOpt;
                charaDataView.CheckMarkFormationList(option);
                break;
            case CHARA_LIST_TYPE.F_GROUPSET:
                charaDataView.CheckMarkFormationGroupList();
                break;
            case CHARA_LIST_TYPE.MOVE_TO_STORAGE:
                charaDataView.CheckMarkMoveToStorageList();
                break;
            case CHARA_LIST_TYPE.MOVE_TO_LIST:
                charaDataView.CheckMarkMoveToList();
                break;
        }
    }

    private void SetPuddingItemMark(PuddingItemDataView puddingItemDataView)
    {
        // In MATLIST this decides whether the item can be used; OVERLIMIT marks it unusable. LIST
        // shades out-of-stock items, and the other modes mark the item as not selectable.
        CHARA_LIST_TYPE listType = charaListDispOpt.charaListType;
        switch (listType)
        {
            case CHARA_LIST_TYPE.MATLIST:
                puddingItemDataView.SetShadowAndCollider(!puddingItemDataView.IsStock(), false);

                bool isLvMax;
                // At max level, a base character can gain nothing from an item except skill exp.
                // The item therefore stays usable only if the base has an appeal skill and the
                // item has positive PowerupSkillExp and stock. In every other case at max level it
                // is shaded. The code reads selectedBaseChara, which SelectDataView sets on
                // entering a synthesis mode.
                int maxLv = Cache.charaSynthesisData.selectedBaseChara.mstChara.maxLv;
                isLvMax = maxLv.Equals(Cache.charaSynthesisData.selectedBaseChara.lv);
                if (isLvMax == true)
                {
                    if (Cache.charaSynthesisData.selectedBaseChara.mstChara.isAppealSkill == true)
                    { 
                        if (0 < puddingItemDataView.PuddingItemData.PowerupSkillExp && puddingItemDataView.IsStock() == true)
                        {
                            puddingItemDataView.SetShadowAndCollider(false, false);
                        }
                        else
                        {
                            puddingItemDataView.SetShadowAndCollider(true, true);
                        }
                    }
                    else
                    {
                        puddingItemDataView.SetShadowAndCollider(true, true);
                    }
                }

                // FirstOrDefault on a dictionary returns a default pair (null key, 0) when nothing
                // matches. Comparing against that default tells whether this item is selected
                // before its number and stock mark are drawn.
                var dict = Cache.charaSynthesisData.selectionMatCharaNo.FirstOrDefault(e => e.Key.PuddingItemData != null && e.Key.PuddingItemData.ItemId == puddingItemDataView.PuddingItemData.ItemId);
                if (!dict.Equals(default(KeyValuePair<SelectCharaData, int>)))
                {
                    puddingItemDataView.SetNumberMark(dict.Value, dict.Key.StockCount);
                }

                //スキル強化マーク
                puddingItemDataView.SetSkillUpMark();
                break;
            case CHARA_LIST_TYPE.OVERLIMIT:
                puddingItemDataView.SetNotOverlimitMark();
                break;
            default :
                if (listType == CHARA_LIST_TYPE.LIST)
                {
                    puddingItemDataView.SetShadowAndCollider(!puddingItemDataView.IsStock(), false);
                    break;
                }
                else
                {
                    puddingItemDataView.SetNotSelectMark();
                    break;
                }
        }

        
    }

   

    /// <summary>
    /// キャラリストをフィルターする
    /// </summary>
    private void FilterCharaList()
    {
        // Clears charaDict and refills it from the roster or the storage, depending on isStorage.
        // An entry is added when its materialStorageFlg matches the current tab and it passes the
        // current filter. The per-tab counts include every entry, even those filtered out, and
        // feed each tab button's Modify together with the matching limit.
        charaDict.Clear();
        //タブ別カウント
        var tabTypeCount = new Dictionary<APP_DEFINE.SORT.CARD_TAB_TYPE, int>();
        // The counts are keyed by the tab types converted from 0 and 1. The increments below
        // convert materialStorageFlg the same way, so that flag must be 0 or 1 or the dictionary
        // lookup throws KeyNotFoundException.
        for (var i = 0; i < 2; i++)
        {
            tabTypeCount.Add(UtilComponent.ConvertEnumVaule<APP_DEFINE.SORT.CARD_TAB_TYPE>(i), 0);
        }

        //キャラリスト一つ一つにソート・タブ別カウントを付ける
        CharaListInfo charaListInfo;
        //所持キャラ
        if (isStorage == false)
        {

            //編成グループからの起動かチェック
            var option = panelDispOpt as CharaFormationSetGroupListPanelDisplayOption;
            // Within F_GROUPSET, characters already in the selected deck are added regardless of
            // tab and filter, so deck members are always on screen for group assignment.
            var isGset = option != null && option.charaListType == CHARA_LIST_TYPE.F_GROUPSET;
            foreach (var item in Cache.user.chara.Values)
            {
                //デッキに編成されているか
                var isDeckOn = false;
                if (option != null)
                {
                    // deckNo holds comma-separated deck numbers. They are split into ints and
                    // matched against the selected deck's number.
                    var deckNos = item.deckNo.Split<int>(new char[] { ',' }).ToArray();
                    if (deckNos.Any(deckNo => option.selectedDeck.deckNo == deckNo))
                    {
                        isDeckOn = true;
                    }
                }

                if (isGset && isDeckOn)
                {
                    charaListInfo = new CharaListInfo(item);
                    charaDict.Add(item.charaUniqueId, charaListInfo);
                }
                else
                {
                    //表示しているのと同じグリッド表示するキャラか
                    if (item.mstChara.materialStorageFlg == (int)tabType)
                    {
                        // The same tab test gates all filters below, so a character on the other
                        // tab is only counted, never listed.
                        switch (currentTabButton.filterType)
                        {
                            case APP_DEFINE.SORT.CARD_FILTER_TYPE.NOT:
                                charaListInfo = new CharaListInfo(item);
                                charaDict.Add(item.charaUniqueId, charaListInfo);
                                break;

                            case APP_DEFINE.SORT.CARD_FILTER_TYPE.NEXT_AROUSAL_UR:
                                charaListInfo = new CharaListInfo(item);
                                if (IsPossibleArousalUR(item.mstChara) == true)
                                {
                                    charaDict.Add(item.charaUniqueId, charaListInfo);
                                }
                                break;

                            case APP_DEFINE.SORT.CARD_FILTER_TYPE.CHARA_PROFILE_ID:
                                charaListInfo = new CharaListInfo(item);
                                // A character matches when any of its style's filter ids appears
                                // in the tab's list. ContainsKey stops a second Add when several
                                // ids match.
                                foreach (int charaProfileId in currentTabButton.charaFilterIds)
                                {
                                    if (item.mstChara.mstCharaStyle.charaFilterIds.Contains(charaProfileId))
                                    {
                                        if (charaDict.ContainsKey(item.charaUniqueId) == false)
                                        {
                                            charaDict.Add(item.charaUniqueId, charaListInfo);
                                        }
                                    }
                                }
                                break;

                            case APP_DEFINE.SORT.CARD_FILTER_TYPE.EVENT_SPECIAL_EFFECT:
                                charaListInfo = new CharaListInfo(item);
                                //イベントスキルを持つキャラかどうか
                                //ライブからの起動でライブデータがある場合はライブデータに入っているデータを扱う
                                if (charaListDispOpt.FromLive && MusicInterface.Instance.isSetData)
                                {
                                    // When opened from a live with music data loaded, event skills
                                    // come from that live's data. Otherwise they are checked
                                    // against the event currently running.
                                    List<MstEventSkillData> mstEventSkillDataList = MusicInterfaceGetDeck.GetEventSkill(item.mstChara, false);
                                    bool isHaveEventSkill = (mstEventSkillDataList != null) && (mstEventSkillDataList.Count > 0);
                                    if (isHaveEventSkill)
                                    {
                                        charaDict.Add(item.charaUniqueId, charaListInfo);
                                    }
                                }
                                //それ以外は今開催中のイベントのスキルを調べる
                                else if (Cache.mst.IsHaveEventSkill(item.mstChara.charaId))
                                {
                                    charaDict.Add(item.charaUniqueId, charaListInfo);
                                }
                                break;

                            case APP_DEFINE.SORT.CARD_FILTER_TYPE.APPEAL_SKILL:
                                // A character is added when its appeal skill's sort_type equals
                                // one of the chosen skill sort types.
                                if (currentTabButton.skillSortTypes != null)
                                {
                                    foreach (var sortType in currentTabButton.skillSortTypes)
                                    {
                                        var skillData = item.mstChara.appealSkill;
                                        if (skillData != null && skillData.sort_type == sortType)
                                        {
                                            charaDict.Add(item.charaUniqueId, new CharaListInfo(item));
                                        }
                                    }
                                }
                                break;

                            case APP_DEFINE.SORT.CARD_FILTER_TYPE.LIVE_GET_TRUST_UP:
                                AddCharaDictFromBonusType(item, APP_DEFINE.CAMPAIGN_BONUS_TYPE.LIVE_GET_TRUST_UP);
                                break;

                            case APP_DEFINE.SORT.CARD_FILTER_TYPE.MEMBER_GET_EXP_UP:
                                AddCharaDictFromBonusType(item, APP_DEFINE.CAMPAIGN_BONUS_TYPE.MEMBER_GET_EXP_UP);
                                break;

                            case APP_DEFINE.SORT.CARD_FILTER_TYPE.MEMBER_SUCCESS_RATIO_UP:
                                AddCharaDictFromBonusType(item, APP_DEFINE.CAMPAIGN_BONUS_TYPE.MEMBER_SUCCESS_RATIO_UP);
                                break;
                        }
                    }
                }

                // The count uses the character's own flag, so both tab buttons receive their
                // totals from a single pass.
                var cardType = UtilComponent.ConvertEnumVaule<APP_DEFINE.SORT.CARD_TAB_TYPE>(item.mstChara.materialStorageFlg);
                tabTypeCount[cardType]++;
            }
        }
        else
        {
            //キャラ保管庫
            foreach (var item in Cache.user.charaStorage)
            {
                // Storage entries use the same tab test and filters. They have no deck handling,
                // and the event filter always checks the event currently running.
                var userCharaStorageData = item.Value;

                if (userCharaStorageData.mstChara.materialStorageFlg == (int)tabType)
                {
                    switch (currentTabButton.filterType)
                    {
                        case APP_DEFINE.SORT.CARD_FILTER_TYPE.NOT:
                            charaListInfo = new CharaListInfo(userCharaStorageData);
                            charaDict.Add(userCharaStorageData.charaUniqueId, charaListInfo);
                            break;

                        case APP_DEFINE.SORT.CARD_FILTER_TYPE.NEXT_AROUSAL_UR:
                            charaListInfo = new CharaListInfo(userCharaStorageData);
                            if (IsPossibleArousalUR(userCharaStorageData.mstChara) == true)
                            {
                                charaDict.Add(userCharaStorageData.charaUniqueId, charaListInfo);
                            }
                            break;

                        case APP_DEFINE.SORT.CARD_FILTER_TYPE.CHARA_PROFILE_ID:
                            charaListInfo = new CharaListInfo(userCharaStorageData);
                            foreach (int charaProfileId in currentTabButton.charaFilterIds)
                            {
                                if (userCharaStorageData.mstChara.mstCharaStyle.charaFilterIds.Contains(charaProfileId) == true)
                                {
                                    if (charaDict.ContainsKey(userCharaStorageData.charaUniqueId) == false)
                                    {
                                        charaDict.Add(userCharaStorageData.charaUniqueId, charaListInfo);
                                    }
                                }
                            }
                            break;
                        case APP_DEFINE.SORT.CARD_FILTER_TYPE.EVENT_SPECIAL_EFFECT:
                            charaListInfo = new CharaListInfo(userCharaStorageData);
                            //イベントスキルを持っているかどうかソートする場合今開催中のイベントのスキルを調べる
                            if (Cache.mst.IsHaveEventSkill(userCharaStorageData.mstChara.charaId))
                            {
                                charaDict.Add(userCharaStorageData.charaUniqueId, charaListInfo);
                            }
                            break;

                        case APP_DEFINE.SORT.CARD_FILTER_TYPE.APPEAL_SKILL:
                            if (currentTabButton.skillSortTypes != null)
                            {
                                foreach (var sortType in currentTabButton.skillSortTypes)
                                {
                                    var skillData = userCharaStorageData.mstChara.appealSkill;
                                    if (skillData != null && skillData.sort_type == sortType)
                                    {
                                        charaDict.Add(userCharaStorageData.charaUniqueId, new CharaListInfo(userCharaStorageData));
                                    }
                                }
                            }
                            break;

                        case APP_DEFINE.SORT.CARD_FILTER_TYPE.LIVE_GET_TRUST_UP:
                            AddCharaDictFromBonusType(userCharaStorageData, APP_DEFINE.CAMPAIGN_BONUS_TYPE.LIVE_GET_TRUST_UP);
                            break;

                        case APP_DEFINE.SORT.CARD_FILTER_TYPE.MEMBER_GET_EXP_UP:
                            AddCharaDictFromBonusType(userCharaStorageData, APP_DEFINE.CAMPAIGN_BONUS_TYPE.MEMBER_GET_EXP_UP);
                            break;

                        case APP_DEFINE.SORT.CARD_FILTER_TYPE.MEMBER_SUCCESS_RATIO_UP:
                            AddCharaDictFromBonusType(userCharaStorageData, APP_DEFINE.CAMPAIGN_BONUS_TYPE.MEMBER_SUCCESS_RATIO_UP);
                            break;
                    }
                }

                tabTypeCount[UtilComponent.ConvertEnumVaule<APP_DEFINE.SORT.CARD_TAB_TYPE>(item.Value.mstChara.materialStorageFlg)]++;
            }
        }

        //各ボタンの最大まで減らす
        foreach (var item in tabButtons)
        {
            // The idol tab is limited by charaMaxCount and the material tab by materialStorageMax.
            // In storage mode both limits are replaced by charaStorageMax.
            var type = UtilComponent.ConvertEnumVaule<APP_DEFINE.SORT.CARD_TAB_TYPE>(item.Key);
            var count = tabTypeCount[type];
            var limit = 0;

            switch (type)
            {
                case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
                    limit = Cache.user.param.charaMaxCount;
                    break;
                case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
                    limit = Cache.user.param.materialStorageMax;
                    break;
            }

            // UpdateStorageMax repeats this limit choice; change both together.
            if (isStorage == true)
            {
                limit = Cache.user.param.charaStorageMax;
            }

            item.Value.Modify(count, limit);
        }
    }

    private void AddCharaDictFromBonusType(UserCharaData charaData, APP_DEFINE.CAMPAIGN_BONUS_TYPE bonusType)
    {
        // Only campaigns of the given bonus type that GetOpenBonusCampaign returns are considered.
        // If none match, the character is not added.
        var campaigns = Cache.mst.GetOpenBonusCampaign().Values.Where(e => e.BonusType == bonusType).ToArray();

        //ALLが見つかった場合はそのまま格納
        if (campaigns.Any(e => e.TargetType == APP_DEFINE.CAMPAIGN_TARGET_TYPE.ALL))
        {
            charaDict.Add(charaData.charaUniqueId, new CharaListInfo(charaData));
            return;
        }

        // The first campaign whose target list contains the character's main attribute, team,
        // profile or style adds it and returns. A character matched by several campaigns is
        // therefore added once.
        foreach (var campaign in campaigns)
        {
            switch (campaign.TargetType)
            {
                case APP_DEFINE.CAMPAIGN_TARGET_TYPE.MAIN_ATTRIBUTE_ID:
                    if (campaign.TargetIdList.Contains((int)charaData.GetMainAttribute()))
                    {
                        charaDict.Add(charaData.charaUniqueId, new CharaListInfo(charaData));
                        return;
                    }
                    break;

                case APP_DEFINE.CAMPAIGN_TARGET_TYPE.TEAM_ID:
                    if (campaign.TargetIdList.Contains(charaData.mstChara.teamId))
                    {
                        charaDict.Add(charaData.charaUniqueId, new CharaListInfo(charaData));
                        return;
                    }
                    break;

                case APP_DEFINE.CAMPAIGN_TARGET_TYPE.CHARA_PROFILE_ID:
                    if (campaign.TargetIdList.Contains(charaData.mstProfile.charaProfileId))
                    {
                        charaDict.Add(charaData.charaUniqueId, new CharaListInfo(charaData));
                        return;
                    }
                    break;

                case APP_DEFINE.CAMPAIGN_TARGET_TYPE.CHARA_STYLE_ID:
                    if (campaign.TargetIdList.Contains(charaData.mstCharaStyle.charaStyleId))
                    {
                        charaDict.Add(charaData.charaUniqueId, new CharaListInfo(charaData));
                        return;
                    }
                    break;
            }
        }
    }

    private void CheckScroll()
    {
        // When the rebuilt content fits without vertical scrolling, the scroll view is hidden.
        // After WaitFrameForReposition frames it is shown again and reset to its start position.
        // The success handlers call this after selling or moving characters has shortened the
        // list.
        if (!scrollView.shouldMoveVertically)
        {
            UtilComponent.SetActive(scrollView, false);
            CallbackWaitForFrame(() => {
                UtilComponent.SetActive(scrollView, true);
                scrollView.ResetPosition();
            }, WaitFrameForReposition);
        }
    }

    private List<CharaListInfo> GetPuddingItemList()
    {
        List<CharaListInfo> dataList = new List<CharaListInfo>();

        return dataList;
    }

    /// <summary>
    /// ソートボタンが押された時
    /// </summary>
    public void OnTapSortButton()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        CharaSortParam param = default(CharaSortParam);
        param.priorityType = currentTabButton.prioritySortType;
        param.sortType = currentTabButton.sortType;
        param.filterType = currentTabButton.filterType;
        param.charaFilterIds = currentTabButton.charaFilterIds;
        param.skillSortTypes = currentTabButton.skillSortTypes;

        // Storage uses its own sort dialog. Both dialogs return the chosen CharaSortParam in
        // args[0] to SortCharaList, and closing the dialog leaves the list unchanged.
        if (isStorage == false)
        {
            DialogManager.Show<SortDialogController>()
                .SetData(APP_DEFINE.SORT.SORT_TYPE.CHARA, param)
                .SetDecideAction((args) =>
                {
                    SortCharaList((CharaSortParam)args[0]);
                })
                .SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL);

                    
        }
        else
        {
            DialogManager.Show<StorageSortDialogController>()
                .SetData(APP_DEFINE.SORT.SORT_TYPE.CHARA, param)
                .SetDecideAction((args) =>
                {
                    SortCharaList((CharaSortParam)args[0]);
                })
                .SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL);
                   
        }
    }

    /// <summary>
    /// 昇降順ボタンのタップ時間
    /// </summary>
    public void OnTapSortOrderButton()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        //属性ソートの場合は色を変更
        if (currentTabButton.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE)
        {
            // Under attribute sort, this button cycles the highlighted attribute RED → GREEN →
            // BULE → RED instead of flipping the order. The new attribute is stored per list-type
            // group, like the sort type in SortCharaList.
            switch (currentTabButton.targetAttribute)
            {
                case APP_DEFINE.CARD.ATTRIBUTE.RED:
                    currentTabButton.targetAttribute = APP_DEFINE.CARD.ATTRIBUTE.GREEN;
                    break;
                case APP_DEFINE.CARD.ATTRIBUTE.GREEN:
                    currentTabButton.targetAttribute = APP_DEFINE.CARD.ATTRIBUTE.BULE;
                    break;
                case APP_DEFINE.CARD.ATTRIBUTE.BULE:
                    currentTabButton.targetAttribute = APP_DEFINE.CARD.ATTRIBUTE.RED;
                    break;
            }
            UpdateAttribute();

            switch (charaListDispOpt.charaListType)
            {
                case CHARA_LIST_TYPE.POWERUP:
                case CHARA_LIST_TYPE.AROUSAL:
                case CHARA_LIST_TYPE.OVERLIMIT:
                    Cache.kvsLocal.SetBaseSelectListAttrType(tabType, currentTabButton.targetAttribute);
                    break;
                case CHARA_LIST_TYPE.MATLIST:
                    Cache.kvsLocal.SetMatSelectListAttrType(tabType, currentTabButton.targetAttribute);
                    break;
                case CHARA_LIST_TYPE.FORMATION:
                case CHARA_LIST_TYPE.F_GROUPSET:
                    Cache.kvsLocal.SetFormationListAttrType(tabType, currentTabButton.targetAttribute);
                    break;
                case CHARA_LIST_TYPE.LIST:
                    Cache.kvsLocal.SetListAttrType(tabType, currentTabButton.targetAttribute);
                    break;
                case CHARA_LIST_TYPE.STORAGE_LIST:
                case CHARA_LIST_TYPE.MOVE_TO_LIST:
                    Cache.kvsLocal.SetCharaStorageAttrType(currentTabButton.targetAttribute);
                    break;
            }
        }
        else //以外は矢印の向き変更
        {
            // For any other sort type, the order flag is flipped and the arrow redrawn.
            // MOVE_TO_STORAGE shares the LIST order key here but stores no attribute in the branch
            // above.
            currentTabButton.isSortOrder = !currentTabButton.isSortOrder;
            UpdateSortOrder(currentTabButton.isSortOrder);

            switch (charaListDispOpt.charaListType)
            {
                case CHARA_LIST_TYPE.POWERUP:
                case CHARA_LIST_TYPE.AROUSAL:
                case CHARA_LIST_TYPE.OVERLIMIT:
                    Cache.kvsLocal.SetBaseSelectListSortOrderType(tabType, currentTabButton.isSortOrder);
                    break;
                case CHARA_LIST_TYPE.MATLIST:
                    Cache.kvsLocal.SetMatSelectListSortOrderType(tabType, currentTabButton.isSortOrder);
                    break;
                case CHARA_LIST_TYPE.FORMATION:
                case CHARA_LIST_TYPE.F_GROUPSET:
                    Cache.kvsLocal.SetFormationListSortOrderType(tabType, currentTabButton.isSortOrder);
                    break;
                case CHARA_LIST_TYPE.LIST:
                case CHARA_LIST_TYPE.MOVE_TO_STORAGE:
                    Cache.kvsLocal.SetListSortOrderType(tabType, currentTabButton.isSortOrder);
                    break;
                case CHARA_LIST_TYPE.STORAGE_LIST:
                case CHARA_LIST_TYPE.MOVE_TO_LIST:
                    Cache.kvsLocal.SetCharaStorageSortOrderType(currentTabButton.isSortOrder);
                    break;
            }
        }

        // The filter is unchanged, so SortCharaList re-sorts without resetting the scroll
        // position.
        CharaSortParam param = default(CharaSortParam);
        param.priorityType = currentTabButton.prioritySortType;
        param.sortType = currentTabButton.sortType;
        param.filterType = currentTabButton.filterType;
        param.charaFilterIds = currentTabButton.charaFilterIds;
        param.skillSortTypes = currentTabButton.skillSortTypes;
        SortCharaList(param);
    }

    /// <summary>
    /// 確定ボタンが押された時
    /// </summary>
    public void OnTapRunButton()
    {
        // LIST and STORAGE_LIST open the matching selling panel, passing the tab buttons so their
        // filters carry over. The selling and move modes confirm before calling the API. MATLIST
        // just goes back with the selection kept in the cache, and F_GROUPSET sends the group
        // edit.
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        switch (charaListDispOpt.charaListType)
        {
            case CHARA_LIST_TYPE.LIST:
                AppMgrs.scene.Next(new CharaSalePanelDisplayOption(tabButtons));
                break;
            case CHARA_LIST_TYPE.STORAGE_LIST:
                AppMgrs.scene.Next(new CharaStorageSellPanelDisplayOption(tabButtons));
                break;
            case CHARA_LIST_TYPE.SALE:
            case CHARA_LIST_TYPE.STORAGE_SELL:
                // An empty selection only produces a message; no confirmation dialog opens.
                if (Cache.charaSynthesisData.selectionMatCharaCount == 0)
                {
                    DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.CHARA.NOSELECT_MEMBER_MESSAGE);
                    return;
                }

                // If any selected character is SR or higher, secret, or wearing a brooch,
                // RarityCheckDialog is shown first. Its decide button leads to the same
                // SaleCheckModal.
                if (IsRarityMoreSR() || IsSelectSecret() || IsSelectBrooch())
                {
                    SaleNoticeModal();
                }
                else
                {
                    SaleCheckModal();
                }
                break;
            case CHARA_LIST_TYPE.MATLIST:
                AppMgrs.scene.BackPanel();
                break;
            case CHARA_LIST_TYPE.F_GROUPSET:
                IDictionary<object, object> charaIds = new Dictionary<object, object>();
                var option = (CharaFormationSetGroupListPanelDisplayOption)panelDispOpt;
                // slotNoList maps each deck slot key to a group number from 1 to 5. Each slot is
                // sent with the chara unique id stored at that group number in tmpGroupDict, which
                // may be "-1".
                foreach (var deckSlotIdPair in option.selectedDeck.slotNoList)
                {
                    foreach (var newGroupDictPair in Cache.charaSynthesisData.tmpGroupDict)
                    {
                        if (deckSlotIdPair.Value == newGroupDictPair.Key)
                        {
                            charaIds.Add(deckSlotIdPair.Key, newGroupDictPair.Value);
                            break;
                        }
                    }
                }


                // The removal list is the deck's group assignment before editing; tmpGroupDict was
                // copied from the same five entries when the panel appeared.
                var removeCharaIds = new List<string>();
                removeCharaIds.Add(option.selectedDeck.slotGroupDict[1]);
                removeCharaIds.Add(option.selectedDeck.slotGroupDict[2]);
                removeCharaIds.Add(option.selectedDeck.slotGroupDict[3]);
                removeCharaIds.Add(option.selectedDeck.slotGroupDict[4]);
                removeCharaIds.Add(option.selectedDeck.slotGroupDict[5]);

                ApiCardDeckEdit(charaIds, removeCharaIds);
                break;
            case CHARA_LIST_TYPE.MOVE_TO_LIST:
            case CHARA_LIST_TYPE.MOVE_TO_STORAGE:
                if (Cache.charaSynthesisData.selectionMatCharaCount.Equals(0))
                {
                    DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.CHARA.NOSELECT_MEMBER_MESSAGE);
                    return;
                }
                // The direction follows the list type. Selection caps and capacity were already
                // checked when each character was tapped.
                bool isMoveToStorage = charaListDispOpt.charaListType.Equals(CHARA_LIST_TYPE.MOVE_TO_STORAGE);
                MoveCheckModal(isMoveToStorage);
                break;
        }
    }

    public void AllListReset()
    {
        // Clears the current selection and redraws. F_GROUPSET sets all five groups to "-1" and
        // disables the run button, the same state SelectDataView sets while group 3 is empty.
        // Other modes clear all three parts of the shared selection and recompute totals.
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);

        CharaSortParam param = default(CharaSortParam);
        param.priorityType = currentTabButton.prioritySortType;
        param.sortType = currentTabButton.sortType;
        param.filterType = currentTabButton.filterType;
        param.charaFilterIds = currentTabButton.charaFilterIds;
        param.skillSortTypes = currentTabButton.skillSortTypes;

        switch (charaListDispOpt.charaListType)
        {
            case CHARA_LIST_TYPE.F_GROUPSET:
                for (int i = 1; i <= 5; i++)
                {
                    Cache.charaSynthesisData.tmpGroupDict[i] = "-1";
                }
                spRunShadow.color = APP_DEFINE.COLOR.halfBlack;
                colRunObj.enabled = false;
                break;
            default:
                Cache.charaSynthesisData.selectionMatChara.Clear();
                Cache.charaSynthesisData.selectionMatCharaCount = 0;
                // Clear is called on the existing numbering dictionary, so this path relies on it
                // having been created when the panel appeared.
                Cache.charaSynthesisData.selectionMatCharaNo.Clear();
                CalcSelectItems();
                break;
        }
        
        // Rebuilding the cells drops the selection and number marks drawn on them.
        SortCharaList(param);
    }

    /// <summary>
    /// キャラのデータビューがタップされた。
    /// </summary>
    /// <param name="baseDataView"></param>
    private void SelectDataView(BaseDataView baseDataView)
    {
        // Acts on a tapped character cell according to the list type: open details, toggle a
        // selection after cap checks, set the base character for a synthesis screen, edit a deck
        // slot, or toggle a group slot.
        var charaListView = (baseDataView as CharaListView);
        switch (charaListDispOpt.charaListType)
        {
            case CHARA_LIST_TYPE.LIST:
            case CHARA_LIST_TYPE.STORAGE_LIST:
                //キャラ詳細画面へ
                var option = new CharaDetailPanelDisplayOption(charaListView.CharaDataView.userCharaData,
                                                               Cache.user.GetCharaEquipBroochDataList(charaListView.CharaDataView.userCharaData.charaUniqueId),
                                                               false); 
                AppMgrs.scene.Next(option);

                break;
            case CHARA_LIST_TYPE.MATLIST:
                // Locked characters, characters in a deck or event deck, and characters set as
                // home cannot become material; the tap is ignored without a message.
                if (charaListView.CharaDataView.userCharaData.isLock == true || 
                    charaListView.CharaDataView.userCharaData.isDeck == true || 
                    charaListView.CharaDataView.userCharaData.isSetHome == true ||
                    charaListView.CharaDataView.userCharaData.isEventDeck == true)
                {
                    break;
                }

                //材料リストの場合は重ねる候補になる
                bool isAlreadySelect = Cache.charaSynthesisData.selectionMatChara.Any(e => e.UserCharaData != null && e.UserCharaData.charaUniqueId == charaListView.CharaDataView.userCharaData.charaUniqueId);
                //これ以上キャラを素材にする必要がなくなったら選択できない
                UserCharaData baseChara = Cache.charaSynthesisData.selectedBaseChara;
                // A tap on an already selected character is a deselect, so it passes the level
                // check and the count cap below.
                int currentExp = baseChara.exp;
                // GetExp sums the exp the current selection would give the base, using the base's
                // main attribute and any exp-up campaign bonus.
                int selectingExp = CalculatingFormula.GetExp(
                                                             baseChara.mstChara.mainAttributeId,
                                                             Cache.charaSynthesisData.selectionMatChara,
                                                             Cache.mst.GetBonusValueByCharaId(APP_DEFINE.CAMPAIGN_BONUS_TYPE.MEMBER_GET_EXP_UP, baseChara.charaId)
                                                            );
                int currentMaxExp = (int)CalculatingFormula.GetNeedExp(baseChara.mstChara, baseChara.mstChara.maxLv);
                // Example: reaching max level needs 10000 exp, the base has 8000 and the selection
                // gives 2500. Since 10000 <= 10500, a new pick adds no level exp and is refused
                // unless it can still raise the skill.
                bool isSuitableCharaLevel = ((currentMaxExp <= (currentExp + selectingExp)) && (!isAlreadySelect));
                // A pick counts for the skill when the base has an appeal skill and the tapped
                // character is the same chara (IsSameChara) or has positive powerupSkillExp.
                bool isSkillTarget = baseChara.mstChara.isAppealSkill == true && (charaListView.CharaDataView.IsSameChara() || 0 < charaListView.CharaDataView.userCharaData.mstChara.powerupSkillExp);
                bool isSuitableCharaSkill = false;
                if (isSkillTarget)
                {
                    var skillExp = CalculatingFormula.GetAppealSkillExp(baseChara.mstCharaStyle.charaStyleId, Cache.charaSynthesisData.selectionMatChara);
                    int skillCurrentExp = baseChara.appealSkillExp;
                    var nextLv = CalculatingFormula.GetNextSkillLevel(baseChara.mstChara.appealSkillId, baseChara.appealSkillLv, skillCurrentExp, skillExp);
                    // The skill is full when the level reached with the pending skill exp is at
                    // least the number of entries that Cache.mst.skill holds for that skill.
                    isSuitableCharaSkill = Cache.mst.skill[baseChara.appealSkill.skillId].Count <= nextLv;
                }

                if (isSuitableCharaLevel == true)
                {
                    if (isSkillTarget == false || isSuitableCharaSkill == true)
                    {
                        DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.CHARA.CHARA_OVER_SELECT);
                        return;
                    }
                }

                // The cap counts numbers used, so a pudding item selected with stock 3 takes three
                // of the MAX_SELECT_NUM_MAT places.
                if (Cache.charaSynthesisData.selectionMatCharaCount >= APP_DEFINE.CARD.MAX_SELECT_NUM_MAT && !isAlreadySelect)
                {
                    DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.CHARA.NOT_SELECT_MORE_MESSAGE);
                    return;
                }

                AddSelectItemList(charaListView.CharaDataView);
                break;
            case CHARA_LIST_TYPE.SALE:
            case CHARA_LIST_TYPE.STORAGE_SELL:
                if (charaListView.CharaDataView.userCharaData.isLock == true
                    || charaListView.CharaDataView.userCharaData.isDeck == true 
                    || charaListView.CharaDataView.userCharaData.isSetHome == true
                    || charaListView.CharaDataView.userCharaData.isEventDeck == true)
                {
                    break;
                }


                // Selling uses its own cap, MST_CONFING.SELL_SELECT_MAX_VALUE, with the same
                // deselect exemption.
                bool isSelect = Cache.charaSynthesisData.selectionMatChara.Any(e => e.UserCharaData != null && e.UserCharaData.charaUniqueId == charaListView.CharaDataView.userCharaData.charaUniqueId);
                if (Cache.charaSynthesisData.selectionMatCharaCount >= MST_CONFING.SELL_SELECT_MAX_VALUE && !isSelect)
                {
                    DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.CHARA.NOT_SELECT_MORE_MESSAGE);
                    return;
                }

                AddSelectItemList(charaListView.CharaDataView);
                break;
            case CHARA_LIST_TYPE.MOVE_TO_LIST:
            case CHARA_LIST_TYPE.MOVE_TO_STORAGE:
                bool isSelectedChara = Cache.charaSynthesisData.selectionMatChara.Any(e => e.UserCharaData != null && e.UserCharaData.charaUniqueId == charaListView.CharaDataView.userCharaData.charaUniqueId);
                int selectedListCount = Cache.charaSynthesisData.selectionMatCharaCount;
                // Each move direction has its own cap, read from MST_CONFING.
                int selectLimit = 0;
                switch (charaListDispOpt.charaListType)
                {
                    case CHARA_LIST_TYPE.MOVE_TO_LIST:
                        selectLimit = MST_CONFING.MEMBER_MOVE_TO_LIST_LIMIT_COUNT;
                        break;
                    case CHARA_LIST_TYPE.MOVE_TO_STORAGE:
                        selectLimit = MST_CONFING.MEMBER_MOVE_TO_STORAGE_LIMIT_COUNT;
                        break;
                }

                if (selectedListCount >= selectLimit && !isSelectedChara)
                {
                    DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.CHARA.NOT_SELECT_MORE_MESSAGE);
                    return;
                }

                bool isAnOverCount = false;

                // The capacity check applies only to a new pick; deselecting always goes through.
                if (!isSelectedChara)
                {
                    CHARA_LIST_TYPE listType = charaListDispOpt.charaListType;
                    if (listType.Equals(CHARA_LIST_TYPE.MOVE_TO_LIST))
                    {
                        // Example: charaMaxCount 100 and 97 characters owned. With 2 already
                        // selected, 99 < 100 and the third pick is allowed, filling the list to
                        // 100. With 3 selected, 100 >= 100 and OverModal opens instead.
                        isAnOverCount = selectedListCount + Cache.user.charaCount >= Cache.user.param.charaMaxCount;
                    }

                    if (charaListDispOpt.charaListType.Equals(CHARA_LIST_TYPE.MOVE_TO_STORAGE))
                    {
                        isAnOverCount = selectedListCount + Cache.user.charaStorageCount >= Cache.user.param.charaStorageMax;
                    }
                }

                if (isAnOverCount)
                {
                    OverModal();
                    return;
                }
                AddSelectItemList(charaListView.CharaDataView);
                break;
            case CHARA_LIST_TYPE.POWERUP:
                // The synthesis modes record the tapped character as the base in the shared cache.
                // Their next screens and the MATLIST checks read it from there.
                Cache.charaSynthesisData.selectedBaseChara = charaListView.CharaDataView.userCharaData;
                AppMgrs.scene.Next(new CharaPowerUpTopDisplayOption());
                break;
            case CHARA_LIST_TYPE.OVERLIMIT:
                Cache.charaSynthesisData.selectedBaseChara = charaListView.CharaDataView.userCharaData;
                AppMgrs.scene.Next(new CharaOverLimitTopDisplayOption());
                break;
            case CHARA_LIST_TYPE.AROUSAL:
                Cache.charaSynthesisData.selectedBaseChara = charaListView.CharaDataView.userCharaData;
                AppMgrs.scene.Next(new CharaArousalTopDisplayOption());
                break;
            case CHARA_LIST_TYPE.FORMATION:
                // When IsProcess returns true, the tap is ignored.
                if (IsProcess(true, true, true, true))
                {
                    return;
                }

                {
                    //入替or移動
                    var formationOption = (CharaFormationListPanelDisplayOption)panelDispOpt;
                    var afterUserChara = charaListView.CharaDataView.userCharaData;
                    // The tapped character is the one currently in the selected slot.
                    // ApiCardDeckSlot posts only the slot id and this character, not the full slot
                    // map that ApiCardDeckEdit sends.
                    if (formationOption.beforeChara != null && formationOption.beforeChara.charaUniqueId == afterUserChara.charaUniqueId)
                    {
                        //バックボタンでセンターから移動する場合は移動先のスロットにすでにキャラが編成されていないのでAPI変更。
                        //配信済みの1.4.2に影響を与えないようにAPI追加で対応。
                        ApiCardDeckSlot(afterUserChara.charaUniqueId);
                        return;
                    }

                    //センター以外へ移動の場合はスワップ
                    foreach (var item in formationOption.selectedDeck.slotDataDic)
                    {
                        // If the tapped character sits in another slot of the same deck, SlotSwap
                        // exchanges the two. That keeps ApiCardDeckEdit's duplicate check from
                        // rejecting the request.
                        if (afterUserChara.charaUniqueId == item.Value.charaUniqueId)
                        {
                            SlotSwap(formationOption.beforeChara, afterUserChara);
                            return;
                            
                        }
                    }

                    //センターへ移動する場合は編成API
                    IDictionary<object, object> charaIds = new Dictionary<object, object>();
                    //デッキのキャラをコピー
                    foreach (var item in formationOption.selectedDeck.slotList)
                    {
                        // Otherwise all slots are copied with the selected slot replaced by the
                        // tapped character. Slots whose value is null are left out of the request.
                        if (item.Key == formationOption.selectedSlotId)
                        {
                            charaIds.Add(formationOption.selectedSlotId, afterUserChara.charaUniqueId);
                        }
                        else
                        {
                            if (item.Value != null)
                            {
                                charaIds.Add(item.Key, item.Value.charaUniqueId);
                            }
                        }
                    }
                    ApiCardDeckEdit(charaIds, formationOption.removeCharaIds); 
                }
                break;
            case CHARA_LIST_TYPE.F_GROUPSET:
                //グループ入替
                IDictionary<int, int> newGroupDict = new Dictionary<int, int>
                {
                    { 1, 3 },
                    { 2, 2 },
                    { 3, 4 },
                    { 4, 1 },
                    { 5, 5 },
                };

                //入れ替え
                bool isCharaInput = false;
                // Tapping a character already placed in a group clears that group to "-1".
                // Otherwise newGroupDict sets the fill order: for i = 1..5 the groups tried are 3,
                // 2, 4, 1, 5, so the first pick lands in group 3 and the next in group 2.
                for (int i = 1; i <= 5; i++)
                {
                    if (Cache.charaSynthesisData.tmpGroupDict[i] == charaListView.CharaDataView.userCharaData.charaUniqueId)
                    {
                        //既に追加済みなら解除
                        Cache.charaSynthesisData.tmpGroupDict[i] = "-1";
                        charaListView.CharaDataView.CheckSlotMark(-1, false);
                        isCharaInput = true;
                        break;
                    }
                }
                if (!isCharaInput)
                {
                    for (int i = 1; i <= 5; i++)
                    {
                        if (Cache.charaSynthesisData.tmpGroupDict[newGroupDict[i]] == "-1")
                        {
                            Cache.charaSynthesisData.tmpGroupDict[newGroupDict[i]] = charaListView.CharaDataView.userCharaData.charaUniqueId;
                            charaListView.CharaDataView.CheckSlotMark(newGroupDict[i], true);
                            break;
                        }
                    }
                }

                // The run button is enabled only while group 3, the first one filled, holds a
                // character.
                if (Cache.charaSynthesisData.tmpGroupDict[3] == "-1")
                {
                    spRunShadow.color = APP_DEFINE.COLOR.halfBlack;
                    colRunObj.enabled = false;
                }
                else
                {
                    spRunShadow.color = APP_DEFINE.COLOR.NoneColor;
                    colRunObj.enabled = true;
                }
                break;
        }
    }



    /// <summary>
    /// プリンアイテムのタップ時処理
    /// </summary>
    /// <param name="baseDataView"></param>
    private void SelectPuddingItemDataView(BaseDataView baseDataView)
    {
        // Outside MATLIST, tapping a pudding item only opens its detail dialog. In MATLIST, the
        // item goes through the same level, skill and cap checks as characters. A selected item is
        // then removed; otherwise a count dialog proposes how many to use.
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        var itemDataView = (PuddingItemDataView)baseDataView;

        // Whether the item is already selected is checked before the switch and decides both the
        // exemptions and the remove-or-add path.
        bool isAlreadySelect = Cache.charaSynthesisData.selectionMatChara.Any(e => e.PuddingItemData != null && e.PuddingItemData.ItemId == itemDataView.PuddingItemData.ItemId);
        CHARA_LIST_TYPE listType = charaListDispOpt.charaListType;
        switch (listType)
        {
            case CHARA_LIST_TYPE.MATLIST:
                //ストック無し
                int stockCount = 0;
                // Stock is read from the user cache at tap time rather than from the cell.
                if (Cache.user.puddingItemCountDict.ContainsKey(itemDataView.PuddingItemData.ItemId))
                {
                    stockCount = Cache.user.puddingItemCountDict[itemDataView.PuddingItemData.ItemId];
                }

                if (stockCount == 0)
                {
                    DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.CHARA.NO_STOCK_ITEM_MESSAGE);
                    return;
                }
                UserCharaData baseChara = Cache.charaSynthesisData.selectedBaseChara;
                int currentExp = baseChara.exp;
                int selectingExp = CalculatingFormula.GetExp(baseChara.mstChara.mainAttributeId,
                                                             Cache.charaSynthesisData.selectionMatChara,
                                                             Cache.mst.GetBonusValueByCharaId(APP_DEFINE.CAMPAIGN_BONUS_TYPE.MEMBER_GET_EXP_UP, baseChara.charaId)
                                                            );
                double needExp = CalculatingFormula.GetNeedExp(baseChara.mstChara, baseChara.mstChara.maxLv);
                int currentMaxExp = (int)needExp;
                bool isSuitableCharaLevel = ((currentMaxExp <= (currentExp + selectingExp)) && (!isAlreadySelect));
                // For items, only positive PowerupSkillExp makes a pick count for the skill.
                bool isSkillTarget = baseChara.mstChara.isAppealSkill == true && 0 < itemDataView.PuddingItemData.PowerupSkillExp;
                bool isSuitableCharaSkill = false;
                if (isSkillTarget)
                {
                    int skillExp = CalculatingFormula.GetAppealSkillExp(baseChara.mstCharaStyle.charaStyleId, Cache.charaSynthesisData.selectionMatChara);
                    var nextLv = CalculatingFormula.GetNextSkillLevel(baseChara.mstChara.appealSkillId, baseChara.appealSkillLv, baseChara.appealSkillExp, skillExp);
                    isSuitableCharaSkill = Cache.mst.skill[baseChara.appealSkill.skillId].Count <= nextLv;
                }

                if (isSuitableCharaLevel == true)
                {
                    if (isSkillTarget == false || isSuitableCharaSkill == true)
                    {
                        DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.CHARA.CHARA_OVER_SELECT);
                        return;
                    }
                }

                if (Cache.charaSynthesisData.selectionMatCharaCount >= APP_DEFINE.CARD.MAX_SELECT_NUM_MAT && !isAlreadySelect)
                {
                    DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.CHARA.NOT_SELECT_MORE_MESSAGE);
                    return;
                }

                // A selected item is removed; the count argument of 0 is not used on that path.
                if (isAlreadySelect)
                {
                    AddSelectPuddingItemList(itemDataView, 0);
                }
                else
                {
                    // Example: a cap of 10 with 4 numbers used leaves 6 places; with only 3 in
                    // stock the limit becomes 3.
                    int stockLimit = APP_DEFINE.CARD.MAX_SELECT_NUM_MAT - Cache.charaSynthesisData.selectionMatCharaCount;
                    if (stockCount < stockLimit)
                    {
                        stockLimit = stockCount;
                    }

                    // This is the level exp one item gives the base, including the base's
                    // attribute and any exp-up bonus.
                    int pointOverCountOfLevel   = CalculatingFormula.GetPuddingItemExp(itemDataView.PuddingItemData, baseChara.mstChara.mainAttributeId, Cache.mst.GetBonusValueByCharaId(APP_DEFINE.CAMPAIGN_BONUS_TYPE.MEMBER_GET_EXP_UP, baseChara.charaId));
                    int pointOverCountOfSkill   = stockLimit;

                    // An item giving no level exp leaves the suggestion at the stock limit, which
                    // avoids dividing by zero.
                    if (pointOverCountOfLevel != 0)
                    {
                        // Example: 3000 exp needed for max level and 1800 already pending leaves
                        // 1200. At 500 per item, 1200 / 500 = 2.4 rounds up to 3, so the
                        // suggestion drops from a stock limit of 5 to 3.
                        int needLinkExp = (int)needExp - (currentExp + selectingExp);
                        // Items are only reached here with the level already full when they count
                        // for the skill. needLinkExp is then zero or negative, so this count is at
                        // most 0 and the Max with the skill count below decides.
                        int countOfLevel = Mathf.CeilToInt((float)needLinkExp / (float)pointOverCountOfLevel);
                        if (pointOverCountOfSkill > countOfLevel)
                        {
                            pointOverCountOfSkill = countOfLevel;
                        }
                    }

                    int pudddingCountOverPoints = pointOverCountOfSkill; //ギリギリポイントを超えているためそのポイント数を保持。
                    if (isSkillTarget)
                    {
                        //スキル用に計算。
                        int skillExp = CalculatingFormula.GetAppealSkillExp(baseChara.mstCharaStyle.charaStyleId, Cache.charaSynthesisData.selectionMatChara);
                        // The value GetNeedExpForSkillLevelMax returns for the current plus
                        // pending skill exp is divided by the item's per-unit skill exp (its
                        // rarity's appealSkillExp plus PowerupSkillExp).
                        int currentSkillMaxExp = CalculatingFormula.GetNeedExpForSkillLevelMax(baseChara.appealSkill.skillId, baseChara.appealSkillExp + skillExp);

                        int countOfSkill = Mathf.CeilToInt((float)currentSkillMaxExp / (float)(itemDataView.PuddingItemData.MstCharaRare.appealSkillExp + itemDataView.PuddingItemData.PowerupSkillExp));
                        if (countOfSkill > stockLimit)
                        {
                            countOfSkill = stockLimit;
                        }
                        // The suggestion is whichever of the level and skill counts is larger;
                        // both are capped at the stock limit.
                        pudddingCountOverPoints = Mathf.Max(pointOverCountOfSkill, countOfSkill);
                    }
                    

                    // The dialog receives the stock and the suggested count. The chosen count
                    // comes back in args[0] and is added as one entry.
                    DialogManager.Show<PuddingItemCountSelectDialogController>()
                                    .SetData(itemDataView.PuddingItemData, stockCount, pudddingCountOverPoints)
                                    .SetDecideAction((args) => {
                                            AddSelectPuddingItemList(itemDataView, (int)args[0]);
                                        });
                }
                break;
            default:
                DialogManager.Show<PuddingItemDetailDialogController>().SetData(itemDataView.PuddingItemData);
                break;
        }
    }

    /// <summary>
    /// Toggles a character in the shared selection. Removal renumbers the remaining entries and
    /// refreshes the number marks on other cells. Adding gives the character the next number.
    /// </summary>
    private void AddSelectItemList(CharaDataView charaDataView)
    {
        //追加していた場合は削除
        foreach (var charaData in Cache.charaSynthesisData.selectionMatChara)
        {
            // Pudding entries have no UserCharaData and are skipped while searching for a
            // character.
            if (charaData.UserCharaData == null)
            {
                continue;
            }
            if (charaData.UserCharaData.charaUniqueId == charaDataView.userCharaData.charaUniqueId)
            {
                // The method returns right after Remove and never continues the foreach over the
                // changed list, which would throw InvalidOperationException.
                Cache.charaSynthesisData.selectionMatChara.Remove(charaData);
                Cache.charaSynthesisData.selectionMatCharaCount--;

                Cache.charaSynthesisData.selectionMatCharaNo  = new Dictionary<SelectCharaData, int>();
                // Numbers are rebuilt in list order, and a pudding entry takes as many numbers as
                // its StockCount. Example: [chara A, pudding ×3, chara B] gives A = 1, pudding = 2
                // (covering 2–4) and B = 5.
                int tmpCount = 1;
                foreach (var data in Cache.charaSynthesisData.selectionMatChara)
                {
                    Cache.charaSynthesisData.selectionMatCharaNo.Add(data, tmpCount);
                    if (data.PuddingItemData != null)
                    {
                        tmpCount += data.StockCount;
                    }
                    else
                    {
                        tmpCount += 1;
                    }   
                }
                // This cell's mark is cleared first. SetDataViewNumberMark then redraws the
                // shifted numbers on the other visible cells.
                charaDataView.CheckSelectMark(false, false);
                CalcSelectItems();

                charaDataView.SetSelectNo();
                SetDataViewNumberMark();

                return;
            }
        }

        //無い場合は追加
        var newData = new SelectCharaData(charaDataView.userCharaData);
        Cache.charaSynthesisData.selectionMatChara.Add(newData);
        Cache.charaSynthesisData.selectionMatCharaCount++;
        // The new entry's number is the count after incrementing. For example, with 4 numbers used
        // the new character gets 5, after any pudding ranges.
        Cache.charaSynthesisData.selectionMatCharaNo.Add(newData, Cache.charaSynthesisData.selectionMatCharaCount);
        charaDataView.CheckSelectMark(true, false);
        CalcSelectItems();

        charaDataView.SetSelectNo();
    }

    /// <summary>
    /// Toggles a pudding item in the shared selection. Removal subtracts the item's whole
    /// StockCount and renumbers. Adding places the item after all used numbers with the chosen
    /// count.
    /// </summary>
    private void AddSelectPuddingItemList(PuddingItemDataView puddingItemDataView, int count)
    {
        //追加していた場合は削除
        SelectCharaData updateData = Cache.charaSynthesisData.selectionMatChara.FirstOrDefault(e => e.PuddingItemData != null && e.PuddingItemData.ItemId == puddingItemDataView.PuddingItemData.ItemId);
        // At most one entry per item exists, because a selected item is always removed rather than
        // added again.
        if (updateData != null)
        {
            // Subtracting StockCount (the count stored at selection) keeps selectionMatCharaCount
            // equal to the numbers the remaining entries use.
            Cache.charaSynthesisData.selectionMatCharaCount -= updateData.StockCount;
            Cache.charaSynthesisData.selectionMatChara.Remove(updateData);

            Cache.charaSynthesisData.selectionMatCharaNo  = new Dictionary<SelectCharaData, int>();
            int tmpCount = 1;
            foreach (var data in Cache.charaSynthesisData.selectionMatChara)
            {
                Cache.charaSynthesisData.selectionMatCharaNo.Add(data, tmpCount);
                if(data.PuddingItemData != null)
                {
                    tmpCount += data.StockCount;
                }
                else
                {
                    tmpCount +=1;
                }
               
            }

            puddingItemDataView.ResetNumberMark();
            CalcSelectItems();

            SetDataViewNumberMark();
        }

        //無い場合は追加
        else
        {
            var newData = new SelectCharaData(puddingItemDataView.PuddingItemData, count);
            Cache.charaSynthesisData.selectionMatCharaCount += count;
            Cache.charaSynthesisData.selectionMatChara.Add(newData);

            // The item's first number follows the numbers used before it. Example: 4 used, adding
            // 3 gives 7 − 3 + 1 = 5, so the item covers 5–7.
            int preCount = Cache.charaSynthesisData.selectionMatCharaCount - count + 1;
            Cache.charaSynthesisData.selectionMatCharaNo.Add(newData, preCount);
            puddingItemDataView.SetNumberMark(preCount, count);

            CalcSelectItems();
        }        
    }

    /// <summary>
    /// charaDatViewに対して選択されている番号マークを付ける
    /// </summary>
    private void SetDataViewNumberMark()
    {
        // Walks the list's child transforms and redraws number marks for cells that match a
        // selection entry by type and id. Cells with no match are left unchanged, so callers clear
        // the mark on the deselected cell themselves.
        foreach (Transform tr in trParent)
        {
            // The child named "calc_position" is skipped before the CharaListView lookup.
            if (tr.name.CompareTo("calc_position") == 0)
            {
                continue;
            }
            CharaListView charaListView = tr.GetComponent<CharaListView>();

            foreach (var data in Cache.charaSynthesisData.selectionMatCharaNo)
            {
                if (charaListView.Type == APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM)
                {
                    if (data.Key.Type == APP_DEFINE.CARD.CHARA_LIST_TYPE.PUDDING_ITEM && charaListView.PuddingItemDataView.PuddingItemData.ItemId == data.Key.PuddingItemData.ItemId)
                    {
                        charaListView.PuddingItemDataView.SetNumberMark(data.Value, data.Key.StockCount);
                        break;
                    }
                }
                else if (charaListView.Type == APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD)
                {
                    if (data.Key.Type == APP_DEFINE.CARD.CHARA_LIST_TYPE.CARD && charaListView.CharaDataView.userCharaData.charaUniqueId == data.Key.UserCharaData.charaUniqueId)
                    {
                        charaListView.CharaDataView.SetSelectNo();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 交換
    /// </summary>
    private void SlotSwap(UserCharaData beforeUserChara, UserCharaData afterUserChara)
    {
        // Exchanges the tapped character with the one in the selected slot. The tapped character
        // moves to the selected slot, and its old slot receives the previous character or "-1"
        // when there was none.
        var option = (CharaFormationListPanelDisplayOption)panelDispOpt;
        var centerSlotId = option.selectedSlotId;
        var beforeSlotId = string.Empty;
        foreach (var slotPair in option.selectedDeck.slotDataDic)
        {
            // Finds the slot currently holding the tapped character. SelectDataView calls this
            // only after finding it in slotDataDic.
            if (afterUserChara.charaUniqueId == slotPair.Value.charaUniqueId)
            {
                beforeSlotId = slotPair.Key;
            }
        }

        IDictionary<object, object> charaIds = new Dictionary<object, object>();
        foreach (var slotDict in option.selectedDeck.slotDataDic)
        {
            // Starts from the deck's full slot-to-character map so unchanged slots are sent as
            // they are.
            charaIds.Add(slotDict.Value.slotId, slotDict.Value.charaUniqueId);
        }

        // Example: slot A (selected) holds X and slot B holds Y. Tapping Y gives A = Y and B = X.
        // With no previous character, B becomes "-1".
        charaIds[centerSlotId] = afterUserChara.charaUniqueId;

        if (beforeUserChara == null)
        {
            charaIds[beforeSlotId] = "-1";
        }
        else
        {
            charaIds[beforeSlotId] = beforeUserChara.charaUniqueId;
        }

        ApiCardDeckEdit(charaIds);
    }

    /// <summary>
    /// SR以上が含まれている場合にレアリティのモーダルを挿入
    /// </summary>
    private void SaleNoticeModal()
    {
        // The decide button continues to SaleCheckModal; cancel leaves the selection as it is.
        DialogManager.Show<RarityCheckDialog>()
                     .SetData(Cache.charaSynthesisData.selectionMatChara)
                     .SetDecideButton(
                        MESSAGE_DEFINE.BUTTON.DONE,
                        APP_DEFINE.SE_ID.DONE,
                        (_) =>
                        {
                            SaleCheckModal();
                        }
                     )
                     .SetCancelButton(MST_MESSAGE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL);
    }

    /// <summary>
    /// 売却確認用のモーダル
    /// </summary>
    private void SaleCheckModal()
    {
        // The message is formatted with the selected count and the summed sale price. When
        // SCOUT_POINT_GET_FLG is 1, the scout points are appended. Confirming calls the roster or
        // storage sale API depending on isStorage.
        var message = string.Format(MST_MESSAGE.CHARA.SALE_NOT_SR_MESSAGE, Cache.charaSynthesisData.selectionMatCharaCount, CalculatingFormula.GetSaleSumPrice(Cache.charaSynthesisData.selectionMatChara));
        if (MST_CONFING.SCOUT_POINT_GET_FLG == 1)
        {
            var msg = string.Format(MST_MESSAGE.CHARA.SALE_SCOUT_MESSAGE, CalculatingFormula.GetSaleScoutPoint(Cache.charaSynthesisData.selectionMatChara));
            message += msg;
        }
        DialogManager.Show<ButtonStandardDialogController>().
                                 SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO).
                                 SetMessage(message).
                                 SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (_) =>
                                    {
                                        if (isStorage == false)
                                        {
                                            ApiSaleSelectedItems();
                                        }
                                        else
                                        {
                                            ApiStorageSell();
                                        }
                                    });
    }

    /// <summary>
    /// 移動確認用モーダル
    /// </summary>
    private void MoveCheckModal(bool isMoveToStorage)
    {
        // The title depends on the direction, and the dialog lists the current selection.
        // Confirming calls the matching move API.
        DialogManager.Show<CheckMoveCharaDialogController>().SetTitle(isMoveToStorage ? MST_MESSAGE.CHARA.MOVE_TO_STORAGE_MESSAGE : MST_MESSAGE.CHARA.MOVE_TO_CHARA_LIST_MESSAGE).
                                      SetData(Cache.charaSynthesisData.selectionMatChara).
                                      SetDecideAction((_) =>
                                      {
                                        if (isMoveToStorage == true)
                                        {
                                            ApiMoveToStorage();
                                        }
                                        else
                                        {
                                            ApiMoveToList();
                                        }
                                      }).SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL);

    }
    /// <summary>
    /// オーバーチェック用(移動モーダルの前に呼ぶ
    /// </summary>
    private void OverModal()
    {
        // In storage mode this shows CardMaxDialogController. On the roster it shows
        // CharaStorageMaxDialogController, whose decide action refreshes the tab limits through
        // UpdateStorageMax.
        if (isStorage == true)
        {
            DialogManager.Show<CardMaxDialogController>().SetData(true,false);
        }
        else
        {
            DialogManager.Show<CharaStorageMaxDialogController>().SetDecideAction((_ChargeMode) =>
            {
                UpdateStorageMax();
            });
        }
        return;
    }

    #region API

    private void ApiMoveToStorage()
    {
        // The selected characters' ids come from GetSelectedCharaId and are sent as "chara_ids".
        List<object> charaids = GetSelectedCharaId();

        IDictionary<object, object> postData = new Dictionary<object, object>()
        {
            {"chara_ids",charaids }
        };

        ApiAccess access = new ApiAccess("card/storage/send", postData, SuccessMoveToStorage);
        AppMgrs.access.AccessSet(access);
    }

    private void SuccessMoveToStorage(ServerAccess access, AppData result)
    {
        // The success handlers share this sequence. They clear all three parts of the selection
        // and recompute totals. Then they rebuild the cells with the current tab's parameters, fix
        // a short list's scroll, and show the result message.
        Cache.charaSynthesisData.selectionMatChara.Clear();
        Cache.charaSynthesisData.selectionMatCharaCount = 0;
        Cache.charaSynthesisData.selectionMatCharaNo  = new Dictionary<SelectCharaData, int>();
        CalcSelectItems();

        //一覧の再生成
        dataListView.InitSetting(PREFAB_PATH.PARTS.CHARA.CHARA_LIST_VIEW, CharaDataViewInitAction, grid);

        CharaSortParam param = default(CharaSortParam);
        param.priorityType = currentTabButton.prioritySortType;
        param.sortType = currentTabButton.sortType;
        param.filterType = currentTabButton.filterType;
        param.charaFilterIds = currentTabButton.charaFilterIds;
        param.skillSortTypes = currentTabButton.skillSortTypes;
        SortCharaList(param);

        CheckScroll();

        // DialogManager.Hide runs before the success message is shown.
        DialogManager.Hide();
        DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.CHARA.MOVE_TO_STORAGE_SUCCESS_MESSAGE);

    }

    private void ApiMoveToList()
    {
        List<object> charaids = GetSelectedCharaId();
        List<object> ids = new List<object>();
        // Storage entries are recognised as UserCharaStorageData. Their storage id is collected
        // without duplicates and sent as "ids" alongside "chara_ids".
        foreach (var charadata in Cache.charaSynthesisData.selectionMatChara)
        {
            if (charadata.UserCharaData is UserCharaStorageData == false)
            {
                continue;
            }
            UserCharaStorageData targetData = charadata.UserCharaData as UserCharaStorageData;
            if (ids.Contains(targetData.id) == false)
            {
                ids.Add(targetData.id);
            }
        }


        // Both keys are sent; "ids" holds storage ids and "chara_ids" the result of
        // GetSelectedCharaId.
        IDictionary<object, object> postData = new Dictionary<object, object>()
        {
            {"ids",           ids },
            {"chara_ids",     charaids },
        };

        ApiAccess access = new ApiAccess("card/storage/pick", postData, SuccessMoveToList);
        AppMgrs.access.AccessSet(access);
    }

    private void SuccessMoveToList(ServerAccess access, AppData result)
    {
        Cache.charaSynthesisData.selectionMatChara.Clear();
        Cache.charaSynthesisData.selectionMatCharaCount = 0;
        Cache.charaSynthesisData.selectionMatCharaNo  = new Dictionary<SelectCharaData, int>();
        CalcSelectItems();

        //一覧の再生成
        dataListView.InitSetting(PREFAB_PATH.PARTS.CHARA.CHARA_LIST_VIEW, CharaDataViewInitAction, grid);

        CharaSortParam param = default(CharaSortParam);
        param.priorityType = currentTabButton.prioritySortType;
        param.sortType = currentTabButton.sortType;
        param.filterType = currentTabButton.filterType;
        param.charaFilterIds = currentTabButton.charaFilterIds;
        param.skillSortTypes = currentTabButton.skillSortTypes;
        SortCharaList(param);

        CheckScroll();
        CheckActivateNotice();

        // DialogManager.Hide runs before the success message, as in SuccessMoveToStorage;
        // CheckActivateNotice also reruns because the storage may now be empty.
        DialogManager.Hide();

        DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.CHARA.MOVE_TO_LIST_SUCCESS_MESSAGE);

    }

    private void ApiStorageSell()
    {
        // Only storage entries are sold here, identified by their storage id without duplicates.
        List<object> ids = new List<object>();
        foreach (var charadata in Cache.charaSynthesisData.selectionMatChara)
        {
            if (charadata.UserCharaData is UserCharaStorageData == false)
            {
                continue;
            }
            UserCharaStorageData targetData = charadata.UserCharaData as UserCharaStorageData;
            if (ids.Contains(targetData.id) == false)
            {
                ids.Add(targetData.id);
            }
        }
        IDictionary<object, object> postData = new Dictionary<object, object>()
        {
            { "ids", ids },
        };

        ApiAccess access = new ApiAccess("card/storage/sell", postData, SuccessStorageSell);
        AppMgrs.access.AccessSet(access);
    }

    private void SuccessStorageSell(ServerAccess access, AppData result)
    {
        // The message is built before the selection is cleared below, because the price and scout
        // points are computed from that selection.
        var getGold = string.Format(MST_MESSAGE.CHARA.SALE_MEMBER_CHEAK_MESSAGE, CalculatingFormula.GetSaleSumPrice(Cache.charaSynthesisData.selectionMatChara));
        string message;
        if (MST_CONFING.SCOUT_POINT_GET_FLG == 1)
        {
            message = string.Format(MST_MESSAGE.CHARA.SALE_SCOUT_MESSAGE, CalculatingFormula.GetSaleScoutPoint(Cache.charaSynthesisData.selectionMatChara));
            getGold += message;
        }

        // Totals and list are reset only after the sale message has been built from the old
        // selection.
        Cache.charaSynthesisData.selectionMatChara.Clear();
        Cache.charaSynthesisData.selectionMatCharaCount = 0;
        Cache.charaSynthesisData.selectionMatCharaNo  = new Dictionary<SelectCharaData, int>();
        CalcSelectItems();

        //一覧の再生成
        dataListView.InitSetting(PREFAB_PATH.PARTS.CHARA.CHARA_LIST_VIEW, CharaDataViewInitAction, grid);

        CharaSortParam param = default(CharaSortParam);
        param.priorityType = currentTabButton.prioritySortType;
        param.sortType = currentTabButton.sortType;
        param.filterType = currentTabButton.filterType;
        param.charaFilterIds = currentTabButton.charaFilterIds;
        param.skillSortTypes = currentTabButton.skillSortTypes;
        SortCharaList(param);

        CheckScroll();
        CheckActivateNotice();

        DialogManager.Show<MessageDialogController>().SetMessage(getGold);
    }

    private void ApiSaleSelectedItems()
    {
        // The selected ids go to the sale endpoint under "seq_ids".
        List<object> charaIds = GetSelectedCharaId();
        IDictionary<object, object> postData = new Dictionary<object, object>()
        {
            { "seq_ids", charaIds }
        };

        ApiAccess access = new ApiAccess("card/sale/result/index", postData, ApiSuccessSaleItems);
        AppMgrs.access.AccessSet(access);
    }

    private void ApiSuccessSaleItems(Access access, AppData appData)
    {
        // As in SuccessStorageSell, the price text must be built before the selection is cleared.
        var getGold = string.Format(MST_MESSAGE.CHARA.SALE_MEMBER_CHEAK_MESSAGE, CalculatingFormula.GetSaleSumPrice(Cache.charaSynthesisData.selectionMatChara));
        string message;
        if (MST_CONFING.SCOUT_POINT_GET_FLG == 1)
        {
            message = string.Format(MST_MESSAGE.CHARA.SALE_SCOUT_MESSAGE, CalculatingFormula.GetSaleScoutPoint(Cache.charaSynthesisData.selectionMatChara));
            getGold += message;
        }

        Cache.charaSynthesisData.selectionMatChara.Clear();
        Cache.charaSynthesisData.selectionMatCharaCount = 0;
        Cache.charaSynthesisData.selectionMatCharaNo  = new Dictionary<SelectCharaData, int>();
        CalcSelectItems();

        //一覧の再生成
        dataListView.InitSetting(PREFAB_PATH.PARTS.CHARA.CHARA_LIST_VIEW, CharaDataViewInitAction, grid);

        CharaSortParam param = default(CharaSortParam);
        param.priorityType = currentTabButton.prioritySortType;
        param.sortType = currentTabButton.sortType;
        param.filterType = currentTabButton.filterType;
        param.charaFilterIds = currentTabButton.charaFilterIds;
        param.skillSortTypes = currentTabButton.skillSortTypes;
        SortCharaList(param);
        CheckScroll();

        DialogManager.Show<MessageDialogController>().SetMessage(getGold);

    }

    /// <summary>
    /// デッキ編成APIを叩く
    /// </summary>
    /// <param name="charaIds"></param>
    private void ApiCardDeckEdit(IDictionary<object, object> charaIds, List<string> removeCharaIds = null)
    {
        //デッキの取得
        UserDeckData deckData = null;
        //編成スロットに配備する処理を開始しているので、ここでは然るべきデータの取得を行うのみ。
        switch (charaListDispOpt.charaListType)
        {
            // Only FORMATION and F_GROUPSET read a deck from the display option; the cast must
            // match the option the panel was opened with.
            case CHARA_LIST_TYPE.FORMATION:
                var option = (CharaFormationListPanelDisplayOption)panelDispOpt;
                deckData = option.selectedDeck;
                break;
            case CHARA_LIST_TYPE.F_GROUPSET:
                var option2 = (CharaFormationSetGroupListPanelDisplayOption)panelDispOpt;
                deckData = option2.selectedDeck;
                break;
        }


        //センタースロットのユーザーキャラIDを設定。
        string centerSlotId = deckData.GetCenterSlotId();
        // The center character starts as the deck's current one. It is replaced below if the
        // request sets the center slot.
        string centerCharaUniqueId = deckData.centerCharaUniqueId;

        //リクエストの中から同じキャラ配備が有った場合エラー表示。UIDが-1の場合は重複可能。
        HashSet<string> charaUniqueIdSet = new HashSet<string>();
        // No character may be placed in two slots. "-1" marks an empty slot and may repeat. On the
        // first duplicate the method shows DECK_EDIT_FAILED and returns without sending anything.
        foreach (var pair in charaIds)
        {
            if ((string)pair.Key == centerSlotId) { centerCharaUniqueId = (string)pair.Value; }
            if ((string)pair.Value != "-1")
            {
                if (false == charaUniqueIdSet.Add((string)pair.Value))
                {
                    DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.DECK.DECK_EDIT_FAILED);
                    return;
                }
            }
        }

        // remove_chara_ids is sent as given and is null unless a caller passes a list.
        IDictionary<object, object> postData = new Dictionary<object, object>()
        {
            { "id",                     deckData.id },
            { "deck_no",                deckData.deckNo},
            { "center_chara_unique_id", centerCharaUniqueId},
            { "chara_ids",              charaIds },
            { "remove_chara_ids",       removeCharaIds },
        };

        ApiAccess access = new ApiAccess("card/deck/edit/index", postData, ApiSuccessCreateUserDeck);
        AppMgrs.access.AccessSet(access);
    }

    /// <summary>
    /// デッキ編成前処理APIを叩く
    /// </summary>
    /// <param name="charaUniqueId"></param>
    private void ApiCardDeckSlot(string charaUniqueId)
    {
        //デッキの取得
        var option = (CharaFormationListPanelDisplayOption)panelDispOpt;
        // Sends only the selected slot and the character. SelectDataView uses this when the tapped
        // character is the slot's current one.
        IDictionary<object, object> postData = new Dictionary<object, object>()
        {
            { "deck_slot_id",            option.selectedSlotId },
            { "chara_unique_id",         charaUniqueId },
        };

        ApiAccess access = new ApiAccess("card/deck/edit/deck_slot", postData, ApiSuccessCreateUserDeck);
        AppMgrs.access.AccessSet(access);
    }

    /// <summary>
    /// デッキ作成成功APIをコールしたら
    /// </summary>
    /// <param name="access"></param>
    /// <param name="appData"></param>
    private void ApiSuccessCreateUserDeck(Access access, AppData appData)
    {
        // After a successful edit, a non-main deck sets isFormationSetFlg in the shared cache,
        // then the panel goes back. Both deck APIs use this handler.
        UserDeckData deckData = null;
        switch (charaListDispOpt.charaListType)
        {
            case CHARA_LIST_TYPE.FORMATION:
                var option = (CharaFormationListPanelDisplayOption)panelDispOpt;
                deckData = option.selectedDeck;
                break;
            case CHARA_LIST_TYPE.F_GROUPSET:
                var option2 = (CharaFormationSetGroupListPanelDisplayOption)panelDispOpt;
                deckData = option2.selectedDeck;
                break;
        }
        if (deckData.isMain == false)
        {
            Cache.charaSynthesisData.isFormationSetFlg = true;
        }
        AppMgrs.scene.BackPanel();
    }

    #endregion

    /// <summary>
    ///  アイドルタブタップ時イベント
    /// </summary>
    public void OnTapIdolButton()
    {
        // Tab switches are ignored while isProcess is set or when the tab is already shown.
        // Otherwise the scroll value of the tab being left is saved, the tab is switched and the
        // list rebuilt, and the new tab's saved scroll is restored.
        if (isProcess == true)
        {
            return;
        }
        if (tabType == APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL)
        {
            return;
        }

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        //現在のスクロール位置を保持
        currentTabButton.scrollValue = dataListView.GetScrollValue();

        // Unselected runs before tabType changes and Selected after, as in ViewActionWillApper.
        currentTabButton.Unselected();
        tabType = APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL;
        currentTabButton.Selected();

        UpdateSortOrder(currentTabButton.isSortOrder);

        dataListView.InitSetting(PREFAB_PATH.PARTS.CHARA.CHARA_LIST_VIEW, CharaDataViewInitAction, grid);

        CharaSortParam param = default(CharaSortParam);
        param.priorityType = currentTabButton.prioritySortType;
        param.sortType = currentTabButton.sortType;
        param.filterType = currentTabButton.filterType;
        param.charaFilterIds = currentTabButton.charaFilterIds;
        param.skillSortTypes = currentTabButton.skillSortTypes;
        SortCharaList(param);
        // The scroll value is restored after SortCharaList. A filter change there resets the
        // position first, and this call then sets the stored value.
        dataListView.SetScrollValue(currentTabButton.scrollValue);
    }

    /// <summary>
    /// 合成素材タブタップ時イベント
    /// </summary>
    public void OnTapMaterialButton()
    {
        if (isProcess == true)
        {
            return;
        }
        if (tabType == APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL)
        {
            return;
        }
        CHARA_LIST_TYPE listType = charaListDispOpt.charaListType;
        // The move-to-storage mode refuses the material tab with a message before any state
        // changes.
        if (listType.Equals(CHARA_LIST_TYPE.MOVE_TO_STORAGE))
        {
            DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.CHARA.PUDDING_CANNOT_MOVE_TO_STORAGE);
            return;
        }

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        //現在のスクロール位置を保持
        currentTabButton.scrollValue = dataListView.GetScrollValue();

        currentTabButton.Unselected();
        tabType = APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL;
        currentTabButton.Selected();

        UpdateSortOrder(currentTabButton.isSortOrder);

        dataListView.InitSetting(PREFAB_PATH.PARTS.CHARA.CHARA_LIST_VIEW, CharaDataViewInitAction, grid);

        CharaSortParam param = default(CharaSortParam);
        param.priorityType = currentTabButton.prioritySortType;
        param.sortType = currentTabButton.sortType;
        param.filterType = currentTabButton.filterType;
        param.charaFilterIds = currentTabButton.charaFilterIds;
        param.skillSortTypes = currentTabButton.skillSortTypes;

        SortCharaList(param);
        dataListView.SetScrollValue(currentTabButton.scrollValue);
    }

    /// <summary>
    /// 属性ソート表示の更新
    /// </summary>
    private void UpdateAttribute()
    {
        // The target attribute's numeric value is converted to MAIN_ATTRIBUTE. Its three sprite
        // names in SORT_ATTRIBUTE_COLOR fill the left, center and right indicator sprites in
        // order.
        var attribute = UtilComponent.ConvertEnumVaule<APP_DEFINE.GALLERY.MAIN_ATTRIBUTE>((int)currentTabButton.targetAttribute);
        UtilComponent.SetSprite(spAttributeSortLeft, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[attribute][0]);
        UtilComponent.SetSprite(spAttributeSortCenter, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[attribute][1]);
        UtilComponent.SetSprite(spAttributeSortRight, APP_DEFINE.COLOR.SORT_ATTRIBUTE_COLOR[attribute][2]);
    }

    /// <summary>
    /// 並び替え矢印表示の更新
    /// </summary>
    /// <param name="isSortOrder"></param>
    private void UpdateSortOrder(bool isSortOrder)
    {
        if (isSortOrder == true)
        {
            // A scale of (1, 1, 1) draws the arrow as authored.
            arrowSortOrderObj.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            // Negating both x and y turns the arrow by 180 degrees in its plane; z stays 1.
            arrowSortOrderObj.transform.localScale = new Vector3(-1, -1, 1);
        }
    }

    /// <summary>
    /// 上限更新(保管庫OR通常)
    /// </summary>
    private void UpdateStorageMax()
    {
        // Recomputes tab limits with the same rule as FilterCharaList but passes only the limit to
        // Modify, without recounting. OverModal's storage-expansion dialog triggers it.
        foreach (var item in tabButtons)
        {
            var cardType = UtilComponent.ConvertEnumVaule<APP_DEFINE.SORT.CARD_TAB_TYPE>(item.Key);
            var limit = 0;

            switch (cardType)
            {
                case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
                    limit = Cache.user.param.charaMaxCount;
                    break;
                case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
                    limit = Cache.user.param.materialStorageMax;
                    break;
            }
            if (isStorage == true)
            {
                limit = Cache.user.param.charaStorageMax;
            }

            item.Value.Modify(limit);
        }
    }

    /// <summary>
    /// お知らせの有効・無効チェック
    /// </summary>
    private void CheckActivateNotice()
    {
        // The empty-storage notice is shown only in storage mode when the storage count is 0. The
        // image loads by the same name ViewActionPrep queued.
        var check = isStorage == true && Cache.user.charaStorageCount.Equals(0);
        UtilComponent.SetActive(imgKinakoNotice, check);
        if (check)
        {
            imgKinakoNotice.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.CHARA_STORAGE_EMPTY]);
        }
    }

    /// <summary>
    /// Switches between the roster and the storage list. If the previous panel was the other list,
    /// it sets the force flag and goes back, so ViewActionWillApper re-initialises the tabs there.
    /// Otherwise it opens the other list as a new page.
    /// </summary>
    public void OnTapTransition()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        CHARA_LIST_TYPE listType = charaListDispOpt.charaListType;
        if (listType.Equals(CHARA_LIST_TYPE.STORAGE_LIST))
        {
            if (charaListDispOpt.prevPanelListType.Equals(CHARA_LIST_TYPE.LIST))
            {
                Cache.kvsLocal.SetForceInitCharaListButton(1);
                AppMgrs.scene.BackPanel();
            }
            else
            {
                AppMgrs.page.Next(new CharaListPanelDisplayOption(CHARA_LIST_TYPE.STORAGE_LIST));
            }
            return;
        }
        
        if (charaListDispOpt.charaListType.Equals(CHARA_LIST_TYPE.LIST))
        {
            if (charaListDispOpt.prevPanelListType.Equals(CHARA_LIST_TYPE.STORAGE_LIST))
            {
                Cache.kvsLocal.SetForceInitCharaListButton(1);
                AppMgrs.scene.BackPanel();
            }
            else
            {
                AppMgrs.page.Next(new CharaStorageListPanelDisplayOption(CHARA_LIST_TYPE.LIST));
            }
            return;
        }
    }

    public void OnTapMove()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        CHARA_LIST_TYPE listType = charaListDispOpt.charaListType;
        if (listType.Equals(CHARA_LIST_TYPE.STORAGE_LIST))
        {
            // An empty storage only produces a message. When the roster is over its count,
            // OverModal opens instead of the move panel.
            if (Cache.user.charaStorageCount.Equals(0))
            {
                DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.CHARA.NOTICE_STORAGE_EMPTY);
                return;
            }
            // Moving into the roster is blocked while Cache.user reports it over its character
            // count.
            if (Cache.user.isOverCharaCount)
            {
                OverModal();
                return;
            }
            AppMgrs.page.Next(new CharaStorageMoveToListPanelDisplayOption());
            return;
        }

        if (charaListDispOpt.charaListType.Equals(CHARA_LIST_TYPE.LIST))
        {
            // Moving into storage is blocked while Cache.user reports the storage over its limit.
            if (Cache.user.isOverCharaStorage)
            {
                OverModal();
                return;
            }
            AppMgrs.page.Next(new CharaStorageMoveToStoragePanelDisplayOption());
            return;
        }
    }

    public override void OnBack()
    {
        // Back is ignored while isProcess is set. The two plain list modes go to the character
        // page with scene.Next; every other mode uses the base class's back handling.
        if (isProcess == true)
        {
            return;
        }
        CHARA_LIST_TYPE listType = charaListDispOpt.charaListType;
        if (listType.Equals(CHARA_LIST_TYPE.LIST)||charaListDispOpt.charaListType.Equals(CHARA_LIST_TYPE.STORAGE_LIST))
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
            AppMgrs.scene.Next(new CharaPageDisplayOption());
        }
        else
        {
            base.OnBack();
        }
    }
}
