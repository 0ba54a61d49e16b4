namespace Rabbit.Hall.Common
{
    using UnityEngine;

    /// <summary>
    /// Numbered from 1, so default(MOTION_CATEGORY) is 0 and is not a named member.
    /// </summary>
    public enum MOTION_CATEGORY
    {
        /// <summary>
        /// ホール.
        /// </summary>
        HALL = 1,

        /// <summary>
        /// トーク.
        /// </summary>
        TALK = 2,

        /// <summary>
        /// 特殊.
        /// </summary>
        SPECIAL = 3,

        /// <summary>
        /// ユニークモーション.
        /// </summary>
        ORNAMENT = 4,
    }

    /// <summary>
    /// 0 means no situation. UNLOCK_MOTION1 to 3 carry the meanings noted on each member.
    /// </summary>
    public enum SITUATION
    {
        NONE = 0,

        /// <summary>
        /// 歩行.
        /// </summary>
        WALK = 1,

        /// <summary>
        /// 全力疾走.
        /// </summary>
        RUN = 2,

        /// <summary>
        /// 待機.
        /// </summary>
        STANDBY = 3,

        /// <summary>
        /// おめしゆ中.
        /// </summary>
        AUTO = 4,

        /// <summary>
        /// ジャンプ.
        /// </summary>
        JUMP = 5,

        /// <summary>
        /// タップ.
        /// </summary>
        TAP = 6,

        /// <summary>
        /// おねだり.
        /// </summary>
        APPEAL = 7,

        /// <summary>
        /// ドラッグ.
        /// </summary>
        DRAG = 8,

        /// <summary>
        /// バックステージ.
        /// </summary>
        BACK_STAGE = 9,

        /// <summary>
        /// LIVE.
        /// </summary>
        LIVE = 10,

        /// <summary>
        /// LIVE直前.
        /// </summary>
        BEFORE_LIVE = 11,

        /// <summary>
        /// LIVE直後.
        /// </summary>
        AFTER_LIVE = 12,

        /// <summary>
        /// HAPPY END.
        /// </summary>
        UNLOCK_MOTION1 = 13,

        /// <summary>
        /// SUCCESS.
        /// </summary>
        UNLOCK_MOTION2 = 14,

        /// <summary>
        /// FAIL.
        /// </summary>
        UNLOCK_MOTION3 = 15,
    }
}
