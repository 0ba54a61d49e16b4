namespace Rabbit.Data
{
    /// <summary>
    /// イベントマップのバッジタイプ
    /// </summary>
    public enum EVENT_MAP_BADGE_TYPE
    {
        /// <summary>
        /// 表示なし
        /// </summary>
        NONE = 0,

        /// <summary>
        /// 新しく解放
        /// </summary>
        NEW = 1,

        /// <summary>
        /// 残りミッション数
        /// </summary>
        SUBJECT_COUNT = 2,

        /// <summary>
        /// クリア
        /// </summary>
        CLEAR = 3,

        /// <summary>
        /// 全ミッションクリア
        /// </summary>
        COMPLETE = 4,

        /// <summary>
        /// 解放日時までのカウントダウン
        /// </summary>
        OPEN_DATE = 5,

        /// <summary>
        /// 解放日時と必要ポイント
        /// </summary>
        DATE_AND_POINT = 6,

        /// <summary>
        /// 必要ポイント
        /// </summary>
        APPEAL_POINT = 7,

        /// <summary>
        /// 選択できない
        /// </summary>
        NOT_SELECT = 8,

        /// <summary>
        /// 解放可能
        /// </summary>
        NOT_RELEASE = 9
    }
}
