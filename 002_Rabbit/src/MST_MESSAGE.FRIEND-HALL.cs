/*
 * Exposes rows of the message table as named static string properties, grouped under the nested
 * classes FRIEND, GACHA and HALL. Each getter passes one fixed key and string.Empty to
 * MST_MESSAGE.GetStr and returns the result unchanged, with no formatting or caching of its own.
 * Control runs from the caller to the property to GetStr. Each read therefore does a fresh lookup
 * and reflects whatever GetStr returns at that moment. The one exception is
 * GACHA.GACHA_TYPE_FORMAT, a dictionary whose two strings are fetched once, when GACHA's static
 * fields are initialized, and then reused. Any data GetStr depends on must be in place before
 * these members are read, and before GACHA is first touched.
 */
using System.Collections.Generic;

/// <summary>
/// MST_MESSAGE用静的クラス
/// テーブルデータから値を取得してくる
/// </summary>
public static partial class MST_MESSAGE
{
    /// <summary>
    /// 各ページ単位でのMST_MESSAGEでの共通文言（今後拡張するため、大分類としてフレンド以下に階層を作成しています)
    /// </summary>
    public partial class FRIEND
    {
        /// <summary>
        /// The four FRIEND_SORT_* getters use their own names as lookup keys. Renaming a property
        /// is a pure C# change, but editing the quoted literal changes which table row is read, so
        /// the literal must keep matching the table.
        /// </summary>
        public static string FRIEND_SORT_RANK { get { return MST_MESSAGE.GetStr("FRIEND_SORT_RANK", string.Empty); } }

        public static string FRIEND_SORT_RARE { get { return MST_MESSAGE.GetStr("FRIEND_SORT_RARE", string.Empty); } }

        public static string FRIEND_SORT_PARAMETER { get { return MST_MESSAGE.GetStr("FRIEND_SORT_PARAMETER", string.Empty); } }

        public static string FRIEND_SORT_ATTRIBUTE { get { return MST_MESSAGE.GetStr("FRIEND_SORT_ATTRIBUTE", string.Empty); } }

        /// <summary>
        /// NO_FRIEND, NO_DEMAND and NO_REQUEST each look up a key identical to the property name.
        /// Every read calls GetStr again, so callers that show these texts repeatedly pay one
        /// lookup per read.
        /// </summary>
        public static string NO_FRIEND { get { return MST_MESSAGE.GetStr("NO_FRIEND", string.Empty); } }

        public static string NO_DEMAND { get { return MST_MESSAGE.GetStr("NO_DEMAND", string.Empty); } }

