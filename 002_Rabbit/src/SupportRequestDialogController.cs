/// <summary>
/// Asks whether to request support from one friend. SetData fills the support view from the
/// friend's data and brooch list. On decide, the friend's user id goes to the decide action and the
/// dialog hides; the back key behaves like cancel.
/// </summary>
public class SupportRequestDialogController : BaseDialogController {

	[UnityEngine.Space]
	public SupportDataView supportDataView;

	private FriendParamData friendParam;

	// =====================================================
	public override string Path { get { return "Prefabs/Dialog/Friend/SupportRequestDialog"; } }

	public override DialogController SetData(params object[] args)
	{
		friendParam = GetArgs<FriendParamData> (0, args);
		// Without a support view, only the friend data is kept.
		if(supportDataView != null){
			
			supportDataView.Init(friendParam,
				friendParam.BroochList,
				null,
				true,
				true);
		}
		return this;
	}
	/// <summary>
	/// ビュー初期化メソッド
	/// </summary>
	protected override void ViewActionPrep()
	{
		UtilComponent.SetLabel(lblMessage, MST_MESSAGE.LIVE.LIVE_SUPPORT_APPLY);

		ViewPreped();
	}
	// =====================================================

	//決定　ボタンタッチ時 
	public override void OnDecideButton()
	{
		// Taps are ignored unless the dialog is showing.
		if (!IsShowing) return;
		if (decideAction != null)
		{
			decideAction(friendParam.userId);
		}
		Hide();
	}

	// 親クラスのタップ無効処理を実行
	public override void OnAndroidBackButton()
	{
		OnCancelButton();
	}

}
