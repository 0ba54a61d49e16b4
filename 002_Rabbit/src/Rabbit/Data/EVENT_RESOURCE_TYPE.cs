namespace Rabbit.Data
{
    /// <summary>
    /// イベントリソースのタイプ
    /// </summary>
    public enum EVENT_RESOURCE_TYPE
    {
        /// <summary>
        /// 読み込みなし
        /// </summary>
        NONE,

        /// <summary>
        /// ACB
        /// </summary>
        ACB,

        /// <summary>
        /// AssetBundle
        /// </summary>
        UNITY_ASSET,

        /// <summary>
        /// 画像
        /// </summary>
        PICT,

        /// <summary>
        /// チュートリアル
        /// </summary>
        TUTORIAL,

        /// <summary>
        /// Cept
        /// </summary>
        CPK,

        /// <summary>
        /// 動画
        /// </summary>
        MOVIE,
    }
}
