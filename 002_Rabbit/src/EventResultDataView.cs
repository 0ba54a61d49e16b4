/*
 * Runs the event result screen as a state machine polled in Update. After InitEventDataView it
 * waits for the background and title images, opens the animator, counts up the points earned,
 * plays a pudding animation that adds challenge points, counts up the event total, then waits for
 * the end animation and hides itself. Count-up completions move it along through callbacks passed
 * to CountUpLabel, and a left mouse button release skips the running count or, with no challenge
 * points, the pudding step. Reward dialogs are chained separately through DisplayEventRewardModal.
 */
using System;
using UnityEngine;



    public class EventResultDataView : BaseDataView
    {
        public enum STATE
        {
            NONE,
            START_OPEN_ANIM,
            PLAYING_OPEN_ANIM,
            PLAYING_PUDDING_ANIM,
            COUNT_UPPING_NOWPT,
            COUNT_UPPING_ALLPT,
            WAIT_END,
            COUNT_UPPING_SCORE,
        }
    	public Animator openAnimator;
		public string keyBoolOpen = "isActive";
		public string animatoActiveState = "ActiveState";
		public string animatorEndState = "EndState";
        public string keyBoolWaitEnd = "WaitEnd";
        public bool isEndHide;
		public GameImageView backGroundImage;
        public GameImageView titleImage;
        public UITexture spRank;
        public Texture[] rankTextures;

		public StageDataView stageDataView;
		public CountUpLabel eventPoint;
        public CountUpLabel allEventPoint;
        public GameObject objGetPtByEventSkillRoot;
        public UILabel lblGetPtByEventSkill;

        public string keyTriggerPuddingStart = "kinakoFall";
        public string keyTriggerPuddingNoPoint = "kinakoFall_miss";
        public GameObject okButtonRoot;

        public GameImageView imageViewEventSkillIcon;
        public GameImageView imageViewEventSKillIconLight;

        public UILabel lblGetEventPt;
        public UILabel lblGetEventPtAll;
        public STATE state;

        public GameObject objBoostIcon;
        public UILabel lblBoostRatio;

        protected bool displayedModal;

        protected int nowIndex = 0;
        protected int ptGetEvent;
        protected int ptAllEvent;
        protected int ptPreAllEvent;
        protected int ptChallengePt;
        protected PlayResultEventApiData eventApiData;

        protected System.Action endEvent;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="resultApiData"></param>
        /// <param name="stageData"></param>
        /// <param name="endEvent"></param>
        public void InitEventDataView(PlayResultApiData resultApiData, MstEventStageData stageData, MstEventCostRatioData costRatioData,  System.Action endEvent)
        {
            this.endEvent = endEvent;
            this.eventApiData = resultApiData.eventResult;
            this.ptGetEvent = resultApiData.eventResult.getEventPt;
            this.ptAllEvent = resultApiData.eventResult.allEventPt;
            this.ptPreAllEvent = resultApiData.eventResult.preAllEventPt;
            this.ptChallengePt = resultApiData.eventResult.challengeEventPt;

            if (stageDataView != null)
            {
                stageDataView.Init(stageData, true);
            }

            // gradeIdx indexes rankTextures directly, so it must lie within the array's bounds.
            int rankIndex = resultApiData.gradeIdx;

            spRank.mainTexture = rankTextures[rankIndex];
            spRank.MakePixelPerfect();
            displayedModal = false;

            UtilComponent.SetActive(okButtonRoot, false);
            UtilComponent.SetActive(objGetPtByEventSkillRoot, false);


            imageViewEventSkillIcon.imageType = APP_DEFINE.FILE.IMAGE_TYPE.LIVE_RESULT_EVENT_SKILL_ICON;
            imageViewEventSkillIcon.LoadImageTypeImage();
            imageViewEventSKillIconLight.imageType = APP_DEFINE.FILE.IMAGE_TYPE.LIVE_RESULT_EVENT_SKILL_ICON_LIGHT;
            imageViewEventSKillIconLight.LoadImageTypeImage();

            backGroundImage.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.RESULT_BACK_MAIN], stageData.eventId));
            titleImage.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.RESULT_TITLE], stageData.eventId));

            UtilComponent.SetActive(objBoostIcon, false);
            if (costRatioData != null)
            {
                isBoost = true;
                UtilComponent.SetLabel(lblBoostRatio, string.Format(MST_MESSAGE.LIVE.LIVE_RATIO, costRatioData.Ratio));
            }
            state = STATE.START_OPEN_ANIM;
        }

        private bool isBoost = false;

        void Update()
        {
            switch (state)
            {
                case STATE.START_OPEN_ANIM:
                    // The open animation starts only on a frame where neither image reports
                    // isAccess.
                    if (!backGroundImage.isAccess && !titleImage.isAccess)
                    {
                        openAnimator.SetBool(keyBoolOpen, true);
                        state = STATE.PLAYING_OPEN_ANIM;
                    }
                    break;
                case STATE.PLAYING_OPEN_ANIM:
                    AnimatorStateInfo info = openAnimator.GetCurrentAnimatorStateInfo(0);
                    // Polled every frame until layer 0 reaches the active state; only then does
                    // the first count-up run from 0 to ptGetEvent.
                    if (info.IsName(animatoActiveState))
                    {
                        if (isBoost)
                        {
                            UtilComponent.SetActive(objBoostIcon, true);
                        }
                        eventPoint.InitCountUp(0, ptGetEvent, CountUpEnd);
                        state = STATE.COUNT_UPPING_NOWPT;
                    }
                    break;
                case STATE.PLAYING_PUDDING_ANIM:
                // With zero challenge points a release moves straight on, while with a positive
                // amount this step waits for an outside call to AnimAddChallengePoint.
                if (Input.GetMouseButtonUp(0) && ptChallengePt == 0)
                {
                    AnimAddChallengePoint();
                }
                break;
                case STATE.COUNT_UPPING_NOWPT:
                // This state covers both the earned-point count and the challenge-point count that
                // follows it, so one release skips whichever of the two is running.
                if (Input.GetMouseButtonUp(0))
                {
                    eventPoint.SkipCountUp();
                }
                break;
                case STATE.COUNT_UPPING_ALLPT:
                if (Input.GetMouseButtonUp(0))
                {
                    allEventPoint.SkipCountUp();
                }
                break;
                case STATE.WAIT_END:
                AnimatorStateInfo info2 = openAnimator.GetCurrentAnimatorStateInfo(0);
                // Once the animator reaches the end state the whole object is deactivated, which
                // also stops Update from running.
                if (info2.IsName(animatorEndState))
                {
                    UtilComponent.SetActive(gameObject, false);
                }
                break;
            }
        }


        protected virtual void CountUpEnd()
        {
            // A positive challenge amount picks the falling animation and zero picks its miss
            // variant; both lead to PLAYING_PUDDING_ANIM.
            if (ptChallengePt > 0)
            {
                openAnimator.SetTrigger(keyTriggerPuddingStart);
            }
            else
            {
                openAnimator.SetTrigger(keyTriggerPuddingNoPoint);
            }
           

            // The skill bonus row appears only for a positive ratio, though its label text is set
            // either way.
            UtilComponent.SetActive(objGetPtByEventSkillRoot, eventApiData.ptRatioByEventSkil > 0);
            UtilComponent.SetLabel(lblGetPtByEventSkill, string.Format(MESSAGE_DEFINE.EVENT.GET_PT_BY_EVENT_SKILL, eventApiData.ptRatioByEventSkil));
            state = STATE.PLAYING_PUDDING_ANIM;
        }

        public void AnimAddChallengePoint()
        {
            // The state check makes repeat calls harmless, because the first call moves the state
            // to COUNT_UPPING_NOWPT and later calls are then ignored.
            if (state == STATE.PLAYING_PUDDING_ANIM)
            {
                if (ptChallengePt > 0)
                {
                    AppMgrs.scene.audioMgr.PlaySe(APP_DEFINE.SE_ID.EVENT_ADD_POINT);
                }

                // Continues from the earned amount; for example, 120 earned and 30 challenge
                // counts from 120 to 150, then starts the total count.
                eventPoint.InitCountUp(ptGetEvent, ptGetEvent + ptChallengePt, StartAllEventPointCount);
                state = STATE.COUNT_UPPING_NOWPT;
            }
        }

        protected void StartAllEventPointCount()
        {
            allEventPoint.InitCountUp(0, ptAllEvent, AllCountUpEnd);
            state = STATE.COUNT_UPPING_ALLPT;
        }

        public void AllCountUpEnd()
        {
            openAnimator.SetBool(keyBoolWaitEnd, true);
            UtilComponent.SetActive(okButtonRoot, true);
            state = STATE.WAIT_END;
        }

        public void OnPushEnd()
        {
            if (IsProcess()) { return; }
            // Resets the reward index so a later DisplayEventRewardModal call starts again from
            // the first reward.
            nowIndex = 0;
            if (endEvent != null)
            {
                endEvent();
            }
        }

        public void DisplayEventRewardModal(System.Action endAction)
        {
            // Replaces the callback given at init, so after this call OnPushEnd also invokes
            // endAction.
            endEvent = endAction;
            if (nowIndex < eventApiData.getEventRewardData.Count)
            {
                // Each dialog's OK re-enters this method with the stored callback, so rewards show
                // one at a time in list order, and nowIndex is advanced right after Show so that
                // re-entry shows the next entry. With 3 rewards the chain shows indices 0, 1 and
                // 2, and the fourth call runs endEvent; an empty list runs it at once.
                DialogManager.Show<EventGetResultItemDialogController>(false).SetData(
                    eventApiData.getEventRewardData[nowIndex],
                    ConvertItemManager.Instance.GetConvertItemData(eventApiData.getEventRewardData[nowIndex])
                ).SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE,
                    dialog =>
                    {
                        DisplayEventRewardModal(endEvent);
                    }, 0);

                nowIndex++;
            }
            else
            {
                if (endEvent != null)
                {
                    endEvent();
                }
            }
        }
    }
