/*
 * Debug modal that lists teams and passes on the character IDs chosen within one. It loads a
 * selection view for ID 100, one for 0, and then one per team master entry, each calling
 * OnTeamSelect with its ID. That opens a character selection modal for the team. Its result is
 * mapped from profile IDs to character IDs and handed to the callback of the options this modal
 * was opened with.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チーム選択モーダルを表示する
/// </summary>
public class DebugTeamSelectModalController : ModalController
{
	/// <summary>
	/// チーム選択の一覧のルート
	/// </summary>
	public Transform viewArea;

	/// <summary>
	/// IDのリスト
	/// </summary>
	private List<int> charaIdList = new List<int>();

	protected override void ViewActionPrep()
	{
		// 先に作っておく
		var dataList = new List<DebugCharaSelectDataView>();

		//um ID TEAM に合わせて数字を設定
		var uummuTeamView = PrefabBehaviour.Load<DebugCharaSelectDataView>(PREFAB_PATH.PARTS.DEBUG.DEBUG_CHARA_SELECT, viewArea);
		uummuTeamView.Init(100, APP_DEFINE.DEBUG_CHARA.ID_TYPE.TEAM, OnTeamSelect);

		dataList.Add(uummuTeamView);

		// ゲストは TEAM::UUMUの後に入れたいので順番に気をつけてください
		{
			var guestTeamView = PrefabBehaviour.Load<DebugCharaSelectDataView>(PREFAB_PATH.PARTS.DEBUG.DEBUG_CHARA_SELECT, viewArea);
			guestTeamView.Init(0, APP_DEFINE.DEBUG_CHARA.ID_TYPE.TEAM, OnTeamSelect);

			dataList.Add(guestTeamView);
		}

		foreach (var item in Cache.mst.team)
		{
			var prefabView = PrefabBehaviour.Load<DebugCharaSelectDataView>(PREFAB_PATH.PARTS.DEBUG.DEBUG_CHARA_SELECT, viewArea);
			prefabView.Init(item.Value.team_id, APP_DEFINE.DEBUG_CHARA.ID_TYPE.TEAM, OnTeamSelect);

			dataList.Add(prefabView);
		}

		// All views are loaded first and only then told to appear.
		foreach(var data in dataList)
		{
			data.ViewWillApper();
		}
		ViewPreped();
	}

	/// <summary>
	/// アイドルたちの選択を表示する
	/// </summary>
	/// <param name="teamId">ID：TEAM</param>
	public void OnTeamSelect(int teamId)
	{
		var mdo = new ModalDisplayOption(PREFAB_PATH.MODAL.DEBUG_CHARA_SELECT, false);
		mdo.option.Add("teamId", teamId);
		// Cancelling the selection modal reopens this modal with its own display options.
		mdo.action[BTN_TYPE.CANCEL] = new ModalBtnOption(
				MESSAGE_DEFINE.BUTTON.CLOSE,
				seId: APP_DEFINE.SE_ID.CANCEL,
				action: (modalBtnOpt) =>
				{
					AppMgrs.scene.ShowModal(modalDispOpt);
				});
		mdo.CharaSelectAction = SelectedCharaNameToId;
		AppMgrs.scene.ShowModal(mdo);
	}

	/// <summary>
	/// 選択したキャラ名称からID
	/// </summary>
	/// <param name="charaProfileIdList">Id list.</param>
	private void SelectedCharaNameToId(List<int> charaProfileIdList)
	{
		// AddPageCharaPowerUpController参照
		// 所持キャラIDを取得
		foreach (var masterChara in Cache.mst.chara)
		{
			//見つかっていないキャラは除生
			if (charaProfileIdList.Contains(masterChara.Value.charaProfileId))
			{
				// Each master character whose profile ID is in the selected list adds its
				// character ID.
				charaIdList.Add(masterChara.Value.charaId);
			}
		}

		HideModal();
		// The converted IDs go to the callback set on this modal's own display options, after the
		// modal is hidden.
		modalDispOpt.CharaSelectAction(charaIdList);
	}
}
