/*
 * Shows a read-only list of the characters chosen to move, each with its level and brooch icons,
 * and a button that confirms the move. SetData supplies the list, and ViewActionPrep sets up the
 * list component with its row prefab and init callback. The rows are filled one frame after the
 * dialog appears.
 */
using UnityEngine;
using UniRx;
using System.Collections.Generic;

public class CheckMoveCharaDialogController : BaseDialogController
{
	[SerializeField]
	private UIGrid charaGrid;
	[SerializeField]
	private DataViewListComponent dataViewListComponent;
	[SerializeField]
	private GameObject objButton;
	[SerializeField]
	private UILabel lblButtonDone;

	private List<SelectCharaData> selectCharaData = new List<SelectCharaData>();

	/// <summary>
	/// Prefabへのパスの取得
	/// </summary>
	public override string	Path { get { return "Prefabs/Dialog/CheckMoveCharaDialog"; } }

	// 動的にDialog上で使用するデータを作成する
	public override DialogController SetData(params object[] args)
	{
		selectCharaData = GetArgs<List<SelectCharaData>>(0, args);
		return this;
	}

	protected override void ViewActionPrep()
	{
		dataViewListComponent.InitSetting(PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, CharaDataViewInitAction, charaGrid);
		UtilComponent.SetLabel(lblButtonDone, MESSAGE_DEFINE.BUTTON.DONE);
		base.ViewActionPrep();
	}

	protected override void ViewActionDidApper()
	{
		// Runs once, on the next Update frame after the dialog appears, and hands the list to the
		// component, which calls CharaDataViewInitAction for each row.
		Observable.NextFrame(FrameCountType.Update).First().Subscribe(_ =>{
			dataViewListComponent.InitData(selectCharaData);
		});
		base.ViewActionDidApper();
	}

	/// <summary>
	/// キャラデータ表示の初期化
	/// </summary>
	private void CharaDataViewInitAction(PrefabBehaviour prefabComponent, object data)
	{
		var componet = prefabComponent as CharaDataView;
		var charaData = data as SelectCharaData;
		componet.Init(charaData.UserCharaData);
		componet.SetBroochIcon(Cache.user.GetCharaEquipBroochDataList(charaData.UserCharaData.charaUniqueId));

		// The level comes from the sort logic's level value with "Lv." in front. The collider is
		// turned off so the cards do not react to taps.
		UtilComponent.SetLabel(componet.lblSortLv, "Lv." + SortLogic.GetSortInfoValue(APP_DEFINE.SORT.CARD_SORT_TYPE.LEVEL, charaData.UserCharaData));
		UtilComponent.SetActive(componet.lblSortLv, true);
		UtilComponent.SetBoxCollider(componet.cardBoxCollider, false);
		componet.ViewWillApper();
	}

	/// <summary>
	/// 移動ボタンを押した時の処理
	/// </summary>
	public void OnMove()
	{
		// Plays the sound and runs decideAction; this method does not hide the dialog.
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);	// 効果音再生
		if(decideAction != null) {
			decideAction();
		}
	}
}
