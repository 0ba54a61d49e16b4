/*
 * Shows one live challenge goal and whether it is already cleared. InitLiveChallengeItem writes
 * the goal parameter, adds a score threshold for grade goals, works out isCleard from the stored
 * result, then fills the base item label and the condition texts. InitIconAnimation reads
 * isCleard, so it must come after init.
 */
using System;
using UnityEngine;

public class LiveChallengeItemInfoDataView : ItemInfoDataView
{
	public UILabel clearLimit;
	public UILabel clearLimit2;
	public UILabel lblClearTypeTitle;
	public UILabel lblClearCondition;

	private bool isCleard;

	//
	// Public Methods
	//
	public void InitLiveChallengeItem(MstStageChallengeParamData paramData, ChallengeClearApiData clearData)
	{
		UtilComponent.SetLabel( clearLimit, paramData.param.ToUpper() );
		if( paramData.challengeType == MstStageChallengeData.CHALLENGE_TYPE.GRADE )
		{
			SetGradeScore( paramData );
		}

		// A goal counts as cleared only when the stored value is strictly above challengeGrade:
		// with challengeGrade 3, a combo count of 3 is not cleared; missing clear data means not
		// cleared.
		isCleard = false;
		if( clearData != null )
		{
			switch( paramData.challengeType )
			{
				case MstStageChallengeData.CHALLENGE_TYPE.GRADE:
					isCleard = paramData.challengeGrade < clearData.grade;
					break;
				case MstStageChallengeData.CHALLENGE_TYPE.COMBO:
					isCleard = paramData.challengeGrade < clearData.comboCount;
					break;
				case MstStageChallengeData.CHALLENGE_TYPE.CLEAR:
					isCleard = paramData.challengeGrade < clearData.clearCount;
					break;
			}
		}

		SetItemLabel( paramData );
		SetConditionTitle( paramData );
	}

	private void SetConditionTitle( MstStageChallengeParamData paramData )
	{
		// Only grade goals set the type title; other types write the condition label alone.
		switch( paramData.challengeType )
		{
			case MstStageChallengeData.CHALLENGE_TYPE.GRADE:
				UtilComponent.SetLabel( lblClearTypeTitle, MST_MESSAGE.LIVE.LIVE_GRADE );
				UtilComponent.SetLabel( lblClearCondition, MST_MESSAGE.LIVE.LIVE_CHALLENGE_SCORE_LIMIT );
				break;
			case MstStageChallengeData.CHALLENGE_TYPE.COMBO:
				UtilComponent.SetLabel( lblClearCondition, MST_MESSAGE.LIVE.LIVE_CHALLENGE_COMBO_LIMIT );
				break;
			case MstStageChallengeData.CHALLENGE_TYPE.CLEAR:
				UtilComponent.SetLabel( lblClearCondition, MST_MESSAGE.LIVE.LIVE_CHALLENGE_PLAY_LIMIT );
				break;
		}
	}

	private void SetGradeScore( MstStageChallengeParamData paramData )
	{
		MstStageData stageData = null;
		switch( paramData.stageKind )
		{
			case APP_DEFINE.LIVE.STAGE_KIND.NORMAL:
				stageData = Cache.mst.GetMstStageDataOne( paramData.stageId );
				break;
			case APP_DEFINE.LIVE.STAGE_KIND.EVENT:
				stageData = Cache.mst.GetMstEventStageDataOne( paramData.stageId );
				break;
		}

		// Stage kinds other than normal and event, a missing stage, or a letter outside SS to C
		// all leave the threshold at 0.
		int grade = 0;
		if( stageData != null )
		{
			switch( paramData.param.ToUpper() )
			{
				case "SS":
					grade = stageData.rank_ss;
					break;
				case "S":
					grade = stageData.rank_s;
					break;
				case "A":
					grade = stageData.rank_a;
					break;
				case "B":
					grade = stageData.rank_b;
					break;
				case "C":
					grade = stageData.rank_c;
					break;
			}
		}
		UtilComponent.SetLabel( clearLimit2, string.Format( MST_MESSAGE.LIVE.LIVE_CHALLENGE_SCORE_CONDITION, grade ) );
	}

	public void InitIconAnimation()
	{
		InitGetIconAnim( isCleard, false );
	}

	/// <summary>
	/// Forces the icon on regardless of isCleard.
	/// </summary>
	public void StartStumpAnimation()
	{
		InitGetIconAnim( true, true );
	}
}
