namespace Rabbit.Data
{
    /// <summary>
    /// イベントのボタンタイプ
    /// </summary>
    public enum EVENT_BUTTON_TYPE
    {
        /// <summary>
        /// 早見表
        /// </summary>
        TUTORIAL = 0,

        /// <summary>
        /// ライブ
        /// </summary>
        LIVE = 1,

        /// <summary>
        /// 交換
        /// </summary>
        EXCHANGE = 2,

        /// <summary>
        /// 報酬
        /// </summary>
        REWARD = 3,

        /// <summary>
        /// ランキング
        /// </summary>
        RANKING = 4,

        /// <summary>
        /// 戻る
        /// </summary>
        BACK = 5,

        /// <summary>
        /// ガチャ
        /// </summary>
        GACHA = 6,

        /// <summary>
        /// 衣装変更
        /// </summary>
        CARD_CHANGE = 7,

        /// <summary>
        /// トップ画面
        /// </summary>
        EVENT_TOP = 8,

        /// <summary>
        /// 物語
        /// </summary>
        SPECIAL_STORY = 9,

        /// <summary>
        /// BOXガチャ
        /// </summary>
        BOX_GACHA = 10,

        /// <summary>
        /// おめしゆエフェクト変更
        /// </summary>
        STAGE_EFFECT = 11,

        /// <summary>
        /// セットリスト
        /// </summary>
        SETLIST = 12
    }
}
