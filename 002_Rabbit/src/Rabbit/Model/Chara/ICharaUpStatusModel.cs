namespace Rabbit.Model.Chara
{
    using UniRx;

    /// <summary>
    /// キャラ強化成功モデルのインタフェース.
    /// </summary>
    public interface ICharaUpStatusModel
    {
        /// <summary>
        /// アイドルの名前.
        /// </summary>
        ReactiveProperty<string> Name { get; }

        /// <summary>
        /// 声力値.
        /// </summary>
        ReactiveProperty<int> Shout { get; }

        /// <summary>
        /// ビート値.
        /// </summary>
        ReactiveProperty<int> Beat { get; }

        /// <summary>
        /// メロディ値.
        /// </summary>
        ReactiveProperty<int> Melody { get; }

        /// <summary>
        /// 初期化.
        /// </summary>
        void Initialize();
    }
}
