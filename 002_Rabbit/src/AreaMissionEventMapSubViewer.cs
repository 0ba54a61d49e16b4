/*
 * Drives the area-mission event map screen, a horizontally paged list of area views. Init places
 * the list at the selected area, sets up each area view from master data, works out whether the
 * hidden area is revealed, and fills the event-period, owned-item and mission-progress labels; the
 * order matters because each step reads what the previous one set. A trigger callback updates
 * selectAreaNo as areas pass the center, and the title, arrow covers and isProcess all read that
 * value. Button handlers return early while isProcess is true, which stays true while managers,
 * area or map views, modals or the staged animations are busy. StartAnimation runs a fixed chain
 * of coroutines (mission-clear rewards, boss appearance, all-clear, new-map opening) that scroll
 * the list through AreaCenterOnChild and coordinate through the shared isModalOpen and
 * isPlayClearAnim flags with the reward-modal chain.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// エリアエリアミッションイベントメインサブビュアー
/// </summary>
public class AreaMissionEventMapSubViewer : ContentsBehaviour {
    /// <summary>エリアスクロールビューの1つあたりの横幅</summary>
    private const int DISPLAY_WIDTH = 1140;

    // ラベルフォーマット.
    [Header("Labelformat")]
    /// <summary>イベントターム</summary>
    public UILabel lblEventTarm = null;
    /// <summary>開催期間フォーマット</summary>
    public string strFormatEventDate = string.Empty;
    /// <summary>開催ターム文言</summary>
    public string strFormatEventTarm = string.Empty;

    /// <summary>クリア</summary>
    public UILabel lblMissionProgress = null;
    /// <summary>クリアフォーマット</summary>
    public string strFormatEventMissionProgress = string.Empty;

    // 共通(小).
    [Header("Common")]
    /// <summary>ベースストーン</summary>
    public EventItemDataView baseEventItemPrefab = null;
    /// <summary>ストーン</summary>
    public UIGrid gridEventItems = null;
    /// <summary>イベント終了マスク</summary>
    public GameObject eventEndMask = null;
    /// <summary>ボタンTween</summary>
    public UITweener[] twButtons = null;
    /// <summary>イベント詳細ボタンコールバック</summary>
    public Action<int> eventDetailButtonCb;

    // MainContent(中央(大)).
    [Header("MainContent")]
    /// <summary>springPanel</summary>
    public SpringPanel springPanel = null;
    /// <summary>遷移先エリアリスト</summary>
    public List<AreaMissionEventAreaDataView> areaDataViewList = null;
    /// <summary>エリア名ラベル</summary>
    public UILabel lblAreaTitle = null;

    /// <summary>Rootオブジェクト、行き先エリア変更がされたら移行先のDataViewにPositionを変更します。</summary>
    public UICenterOnChild AreaCenterOnChild = null;

    /// <summary>ページ表示カバー</summary>
    public GameObject displayCover = null;

    /// <summary>矢印カバーleft</summary>
    public GameObject leftArrowCover = null;

    /// <summary>矢印カバーright</summary>
    public GameObject rightArrowCover = null;

    /// <summary>クリアアニメーションコントローラ</summary>
    public MissionEventStageClearAnimController clearAnimCtrl = null;

    /// <summary>ボス出現アニメーション</summary>
    public MissionEventBossTitleAnimationModalController bossAppearAnimCtrl = null;

    /// <summary>イベントID</summary>
    private int eventId = 0;
    /// <summary>イベントオープンフラグ</summary>
    private bool isEventOpen = false;
    /// <summary>表示アイテムの辞書</summary>
    private IDictionary<int, EventItemDataView> instanceItemDict = null;
    /// <summary>エリアエリアミッションイベント情報</summary>
    private AreaMissionEventTopApiData eventApiData = null;
    /// <summary>選択されたエリアNo</summary>
    private int selectAreaNo = 0;
    /// <summary>最終開放ゲート番号</summary>
    private int openGateNo = 0;
    /// <summary>アニメーション実行フラグ</summary>
    private bool isPlayAnimation = false;
    /// <summary>最後のゲートが開放されているかのフラグ</summary>
    private bool isOpenHideArea = false;
    /// <summary>モーダル表示中フラグ</summary>
    private bool isModalOpen = false;
    /// <summary>クリアアニメーション実行中フラグ</summary>
    private bool isPlayClearAnim = false;
    /// <summary>モーダルプレハブ</summary>
    private ModalController modalPrefab = null;

    /// <summary>ミッションを選択してください時のメッセージ</summary>
    public string strFormatMissionNotSelect = "ミッションを選択してください！";


    /// <summary> ContentsBehaviour isProcess オーバーライド </summary>
    public override bool isProcess {
        // Busy state combines the base class, the app and asset-bundle managers, and this viewer's
        // own animation and modal flags, so a single check covers every input handler.
        get {
            // 基底クラスが true の場合.
            if (base.isProcess || AppMgrs.access.isProcess || AppMgrs.assettBndle.isProcess) {
                return true;
            }

            // Looks up the master area entry stored under selectAreaNo and turns its 1-based
            // areaNo into a 0-based areaDataViewList index, e.g. areaNo 3 gives index 2, so only
            // the currently shown area's map views are polled.
            int index = Cache.mst.eventMissionAreaData[eventId][selectAreaNo].areaNo - 1;
            // A running staged sequence, an open reward modal, any busy area view, a busy map view
            // in the shown area, or an area-clear animation each keep the viewer busy.
            if (isPlayAnimation || isModalOpen || CheckPlayAreaAnimation() || CheckPlayAnimasionInArea(index) || isPlayClearAnim) {
                return true;
            }

            return false;
        }
    }

    ////////////////////////////////////////////////////////////
    #region 入り口、ゲート選択系
    ////////////////////////////////////////////////////////////
    /// <summary>
    /// 入り口、ゲート開閉確認
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        // Unity calls this when a collider enters this object's trigger; colliders without an area
        // view component are ignored.
        AreaMissionEventAreaDataView areaView = col.GetComponent<AreaMissionEventAreaDataView>();
        if(areaView == null) {
            return;
        }
        // The entering area's areaNo becomes the current selection; the title label, the arrow
        // covers and later arrow moves all depend on it.
        selectAreaNo = areaView.mAreaData.areaNo;

        UtilComponent.SetLabel(lblAreaTitle, areaView.areaName);

        // Arrow covers are recomputed on every area change so the edge pages always block arrows
        // that would leave the list.
        OnCheckArrow();
    }

    /// <summary>
    /// 終端の場合は矢印が機能しないようにする
    /// </summary>
    private void OnCheckArrow()
    {
        // Area 1 is the leftmost page, so being on it disables the left arrow.
        bool isLeft = selectAreaNo == 1;
        // While the hidden area is still closed, one fewer page counts toward the right edge, e.g.
        // 5 views with the hidden area closed give cnt 4, so area 4 already covers the right
        // arrow; once it opens, only area 5 does.
        int cnt = areaDataViewList.Count;
        if(!isOpenHideArea) {
            cnt -= 1;
        }
        bool isRight = (selectAreaNo >= cnt);

        // An active cover sits over its arrow and blocks it, so covers are shown only on the edge
        // pages.
        UtilComponent.SetActive(leftArrowCover, isLeft);
        UtilComponent.SetActive(rightArrowCover, isRight);
    }
    #endregion // NOTE: 入り口、ゲート選択系
    ////////////////////////////////////////////////////////////

    ////////////////////////////////////////////////////////////
    #region 初期化
    ////////////////////////////////////////////////////////////
    public void Init(int eventId, AreaMissionEventTopApiData eventApiData)
    {
        // The display cover blocks touches during setup; a later step such as EndArrow, the end of
        // the staged animation or an aborted start hides it again.
        UtilComponent.SetActive(displayCover, true);

        this.eventId = eventId;
        this.eventApiData = eventApiData;
        // The gate index stored per event on the user side is the baseline that the animation
        // steps compare area ids against to detect newly reached areas; it is refreshed after each
        // staged run.
        openGateNo = Cache.kvsUser.GetLastActionGateIndex(this.eventId);

        // The API's selectAreaId is used as the key into the master area table, and that entry's
        // areaNo decides the starting page.
        MstEventMissionAreaData movingAreaData = Cache.mst.eventMissionAreaData[this.eventId][this.eventApiData.selectAreaId];
        // The list is positioned before the area views are initialized, so the first visible page
        // is already the selected area.
        CreateAreaViewPosition(movingAreaData.areaNo);

        // Must run before SetEventInfo, which reads mAreaData and mapDataViewList from these
        // views; SetEventInfo in turn sets isOpenHideArea, which SetMissionProgress reads.
        CreateAreaDataViews();

        SetEventInfo();

        SetMissionProgress();
    }

    /// <summary>
    /// イベント情報の設定
    /// </summary>
    private void SetEventInfo()
    {
        // 表示エリアの設定.
        MstEventMissionAreaData hideAreaData = null;
        // Only the first area flagged isHideArea in enumeration order is treated as the hidden
        // area.
        IDictionary<int, MstEventMissionAreaData> dicAreaData = Cache.mst.eventMissionAreaData[eventId];
        foreach(KeyValuePair<int, MstEventMissionAreaData> kvp in dicAreaData) {
            if(!kvp.Value.isHideArea) {
                continue;
            }
            hideAreaData = kvp.Value;
            break;
        }
        if(hideAreaData != null) {
            bool isMissionClear = false;
            AreaMissionEventAreaDataView hideAreaView = null;
            for(int areaCnt = 0; areaCnt < areaDataViewList.Count; ++areaCnt) {
                // Matches the view whose areaId is one less than the hidden area's, i.e. the area
                // just before it; e.g. hidden areaId 6 picks the view with areaId 5. If several
                // views match, the last one wins.
                if(areaDataViewList[areaCnt].mAreaData.areaId != hideAreaData.areaId - 1) {
                    continue;
                }
                hideAreaView = areaDataViewList[areaCnt];
            }

            if(hideAreaView != null) {
                // The last map view of that preceding area decides whether the hidden area can
                // open.
                AreaMissionEventMapDataView mapView = hideAreaView.mapDataViewList[hideAreaView.mapDataViewList.Count - 1];
                // User content for that map, indexed by area id and then map id from the API data.
                IDictionary<int, UserEventAreaMissionContentData> dicContentData = eventApiData.userContentDataDict[hideAreaView.mAreaData.areaId][mapView.mMapData.mapId];
                foreach(KeyValuePair<int, UserEventAreaMissionContentData> kvp in dicContentData) {
                    // isMissionClear becomes true if any mission in that final map is cleared.
                    if(kvp.Value.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR) {
                        continue;
                    }
                    isMissionClear = true;
                }

                int missionClearCount = 0;
                // Counts cleared missions across the whole event, not just this area.
                foreach(KeyValuePair<int, UserEventAreaMissionContentData> kvp in eventApiData.userEventMission) {
                    if(kvp.Value.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR) {
                        continue;
                    }
                    ++missionClearCount;
                }

                // Both conditions are needed, e.g. with clearMissionCount 20, a player with 22
                // clears and one clear in the final map sees the hidden area, while 19 clears
                // keeps it closed.
                isOpenHideArea = (isMissionClear && hideAreaData.clearMissionCount <= missionClearCount);
            }
        }
        // Runs even when no hidden area exists; isOpenHideArea then keeps its current value, which
        // starts as false.
        HideAreaView();

        // 開催期間の設定.
        MstEventData eventData = Cache.mst.mstEventData[eventId];
        // Both dates use the inspector format string, and strFormatEventTarm receives them as {0}
        // open and {1} close.
        string openTime = eventData.openDate.ToString(this.strFormatEventDate);
        string closeTime = eventData.closeDate.ToString(this.strFormatEventDate);

        UtilComponent.SetLabel(lblEventTarm, string.Format(strFormatEventTarm, openTime, closeTime));

        // イベント開催期間中かチェック.
        isEventOpen = AppDateTime.IsWithIn(eventData.openDate, eventData.closeDate);

        // The end mask shows outside the event period; isEventOpen also makes OnPushEventLiveBase
        // return without doing anything.
        UtilComponent.SetActive(eventEndMask, !isEventOpen);

        CreateUserItem();
    }

    /// <summary>
    /// 表示エリアセット
    /// </summary>
    private void HideAreaView()
    {
        // Each area view decides its own visibility from the flag.
        for(int index = 0; index < areaDataViewList.Count; ++index) {
            areaDataViewList[index].CheckHideArea(isOpenHideArea);
        }
    }

    /// <summary>
    /// 所持アイテムのビュー生成
    /// </summary>
    private void CreateUserItem()
    {
        // Without a template prefab no item views are built, and ApplyEventItemData then has
        // nothing to update.
        if(baseEventItemPrefab == null) {
            return;
        }

        // The template itself stays hidden; only its clones are activated below.
        UtilComponent.SetActive(baseEventItemPrefab, false);

        IDictionary<int, MstEventItemData> eventItems = Cache.mst.GetEventItemFromEventId(eventId);
        // The dictionary survives between calls, so a repeated call reuses the view already made
        // for an itemId instead of instantiating a duplicate.
        if(instanceItemDict == null) {
            instanceItemDict = new Dictionary<int, EventItemDataView>();
        }
        foreach(KeyValuePair<int, MstEventItemData> kvp in eventItems) {
            EventItemDataView instObj = null;
            if(instanceItemDict.ContainsKey(kvp.Value.itemId)) {
                instObj = instanceItemDict[kvp.Value.itemId];
            } else {
                instObj = GameObject.Instantiate(baseEventItemPrefab);
                instanceItemDict[kvp.Value.itemId] = instObj;
            }

            // Each view is placed under the grid so the Reposition call at the end lays them all
            // out together.
            instObj.transform.ReParentTransform(gridEventItems.transform);

            MstEventItemData eventItem = kvp.Value;
            // Items the user does not own are initialized with null ownership data.
            if(Cache.user.eventItemHaving.ContainsKey(eventItem.itemId)) {
                instObj.InitEvnetItemData(eventItem, Cache.user.eventItemHaving[kvp.Value.itemId]);
            } else {
                instObj.InitEvnetItemData(eventItem, null);
            }
            UtilComponent.SetActive(instObj, true);
        }

        // Layout runs once, after every item view has been activated.
        gridEventItems.Reposition();
    }

    /// <summary>
    /// ユーザーのイベントストーンの設定なし
    /// </summary>
    public void ApplyEventItemData()
    {
        // Before CreateUserItem has built any views there is nothing to update.
        if(instanceItemDict == null || instanceItemDict.Count == 0) {
            return;
        }

        ICollection<UserEventItemData> userItemData = Cache.user.eventItemHaving.Values;
        foreach(UserEventItemData kvp in userItemData) {
            // Every owned item is expected to already have a view from CreateUserItem; the
            // dictionary indexer throws KeyNotFoundException for an itemId that has none.
            EventItemDataView obj = instanceItemDict[kvp.itemId];
            obj.SetCount(kvp.itemCount);
        }
    }

    /// <summary>
    /// クリア状況
    /// </summary>
    private void SetMissionProgress()
    {
        // 全体のミッション数を取得
        int count = Cache.mst.eventMissionContentData[eventId].Count;
        // hideCount totals the master missions that belong to hidden areas.
        int hideCount = 0;

        //　表示されていないエリアのカウントをとる
        foreach(KeyValuePair<int, Dictionary<int, Dictionary<int, UserEventAreaMissionContentData>>> areaKvp in eventApiData.userContentDataDict) {
            // Keys of userContentDataDict are used as area ids into the master area table.
            MstEventMissionAreaData areaData = Cache.mst.eventMissionAreaData[eventId][areaKvp.Key];
            if(!areaData.isHideArea) {
                continue;
            }

            // Walks every map of the event, keeps those in this hidden area, then counts the
            // master missions of each kept map.
            IDictionary<int, MstEventMissionMapData> mapDataDict = Cache.mst.eventMissionMapData[eventId];
            foreach(KeyValuePair<int, MstEventMissionMapData> mapKvp in mapDataDict) {
                // 違うエリアならすっぱ抜く.
                if(mapKvp.Value.areaId != areaData.areaId) {
                    continue;
                }

                IDictionary<int, MstEventMissionContentData> contentDataDict = Cache.mst.eventMissionContentData[eventId];
                foreach(KeyValuePair<int, MstEventMissionContentData> contentKvp in contentDataDict) {
                    if(contentKvp.Value.mapId != mapKvp.Value.mapId) {
                        continue;
                    }
                    ++hideCount;
                }
            }
        }

        // While the hidden area is closed its missions drop out of the total, e.g. 60 missions
        // with 10 hidden show as x/50 until it opens.
        if(!isOpenHideArea) {
            count -= hideCount;
        }

        // クリア数を取得
        int clearCount = 0;
        // Cleared missions are counted over all user missions, hidden areas included.
        foreach(KeyValuePair<int, UserEventAreaMissionContentData> kvp in eventApiData.userEventMission) {
            if(kvp.Value.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR) {
                continue;
            }
            ++clearCount;
        }
        // strFormatEventMissionProgress receives {0} cleared and {1} total.
        UtilComponent.SetLabel(lblMissionProgress, string.Format(strFormatEventMissionProgress, clearCount, count));
    }

    /// <summary>
    /// エリアの生成
    /// </summary>
    private void CreateAreaDataViews()
    {
        // Pairs views with master areas in dictionary enumeration order; areas beyond the number
        // of views are skipped, and views beyond the number of areas are left uninitialized.
        int areaViewCount = 0;
        IDictionary<int, MstEventMissionAreaData> eventMissionArea = Cache.mst.eventMissionAreaData[eventId];
        foreach(KeyValuePair<int, MstEventMissionAreaData> kvp in eventMissionArea) {
            if(areaDataViewList.Count <= areaViewCount) {
                break;
            }
            areaDataViewList[areaViewCount].Init(kvp.Value, eventApiData);
            // Each view gets its data through Init first and is then told it is appearing.
            areaDataViewList[areaViewCount].ViewWillApper(null);
            ++areaViewCount;
        }
    }

    /// <summary>
    /// ボタンコールバックのセット
    /// </summary>
    public void SetDetailButton(Action<int> eventDetailButtonCb)
    {
        // OnPushEventDetail invokes this callback, so it has to be assigned before the detail
        // button is pressed.
        this.eventDetailButtonCb = eventDetailButtonCb;
    }
    #endregion // NOTE: 初期化

    ////////////////////////////////////////////////////////////
    #region テスト用View位置の設定
    ////////////////////////////////////////////////////////////
    /// <summary>
    /// 指定エリアの初期位置を決めます
    /// </summary>
    /// <param name="areaNo"></param>
    public void CreateAreaViewPosition(int areaNo)
    {
        // Each page is DISPLAY_WIDTH wide and later areas lie further left, e.g. area 1 gives 0
        // and area 3 gives -2280.
        float pos = (areaNo - 1) * DISPLAY_WIDTH * -1;
        // The offset is added to the current x, so the move is relative and repeated calls
        // accumulate; y is kept and z is set to 0.
        Vector3 movePosition = new Vector3(AreaCenterOnChild.transform.localPosition.x + pos, AreaCenterOnChild.transform.localPosition.y, 0);
        AreaCenterOnChild.transform.localPosition = movePosition;
    }

    /// <summary>
    /// CenterOnChildのちょうどよさで開始時のリストを行くべきエリアのいちにいったん固定する
    /// </summary>
    public void InitCenterOnChild()
    {
        // Centering is enabled for exactly one frame so the list snaps to the nearest area, then
        // disabled so it stops pulling against manual scrolling.
        AreaCenterOnChild.enabled = true;
        CallbackWaitForFrame(delegate {
            AreaCenterOnChild.enabled = false;
        }, 1);
    }
    #endregion // NOTE: テスト用View位置の設定

    ////////////////////////////////////////////////////////////
    #region Callback
    ////////////////////////////////////////////////////////////
    /// <summary>
    /// スタート演出のためページのキャッシュをひとまず破棄
    /// </summary>
    public void OnPushEventLiveBase()
    {
        // Ignored while busy or outside the event period.
        if(isProcess || !isEventOpen) {
            return;
        }
        UtilComponent.SetActive(displayCover, true);
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // Every early return below hides the cover again and decrements the process count (one
        // path only when isProcess is still true); the successful path leaves both to the page
        // transition.
        ProcessIncrement();

        // contentAreaMapIds is created empty here and passed as is to the music display options
        // and the stage info.
        int selectContentId = 0;
        Dictionary<int, int> contentAreaMapIds = new Dictionary<int, int>();
        // 0はどれも初期状態・初めての時はどのヒストリもいらない。
        foreach(var kvpMap in eventApiData.userContentDataDict[eventApiData.selectAreaId]) {
            foreach(var kvpContent in kvpMap.Value) {
                // Only a mission that is both selected and ACTIVE counts; if several qualify, the
                // last one enumerated wins.
                if(kvpContent.Value.isSelect && kvpContent.Value.missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE) {
                    selectContentId = kvpContent.Key;
                }
            }
        }

        // どのミッションも選択されていなかった場合は何らかの遷移を起こす
        if(selectContentId == 0) {
            // isEventOver becomes true when any area and map already past its open date still has
            // a non-cleared mission; the player is then asked to pick a mission and the start is
            // aborted. When every opened mission is cleared, the code falls through to the
            // transition with no stage.
            bool isEventOver = false;
            foreach(var kvpArea in eventApiData.userContentDataDict) {
                MstEventMissionAreaData areaData = Cache.mst.eventMissionAreaData[eventId][kvpArea.Key];
                // Areas and maps whose open date is still in the future are skipped.
                if(AppDateTime.IsFuture(areaData.openDate)) {
                    continue;
                }
                foreach(var kvpMap in kvpArea.Value) {
                    MstEventMissionMapData mapData = Cache.mst.eventMissionMapData[eventId][kvpMap.Key];
                    if(AppDateTime.IsFuture(mapData.openDate)) {
                        continue;
                    }
                    foreach(var kvpContent in kvpMap.Value) {
                        UserEventAreaMissionContentData contentData = kvpContent.Value;
                        if(contentData.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR) {
                            isEventOver = true;
                        }
                    }
                }
            }

            if(isEventOver) {
                MissionNotSelect();
                // The decrement runs only while isProcess still reports true.
                if(isProcess) {
                    ProcessDecrement();
                }
                UtilComponent.SetActive(displayCover, false);
                return;
            }
        }

        // The page option always comes first, followed by the map panel; the music panel and
        // friend-select panel are appended depending on the selected content.
        EventDisplayOption pageDispOpt = new EventDisplayOption(eventId);
        List<PanelDisplayOption> dispOptions = new List<PanelDisplayOption>();
        AreaMissionEventMapPanelDisplayOption mapPanelDispOpt = new AreaMissionEventMapPanelDisplayOption(eventId);
        dispOptions.Add(mapPanelDispOpt);

        MstEventStageData mstEventStageData = null;
        if(selectContentId != 0) {
            MstEventMissionContentData contentData = Cache.mst.eventMissionContentData[eventId][selectContentId];

            // The stage always comes from the content's first stage id.
            mstEventStageData = Cache.mst.GetMstEventStageDataOne(contentData.stageIds[0]);

            AreaMissionEventMusicDisplayOption musicPanelDispOpt = new AreaMissionEventMusicDisplayOption(eventId, contentAreaMapIds, mstEventStageData);
            dispOptions.Add(musicPanelDispOpt);

            // The HP check, character-count check, stage setup and friend-select panel apply only
            // to content with a single valid stage id; content with more stages goes straight to
            // the transition with just the music panel added.
            if(contentData.stageIds.Count <= 1 && contentData.stageIds[0] != -1 && mstEventStageData != null) {
                // HPが足りていなければHP回復モールを表示
                bool isCureUserHP = false;
                if(mstEventStageData != null) {
                    // When this returns false the start is abandoned; the passed callback routes
                    // to ApiSuccessLifeCure, whose message modal calls OnPushEventLiveBase again
                    // from its DONE button.
                    isCureUserHP = UserParamDataView.isLostHpValid(mstEventStageData.lost_hp,
                        AppMgrs.scene.headerCtrl.userParamData.getCurrentHp,
                        () => ApiSuccessLifeCure(null, null));
                    if(!isCureUserHP) {
                        ProcessDecrement();
                        UtilComponent.SetActive(displayCover, false);
                        return;
                    }
                }

                // Having too many characters shows the over-count modal and cancels the start.
                if(Cache.user.isOverCharaCount) {
                    ModalDisplayOption dispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.CHARA_OVER_MODAL);
                    AppMgrs.scene.ShowModal(dispOpt);
                    ProcessDecrement();
                    UtilComponent.SetActive(displayCover, false);
                    return;
                }

                // Stage, stage group, ratio data and stage kind are handed to MusicInterface
                // before any panel changes, so the live setup is ready when the transition opens.
                MstEventStageRatioData mstRatioData = Cache.mst.GetEventStageRatioData(mstEventStageData.eventId, mstEventStageData.stage_id);
                MusicInterface.Instance.SetAreaMissionEventStageInfo(mstEventStageData,
                    Cache.mst.eventStageGroup[mstEventStageData.stage_group_id],
                    contentAreaMapIds,
                    mstRatioData,
                    APP_DEFINE.LIVE.STAGE_KIND.EVENT);

                LiveFriendSelectPanelDisplayOption lfsPanelDispOpt = new LiveFriendSelectPanelDisplayOption();
                dispOptions.Add(lfsPanelDispOpt);
            }
        } else {
            // Without a selected content the music panel is still shown, with a null stage.
            AreaMissionEventMusicDisplayOption otherMusicPanelDispOpt = new AreaMissionEventMusicDisplayOption(eventId, contentAreaMapIds, mstEventStageData);
            dispOptions.Add(otherMusicPanelDispOpt);
        }

        // Inside the transition-open callback the BGM stops, the panels are switched in one
        // NextMulti call, and the transition is then closed.
        AppMgrs.page.Transitioner.Open(() => {
            AppMgrs.audio.StopBgm();
            AppMgrs.scene.NextMulti(pageDispOpt, dispOptions.ToArray(), true);
            AppMgrs.page.Transitioner.Close(null);
        });
    }

    /// <summary>
    /// ミッション未選択
    /// </summary>
    private void MissionNotSelect()
    {
        // Shows the inspector-set prompt in the generic message modal.
        ModalDisplayOption disOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
        disOpt.option["message"] = this.strFormatMissionNotSelect;

        AppMgrs.scene.ShowModal(disOpt);
    }

    /// <summary>
    /// 矢印
    /// </summary>
    /// <param name="transform"></param>
    public void OnArrow(Transform transform)
    {
        if(isProcess) {
            return;
        }
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        // The arrow's local x sign picks the direction, +1 for right and -1 for left; selectAreaNo
        // + val - 1 turns the 1-based area into a 0-based index, e.g. area 3 moving right centers
        // index 3, which is area 4. The edge covers stop presses that would go past either end.
        int val = -1;
        if(transform.localPosition.x > 0f) {
            val = +1;
        }

        UtilComponent.SetActive(displayCover, true);

        AreaCenterOnChild.enabled = true;
        AreaCenterOnChild.CenterOn(areaDataViewList[selectAreaNo + val - 1].transform);
        // After 0.3 s EndArrow turns centering off again.
        CallbackWaitForSeconds(EndArrow, 0.3f);
    }

    /// <summary>
    /// 矢印アニメーション終了後
    /// </summary>
    private void EndArrow()
    {
        // Centering is switched off so it does not pull against later drags; the cover stays up if
        // the staged animation is still running.
        AreaCenterOnChild.enabled = false;
        if(!isPlayAnimation) {
            UtilComponent.SetActive(displayCover, false);
        }
    }

    /// <summary>
    /// ストーン交換ボタン押下
    /// </summary>
    public void OnExchange()
    {
        if(isProcess) {
            return;
        }

        // Exchange is handled by the current panel, and only when it is an
        // EventPanelControllerBase.
        if(AppMgrs.page.CurrentPanel != null) {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
            EventPanelControllerBase panelEve = AppMgrs.page.CurrentPanel as EventPanelControllerBase;
            // Unity's object bool conversion is false for a null or destroyed component, so
            // non-event panels are skipped.
            if(panelEve) {
                panelEve.OnExchange();
            }
        }
    }

    /// <summary>
    /// 報酬ボタン押下
    /// </summary>
    public void OnRewardCheckModal()
    {
        if(isProcess) {
            return;
        }
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // The reward modal gets the current area, the hidden-area state and the API data; its
        // prefab comes from the event-specific bundle whose name is formatted with eventId.
        AreaMissionEventRewardCheckModalDisplayOption modalDispOpt = new AreaMissionEventRewardCheckModalDisplayOption(eventId, selectAreaNo, isOpenHideArea, eventApiData);

        string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, eventId);
        string prefabName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_AREA_MISSION_CHECK_REWARD_MODAL;
        AppMgrs.scene.ShowModalWithPrefab(modalDispOpt, bundleName, prefabName, false, false);
    }

    /// <summary>
    /// ボタンチーェ
    /// </summary>
    public void InitButtons()
    {
        // Resets the button tweens through the current event panel; nothing happens when another
        // kind of panel is current.
        if(AppMgrs.page.CurrentPanel != null) {
            EventPanelControllerBase panelEve = AppMgrs.page.CurrentPanel as EventPanelControllerBase;
            if(panelEve) {
                panelEve.ResetTweens(twButtons);
            }
        }
    }

    /// <summary>
    /// イベント詳細ボタン押下
    /// </summary>
    public void OnPushEventDetail()
    {
        if(isProcess) {
            return;
        }
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        // Invokes the callback set by SetDetailButton with the value 1.
        eventDetailButtonCb(1);
    }

    /// <summary>
    /// ライフ回復API成功
    /// </summary>
    /// <param name="access"></param>
    /// <param name="resultData"></param>
    private void ApiSuccessLifeCure(ServerAccess access, AppData resultData)
    {
        // サマリー記録.
        APP_DEFINE.METAPS.TrackSpendStone(
            APP_DEFINE.METAPS.SUBCATEGORY_SPEND_CURE_HP,
            APP_DEFINE.SHOP.needCurePurchase
            );

        // After the HP-recovery spend is recorded, a message modal confirms the recovery.
        ModalDisplayOption option = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
        if(option == null) {
            return;
        }

        option.option["message"] = MESSAGE_DEFINE.MODAL.SHOP_CURE_LIFE;

        // Pressing DONE retries the live start from the beginning, which runs the HP check again.
        option.action[BTN_TYPE.DONE] = new ModalBtnOption(BTN_TYPE.DONE, () => {
            OnPushEventLiveBase();
        });

        AppMgrs.scene.ShowModal(option);
    }
    #endregion // NOTE: Callback

    #region NOTE: アニメーション制御
    /// <summary>
    /// ミッションクリア報酬アニメーション樋
    /// </summary>
    public void StartAnimation()
    {
        // Public entry point; the whole staged sequence runs as a coroutine on this behaviour.
        StartCoroutine(StratAnimation());
    }

    /// <summary>
    /// アニメーション開始
    /// </summary>
    private IEnumerator StratAnimation()
    {
        // isPlayAnimation stays true across every step, which keeps isProcess true and stops
        // EndArrow from hiding the cover; the single-frame yields between steps let views and
        // modals update before the next check. The order (mission clear, boss, all-clear, new map)
        // matters because later steps skip themselves on flags the earlier ones have already acted
        // on.
        isPlayAnimation = true;
        yield return null;

        // ミッションが達成されているか.
        yield return StartCoroutine(CheckMissionClearAnimation());
        yield return null;

        // ボスが出現するか.
        yield return StartCoroutine(CheckBossAppearAnimation());
        yield return null;

        // オールクリアアニメーション.
        yield return StartCoroutine(CheckAllMissionClearAnimation());
        yield return null;

        // 新規開放フラグ.
        yield return StartCoroutine(CheckOpenNewMapAnimation());
        yield return null;

        // 通常ミッションオープン.
        eventApiData.ResetFlg();
        // Refreshing the baseline makes the next run compare against the newly stored gate.
        openGateNo = Cache.kvsUser.GetLastActionGateIndex(eventId);

        // 演出完了。
        isPlayAnimation = false;
        // The cover raised by Init or by the arrows is finally lowered here.
        UtilComponent.SetActive(displayCover, false);
    }

    /// <summary>
    /// ミッションクリア報酬アニメーションチェック
    /// </summary>
    private IEnumerator CheckMissionClearAnimation()
    {
        // 報酬演出の遷移先を確認
        int goAreaId = 0;
        // Among active views whose areaId is in the API's area list, the last one that is past its
        // open date and beyond openGateNo becomes the target; e.g. with openGateNo 2 and areas 3
        // and 4 qualifying, the list scrolls toward 3 and then 4, ending on 4.
        for(int areaCnt = 0; areaCnt < areaDataViewList.Count; ++areaCnt) {
            if(!areaDataViewList[areaCnt].isActiveAndEnabled) {
                continue;
            }
            if(!eventApiData.areaIds.Contains(areaDataViewList[areaCnt].mAreaData.areaId)) {
                continue;
            }
            // 開始日を経過したエリアの中で最も進んだエリアを取得
            if(areaDataViewList[areaCnt].mAreaData.isOpenDate && areaDataViewList[areaCnt].mAreaData.areaId > openGateNo) {
                goAreaId = areaDataViewList[areaCnt].mAreaData.areaId;
                if(eventApiData.selectAreaId != goAreaId) {
                    ForcingScrollView(areaDataViewList[areaCnt].mAreaData.areaNo);
                }
            }
        }
        // The wait for the spring panel to finish happens only when a scroll to a different area
        // was actually started.
        if(goAreaId != 0 && eventApiData.selectAreaId != goAreaId) {
            while(springPanel.isActiveAndEnabled) {
                yield return null;
            }
        }
        // Restores the normal spring strength after the slower forced scroll.
        EndForcingScroll();

        // 0-based view index of the area stored under selectAreaNo.
        int displayAreaNo = Cache.mst.eventMissionAreaData[eventId][selectAreaNo].areaNo - 1;
        for(int k = 0; k < areaDataViewList[displayAreaNo].mapDataViewList.Count; ++k) {
            // Every map view of the displayed area plays its animation; the reward modals below
            // wait for these to finish.
            areaDataViewList[displayAreaNo].mapDataViewList[k].PlayAnimation();
        }

        // The reward flow runs only when missions or maps were cleared.
        if(eventApiData.clearMissionIds.Count != 0 || eventApiData.clearMapIds.Count != 0) {
            // ダイアログのためのプレハブ取得.
            SetRewardModalAssetBundle();
            yield return null;

            // Mission rewards come first and map-clear rewards after them, all gathered into one
            // list that is shown one item per modal.
            List<ItemApiData> getItemDatas = new List<ItemApiData>();
            for(int index = 0; index < eventApiData.clearMissionIds.Count; ++index) {
                getItemDatas.AddRange(Cache.mst.eventMissionContentData[eventId][eventApiData.clearMissionIds[index]].reward);
            }
            for(int index = 0; index < eventApiData.clearMapIds.Count; ++index) {
                getItemDatas.AddRange(Cache.mst.eventMissionMapData[eventId][eventApiData.clearMapIds[index]].clearReward);
            }

            // アニメーション待ち.
            while(CheckPlayAnimasionInArea(displayAreaNo)) {
                yield return null;
            }

            while(AppMgrs.assettBndle.isProcess) {
                yield return null;
            }

            // エリアクリア演出.
            AreaMissionEventClearAnimModalController areaClearAnimModal = null;
            // The area-clear prefab load starts before the reward modals and is assigned by its
            // callback; the load-wait further down ensures it is ready before use.
            if(eventApiData.clearAreaIds.Contains(selectAreaNo)) {
                // 先に読み込み！.
                string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, eventId);
                AppMgrs.assettBndle.LoadPrefab(
                    bundleName,
                    APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_MISSION_ALL_AREA_CLEAR_MODAL,
                    (GameObject prefab) => {
                        areaClearAnimModal = prefab.GetComponent<AreaMissionEventClearAnimModalController>();
                    });
            }

            // The flag is set before the chain starts and cleared by CreateRewardModal when the
            // list runs out, so an empty list clears it at once.
            isModalOpen = true;
            CreateRewardModal(0, getItemDatas);

            while(isModalOpen) {
                yield return null;
            }

            // 読み込みが終わるまで待ち.
            while(AppMgrs.assettBndle.isProcess) {
                yield return null;
            }

            // The area-clear animation's callback starts a second reward chain for the area's
            // clearReward and clears isPlayClearAnim; the loop waits until both the chain and the
            // animation are finished.
            if(eventApiData.clearAreaIds.Contains(selectAreaNo)) {
                isPlayClearAnim = true;

                AreaMissionEventClearAnimModalDisplayOption animModalDispOpt
                = new AreaMissionEventClearAnimModalDisplayOption(Cache.mst.eventMissionAreaData[eventId][selectAreaNo].clearReward[0],
                    () => {
                        isModalOpen = true;
                        CreateRewardModal(0, Cache.mst.eventMissionAreaData[eventId][selectAreaNo].clearReward);
                        isPlayClearAnim = false;
                    });

                AppMgrs.scene.ShowModalWithPrefab(animModalDispOpt, areaClearAnimModal, false);

                while(isModalOpen || isPlayClearAnim) {
                    yield return null;
                }
            }

            yield return null;
        }

        // 完了を待って演出.
        while(isModalOpen || CheckPlayAreaAnimation() || CheckPlayAnimasionInArea(displayAreaNo)) {
            yield return null;
        }
        areaDataViewList[displayAreaNo].StartGateOpenAnimation();
        while(CheckPlayAreaAnimation()) {
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// ミッションマップオープンのアニメーションチェック
    /// </summary>
    private IEnumerator CheckOpenNewMapAnimation()
    {
        // ボス解放もマップ解放もないので抜ける.
        if(eventApiData.isBossAreaOpen || eventApiData.isAllMapClear) {
            // A boss-area opening or an all-clear is handled by its own step, so the new-map
            // animation is skipped in those cases.
            yield break;
        }

        UserEventAreaMissionContentData leadMission = null;
        MstEventMissionMapData leadMap = null;
        // leadMission ends up as the cleared mission with the highest key, e.g. cleared 101, 105
        // and 103 give 105; leadMap is that mission's map.
        foreach(KeyValuePair<int, UserEventAreaMissionContentData> kvp in eventApiData.userEventMission) {
            if(kvp.Value.missionStatus != APP_DEFINE.EVENT.MISSION_STATUS.CLEAR) {
                continue;
            }

            if(leadMission == null && leadMap == null) {
                leadMission = kvp.Value;
                leadMap = Cache.mst.eventMissionMapData[eventId][leadMission.mContentData.mapId];
            } else {
                leadMission = leadMission.missionId >= kvp.Key ? leadMission : kvp.Value;
                leadMap = Cache.mst.eventMissionMapData[eventId][leadMission.mContentData.mapId];
            }
        }
        
        if(leadMission == null || leadMap == null) {
            yield break;
        }

        // ミッションマップオープンアニメーションチェック
        // 次のマップが存在しない(イベントの背景が切れない)or次のマップが開かれていない(Mapで切れてしまう)場合
        if(!Cache.mst.eventMissionMapData[eventId].ContainsKey(leadMap.mapId + 1) || !Cache.mst.eventMissionMapData[eventId][leadMap.mapId + 1].isOpenDate) {
            yield break;
        }
        MstEventMissionMapData nextMap = Cache.mst.eventMissionMapData[eventId][leadMap.mapId + 1];
        if(!nextMap.isOpenDate) {
            yield break;
        }
        bool isNotOpenNextMap = false;
        // クリアしたコンテンツを持っているなら、同じMapに新しくコンテンツが解放されているかをチェック
        if(eventApiData.clearMissionIds.Contains(leadMission.missionId)) {
            isNotOpenNextMap = true;
            // 同じマップの見たコンテンツIDを回す
            foreach(KeyValuePair<int, MstEventMissionContentData> kvpMission in Cache.mst.eventMissionContentData[eventId]) {
                // マップ違い、現在注視しているコンテンツなら無視
                if(kvpMission.Value.mapId != leadMap.mapId || kvpMission.Key == leadMission.missionId) {
                    continue;
                }

                // 同じマップのコンテンツにクリア済みのものがあった
                if(eventApiData.userContentDataDict[leadMap.areaId][leadMap.mapId][kvpMission.Key].missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR) {
                    isNotOpenNextMap = false;
                }
            }
        } else if(eventApiData.areaIds.Contains(leadMap.areaId) && openGateNo < Cache.kvsUser.GetLastActionGateIndex(eventId)) {
            // クリアしたコンテンツを持っていないなら演出対象のエリアか。(ここでなきゃおかしいので書いた。)
            isNotOpenNextMap = true;
        }

        if(!isNotOpenNextMap) {
            yield break;
        }

        // エリアアニメーション待ち
        while(CheckPlayAreaAnimation()) {
            yield return null;
        }

        // 該当エリア検索
        int goAreaNo = Cache.mst.eventMissionAreaData[eventId][nextMap.areaId].areaNo;


        // A normal area is always scrolled to; a hidden area only once it has been opened.
        if(!Cache.mst.eventMissionAreaData[eventId][nextMap.areaId].isHideArea ||
            (Cache.mst.eventMissionAreaData[eventId][nextMap.areaId].isHideArea && isOpenHideArea)) {
            // 隠しエリアならPanel設定し直・表示って感じで行けそう。
            ForcingScrollView(goAreaNo);

            while(springPanel.isActiveAndEnabled) {
                yield return null;
            }

            EndForcingScroll();
        }

        // goAreaNo - 1 is the 0-based view index; the opening animation plays only when that view
        // is active, and the step waits for it to finish.
        if(areaDataViewList[goAreaNo - 1].isActiveAndEnabled) {
            areaDataViewList[goAreaNo - 1].PlayOpenMapAnimation(leadMap.mapId + 1);
            
            while(CheckPlayAreaAnimation()) {
                yield return null;
            }
        }

        yield return null;
    }

    /// <summary>
    /// ボス出現チェック
    /// </summary>
    private IEnumerator CheckBossAppearAnimation()
    {
        // Runs only when the API reports the boss area opened.
        if(!eventApiData.isBossAreaOpen) {
            yield break;
        }

        // Waits for the mission-clear step's modals and area animations to settle.
        while(CheckPlayAreaAnimation() || isModalOpen) {
            yield return null;
        }

        int bossAreaNo = 0;
        // The boss page is the first area flagged isHideArea.
        foreach(KeyValuePair<int, MstEventMissionAreaData> kvp in Cache.mst.eventMissionAreaData[eventId]) {
            if(kvp.Value.isHideArea) {
                bossAreaNo = kvp.Value.areaNo;
                break;
            }
        }

        // The list scrolls to the page before the boss page and waits; the move onto the boss page
        // is not waited on, and the map opening starts right after it.
        ForcingScrollView(bossAreaNo - 1);
        while(springPanel.isActiveAndEnabled) {
            yield return null;
        }
        EndForcingScroll();

        ForcingScrollView(bossAreaNo);
        EndForcingScroll();

        // The boss area's first map view plays the opening animation.
        areaDataViewList[bossAreaNo - 1].PlayOpenMapAnimation(areaDataViewList[bossAreaNo - 1].mapDataViewList[0].mMapData.mapId);

        while(CheckPlayAreaAnimation()) {
            yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// ミッションオールクリア演出チェック
    /// </summary>
    private IEnumerator CheckAllMissionClearAnimation()
    {
        // Runs only after every map has been cleared.
        if(!eventApiData.isAllMapClear) {
            yield break;
        }

        AreaMissionEventClearAnimModalController allClearAnimModal = null;
        string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, eventId);
        // The all-clear prefab and the reward prefab loads both start before waiting, so they can
        // finish while earlier modals and area animations end.
        AppMgrs.assettBndle.LoadPrefab(
            bundleName,
            APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_AREA_MISSION_ALL_CLEAR_MODAL,
            (GameObject prefab) => {
                allClearAnimModal = prefab.GetComponent<AreaMissionEventClearAnimModalController>();
            });
        yield return null;

        SetRewardModalAssetBundle();
        yield return null;

        while(isModalOpen || CheckPlayAreaAnimation()) {
            yield return null;
        }

        while(AppMgrs.assettBndle.isProcess) {
            yield return null;
        }

        // isModalOpen is raised before the animation; its callback chains the event's
        // allClearReward, and CreateRewardModal lowers the flag after the last item, which ends
        // the wait below. The animation modal shows the selected area's first clear reward.
        isModalOpen = true;
        AreaMissionEventClearAnimModalDisplayOption animModalDispOpt
            = new AreaMissionEventClearAnimModalDisplayOption(Cache.mst.eventMissionAreaData[eventId][selectAreaNo].clearReward[0],
                () => {
                CreateRewardModal(0, Cache.mst.eventMissionData[eventApiData.eventId].allClearReward);
                });
        AppMgrs.scene.ShowModalWithPrefab(animModalDispOpt, allClearAnimModal, false);

        while(isModalOpen) {
            yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// モーダルプレハブ取得
    /// </summary>
    private void SetRewardModalAssetBundle()
    {
        // The reward prefab is loaded at most once per viewer and then reused.
        if(modalPrefab != null) {
            return;
        }

        string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, eventId);
        AppMgrs.assettBndle.LoadPrefab(
            bundleName,
            APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_MISSION_GET_REWARD_MODAL,
            (GameObject prefab) => {
                modalPrefab = prefab.GetComponent<ModalController>();
            });
    }

    /// <summary>
    /// リワードモーダル
    /// </summary>
    private void CreateRewardModal(int index, List<ItemApiData> reward)
    {
        // Shows one reward per modal; index is incremented before the closure captures it, so OK
        // or cancel opens the next one, e.g. 3 items show modals 0, 1 and 2, and the fourth call
        // with index 3 clears isModalOpen.
        if(index < reward.Count) {
            EventMissionGetItemModalDisplayOption modalOpt = new EventMissionGetItemModalDisplayOption(reward[index]);

            ++index;
            ModalBtnOption btn = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, (_mdlOpt) => {
                CreateRewardModal(index, reward);
            });
            modalOpt.action[BTN_TYPE.DONE] = btn;
            // Cancel advances the chain the same way as OK, so no item is skipped and the flag is
            // always cleared at the end.
            modalOpt.action[BTN_TYPE.CANCEL] = btn;

            AppMgrs.scene.ShowModalWithPrefab(modalOpt, modalPrefab);
        } else {
            isModalOpen = false;
        }
    }

    /// <summary>
    /// エリア内演出中かチェック
    /// </summary>
    private bool CheckPlayAreaAnimation()
    {
        // True while any area view in the list is still processing.
        for(int i = 0; i < areaDataViewList.Count; ++i) {
            if(areaDataViewList[i].isProcess) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// アニメーション実行中かチェック
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private bool CheckPlayAnimasionInArea(int index)
    {
        // True while any map view of the area at this 0-based index is still processing.
        for(int k = 0; k < areaDataViewList[index].mapDataViewList.Count; ++k) {
            if(areaDataViewList[index].mapDataViewList[k].isProcess) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 次のエリアに移動する処理(距離発生するので、閉じるのが遅くなる)
    /// </summary>
    /// <param name="goAreaNo"></param>
    private void ForcingScrollView(int goAreaNo)
    {
        // Uses a spring strength of 3 instead of the 8 restored by EndForcingScroll, so forced
        // moves are slower; callers poll springPanel.isActiveAndEnabled to know when the move is
        // done.
        AreaCenterOnChild.enabled = true;
        AreaCenterOnChild.springStrength = 3.0f;
        AreaCenterOnChild.CenterOn(areaDataViewList[goAreaNo - 1].transform);
        // EndArrow turns centering off after 0.3 s and leaves the cover up, because
        // isPlayAnimation is true during the staged run.
        CallbackWaitForSeconds(EndArrow, 0.3f);
    }

    /// <summary>
    /// センタリングの強さを戻す(イベント終了時に呼んでね)
    /// </summary>
    public void EndForcingScroll()
    {
        // Restores the spring strength of 8 after a forced scroll; without this call later arrow
        // moves keep the slower forced strength.
        AreaCenterOnChild.springStrength = 8.0f;
    }
    #endregion // NOTE: アニメーション制御

}
