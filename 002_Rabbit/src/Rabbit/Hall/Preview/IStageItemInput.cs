namespace Rabbit.Hall.Preview
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// おめかしアイテムのロジックのインターフェース.
    /// </summary>
    public interface IStageItemInput
    {
        /// <summary>
        /// おめかしアイテムオブジェクトのタップ.
        /// </summary>
        IObservable<Unit> OnClickAsObservable();

        /// <summary>
        /// ドラッグイベント.
        /// </summary>
        IObservable<Unit> OnDragBeginAsObservable();

        /// <summary>
        /// ドラッグイベント.
        /// </summary>
        IObservable<Vector3> OnDragAsObservable();

        /// <summary>
        /// ドラッグ終了イベント.
        /// </summary>
        IObservable<Unit> OnDragEndAsObservable();

        /// <summary>
        /// 親オブジェクトが変わったイベント
        /// </summary>
        IObservable<Unit> OnParentChangedAsObservable();
    }
}
