/*
 * Shows the event's selectable characters in a fixed list of views, keeps exactly one of them
 * selected, and reports the chosen selection ID after a confirmation dialog. Init fills the views
 * and selects the first one. OnPushChara moves the selection, and OnSelect validates the choice
 * and asks for confirmation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ビンゴイベントTOPのキャラ選択パネル
/// イベントのキャラ選択データのキャラを並べ、選んだキャラを確認ダイアログの後に通知する.
/// </summary>
public class BingoEventCharaSelectViewer : ContentsBehaviour
{
	/// <summary>
	/// One view per entry of the event's charaDataDic, filled in dictionary order.
	/// </summary>
	public List<MissionEventCharaView> charaDataViewList;

	[Multiline] public string strFormatCheckCharaSelect = MESSAGE_DEFINE.EVENT.EVENT_CHARA_SELECT_MESSAGE;

	private Action<int> selectAction;
	private int selectCharaId;
	private int selectId;
	private int selectIndex;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="eventId">イベントID</param>
	/// <param name="selectAction">キャラ決定時の処理(キャラ選択ID)</param>
	public void Init(int eventId, Action<int> selectAction)
	{
		this.selectAction = selectAction;
		this.selectIndex = 0;

		int i = 0;
		// Views are filled in dictionary order. Entries beyond charaDataViewList.Count are
		// skipped, and views without an entry are left untouched.
		foreach (var kv in Cache.mst.eventCharaSelect[eventId].charaDataDic)
		{
			if (i >= charaDataViewList.Count) break;
			// The last argument is true when the character's item has the SECRET_CHARA drop type.
			charaDataViewList[i].Init(i, charaDataViewList[i].charaSpeechWard.Count, eventId, kv.Value.itemId, kv.Value.selectId, kv.Value.GetItemData().dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA);
			charaDataViewList[i].InitBtn(charaDataViewList[i].btnComponent, OnPushChara);
			charaDataViewList[i].ViewWillApper(null);
			i++;
		}
		// With no characters nothing is selected, and the selection fields keep their earlier
		// values.
		if (i == 0) return;

		// 最初のキャラを選択状態にする
		charaDataViewList[selectIndex].OnPushChara();
		SetSelect(charaDataViewList[selectIndex]);
	}

	void OnPushChara(BaseDataView baseDataView)
	{
		MissionEventCharaView charaView = baseDataView as MissionEventCharaView;
		// 選択中のキャラを押しても何もしない
		if (charaView == null || charaView.index == selectIndex) return;
		// The old and the new view both get OnPushChara before the recorded selection changes.
		charaDataViewList[selectIndex].OnPushChara();
		charaDataViewList[charaView.index].OnPushChara();
		SetSelect(charaView);
	}

	void SetSelect(MissionEventCharaView charaView)
	{
		selectCharaId = charaView.charaId;
		selectId = charaView.selectId;
		selectIndex = charaView.index;
	}

	/// <summary>
	/// 決定ボタン
	/// </summary>
	public void OnSelect()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
		// If the selected character id is missing from the master, a warning is shown instead of
		// the confirmation.
		if (!Cache.mst.chara.ContainsKey(selectCharaId))
		{
			DialogManager.Show<MessageDialogController>().SetMessage(MESSAGE_DEFINE.EVENT.EVENT_CHARA_SELECT_WARNINT);
			return;
		}
		DialogManager.Show<ButtonStandardDialogController>().SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
			.SetMessage(string.Format(strFormatCheckCharaSelect, Cache.mst.chara[selectCharaId].mstProfile.name))
			.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, _ =>
			{
				if (selectAction != null)
				{
					// The callback receives selectId, not the character id.
					selectAction(selectId);
				}
			});
	}
}
