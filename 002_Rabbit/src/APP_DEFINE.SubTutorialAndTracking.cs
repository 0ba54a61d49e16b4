/*
 * Shared constant enums nested in the partial APP_DEFINE class: sub-tutorial step kinds and their
 * conditions, tracked button names, system-info transition and display kinds, team ids, and
 * sound-effect ids. Most members have explicit numbers, so moving them around leaves their values
 * unchanged. The two tracking enums without explicit numbers count up from zero in declaration
 * order, so inserting a member there shifts every member after it.
 */
using UnityEngine;


public partial class APP_DEFINE
{
    public static class SUB_TUTORIAL
    {
        /// <summary>
        /// The numbers are not contiguous (0, 10, 11, 30, 112, 113, 120 to 122). Casting an integer
        /// that is not listed, such as 12, gives a TYPE value with no name rather than an error.
        /// </summary>
        public enum TYPE
        {
            NONE = 0,

            /// <summary>
            /// 画像ロード
            /// </summary>
            LOAD_IMAGE_PAGE_LAYER = 10,

            /// <summary>
            /// 画像ロード
            /// </summary>
            LOAD_IMAGE_MODAL_LAYER = 11,

            /// <summary>
            /// プレハブ読み込みページ
            /// </summary>
            PAGE_PREFAB = 30,

            /// <summary>
            /// 画像モーダル
            /// </summary>
            IMAGE_MODAL = 112,

            /// <summary>
            /// 画像＋テキスト モーダル
            /// </summary>
            IMAGE_TEXT_MODAL = 113,


            /// <summary>
            /// メッセージ
            /// </summary>
            MESSAGE_MODAL = 120,

            /// <summary>
            /// トークモーダル）
            /// </summary>
            TALK_MODAL = 121,

            /// <summary>
            /// メール
            /// </summary>
            MAIL_MODAL = 122,
        }


        /// <summary>
        /// NONE is 0, so a default-initialised CONDITION means no condition.
        /// </summary>
        public enum CONDITION
        {
            NONE = 0,

            /// <summary>
            /// ブローチ所持チェック
            /// </summary>
            BROOCH = 1,

            /// <summary>
            /// カードアニメーションチュートリアル用条件
            /// </summary>
            CARD_ANIMATION_MOVIE = 2,
        }
    }

    /// <summary>
    /// The values run contiguously from 0 (HEADER_PINS) to 15 (FRIEND).
    /// </summary>
    public enum TRACK_BUTTON_NAME
    {
        HEADER_PINS = 0,
        HEADER_PURCHASE = 1,
        FOOTER_HOME = 2,
        FOOTER_LIVE = 3,
        FOOTER_STORY = 4,
        FOOTER_MEMBER = 5,
        FOOTER_AUDITION = 6,
        FOOTER_SHOP = 7,
        FOOTER_HALL = 8,
        FOOTER_MENU = 9,
        DAILY_MISSION = 10,
        DAILY_LESSON = 11,
        SPECIAL_EVENT = 12,
        INFO = 13,
        MAIL = 14,
        FRIEND = 15,
    }

    /// <summary>
    /// The members have implicit values INFO = 0, PANEL = 1, SUBLOGIN = 2 and EVENT = 3.
    /// </summary>
    public enum TRACK_SYS_INFO_TRANSITION_TYPE
    {
        INFO,
        PANEL,
        SUBLOGIN,
        EVENT,
    }

    /// <summary>
    /// The members have implicit values SYS_INFO_MODAL = 0 and SYS_INFO_CAROUSEL = 1.
    /// </summary>
    public enum TRACK_SYS_INFO_TYPE
    {
        SYS_INFO_MODAL,
        SYS_INFO_CAROUSEL
    }

    /// <summary>
    /// No member has the value 0, so default(TEAM_ID) is an unnamed value. The ids jump from 3 to
    /// 9.
    /// </summary>
    public enum TEAM_ID
    {
        I7 = 1,
        TRIGGER = 2,
        REVALE = 3,
        ZOOL = 9,
    }

    /// <summary>
    /// The ids are grouped by feature in numeric bands: 1 to 12 for common sounds, 130s for gacha,
    /// 300s for characters, 2800s for the hall, and 9000s for events.
    /// </summary>
    public enum SE_ID
    {
        NONE = 0,
        /// <summary>
        /// None is an alias with the same value as NONE, so the two compare equal, and a switch
        /// cannot have case labels for both.
        /// </summary>
        None = NONE,

        DONE = 1,
        CANCEL = 2,
        SELECT = 3,

        OPTION_TAP_SE = 10,
        OPTION_SKILL_SE = 11,
        LIVE_SELECT = 12,

        GACHA_START = 130,
        GACHA_RARITY_LEVEL1 = 131,
        GACHA_RARITY_LEVEL2 = 132,
        GACHA_RARITY_LEVEL3 = 133,
        GACHA_RARITY_LEVEL4 = 134,
        GACHA_SSR_LIGHT = 135,
        GACHA_SCREEN_MOVE = 136,
        GACHA_CHARA_RESULT = 137,
        GACHA_UR_EFFECT = 138,

        CHARA_OVERLIMIT_RESULT1 = 301,
        CHARA_OVERLIMIT_RESULT2 = 302,
        CHARA_OVERLIMIT_RESULT3 = 303,
        CHARA_CARD_SHINE = 304,

        CHARA_AROUSAL_RESULT1 = 311,
        CHARA_AROUSAL_RESULT2 = 312,
        CHARA_AROUSAL_RESULT3 = 313,
        CHARA_AROUSAL_RESULT4 = 314,

        EPISODE_CHARA_CALL = 350,

        LIVE_RESULT_GOOD = 401,
        LIVE_RESULT_BAD = 402,
        LIVE_MUSIC_SELECT = 403,

        EVENT_ADD_POINT = 501,
        EVENT_OPEN_PAPER = 502,
        EVENT_OPEN_GHOST = 503,

        PINS_EFFECT = 601,

        HALL_DONE   = 2801,
        HALL_CANCEL = 2802,
        HALL_SELECT = 2803,
        HALL_YELL_MAX = 2804,
        HALL_LEVEL_UP = 2805,
        HALL_TAP_MEMBER = 2806,
        HALL_SET_DRAG = 2807,
        HALL_CATEGORY_OPEN = 2808,
        HALL_CATEGORY_CLOSE = 2809,
        HALL_INVERT = 2810,
        HALL_TRANSITION_TALK = 2811,
        HALL_LIVE_SWITCHER = 2812,
        HALL_LOCATED = 2813,

        NOTE_MAIN_CLEAR = 3000,

        EVENT_HALL_CHALLENGE = 7900,
        EVENT_HALL_WIN = 7901,
        EVENT_HALL_LOSE = 7902,

        EVENT_LIGHT = 9000,
        EVENT_DOOR = 9001,
        EVENT_UN_LOCK = 9002,

        RUN_GAME_GET_ITEM = 9200,
        RUN_GAME_DEAD = 9201,

        EVENT_BINGO_PANEL_OPEN = 9401,
        EVENT_BINGO_LINE       = 9402,
        EVENT_BINGO_COMPLETE   = 9403,

    }
}
