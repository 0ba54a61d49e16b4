/// <summary>
/// Fills the rank-up screen from three required options: rankupMessageData, beforeRank and
/// afterRank. The message goes to the label and, if the typewriter exists, to the typewriter at the
/// user's saved text speed. Before and after ranks use formatRank, so afterRank 5 gives RANK5,
/// while lblNowRank shows just 5. lblGetRank shows the message data's rank text, or afterRank when
/// that text is empty. Four known bonus types pick the item icon sprite; any other type leaves the
/// sprite unchanged. The view is then marked prepared.
/// </summary>
public class RankUpBonusModalController : ModalController
{
		[System.NonSerialized]
		public string formatRank = "RANK{0}";

		public UILabel lblRankUpMessage;
		public TypewriterEffect typeMessage;
		public UILabel lblBeforeRank;
		public UILabel lblAfterRank;
		public UILabel lblNowRank;
		public UILabel lblGetRank;
		public UISprite itemIcon;

		protected override void ViewActionPrep ()
		{
				var rankUpData = (RankUpMessageData)modalDispOpt.option ["rankupMessageData"];
				var beforeRank = (int)modalDispOpt.option ["beforeRank"];
				var afterRank = (int)modalDispOpt.option ["afterRank"];
		
				if (typeMessage != null) {
						typeMessage.myText = rankUpData.message;
						typeMessage.charsPerSecond = Cache.kvsOption.textSpeedVolume;
				}
				UtilComponent.SetLabel (lblRankUpMessage, rankUpData.message);
				UtilComponent.SetLabel (lblNowRank, afterRank);
				UtilComponent.SetLabel (lblAfterRank, string.Format (formatRank, afterRank));
				UtilComponent.SetLabel (lblBeforeRank, string.Format (formatRank, beforeRank));
				if (string.IsNullOrEmpty (rankUpData.rank)) {
						UtilComponent.SetLabel (lblGetRank, afterRank);
				} else {
						UtilComponent.SetLabel (lblGetRank, rankUpData.rank);
				}
				
				if (itemIcon != null) {
						switch (rankUpData.bonusType) {
						case APP_DEFINE.RESULT.RANKUP_BONUS_TYPE.STELLA_STONE:
								itemIcon.spriteName = "icon_stella";
								break;
						case APP_DEFINE.RESULT.RANKUP_BONUS_TYPE.FRIEND_PT:
								itemIcon.spriteName = "icon_friend";
								break;
						case APP_DEFINE.RESULT.RANKUP_BONUS_TYPE.GOLD:
								itemIcon.spriteName = "icon_gold";
								break;
						case APP_DEFINE.RESULT.RANKUP_BONUS_TYPE.TICKET:
								itemIcon.spriteName = "icon_ticket";
								break;
						}
				}
				
				ViewPreped ();
		}

}
