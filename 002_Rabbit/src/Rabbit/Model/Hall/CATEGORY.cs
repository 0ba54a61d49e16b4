namespace Rabbit.Model.Hall
{
    using UnityEngine;

    /// <summary>
    /// Uses the same numbers as Rabbit.Hall.Common.CATEGORY. Change both together. 99 is set apart
    /// from the item kinds.
    /// </summary>
    public enum CATEGORY
    {
        //! 未定義
        None = 0,

        //! アイドル
        Idol = 1,

        //! おめかしアイテム
        StageItem = 2,

        //! 背景 
        Background = 3,

        //! 壁
        StageWall = 4,

        //! 床
        StageRoof = 5,

        //! 額縁
        Frame = 6,

        //! 特別演出
        Effect = 7,

        //! おめかしステッカーイベント
        StageSticker = 8,

        //! おすすめ
        Recommend = 99,

        //! 絞り込みなし（全カテゴリ）
        DEFAULT = None,
    };
}
