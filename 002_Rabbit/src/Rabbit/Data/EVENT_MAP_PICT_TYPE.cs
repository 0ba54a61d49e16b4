namespace Rabbit.Data
{
    /// <summary>
    /// イベントマップの画像タイプ
    /// </summary>
    public enum EVENT_MAP_PICT_TYPE
    {
        /// <summary>
        /// 通常
        /// </summary>
        NOMAL = 0,

        /// <summary>
        /// グレーアウト
        /// </summary>
        GLAY_OUT = 1
    }
}
