namespace Rabbit.Hall.Common
{
    using UnityEngine;

    /// <summary>
    /// Uses the same numbers as Rabbit.Model.Hall.CATEGORY, so the two can be cast across. Keep
    /// both in step when adding members. 99 is set apart from the item kinds.
    /// </summary>
    public enum CATEGORY
    {
        /// <summary>
        /// 未定義.
        /// </summary>
        NONE = 0,

        /// <summary>
        /// アイドル.
        /// </summary>
        IDOL = 1,

        /// <summary>
        /// おめかしアイテム.
        /// </summary>
        STAGE_ITEM = 2,

        /// <summary>
        /// 背景.
        /// </summary>
        BACKGROUND = 3,

        /// <summary>
        /// 壁.
        /// </summary>
        STAGE_WALL = 4,

        /// <summary>
        /// 床.
        /// </summary>
        STAGE_ROOF = 5,

        /// <summary>
        /// フレーム.
        /// </summary>
        FRAME = 6,

        /// <summary>
        /// エフェクト.
        /// </summary>
        EFFECT = 7,

        /// <summary>
        /// ステッカーイベントアイテム
        /// </summary>
        STAGE_STICKER = 8,

        /// <summary>
        /// オススメ.
        /// </summary>
        RECOMMENDATION = 99,
    }
}
