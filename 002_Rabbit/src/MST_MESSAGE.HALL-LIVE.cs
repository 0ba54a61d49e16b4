// ------------------------------------------------------------------------
// MstMessage.cs
// MST_MESSAGEクラスの定義(クライアント)
// ------------------------------------------------------------------------
// ------------------------------------------------------------------------
// MST_MESSAGE
// 各画面用メッセージリストクラス(外部参照用)
// ------------------------------------------------------------------------
public static partial class MST_MESSAGE
{
    // HALL 画面用メッセージリスト(外部参照用)
	public partial class HALL
	{
		public static string TUTORIAL_SHOP_EXCHANGE
		{
			get { return MST_MESSAGE.GetStr("TUTORIAL_SHOP_EXCHANGE", string.Empty); }
		}
		public static string TUTORIAL_PANORAMA
		{
			get { return MST_MESSAGE.GetStr("TUTORIAL_PANORAMA", string.Empty); }
		}
		public static string TUTORIAL_SET
		{
			get { return MST_MESSAGE.GetStr("TUTORIAL_SET", string.Empty); }
		}
		public static string TUTORIAL_SET_SAVE
		{
			get { return MST_MESSAGE.GetStr("TUTORIAL_SET_SAVE", string.Empty); }
		}
		public static string TUTORIAL_SET_RESET
		{
			get { return MST_MESSAGE.GetStr("TUTORIAL_SET_RESET", string.Empty); }
		}
		public static string TUTORIAL_SET_END
		{
			get { return MST_MESSAGE.GetStr("TUTORIAL_SET_END", string.Empty); }
		}
		public static string TUTORIAL_LIVE_SELECT
		{
			get { return MST_MESSAGE.GetStr("TUTORIAL_LIVE_SELECT", string.Empty); }
		}
		public static string TUTORIAL_LIVE_SWITCH
		{
			get { return MST_MESSAGE.GetStr("TUTORIAL_LIVE_SWITCH", string.Empty); }
		}
		public static string TUTORIAL_FRIEND
		{
			get { return MST_MESSAGE.GetStr("TUTORIAL_FRIEND", string.Empty); }
		}
		public static string TUTORIAL_HALL_ORNAMENT
		{
			get { return MST_MESSAGE.GetStr("TUTORIAL_HALL_ORNAMENT", string.Empty); }
		}
		public static string HALL_TOP_RESET
		{
			get { return MST_MESSAGE.GetStr("HALL_TOP_RESET", string.Empty); }
		}
		public static string HALL_CHECK_MESSAGE
		{
			get { return MST_MESSAGE.GetStr("HALL_CHECK_MESSAGE", string.Empty); }
		}
		public static string HALL_CHECK_GOLD_PURCHASE_MESSAGE
		{
			get { return MST_MESSAGE.GetStr("HALL_CHECK_GOLD_PURCHASE_MESSAGE", string.Empty); }
		}
		public static string HALL_CHECK_SP_PURCHASE_MESSAGE
		{
			get { return MST_MESSAGE.GetStr("HALL_CHECK_SP_PURCHASE_MESSAGE", string.Empty); }
		}
		public static string HALL_YELL_POINT_UPDATE_FAILED
		{
			get { return MST_MESSAGE.GetStr("HALL_YELL_POINT_UPDATE_FAILED", string.Empty); }
		}
		public static string HALL_AVATAR_SHOP_SELECT_DOWN
		{
			get { return MST_MESSAGE.GetStr("HALL_AVATAR_SHOP_SELECT_DOWN", string.Empty); }
		}
		public static string HALL_AVATAR_SHOP_SELECT_UP
		{
			get { return MST_MESSAGE.GetStr("HALL_AVATAR_SHOP_SELECT_UP", string.Empty); }
		}
		public static string HALL_AVATAR_SHOP_ZERO_BUY_REQUEST
		{
			get { return MST_MESSAGE.GetStr("HALL_AVATAR_SHOP_ZERO_BUY_REQUEST", string.Empty); }
		}
		public static string HALL_AVATAR_SHOP_NOT_FOUND
		{
			get { return MST_MESSAGE.GetStr("HALL_AVATAR_SHOP_NOT_FOUND", string.Empty); }
		}
		public static string HALL_AVATAR_SHOP_LINEUP_CHANGED
		{
			get { return MST_MESSAGE.GetStr("HALL_AVATAR_SHOP_LINEUP_CHANGED", string.Empty); }
		}
		public static string HALL_AVATAR_SHOP_INVALID_COST_TYPE
		{
			get { return MST_MESSAGE.GetStr("HALL_AVATAR_SHOP_INVALID_COST_TYPE", string.Empty); }
		}
		public static string HALL_AVATAR_SHOP_SHORTAGE_GOLD
		{
			get { return MST_MESSAGE.GetStr("HALL_AVATAR_SHOP_SHORTAGE_GOLD", string.Empty); }
		}
		public static string HALL_AVATAR_SHOP_SHORTAGE_SP
		{
			get { return MST_MESSAGE.GetStr("HALL_AVATAR_SHOP_SHORTAGE_SP", string.Empty); }
		}
		public static string HALL_AVATAR_SHOP_UPDATE_FAILED
		{
			get { return MST_MESSAGE.GetStr("HALL_AVATAR_SHOP_UPDATE_FAILED", string.Empty); }
		}
		public static string HALL_TALK_NOT_FOUND
		{
			get { return MST_MESSAGE.GetStr("HALL_TALK_NOT_FOUND", string.Empty); }
		}
		public static string HALL_SUCCSESS_TRANSACTION
		{
			get { return MST_MESSAGE.GetStr("HALL_SUCCSESS_TRANSACTION", string.Empty); }
		}
		public static string HALL_ORNAMENT_SELECT_DOWN
		{
			get { return MST_MESSAGE.GetStr("HALL_ORNAMENT_SELECT_DOWN", string.Empty); }
		}
		public static string HALL_ORNAMENT_SELECT_UP
		{
			get { return MST_MESSAGE.GetStr("HALL_ORNAMENT_SELECT_UP", string.Empty); }
		}
		public static string HALL_ORNAMENT_SELL_CHECK
		{
			get { return MST_MESSAGE.GetStr("HALL_ORNAMENT_SELL_CHECK", string.Empty); }
		}
		public static string HALL_ORNAMENT_SET_SELL_CHECK
		{
			get { return MST_MESSAGE.GetStr("HALL_ORNAMENT_SET_SELL_CHECK", string.Empty); }
		}
		public static string HALL_ORNAMENT_SOLD
		{
			get { return MST_MESSAGE.GetStr("HALL_ORNAMENT_SOLD", string.Empty); }
		}
		public static string HALL_COSTUME_HAS_NO_TALK
		{
			get { return MST_MESSAGE.GetStr("HALL_COSTUME_HAS_NO_TALK", string.Empty); }
		}
		public static string HALL_COSTUME_NOT_EXIST
		{
			get { return MST_MESSAGE.GetStr("HALL_COSTUME_NOT_EXIST", string.Empty); }
		}
		public static string HALL_LIVE_STOP_MESSAGE
		{
			get { return MST_MESSAGE.GetStr("HALL_LIVE_STOP_MESSAGE", string.Empty); }
		}
		public static string HALL_SHOP_CHECK_EXPAND_ORNAMENT
		{
			get { return MST_MESSAGE.GetStr("HALL_SHOP_CHECK_EXPAND_ORNAMENT", string.Empty); }
		}
		public static string HALL_GUEST_LIKE
		{
			get { return MST_MESSAGE.GetStr("HALL_GUEST_LIKE", string.Empty); }
		}
		public static string HALL_NO_NEW_SET_LIKE
		{
			get { return MST_MESSAGE.GetStr("HALL_NO_NEW_SET_LIKE", string.Empty); }
		}
		public static string HALL_NO_SET_LIKE
		{
			get { return MST_MESSAGE.GetStr("HALL_NO_SET_LIKE", string.Empty); }
		}
		public static string HALL_SHOW_LIKED_COUNT
		{
			get { return MST_MESSAGE.GetStr("HALL_SHOW_LIKED_COUNT", string.Empty); }
		}
		public static string HALL_GET_ITEM
		{
			get { return MST_MESSAGE.GetStr("HALL_GET_ITEM", string.Empty); }
		}
		public static string HALL_BACK_BUTTON_CAUTION
		{
			get { return MST_MESSAGE.GetStr("HALL_BACK_BUTTON_CAUTION", string.Empty); }
		}
		public static string HALL_RESET_BUTTON_TEXT
		{
			get { return MST_MESSAGE.GetStr("HALL_RESET_BUTTON_TEXT", string.Empty); }
		}
	}

