namespace Rabbit.Hall.Common
{
    /// <summary>
    /// プレビューのアバター配置先. 値は PreviewPresenter の _avatarRoots の添字.
    /// </summary>
    public enum AVATAR_ROOT
    {
        /// <summary>
        /// 背景.
        /// </summary>
        BACKGROUND = 0,

        /// <summary>
        /// 壁.
        /// </summary>
        WALL = 1,

        /// <summary>
        /// 床.
        /// </summary>
        ROOF = 2,

        /// <summary>
        /// 額縁（通常以外）.
        /// </summary>
        NEW_FRAME = 3,

        /// <summary>
        /// アイドル.
        /// </summary>
        IDOL = 4,

        /// <summary>
        /// アイドルエフェクト.
        /// </summary>
        IDOL_EFFECT = 5,
    }
}