        public static string NO_REQUEST { get { return MST_MESSAGE.GetStr("NO_REQUEST", string.Empty); } }
    }
    /// <summary>
    /// ガチャ
    /// </summary>
    public class GACHA
    {
        /// <summary>
        /// Every GACHA property is a getter-only expression around GetStr with string.Empty as the
        /// second argument. Nothing is stored, so two reads of HAVE_STONE make two GetStr calls and
        /// may differ if GetStr's result changes between them. GACHA is not partial, so all of its
        /// members live in this one block.
        /// </summary>
        public static string HAVE_STONE { get { return MST_MESSAGE.GetStr("HAVE_STONE", string.Empty); } }
        public static string GACHA_COUNT_ONCE { get { return MST_MESSAGE.GetStr("GACHA_COUNT_ONCE", string.Empty); } }
        public static string GACHA_ONCE_FIRST { get { return MST_MESSAGE.GetStr("GACHA_ONCE_FIRST", string.Empty); } }
        public static string SELECT_GACHA_WARNING_FORMAT { get { return MST_MESSAGE.GetStr("SELECT_GACHA_WARNING_FORMAT", string.Empty); } }
        public static string FREE_GACHA_WARNING_FORMAT { get { return MST_MESSAGE.GetStr("FREE_GACHA_WARNING_FORMAT", string.Empty); } }
        public static string GACHA_PRICE_FORMAT { get { return MST_MESSAGE.GetStr("GACHA_PRICE_FORMAT", string.Empty); } }
        public static string GACHA_PRICE_UNIT_FORMAT { get { return MST_MESSAGE.GetStr("GACHA_PRICE_UNIT_FORMAT", string.Empty); } }
        public static string GACHA_FREE_FORMAT { get { return MST_MESSAGE.GetStr("GACHA_FREE_FORMAT", string.Empty); } }
        public static string GACHA_COUNT_FORMAT { get { return MST_MESSAGE.GetStr("GACHA_COUNT_FORMAT", string.Empty); } }
        /// <summary>
        /// EMISSION_CARD_NUM, RARE_PROB and CARD_PROB return raw table text. Any numbers shown
        /// alongside them must be supplied by the caller, since these getters take no arguments.
        /// </summary>
        public static string EMISSION_CARD_NUM { get { return MST_MESSAGE.GetStr("EMISSION_CARD_NUM", string.Empty); } }
        public static string RARE_PROB { get { return MST_MESSAGE.GetStr("RARE_PROB", string.Empty); } }
        public static string CARD_PROB { get { return MST_MESSAGE.GetStr("CARD_PROB", string.Empty); } }
        /// <summary>
        /// Unlike the getters around it, this field is evaluated once, during GACHA's static field
        /// initialization, which runs no later than the first access to one of GACHA's static
        /// fields. After that, GACHA_TYPE_FORMAT[DAY] keeps returning the string fetched for key
        /// GACHA_SALE_TYPE_DAY at that moment, even if a later GetStr call would return something
        /// else. The dictionary holds only DAY and FRAME. Indexing it with any other
        /// GACHA_SALE_TYPE value throws KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        public static readonly Dictionary<APP_DEFINE.GACHA.GACHA_SALE_TYPE, string> GACHA_TYPE_FORMAT = new Dictionary<APP_DEFINE.GACHA.GACHA_SALE_TYPE, string>
        {
            { APP_DEFINE.GACHA.GACHA_SALE_TYPE.DAY, MST_MESSAGE.GetStr("GACHA_SALE_TYPE_DAY", string.Empty) },
	        { APP_DEFINE.GACHA.GACHA_SALE_TYPE.FRAME, MST_MESSAGE.GetStr("GACHA_SALE_TYPE_FRAME", string.Empty) }
        };
        /// <summary>
        /// GACHA_EXCUTE and the *_EXECUTE* getters below use their property names as keys. The
        /// spellings differ from one another (EXCUTE, EXECUHTE, EXECHUTE, EXECUTE). Each literal
        /// must match the table row exactly as written, so the spelling can't be normalised in the
        /// string without changing the table too.
        /// </summary>
        public static string GACHA_EXCUTE { get { return MST_MESSAGE.GetStr("GACHA_EXCUTE", string.Empty); } }
        public static string SET_GACHA_EXECUTE_IN_MODAL { get { return MST_MESSAGE.GetStr("SET_GACHA_EXECUTE_IN_MODAL", string.Empty); } }
        public static string GACHA_ADDITIONAL_ITEM_MODAL_TITLE { get { return MST_MESSAGE.GetStr("GACHA_ADDITIONAL_ITEM_MODAL_TITLE", string.Empty); } }
        public static string GACHA_ADDITIONAL_ITEM_MODAL_NOTICE { get { return MST_MESSAGE.GetStr("GACHA_ADDITIONAL_ITEM_MODAL_NOTICE", string.Empty); } }
        public static string DISCOUNT_GACHA_COUNT { get { return MST_MESSAGE.GetStr("DISCOUNT_GACHA_COUNT", string.Empty); } }
        /// <summary>
        /// FRIEND_FREE_GACHA_EXECUHTE and FRIEND_GACHA_EXECUHTE are two separate keys. A caller
        /// choosing between them must pick the property itself, because nothing here selects one
        /// from a flag.
        /// </summary>
        public static string FRIEND_FREE_GACHA_EXECUHTE { get { return MST_MESSAGE.GetStr("FRIEND_FREE_GACHA_EXECUHTE", string.Empty); } }
        public static string FRIEND_GACHA_EXECUHTE { get { return MST_MESSAGE.GetStr("FRIEND_GACHA_EXECUHTE", string.Empty); } }
        /// <summary>
        /// NOMAL_GACHA_EXECHUTE reads the key spelled exactly as the property. A lookup under a
        /// differently spelled key would reach a different row.
        /// </summary>
        public static string NOMAL_GACHA_EXECHUTE { get { return MST_MESSAGE.GetStr("NOMAL_GACHA_EXECHUTE", string.Empty); } }
        public static string EVENT_GACHA_EXECUTE { get { return MST_MESSAGE.GetStr("EVENT_GACHA_EXECUTE", string.Empty); } }      
        /// <summary>
        /// SET_GACHA_EXECUTE and SET_GACHA_EXECUTE_IN_MODAL are distinct keys. Reading one never
        /// returns the other's text.
        /// </summary>
        public static string SET_GACHA_EXECUTE { get { return MST_MESSAGE.GetStr("SET_GACHA_EXECUTE", string.Empty); } }
        public static string GACHA_RETRY { get { return MST_MESSAGE.GetStr("GACHA_RETRY", string.Empty); } }
        public static string GACHA_HISTORY { get { return MST_MESSAGE.GetStr("GACHA_HISTORY", string.Empty); } }
        public static string GACHA_PROB { get { return MST_MESSAGE.GetStr("GACHA_PROB", string.Empty); } }
        public static string RARE_CONFIRM_TEXT { get { return MST_MESSAGE.GetStr("RARE_CONFIRM_TEXT", string.Empty); } }
        /// <summary>
        /// DISCOUT_REMAIN_COUNT and DISCOUNT_GACHA_COUNT are different keys despite the similar
        /// names. Each getter reads only its own literal.
        /// </summary>
        public static string DISCOUT_REMAIN_COUNT { get { return MST_MESSAGE.GetStr("DISCOUT_REMAIN_COUNT", string.Empty); } }
        public static string GACHA_BONUS_NOTICE { get { return MST_MESSAGE.GetStr("GACHA_BONUS_NOTICE", string.Empty); } }
        public static string SET_GACHA_BONUS_NOTICE { get { return MST_MESSAGE.GetStr("SET_GACHA_BONUS_NOTICE", string.Empty); } }
        /// <summary>
        /// The history and probability screens each have a separate key for the title, the notes
        /// title and the notes body. GACHA_HISTORY_TITLE is a separate row from GACHA_HISTORY, and
        /// GACHA_PROB_TITLE from GACHA_PROB.
        /// </summary>
        public static string GACHA_HISTORY_TITLE { get { return MST_MESSAGE.GetStr("GACHA_HISTORY_TITLE", string.Empty); } }
        public static string GACHA_HISTORY_NOTES_TITLE { get { return MST_MESSAGE.GetStr("GACHA_HISTORY_NOTES_TITLE", string.Empty); } }
        public static string GACHA_HISTORY_NOTES { get { return MST_MESSAGE.GetStr("GACHA_HISTORY_NOTES", string.Empty); } }
        public static string GACHA_PROB_TITLE { get { return MST_MESSAGE.GetStr("GACHA_PROB_TITLE", string.Empty); } }
        public static string GACHA_PROB_NOTES_TITLE { get { return MST_MESSAGE.GetStr("GACHA_PROB_NOTES_TITLE", string.Empty); } }
        public static string GACHA_PROB_NOTES { get { return MST_MESSAGE.GetStr("GACHA_PROB_NOTES", string.Empty); } }
        /// <summary>
        /// GET_SP_TITLE, GET_SP, HAVE_SP and REMAIN_SP are four independent lookups. A caller
        /// building one panel from them triggers four GetStr calls per refresh.
        /// </summary>
        public static string GET_SP_TITLE { get { return MST_MESSAGE.GetStr("GET_SP_TITLE", string.Empty); } }
        public static string GET_SP { get { return MST_MESSAGE.GetStr("GET_SP", string.Empty); } }
        public static string HAVE_SP { get { return MST_MESSAGE.GetStr("HAVE_SP", string.Empty); } }
        public static string REMAIN_SP { get { return MST_MESSAGE.GetStr("REMAIN_SP", string.Empty); } }
        public static string GACHA_LIMIT { get { return MST_MESSAGE.GetStr("GACHA_LIMIT", string.Empty); } }
        public static string GACHA_PICK_UP_CHARA_DETAIL_NOTIFICATION { get { return MST_MESSAGE.GetStr("GACHA_PICK_UP_CHARA_DETAIL_NOTIFICATION", string.Empty); } }
        /// <summary>
        /// The *_ONE_TXT and *_TEN_TXT pairs cover DEFAULT, FRIEND and EVENT. TICKET has only a ONE
        /// key here, so a caller needing a ten-count ticket text has no matching member in GACHA.
        /// </summary>
        public static string DEFAULT_ONE_TXT { get { return MST_MESSAGE.GetStr("DEFAULT_ONE_TXT", string.Empty); } }
        public static string DEFAULT_TEN_TXT { get { return MST_MESSAGE.GetStr("DEFAULT_TEN_TXT", string.Empty); } }
        public static string TICKET_ONE_TXT { get { return MST_MESSAGE.GetStr("TICKET_ONE_TXT", string.Empty); } }
        public static string FRIEND_ONE_TXT { get { return MST_MESSAGE.GetStr("FRIEND_ONE_TXT", string.Empty); } }
        public static string FRIEND_TEN_TXT { get { return MST_MESSAGE.GetStr("FRIEND_TEN_TXT", string.Empty); } }
        public static string EVENT_ONE_TXT { get { return MST_MESSAGE.GetStr("EVENT_ONE_TXT", string.Empty); } }
        public static string EVENT_TEN_TXT { get { return MST_MESSAGE.GetStr("EVENT_TEN_TXT", string.Empty); } }
        public static string SPEND_HISTORY { get { return MST_MESSAGE.GetStr("SPEND_HISTORY", string.Empty); } }
        public static string CHARA_GET_HISTORY { get { return MST_MESSAGE.GetStr("CHARA_GET_HISTORY", string.Empty); } }
        /// <summary>
        /// FORMAT_PAID_GACHA_CONFIRM and FORMAT_STONE return the stored text unchanged. Any
        /// placeholders in them are filled by the caller, not by this class.
        /// </summary>
        public static string FORMAT_PAID_GACHA_CONFIRM { get { return MST_MESSAGE.GetStr("FORMAT_PAID_GACHA_CONFIRM", string.Empty); } }
        public static string FORMAT_STONE { get { return MST_MESSAGE.GetStr("FORMAT_STONE", string.Empty); } }
		/// <summary>
		/// TEXT_PAID_ONLY and GACHA_BUTTON_PAID_ONLY read two different keys. Changing one table
		/// row affects only the property bound to that key.
		/// </summary>
		public static string TEXT_PAID_ONLY { get { return MST_MESSAGE.GetStr("TEXT_PAID_ONLY", string.Empty); } }
		public static string ATTENTION_CONSUME_FREE_FIRST { get { return MST_MESSAGE.GetStr("ATTENTION_CONSUME_FREE_FIRST", string.Empty); } }
		public static string ATTENTION_LIMITED_PAID_COIN { get { return MST_MESSAGE.GetStr("ATTENTION_LIMITED_PAID_COIN", string.Empty); } }
		public static string SHORTAGE_PAID_COIN_MESSAGE { get { return MST_MESSAGE.GetStr("SHORTAGE_PAID_COIN_MESSAGE", string.Empty); } }
		public static string SHORT_STELLA_MESSAGE { get { return MST_MESSAGE.GetStr("SHORT_STELLA_MESSAGE", string.Empty); } }
		public static string SHORT_FRIENDPT_MESSAGE { get { return MST_MESSAGE.GetStr("SHORT_FRIENDPT_MESSAGE", string.Empty); } }
		public static string SHORT_TICKET_MESSAGE { get { return MST_MESSAGE.GetStr("SHORT_TICKET_MESSAGE", string.Empty); } }
        public static string SHORT_ITEM_MESSAGE { get { return MST_MESSAGE.GetStr("SHORT_ITEM_MESSAGE", string.Empty); } }
        /// <summary>
        /// FREE, COIN and TICKET each have a plain GACHA_UNIT_* key and a *_PRICE key. COUNT has
        /// only the plain key.
        /// </summary>
        public static string GACHA_UNIT_FREE { get { return MST_MESSAGE.GetStr("GACHA_UNIT_FREE", string.Empty); } }
		public static string GACHA_UNIT_COIN { get { return MST_MESSAGE.GetStr("GACHA_UNIT_COIN", string.Empty); } }
		public static string GACHA_UNIT_TICKET { get { return MST_MESSAGE.GetStr("GACHA_UNIT_TICKET", string.Empty); } }
		public static string GACHA_UNIT_COUNT { get { return MST_MESSAGE.GetStr("GACHA_UNIT_COUNT", string.Empty); } }
		public static string GACHA_UNIT_FREE_PRICE { get { return MST_MESSAGE.GetStr("GACHA_UNIT_FREE_PRICE", string.Empty); } }
		public static string GACHA_UNIT_COIN_PRICE { get { return MST_MESSAGE.GetStr("GACHA_UNIT_COIN_PRICE", string.Empty); } }
		public static string GACHA_UNIT_TICKET_PRICE { get { return MST_MESSAGE.GetStr("GACHA_UNIT_TICKET_PRICE", string.Empty); } }
		public static string GACHA_NAME_RARE { get { return MST_MESSAGE.GetStr("GACHA_NAME_RARE", string.Empty); } }
		public static string GACHA_NAME_COMMON { get { return MST_MESSAGE.GetStr("GACHA_NAME_COMMON", string.Empty); } }
		/// <summary>
		/// This property's name and its lookup key differ: it reads GACHA_LEFT_COUNT_FORMAT,
		/// without BUTTON. Searching the table for the property name will not find its row, and
		/// renaming the property leaves the key untouched.
		/// </summary>
		public static string GACHA_BUTTON_LEFT_COUNT_FORMAT { get { return MST_MESSAGE.GetStr("GACHA_LEFT_COUNT_FORMAT", string.Empty); } }
		/// <summary>
		/// The DAY and CONTENT sale-type button formats are plain getters, unlike the
		/// GACHA_TYPE_FORMAT dictionary above. They are looked up again on every read rather than
		/// captured once.
		/// </summary>
		public static string GACHA_BUTTON_SALE_TYPE_DAY_FORMAT { get { return MST_MESSAGE.GetStr("GACHA_BUTTON_SALE_TYPE_DAY_FORMAT", string.Empty); } }
		public static string GACHA_BUTTON_SALE_TYPE_CONTENT_FORMAT { get { return MST_MESSAGE.GetStr("GACHA_BUTTON_SALE_TYPE_CONTENT_FORMAT", string.Empty); } }
		public static string GACHA_BUTTON_PAID_ONLY { get { return MST_MESSAGE.GetStr("GACHA_BUTTON_PAID_ONLY", string.Empty); } }
		public static string GACHA_BUTTON_FIRST_ONLY { get { return MST_MESSAGE.GetStr("GACHA_BUTTON_FIRST_ONLY", string.Empty); } }
		/// <summary>
		/// GACHA_BUTTON_TEXT_FORMAT, _TICKET, _ONE_FREE and, further down, _SCOUT are separate
		/// rows. Each getter returns only the text stored under its own literal.
		/// </summary>
		public static string GACHA_BUTTON_TEXT_FORMAT { get { return MST_MESSAGE.GetStr("GACHA_BUTTON_TEXT_FORMAT", string.Empty); } }
		public static string GACHA_BUTTON_TEXT_TICKET { get { return MST_MESSAGE.GetStr("GACHA_BUTTON_TEXT_TICKET", string.Empty); } }
		public static string GACHA_BUTTON_TEXT_ONE_FREE { get { return MST_MESSAGE.GetStr("GACHA_BUTTON_TEXT_ONE_FREE", string.Empty); } }
		/// <summary>
		/// The COIN, TICKET and FP count formats are three keys with no shared fallback. If GetStr
		/// returns empty text for one of them, the others are not consulted.
		/// </summary>
		public static string GACHA_COUNT_COIN_FORMAT { get { return MST_MESSAGE.GetStr("GACHA_COUNT_COIN_FORMAT", string.Empty); } }
		public static string GACHA_COUNT_TICKET_FORMAT { get { return MST_MESSAGE.GetStr("GACHA_COUNT_TICKET_FORMAT", string.Empty); } }
		public static string GACHA_COUNT_FP_FORMAT { get { return MST_MESSAGE.GetStr("GACHA_COUNT_FP_FORMAT", string.Empty); } }
		/// <summary>
		/// GACHA_END_DATE_FORMAT and GACHA_END_DATE_FORMAT_TEXT are distinct keys. Code that
		/// switches from one to the other reads a different table row.
		/// </summary>
		public static string GACHA_END_DATE_FORMAT { get { return MST_MESSAGE.GetStr("GACHA_END_DATE_FORMAT", string.Empty); } }
		public static string GACHA_BUTTON_TEXT_SCOUT { get { return MST_MESSAGE.GetStr("GACHA_BUTTON_TEXT_SCOUT", string.Empty); } }
		/// <summary>
		/// GACHA_BUTTON_COUNT_LIMIT_FORMAT is separate from GACHA_BUTTON_LEFT_COUNT_FORMAT, whose
		/// key is GACHA_LEFT_COUNT_FORMAT. The two never share a row.
		/// </summary>
		public static string GACHA_BUTTON_COUNT_LIMIT_FORMAT { get { return MST_MESSAGE.GetStr("GACHA_BUTTON_COUNT_LIMIT_FORMAT", string.Empty); } }
		public static string GACHA_END_DATE_FORMAT_TEXT { get { return MST_MESSAGE.GetStr("GACHA_END_DATE_FORMAT_TEXT", string.Empty); } }
	}
	/// <summary>
	/// マイルーム
	/// </summary>
	public partial class HALL
    {
        /// <summary>
        /// HALL getters follow the same pattern as FRIEND and GACHA: the property name is the key,
        /// string.Empty is the second argument, and each read makes a new GetStr call.
        /// </summary>
        public static string ORNAMENT_OWN_FORMAT { get { return MST_MESSAGE.GetStr("ORNAMENT_OWN_FORMAT", string.Empty); } }
        public static string NO_ORNAMENT { get { return MST_MESSAGE.GetStr("NO_ORNAMENT", string.Empty); } }
        public static string NO_SHOP { get { return MST_MESSAGE.GetStr("NO_SHOP", string.Empty); } }
        public static string SHOP_NOT_PURCHASE { get { return MST_MESSAGE.GetStr("SHOP_NOT_PURCHASE", string.Empty); } }
        /// <summary>
        /// The exchange limit texts come as two numbered formats plus ALL and DAILY. These four
        /// getters read four independent rows.
        /// </summary>
        public static string SHOP_EXCHANGE_LIMIT_FORMAT_01 { get { return MST_MESSAGE.GetStr("SHOP_EXCHANGE_LIMIT_FORMAT_01", string.Empty); } }
        public static string SHOP_EXCHANGE_LIMIT_FORMAT_02 { get { return MST_MESSAGE.GetStr("SHOP_EXCHANGE_LIMIT_FORMAT_02", string.Empty); } }
        public static string SHOP_EXCHANGE_LIMIT_FORMAT_ALL { get { return MST_MESSAGE.GetStr("SHOP_EXCHANGE_LIMIT_FORMAT_ALL", string.Empty); } }
        public static string SHOP_EXCHANGE_LIMIT_FORMAT_DAILY { get { return MST_MESSAGE.GetStr("SHOP_EXCHANGE_LIMIT_FORMAT_DAILY", string.Empty); } }
        /// <summary>
        /// The OPENDATE and CLOSEDATE formats are separate keys. A caller showing both dates makes
        /// two lookups.
        /// </summary>
        public static string SHOP_TIME_LIMIT_FORMAT_OPENDATE { get { return MST_MESSAGE.GetStr("SHOP_TIME_LIMIT_FORMAT_OPENDATE", string.Empty); } }
        public static string SHOP_TIME_LIMIT_FORMAT_CLOSEDATE { get { return MST_MESSAGE.GetStr("SHOP_TIME_LIMIT_FORMAT_CLOSEDATE", string.Empty); } }
        /// <summary>
        /// MOTION_LABEL and its PLAY, STOP and IDOL variants are independent rows. No getter picks
        /// a variant from any state.
        /// </summary>
        public static string MOTION_LABEL { get { return MST_MESSAGE.GetStr("MOTION_LABEL", string.Empty); } }
        public static string MOTION_LABEL_PLAY { get { return MST_MESSAGE.GetStr("MOTION_LABEL_PLAY", string.Empty); } }
        public static string MOTION_LABEL_STOP { get { return MST_MESSAGE.GetStr("MOTION_LABEL_STOP", string.Empty); } }
        public static string MOTION_LABEL_IDOL { get { return MST_MESSAGE.GetStr("MOTION_LABEL_IDOL", string.Empty); } }
        /// <summary>
        /// TALK_LIST_REQUIRE_FORMAT and TALK_LIST_LV_FORMAT return raw text. Any level or
        /// requirement values must be inserted by the caller.
        /// </summary>
        public static string TALK_LIST_REQUIRE_FORMAT { get { return MST_MESSAGE.GetStr("TALK_LIST_REQUIRE_FORMAT", string.Empty); } }
        public static string TALK_LIST_NOT_HAS { get { return MST_MESSAGE.GetStr("TALK_LIST_NOT_HAS", string.Empty); } }
        public static string TALK_LIST_NOT_SET { get { return MST_MESSAGE.GetStr("TALK_LIST_NOT_SET", string.Empty); } }
        public static string TALK_LIST_LV_FORMAT { get { return MST_MESSAGE.GetStr("TALK_LIST_LV_FORMAT", string.Empty); } }
        /// <summary>
        /// The AVATAR_* getters each read the key equal to their name. Changing a literal here
        /// changes which row every caller of that property sees.
        /// </summary>
        public static string AVATAR_ITEM_NEED_EXP { get { return MST_MESSAGE.GetStr("AVATAR_ITEM_NEED_EXP", string.Empty); } }
        public static string AVATAR_LV_MAX { get { return MST_MESSAGE.GetStr("AVATAR_LV_MAX", string.Empty); } }
        public static string AVATAR_SET_DONE { get { return MST_MESSAGE.GetStr("AVATAR_SET_DONE", string.Empty); } }
        public static string AVATAR_LEVEL { get { return MST_MESSAGE.GetStr("AVATAR_LEVEL", string.Empty); } }
        public static string AVATAR_SET_BRING_FORWARD { get { return MST_MESSAGE.GetStr("AVATAR_SET_BRING_FORWARD", string.Empty); } }
        public static string AVATAR_SET_SEND_BACKWARD { get { return MST_MESSAGE.GetStr("AVATAR_SET_SEND_BACKWARD", string.Empty); } }
        public static string AVATAR_MOTION { get { return MST_MESSAGE.GetStr("AVATAR_MOTION", string.Empty); } }
        public static string AVATAR_SAVE { get { return MST_MESSAGE.GetStr("AVATAR_SAVE", string.Empty); } }
        /// <summary>
        /// BACK_UNSAVE sits among the AVATAR_* keys but reads its own key, BACK_UNSAVE, with no
        /// AVATAR prefix.
        /// </summary>
        public static string BACK_UNSAVE { get { return MST_MESSAGE.GetStr("BACK_UNSAVE", string.Empty); } }
        public static string AVATAR_SET_FLIP { get { return MST_MESSAGE.GetStr("AVATAR_SET_FLIP", string.Empty); } }
        /// <summary>
        /// HALL_TOP_NOTICE_DOUBLE_TAP and the HEADER_HALL_* keys are read fresh each time, so a
        /// header that redraws calls GetStr on every redraw.
        /// </summary>
        public static string HALL_TOP_NOTICE_DOUBLE_TAP { get { return MST_MESSAGE.GetStr("HALL_TOP_NOTICE_DOUBLE_TAP", string.Empty); } }
        public static string HEADER_HALL_LIVE { get { return MST_MESSAGE.GetStr("HEADER_HALL_LIVE", string.Empty); } }
        public static string HEADER_HALL_CLOTH { get { return MST_MESSAGE.GetStr("HEADER_HALL_CLOTH", string.Empty); } }
        /// <summary>
        /// The ORNAMENT and BACKSTAGE keys are separate rows. BACKSTAGE_ORNAMENT and
        /// BACKSTAGE_ORNAMENT_LEAVE share a prefix but not a row.
        /// </summary>
        public static string ORNAMENT_VERIFY_EXCHANGE { get { return MST_MESSAGE.GetStr("ORNAMENT_VERIFY_EXCHANGE", string.Empty); } }
        public static string BACKSTAGE_ORNAMENT { get { return MST_MESSAGE.GetStr("BACKSTAGE_ORNAMENT", string.Empty); } }
        public static string BACKSTAGE_CLOTH { get { return MST_MESSAGE.GetStr("BACKSTAGE_CLOTH", string.Empty); } }
        public static string HALL_AVATAR_SKILL { get { return MST_MESSAGE.GetStr("HALL_AVATAR_SKILL", string.Empty); } }
        public static string CHANGE_CLOTH { get { return MST_MESSAGE.GetStr("CHANGE_CLOTH", string.Empty); } }
        public static string BACKSTAGE_ORNAMENT_LEAVE { get { return MST_MESSAGE.GetStr("BACKSTAGE_ORNAMENT_LEAVE", string.Empty); } }
        public static string AVATAR_LIST { get { return MST_MESSAGE.GetStr("AVATAR_LIST", string.Empty); } }
        /// <summary>
        /// The HALL_FRIEND_* keys live in HALL, not in FRIEND. A caller must go through
        /// MST_MESSAGE.HALL to reach them.
        /// </summary>
        public static string HALL_FRIEND { get { return MST_MESSAGE.GetStr("HALL_FRIEND", string.Empty); } }
        public static string HALL_FRIEND_REQUEST { get { return MST_MESSAGE.GetStr("HALL_FRIEND_REQUEST", string.Empty); } }
        public static string HALL_FRIEND_RELEASE { get { return MST_MESSAGE.GetStr("HALL_FRIEND_RELEASE", string.Empty); } }
        public static string HALL_FRIEND_WAIT { get { return MST_MESSAGE.GetStr("HALL_FRIEND_WAIT", string.Empty); } }
        public static string HALL_SHOP_PURCHASE { get { return MST_MESSAGE.GetStr("HALL_SHOP_PURCHASE", string.Empty); } }
        public static string HALL_FRIEND_REWARD_TITLE { get { return MST_MESSAGE.GetStr("HALL_FRIEND_REWARD_TITLE", string.Empty); } }
        /// <summary>
        /// The SLOT_* titles, menu entries and actions are independent keys. The *_FORMAT ones
        /// return unfilled text for the caller to complete.
        /// </summary>
        public static string SLOT_INPUT_TITLE { get { return MST_MESSAGE.GetStr("SLOT_INPUT_TITLE", string.Empty); } }
        public static string SLOT_LOAD_TITLE_FORMAT { get { return MST_MESSAGE.GetStr("SLOT_LOAD_TITLE_FORMAT", string.Empty); } }
        public static string SLOT_LOAD_CAUTION { get { return MST_MESSAGE.GetStr("SLOT_LOAD_CAUTION", string.Empty); } }
        public static string AVATAR_SET_LOAD { get { return MST_MESSAGE.GetStr("AVATAR_SET_LOAD", string.Empty); } }
        public static string SLOT_MENU_TITLE { get { return MST_MESSAGE.GetStr("SLOT_MENU_TITLE", string.Empty); } }
        public static string SLOT_MENU_SET { get { return MST_MESSAGE.GetStr("SLOT_MENU_SET", string.Empty); } }
        public static string SLOT_MENU_OVERWRITE { get { return MST_MESSAGE.GetStr("SLOT_MENU_OVERWRITE", string.Empty); } }
        public static string SLOT_OVERWRITE_TITLE_FORMAT { get { return MST_MESSAGE.GetStr("SLOT_OVERWRITE_TITLE_FORMAT", string.Empty); } }
        public static string SLOT_CHANGE { get { return MST_MESSAGE.GetStr("SLOT_CHANGE", string.Empty); } }
        public static string SLOT_OVERWRITE { get { return MST_MESSAGE.GetStr("SLOT_OVERWRITE", string.Empty); } }
        /// <summary>
        /// The *_BUTTON getters read keys ending in _BUTTON. Each one is its own row, with no
        /// shared base text.
        /// </summary>
        public static string HOME_BUTTON { get { return MST_MESSAGE.GetStr("HOME_BUTTON", string.Empty); } }
        public static string TALK_BUTTON { get { return MST_MESSAGE.GetStr("TALK_BUTTON", string.Empty); } }
        public static string LIVE_BUTTON { get { return MST_MESSAGE.GetStr("LIVE_BUTTON", string.Empty); } }
        public static string PREVIEW_BUTTON { get { return MST_MESSAGE.GetStr("PREVIEW_BUTTON", string.Empty); } }
        public static string SHOP_BUTTON { get { return MST_MESSAGE.GetStr("SHOP_BUTTON", string.Empty); } }
        public static string BACKSTAGE_BUTTON { get { return MST_MESSAGE.GetStr("BACKSTAGE_BUTTON", string.Empty); } }
        public static string FRIEND_BUTTON { get { return MST_MESSAGE.GetStr("FRIEND_BUTTON", string.Empty); } }
        public static string RANDOM_BUTTON { get { return MST_MESSAGE.GetStr("RANDOM_BUTTON", string.Empty); } }
        /// <summary>
        /// The TAB_* getters read one key per tab. Adding a tab needs both a new getter here and a
        /// matching table row.
        /// </summary>
        public static string TAB_BACKGROUND { get { return MST_MESSAGE.GetStr("TAB_BACKGROUND", string.Empty); } }
        public static string TAB_EFFECT { get { return MST_MESSAGE.GetStr("TAB_EFFECT", string.Empty); } }
        public static string TAB_FRAME { get { return MST_MESSAGE.GetStr("TAB_FRAME", string.Empty); } }
        public static string TAB_IDOL { get { return MST_MESSAGE.GetStr("TAB_IDOL", string.Empty); } }
        public static string TAB_COSTUME { get { return MST_MESSAGE.GetStr("TAB_COSTUME", string.Empty); } }
        public static string TAB_RECOMMEND { get { return MST_MESSAGE.GetStr("TAB_RECOMMEND", string.Empty); } }
        public static string TAB_STAGEITEM { get { return MST_MESSAGE.GetStr("TAB_STAGEITEM", string.Empty); } }
        public static string TAB_STAGEROOF { get { return MST_MESSAGE.GetStr("TAB_STAGEROOF", string.Empty); } }
        public static string TAB_STAGEWALL { get { return MST_MESSAGE.GetStr("TAB_STAGEWALL", string.Empty); } }
        public static string TAB_STICKER { get { return MST_MESSAGE.GetStr("TAB_STICKER", string.Empty); } }
        /// <summary>
        /// SHOP_RECOMMEND and TAB_RECOMMEND are different keys. Each property returns only its own
        /// row's text.
        /// </summary>
        public static string SHOP_RECOMMEND { get { return MST_MESSAGE.GetStr("SHOP_RECOMMEND", string.Empty); } }
        public static string SHOP_SOLD_OUT { get { return MST_MESSAGE.GetStr("SHOP_SOLD_OUT", string.Empty); } }
        public static string BACKSTAGE_WEAR { get { return MST_MESSAGE.GetStr("BACKSTAGE_WEAR", string.Empty); } }
        public static string HALL_SHOP_TITLE { get { return MST_MESSAGE.GetStr("HALL_SHOP_TITLE", string.Empty); } }
        /// <summary>
        /// The HALL_AVATAR_SORT_* getters mirror one sort option each. NONE is a real key like the
        /// others, not an empty default.
        /// </summary>
        public static string HALL_AVATAR_SORT_NONE { get { return MST_MESSAGE.GetStr("HALL_AVATAR_SORT_NONE", string.Empty); } }
        public static string HALL_AVATAR_SORT_NEW_SALE { get { return MST_MESSAGE.GetStr("HALL_AVATAR_SORT_NEW_SALE", string.Empty); } }
        public static string HALL_AVATAR_SORT_NEW_GET { get { return MST_MESSAGE.GetStr("HALL_AVATAR_SORT_NEW_GET", string.Empty); } }
        public static string HALL_AVATAR_SORT_OWN_NUM { get { return MST_MESSAGE.GetStr("HALL_AVATAR_SORT_OWN_NUM", string.Empty); } }
        public static string HALL_AVATAR_SORT_RARE { get { return MST_MESSAGE.GetStr("HALL_AVATAR_SORT_RARE", string.Empty); } }
        public static string HALL_AVATAR_SORT_PRICE { get { return MST_MESSAGE.GetStr("HALL_AVATAR_SORT_PRICE", string.Empty); } }
        /// <summary>
        /// The TUTORIAL_* getters read one key each and return the stored text unchanged. These are
        /// the last members of HALL.
        /// </summary>
        public static string TUTORIAL_HALL_TOP_FIRST { get { return MST_MESSAGE.GetStr("TUTORIAL_HALL_TOP_FIRST", string.Empty); } }
        public static string TUTORIAL_CLOTH_MEMBER { get { return MST_MESSAGE.GetStr("TUTORIAL_CLOTH_MEMBER", string.Empty); } }
        public static string TUTORIAL_CLOTH_SKILL { get { return MST_MESSAGE.GetStr("TUTORIAL_CLOTH_SKILL", string.Empty); } }
        public static string TUTORIAL_CLOTH_YELL { get { return MST_MESSAGE.GetStr("TUTORIAL_CLOTH_YELL", string.Empty); } }
        public static string TUTORIAL_MOVE_ORNAMENT { get { return MST_MESSAGE.GetStr("TUTORIAL_MOVE_ORNAMENT", string.Empty); } }
        public static string TUTORIAL_SHOP_CATEGORY { get { return MST_MESSAGE.GetStr("TUTORIAL_SHOP_CATEGORY", string.Empty); } }
        public static string TUTORIAL_SHOP_DETAIL { get { return MST_MESSAGE.GetStr("TUTORIAL_SHOP_DETAIL", string.Empty); } }
    }
}