    // HELP 画面用メッセージリスト(外部参照用)
    public class HELP
    {
        public static string HELP_QUESTION
        {
            get { return MST_MESSAGE.GetStr("HELP_QUESTION", string.Empty); }
        }
        public static string HELP_BUTTON
        {
            get { return MST_MESSAGE.GetStr("HELP_BUTTON", string.Empty); }
        }
    }

    // INFO 画面用メッセージリスト(外部参照用)
    public class INFO
    {
        public static string INFO_TOPIX_BTN
        {
            get { return MST_MESSAGE.GetStr("INFO_TOPIX_BTN", string.Empty); }
        }
        public static string INFO_IMPORTANT_BTN
        {
            get { return MST_MESSAGE.GetStr("INFO_IMPORTANT_BTN", string.Empty); }
        }
        public static string INFO_MAINTENANCE_BTN
        {
            get { return MST_MESSAGE.GetStr("INFO_MAINTENANCE_BTN", string.Empty); }
        }
        public static string INFO_EVENT_BTN
        {
            get { return MST_MESSAGE.GetStr("INFO_EVENT_BTN", string.Empty); }
        }
        public static string INFO_BUG_FIX_BTN
        {
            get { return MST_MESSAGE.GetStr("INFO_BUG_FIX_BTN", string.Empty); }
        }
        public static string INFO_VIEW_BTN
        {
            get { return MST_MESSAGE.GetStr("INFO_VIEW_BTN", string.Empty); }
        }
        public static string INFO_CONFIRM_OPEN_BROWSER
        {
            get { return MST_MESSAGE.GetStr("INFO_CONFIRM_OPEN_BROWSER", string.Empty); }
        }
        public static string INFO_GET_FAILD
        {
            get { return MST_MESSAGE.GetStr("INFO_GET_FAILD", string.Empty); }
        }
        // お知らせカテゴリ名リスト
        public static readonly System.Collections.Generic.Dictionary<APP_DEFINE.INFO.INFO_LIST_TYPE, string> CATEGROY_NAME = new System.Collections.Generic.Dictionary<APP_DEFINE.INFO.INFO_LIST_TYPE, string> {
            { APP_DEFINE.INFO.INFO_LIST_TYPE.IMPORTANT,     MST_MESSAGE.GetStr("INFO_TITLE_IMPORTANT", string.Empty) },
            { APP_DEFINE.INFO.INFO_LIST_TYPE.MAINTENANCE,   MST_MESSAGE.GetStr("INFO_TITLE_MAINTENANCE", string.Empty) },
            { APP_DEFINE.INFO.INFO_LIST_TYPE.EVENT,         MST_MESSAGE.GetStr("INFO_TITLE_EVENT", string.Empty) },
            { APP_DEFINE.INFO.INFO_LIST_TYPE.BUG_FIX,       MST_MESSAGE.GetStr("INFO_TITLE_BUG_FIX", string.Empty) }
        };

    }

