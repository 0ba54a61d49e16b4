/*
 * Exposes display texts as static members of nested classes inside the partial MESSAGE_DEFINE
 * class, so callers write forms such as MESSAGE_DEFINE.MODAL.SHOP_UNIT. Each property getter
 * forwards to an MST_MESSAGE member, so the text is read again on every access and nothing is
 * stored in these classes. Several getters forward to an MST_MESSAGE section other than the nested
 * class's own. The medley mission texts are fixed composite format strings with a {0} slot, and
 * TYPE.__NONE__ is a compile-time integer constant.
 */
using System.Collections.Generic;

/// <summary>
/// Sections the Modal generation reads: each text is the message master's entry of the same name
/// (MST_MESSAGE), except the medley mission formats and TYPE.
/// </summary>
public static partial class MESSAGE_DEFINE
{
	/// <summary>
	/// モーダル
	/// </summary>
	public class MODAL
	{
		/// <summary>
		/// Exposed under MODAL but read from the SCOUT_CATALOG section of MST_MESSAGE, so changing
		/// that section's entry changes this modal text too.
		/// </summary>
		public static string CAN_NOT_SCOUT_CHARA { get { return MST_MESSAGE.SCOUT_CATALOG.CAN_NOT_SCOUT_CHARA; } }
		public static string DECIDE_CHARA_CAUTION { get { return MST_MESSAGE.CHARA_SELECT.DECIDE_CHARA_CAUTION; } }
		public static string DECIDE_CHARA_TEXT { get { return MST_MESSAGE.CHARA_SELECT.DECIDE_CHARA_TEXT; } }
		public static string EVENT_BINGO_DECIDE_CHARA_CAUTION { get { return MST_MESSAGE.EVENT.EVENT_BINGO_DECIDE_CHARA_CAUTION; } }
		public static string EVENT_COLLECT_REWARD_HS_RANKING_TITLE { get { return MST_MESSAGE.EVENT.EVENT_COLLECT_REWARD_HS_RANKING_TITLE; } }
		public static string EVENT_COLLECT_REWARD_RANKING_TITLE { get { return MST_MESSAGE.EVENT.EVENT_COLLECT_REWARD_RANKING_TITLE; } }
		public static string EVENT_CONTENT_REWARD_TITLE { get { return MST_MESSAGE.EVENT.EVENT_CONTENT_REWARD_TITLE; } }
		public static string EVENT_EXCHANGE { get { return MST_MESSAGE.EVENT.EVENT_EXCHANGE; } }
		public static string EVENT_GET_REWARD { get { return MST_MESSAGE.EVENT.EVENT_GET_REWARD; } }
		public static string EVENT_REWARD_GIFT_TITLE { get { return MST_MESSAGE.EVENT.EVENT_REWARD_GIFT_TITLE; } }
		public static string FRIEND_CLIPBOARD_SUCCESS { get { return MST_MESSAGE.FRIEND.FRIEND_CLIPBOARD_SUCCESS; } }
		public static string MODEL_CHANGE_PASS_DIFF { get { return MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PASS_DIFF; } }
		public static string MODEL_CHANGE_PASS_ERROR { get { return MST_MESSAGE.MODEL_CHANGE.MODEL_CHANGE_PASS_ERROR; } }
		public static string NOT_ENOUGH_EVENT_ITEM { get { return MST_MESSAGE.EVENT.NOT_ENOUGH_EVENT_ITEM; } }
		public static string NOT_ENOUGH_ITEM { get { return MST_MESSAGE.EVENT.NOT_ENOUGH_ITEM; } }
		public static string RELEASE_PART_CONTENT { get { return MST_MESSAGE.STORY.RELEASE_PART_CONTENT; } }
		public static string REVIEW_NAVIGATION { get { return MST_MESSAGE.REVIEW.REVIEW_NAVIGATION; } }
		public static string SCENARIO_LIVE_CONNENCTION_TEXT { get { return MST_MESSAGE.STORY.SCENARIO_LIVE_CONNENCTION_TEXT; } }
		public static string SHOP_CURE_LIFE { get { return MST_MESSAGE.SHOP.SHOP_CURE_LIFE; } }
		public static string SHOP_ITEM_CURE { get { return MST_MESSAGE.SHOP.SHOP_ITEM_CURE; } }
		public static string SHOP_MAX_LIFE { get { return MST_MESSAGE.SHOP.SHOP_MAX_LIFE; } }
		public static string SHOP_MY_PURCHASE_STONE { get { return MST_MESSAGE.SHOP.SHOP_MY_PURCHASE_STONE; } }
		public static string SHOP_PURCHASE_CURE { get { return MST_MESSAGE.SHOP.SHOP_PURCHASE_CURE; } }
		public static string SHOP_SELECT_ITEM_TYPE { get { return MST_MESSAGE.SHOP.SHOP_SELECT_ITEM_TYPE; } }
		public static string SHOP_UNIT { get { return MST_MESSAGE.SHOP.SHOP_UNIT; } }
		public static string STORY_UNLOCK_ITEM_CHECK_ATTENTION { get { return MST_MESSAGE.STORY.STORY_UNLOCK_ITEM_CHECK_ATTENTION; } }
		public static string STORY_UNLOCK_REWARD_CARD_TEXT { get { return MST_MESSAGE.STORY.STORY_UNLOCK_REWARD_CARD_TEXT; } }
		public static string STORY_UNLOCK_REWARD_ITEM_TEXT { get { return MST_MESSAGE.STORY.STORY_UNLOCK_REWARD_ITEM_TEXT; } }
		public static string UNLOCK_CHECK_LIVE_BUTTON { get { return MST_MESSAGE.MST_UNLOCK.UNLOCK_CHECK_LIVE_BUTTON; } }
		public static string UNLOCK_CHECK_RANK_TEXT { get { return MST_MESSAGE.MST_UNLOCK.UNLOCK_CHECK_RANK_TEXT; } }
		public static string UNLOCK_CHECK_STAGE_TEXT { get { return MST_MESSAGE.MST_UNLOCK.UNLOCK_CHECK_STAGE_TEXT; } }
		public static string UNLOCK_CHECK_STORY_BUTTON { get { return MST_MESSAGE.MST_UNLOCK.UNLOCK_CHECK_STORY_BUTTON; } }
		public static string UNLOCK_CHECK_STORY_TEXT { get { return MST_MESSAGE.MST_UNLOCK.UNLOCK_CHECK_STORY_TEXT; } }

