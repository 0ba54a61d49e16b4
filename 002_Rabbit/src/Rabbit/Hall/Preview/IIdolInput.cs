using System;
using UniRx;
using UnityEngine;

namespace Rabbit.Hall.Preview
{
    /// <summary>
    /// Events raised by the idol view. Collision with a stage item stops AUTO_MOVE.
    /// </summary>
    public interface IIdolInput
    {
        #region Input

        /// <summary>
        /// 吹き出しイベント.
        /// </summary>
        IObservable<Unit> OnShowMessageAsObservable();

        /// <summary>
        /// スキンイベント.
        /// </summary>
        /// <returns>The skin event.</returns>
        IObservable<Spine.Event> OnSpineSkinEvent();

        /// <summary>
        /// 自動移動完了イベント
        /// </summary>
        IObservable<Unit> OnCompleteAutoMoveAsObservable();

        /// <summary>
        /// おめしゆに当たったよイベント
        /// AUTO_MOVE中で当たったら止まる
        /// </summary>
        IObservable<Vector3> OnCllideStageItemAsObservable();

        /// <summary>
        /// 座標が変更されたイベント.
        /// </summary>
        IObservable<Vector3> OnPositionChangedAsObservable();

        /// <summary>
        /// Removeイベント.
        /// </summary>
        IObservable<Unit> OnRemoveAsObservable();

        /// <summary>
        /// SpineAnimationの完了イベント
        /// 
        /// UIから完了アニメーション実施時用（ユニーク演出用）
        /// </summary>
        IObservable<Unit> OnCompleteSpineAnimationAsObservable();

        #endregion
    }
}
