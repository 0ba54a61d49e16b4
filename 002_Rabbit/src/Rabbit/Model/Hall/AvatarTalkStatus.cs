namespace Rabbit.Model.Hall
{
    /// <summary>
    /// アバターのトークステータス状態.
    /// </summary>
    public enum AvatarTalkStatus {
        /// <summary>
        /// 0 is the default, so a fresh status starts as first-time unread.
        /// </summary>
        UNREAD_1         = 0, //　未読(1回目頭上ボタン)　
        UNREAD_2              = 1,//　未読(2回目以降頭上ボタン)　
        READ            = 2, //　既読
    }
}