		// メドレー セットリストのミッション（MISSION_TYPE_MESSAGE_FORMAT と同じ書き方）
		public static readonly string EVENT_MEDLEY_MISSION_COMBO = "コンボ {0}以上";
		/// <summary>
		/// Unlike the properties above, these are set once when MODAL's static fields are
		/// initialized and are never read from the message master. The caller supplies the count
		/// for the {0} slot.
		/// </summary>
		public static readonly string EVENT_MEDLEY_MISSION_MISS = "MISS {0}回以内";
		/// <summary>
		/// The #,0 format groups thousands and drops decimals, so a score of 1234567 renders as
		/// 1,234,567 with the separator of the current culture.
		/// </summary>
		public static readonly string EVENT_MEDLEY_MISSION_SCORE = "スコア {0:#,0}達成";
	}

	public class CHARA
	{
		/// <summary>
		/// The member name differs from its source: SALE_SR_MESSAGE reads
		/// MST_MESSAGE.CHARA.SALE_SR.
		/// </summary>
		public static string SALE_SR_MESSAGE { get { return MST_MESSAGE.CHARA.SALE_SR; } }
		/// <summary>
		/// Lives under CHARA but reads the GACHA section, as do the stella and ticket shortage
		/// texts below.
		/// </summary>
		public static string SHORT_FRIENDPT_MESSAGE { get { return MST_MESSAGE.GACHA.SHORT_FRIENDPT_MESSAGE; } }
		public static string SHORT_ITEM_MESSAGE { get { return MST_MESSAGE.CHARA.SHORT_ITEM_MESSAGE; } }
		public static string SHORT_STELLA_MESSAGE { get { return MST_MESSAGE.GACHA.SHORT_STELLA_MESSAGE; } }
		public static string SHORT_TICKET_MESSAGE { get { return MST_MESSAGE.GACHA.SHORT_TICKET_MESSAGE; } }
	}

