/*
 * Shared base for event panels. It reads the event id from the display option, builds and gates
 * the automatic sub-tutorials, and offers navigation to the exchange, box gacha and special story,
 * plus the story-unlock dialog chain. Sub-tutorials come in three layers: common to all events
 * (event 0, type NONE), shared by the event's type, and specific to this event id. Each layer has
 * its own looked flag in the user store. CallSubTutorial works on the list that SetSubTutorialList
 * fills, and subclasses supply eventPanelId to pick which panel's tutorials and flags apply.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class EventPanelControllerBase : PanelController
{
    #region Property

    /// <summary>
    /// Identifies this panel in the sub-tutorial master and in the looked flags.
    /// </summary>
    protected abstract APP_DEFINE.EVENT.PANEL_ID eventPanelId { get; }

    /// <summary>
    /// 表示オプションからイベントIDを取得する（取得できない場合は-1）
    /// </summary>
    protected int getEventId
    {
        get
        {
            // -1 when the panel has no event display option.
            var opt = GetOption<EventPanelDisplayOptionBase>();
            return opt == null ? -1 : opt.eventId;
        }
    }

    #endregion

    #region サブチュートリアル

    /// <summary>
    /// Subtutorialのリスト取得
    /// </summary>
    protected override void SetSubTutorialList()
    {
        var eventData = Cache.mst.mstEventData[getEventId];

        // Appends auto entries in a fixed order: common first, then event type, then this event.
        // Non-auto entries are dropped.
        subTutorialList = new List<MstSubTutorialData>();
        //アルゴリズム共通
        var mstSubTutorials = Cache.mst.GetEventSubTutorialData(
                0,
                APP_DEFINE.EVENT.EVENT_TYPE.NONE,
                eventPanelId,
                0
            );
        foreach (var mst in mstSubTutorials)
        {
            if (mst.isAuto)
            {
                subTutorialList.Add(mst);
            }
        }

        //イベントタイプ別
        mstSubTutorials = Cache.mst.GetEventSubTutorialData(
                 0,
                 eventData.eventType,
                 eventPanelId,
                 0
             );
        foreach (var mst in mstSubTutorials)
        {
            if (mst.isAuto)
            {
                subTutorialList.Add(mst);
            }
        }

        //イベント毎のアルゴリズム
        mstSubTutorials = Cache.mst.GetEventSubTutorialData(
            getEventId,
            eventData.eventType,
            eventPanelId,
            0
            );

        foreach (var mst in mstSubTutorials)
        {
            if (mst.isAuto)
            {
                subTutorialList.Add(mst);
            }
        }

    }

    /// <summary>
    /// サブチュートリアルの呼び出し
    /// 受け取り時用
    /// </summary>
    protected override void CallSubTutorial()
    {
        // Does nothing until the master DB download has finished, or when no auto tutorial was
        // collected.
        if (!Cache.isDbDownloadEnd)
        {
            return;
        }
        if (subTutorialList.Count == 0)
        {
            return;
        }
        var mstEventData = Cache.mst.mstEventData[getEventId];

        //共通のサブチュートリアルを見ているか
        bool isCommonLooked = Cache.kvsUser.IsLookedEventPanel(
                                    0,
                                    APP_DEFINE.EVENT.EVENT_TYPE.NONE,
                                    eventPanelId
                                );

        //このイベントのタイプのサブチュートリアルを見ているか
        bool isEventTypeLooked = Cache.kvsUser.IsLookedEventPanel(
                                    0,
                                    mstEventData.eventType,
                                    eventPanelId
                                );
        //このイベントのサブチュートリアルを見ているか
        bool isEventLooked = Cache.kvsUser.IsLookedEventPanel(
                                    getEventId,
                                    mstEventData.eventType,
                                    eventPanelId
                                );

        // Shows the tutorials unless both the common flag and the event-specific flag are set. For
        // example, common seen but this event unseen still shows them.
        if (isCommonLooked && isEventLooked)
        {
            return;
        }
        else
        {
            // All three layers, the event-type one included, are marked looked before loading. A
            // second call therefore returns early.
            subTutorialObjects = new List<GameObject>();
            //初期化してから呼ぶ
            Cache.kvsUser.SetEventPanelLooked(
                                    0,
                                    APP_DEFINE.EVENT.EVENT_TYPE.NONE,
                                    eventPanelId
                                );
            Cache.kvsUser.SetEventPanelLooked(
                                    0,
                                    mstEventData.eventType,
                                    eventPanelId
                                );
            Cache.kvsUser.SetEventPanelLooked(
                                    getEventId,
                                    mstEventData.eventType,
                                    eventPanelId
                                );
            LoadSubTutorialItem();
        }
    }

    /// <summary>
    /// イベント毎の説明画面のサブチュートリアルを開く
    /// </summary>
    /// <param name="evSubTutorialData"></param>
    protected void CallSubTutorial(List<MstEventSubTutorialData> evSubTutorialData)
    {
        //データがないなら終了
        if (evSubTutorialData == null || evSubTutorialData.Count == 0)
        {
            return;
        }
        //初期化
        subTutorialIndex = 0;
        // Explicit opening: replaces the list with the given entries, restarts at index 0 and
        // touches no looked flag.
        subTutorialList = new List<MstSubTutorialData>();
        foreach (var ev in evSubTutorialData)
        {
            subTutorialList.Add(ev);
        }
        //ロード開始
        LoadSubTutorialItem();

    }

    #endregion

    #region 遷移

    /// <summary>
    /// Rewinds each tweener to its start state.
    /// </summary>
    public void ResetTweens(UITweener[] tweenButtons)
    {
        for (int i = 0; i < tweenButtons.Length; i++)
        {
            tweenButtons[i].ResetToBeginning();
        }

    }

    /// <summary>
    /// 交換所へ遷移する
    /// </summary>
    public void OnExchange()
    {
        // Blocked while IsProcess reports busy. Otherwise the current panel's BGM id is copied
        // into the exchange option before the move.
        if (IsProcess(true, true, true, true))
        {
            return;
        }
        var ex = new EventExchangePanelDisplayOption(getEventId);
        ex.SetBgmID(AppMgrs.page.CurrentPanelOption.BgmId);
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        AppMgrs.scene.Next(ex, true);
    }

    public void OnSpecialStory()
    {
        // Builds a chapter-select option for a fixed part_id and opens the story page on it.
        // Unlike the other transitions here, it has no IsProcess guard.
        var os = new StoryPageDisplayOption();
        AppData map = TreeData.Map;
        map["part_id"] = (TreeData)10002;
        var ctrl = new ChapterSelectPanelDisplayOption(map);
        AppMgrs.scene.Next(os, ctrl, true);
    }

    public void OnBoxGacha()
    {
        // Same busy guard as OnExchange, but with no sound effect and no BGM id carried over.
        if (IsProcess(true, true, true, true))
        {
            return;
        }
        var ex = new EventBoxGachaPanelDisplayOption(getEventId);
        AppMgrs.scene.Next(ex);
    }

    #endregion

    #region ストーリー解放 modal
    public void ShowOpenStoryModal(List<int> storyIds, int index, System.Action callback = null)
    {
        // Same dialog chain as in the music-select base. Decide opens storyIds[index] for
        // getEventId and then runs callback. Cancel moves to index + 1 on a copied list, and
        // reaching the end runs callback.
        if (storyIds.Count > index)
        {
            //イベントストーリー取得
            var data = Cache.mst.scenarioStory[storyIds[index]];

            DialogManager.Show<ButtonStandardDialogController>(false)
                        .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM)
                        .SetMessage(string.Format(MESSAGE_DEFINE.EVENT.OPEN_STORY_MODAL_MESSAGE, data.chapterData.chapterName, data.storyName), 0)
                        .SetDecideButton(MESSAGE_DEFINE.EVENT.GO_TO_STORY, APP_DEFINE.SE_ID.DONE,
                              delegate (object[] modalBtnOpt)
                              {
                                  //ストーリーへ
                                  Rabbit.Utils.Event.EventUtility.MoveToEventStory(storyIds[index], getEventId);
                                  if (callback != null) callback();
                              }, 0)
                        .SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL,
                              delegate (object[] modalBtnOpt)
                              {
                                  // 未読ではないイベントストーリーに到達するまで条件判定
                                  ShowOpenStoryModal(new List<int>(storyIds), index + 1, callback);
                              }, 0);
        }
        else if (callback != null)
        {
            callback();
        }
    }
    #endregion
}
