namespace Rabbit.Hall.Preview
{
    using UnityEngine;
    using UniRx;
    using Spine;

    /// <summary>
    /// アイドルアバターのロジックのインターフェース.
    /// </summary>
    public interface IAvatarOutput
    {
        /// <summary>
        /// コンポーネント.
        /// </summary>
        UniRx.IReadOnlyReactiveProperty<bool> Motion { get; }
    }
}
