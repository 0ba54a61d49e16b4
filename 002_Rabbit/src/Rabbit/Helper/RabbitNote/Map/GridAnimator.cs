/*
 * Plays the grid-open clip and handles its animation events. StartOpenGridAnimation stores the
 * model and the callback that the events use later, so it must run before the clip fires them.
 * Swap sets the grid status to Open partway through the clip, and FinishAnimation runs the stored
 * callback.
 */
using System;
using UnityEngine;
using Rabbit.Model.RabbitNote.Map;
using static Rabbit.Data.RabbitNote.Defines;

namespace Rabbit.Helper.RabbitNote.Map
{
    /// <summary>
    /// グリッドのアニメーションを制御する
    /// </summary>
    public class GridAnimator: MonoBehaviour
    {
        [SerializeField]
        private Animation anim = default;
        [SerializeField]
        private AnimationClip clip = default;

        private IGridModel gridModel;
        private Action callbackFinishAnimation;

        #region method

        /// <summary>
        /// グリッドのパネルを開く演出を再生する
        /// </summary>
        public void StartOpenGridAnimation(IGridModel gridModel, Action callbackFinishAnimation)
        {
            this.gridModel = gridModel;
            this.callbackFinishAnimation = callbackFinishAnimation;
            anim.Play(clip.name);
        }

        // アニメーションイベント
        public void Swap()
		{
            this.gridModel.UpdateGridStatus(GridStatus.Open);
        }

        // アニメーションイベント
        public void FinishAnimation()
		{
            this.callbackFinishAnimation();
        }
        #endregion
    }
}
