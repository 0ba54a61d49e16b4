namespace Rabbit.Mail
{
    /// <summary>
    /// メール一覧のタブの種類.
    /// </summary>
    public enum TAB_TYPE
    {
        /// <summary>
        /// 未開封.
        /// </summary>
        UNREAD = 1,

        /// <summary>
        /// 開封済み.
        /// </summary>
        READ = 2,

        /// <summary>
        /// 期限切れ.
        /// </summary>
        EXPIERD = 3,
    }
}
