/*
 * Runs the tutorial step where the player picks one character card. Preparation requests
 * "tutorial/view/index", and its success handler maps each gift type to a master character id,
 * queues three images per character, fills the card slots in order and only then finishes the base
 * preparation. Picking a card dims the others, shows the button row and moves the name label over
 * that card. Deciding opens a confirmation dialog; its done button posts "tutorial/gift/index"
 * with the current step and the chosen gift type, and the tutorial then moves on to the step the
 * server returns. Both dictionaries and selectCharaType are filled by the view response and read
 * by every button handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialCharactorSlectPanelController : TutorialPanelControllerBase
{
    public TutorialCharactorSelectCardOne[] charaCardList;
    public Color[] bgColorList;
    public Color[] shadowColorList;
    /// <summary>
    /// Animator bool parameter: true shows the decide, detail and cancel buttons and false hides
    /// them.
    /// </summary>
    public string boolKeyButtonActive = "isActive";
    /// <summary>
    /// Gift type to master character id, built from the view response and used to resolve the
    /// chosen character.
    /// </summary>
    Dictionary<int, int> dictCharaId;
    /// <summary>
    /// Gift type to the card showing it; it only holds gift types that got a card slot, so only
    /// these can be selected.
    /// </summary>
    Dictionary<int, TutorialCharactorSelectCardOne> dictCharactors;
    int selectCharaType;
    public Animator buttonsRootAnimator;
    public UILabel charaName;
    public ButtonComponent btnDecide;

    public UILabel lblSelectedMemberName;
    public UILabel lblSelectMemberProfile;
    public ButtonComponent btnDetail;
    public ButtonComponent btnCancel;
    public OtoAlphaTo startAnimatedAlpha;

    public UILabel lblNotice;

    /// <summary>
    /// World position of the chosen card, reused to place the name label.
    /// </summary>
    Vector3 targetWorldPosition;

    protected override void ViewActionPrep()
    {
        var requestParams = new Dictionary<object, object>() { };
        var call = new ApiAccess("tutorial/view/index",
            requestParams,
            ApiSuccessGetCard,
            ApiErrorViewApper
            );
        AppMgrs.access.AccessSet(call, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);

        // 通知を行う.
        UtilComponent.SetLabel(lblNotice, MST_MESSAGE.TUTORIAL.SELECT_SD_CHARA);
    }

    private void ApiSuccessGetCard(Access access, AppData appData)
    {
        AppData action = appData["action"];
        AppDataDump.DumpData(action);

        dictCharaId = new Dictionary<int, int>();

        // キャラ情報をセットする.
        dictCharactors = new Dictionary<int, TutorialCharactorSelectCardOne>();

        var wkAppData = action["view_chara_ids"];
        foreach (KeyValuePair<object, object> wkData in wkAppData)
        {
            // Keys of view_chara_ids arrive as strings and are parsed to gift types; each value is
            // the master character id.
            var giftType = int.Parse(wkData.Key.ToString());
            var mstCharaId = (int)(wkData.Value as AppData);

            dictCharaId.Add(giftType, mstCharaId);

            PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_MUSIC, mstCharaId);
            PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_L, mstCharaId);
            PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M, mstCharaId);
        }

        int i = 0;
        foreach (var kv in dictCharaId)
        {
            int _giftType = kv.Key;
            int mstCharaId = kv.Value;

            // Cards are assigned in the dictionary's enumeration order. Entries beyond the array
            // length still advance i but get no card, so with 5 ids and 4 cards the fifth cannot
            // be picked.
            if (charaCardList.Length > i)
            {
                MstCharaData mstCharaData = Cache.mst.chara[mstCharaId];
                charaCardList[i].InitCardOne(mstCharaData, _giftType, OnSelectCharactorType);

                // 後で選択できるようにしておく.
                dictCharactors.Add(_giftType, charaCardList[i]);
            }
            ++i;
        }
        // Base preparation runs only after the cards are set up, once the response has arrived.
        base.ViewActionPrep();
    }

    protected override void ViewActionWillApper()
    {
        List<string> messageList = new List<string>
        {
            MST_MESSAGE.TUTORIAL.CHARA_SELECT_TALK_1,
            MST_MESSAGE.TUTORIAL.CHARA_SELECT_TALK_2
        };

        // The buttons start hidden until a card is picked.
        if (buttonsRootAnimator != null)
        {
            buttonsRootAnimator.SetBool(boolKeyButtonActive, false);
        }
        AppDebug.Log(despleyed);
        // The talk dialog is only loaded when despleyed is false.
        if (!despleyed)
        {
            LoadPrecidentModal(GetActorId(), messageList);
        }
        ViewDidApper();
    }

    /// <summary>
    /// 会話が終了した時の挙動
    /// </summary>
    protected override void EndTalking()
    {
        // Once the talk ends, the fade target is driven to full opacity.
        if (startAnimatedAlpha)
        {
            startAnimatedAlpha.SetAlphaTo(1f);
        }
    }

    public void OnSelectCharactorType(int type)
    {
        AppDebug.Log("SelectType:" + type);
        selectCharaType = type;

        int wkIndex = 0;
        int index = 0;
        // 選択したキャラ以外を非アクティブにする.
        foreach (var kv in dictCharactors)
        {
            // Only the card whose gift type matches stays active; the others are deactivated.
            bool isActive = selectCharaType == kv.Key;
            kv.Value.SetActivate(isActive);

            if (isActive)
            {
                targetWorldPosition = kv.Value.transform.position;
                wkIndex = index;
            }

            ++index;
        }

        if (buttonsRootAnimator != null)
        {
            buttonsRootAnimator.SetBool(boolKeyButtonActive, true);
        }

        // The buttons are re-initialised on every pick, so they always act on the latest
        // selectCharaType.
        btnDecide.BtnInit(OnButtonDecide);
        btnDetail.BtnInit(OnButtonDetail);
        btnCancel.BtnInit(OnButtonCancel);

        {
            var selectedChara = Cache.mst.chara[dictCharaId[selectCharaType]];
            if (charaName != null)
            {
                // sizeScale is the card's distance from the middle of the row, and it pulls the
                // label's x toward zero. With 4 cards, index 0 gives |0-2| = 2 and scales x by
                // 0.84, while index 2 gives 0 and leaves x unchanged. The label keeps its own y
                // and z.
                var sizeScale = Mathf.Abs(wkIndex - (dictCharactors.Count / 2.0f));
                UtilComponent.SetLabel(charaName, selectedChara.name);
                // 名前のポジション調整
                targetWorldPosition.x *= 1.0f - (sizeScale * 0.08f);
                targetWorldPosition.y = charaName.transform.position.y;
                targetWorldPosition.z = charaName.transform.position.z;
                charaName.transform.position = targetWorldPosition;
            }

            if (lblSelectedMemberName != null)
            {
                // The profile label is only set inside this check, so it depends on
                // lblSelectedMemberName being assigned.
                UtilComponent.SetLabel(lblSelectedMemberName, string.Format(MST_MESSAGE.TUTORIAL.CHARA_SELECT, selectedChara.mstProfile.name));
                UtilComponent.SetLabel(lblSelectMemberProfile, MST_MESSAGE.CHARA_SELECT.SELECT_CHARA_PROFILE);
            }
        }
    }

    private void OnButtonDecide()
    {
        AppDebug.Log("OnButtonDecide");

        // The process counter blocks a second dialog while one is open. Reselect decrements the
        // counter, but the done path does not.
        if (isProcess)
        {
            return;
        }
        ProcessIncrement();

        var dialog = DialogManager.Show<TutorialSelectCharaDialogController>(false);
        dialog.SetData(Cache.mst.chara[dictCharaId[selectCharaType]]);
        dialog.SetDecideButton(
            MESSAGE_DEFINE.BUTTON.DONE,
            APP_DEFINE.SE_ID.DONE,
            (args) =>
            {
                ExecSelectApi();
            }
        );
        dialog.SetCancelButton(MST_MESSAGE.CHARA_SELECT.CHARA_SELECT_RESELECT,
            APP_DEFINE.SE_ID.CANCEL,
            (args) =>
            {
                OnButtonCancel();
                ProcessDecrement();
            }
        );
        return;
    }

    private void ExecSelectApi()
    {
        // The server is sent the current tutorial step together with the chosen gift type.
        var requestParams = new Dictionary<object, object>()
        {
            {"step_id", Cache.user.param.tutorialStep },
            {"gift_type", selectCharaType },
        };

        foreach (var kv in requestParams)
        {
            AppDebug.Log(kv.Key + ":" + kv.Value);
        }

        // APIを投げる. キャラ取得.
        var call = new ApiAccess("tutorial/gift/index",
            requestParams,
            ApiSuccessGetApi
            );
        AppMgrs.access.AccessSet(call, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    private void ApiSuccessGetApi(Access access, AppData appData)
    {
        AppData action = appData["action"];
        // The returned next_step_id selects the master tutorial entry whose MoveNext drives the
        // next screen.
        int nextStepId = (int)action["next_step_id"];
        AppDebug.Log("nextStep:" + nextStepId);

        MstTutorialData mstData = Cache.mst.tutorial[nextStepId];
        mstData.MoveNext();
    }

    private void OnButtonDetail()
    {
        var selectedChara = Cache.mst.chara[dictCharaId[selectCharaType]];

        // Opens the regular detail panel, not the tutorial one, with this panel's BGM carried
        // over, then clears the selection so the row is reset on return.
        var displayOption = new CharaDetailPanelDisplayOption(new ViewCharaData(selectedChara), false);
        displayOption.SetBgmID(panelDispOpt.BgmId);
        AppMgrs.scene.Next(displayOption);

        OnButtonCancel();
    }

    private void OnButtonCancel()
    {
        if (buttonsRootAnimator != null)
        {
            buttonsRootAnimator.SetBool(boolKeyButtonActive, false);
        }
        // Every card is switched back to active and the buttons are hidden, undoing the selection.
        foreach (var kv in dictCharactors)
        {
            bool isActive = true;
            kv.Value.SetActivate(isActive);
        }
    }
}
