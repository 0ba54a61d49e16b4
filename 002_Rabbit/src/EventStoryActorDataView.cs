/*
 * Drives a story actor's animator and speech balloons from one scene record. ViewActor shows or
 * hides the actor, MotionActor sets the motion, ViewMessage fills the main and optional sub
 * balloon and opens them, and HideMessage closes them until AnimEventHideEnd clears isHideMessage.
 */
using UnityEngine;

    public class EventStoryActorDataView : BaseDataView
    {
        public Animator actorAnimator;
        public UILabel lblMainMessage;
        public UILabel lblSubMessage;
        public UISprite spMainBalloon;
        public UISprite spSubBalloon;

        public bool isFirstView;
        public bool isHideMessage;

        /// <summary>
        /// キャラクター表示キー
        /// </summary>
        public string strKeyBoolActor = "isActor";
        /// <summary>
        /// メッセージ表示キー
        /// </summary>
        public string strKeyBoolMessage = "isMessage";
		/// <summary>
		/// モーションキー
		/// </summary>
		public string strKeyIntegerMotion = "MotionType";
        /// <summary>
        /// バルーン画像のフォーマット
        /// </summary>
        public string balloonFormat = "balloon_{0}";

        public void ViewActor (MstEventStorySceneData mEventBingoStoryScene)
        {
            // A zero actorId hides the actor.
            bool isActor = mEventBingoStoryScene.actorId != 0;
            // 一旦キャラクターを表示してからコメント表示
            actorAnimator.SetBool(strKeyBoolActor, isActor);
            isFirstView = true;
        }

        public void MotionActor (MstEventStorySceneData mEventBingoStoryScene) {
        	// モーション設定
        	int motionType = !string.IsNullOrEmpty(mEventBingoStoryScene.motionType) ? int.Parse(mEventBingoStoryScene.motionType) : 0;
        	actorAnimator.SetInteger(strKeyIntegerMotion, motionType);
        }

        public void ViewMessage(MstEventStorySceneData mEventBingoStoryScene)
        {
            UtilComponent.SetLabel(lblMainMessage, mEventBingoStoryScene.message);
            // Balloon sprites are named through balloonFormat, so balloonType 2 selects balloon_2.
            UtilComponent.SetSprite(spMainBalloon, string.Format(balloonFormat, mEventBingoStoryScene.balloonType));
            UtilComponent.SetWidgetPixelPerfect(spMainBalloon);

            // The sub label and balloon are shown only when subMessage has text, but their content
            // and sprite are set either way.
            bool isSub = string.IsNullOrEmpty(mEventBingoStoryScene.subMessage);
            UtilComponent.SetActive(lblSubMessage, !isSub);
            UtilComponent.SetActive(spSubBalloon, !isSub);
            UtilComponent.SetLabel(lblSubMessage, mEventBingoStoryScene.subMessage);
            UtilComponent.SetSprite(spSubBalloon, string.Format(balloonFormat, mEventBingoStoryScene.subBalloonType));
            UtilComponent.SetWidgetPixelPerfect(spSubBalloon);
            actorAnimator.SetBool(strKeyBoolMessage, true);
        }

        public void HideMessage()
        {
            isHideMessage = true;
            actorAnimator.SetBool(strKeyBoolMessage, false);
        }

        public void AnimEventHideEnd()
        {
            isHideMessage = false;
        }
    }
