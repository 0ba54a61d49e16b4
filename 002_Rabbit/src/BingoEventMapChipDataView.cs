/*
 * Drives one chip of the bingo story map. Init stores the chip data, the selection callback and
 * the effect flag together with the event id, then sets every overlay from the chip's type and
 * status. Each tap handler returns early while IsProcess() reports busy. The card and effect paths
 * set isSelect, and their server reply or animation end clears it. OnCheckClearCount refreshes the
 * per-card-type clear summary and toggles it open or closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BingoEventMapChipDataView : BingoEventMapChipLayer
{
    /// <summary>
    /// チップデータビュー初期化
    /// </summary>
    public void Init(
        BingoStoryMapChip bingoStoryMapChip,
        System.Action<MstEventBingoCardData> selectCallback,
        bool isEffectSelect = false)
    {
        this.eventId = BingoEventData.instance.eventId;
        this.bingoStoryMapChip = bingoStoryMapChip;
        this.selectCallback = selectCallback;
        this.isEffectSelect = isEffectSelect;

        this.SetFormatText();

        // 実績ードラベル
        UtilComponent.SetLabel(lblAchivement, MST_MESSAGE.EVENT.BINGO_ACHIEVEMENT);

        // 表示 非表示処理
        this.ChangeActiveItam(bingoStoryMapChip);
    }

    /// <summary>
    /// OP表示非表示切り替え
    /// </summary>
    private void ChangeActiveItam(BingoStoryMapChip bingoCardItemData)
    {
        // Invitation chips only show the invitation page and, if assigned, the open icon; every
        // other chip type takes the bingo card branch.
        var isInvitation = bingoCardItemData.chipType == APP_DEFINE.EVENT.BINGO_MAP_CHIP_TYPE.INVITATION;
        activeInvitationPage.OnButton(isInvitation, null);

        if (isInvitation)
        {
            var isActive = bingoCardItemData.bingoStatus == APP_DEFINE.EVENT.BINGO_STATUS.ACTIVE;
            if (activeInvitationOpen != (null))
            {
                activeInvitationOpen.OnButton(isActive, null);
            }
        }
        else
        {
            var isActive = bingoCardItemData.bingoStatus == APP_DEFINE.EVENT.BINGO_STATUS.ACTIVE;
            int bingoCardClearCount = 0;
            // Counts the user cards on this chip that are cleared; for non-invitation chips the
            // dictionary must be non-null here.
            foreach (var item in bingoCardItemData.userBingoCardStatusDataDic)
            {
                if (item.Value.isClear)
                {
                    bingoCardClearCount++;
                }
            }

            // The count is zero-padded to two digits, e.g. 3 cleared cards selects icon_clear_03
            // and none selects icon_clear_00.
            UtilComponent.SetSprite(spClearCountIcon, string.Format("icon_clear_{0:D2}", bingoCardClearCount));

            // While the chip is active, the challenge marker shows and the clear marker follows
            // IsCardCleared(); otherwise the clear marker shows once any card is cleared.
            if (isActive)
            {
                activeBingoCardChalleng.OnButton(isActive, null);
                activeBingoCardClear.OnButton(bingoCardItemData.IsCardCleared(), null);
            }
            else
            {
                activeBingoCardClear.OnButton(0 < bingoCardClearCount, null);
            }

            UtilComponent.SetActive(objEffectStartButton, 0 < bingoCardClearCount);
        }

        UtilComponent.SetActive(objNotSelect, false);
        // Locked chips show the not-selectable cover and also hide the invitation open icon,
        // overriding what the invitation branch set above.
        if (bingoStoryMapChip.bingoStatus == APP_DEFINE.EVENT.BINGO_STATUS.NOT_SELECT)
        {
            UtilComponent.SetActive(objNotSelect, true);
            UtilComponent.SetActive(activeInvitationOpen, false);
        }

        UtilComponent.SetLabel(lblEffectId, string.Format(formatCreateCount, bingoStoryMapChip.mapNo));

        // Exactly one of the open-date and opening objects shows, chosen by isCloseDate; the date
        // label below is filled in either way.
        UtilComponent.SetActive(objOpenDate, bingoStoryMapChip.isCloseDate);
        UtilComponent.SetActive(objOpening, !bingoStoryMapChip.isCloseDate);
        {
            var dt = bingoStoryMapChip.openDate.ConvertFromLanguage().ToString(strFormatOpenDate);
            UtilComponent.SetLabel(lblOpenDate, string.Format(strFormatOpenTarm, dt));
        }
    }
    /// <summary>
    /// カードのクリア情報更新
    /// </summary>
    public void OnCheckClearCount()
    {
        // Each entry is first reset to 0/8 with no mark, then filled from the user card whose
        // cardType equals the entry key. If several cards match, the last one enumerated wins. A
        // null dictionary leaves every entry reset.
        foreach (var item in cardClearCountList)
        {
            item.Value.Init(null);
            if (bingoStoryMapChip.userBingoCardStatusDataDic != null)
            {
                foreach (var data in bingoStoryMapChip.userBingoCardStatusDataDic)
                {
                    if (item.Key != data.Value.mBingoCardData.cardType)
                    {
                        continue;
                    }
                    // クリア数の情報更新
                    item.Value.Init(data.Value);
                }
            }
        }
        // 表示の更新
        this.isCheckClearCount = !this.isCheckClearCount ? true : false;
        // isCheckClearCount is flipped just above, so successive calls alternately open and close
        // the summary while the counts are refreshed every time.
        UtilComponent.SetActive(objAllClearCount, isCheckClearCount);
    }
    /// <summary>
    /// ビンゴカード遷移
    /// </summary>
    public void OnSelectInvitation()
    {
        if (this.IsProcess())
        {
            return;
        }
        // ボタンタップSE
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // Locked or not-yet-open chips only show a warning with the open date and mapNo - 1, e.g.
        // chip 3 passes 2.
        if (bingoStoryMapChip.bingoStatus == APP_DEFINE.EVENT.BINGO_STATUS.NOT_SELECT || bingoStoryMapChip.isCloseDate)
        {
            var dt = bingoStoryMapChip.openDate.ConvertFromLanguage().ToString(strFormatOpenDate);
            DialogManager.Show<MessageDialogController>(false).SetMessage(string.Format(strFormatWarningText, dt, bingoStoryMapChip.mapNo - 1));
        }
        else
        {
            // ビンゴカード選択ダイアログビューを開く
            var prefabPath = APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(eventId);
            // The dialog prefab loads asynchronously and receives false, false and isEffectSelect.
            // Its decide action passes args[0], cast to the card type, to selectCallback, and its
            // cancel action clears isSelect.
            AssetBundleManager.Instance.LoadPrefab(prefabPath, UtilFile.GetPrefabName<EventBingoCardSelectDialogController>(), prefab =>
            {
                // ダイアログを閉じる場合のデフォルトボタンはないので設定する
                DialogManager.Show<EventBingoCardSelectDialogController>(prefab, false)
                        .SetData(new object[] { false, false, this.isEffectSelect })
                        .SetDecideAction((args) =>
                        {
                            selectCallback((MstEventBingoCardData)(args[0]));
                        })
                        .SetCancelButton(string.Empty, APP_DEFINE.SE_ID.CANCEL, (_) =>
                        {
                            this.isSelect = false;
                        });
            });
        }
    }

    /// <summary>
    /// ビンゴカードシーン遷移
    /// </summary>
    public void OnSelectBingoCard()
    {
        if (this.IsProcess())
        {
            return;
        }

        // Set before any asynchronous work, so the isProcess check blocks further taps until the
        // scene change or the server reply.
        this.isSelect = true;

        // ボタンタップSE
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // 前回選択したカードが現在選択中のカードと一緒なら何もしない
        if (bingoStoryMapChip.lastSelectBingoCard.cardUniqueId == BingoEventData.instance.activeBingoCardUniqueId)
        {
            // 変更もしくは前回と同じカードのため、何もしない
            // 画面遷移
            this.isSelect = false;
            // The last selected card is the event's active one, so no server call is made and the
            // scene goes straight to the card panel with the active card id; lastSelectBingoCard
            // must be non-null.
            AppMgrs.scene.Next(new EventDisplayOption(eventId), new BingoEventCardPanelDisplayOption(eventId, BingoEventData.instance.activeBingoCardId));
            return;
        }

        // 変更するため現在変更中をAPIに送る
        IDictionary<object, object> param = new Dictionary<object, object>(){
        {"event_id", eventId},
        {"bingo_card_unique_id", bingoStoryMapChip.lastSelectBingoCard.cardUniqueId},
        };

        // e.g. eventId 12 posts to event/12/bingo/change with the last selected card's unique id.
        var url = string.Format("event/{0}/bingo/change", eventId);
        var accessApi = new ApiAccess(url, param,
            (serverAccess, resultData) =>
            {
                // The card id is read when the reply arrives, from whatever lastSelectBingoCard
                // holds at that moment.
                int cardId = bingoStoryMapChip.lastSelectBingoCard.bingoCardId;
                this.isSelect = false;
                // 画面遷移
                AppMgrs.scene.Next(new EventDisplayOption(eventId), new BingoEventCardPanelDisplayOption(eventId, cardId));
            }
        );

        AppMgrs.access.AccessSet(accessApi);
    }

    /// <summary>
    /// ステージ演出
    /// </summary>
    public void OnEffectStart()
    {
        if (this.IsProcess())
        {
            return;
        }

        // These flags, the cover and the hidden header and footer are all undone in the
        // animation's completion callback; BingoEventMapDataView.IsEffectChilled polls
        // isEffectExce.
        this.isSelect = true;
        this.isEffectExce = true;
        UtilComponent.SetActive(objCover, true);
        // ボタンタップSE
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        AppMgrs.scene.HideHeaderFooter();
        var mBingoStoryMap = Cache.mst.GetBingoStoryMapData(this.eventId, this.bingoStoryMapChip.lastSelectBingoCard.mBingoCardData.mapId);

        // With an assigned template, the viewer is cloned under tr and started here; otherwise the
        // prefab is loaded from an asset bundle and started in GetLoadPrefab.
        if (assetBundleRoot != null)
        {
            var trans = UtilComponent.CopyGameObject(assetBundleRoot.gameObject, tr);
            var mBingoStoryAnim = trans.GetComponent<EventStoryAnimViewer>();
            mBingoStoryAnim.InitAnim(this.eventId, mBingoStoryMap.sceneId, () =>
            {
                this.isSelect = false;
                this.isEffectExce = false;

                UtilComponent.SetActive(objCover, false);
                AppMgrs.scene.ApearHeaderFooter();
                UtilComponent.DestroyObj(mBingoStoryAnim);
            });
        }
        else
        {
            // バンドル名
            var bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, this.bingoStoryMapChip.lastSelectBingoCard.eventId);

            // Prefab名
            var prefabName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_STORY_ANIM_CHIP, mBingoStoryMap.sceneId);

            // The bundle name uses the last selected card's eventId, and the prefab name uses the
            // story scene id; GetLoadPrefab receives the instantiated object.
            this.InstantiateAssetBundle(bundleName, prefabName, tr, this.GetLoadPrefab, false, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
        }
    }

    /// <summary>
    /// プレハブの生成
    /// </summary>
    /// <param name="instance"></param>
    private void GetLoadPrefab(GameObject instance)
    {
        // Repeats OnEffectStart's map lookup and installs the same completion callback, so both
        // loading paths restore the chip in the same way when the animation ends.
        var mBingoStoryAnim = instance.GetComponent<EventStoryAnimViewer>();
        var mBingoStoryMap = Cache.mst.GetBingoStoryMapData(this.eventId, this.bingoStoryMapChip.lastSelectBingoCard.mBingoCardData.mapId);
        mBingoStoryAnim.InitAnim(this.eventId, mBingoStoryMap.sceneId, () =>
        {
            this.isSelect = false;
            this.isEffectExce = false;

            UtilComponent.SetActive(objCover, false);
            AppMgrs.scene.ApearHeaderFooter();
            UtilComponent.DestroyObj(mBingoStoryAnim);
        });
    }
}
