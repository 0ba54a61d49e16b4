/*
 * Plays the result screen after a guerrilla stage as a small state machine driven by Update. Init
 * stores the play result and sets ANIMATION. Update fires the animator trigger, waits until layer
 * 0 reaches the finish state, then counts up the score. Each count-up's completion callback moves
 * to the next step, ending with the rank display and the OK button. DisplayRankUpModal is then
 * called from outside: it shows rank-up modals only while the state is WAIT_DISPLAY_MODAL, and
 * otherwise runs the given action at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GuerrillaResultDataView : BaseDataView
{
	/// <summary>
	/// Update acts only on ANIMATION, START_COUNT_UP_SCORE and START_COUNT_UP_LAST_HS. The other
	/// states idle until a callback or an outside call advances them.
	/// </summary>
	private enum STATE
	{
		NONE,
		ANIMATION,
		START_COUNT_UP_SCORE,
		COUNT_UP_SCORE,
		START_COUNT_UP_LAST_HS,
		COUNT_UP_LAST_HS,
		WAIT_DISPLAY_MODAL,
		WAIT_END,
	}
	public CountUpLabel lblScore;
	public CountUpLabel lblLastHighScore;
	public UILabel lblRank;
	public TweenScale twScoreUpdate;
	public TweenScale twClassUp;
	public GameObject objOkButton;
	public GameImageView rankIcon;

	public Animator animator;
	public string animatorFinish = "FinishAnimation";
	public string keyTriggerAction = "isActive";

	private GuerrillaResultDataView.STATE state;

	private OtoStageResult stageResult;
	private PlayResultApiData eventApiData;
	private MstEventStageData stageData;
	private Action endEvent;

	int score;
	int lastHighScore;
	int rank;

	/// <summary>
	/// Set by DisplayRank when this result crosses the current rank's required score.
	/// </summary>
	bool isRankUp = false;

	/// <summary>リザルトビュー作成</summary>
	public void Init(OtoStageResult stageResult, PlayResultApiData resultApiData, MstEventStageData stageData, Action endEvent)
	{
		this.stageResult = stageResult;
		this.eventApiData = resultApiData;
		this.stageData = stageData;
		this.endEvent = endEvent;
		this.score = stageResult.Score;
		this.lastHighScore = resultApiData.LastHighScore;
		this.rank = resultApiData.guerrillaRank;
		// The OK button stays hidden until the high-score count-up has finished.
		UtilComponent.SetActive(this.objOkButton, false);

		this.state = STATE.ANIMATION;
	}

	void Update()
	{
		switch (state)
		{
			case STATE.ANIMATION:
				StartAnimation();
				break;
			case STATE.START_COUNT_UP_SCORE:
				// Polls every frame, so the score count-up waits for the animator to reach the
				// finish state.
				if(animator.GetCurrentAnimatorStateInfo(0).IsName(animatorFinish))
				{
					StartCountUpScore();
				}
				break;
			case STATE.START_COUNT_UP_LAST_HS:
				StartCountUpLastHighScore();
				break;
		}
	}

	private void StartAnimation()
	{
		this.animator.SetTrigger(keyTriggerAction);
		// The state changes right after the trigger so that the trigger fires only once.
		this.state = STATE.START_COUNT_UP_SCORE;
	}

	private void StartCountUpScore()
	{
		// The state changes before the count-up starts, so Update does not start it twice. The
		// completion callback hands over to the high-score step.
		this.state = STATE.COUNT_UP_SCORE;
		this.lblScore.InitCountUp(0, score, () => { this.state = STATE.START_COUNT_UP_LAST_HS; });
	}

	private void StartCountUpLastHighScore()
	{
		this.state = STATE.COUNT_UP_LAST_HS;
		
		// A strictly higher score counts as a new record. For example, score 800 against a
		// previous 500 plays the tween and counts up to 800, while score 400 counts up to 500.
		bool bTblScoreUpdate = score > lastHighScore;
		if (bTblScoreUpdate)
		{
			twScoreUpdate.PlayForward();
		}

		int last = bTblScoreUpdate ? score : lastHighScore;

		this.lblLastHighScore.InitCountUp(0, last, () => {
			this.state = STATE.WAIT_DISPLAY_MODAL;
			this.DisplayRank();
			UtilComponent.SetActive(this.objOkButton, true);
		});
	}

	private void DisplayRank()
	{
		// The rank comes from the server result, and its master row gives the name, the icon and
		// the required score.
		MstEventGuerrillaRankData mEventGuerrillaRankData = Cache.mst.guerrillaEventRankData[stageData.eventId][rank];
		lblRank.text = mEventGuerrillaRankData.rankName;
		UtilComponent.SetActive(rankIcon, true);
		rankIcon.LoadEventGuerrillaImage(stageData.eventId, mEventGuerrillaRankData.rank);

		// If the previous high score was below this rank's required score, the rank was reached in
		// this play. For example, a previous 900 with a required 1000 plays the class-up tween.
		if (lastHighScore < mEventGuerrillaRankData.requireScore)
		{
			isRankUp = true;
			twClassUp.PlayForward();
		}
	}

	public void OnPushEnd()
	{
		if(endEvent != null)
		{
			this.endEvent();
		}
	}

	public void DisplayRankUpModal(Action endAction)
	{
		// Modals are offered only after the count-ups have finished. In every other case,
		// including no rank change, control passes straight to endAction.
		if(this.state == STATE.WAIT_DISPLAY_MODAL)
		{// ランクアップ演出待ち
			int before = 0;
			Dictionary<int, MstEventGuerrillaRankData> rankDatas = Cache.mst.guerrillaEventRankData[stageData.eventId];
			// 前回のハイスコア >= 必要スコア の、最大のランクを求める
			foreach(var data in rankDatas)
			{
				if(this.lastHighScore >= data.Value.requireScore)
				{
					before = data.Value.rank;
				}
				else
				{
					break;
				}
			}
			// When a modal is shown, endAction is not called and the state moves to WAIT_END, so
			// later calls to this method only run their action.
			if(before < rank)
			{// 変わったので、ランクアップ
				ShowModal(before);
				this.state = STATE.WAIT_END;
				return;
			}
		}
		if(endAction != null)
		{
			endAction();
		}
	}

	private void ShowModal(int lastRank)
	{
		ModalDisplayOption option = new ModalDisplayOption(PREFAB_PATH.MODAL.EVENT_GUERRILLA_RANK_UP_MODAL,false);
		option.option.Add("event_id", stageData.eventId);
		option.option.Add("before_rank", lastRank);
		// Each modal steps up exactly one rank.
		option.option.Add("after_rank", lastRank + 1);
		option.action[BTN_TYPE.CANCEL] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, (x)=>{
			// 続きの報告に連続で促す
			if(lastRank+1 < rank){
				ShowModal(lastRank+1);
			}
		});
		AppMgrs.scene.ShowModal(option, false, true);
	}
}
