/// <summary>
/// 課金確認ダイアログコントローラー
/// </summary>
public class PurchaseCheckDialogController : BaseDialogController
{
	#region SerializeField
	/// <summary>
	/// Whole object holding the no-refund wording; it is hidden when an item is being confirmed.
	/// </summary>
	public UnityEngine.GameObject objASCT;  // 返金不可文言
	public UILabel lblItemName;             // アイテム名
	public UILabel lblASCT;                 // android 用返金不可文言
	#endregion

	#region プロパティ
	/// <summary>
	/// パスを取得
	/// </summary>
	/// <value>The path.</value>
	public override string Path
	{
		get { return "Prefabs/Dialog/PurchaseCheckDialog"; }
	}
	#endregion

	#region インスタンス変数
	/// <summary>
	/// Stays null unless SetData is given an item; ViewActionWillApper uses null to pick the
	/// purchase layout.
	/// </summary>
	private MstCureItemData cureItemData;	// 回復アイテムデータ
	#endregion

	#region メソッド
	/// <summary>
	/// 初期処理
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="args">Arguments.</param>
	public override DialogController SetData(params object[] args)
	{
		// Argument 0 is the cure item; SelectCureTypeDialogController passes it when confirming an
		// owned item, and its stone path shows this dialog without calling SetData.
		cureItemData = GetArgs<MstCureItemData> (0, args);
		return this;
	}

	/// <summary>
	/// 表示直前処理
	/// </summary>
	protected override void ViewActionWillApper()
	{
		// 課金専用のダイアログより呼ばれた場合と、回復(体力、メロ星)用のダイアログより呼ばれた場合の表示切り替え
		if (cureItemData == null) {
			// 課金用の表示に切り替え
			UtilComponent.SetLabel(lblItemName, MST_MESSAGE.ITEM.MELODY_STAR_NAME);
			// Only this branch fills the no-refund label; the item branch hides its object
			// instead.
			UtilComponent.SetLabel(lblASCT, MST_MESSAGE.USER_TERM.ASCT);
		} else {
			// アイテム名を表示
			UtilComponent.SetLabel(lblItemName, cureItemData.itemName);

			// 返金不可文言を非表示
			UtilComponent.SetActive(objASCT, false);
		}

		base.ViewActionWillApper();
	}

    /// <summary>
    /// 返金不可についての文言表示ボタン
    /// </summary>
	public void OnASCT()
	{
		// Opens a one-button Type1 scroll-text dialog with the Android no-refund text over this
		// one, with a Close button.
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		// ダイアログ呼出
		DialogManager.Show<ScrollTextDialogController> (false)
			.SetButtonType (APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
			.SetData(ScrollTextDialogController.DisplayType.Type1)
			.SetMessage(MST_MESSAGE.USER_TERM.ASCT_ANDROID)
			.SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.DONE);
	}
	#endregion
}
