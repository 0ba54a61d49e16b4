public static partial class MST_MESSAGE {
    public partial class PROFILE_GALLERY
    {
        /// <summary>
        /// Every property in this file follows the same pattern: a static get-only accessor that
        /// passes a fixed key literal and string.Empty to GetStr and returns the result unchanged.
        /// There is no backing field, so each read calls GetStr again and reflects whatever it
        /// yields at that moment. The key here is the bare literal "BIRTH", with no class-name
        /// prefix, so any other property in any nested class that passes "BIRTH" asks GetStr for
        /// the same entry.
        /// </summary>
        public static string BIRTH {
            get {
                return GetStr("BIRTH", string.Empty);
            }
        }
    }
    /// <summary>
    /// Groups two text accessors. The class name and the RABBITER_TITLE property name are spelled
    /// differently, but nothing here links or compares them. Only the key literals passed to GetStr
    /// decide which entries are read.
    /// </summary>
    public class RABITTER
    {
        /// <summary>
        /// The key literal matches the property name. Renaming the property keeps callers compiling
        /// only if they are updated, while editing the literal changes which entry GetStr is asked
        /// for.
        /// </summary>
        public static string NOT_IN_ONE_DAY {
            get {
                return GetStr("NOT_IN_ONE_DAY", string.Empty);
            }
        }
        public static string RABBITER_TITLE {
            get {
                return GetStr("RABBITER_TITLE", string.Empty);
            }
        }
    }
    /// <summary>
    /// Holds a single accessor. Because keys are flat strings, the RABBIT_CHAT prefix is part of
    /// the key literal itself and is not added from the class name.
    /// </summary>
    public class RABBIT_CHAT
    {
        public static string RABBIT_CHAT_ALREADY_READ {
            get {
                return GetStr("RABBIT_CHAT_ALREADY_READ", string.Empty);
            }
        }
    }
    /// <summary>
    /// Groups the largest set of accessors in this class family apart from SHOP. Most keys equal
    /// their property names, with one exception marked below, so a maintainer searching by key
    /// should not assume the property name and the literal always agree.
    /// </summary>
    public class RABBIT_NOTE
    {
        public static string DEAD_END {
            get {
                return GetStr("DEAD_END", string.Empty);
            }
        }
        public static string STATUS_UP {
            get {
                return GetStr("STATUS_UP", string.Empty);
            }
        }
        public static string PROFILE {
            get {
                return GetStr("PROFILE", string.Empty);
            }
        }
        /// <summary>
        /// Here the property name and key differ: HOME_BG reads the key "HOME_BG_RABBIT_NOTE".
        /// Changing the property name to match other classes must leave this literal as it is, or
        /// the accessor will ask GetStr for a different entry.
        /// </summary>
        public static string HOME_BG {
            get {
                return GetStr("HOME_BG_RABBIT_NOTE", string.Empty);
            }
        }
        public static string RABBIT_CHAT_BG {
            get {
                return GetStr("RABBIT_CHAT_BG", string.Empty);
            }
        }
        public static string HALL_ITEM {
            get {
                return GetStr("HALL_ITEM", string.Empty);
            }
        }
        /// <summary>
        /// The key and property name are identical. The FORMAT_ prefix is only part of the key
        /// text, and nothing in this accessor formats or fills in the returned string. Any
        /// substitution happens in the caller.
        /// </summary>
        public static string FORMAT_NOTE_TITLE {
            get {
                return GetStr("FORMAT_NOTE_TITLE", string.Empty);
            }
        }
        public static string TRANSITION_MAP {
            get {
                return GetStr("TRANSITION_MAP", string.Empty);
            }
        }
        public static string MEMBER_STATUS_DETAIL {
            get {
                return GetStr("MEMBER_STATUS_DETAIL", string.Empty);
            }
        }
        public static string STATUS_DETAIL {
            get {
                return GetStr("STATUS_DETAIL", string.Empty);
            }
        }
        public static string OPEN_ITEM {
            get {
                return GetStr("OPEN_ITEM", string.Empty);
            }
        }
        public static string OPEN_STONE {
            get {
                return GetStr("OPEN_STONE", string.Empty);
            }
        }
        public static string OPENED {
            get {
                return GetStr("OPENED", string.Empty);
            }
        }
        /// <summary>
        /// Like the other FORMAT_ accessors, it returns the string as GetStr yields it, and no
        /// arguments are applied here.
        /// </summary>
        public static string FORMAT_ADD_VALUE {
            get {
                return GetStr("FORMAT_ADD_VALUE", string.Empty);
            }
        }
        public static string UNIT_STONE {
            get {
                return GetStr("UNIT_STONE", string.Empty);
            }
        }
        public static string UNIT_ITEM {
            get {
                return GetStr("UNIT_ITEM", string.Empty);
            }
        }
        public static string FORMAT_HAVE_COUNT {
            get {
                return GetStr("FORMAT_HAVE_COUNT", string.Empty);
            }
        }
        public static string FORMAT_USE_SP {
            get {
                return GetStr("FORMAT_USE_SP", string.Empty);
            }
        }
        public static string FORMAT_LESSON_FLAG {
            get {
                return GetStr("FORMAT_LESSON_FLAG", string.Empty);
            }
        }
        public static string SP {
            get {
                return GetStr("SP", string.Empty);
            }
        }
        /// <summary>
        /// The ATTRIBUTE accessors come in ENG and JP pairs (SHOUT, BEAT, MELODY), each with its
        /// own key. Nothing in this class selects one variant over the other, so the caller decides
        /// which of the six properties to read.
        /// </summary>
        public static string ATTRIBUTE_SHOUT_ENG {
            get {
                return GetStr("ATTRIBUTE_SHOUT_ENG", string.Empty);
            }
        }
        public static string ATTRIBUTE_BEAT_ENG {
            get {
                return GetStr("ATTRIBUTE_BEAT_ENG", string.Empty);
            }
        }
        public static string ATTRIBUTE_MELODY_ENG {
            get {
                return GetStr("ATTRIBUTE_MELODY_ENG", string.Empty);
            }
        }
        /// <summary>
        /// It starts the JP half of the attribute pairs. Each reads a separate key from its ENG
        /// counterpart, so changing one key does not affect the other.
        /// </summary>
        public static string ATTRIBUTE_SHOUT_JP {
            get {
                return GetStr("ATTRIBUTE_SHOUT_JP", string.Empty);
            }
        }
        public static string ATTRIBUTE_BEAT_JP {
            get {
                return GetStr("ATTRIBUTE_BEAT_JP", string.Empty);
            }
        }
        public static string ATTRIBUTE_MELODY_JP {
            get {
                return GetStr("ATTRIBUTE_MELODY_JP", string.Empty);
            }
        }
        /// <summary>
        /// FORMAT_STATUS_UP and FORMAT_STATUS_UP_TEXT use distinct keys from each other and from
        /// STATUS_UP above. They are separate entries, not aliases.
        /// </summary>
        public static string FORMAT_STATUS_UP {
            get {
                return GetStr("FORMAT_STATUS_UP", string.Empty);
            }
        }
        public static string FORMAT_STATUS_UP_TEXT {
            get {
                return GetStr("FORMAT_STATUS_UP_TEXT", string.Empty);
            }
        }
        public static string FORMAT_GET_REWARD {
            get {
                return GetStr("FORMAT_GET_REWARD", string.Empty);
            }
        }
        public static string FORMAT_PROFILE {
            get {
                return GetStr("FORMAT_PROFILE", string.Empty);
            }
        }
        public static string GRID_OPEN_NOTICE_ATTENTION {
            get {
                return GetStr("GRID_OPEN_NOTICE_ATTENTION", string.Empty);
            }
        }
        /// <summary>
        /// The key carries a numeric suffix exactly as written. It is a distinct key and is not
        /// derived from any other property.
        /// </summary>
        public static string HAVE_STONE_2 {
            get {
                return GetStr("HAVE_STONE_2", string.Empty);
            }
        }
    }
    /// <summary>
    /// Groups accessors whose keys all equal their property names as written, including the
    /// spellings SCOUT_PIRIOD, PICKUP_PIRIOD_TEXT and NOMAL_PIRIOD_TEXT. Correcting the spelling in
    /// a key literal would make GetStr look up a different key.
    /// </summary>
    public class SCOUT_CATALOG
    {
        public static string SCOUT_DAY {
            get {
                return GetStr("SCOUT_DAY", string.Empty);
            }
        }
        public static string SCOUT_COUNT {
            get {
                return GetStr("SCOUT_COUNT", string.Empty);
            }
        }
        public static string SCOUT_PIRIOD {
            get {
                return GetStr("SCOUT_PIRIOD", string.Empty);
            }
        }
        /// <summary>
        /// The three SCOUT_*_SP accessors each read their own key. No shared key or computed suffix
        /// selects among them.
        /// </summary>
        public static string SCOUT_GRAY_SP {
            get {
                return GetStr("SCOUT_GRAY_SP", string.Empty);
            }
        }
        public static string SCOUT_PINK_SP {
            get {
                return GetStr("SCOUT_PINK_SP", string.Empty);
            }
        }
        public static string SCOUT_WHITE_SP {
            get {
                return GetStr("SCOUT_WHITE_SP", string.Empty);
            }
        }
        public static string CHECK_MODAL_ATTENTION_TEXT {
            get {
                return GetStr("CHECK_MODAL_ATTENTION_TEXT", string.Empty);
            }
        }
        public static string PICKUP_PIRIOD_TEXT {
            get {
                return GetStr("PICKUP_PIRIOD_TEXT", string.Empty);
            }
        }
        public static string NOMAL_PIRIOD_TEXT {
            get {
                return GetStr("NOMAL_PIRIOD_TEXT", string.Empty);
            }
        }
        public static string COUNT_LIMIT {
            get {
                return GetStr("COUNT_LIMIT", string.Empty);
            }
        }
        public static string SCOUT_ALL_PICKUP {
            get {
                return GetStr("SCOUT_ALL_PICKUP", string.Empty);
            }
        }
        public static string SCOUT_ALL_CHARA {
            get {
                return GetStr("SCOUT_ALL_CHARA", string.Empty);
            }
        }
        /// <summary>
        /// The key "GET_MESSAGE" has no class prefix. A property in another nested class that
        /// passed the same literal would read the same entry, and SERIAL.SERIAL_GET_MESSAGE uses a
        /// different key.
        /// </summary>
        public static string GET_MESSAGE {
            get {
                return GetStr("GET_MESSAGE", string.Empty);
            }
        }
        public static string SHOW_DETAIL {
            get {
                return GetStr("SHOW_DETAIL", string.Empty);
            }
        }
        public static string SHOW_ITEM_DETAIL {
            get {
                return GetStr("SHOW_ITEM_DETAIL", string.Empty);
            }
        }
        public static string REMAINING {
            get {
                return GetStr("REMAINING", string.Empty);
            }
        }
        public static string HAVING {
            get {
                return GetStr("HAVING", string.Empty);
            }
        }
        public static string BACK_CATALOG {
            get {
                return GetStr("BACK_CATALOG", string.Empty);
            }
        }
        public static string SCOUT_DATE {
            get {
                return GetStr("SCOUT_DATE", string.Empty);
            }
        }
        public static string SCOUT_MEMBER {
            get {
                return GetStr("SCOUT_MEMBER", string.Empty);
            }
        }
        public static string COST {
            get {
                return GetStr("COST", string.Empty);
            }
        }
        public static string SHOW_PICK_UP {
            get {
                return GetStr("SHOW_PICK_UP", string.Empty);
            }
        }
        public static string HISTORY {
            get {
                return GetStr("HISTORY", string.Empty);
            }
        }
        public static string ALL_PICK_UP_VIEW {
            get {
                return GetStr("ALL_PICK_UP_VIEW", string.Empty);
            }
        }
        public static string PICK_UP_VIEW {
            get {
                return GetStr("PICK_UP_VIEW", string.Empty);
            }
        }
        public static string MONTH_SCOUT_LIST {
            get {
                return GetStr("MONTH_SCOUT_LIST", string.Empty);
            }
        }
        public static string ALL_CHARA_VIEW {
            get {
                return GetStr("ALL_CHARA_VIEW", string.Empty);
            }
        }
        public static string ALL_PICK_UP_LIST {
            get {
                return GetStr("ALL_PICK_UP_LIST", string.Empty);
            }
        }
        public static string NEXT_TO_CATALOG {
            get {
                return GetStr("NEXT_TO_CATALOG", string.Empty);
            }
        }
        public static string SCOUT_EXECUTE {
            get {
                return GetStr("SCOUT_EXECUTE", string.Empty);
            }
        }
        public static string SCOUT_GET {
            get {
                return GetStr("SCOUT_GET", string.Empty);
            }
        }
        public static string SCOUT_NOT_GET {
            get {
                return GetStr("SCOUT_NOT_GET", string.Empty);
            }
        }
        public static string SCOUT_CATALOG_TITLE {
            get {
                return GetStr("SCOUT_CATALOG_TITLE", string.Empty);
            }
        }
        /// <summary>
        /// SCOUT_GET_STAMP and SCOUT_GET_STAMP_SHORT are two independent keys, and neither accessor
        /// shortens or derives text from the other.
        /// </summary>
        public static string SCOUT_GET_STAMP {
            get {
                return GetStr("SCOUT_GET_STAMP", string.Empty);
            }
        }
        public static string SCOUT_GET_STAMP_SHORT {
            get {
                return GetStr("SCOUT_GET_STAMP_SHORT", string.Empty);
            }
        }
        public static string CAN_NOT_SCOUT_CHARA {
            get {
                return GetStr("CAN_NOT_SCOUT_CHARA", string.Empty);
            }
        }
        public static string NEXT_PICKUP_ANNOUNCE_TITLE {
            get {
                return GetStr("NEXT_PICKUP_ANNOUNCE_TITLE", string.Empty);
            }
        }
        public static string NEXT_PICKUP_ATTENTION_TITLE {
            get {
                return GetStr("NEXT_PICKUP_ATTENTION_TITLE", string.Empty);
            }
        }
        public static string NO_NEXT_PICKUP_TEXT {
            get {
                return GetStr("NO_NEXT_PICKUP_TEXT", string.Empty);
            }
        }
        public static string PICKUP_SELECT_TITLE {
            get {
                return GetStr("PICKUP_SELECT_TITLE", string.Empty);
            }
        }
    }
    /// <summary>
    /// Groups accessors in CODE_ and WORD_ pairs (TITLE, MESSAGE, INPUT, SAMPLE), plus CODE_NOTICE
    /// and two messages. Each pair member reads its own key, and nothing here chooses between the
    /// CODE and WORD forms.
    /// </summary>
    public class SERIAL
    {
        public static string CODE_TITLE {
            get {
                return GetStr("CODE_TITLE", string.Empty);
            }
        }
        public static string CODE_MESSAGE {
            get {
                return GetStr("CODE_MESSAGE", string.Empty);
            }
        }
        public static string CODE_INPUT {
            get {
                return GetStr("CODE_INPUT", string.Empty);
            }
        }
        public static string CODE_SAMPLE {
            get {
                return GetStr("CODE_SAMPLE", string.Empty);
            }
        }
        public static string CODE_NOTICE {
            get {
                return GetStr("CODE_NOTICE", string.Empty);
            }
        }
        public static string WORD_TITLE {
            get {
                return GetStr("WORD_TITLE", string.Empty);
            }
        }
        public static string WORD_MESSAGE {
            get {
                return GetStr("WORD_MESSAGE", string.Empty);
            }
        }
        public static string WORD_INPUT {
            get {
                return GetStr("WORD_INPUT", string.Empty);
            }
        }
        public static string WORD_SAMPLE {
            get {
                return GetStr("WORD_SAMPLE", string.Empty);
            }
        }
        public static string SERIAL_NON_TEXT_MESSAGE {
            get {
                return GetStr("SERIAL_NON_TEXT_MESSAGE", string.Empty);
            }
        }
        public static string SERIAL_GET_MESSAGE {
            get {
                return GetStr("SERIAL_GET_MESSAGE", string.Empty);
            }
        }
    }
    /// <summary>
    /// Groups six accessors. The GET_REWARD_BUTTON and GOT_REWARD_BUTTON keys differ by one letter,
    /// so an edit to either literal must keep that distinction or both properties would read the
    /// same entry.
    /// </summary>
    public class PAST_EVENT
    {
        public static string REWARD_RANKING {
            get {
                return GetStr("REWARD_RANKING", string.Empty);
            }
        }
        public static string PAST_EVENT_REWARD {
            get {
                return GetStr("PAST_EVENT_REWARD", string.Empty);
            }
        }
        public static string REWARD_EXCHANGE {
            get {
                return GetStr("REWARD_EXCHANGE", string.Empty);
            }
        }
        public static string PAST_EVENT_EXCHANGE {
            get {
                return GetStr("PAST_EVENT_EXCHANGE", string.Empty);
            }
        }
        public static string GET_REWARD_BUTTON {
            get {
                return GetStr("GET_REWARD_BUTTON", string.Empty);
            }
        }
        public static string GOT_REWARD_BUTTON {
            get {
                return GetStr("GOT_REWARD_BUTTON", string.Empty);
            }
        }
    }
    public partial class SHOP
    {
        /// <summary>
        /// Opens the largest group of accessors in this file. Most keys equal their property names,
        /// including spellings such as EXTENTION_ and PURCHAASE. The last three properties are the
        /// exception: their keys add a SHOP_ prefix that their names lack.
        /// </summary>
        public static string SHOP_PRICE {
            get {
                return GetStr("SHOP_PRICE", string.Empty);
            }
        }
        public static string SHOP_FREE {
            get {
                return GetStr("SHOP_FREE", string.Empty);
            }
        }
        public static string SHOP_DEFICIT {
            get {
                return GetStr("SHOP_DEFICIT", string.Empty);
            }
        }
        /// <summary>
        /// SHOP_CURE, CURE_LIFE, SHOP_CURE_LIFE, SHOP_PURCHASE_CURE and SHOP_ITEM_CURE each pass a
        /// different key. They are separate entries even where the names overlap.
        /// </summary>
        public static string SHOP_CURE {
            get {
                return GetStr("SHOP_CURE", string.Empty);
            }
        }
        public static string SHOP_NO_GET_REWARD_EVENT {
            get {
                return GetStr("SHOP_NO_GET_REWARD_EVENT", string.Empty);
            }
        }
        public static string SHOP_NO_EXCHANGE {
            get {
                return GetStr("SHOP_NO_EXCHANGE", string.Empty);
            }
        }
        public static string SHOP_LOCK {
            get {
                return GetStr("SHOP_LOCK", string.Empty);
            }
        }
        public static string PAID_DAY {
            get {
                return GetStr("PAID_DAY", string.Empty);
            }
        }
        public static string AMOUNT {
            get {
                return GetStr("AMOUNT", string.Empty);
            }
        }
        public static string GET_COUNT {
            get {
                return GetStr("GET_COUNT", string.Empty);
            }
        }
        public static string PAID_COIN_PURCHASE {
            get {
                return GetStr("PAID_COIN_PURCHASE", string.Empty);
            }
        }
        public static string VIEW_DETAIL {
            get {
                return GetStr("VIEW_DETAIL", string.Empty);
            }
        }
        public static string CURE_LIFE {
            get {
                return GetStr("CURE_LIFE", string.Empty);
            }
        }
        public static string EXTENSION {
            get {
                return GetStr("EXTENSION", string.Empty);
            }
        }
        public static string EVENT_REWARD {
            get {
                return GetStr("EVENT_REWARD", string.Empty);
            }
        }
        public static string USE_DAY {
            get {
                return GetStr("USE_DAY", string.Empty);
            }
        }
        public static string USE_KIND {
            get {
                return GetStr("USE_KIND", string.Empty);
            }
        }
        public static string USE_COUNT_FREE {
            get {
                return GetStr("USE_COUNT_FREE", string.Empty);
            }
        }
        public static string USE_COUNT_PAID {
            get {
                return GetStr("USE_COUNT_PAID", string.Empty);
            }
        }
        public static string PURCHASE {
            get {
                return GetStr("PURCHASE", string.Empty);
            }
        }
        public static string NEXT_TO_RANKING_REWARD {
            get {
                return GetStr("NEXT_TO_RANKING_REWARD", string.Empty);
            }
        }
        public static string NEXT_TO_EXCHANGE {
            get {
                return GetStr("NEXT_TO_EXCHANGE", string.Empty);
            }
        }
        /// <summary>
        /// The three EXTENTION_ accessors and the later SHOP_EXTENSION_ and SHOP_EXPAND_ accessors
        /// use unrelated keys. The two spellings are distinct key families, not aliases of each
        /// other.
        /// </summary>
        public static string EXTENTION_IDOL_STORAGE {
            get {
                return GetStr("EXTENTION_IDOL_STORAGE", string.Empty);
            }
        }
        public static string EXTENTION_MATERIAL_STORAGE {
            get {
                return GetStr("EXTENTION_MATERIAL_STORAGE", string.Empty);
            }
        }
        public static string EXTENTION_HALL_STORAGE {
            get {
                return GetStr("EXTENTION_HALL_STORAGE", string.Empty);
            }
        }
        public static string SHOP_GET_LOG {
            get {
                return GetStr("SHOP_GET_LOG", string.Empty);
            }
        }
        public static string SHOP_USE_LOG {
            get {
                return GetStr("SHOP_USE_LOG", string.Empty);
            }
        }
        public static string CONTINUE_BTN {
            get {
                return GetStr("CONTINUE_BTN", string.Empty);
            }
        }
        public static string SHOP_MAX_LIFE {
            get {
                return GetStr("SHOP_MAX_LIFE", string.Empty);
            }
        }
        public static string SHOP_SELECT_ITEM_TYPE {
            get {
                return GetStr("SHOP_SELECT_ITEM_TYPE", string.Empty);
            }
        }
        public static string SHOP_CURE_LIFE {
            get {
                return GetStr("SHOP_CURE_LIFE", string.Empty);
            }
        }
        public static string SHOP_MY_PURCHASE_STONE {
            get {
                return GetStr("SHOP_MY_PURCHASE_STONE", string.Empty);
            }
        }
        public static string SHOP_MY_PURCHASE_CARD {
            get {
                return GetStr("SHOP_MY_PURCHASE_CARD", string.Empty);
            }
        }
        public static string SHOP_MY_PURCHASE_ORNAMENT {
            get {
                return GetStr("SHOP_MY_PURCHASE_ORNAMENT", string.Empty);
            }
        }
        public static string SHOP_EXTENSION_CARD {
            get {
                return GetStr("SHOP_EXTENSION_CARD", string.Empty);
            }
        }
        public static string SHOP_EXTENSION_MATERIAL_STORAGE {
            get {
                return GetStr("SHOP_EXTENSION_MATERIAL_STORAGE", string.Empty);
            }
        }
        public static string SHOP_EXPAND_MEMBER_STORAGE {
            get {
                return GetStr("SHOP_EXPAND_MEMBER_STORAGE", string.Empty);
            }
        }
        public static string SHOP_EXTENSION_ORNAMENT {
            get {
                return GetStr("SHOP_EXTENSION_ORNAMENT", string.Empty);
            }
        }
        public static string SHOP_PURCHASE_CURE {
            get {
                return GetStr("SHOP_PURCHASE_CURE", string.Empty);
            }
        }
        public static string SHOP_ITEM_CURE {
            get {
                return GetStr("SHOP_ITEM_CURE", string.Empty);
            }
        }
        public static string SHOP_OVER_PURCHASE {
            get {
                return GetStr("SHOP_OVER_PURCHASE", string.Empty);
            }
        }
        public static string SHOP_CURRENCY {
            get {
                return GetStr("SHOP_CURRENCY", string.Empty);
            }
        }
        public static string SHOP_CURRENCY_INFO {
            get {
                return GetStr("SHOP_CURRENCY_INFO", string.Empty);
            }
        }
        public static string SHOP_CURRENCY_INFO_MYCARD {
            get {
                return GetStr("SHOP_CURRENCY_INFO_MYCARD", string.Empty);
            }
        }
        public static string SHOP_CURRENCY_WARN {
            get {
                return GetStr("SHOP_CURRENCY_WARN", string.Empty);
            }
        }
        public static string SHOP_CURRENCY_ERROR {
            get {
                return GetStr("SHOP_CURRENCY_ERROR", string.Empty);
            }
        }
        public static string SHOP_UNIT {
            get {
                return GetStr("SHOP_UNIT", string.Empty);
            }
        }
        public static string SHOP_CAMPAIGN_UNIT {
            get {
                return GetStr("SHOP_CAMPAIGN_UNIT", string.Empty);
            }
        }
        public static string SHOP_CAMPAIGN_DETAIL {
            get {
                return GetStr("SHOP_CAMPAIGN_DETAIL", string.Empty);
            }
        }
        public static string SHOP_CAMPAIGN_CAUTION {
            get {
                return GetStr("SHOP_CAMPAIGN_CAUTION", string.Empty);
            }
        }
        /// <summary>
        /// The key name ends in FORMAT, but the accessor returns the string unchanged. No date or
        /// value is applied here.
        /// </summary>
        public static string SHOP_CAMPAIGN_END_DATE_FORMAT {
            get {
                return GetStr("SHOP_CAMPAIGN_END_DATE_FORMAT", string.Empty);
            }
        }
        public static string SHOP_CAMPAIGN_TITLE {
            get {
                return GetStr("SHOP_CAMPAIGN_TITLE", string.Empty);
            }
        }
        public static string SHOP_CAMPAIGN_ITEM_DETAIL_TITLE {
            get {
                return GetStr("SHOP_CAMPAIGN_ITEM_DETAIL_TITLE", string.Empty);
            }
        }
        public static string SHOP_CAMPAIGN_ITEM_DETAIL_TEXT {
            get {
                return GetStr("SHOP_CAMPAIGN_ITEM_DETAIL_TEXT", string.Empty);
            }
        }
        public static string SHOP_CAMPAIGN_DETAIL_TEXT {
            get {
                return GetStr("SHOP_CAMPAIGN_DETAIL_TEXT", string.Empty);
            }
        }
        public static string SHOP_CAMPAIGN_LEFT_COUNT {
            get {
                return GetStr("SHOP_CAMPAIGN_LEFT_COUNT", string.Empty);
            }
        }
        public static string SHOP_PURCHASE_COMMIT {
            get {
                return GetStr("SHOP_PURCHASE_COMMIT", string.Empty);
            }
        }
        public static string SHOP_PURCHASE_CANCEL {
            get {
                return GetStr("SHOP_PURCHASE_CANCEL", string.Empty);
            }
        }
        public static string SHOP_RETRY_PURCHASE_COMMIT {
            get {
                return GetStr("SHOP_RETRY_PURCHASE_COMMIT", string.Empty);
            }
        }
        /// <summary>
        /// The key includes the word SECRET only as part of its text. It is looked up through
        /// GetStr in the same way as every other key.
        /// </summary>
        public static string SHOP_SECRET_RETRY_PURCHASE_COMMIT {
            get {
                return GetStr("SHOP_SECRET_RETRY_PURCHASE_COMMIT", string.Empty);
            }
        }
        public static string SHOP_NOT_ENOUGH_STONE {
            get {
                return GetStr("SHOP_NOT_ENOUGH_STONE", string.Empty);
            }
        }
        public static string SHOP_PURCHASE_TITLE {
            get {
                return GetStr("SHOP_PURCHASE_TITLE", string.Empty);
            }
        }
        public static string USER_STONE_COUNT_TITLE {
            get {
                return GetStr("USER_STONE_COUNT_TITLE", string.Empty);
            }
        }
        public static string USER_STONE_BREAK_DOWN {
            get {
                return GetStr("USER_STONE_BREAK_DOWN", string.Empty);
            }
        }
        public static string USER_STONE_BREAK_DOWN_NOTE {
            get {
                return GetStr("USER_STONE_BREAK_DOWN_NOTE", string.Empty);
            }
        }
        public static string USER_PAID_STONE_TITLE {
            get {
                return GetStr("USER_PAID_STONE_TITLE", string.Empty);
            }
        }
        public static string USER_FREE_PAID_STONE_TITLE {
            get {
                return GetStr("USER_FREE_PAID_STONE_TITLE", string.Empty);
            }
        }
        public static string SHOP_CONSUME_STONE {
            get {
                return GetStr("SHOP_CONSUME_STONE", string.Empty);
            }
        }
        public static string SHOP_PURCHAASE_INIT_FAILED {
            get {
                return GetStr("SHOP_PURCHAASE_INIT_FAILED", string.Empty);
            }
        }
        /// <summary>
        /// The IOS and ANDROID variants are two separate keys. Nothing in this class checks the
        /// platform, so the caller must read the property that fits.
        /// </summary>
        public static string SHOP_CHECK_PURCHASE_TEXT_IOS {
            get {
                return GetStr("SHOP_CHECK_PURCHASE_TEXT_IOS", string.Empty);
            }
        }
        public static string SHOP_CHECK_PURCHASE_TEXT_ANDROID {
            get {
                return GetStr("SHOP_CHECK_PURCHASE_TEXT_ANDROID", string.Empty);
            }
        }
        public static string SHOP_RETRY_PURCHASE_TEXT {
            get {
                return GetStr("SHOP_RETRY_PURCHASE_TEXT", string.Empty);
            }
        }
        public static string SHOP_CHECK_NORECEIPT_TEXT {
            get {
                return GetStr("SHOP_CHECK_NORECEIPT_TEXT", string.Empty);
            }
        }
        public static string SHOP_FAILED_BIRTHDAY {
            get {
                return GetStr("SHOP_FAILED_BIRTHDAY", string.Empty);
            }
        }
        /// <summary>
        /// The INPUT_BIRTHDAY_ accessors each read their own key. They are unrelated to
        /// PROFILE_GALLERY.BIRTH, which passes the bare key "BIRTH".
        /// </summary>
        public static string INPUT_BIRTHDAY_TITLE {
            get {
                return GetStr("INPUT_BIRTHDAY_TITLE", string.Empty);
            }
        }
        public static string INPUT_BIRTHDAY_CHECK_TITLE {
            get {
                return GetStr("INPUT_BIRTHDAY_CHECK_TITLE", string.Empty);
            }
        }
        public static string INPUT_BIRTHDAY_YEAR {
            get {
                return GetStr("INPUT_BIRTHDAY_YEAR", string.Empty);
            }
        }
        public static string INPUT_BIRTHDAY_MONTH {
            get {
                return GetStr("INPUT_BIRTHDAY_MONTH", string.Empty);
            }
        }
        public static string INPUT_BIRTHDAY_DAY {
            get {
                return GetStr("INPUT_BIRTHDAY_DAY", string.Empty);
            }
        }
        public static string INPUT_BIRTHDAY_NOTES {
            get {
                return GetStr("INPUT_BIRTHDAY_NOTES", string.Empty);
            }
        }
        public static string INPUT_BIRTHDAY_EMPTY_DAY {
            get {
                return GetStr("INPUT_BIRTHDAY_EMPTY_DAY", string.Empty);
            }
        }
        public static string INPUT_BIRTHDAY_INVALID {
            get {
                return GetStr("INPUT_BIRTHDAY_INVALID", string.Empty);
            }
        }
        public static string SHOP_PURCHASE_MODAL_TEXT {
            get {
                return GetStr("SHOP_PURCHASE_MODAL_TEXT", string.Empty);
            }
        }
        public static string SHOP_PURCHASE_CAMPAIGN_MODAL_TEXT {
            get {
                return GetStr("SHOP_PURCHASE_CAMPAIGN_MODAL_TEXT", string.Empty);
            }
        }
        public static string SHOP_NOT_OPEN_MESSAGE {
            get {
                return GetStr("SHOP_NOT_OPEN_MESSAGE", string.Empty);
            }
        }
        public static string PURCHASE_INQUIRY_MESSAGE {
            get {
                return GetStr("PURCHASE_INQUIRY_MESSAGE", string.Empty);
            }
        }
        /// <summary>
        /// The key adds a SHOP_ prefix the property name lacks: HAVE_STELLA_FORMAT reads
        /// "SHOP_HAVE_STELLA_FORMAT". Keep the literal as is when renaming the property.
        /// </summary>
        public static string HAVE_STELLA_FORMAT {
            get {
                return GetStr("SHOP_HAVE_STELLA_FORMAT", string.Empty);
            }
        }
        /// <summary>
        /// The key is "SHOP_REMAINING_STELLA_FORMAT" with a prefix the property name lacks. This
        /// keeps it apart from SCOUT_CATALOG.REMAINING, which reads the bare "REMAINING" key.
        /// </summary>
        public static string REMAINING_STELLA_FORMAT {
            get {
                return GetStr("SHOP_REMAINING_STELLA_FORMAT", string.Empty);
            }
        }
        /// <summary>
        /// The key is "SHOP_NO_MORE_HISTORY", not the property name, so it does not collide with
        /// the bare "HISTORY" key read by SCOUT_CATALOG.HISTORY.
        /// </summary>
        public static string NO_MORE_HISTORY {
            get {
                return GetStr("SHOP_NO_MORE_HISTORY", string.Empty);
            }
        }
    }
}
