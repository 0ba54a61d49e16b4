namespace Rabbit.Data
{
    /// <summary>
    /// イベント用アセットバンドルタイプ
    /// </summary>
    public enum EVENT_BUNDLE_TYPE
    {
        /// <summary>
        /// 読み込みなし
        /// </summary>
        NONE,

        /// <summary>
        /// トップ用
        /// </summary>
        TOP,

        /// <summary>
        /// BG用
        /// </summary>
        BG,

        /// <summary>
        /// Modal用
        /// </summary>
        MODAL,

        /// <summary>
        /// 物語用
        /// </summary>
        STORY,
    }
}
