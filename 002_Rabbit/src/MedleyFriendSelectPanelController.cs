/*
 * Medley version of the friend select panel. It rebuilds one view per supporter, moves to the
 * medley deck select panel once a friend is chosen, and backs out to the medley music select
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Medley専用（シーン）フレンド選曲パネルコントローラ
/// </summary>
public class MedleyFriendSelectPanelController : LiveFriendSelectPanelController {

	/// <summary>
	/// 表示オプションにキャストしていくよ！
	/// （baseで共通化するとMiniLiveFriendSelectPanelコードないの判定が増え続けるのでメソッドごとに持ってくることにした）
	/// </summary>
	/// <value>The display option.</value>
	private MedleyFriendSelectPanelDisplayOption displayOption {
		get {
			return this.panelDispOpt as MedleyFriendSelectPanelDisplayOption;
		}
	}

	/// <summary>
	/// フレンド一覧をインスタンス化して表示
	/// </summary>
	public override void InstantiateObject() {
		// Old rows and the transition and visibility lists are reset first, so a rebuild keeps no
		// stale views.
		UtilComponent.DestroyChildren(this.prefabParent.transform);
		this.transitionerItems.rightObjects = new List<GameObject>();
        listDisplayChecker.ResetTargetList();

		for (int i = 0; i < this.supporterList.Count; ++i) {
			FriendParamData supporterData = this.supporterList[i];
			
			SupportDataView friendDataView = PrefabBehaviour.Load<SupportDataView>(PREFAB_PATH.PARTS.LIVE.FRIEND_INFO, prefabParent.transform, supporterData.userId.ToString());
			friendDataView.ViewWillApper(null);
			
			// The flag is true when the supporter's main center chara has no event skill, either a
			// null or an empty list, and it is handed to Init.
			bool isNotExistEventCheck = false;
			var skillList = MusicInterfaceGetDeck.GetEventSkill(Cache.mst.chara[supporterData.mainCenterCharaId], false);
			if(skillList == null || skillList.Count == 0) {
				isNotExistEventCheck = true;
			}
			friendDataView.Init(supporterData, supporterData.BroochList, MusicInterface.Instance.mstStageData, this.displayOption.HasHeader, this.displayOption.HasFooter, isNotExistEventCheck);
			friendDataView.InitBtn(friendDataView.btnComp, TapFriendObj);
			
			this.transitionerItems.rightObjects.Add(friendDataView.gameObject);
			
			// Rows stack downward from zero; with itemHeight 120 the third row (i = 2) sits at y =
			// -240.
			float posY = i * -itemHeight;
			friendDataView.transform.localPosition = new Vector3(0f, posY, 0f);
		}
		
        listDisplayChecker.AddTargetParent(prefabParent.transform);
        this.transitionerItems.SetMoveActive(null);

		// The cover is turned off only after waiting 15 frames.
		CallbackWaitForFrame(UnactiveCover, 15);
	}

    
	/// <summary>
	/// フレンドタップ時の更新
	/// </summary>
	protected override void MoveNext() {
		// The deck select panel gets the BGM id and frame flag carried by this panel's display
		// option.
		var medleyDeckSelectDispOpt = new MedleyDeckSelectPanelDisplayOption(displayOption.BgmId, displayOption.isFrame);
		AppMgrs.scene.Next(medleyDeckSelectDispOpt);
	}

	/// <summary>
	/// 戻る
	/// </summary>
	public override void OnBack() {
		// With no previous panel, back does nothing.
		if(AppMgrs.page.PreviousPanel == null) {
			return;
		}

		BaseLivePageController liveController = AppMgrs.page.CurrentPage as BaseLivePageController;
		if (liveController)
		{
			// The stage is hidden and the BGM fades over 0.5 seconds before returning to the
			// medley music select panel.
			liveController.StageApear(false);
		}
		var ctrl = AppMgrs.page.CurrentPage as MedleyEventPageController;
        ctrl.FadeOutBGM(0.5f);

		AppMgrs.scene.BackPanel(APP_DEFINE.PANEL_ID.EVENT_MEDLEY_MUSIC_SELECT);
	}
}
