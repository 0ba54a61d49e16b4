namespace Rabbit.Data
{
    using System;

    /// <summary>
    /// ステージ情報のインターフェース
    /// </summary>
    public interface IEventStageData
    {
        /// <summary>
        /// ステージ名
        /// </summary>
        string StageName { get; }

        /// <summary>
        /// 難易度ごとのクリア数
        /// </summary>
        int SubjectClearCount { get; }

        /// <summary>
        /// クリアしているか
        /// </summary>
        bool IsComplete { get; }

        /// <summary>
        /// 解放期日
        /// </summary>
        DateTime ReleaseDate { get; }
    }
}