    // ITEM 画面用メッセージリスト(外部参照用)
    public class ITEM
    {
        public static string USER_HAVE_COUNT
        {
            get { return MST_MESSAGE.GetStr("USER_HAVE_COUNT", string.Empty); }
        }
        public static string NEED_COUNT
        {
            get { return MST_MESSAGE.GetStr("NEED_COUNT", string.Empty); }
        }
        public static string DEFAULT_UNIT
        {
            get { return MST_MESSAGE.GetStr("DEFAULT_UNIT", string.Empty); }
        }
        public static string MELODY_STAR_NAME
        {
            get { return MST_MESSAGE.GetStr("MELODY_STAR_NAME", string.Empty); }
        }
        public static string GACHA_PT_NAME
        {
            get { return MST_MESSAGE.GetStr("GACHA_PT_NAME", string.Empty); }
        }
        public static string GAME_COIN
        {
            get { return MST_MESSAGE.GetStr("GAME_COIN", string.Empty); }
        }
        public static string GACHA_TICKET
        {
            get { return MST_MESSAGE.GetStr("GACHA_TICKET", string.Empty); }
        }
        public static string TICKET
        {
            get { return MST_MESSAGE.GetStr("TICKET", string.Empty); }
        }
        public static string EVENT_POINT
        {
            get { return MST_MESSAGE.GetStr("EVENT_POINT", string.Empty); }
        }
        public static string EVENT_POINT_ITEM
        {
            get { return MST_MESSAGE.GetStr("EVENT_POINT_ITEM", string.Empty); }
        }
        public static string SCOUT_POINT
        {
            get { return MST_MESSAGE.GetStr("SCOUT_POINT", string.Empty); }
        }
        public static string MAIN_AROUSAL_ITEM
        {
            get { return MST_MESSAGE.GetStr("MAIN_AROUSAL_ITEM", string.Empty); }
        }
        public static string MOB_AROUSAL_ITEM
        {
            get { return MST_MESSAGE.GetStr("MOB_AROUSAL_ITEM", string.Empty); }
        }
        public static string OVER_LIMIT_ITEM
        {
            get { return MST_MESSAGE.GetStr("OVER_LIMIT_ITEM", string.Empty); }
        }
        public static string USE_CURE_ITEM
        {
            get { return MST_MESSAGE.GetStr("USE_CURE_ITEM", string.Empty); }
        }
        public static string USE_CURE_STONE
        {
            get { return MST_MESSAGE.GetStr("USE_CURE_STONE", string.Empty); }
        }
        public static string NO_ITEM
        {
            get { return MST_MESSAGE.GetStr("NO_ITEM", string.Empty); }
        }
        public static string HALL_COIN
        {
            get { return MST_MESSAGE.GetStr("HALL_COIN", string.Empty); }
        }
        public static string CURE_ITEM_COUNT_SELECT_TITLE
        {
            get { return MST_MESSAGE.GetStr("CURE_ITEM_COUNT_SELECT_TITLE", string.Empty); }
        }
        public static string CONVERT_ITEM_MESSAGE
        {
            get { return MST_MESSAGE.GetStr("CONVERT_ITEM_MESSAGE", string.Empty); }
        }
        public static string CATEGORY_ITEM_NAME
        {
            get { return MST_MESSAGE.GetStr("CATEGORY_ITEM_NAME", string.Empty); }
        }
        public static string QUANTITY_LACK_FORMAT
        {
            get { return MST_MESSAGE.GetStr("QUANTITY_LACK_FORMAT", string.Empty); }
        }
        public static string QUANTITY_DOWN_FORMAT
        {
            get { return MST_MESSAGE.GetStr("QUANTITY_DOWN_FORMAT", string.Empty); }
        }
        public static string AROUSAL_ITEM_QUANTITY
        {
            get { return MST_MESSAGE.GetStr("AROUSAL_ITEM_QUANTITY", string.Empty); }
        }
        public static string STORY_ITEM_HAVE_FORMAT
        {
            get { return MST_MESSAGE.GetStr("STORY_ITEM_HAVE_FORMAT", string.Empty); }
        }
        public static string NEED_GOLD_FORMAT
        {
            get { return MST_MESSAGE.GetStr("NEED_GOLD_FORMAT", string.Empty); }
        }
        public static string REMAIN_ITEM_COUNT
        {
            get { return MST_MESSAGE.GetStr("REMAIN_ITEM_COUNT", string.Empty); }
        }
        public static string CURE_ITEM_SHOW_MODAL_TITLE
        {
            get { return MST_MESSAGE.GetStr("CURE_ITEM_SHOW_MODAL_TITLE", string.Empty); }
        }
        public static string SELECT_CURE_VIEW_COUNT_FORMAT
        {
            get { return MST_MESSAGE.GetStr("SELECT_CURE_VIEW_COUNT_FORMAT", string.Empty); }
        }
        public static string SELECT_CURE_VIEW_NAME_FORMAT
        {
            get { return MST_MESSAGE.GetStr("SELECT_CURE_VIEW_NAME_FORMAT", string.Empty); }
        }
        public static string SELECT_CURE_VIEW_TERM_FORMAT
        {
            get { return MST_MESSAGE.GetStr("SELECT_CURE_VIEW_TERM_FORMAT", string.Empty); }
        }
        public static string SELECT_CURE_VIEW_CURE
        {
            get { return MST_MESSAGE.GetStr("SELECT_CURE_VIEW_CURE", string.Empty); }
        }
        public static string SELECT_CURE_VIEW_CURE_FORMAT
        {
            get { return MST_MESSAGE.GetStr("SELECT_CURE_VIEW_CURE_FORMAT", string.Empty); }
        }
        public static string SELECT_CURE_VIEW_ALL_CURE
        {
            get { return MST_MESSAGE.GetStr("SELECT_CURE_VIEW_ALL_CURE", string.Empty); }
        }
        public static string SELECT_CURE_VIEW_OVER_LIFE
        {
            get { return MST_MESSAGE.GetStr("SELECT_CURE_VIEW_OVER_LIFE", string.Empty); }
        }
        public static string USE_CURE_ITEM_NOTICE
        {
            get { return MST_MESSAGE.GetStr("USE_CURE_ITEM_NOTICE", string.Empty); }
        }
        public static string LIVE_CURE_LIFE
        {
            get { return MST_MESSAGE.GetStr("LIVE_CURE_LIFE", string.Empty); }
        }
        public static string LIVE_CURE_ALL_LIFE
        {
            get { return MST_MESSAGE.GetStr("LIVE_CURE_ALL_LIFE", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_PAID_COIN
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_PAID_COIN", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_FREE_PAID_COIN
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_FREE_PAID_COIN", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_GAME_COIN
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_GAME_COIN", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_GACHA_PT
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_GACHA_PT", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_CHARA
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_CHARA", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_ITEM
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_ITEM", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_AROUSAL_ITEM
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_AROUSAL_ITEM", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_GACHA_TICKET
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_GACHA_TICKET", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_EVENT_POINT
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_EVENT_POINT", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_EVENT_CONSUME_POINT
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_EVENT_CONSUME_POINT", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_EVENT_ITEM
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_EVENT_ITEM", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_ASSIST_ITEM
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_ASSIST_ITEM", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_SCOUT_POINT
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_SCOUT_POINT", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_UR_OVERLIMIT_ITEM
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_UR_OVERLIMIT_ITEM", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_CURE_ITEM
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_CURE_ITEM", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_STILL
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_STILL", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_HOME_CUSTOM_BG
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_HOME_CUSTOM_BG", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_HALL_AVATAR
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_HALL_AVATAR", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_HALL_ORNAMENT
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_HALL_ORNAMENT", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_AVATAR_MOTION
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_AVATAR_MOTION", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_HALL_COIN
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_HALL_COIN", string.Empty); }
        }
        public static string DROP_UNIT_FORMAT_PUDDING_ITEM
        {
            get { return MST_MESSAGE.GetStr("DROP_UNIT_FORMAT_PUDDING_ITEM", string.Empty); }
        }
        public static string MISSION_UNIT_FORMAT_PAID_COIN
        {
            get { return MST_MESSAGE.GetStr("MISSION_UNIT_FORMAT_PAID_COIN", string.Empty); }
        }
        public static string MISSION_UNIT_FORMAT_FREE_PAID_COIN
        {
            get { return MST_MESSAGE.GetStr("MISSION_UNIT_FORMAT_FREE_PAID_COIN", string.Empty); }
        }
        public static string MISSION_UNIT_FORMAT_GAME_COIN
        {
            get { return MST_MESSAGE.GetStr("MISSION_UNIT_FORMAT_GAME_COIN", string.Empty); }
        }
        public static string MISSION_UNIT_FORMAT_GACHA_PT
        {
            get { return MST_MESSAGE.GetStr("MISSION_UNIT_FORMAT_GACHA_PT", string.Empty); }
        }
        public static string MISSION_UNIT_FORMAT_CHARA
        {
            get { return MST_MESSAGE.GetStr("MISSION_UNIT_FORMAT_CHARA", string.Empty); }
        }
        public static string MISSION_UNIT_FORMAT_ITEM
        {
            get { return MST_MESSAGE.GetStr("MISSION_UNIT_FORMAT_ITEM", string.Empty); }
        }
        public static string MISSION_UNIT_FORMAT_AROUSAL_ITEM
        {
            get { return MST_MESSAGE.GetStr("MISSION_UNIT_FORMAT_AROUSAL_ITEM", string.Empty); }
        }
        public static string MISSION_UNIT_FORMAT_GACHA_TICKET
        {
            get { return MST_MESSAGE.GetStr("MISSION_UNIT_FORMAT_GACHA_TICKET", string.Empty); }
        }
        public static string MISSION_UNIT_FORMAT_EVENT_POINT
        {
            get { return MST_MESSAGE.GetStr("MISSION_UNIT_FORMAT_EVENT_POINT", string.Empty); }
        }
        public static string MISSION_UNIT_FORMAT_EVENT_CONSUME_POINT
        {
            get { return MST_MESSAGE.GetStr("MISSION_UNIT_FORMAT_EVENT_CONSUME_POINT", string.Empty); }
        }
        public static string MISSION_UNIT_FORMAT_EVENT_ITEM
        {
            get { return MST_MESSAGE.GetStr("MISSION_UNIT_FORMAT_EVENT_ITEM", string.Empty); }
        }
        public static string MISSION_UNIT_FORMAT_ASSIST_ITEM
        {
            get { return MST_MESSAGE.GetStr("MISSION_UNIT_FORMAT_ASSIST_ITEM", string.Empty); }
        }
        public static string MISSION_UNIT_FORMAT_HALL_COIN
        {
            get { return MST_MESSAGE.GetStr("MISSION_UNIT_FORMAT_HALL_COIN", string.Empty); }
        }
        // アイテムカテゴリ名リスト
        public static readonly System.Collections.Generic.Dictionary<APP_DEFINE.DROP_TYPE, string> CATEGROY_NAME = new System.Collections.Generic.Dictionary<APP_DEFINE.DROP_TYPE, string> {
            { APP_DEFINE.DROP_TYPE.CHARA,               MST_MESSAGE.GetStr("ITEM_CATEGORY_CHARA", string.Empty) },
            { APP_DEFINE.DROP_TYPE.SECRET_CHARA,        MST_MESSAGE.GetStr("ITEM_CATEGORY_CHARA", string.Empty) },
            { APP_DEFINE.DROP_TYPE.ITEM,                MST_MESSAGE.GetStr("ITEM_CATEGORY_ITEM", string.Empty) },
            { APP_DEFINE.DROP_TYPE.AROUSAL_ITEM,        MST_MESSAGE.GetStr("ITEM_CATEGORY_AROUSAL_ITEM", string.Empty) },
            { APP_DEFINE.DROP_TYPE.ASSIST_ITEM,         MST_MESSAGE.GetStr("ITEM_CATEGORY_ASSIST_ITEM", string.Empty) },
            { APP_DEFINE.DROP_TYPE.UR_OVERLIMIT_ITEM,   MST_MESSAGE.GetStr("ITEM_CATEGORY_UR_OVERLIMIT_ITEM", string.Empty) },
            { APP_DEFINE.DROP_TYPE.PINS,                MST_MESSAGE.GetStr("ITEM_CATEGORY_PINS", string.Empty) },
            { APP_DEFINE.DROP_TYPE.CURE_ITEM,           MST_MESSAGE.GetStr("ITEM_CATEGORY_CURE_ITEM", string.Empty) },
            { APP_DEFINE.DROP_TYPE.STILL,               MST_MESSAGE.GetStr("ITEM_CATEGORY_STILL", string.Empty) },
            { APP_DEFINE.DROP_TYPE.HOME_CUSTOM_BG,      MST_MESSAGE.GetStr("ITEM_CATEGORY_HOME_CUSTOM_BG", string.Empty) },
            { APP_DEFINE.DROP_TYPE.HALL_AVATAR,         MST_MESSAGE.GetStr("ITEM_CATEGORY_HALL_AVATAR", string.Empty) },
            { APP_DEFINE.DROP_TYPE.HALL_ORNAMENT,       MST_MESSAGE.GetStr("ITEM_CATEGORY_HALL_ORNAMENT", string.Empty) },
            { APP_DEFINE.DROP_TYPE.AVATAR_MOTION,       MST_MESSAGE.GetStr("ITEM_CATEGORY_AVATAR_MOTION", string.Empty) }
        };
    }

    // MENU 画面用メッセージリスト(外部参照用)
    public class MENU
    {
        public static string MENU_TITLE
        {
            get { return MST_MESSAGE.GetStr("MENU_TITLE", string.Empty); }
        }
        public static string MENU_NAME_INFO
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_INFO", string.Empty); }
        }
        public static string MENU_NAME_HELP
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_HELP", string.Empty); }
        }
        public static string MENU_NAME_USER_TERM
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_USER_TERM", string.Empty); }
        }
        public static string MENU_NAME_MODEL_CHANGE
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_MODEL_CHANGE", string.Empty); }
        }
        public static string MENU_NAME_OPTION
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_OPTION", string.Empty); }
        }
        public static string MENU_NAME_USER_ITEM
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_USER_ITEM", string.Empty); }
        }
        public static string MENU_NAME_CHARA_ITEM
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_CHARA_ITEM", string.Empty); }
        }
        public static string MENU_NAME_PINS
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_PINS", string.Empty); }
        }
        public static string MENU_NAME_MAIL
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_MAIL", string.Empty); }
        }
        public static string MENU_NAME_FRIEND
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_FRIEND", string.Empty); }
        }
        public static string MENU_NAME_PROFILE
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_PROFILE", string.Empty); }
        }
        public static string MENU_NAME_PHOTO
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_PHOTO", string.Empty); }
        }
        public static string MENU_NAME_GALLERY
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_GALLERY", string.Empty); }
        }
        public static string MENU_NAME_CHARA_PROFILE
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_CHARA_PROFILE", string.Empty); }
        }
        public static string MENU_NAME_SERIAL
        {
            get { return MST_MESSAGE.GetStr("MENU_NAME_SERIAL", string.Empty); }
        }
    }

    // LIVE 画面用メッセージリスト(外部参照用)
    public partial class LIVE
    {
        public static string FAILED_BREAKE_DATA
        {
            get { return MST_MESSAGE.GetStr("FAILED_BREAKE_DATA", string.Empty); }
        }
        public static string FAILED_CHEAT_DATA
        {
            get { return MST_MESSAGE.GetStr("FAILED_CHEAT_DATA", string.Empty); }
        }
        public static string FRIEND_REQUEST_SUCCESS
        {
            get { return MST_MESSAGE.GetStr("FRIEND_REQUEST_SUCCESS", string.Empty); }
        }
        public static string AROUND_RANKING
        {
            get { return MST_MESSAGE.GetStr("AROUND_RANKING", string.Empty); }
        }
        public static string NO_RANKING
        {
            get { return MST_MESSAGE.GetStr("NO_RANKING", string.Empty); }
        }
        public static string OUT_OF_RANKING
        {
            get { return MST_MESSAGE.GetStr("OUT_OF_RANKING", string.Empty); }
        }
        public static string MUSIC_NAME
        {
            get { return MST_MESSAGE.GetStr("MUSIC_NAME_LIVE", string.Empty); }
        }
        public static string TEAM_NAME
        {
            get { return MST_MESSAGE.GetStr("TEAM_NAME", string.Empty); }
        }
        public static string ATTRIBUTE_RED
        {
            get { return MST_MESSAGE.GetStr("ATTRIBUTE_RED", string.Empty); }
        }
        public static string ATTRIBUTE_BLUE
        {
            get { return MST_MESSAGE.GetStr("ATTRIBUTE_BLUE", string.Empty); }
        }
        public static string ATTRIBUTE_GREEN
        {
            get { return MST_MESSAGE.GetStr("ATTRIBUTE_GREEN", string.Empty); }
        }
        public static string USER_RANKING
        {
            get { return MST_MESSAGE.GetStr("USER_RANKING", string.Empty); }
        }

    }
}
