/// <summary>
/// Offers two buttons. Each plays the confirm sound and moves to the past-event page, one opened on
/// the ranking reward type and the other on the exchange reward type.
/// </summary>
public class PastEventTypeSelectModalController : ModalController
{
		/// 過去ランキング
		public void OnRanking ()
		{
				AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.DONE);

				PageDisplayOption option = new PastEventPageDisplayOption (APP_DEFINE.EVENT.REWARD_TYPE.RANKING);

				// UX/SE有り
				AppMgrs.scene.Next (option, true);
		}
	
		/// 交換ポイントの記録
		public void OnExchange ()
		{
				AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.DONE);

				PageDisplayOption option = new PastEventPageDisplayOption (APP_DEFINE.EVENT.REWARD_TYPE.EXCHANGE);

				// UX/SE有り
				AppMgrs.scene.Next (option, true);
		}
}