	public class GACHA
	{
		public static string GACHA_ONCE_FIRST { get { return MST_MESSAGE.GACHA.GACHA_ONCE_FIRST; } }
		/// <summary>
		/// Returns the dictionary that MST_MESSAGE exposes, keyed by sale type. Reading it with the
		/// indexer for a sale type that has no entry throws KeyNotFoundException.
		/// </summary>
		public static Dictionary<APP_DEFINE.GACHA.GACHA_SALE_TYPE, string> GACHA_TYPE_FORMAT { get { return MST_MESSAGE.GACHA.GACHA_TYPE_FORMAT; } }
		public static string SELECT_GACHA_WARNING_FORMAT { get { return MST_MESSAGE.GACHA.SELECT_GACHA_WARNING_FORMAT; } }
	}

	public class ITEM
	{
		/// <summary>
		/// The format texts are keyed by drop type; a drop type without an entry throws
		/// KeyNotFoundException when read through the indexer.
		/// </summary>
		public static Dictionary<APP_DEFINE.DROP_TYPE, string> CATEGROY_NAME { get { return MST_MESSAGE.ITEM.CATEGROY_NAME; } }
		public static string GACHA_PT_NAME { get { return MST_MESSAGE.ITEM.GACHA_PT_NAME; } }
		public static string MELODY_STAR_NAME { get { return MST_MESSAGE.ITEM.MELODY_STAR_NAME; } }
		public static string TICKET { get { return MST_MESSAGE.ITEM.TICKET; } }
	}

	public class MST_UNLOCK
	{
		/// <summary>
		/// Each unlock dictionary is keyed by its own APP_DEFINE.MST_UNLOCK enum, so the condition,
		/// skill-apply and assist-use texts are looked up by different key types.
		/// </summary>
		public static Dictionary<APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE, string> CONDITIONS_TYPE_MESSAGE_FORMAT { get { return MST_MESSAGE.MST_UNLOCK.CONDITIONS_TYPE_MESSAGE_FORMAT; } }
		public static Dictionary<APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE, string> SKILL_APPLY_TYPE_MESSAGE_FORMAT { get { return MST_MESSAGE.MST_UNLOCK.SKILL_APPLY_TYPE_MESSAGE_FORMAT; } }
		public static Dictionary<APP_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE, string> ASSIST_USE_TYPE_MESSAGE_FORMAT { get { return MST_MESSAGE.MST_UNLOCK.ASSIST_USE_TYPE_MESSAGE_FORMAT; } }
		public static Dictionary<APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE, string> SKILL_APPLY_TYPE_ATTENTION_FORMAT { get { return MST_MESSAGE.MST_UNLOCK.SKILL_APPLY_TYPE_ATTENTION_FORMAT; } }
		public static string LIVE_CHARA_INCLUDE_ATTENTION { get { return MST_MESSAGE.MST_UNLOCK.LIVE_CHARA_INCLUDE_ATTENTION; } }
		public static string LIVE_TEAM_INCLUDE_ATTENTION { get { return MST_MESSAGE.MST_UNLOCK.LIVE_TEAM_INCLUDE_ATTENTION; } }
	}

	public class OPTION
	{
		public static string SAMPLE_TEXT { get { return MST_MESSAGE.OPTION.SAMPLE_TEXT; } }
	}

	public class SCOUT_CATALOG
	{
		public static string CHECK_MODAL_ATTENTION_TEXT { get { return MST_MESSAGE.SCOUT_CATALOG.CHECK_MODAL_ATTENTION_TEXT; } }
		public static string SCOUT_PINK_SP { get { return MST_MESSAGE.SCOUT_CATALOG.SCOUT_PINK_SP; } }
		public static string SCOUT_WHITE_SP { get { return MST_MESSAGE.SCOUT_CATALOG.SCOUT_WHITE_SP; } }
	}

	public class SHOP
	{
		public static string SHOP_CURE { get { return MST_MESSAGE.SHOP.SHOP_CURE; } }
	}

	/// <summary>
	/// 文字サイズ指定 (SetMessage / Set*Button の fontSize): __NONE__ keeps the prefab's size.
	/// </summary>
	public class TYPE
	{
		/// <summary>
		/// As a const, the value 0 is copied into every caller when they are compiled, so changing
		/// it takes effect only after those callers are rebuilt.
		/// </summary>
		public const int __NONE__ = 0;
	}
}
