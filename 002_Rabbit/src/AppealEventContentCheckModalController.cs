/*
 * Lists the missions of one map and passes the chosen mission id back through the display option's
 * event. ViewActionPrep sets the title from the map name and copies a template view for each
 * mission. ViewActionWillApper starts CreatePosition, which lays out the views and only then plays
 * the modal animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppealEventContentCheckModalController : ModalController
{
	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	private UITable tblList;

	[SerializeField]
	private AppealEventUnlockDataView _unlockDataViewBase;

	/// <summary>
	/// 表示する内容のデータ
	/// </summary>
	private AppealEventContentCheckModalDisplayOption _targetDispOpt;

	/// <summary>
	/// 表示されてるミッション達
	/// </summary>
	private IDictionary<int, UserEventAppealContentData> _userContentDatas;

	/// <summary>
	/// ユーザーのマップデータ
	/// </summary>
	private UserEventAppealMapData _userMapData;

	/// <summary>
	/// マップ名変更ようのフォーマット
	/// </summary>
	[SerializeField]
	private string strFormatMapName = "{0}";

	/// <summary>
	/// タイトルのフォーマット
	/// </summary>
	[SerializeField]
	private string strModalTitleFomat = "{0} {1}";

	/// <summary>
	/// 表示するデータビュー。
	/// </summary>
	private List<AppealEventUnlockDataView> _dataViewList = new List<AppealEventUnlockDataView>();

	protected override void ViewActionPrep()
	{
		// 表示用オプション設定
		_targetDispOpt		= modalDispOpt as AppealEventContentCheckModalDisplayOption;
		// 内容設定
		_userContentDatas	= _targetDispOpt._userMapData._userContentData;
		_userMapData		= _targetDispOpt._userMapData;

		//タイトル
		string mapName = _userMapData._mstMapData.GetMapName(strFormatMapName);
		// The map name is formatted with strFormatMapName first, and the result is inserted into
		// strModalTitleFomat.
		UtilComponent.SetLabel(lblTitle, string.Format(strModalTitleFomat, mapName ));

		CreateMissionListData();

		ViewPreped();
	}

	protected override void ViewActionWillApper() {
		StartCoroutine( CreatePosition() );
		base.ViewActionWillApper();
	}
	/// <summary>
	/// Left empty so the base animation runs from CreatePosition after layout instead of straight
	/// away.
	/// </summary>
	public override void ViewModalAnimation() { }

	/// <summary>
	/// ユーザーが保持してるミッションニーリストを作ります
	/// </summary>
	private void CreateMissionListData() {

		//リスト要素をくれちゃん
		foreach(KeyValuePair<int, UserEventAppealContentData> data in _userContentDatas) {

			UserEventAppealContentData kuData = data.Value;

			//保持しているミッションの内容をください
			GameObject dataViewObj = UtilComponent.CopyGameObject(_unlockDataViewBase.gameObject, tblList.transform, true);

			AppealEventUnlockDataView view = dataViewObj.GetComponent<AppealEventUnlockDataView>();
			view.Init(kuData);
			view.InitBtn(view.buttonComponent, SelectMission);
			//自分で作る
			view.ViewWillApper();
			_dataViewList.Add(view);
		}

		// The template is hidden only after every copy has been made from it.
		UtilComponent.SetActive(_unlockDataViewBase, isActive:false);
	}

	/// <summary>
	/// Each view's Repositions finishes before the next one starts; the table and scroll view are
	/// laid out a frame apart afterwards.
	/// </summary>
	IEnumerator CreatePosition() {

		foreach(AppealEventUnlockDataView dataView in _dataViewList) {
			yield return StartCoroutine(dataView.Repositions());
		}

		yield return null;


		//--------------------------------

		// 再配置
		tblList.Reposition();

		yield return null;

		// スクロールビューの位置をリセットする
		scrollView.ResetPosition();

		yield return null;

		//表示させます
		//■transition 表示時のアニメーションを実行する
		base.ViewModalAnimation();
	}


	private void SelectMission(BaseDataView baseDataView)
	{
		AppealEventUnlockDataView targetUnlockData = baseDataView as AppealEventUnlockDataView;
		MstEventAppealContentData mContentData     = targetUnlockData._mstContentData;

		// All modals are closed before the handler runs, so the handler starts with no modal open.
		AppMgrs.scene.HideAllModal();

		//ミッションリスト追加の処理
		_targetDispOpt.CallEventHandler(mContentData.missionId);
	}
}
