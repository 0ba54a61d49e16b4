/*
 * Sort picker for the friend list. It opens with the sort type passed to SetData and keeps one
 * button selected at a time. On decide, it passes the chosen type to the decide action and hides.
 */
using UnityEngine;

public class FriendSortDialogController : BaseDialogController {



	public FriendSortButton[] sortBtns;

	private APP_DEFINE.FRIEND.FRIEND_SORT_TYPE currentSortType;

	// =====================================================
	public override string Path { get { return "Prefabs/Dialog/Friend/FriendSortDialog"; } }

	public override DialogController SetData(params object[] args)
	{
		currentSortType = GetArgs<APP_DEFINE.FRIEND.FRIEND_SORT_TYPE> (0, args);
		return this;
	}
	// =====================================================
	//オーバーライド
	protected override void ViewActionWillApper()
	{
		//ソートボタン初期化
		foreach(FriendSortButton btn in sortBtns){
			// Each button starts from the type given to SetData, so SetData must run before the
			// view appears.
			btn.InitFriendSort(currentSortType);
		}
		base.ViewActionWillApper();
	}

	/// <summary>
	/// ソートボタンタッチ時
	/// </summary>
	public virtual void OnSortButton(FriendSortButton sortButton){
		foreach(FriendSortButton btn in sortBtns){
			btn.ButtonOff();
		}
		sortButton.ButtonOn();
		// The selection is only remembered here; nothing is reported until decide.
		currentSortType = sortButton.sortType;
	}

	//オーバーライド
	//決定　ボタンタッチ時 
	public override void OnDecideButton()
	{
		// Taps are ignored unless the dialog is showing.
		if (!IsShowing) return;
		if (decideAction != null)
		{
			decideAction(currentSortType);
		}
		Hide();
	}

	// 親クラスのタップ無効処理を実行
	public override void OnAndroidBackButton()
	{
		// The back key behaves like the cancel button.
		OnCancelButton();
	}
}
