using UniRx;

namespace Rabbit.Model.RabbitNote.Common
{
    /// <summary>
    /// 最前面に壁を置くモデル.
    /// </summary>
    public interface IBlockerModel
    {
        /// <summary>
        /// アクティブ中かどうか.
        /// </summary>
        ReactiveProperty<bool> Enable { get; }

        /// <summary>
        /// アクティブの変更.
        /// </summary>
        void Set(bool isEnable);

        /// <summary>
        /// アクティブ中.
        /// </summary>
        bool IsEnable();
    }
}
