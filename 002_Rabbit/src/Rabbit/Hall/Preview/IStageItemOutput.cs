namespace Rabbit.Hall.Preview
{
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// おめかしアイテムのロジックのインターフェース.
    /// </summary>
    public interface IStageItemOutput : IMovableAvatar
    {
        /// <summary>
        /// 左右のどちらを向いているか.
        /// </summary>
        IReadOnlyReactiveProperty<bool> Direction { get; }

        /// <summary>
        /// モーション再生イベント.
        /// </summary>
        IReadOnlyReactiveProperty<bool> Motion { get; }
    }
}
