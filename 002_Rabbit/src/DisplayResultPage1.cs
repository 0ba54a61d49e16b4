/*
 * Runs the first result page as a chain of callbacks: the modal opens, the score plays, the user
 * experience gauge fills, rank-up bonuses are checked, then coins, friend points and drops follow.
 * Finally the OK button is enabled and the resume point is saved. Update turns any mouse-up
 * outside DISP_FIRST_ITEM into a skip of whatever stage playState names. PushNextButton guards
 * double presses, shows the event high-score dialog when it applies, and ends the page after 0.5
 * s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DisplayResultPage1 : ContentsBehaviour {
    
    /// <summary>
    /// Values are explicit in places: DISP_USER_DATA is 4 and DISP_GET_COIN is 6, so 3 and 5 are
    /// unused and the later members continue from 7 to 10.
    /// </summary>
    public enum STATE : int
    {
        NONE,

        DISP_FIRST_ITEM,        // 最初に獲得したアイテムを表示

        DISP_PLAY_SCORE,        // スコアを演出
        
        DISP_USER_DATA = 4,     // ユーザー経験値を演出

        DISP_GET_COIN = 6,      // コイン獲得演出

        DISP_GET_FRIEND_P,      // フレンドポイント獲得演出
        
        DISP_GET_ITEM,          // アイテム獲得演出

        WAIT_NEXT_PAGE,         // 次ページに進む準備中
        OK_PUSHED,              // OKボタンが押された
    }

    public DisplayResultScore			displayResultScore;
    public MusicDataView				musicDataView;
    public StageDataView				stageDataView;
    public UserExpGauge					userExpGauge;
    public CountUpLabel					getGold;
    public CountUpLabel					getFriendPoint;
    public DisplayResultGetItem         diplayReusltGetItem;
    public UIButton						okButton;
    public GameObject                   objTapScreen;
    public Animator                     pinsBonusAnimator;
    /// <summary>
    /// Animator trigger names for the pins bonus effects; they can be changed in the inspector.
    /// </summary>
    public string                       keyExpBonus = "isExpBonus";
    public string                       keyGoldBonus = "isGoldBonus";
    public string                       keyFpBonus = "isFpBonus";

    private OtoStageResult				stageResult;
    private PlayResultApiData			resultData;

    private System.Action				playVoiceAction;
    private System.Action				endPageAction;

    public Animator						modalAnimator;
    /// <summary>
    /// Starts at DISP_FIRST_ITEM, the one state in which Update ignores taps.
    /// </summary>
    public STATE						playState = STATE.DISP_FIRST_ITEM;

    public GameObject objGetPtByEventSkillRoot;
	public UILabel lblGetPtByEventSkill;

    public UILabel lblGetExp;
    public UILabel lblGetGold;
    public UILabel lblGetFp;
    public UILabel lblGetDrop;
    public UILabel lblNoDrop;
    
    public GameImageView imageViewEventSkillIcon;
    public GameImageView imageViewEventSkillIconLight;
    

    /// <summary>
    /// Only InitPage1 clears this flag. After one tap, every later stage is skipped as soon as it
    /// sets its playState, because Update sees the flag still set.
    /// </summary>
    bool isSkip = false;
    private bool isPushedNext;

    public void InitAnimator()
    {
        modalAnimator.SetInteger("ModalFlg", 0);
    }
	
	public void InitExpGauge(int nowExp)
	{
		userExpGauge.InitExpRate(nowExp);
	}

    public void InitPage1(OtoStageResult stageResult, PlayResultApiData resultData, System.Action playVoiceAction,System.Action endPage1 ) {

		UtilComponent.SetLabel(lblGetExp, MST_MESSAGE.LIVE.GET_EXP);
		UtilComponent.SetLabel(lblGetGold, MST_MESSAGE.LIVE.GET_GOLD);
		UtilComponent.SetLabel(lblGetFp, MST_MESSAGE.LIVE.GET_FP);
		UtilComponent.SetLabel(lblGetDrop, MST_MESSAGE.LIVE.GET_DROP);
		UtilComponent.SetLabel(lblNoDrop, MST_MESSAGE.LIVE.NO_DROP);

        // The event skill icons are loaded only when this run earned a bonus score from an event
        // skill.
        if(stageResult.BonusScoreByEventSkill>0){
            imageViewEventSkillIcon.imageType = APP_DEFINE.FILE.IMAGE_TYPE.LIVE_RESULT_EVENT_SKILL_ICON;
            imageViewEventSkillIcon.LoadImageTypeImage();
            imageViewEventSkillIconLight.imageType = APP_DEFINE.FILE.IMAGE_TYPE.LIVE_RESULT_EVENT_SKILL_ICON_LIGHT;
            imageViewEventSkillIconLight.LoadImageTypeImage();
        }
        
        this.stageResult    = stageResult;
        this.resultData     = resultData;
        this.playVoiceAction = playVoiceAction;
        this.endPageAction  = endPage1;

		// ボタンを無効
		if (okButton) {
			okButton.isEnabled = false;
		}

        UtilComponent.SetActive(objTapScreen, false);

        isSkip = false;
		
		if (musicDataView != null)
		{
			musicDataView.Init ( MusicInterface.Instance.mstMusicData ); 
		}
        
        if (stageDataView != null)
        {
			stageDataView.Init(MusicInterface.Instance.mstStageData); 
        }

        UtilComponent.SetActive(objGetPtByEventSkillRoot, false);
        
        // The bonus label text is set only for a SCORE_UP skill. Its root stays hidden until
        // EndDisplayResultScore decides by BonusScoreByEventSkill.
        if (MusicInterface.Instance.eventSkillEffectValues.ContainsKey(APP_DEFINE.EVENT.EVENT_SKILL_TYPE.SCORE_UP))
        {
			UtilComponent.SetLabel(lblGetPtByEventSkill, string.Format(MST_MESSAGE.LIVE.SKILL_GET_VALUE_UP, MusicInterface.Instance.eventSkillEffectValues[APP_DEFINE.EVENT.EVENT_SKILL_TYPE.SCORE_UP]));
		}

        StartCoroutine(StartPage1());
    }

    IEnumerator StartPage1() {

		modalAnimator.SetInteger("ModalFlg", APP_DEFINE.MODAL.displayOpen);
		// Gives the modal open animation one second before the score display begins.
		yield return new WaitForSeconds(1.0f);
		playState = STATE.DISP_PLAY_SCORE;
		displayResultScore.InitResultScore(stageResult, resultData, EndDisplayResultScore);

	}

    void EndDisplayResultScore()
    {
        UtilComponent.SetActive(objGetPtByEventSkillRoot, stageResult.BonusScoreByEventSkill > 0);
		
        // The voice plays 0.7 s later, in parallel with the experience step that starts right
        // away.
        StartCoroutine(WaitAndPlayVoice(0.7f));

		DispUserGetExp();
    }

	IEnumerator WaitAndPlayVoice(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (playVoiceAction != null)
        {
            playVoiceAction();
        }
    }

    void DispUserGetExp()
    {
        // ピンズ効果による経験値ボーナス
        if (Cache.mst.mstPins[Cache.user.param.pinsId].effectKind == 21)
        {
            if (resultData.get_exp == 0)
            {
                AnimationExpRate();
            }
            else if (pinsBonusAnimator != null)
            {
                pinsBonusAnimator.SetTrigger(keyExpBonus);
                CallbackWaitForSeconds(AnimationExpRate, 0.5f);
            }
            else
            {
                AnimationExpRate();
            }
        }
        else
        {
            AnimationExpRate();
        }
    }
    
    void AnimationExpRate()
    {
        playState = STATE.DISP_USER_DATA;
        userExpGauge.InitExpRate(resultData.now_exp, resultData.after_exp, EndDispUserGetExp);
    }
    
    void EndDispUserGetExp()
    {
        // Continues to the coin step only through the rank-up bonus checker's callback.
        new RankUpBonusChecker().CheckRankUpBonus(resultData.rankupApiData, DispUserGetCoin);
    }
    
    void DispUserGetCoin()
    {
        // ピンズ効果によるコインボーナス
        if (Cache.mst.mstPins[Cache.user.param.pinsId].effectKind == 22)
        {
            if (resultData.get_coin == 0)
            {
                AnimationGoldRate();
            }
            else if (pinsBonusAnimator != null)
            {
                pinsBonusAnimator.SetTrigger(keyGoldBonus);
                CallbackWaitForSeconds(AnimationGoldRate, 0.5f);
            }
            else
            {
                AnimationGoldRate();
            }
        }
        else
        {
            AnimationGoldRate();
        }
    }

    void AnimationGoldRate()
    {
        playState = STATE.DISP_GET_COIN;
        getGold.InitCountUp(0, resultData.get_coin, EndDispUserGetCoin);
    }
    
    void EndDispUserGetCoin()
    {
        DispUserGetFriendPoint();
    }
    
    void DispUserGetFriendPoint()
    {
        // ピンズ効果によるフレンドポイントボーナス
        if (Cache.mst.mstPins[Cache.user.param.pinsId].effectKind == 23)
        {
            if (resultData.get_friend_point == 0)
            {
                AnimationFpRate();
            }
            else if (pinsBonusAnimator != null)
            {
                pinsBonusAnimator.SetTrigger(keyFpBonus);
                CallbackWaitForSeconds(AnimationFpRate, 0.5f);
            }
            else
            {
                AnimationFpRate();
            }
        }
        else
        {
            AnimationFpRate();
        }
    }

    void AnimationFpRate()
    {
        playState = STATE.DISP_GET_FRIEND_P;
        getFriendPoint.InitCountUp(0, resultData.get_friend_point, EndDispUserGetFriendPoint);
    }
    
    void EndDispUserGetFriendPoint()
    {
        DispUserGetCard();
    }
    
    void DispUserGetCard()
    {
        // Prevents the drop sequence from starting twice if this is reached again.
        if (playState == STATE.DISP_GET_ITEM || diplayReusltGetItem.isCreate)
        {
            return;
        }
        playState = STATE.DISP_GET_ITEM;
        diplayReusltGetItem.InitGetItem(resultData, EndDispUserGetItems);
    }
    
    void EndDispUserGetItems()
    {
        EndDisplayChallenge();
    }
    
    void EndDisplayChallenge()
    {
		if (okButton) {
			okButton.isEnabled = true;
		}

        UtilComponent.SetActive(objTapScreen, true);

        playState = STATE.WAIT_NEXT_PAGE;

        // Stores where to resume after an interruption: the scenario live page for scenario
        // stages, otherwise result page 2. It is saved immediately.
        if( MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.SCENARIO ) {
            Cache.kvsUser.musicBreakData.breakState = MusicBreakData.BREAK_STATE.READ_SCENARIO_LIVE_PAGE ;
        } else {
            Cache.kvsUser.musicBreakData.breakState = MusicBreakData.BREAK_STATE.READ_RESULT_PAGE_2 ;
        }

        Cache.kvsUser.musicBreakData.Save();
    }
    
    public void Update()
    {
		// Any mouse-up after the first state counts as a skip request.
		if (playState != STATE.DISP_FIRST_ITEM && Input.GetMouseButtonUp(0))
		{
			isSkip = true;
		}
        
        switch (playState)
        {
            case STATE.DISP_PLAY_SCORE:
				if (isSkip)
				{
					// Setting NONE makes the skip calls in each case run once; the next stage sets
					// a new state, and the still-set isSkip skips it in turn.
					playState = STATE.NONE;
					if (userExpGauge.isMoving)
					{
						userExpGauge.SkipGauge();
					}
					displayResultScore.SkipResultScore();
				}
            break;
		case STATE.DISP_USER_DATA:
				if (isSkip)
				{
					playState = STATE.NONE;
					if (userExpGauge.isMoving)
					{
						userExpGauge.SkipGauge();
					}
					// Skipping during the experience stage also skips the gold and friend point
					// labels ahead of their own stages.
					getGold.SkipCountUp();
					getFriendPoint.SkipCountUp();
				}
			break;
                case STATE.DISP_GET_COIN:
                    if (isSkip)
                    {
                        playState = STATE.NONE;
                        getGold.SkipCountUp();
                    }
                    break;
                case STATE.DISP_GET_FRIEND_P:
                    if (isSkip)
                    {
                        playState = STATE.NONE;
                        getFriendPoint.SkipCountUp();
                    }
                    break;
                case STATE.DISP_GET_ITEM:
                    if (isSkip)
                    {
                        playState = STATE.NONE;
                        diplayReusltGetItem.SkipGetItem();
                    }
                    break;
            }
    }

	public virtual void PushNextButton() {

		// Ignores repeated presses; the flag is never cleared here.
		if(isPushedNext){
			return;
		}
		
		isPushedNext = true;

		CheckEventHighScoreModal(CheckEventModalEnd);
    }

	protected void CheckEventHighScoreModal(System.Action endAction)
	{
		if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT)
		{
			// The high-score dialog is considered only for event stages where the event score
			// updated or the player ranked in.
			if(resultData.eventScoreUpdateFlg || resultData.eventResult.isRankIn)
			{
				ShowHighScoreModal(endAction);
			}
			else
			{
				endAction.Invoke();
			}
		}
		else
		{
			endAction.Invoke();
		}
	}

	private void ShowHighScoreModal(System.Action endAction)
	{
		var evStageData = Cache.mst.mstEventData[MusicInterface.Instance.playEventId];

		//クエストイベントだった場合はスルー
		if (evStageData.eventType != APP_DEFINE.EVENT.EVENT_TYPE.COLLECT_HIGHSCORE) {
			endAction.Invoke();
			return;
		}

		int currentHighScore;
		//合計点が今回の合計点未満だった際、ハイスコアを表示する際は、合計点を利用する
		if (resultData.high_score <= (int)stageResult.Score) {
			currentHighScore = (int)stageResult.Score;
		} else {
			currentHighScore = resultData.high_score;
		}

		var evStage = MusicInterface.Instance.mstStageData as MstEventStageData;
		AssetBundleManager.Instance.LoadPrefab(
			APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(evStage.eventId),
			UtilFile.GetPrefabName<EventGetHighScoreDialogController>(),
			(obj) => {
				// The chain resumes only when the dialog's decide action fires.
				var dialog = DialogManager.Show<EventGetHighScoreDialogController>(obj);
				dialog.SetData(
					MusicInterface.Instance.mstStageGroup,
					MusicInterface.Instance.mstStageData,
					currentHighScore,
					resultData.totalEventScore,
					evStage.eventId
				).SetDecideAction(objects => endAction.Invoke()
				);
			}
		);
	}



    private void CheckEventModalEnd()
    {
        AppDebug.Log("CheckEventModalEnd:"+Time.realtimeSinceStartup);
        // Guards against starting EndPage twice if this callback runs again.
        if( playState != STATE.OK_PUSHED ) {
            StartCoroutine(EndPage());
            playState = STATE.OK_PUSHED;
        }
    }

    IEnumerator EndPage()
    {
        yield return new WaitForSeconds(0.5f);
        endPageAction();
    }



	public void AnimEventHideModal()
	{

    }

}
