/// <summary>
/// Shows the rank-up bonus messages one dialog at a time and then runs endAction. CheckRankUpBonus
/// stores the data and the callback. DisplayModal shows the entry at nowModalIndex, advances the
/// index, and calls itself again from the OK button until the list runs out. nowModalIndex is never
/// reset, so a second call on the same instance resumes where the first one stopped.
/// </summary>
public class RankUpBonusChecker
{
	private	RankUpBonusApiData	rankupBonusData;
	private	System.Action		endAction;
	private	int					nowModalIndex;
	public void CheckRankUpBonus( RankUpBonusApiData rankupBonusData , System.Action endAction )
	{
		this.endAction = endAction;
		this.rankupBonusData = rankupBonusData;

		if( rankupBonusData.isOpenRankUpModal )
		{
			DisplayModal();
		}
		else
		{
			EndAllModalDisplay();
		}
	}

	private	void DisplayModal()
	{
		if( this.nowModalIndex >= this.rankupBonusData.modalMessageList.Count )
		{
			EndAllModalDisplay();
			return;
		}

		RankUpMessageData	_rankupMessageData = rankupBonusData.modalMessageList[ this.nowModalIndex ];
		this.nowModalIndex++;

		var dialog = DialogManager.Show<RankUpBonusDialogController>( false );

		dialog.SetData( _rankupMessageData , this.rankupBonusData.beforeRank , this.rankupBonusData.afterRank );
		dialog.SetDecideButton( MST_MESSAGE.BUTTON.OK , APP_DEFINE.SE_ID.DONE , _args => DisplayModal() );
	}

	private	void EndAllModalDisplay()
	{
		if( this.endAction != null )
		{
			this.endAction();
		}
	}
}
