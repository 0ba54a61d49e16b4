namespace Rabbit.Data
{
    /// <summary>
    /// イベント用アセット読み込みタイプ
    /// </summary>
    public enum EVENT_BG_LOAD_TYPE
    {
        /// <summary>
        /// 読み込みなし
        /// </summary>
        NONE,

        /// <summary>
        /// イベントパネルから(テクスチャ)
        /// </summary>
        ASSET,

        /// <summary>
        /// PictureMaskPanelから(ファイル名のみ)
        /// </summary>
        PICT,
    }
}
