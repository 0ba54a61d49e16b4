/*
 * Fires the main-clear trigger on the animator, then waits for a tap to finish. Taps are ignored
 * until WaitTap sets the flag. The accepted tap clears the flag, fires the end trigger and runs
 * the callback given to StartMainClearAnimation, so a second tap does nothing until WaitTap is
 * called again.
 */
using System;
using UnityEngine;
using Rabbit.Model.RabbitNote.Map;

namespace Rabbit.Helper.RabbitNote.Map
{
    /// <summary>
    /// メインクリアアニメーターを制御する
    /// </summary>
    public class MainClearAnimator: MonoBehaviour
    {
        [SerializeField]
        private Animator animator = default;

        private bool isWaitTap = false;
        private IGridModel gridModel;
        private Action callbackFinishAnimation;

        #region method

        public void StartMainClearAnimation(Action callbackFinishAnimation)
        {
            this.callbackFinishAnimation = callbackFinishAnimation;
            animator.SetTrigger("MainClearTrigger");              
        }

        public void WaitTap()
        {
            isWaitTap = true;
        }

        public void OnTap()
        {
            if (isWaitTap == false)
                return;

            FinishAnimation();
        }

        private void FinishAnimation()
        {
            isWaitTap = false;

            animator.SetTrigger("AnimationEndTrigger");

            this.callbackFinishAnimation();
        }

        #endregion
    }
}
