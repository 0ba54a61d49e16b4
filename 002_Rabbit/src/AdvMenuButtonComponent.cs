/*
 * Handles the adventure menu buttons: auto, skip, full display, log, stop, options and story end.
 * menuFncFlg holds the on/off state of four functions. The auto, skip, full and log handlers
 * ignore input while isMenuMoving is set and take the new flag as the opposite of the pressed
 * button's isBtnOn. They then call UpdateFncState, which resolves conflicts between functions,
 * pushes the resulting state to the viewer's animator and refreshes each button sprite. Most
 * handlers close the menu one frame later through MenuClose. Log mode also builds a scrollable
 * list of past messages, which CloseLogMode tears down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class AdvMenuButtonComponent : ContentsBehaviour
{
    // アニメーションを管理する親クラス
    public AdventureViewer adventureViewr;

    // メニューの開いているかどうか
    [Header("Menu")] public bool isMenuOpen;

    // リプレイ中にスキップボタンが押されているか(Mstの位置情報にしか、リプレイしてるかは検出できない)
    private bool isSkipRePlay = false;

    // メニューの機能ボタンID
    public List<SpriteSwitchingComponent> spriteSwichList;

    // ログ管理のときのログが積み重ねられていくパレント
    [Header("LogMode")] public UITable logMessageParent;

    // 表示可能なメッセージを取得し属性のメッセージを動的に停止させていくクラス
    public ListDisplayChecker listDispChecker;

    public UISprite spEndButton;

    /// <summary>
    /// Shadow object that is activated when the story is ended from the confirmation dialog.
    /// </summary>
    public GameObject objShadow;

    // メニュー作動中フラグ
    public bool isMenuMoving = false;

    // 機能の状態(ON/OFF)
    public IDictionary<ADVENTURE_DEFINE.OPTION_STATE, bool> menuFncFlg = new Dictionary<ADVENTURE_DEFINE.OPTION_STATE, bool>
    {
        {ADVENTURE_DEFINE.OPTION_STATE.AUTO, false},
        {ADVENTURE_DEFINE.OPTION_STATE.SKIP, false},
        {ADVENTURE_DEFINE.OPTION_STATE.FULL, false},
        {ADVENTURE_DEFINE.OPTION_STATE.LOG, false},
    };

    /// <summary>
    /// Sends the inverse of isMenuOpen to the animator's "Menu" bool; isMenuOpen itself is not
    /// changed here.
    /// </summary>
    public void OnMenu()
    {
        // 右下のメニューボタン
        adventureViewr.advAnimator.SetBool("Menu", !isMenuOpen);
    }

    public void OnAuto(SpriteSwitchingComponent spriteSwitching)
    {
        if (isMenuMoving)
        {
            return;
        }

        // With the menu closed, only a press that turns AUTO off is accepted.
        if ( !isMenuOpen && !menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.AUTO])
        {
            return;
        }

        // The flag becomes the opposite of the button's current isBtnOn.
        menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.AUTO] = !spriteSwitching.isBtnOn;

        UpdateFncState(ADVENTURE_DEFINE.OPTION_STATE.AUTO);
        StartCoroutine(MenuClose());
    }

    public void OnSkip(SpriteSwitchingComponent spriteSwitching)
    {
        if (isMenuMoving)
        {
            return;
        }

        // Same rule as auto: a closed menu only lets SKIP be turned off.
        if ( !isMenuOpen && !menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP])
        {
            return;
        }

        menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP] = !spriteSwitching.isBtnOn;

        UpdateFncState(ADVENTURE_DEFINE.OPTION_STATE.SKIP);
        StartCoroutine(MenuClose());
    }

    public void OnStop()
    {
        if (isMenuMoving)
        {
            return;
        }

        // Only one function is stopped, and AUTO is checked before SKIP. Example: with AUTO on, it
        // is cleared and UpdateFncState(AUTO) then sends FNC_STATE_NONE. With neither on, NONE is
        // passed, which clears all four flags, including FULL and LOG.
        var fncStates = ADVENTURE_DEFINE.OPTION_STATE.NONE;
        if (menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.AUTO])
        {
            fncStates = ADVENTURE_DEFINE.OPTION_STATE.AUTO;
            menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.AUTO] = false;
        }
        else if (menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP])
        {
            fncStates = ADVENTURE_DEFINE.OPTION_STATE.SKIP;
            menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP] = false;
        }

        UpdateFncState(fncStates);
        StartCoroutine(MenuClose());
    }

    public void OnFull(SpriteSwitchingComponent spriteSwitching)
    {
        if (isMenuMoving)
        {
            return;
        }

        menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.FULL] = !spriteSwitching.isBtnOn;

        // Full mode puts the message panel at the inactive depth; turning it off restores the
        // active depths.
        if (!menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.FULL])
        {
            adventureViewr.adventureUi.trMessageParent.gameObject.GetComponent<UIPanel> ().depth = ADVENTURE_DEFINE.MESSAGE_DEPHT_ACITVE;
            if (adventureViewr.adventureUi.sdBaloonPanel != null)
            {
                adventureViewr.adventureUi.sdBaloonPanel.depth = ADVENTURE_DEFINE.SD_MESSAGE_DEPHT_ACITVE;
            }
        }
        else
        {
            adventureViewr.adventureUi.trMessageParent.gameObject.GetComponent<UIPanel> ().depth = ADVENTURE_DEFINE.MESSAGE_DEPHT_INACTIVE;
            if (adventureViewr.adventureUi.sdBaloonPanel != null)
            {
                adventureViewr.adventureUi.sdBaloonPanel.depth = ADVENTURE_DEFINE.MESSAGE_DEPHT_INACTIVE;
            }
        }

        UpdateFncState(ADVENTURE_DEFINE.OPTION_STATE.FULL);
        StartCoroutine(MenuClose());
    }

    public void OnLog(SpriteSwitchingComponent spriteSwitching)
    {
        if (isMenuMoving)
        {
            return;
        }

        // Unlike auto and skip, a closed menu blocks the press while LOG is already on.
        if ( !isMenuOpen && menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.LOG])
        {
            return;
        }

        menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.LOG] = !spriteSwitching.isBtnOn;

        UpdateFncState(ADVENTURE_DEFINE.OPTION_STATE.LOG);

        var isLogMode = menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.LOG];
        StartCoroutine(MenuClose());

        UtilComponent.SetActive(adventureViewr.logViewr, isLogMode);

        // ログモード中だったら現在のメッセージ(fileNameも)は表示し切ってないと不具合がある
        if (isLogMode && adventureViewr.advInfoMgr.latestMessage != null)
        {
            adventureViewr.advInfoMgr.latestMessage.typeWriterNormal.Finish();
            adventureViewr.advInfoMgr.latestMessage.typeWriterLoud.Finish();
        }

        // The normal message area is hidden while log mode is on and shown again when it is off.
        UtilComponent.SetActive(adventureViewr.adventureUi.trMessageParent.gameObject, !isLogMode);

        // Turning log mode off ends here; the list is built only on entry.
        if (!isLogMode)
        {
            return;
        }

        // Targets are reset first, and the log parent is registered only after all entries exist.
        listDispChecker.ResetTargetList();
        // Walks sequence numbers down from sequenceNo - 1 to 1, skipping numbers missing from
        // sceneDataDic or with an empty message. Example: with sequenceNo 5 it checks 4, 3, 2 and
        // 1; index 0 is never checked.
        for (int i = adventureViewr.advInfoMgr.sequenceNo - 1; i > 0; i--)
        {
            MstSceneData nextScene;
            var nextSceneRes = adventureViewr.advInfoMgr.sceneDataDic.TryGetValue(i, out nextScene);
            if (!nextSceneRes || string.IsNullOrEmpty(nextScene.message))
            {
                continue;
            }

            // Each entry is named by its sequence number, and its close button leads to
            // CloseLogMode.
            var message = PrefabBehaviour.Load<AdvMessageDataView>(PREFAB_PATH.PARTS.ADV.MESSAGE_BOX, logMessageParent.transform, string.Format("{0}", nextScene.sequenceNo));
            message.Init(nextScene, true);
            message.InitBtn(message.closeLogModeBtn, CloseLogMode);
            message.ViewWillApper();
        }
        listDispChecker.AddTargetParent(logMessageParent.transform);

        // Lays out the newly added entries in the table.
        logMessageParent.Reposition();
    }

    public void CloseLogMode(BaseDataView baseDataView)
    {
        // ログモードボタンはすべて開放する
        AppMgrs.audio.StopVoice();

        // Scroll position and clip offset return to zero and any SpringPanel is disabled, so the
        // scroll view starts from its origin the next time.
        logMessageParent.GetComponentInParent<UIScrollView>().transform.localPosition = Vector3.zero;
        logMessageParent.GetComponentInParent<UIPanel>().clipOffset = Vector2.zero;

        var springPanel = logMessageParent.GetComponentInParent<SpringPanel>();
        if (springPanel != null)
        {
            logMessageParent.GetComponentInParent<SpringPanel>().enabled = false;
        }

        // Every log entry is destroyed; OnLog rebuilds them from scratch.
        UtilComponent.DestroyChildren(logMessageParent.gameObject);

        menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.LOG] = false;
        UpdateFncState(ADVENTURE_DEFINE.OPTION_STATE.LOG);

        UtilComponent.SetActive(adventureViewr.logViewr, false);

        // The message panel depth follows the FULL flag, as it does in OnFull.
        if (!menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.FULL])
        {
            adventureViewr.adventureUi.trMessageParent.gameObject.GetComponent<UIPanel>().depth = ADVENTURE_DEFINE.MESSAGE_DEPHT_ACITVE;
        }
        else
        {
            adventureViewr.adventureUi.trMessageParent.gameObject.GetComponent<UIPanel>().depth = ADVENTURE_DEFINE.MESSAGE_DEPHT_INACTIVE;
        }
        UtilComponent.SetActive(adventureViewr.adventureUi.trMessageParent.gameObject, true);
    }

    public void OnOption()
    {
        if (isMenuMoving)
        {
            return;
        }
            
        // Opens the options dialog; the menu flags are not changed.
        var dialog = DialogManager.Show<AdvOptionDialogController>();
        dialog.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE);
    }

    public virtual void OnStoryEnd()
    {
        // 終了確認ダイアログ
        if ( isMenuMoving )
        {
            return;
        }

        // Only the Yes button gets a handler, OnDialogDecideButton; No has none here.
        DialogManager.Show<ButtonStandardDialogController>()
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
            .SetMessage(MST_MESSAGE.STORY.END_ADVENTUR_MESSAGE)
            .SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, OnDialogDecideButton)
            .SetCancelButton(MST_MESSAGE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL);
    }

    void OnDialogDecideButton(params object[] args)
    {
        // はいが押されたら
        // エンディングエンドであればスキップする
        if (!adventureViewr.advComandMgr.cmdInfo.isEnding && Cache.storySelectData.mStory.endingType != 0)
        {
            // Taken when the ending is not yet running and the story's ending type is non-zero.
            foreach (var data in adventureViewr.advInfoMgr.actorCharaDic)
            {
                data.Value.DisplayAnimation(false, false);
            }

            // With sequenceEndingNo 0 the story ends directly, as in the other branch; otherwise
            // the current message is finished and playback moves to that scene.
            if (adventureViewr.advInfoMgr.sequenceEndingNo == 0)
            {
                adventureViewr.advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.END;
                UtilComponent.SetActive(objShadow, true);
            }
            else
            {
                if (adventureViewr.advInfoMgr.latestMessage != null)
                {
                    adventureViewr.advInfoMgr.latestMessage.typeWriterNormal.Finish();
                    adventureViewr.advInfoMgr.latestMessage.typeWriterLoud.Finish();
                }

                // エンディングの最初に飛ばす
                adventureViewr.advInfoMgr.SetCurrentMstScene(adventureViewr.advInfoMgr.sequenceEndingNo);
            }
        }
        else
        {
            // Taken when the ending is already running or the ending type is 0: the story ends and
            // the shadow is shown.
            adventureViewr.advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.END;
            UtilComponent.SetActive(objShadow, true);
        }

        StartCoroutine(MenuClose());
    }

    public void OnStoryClear()
    {
    }

    public void ResetFncState()
    {
        // NONE clears all four flags and sends 0 to the animator.
        UpdateFncState(ADVENTURE_DEFINE.OPTION_STATE.NONE);
        StartCoroutine(MenuClose());
    }

    protected IEnumerator MenuClose()
    {
        // Waits one frame before closing the menu in the animator.
        yield return null;
        adventureViewr.advAnimator.SetBool("Menu", false);
    }

    /// <summary>
    /// 機能の状態(ON/OFF)を設定し直す
    /// </summary>
    /// <param name="fncState"></param>
    private void UpdateFncState(ADVENTURE_DEFINE.OPTION_STATE fncState)
    {
        // 0 is sent when no case picks a state: for LOG and NONE, and for FULL when neither SKIP
        // nor AUTO is on.
        int activeBtn = 0;
        switch (fncState)
        {
            case ADVENTURE_DEFINE.OPTION_STATE.AUTO:
                // AUTO and SKIP are kept mutually exclusive: turning either one on turns the other
                // off.
                menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP] = false;
                activeBtn = menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.AUTO] ? ADVENTURE_DEFINE.FNC_STATE_AUTO : ADVENTURE_DEFINE.FNC_STATE_NONE;
                break;

            case ADVENTURE_DEFINE.OPTION_STATE.SKIP:
                // ★18/7/25 ADVリプレイが来たためその処理が必要になった(現在はログモードボタンなし)
                menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.AUTO] = false;
                // Skip also ends full mode and restores the active message depths.
                menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.FULL] = false;
                adventureViewr.adventureUi.trMessageParent.gameObject.GetComponent<UIPanel>().depth = ADVENTURE_DEFINE.MESSAGE_DEPHT_ACITVE;
                if (adventureViewr.adventureUi.sdBaloonPanel != null)
                {
                    adventureViewr.adventureUi.sdBaloonPanel.depth = ADVENTURE_DEFINE.SD_MESSAGE_DEPHT_ACITVE;
                }

                // ★18/7/25 ADVリプレイが来たためその処理が必要になった(現在はログモードボタンなし)
                if (isSkipRePlay)
                {
                    activeBtn = !menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP] ? ADVENTURE_DEFINE.FNC_STATE_NONE : ADVENTURE_DEFINE.FNC_STATE_RE_SKIP;
                }
                else
                {
                    activeBtn = !menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP] ? ADVENTURE_DEFINE.FNC_STATE_NONE : ADVENTURE_DEFINE.FNC_STATE_SKIP;
                }

                // The replay flag applies to a single skip update and is cleared afterwards.
                isSkipRePlay = false;
                break;

            case ADVENTURE_DEFINE.OPTION_STATE.FULL:
                // SKIP takes precedence over AUTO when the animator state is restored after a full
                // toggle.
                if (menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP])
                {
                    activeBtn = ADVENTURE_DEFINE.FNC_STATE_SKIP;
                }
                else if (menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.AUTO])
                {
                    activeBtn = ADVENTURE_DEFINE.FNC_STATE_AUTO;
                }

                break;

            case ADVENTURE_DEFINE.OPTION_STATE.LOG:
                // ログモードであった場合は通常会話の吹き出しは非表示
                menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.AUTO] = false;
                menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP] = false;
                break;

            case ADVENTURE_DEFINE.OPTION_STATE.NONE:
                menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.AUTO] = false;
                menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP] = false;
                menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.LOG] = false;
                menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.FULL] = false;
                break;
        }

        // Marks the menu as moving; the guarded handlers ignore presses while this stays set.
        isMenuMoving = true;

        adventureViewr.advAnimator.SetInteger("FncState", activeBtn);

        foreach (var fncState_in_loop in menuFncFlg)
        {
            // Sprites are indexed by each key's integer value, so spriteSwichList needs an entry
            // at each of the four keys' indices.
            spriteSwichList[(int)fncState_in_loop.Key].SetViewSpriteImage(fncState_in_loop.Value);
        }
    }
}
