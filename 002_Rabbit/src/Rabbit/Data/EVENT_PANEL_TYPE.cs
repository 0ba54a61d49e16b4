namespace Rabbit.Data
{
    /// <summary>
    /// イベントパネルタイプ
    /// </summary>
    public enum EVENT_PANEL_TYPE
    {
        /// <summary>
        /// 0 is the default, meaning no panel.
        /// </summary>
        NONE,

        /// <summary>
        /// トップ画面
        /// </summary>
        TOP,
    }
}
