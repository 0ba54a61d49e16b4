/*
 * Offers preset sort buttons; tapping one passes CARD_SORT_TYPE.NOT and that button's sort type to
 * decideAction, then closes the dialog.
 */
using UnityEngine;

/// <summary>
/// 推奨ダイアログ
/// </summary>
public class RecommendedDialogController : BaseDialogController
{
	//SortButton
	[Space]
	public SortButton[] buttons;

	/// <summary>
	/// パス情報
	/// </summary>
	public override string Path {
		get {
			return "Prefabs/Dialog/Live/RecommendedDialog";
		}
	}
	/// <summary>
	/// 表示する前の処理を書く
	/// </summary>
	protected override void ViewActionPrep()
	{
		//ラベル設定
		lblTitle.SetLabel(MST_MESSAGE.DECK.RECOMMEND_TITLE);

		//ボタン生成
		foreach (var b in buttons) {
			// Each button assigned in the inspector is set up from its own sortType and wired to
			// OnSortButton.
			b.SetButton (b.sortType);
			b.InitBtn (b.buttonComponent, OnSortButton);
			b.ViewWillApper (null);
		}

		//初期化完了
		ViewPreped ();
	}

	//ソートボタンの処理
	public void OnSortButton(BaseDataView data){
		SortButton sort = data as SortButton;
		if (decideAction != null) {
			decideAction (APP_DEFINE.SORT.CARD_SORT_TYPE.NOT, sort.sortType);
		}
		Hide ();
	}

}
