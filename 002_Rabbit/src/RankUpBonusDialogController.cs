/*
 * Shows the rank-up result dialog. SetData takes the message data, the rank before and the rank
 * after, and turns on exactly one of two views: the plain view when the bonus type is NONE and the
 * item view otherwise. Before display, ViewActionPrep hands the same data to both views, so the
 * hidden one is filled too, and then marks the dialog prepared.
 */
using static APP_DEFINE;

/// <summary>
/// ランクアップボーナスダイアログコントローラー
/// </summary>
public class RankUpBonusDialogController : BaseDialogController
{
	#region SerializeField
	public RankUpBonusNormalView normalView;
	public RankUpBonusTicketView ticketView;
	#endregion

	#region プロパティ
	/// <summary>
	/// プレファブのパスを取得
	/// </summary>
	/// <value>プレファブのパス</value>
	public override string Path
	{
		get { return "Prefabs/Dialog/RankUpBonusDialog"; } 
	}
	#endregion

	#region インスタンス変数
	private RankUpMessageData data;
	private int beforeRank;
	private int afterRank;
	#endregion

	#region メソッド
	/// <summary>
	/// 初期処理
	/// </summary>
	/// <param name="args">Arguments.</param>
	/// <returns>The data.</returns>
	public override DialogController SetData(params object[] args)
	{
		//メッセージデータ取得
		data = GetArgs<RankUpMessageData> (0, args);

		beforeRank = GetArgs<int> (1, args);
		afterRank = GetArgs<int> (2, args);

		// ランクアップボーナスの表示切り替え
		if (data.bonusType == RESULT.RANKUP_BONUS_TYPE.NONE) {
			UtilComponent.SetActive (normalView, true);
			UtilComponent.SetActive (ticketView, false);

		} else {
			UtilComponent.SetActive (normalView, false);
			UtilComponent.SetActive (ticketView, true);
		}

		return this;
	}

	/// <summary>
	/// 事前処理
	/// </summary>
	protected override void ViewActionPrep()
	{
		//各Viewデータセット
		normalView.SetData (data, beforeRank, afterRank);
		ticketView.SetData (data, beforeRank, afterRank);
		this.ViewPreped();
	}

	/// <summary>
	/// バックボタン
	/// </summary>
	public override void OnAndroidBackButton()
	{
		// Android back acts as the decide button, so back behaves exactly like pressing decide.
		OnDecideButton ();
	}
	#endregion
}
