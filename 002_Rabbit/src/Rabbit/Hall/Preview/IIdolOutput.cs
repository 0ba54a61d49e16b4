using System;
using UnityEngine;
using UniRx;
using Spine;

namespace Rabbit.Hall.Preview
{
    /// <summary>
    /// アイドルのロジックのインターフェース.
    /// </summary>
    public interface IIdolOutput : IMovableAvatar
    {
        /// <summary>
        /// エフェクトが有効か.
        /// </summary>
        bool IsEffectEnabled { get; }

        /// <summary>
        /// モーション.
        /// </summary>
        IReadOnlyReactiveProperty<Tuple<string, bool>> Motion { get; }

        /// <summary>
        /// 左右反転.
        /// </summary>
        IReadOnlyReactiveProperty<bool> FlipX { get; }

        /// <summary>
        /// エフェクトリソースID.
        /// </summary>
        IReadOnlyReactiveProperty<Tuple<int, bool>> EffectResourceId { get; }

        /// <summary>
        /// 吹き出しのメッセージ.
        /// </summary>
        IReadOnlyReactiveProperty<string> Message { get; }

        /// <summary>
        /// 自動移動の状態.
        /// </summary>
        IReadOnlyReactiveProperty<AUTO_MOVE_STATE> AutoMoveState { get; }

        /// <summary>
        /// 吹き出し表示イベント.
        /// </summary>
        IObservable<string> OnShowMessageAsObservable();

        /// <summary>
        /// 吹き出し非表示イベント.
        /// </summary>
        IObservable<Unit> OnHideMessageAsObservable();

        /// <summary>
        /// 自動移動完了イベント.
        /// </summary>
        IObservable<Unit> OnCompleteAutoMoveAsObservable();

        /// <summary>
        /// SpineAnimationの完了イベント.
        /// </summary>
        IObservable<Unit> OnCompleteSpineAnimationAsObservable();

        /// <summary>
        /// スキンイベント.
        /// </summary>
        IObservable<Spine.Event> OnSpineSkinEvent();

        /// <summary>
        /// おめしゆに当たったイベント.
        /// </summary>
        IObservable<Vector3> OnCllideStageItemAsObservable();
    }
}
