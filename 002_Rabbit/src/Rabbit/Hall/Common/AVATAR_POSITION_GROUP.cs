namespace Rabbit.Hall.Common
{
    /// <summary>
    /// マスタ m_avatar_item の position_group の値.
    /// </summary>
    public static class AVATAR_POSITION_GROUP
    {
        /// <summary>
        /// 通常（額縁は壁と同じ配置先）.
        /// </summary>
        public const int NORMAL = 0;
    }
}
