/*
 * Lets the player choose one event character from a fixed set of views and then confirm the
 * choice. ViewActionPrep sets up one view per master character entry, then toggles and records the
 * view at selectIndex, which is 0 on first open. OnPushChara toggles the old and new views and
 * updates the selection. OnSelect asks for confirmation in a two-button modal; on DONE it passes
 * selectId to the option's charaSelectBack and closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionEventCharaSelectModalController : ModalController {
    public List<MissionEventCharaView> charaDataViewList;

    /// <summary>
    /// {0} receives the chosen character's profile name.
    /// </summary>
    [Multiline]
    public string strFormatCheckCharaSelect = "{0}\nと一緒にケーキスタンドを仕上げますか？";

    /// <summary>
    /// The id is checked against Cache.mst.chara in OnSelect, selectId is what the callback
    /// receives, and selectIndex indexes charaDataViewList.
    /// </summary>
    private int selectCharaId;
    private int selectId;
    private int selectIndex;

    protected override void ViewActionPrep() {
        var opt = modalDispOpt as MissionEventCharaSelectModalDisplayOption;

        var index = 0;
        // Views are matched to entries by enumeration order, so the list needs at least as many
        // views as entries.
        foreach (var eventSelectCharaData in Cache.mst.eventCharaSelect[opt.eventId].charaDataDic) {
            charaDataViewList[index].Init(index, charaDataViewList[index].charaSpeechWard.Count,
                                            opt.eventId, eventSelectCharaData.Value.itemId, eventSelectCharaData.Value.selectId);
            charaDataViewList[index].InitBtn(charaDataViewList[index].btnComponent, OnPushChara);
            charaDataViewList[index].ViewWillApper();

            ++index;
        }

        charaDataViewList[selectIndex].OnPushChara();
        SetSelect(charaDataViewList[selectIndex]);

        ViewPreped();
    }

    private void OnPushChara(BaseDataView baseDataView) {
        if (isProcess)
            return;

        var dataView = baseDataView as MissionEventCharaView;

        // Pushing the view that is already selected does nothing.
        if (dataView.index == selectIndex)
            return;

        // Calling OnPushChara on both the old and the new view toggles their selected look.
        charaDataViewList[selectIndex].OnPushChara();
        charaDataViewList[dataView.index].OnPushChara();

        SetSelect(dataView);
    }

    private void SetSelect(MissionEventCharaView charaView) {
        selectCharaId = charaView.charaId;
        selectId = charaView.selectId;
        selectIndex = charaView.index;

        ProcessDecrement();
    }

    public void OnSelect() {
        if (isProcess)
            return;

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // A character id missing from the master table shows a prompt to choose a character, and
        // the modal stays open.
        if (!Cache.mst.chara.ContainsKey(selectCharaId)) {
            var msgModalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
            msgModalDispOpt.option["message"] = string.Format("キャラを選択してください！");

            AppMgrs.scene.ShowModal(msgModalDispOpt, true, true);

            ProcessDecrement();
            return;
        }

        var modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.BUTTON_STANDARD);

        modalDispOpt.option[APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT] = APP_DEFINE.MODAL.BUTTON_TYPE.TWO;
        modalDispOpt.option["message"] = string.Format(strFormatCheckCharaSelect,
            Cache.mst.chara[selectCharaId].mstProfile.name);

        modalDispOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (option) => {
            var opt = this.modalDispOpt as MissionEventCharaSelectModalDisplayOption;

            if (opt.charaSelectBack != null)
                opt.charaSelectBack(selectId);

            HideModal();
        });

        AppMgrs.scene.ShowModal(modalDispOpt, true, true);

        ProcessDecrement();
    }
}
