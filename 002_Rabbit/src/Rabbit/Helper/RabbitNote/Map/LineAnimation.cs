/*
 * Animates the line from the previous grid to the current one. One sprite's height shrinks to zero
 * while another grows to full height over the same duration, and a particle travels along the line
 * during the growth. Update moves the particle by the growing tween's progress. Each tween's
 * finish handler sets its own flag, and only when both flags are set does FinishTween hide the
 * particle and the old line and call the stored callback.
 */
using UnityEngine;
using Rabbit.Model.RabbitNote.Map;
using System;

namespace Rabbit.Helper.RabbitNote.Map
{
    /// <summary>
    /// 線のアニメーションを制御する
    /// </summary>
    public class LineAnimation: MonoBehaviour
    {
        [SerializeField]
        private UISprite sprGridLine= default;
        [SerializeField]
        private UISprite sprOpenGridLine = null;
        [SerializeField]
        private GameObject objParticle = null;
        [SerializeField]
        private TweenHeight tweenGridLine = null;
        [SerializeField]
        private TweenHeight tweenOpenGridLine = null;

        [Header("線の演出用")]
        [SerializeField]
        private float tweenDuration = 1.0f;

        private bool isTweening = false;
        private bool isFinishedTweenGridLine = false;
        private bool isFinishedTweenOpenGridLine = false;
        private Vector3 startPos = Vector3.zero;
        private IGridModel gridModel;
        private Action callbackFinishAnimation;


        #region method

        void Update()
        {
            if (isTweening == false)
                return;

            // tweenFactor runs from 0 to 1, so the particle moves from startPos to the line's
            // local origin.
            objParticle.transform.localPosition = Vector3.Lerp(startPos, Vector3.zero, tweenOpenGridLine.tweenFactor);
        }

        /// <summary>
        /// 次の線をつなげる演出を再生する
        /// </summary>
        public void StartGridLineAnimation(IGridModel gridModel, Action callbackFinishAnimation)
        {
            this.gridModel = gridModel;
            this.callbackFinishAnimation = callbackFinishAnimation;

            objParticle.transform.localPosition = this.gridModel.GetPrevGridPos();

            // ゲージの残量演出
            sprOpenGridLine.pivot = UIWidget.Pivot.Top;
            tweenGridLine.from = sprGridLine.height;
            tweenGridLine.to = 0;
            tweenGridLine.duration = tweenDuration;
            // These strings must match the handler method names below, which the tweens call on
            // eventReceiver when they finish.
            tweenGridLine.callWhenFinished = "OnFinishTweenGridLine";
            tweenGridLine.eventReceiver = this.gameObject;

            tweenOpenGridLine.from = 0;
			tweenOpenGridLine.to = sprOpenGridLine.height;
			tweenOpenGridLine.duration = tweenDuration;
			tweenOpenGridLine.callWhenFinished = "OnFinishTweenOpenGridLine";
            tweenOpenGridLine.eventReceiver = this.gameObject;

            // This is the offset from the current grid to the previous one, with y negated.
            // Example: previous (10, 20) and current (4, 5) give (6, -15).
            startPos = new Vector3(this.gridModel.GetPrevGridPos().x - this.gridModel.Pos.Value.x, -(this.gridModel.GetPrevGridPos().y - this.gridModel.Pos.Value.y));
            objParticle.transform.localPosition = startPos;
            objParticle.transform.eulerAngles = sprOpenGridLine.transform.eulerAngles;

            tweenGridLine.PlayForward();
            tweenOpenGridLine.gameObject.SetActive(true);
            tweenOpenGridLine.PlayForward();
            objParticle.SetActive(true);
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.PINS_EFFECT,null);

            isTweening = true;
        }

        void OnFinishTweenOpenGridLine()
        {
            isFinishedTweenOpenGridLine = true;
            FinishTween();
        }

        void OnFinishTweenGridLine()
        {
            isFinishedTweenGridLine = true;
            FinishTween();
        }

        private void FinishTween()
        {
            // Whichever tween finishes first returns here, and the second one completes the
            // sequence.
            if (isFinishedTweenGridLine == false || isFinishedTweenOpenGridLine == false)
                return;

            isTweening = false;
            objParticle.SetActive(false);
            sprGridLine.gameObject.SetActive(false);
            this.callbackFinishAnimation();
        }

        #endregion
    }
}
