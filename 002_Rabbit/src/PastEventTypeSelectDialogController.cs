/// <summary>
/// 過去イベントの記録の種類選択ダイアログ: both buttons open the past event page with the chosen
/// reward type.
/// </summary>
public class PastEventTypeSelectDialogController : BaseDialogController
{
	public override string Path
	{
		get { return "Prefabs/Dialog/PastEventTypeSelectDialog"; }
	}

	/// 過去ランキング
	public void OnRanking()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		Hide();
		AppMgrs.scene.Next(new PastEventPageDisplayOption(APP_DEFINE.EVENT.REWARD_TYPE.RANKING), true);
	}

	/// 交換ポイントの記録
	public void OnExchange()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		Hide();
		AppMgrs.scene.Next(new PastEventPageDisplayOption(APP_DEFINE.EVENT.REWARD_TYPE.EXCHANGE), true);
	}
}
