/*
 * Lists the tour missions of one area and reports the chosen mission id through the option's
 * endAction. ViewActionPrep takes the missions, callback and area name from the option and copies
 * a template view for each mission. ViewActionWillApper starts CreatePosition, which lays out
 * every view before playing the modal animation. Picking a mission that differs from one already
 * selected first asks for confirmation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TourEventMissionCheckModalController : ModalController {

	/// <summary>
	/// ライブ課題を上げたい時のモーダルの文字枠です
	/// {0}に対象のエリア名を入れてください
	/// </summary>
	public string strModalTitleFomat = "【{0}】ライブ課題";

	/// <summary>
	/// すでに課題クリアのミッションが選択されているときに表示される文です
	/// </summary>
	[Multiline]
	public string strFormatMissionChange = "挑戦中のミッションがありますが切り替えますか？";

	/// <summary>
	/// スクロールビュー。
	/// </summary>
	public UIScrollView scrollView;

	/// <summary>
	/// 一覧の表示オブジェクトです
	/// 	</summary>
	public UITable			tblList;

	/// <summary>
	/// リストの項目
	/// </summary>
	public TourEventMissionDataView missionDataViewBase;

	/// <summary>
	/// 表示する内容のデータ
	/// </summary>
	private TourEventMissionCheckModalDislpayOption targetDispOpt;

	/// <summary>
	/// 表示されているミッション
	/// </summary>
	IDictionary<int, UserEventTourMissionData> uMissionData;

	/// <summary>
	/// clickしたときのaction
	/// </summary>
	System.Action<int> endAction;

	/// <summary>
	/// 表示するデータビュー。
	/// </summary>
	List<TourEventMissionDataView> dataViewList = new List<TourEventMissionDataView>();
	protected override void ViewActionPrep() {

		// 表示用オプション設定
		targetDispOpt = modalDispOpt as TourEventMissionCheckModalDislpayOption;
		// 内容設定
		uMissionData = targetDispOpt.uMissionData;
		endAction = targetDispOpt.endAction;

		//タイトル
		UtilComponent.SetLabel(lblTitle, string.Format(strModalTitleFomat, targetDispOpt.mAreaData.areaName));

		CreateMissionListData();

		ViewPreped();
	}

	protected override void ViewActionWillApper() {
		StartCoroutine( CreatePosition() );
		base.ViewActionWillApper();
	}
	/// <summary>
	/// Left empty so the base animation runs from CreatePosition only after layout.
	/// </summary>
	public override void ViewModalAnimation() {}


	/// <summary>
	/// ユーザーが保持してるミッションニーリストを作ります
	/// </summary>
	private void CreateMissionListData() {

		
		//リスト要素をくれちゃん
		//■logic コレクションアイテムの描画の設定
		foreach(KeyValuePair<int, UserEventTourMissionData> data in uMissionData) {

			UserEventTourMissionData	kuData	= data.Value;
			
			//保持しているミッションの内容をください
			//■logic コレクションアイテムの生成
			GameObject dataViewObj	= UtilComponent.CopyGameObject(missionDataViewBase.gameObject, tblList.transform, true);
			
			TourEventMissionDataView	view	= dataViewObj.GetComponent<TourEventMissionDataView>();
			view.Init(kuData);
			// Every row calls SetMission when pressed, and that method reads the row's master
			// mission data.
			view.InitBtn(view.buttonComponent, SetMission);
			//自分で作る
			view.ViewWillApper();
			dataViewList.Add(view);

			
		}
	}
	
	/// <summary>
	/// Each row's Repositions runs to completion in turn; the table and scroll view are then laid
	/// out a frame apart.
	/// </summary>
	IEnumerator CreatePosition() {

		foreach(TourEventMissionDataView dataView in dataViewList) {
			yield return StartCoroutine( dataView.Repositions() );
		}

		yield return null;

		
		//--------------------------------
		
		// 再配置
		//■view 指定したSpriteモードの表示位置を調整する
		tblList.Reposition();
		
		yield return null;
		
		// スクロールビューの位置をリセットする
		//■view スクロール部の表示を再設定する
		scrollView.ResetPosition();
		
		yield return null;

		
		//表示させます
		//■transition 表示時のアニメーションを実行する
		base.ViewModalAnimation();
	}

	private void SetMission(BaseDataView baseDataView) {
		TourEventMissionDataView targetLogprof = baseDataView as TourEventMissionDataView;
		MstEventTourMissionData mMissionData = targetLogprof.mMissionData;


		//いま入ってるのが別の課題がクリアしてるものだったら、本当にいいの？ってメッセージ
		//設定されているものがあって、同じじゃないなら
		if(targetDispOpt.selectMissionId != 0 && targetDispOpt.selectMissionId != mMissionData.tourMissionId) {
			//表示オプション生成
			ModalDisplayOption confirmDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.BUTTON_STANDARD,false);

			confirmDispOpt.option["message"] = strFormatMissionChange;
			// The confirmation uses a two-button layout; only the DONE action is set here.
			confirmDispOpt.option[APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT] = APP_DEFINE.MODAL.BUTTON_TYPE.TWO;
			confirmDispOpt.action[BTN_TYPE.DONE] = new ModalBtnOption( MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (ModalDisplayOption modalDispOpt) => {

				AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

				//■transition モーダルを全て削除する
				AppMgrs.scene.HideAllModal();
				
				if(endAction != null) {
					endAction(mMissionData.tourMissionId);
				}
				
			});

			AppMgrs.scene.ShowModal(confirmDispOpt, true, true);
		} else {
			// With no conflict, only this modal closes before endAction runs; a null endAction is
			// skipped.
			HideModal();
			if(endAction != null) {
				endAction(mMissionData.tourMissionId);
			}
		}
	}
}
