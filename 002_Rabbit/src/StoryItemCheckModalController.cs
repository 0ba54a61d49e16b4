/*
 * Lists story entries in a modal, together with the player's unlock item count, the item icon and
 * an attention message for the last viewed part. The entries come from the options, either as a
 * dictionary of all unlocked stories or as a list of currently unlocked story views. One
 * StoryItemDataView is created per entry under the grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoryItemCheckModalController : ModalController
{
	public UIGrid				gridStoryItemParent;		// ボタン親

	public UISprite				spStoryItemIcon;
	public UILabel				lblStoryItemCount;
	public UILabel				lblAttention;

	/// <summary>
	/// Set only when the dictionary option is present; the dictionary then takes precedence over
	/// the list even if both are given.
	/// </summary>
	private bool isAllStoryCheck;
	private Dictionary<MstScenarioStoryData, AppData> allUnlockScenarioLiveStoryDic = null;
	private List<StoryDataView> unlockScenarioLiveStoryList = null;

	//----------------------------------------------------------------
	//	共通処理
	//----------------------------------------------------------------

	//	パネル表示前処理　初期化済み　表示前
	protected override void ViewActionPrep()
	{
		// 現在ストーリーでアンロックされているデータか
		if (modalDispOpt.option.ContainsKey ("unlock_story_list")) {
			unlockScenarioLiveStoryList = (List<StoryDataView>)(modalDispOpt.option ["unlock_story_list"]);
		}
		// このパートでアンロックされているデータか
		if (modalDispOpt.option.ContainsKey ("all_unlock_story_dic")) {
			isAllStoryCheck = true;
			allUnlockScenarioLiveStoryDic = (Dictionary<MstScenarioStoryData, AppData>)(modalDispOpt.option ["all_unlock_story_dic"]);
		}

		Init ();
	}


	//----------------------------------------------------------------
	//	メソッド
	//----------------------------------------------------------------

	private void Init()
	{
		Transform parent = this.gridStoryItemParent.transform;
		if (isAllStoryCheck) {
			// In dictionary mode, each row's story action reopens this modal with the same
			// options; rows in list mode get no action.
			foreach (KeyValuePair<MstScenarioStoryData, AppData> data in allUnlockScenarioLiveStoryDic) {
				StoryItemDataView storyItemDataView = PrefabBehaviour.Load<StoryItemDataView> (PREFAB_PATH.PARTS.STORY.STORY_ITEM_DATA_VIEW, parent);
				storyItemDataView.Init (data.Key, data.Value);
				storyItemDataView.SetStoryDataAction (() => {
					AppMgrs.scene.ShowModal (this.modalDispOpt);
				}, true);
				// Each row gets its own clone of this modal's cancel delegate, so the CANCEL
				// action must exist in the options.
				storyItemDataView.SetModalCancelButtonCallback ((Action<ModalDisplayOption>)modalDispOpt.action [BTN_TYPE.CANCEL].modalAct.Clone ());
				storyItemDataView.ViewWillApper (null);
			}
		} else {
			foreach (StoryDataView data in unlockScenarioLiveStoryList) {
				StoryItemDataView storyItemDataView = PrefabBehaviour.Load<StoryItemDataView> (PREFAB_PATH.PARTS.STORY.STORY_ITEM_DATA_VIEW, parent);
				storyItemDataView.Init (data.mStoryData, data.apiStoryData);
				storyItemDataView.SetStoryDataAction (null, false);
				storyItemDataView.SetModalCancelButtonCallback ((Action<ModalDisplayOption>)modalDispOpt.action [BTN_TYPE.CANCEL].modalAct.Clone ());
				storyItemDataView.ViewWillApper (null);
			}
		}
		// Gridを並び替える
		gridStoryItemParent.Reposition ();

		//アイテム枚数表示
		UtilComponent.SetLabel( lblStoryItemCount, string.Format( "{0}枚所持", Cache.storySelectData.storyItemCountDic [Cache.kvsUser.lastViewPartId] ) );

		//アイテム画像表示
		UtilComponent.SetSprite( spStoryItemIcon, string.Format (APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_NAME, Cache.kvsUser.lastViewPartId, 2) );

		//注意書き表示
		UtilComponent.SetLabel( lblAttention, string.Format(MESSAGE_DEFINE.MODAL.STORY_UNLOCK_ITEM_CHECK_ATTENTION,Cache.mst.scenarioPart[Cache.kvsUser.lastViewPartId].partNo ));

		// ViewPreped runs last, after the rows, layout and labels are set. The labels above all
		// look up Cache.kvsUser.lastViewPartId, which must exist in both storyItemCountDic and
		// scenarioPart.
		ViewPreped();
	}
}
