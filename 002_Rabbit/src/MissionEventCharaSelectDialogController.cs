/*
 * Shows a dialog where the user picks one character for an event. Each entry of the event's
 * character dictionary sets up the view at the same position in charaDataViewList. Pushing a view
 * calls OnPushChara on the old and new views and stores the pushed view's ids. OnSelect asks for
 * confirmation in a two-button dialog, then hands the stored selectId to decideAction and hides.
 * selectIndex starts at 0, so the first view is preselected when the dialog opens.
 */
using UnityEngine;

/// <summary>
/// 妖精選択コントローラ
/// </summary>
public class MissionEventCharaSelectDialogController : EventDialogController {
	public System.Collections.Generic.List<MissionEventCharaView> charaDataViewList;
	private int selectCharaId = default(int);
	private int selectId = default(int);
	private int selectIndex = default(int);

	[Multiline] public string strFormatCheckCharaSelect = MESSAGE_DEFINE.EVENT.EVENT_CHARA_SELECT_MESSAGE;

	protected override void ViewActionPrep() {
        // i follows the dictionary's enumeration order, so the list must hold at least as many
        // views as the dictionary has entries. Any views past that count are never initialised.
        int i = 0;
        // Dictionaryの要素を順に取得する
        foreach (var kv in Cache.mst.eventCharaSelect[eventId].charaDataDic)
        {
            charaDataViewList[i].Init(i, charaDataViewList[i].charaSpeechWard.Count, eventId, kv.Value.itemId, kv.Value.selectId, kv.Value.GetItemData().dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA);
            charaDataViewList[i].InitBtn(charaDataViewList[i].btnComponent, OnPushChara);
            charaDataViewList[i].ViewWillApper(null);
            i++;
        }
        // Calls OnPushChara on the view at selectIndex (0 on first open) and stores it, so the
        // dialog opens with one character already selected.
        charaDataViewList[selectIndex].OnPushChara();
        SetSelect(charaDataViewList[selectIndex]);
        ViewPreped();
	}

	void OnPushChara(BaseDataView baseDataView) {
		if (isProcess) return;
        MissionEventCharaView table = baseDataView as MissionEventCharaView;
		// Pushing the view that is already selected does nothing, so a selection cannot be
		// switched off.
		if (table.index == selectIndex) return;
        // The previous view is updated before the pushed one, and only then are the ids replaced.
        charaDataViewList[selectIndex].OnPushChara();
        charaDataViewList[table.index].OnPushChara();
        SetSelect(table);
    }

	void SetSelect( MissionEventCharaView charaView ){
        selectCharaId = charaView.charaId;
		selectId = charaView.selectId;
		selectIndex = charaView.index;
		
		// Every selection change, including the first one, ends with a ProcessDecrement call.
		ProcessDecrement();
	}

	public void OnSelect() {
		if( isProcess == true ) return;
		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE, null );
        // If selectCharaId is not a key in the character master, a warning message is shown
        // instead of the confirm dialog.
        if (Cache.mst.chara.ContainsKey(selectCharaId) != true)
        {
            DialogManager.Show<MessageDialogController>().SetMessage(MESSAGE_DEFINE.EVENT.EVENT_CHARA_SELECT_WARNINT);
            ProcessDecrement();
        }
        else {
            DialogManager.Show<ButtonStandardDialogController>().SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
            .SetMessage(string.Format(strFormatCheckCharaSelect, Cache.mst.chara[selectCharaId].mstProfile.name))
            .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, _ =>
            {
                if (decideAction != null)
                {
                    // The callback receives selectId, not the character id, as the only array
                    // element.
                    decideAction(new object[] { selectId });
                }
                Hide();
            });
            ProcessDecrement();
        }
	}
}
