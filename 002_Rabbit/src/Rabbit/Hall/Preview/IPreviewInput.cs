namespace Rabbit.Hall.Preview
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// アイドルプレビューのロジックのインターフェース.
    /// </summary>
    public interface IPreviewInput
    {
        /// <summary>
        /// ソートインデックス更新イベント.
        /// </summary>
        IObservable<Unit> OnUpdateSortingOrderAsObservable();

        /// <summary>
        /// ランダムなポジションを取得する.
        /// </summary>
        /// <returns>The random position.</returns>
        Vector2 GetRandomPosition(bool first);
    }
}
