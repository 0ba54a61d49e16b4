/*
 * Exposes event-screen text through the nested EVENT class. Each property has no backing field and
 * looks up a fixed string key through GetStr, passing string.Empty as the second argument, every
 * time it is read. The two dictionaries work differently: they call GetStr once, when the static
 * fields are initialized, and keep those strings from then on. missionTypeMessageFormat builds a
 * mission message from those two dictionaries, adding a count prefix for some mission types and
 * not others. The properties need no particular call order. What the dictionaries hold depends on
 * when static initialization runs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// MST_MESSAGE
/// </summary>
public static partial class MST_MESSAGE {
	public partial class EVENT
	{
        // 【イベント参加までの文言】
        public static string EVENT_OPEN_TARM        { get { return GetStr( "EVENT_OPEN_TARM", string.Empty         ); } }

        // 【イベントTOP画面】
        public static string EVENT_RANKING_TITLE    { get { return GetStr( "EVENT_RANKING_TITLE", string.Empty     ); } }

        // 【世界王ビンゴ】
        public static string BINGO_CARD_TIPS_MESSAGE    { get { return GetStr( "BINGO_CARD_TIPS_MESSAGE", string.Empty     ); } }
        /// <summary>
        /// Like every property here, this getter stores nothing. A caller that keeps the returned
        /// string holds the text as it was at that read, while a caller that reads the property
        /// again gets a fresh GetStr result.
        /// </summary>
        public static string INVITATION_TIPS_MESSAGE    { get { return GetStr( "INVITATION_TIPS_MESSAGE", string.Empty     ); } }

        // 【ステージ選択】
        public static string CLEAR_STAGE_DESCRIPTION    { get { return GetStr( "CLEAR_STAGE_DESCRIPTION", string.Empty     ); } }
        /// <summary>
        /// GetStr receives the string literal, not the property name. Renaming the property changes
        /// nothing at run time, but editing the literal changes which entry is fetched.
        /// </summary>
        public static string COLLECT_DESCRIPTION        { get { return GetStr( "COLLECT_DESCRIPTION",     string.Empty     ); } }

        // 【ランキング】
        public static string LABEL_GRADE            { get { return GetStr( "LABEL_GRADE", string.Empty             ); } }
        /// <summary>
        /// TOP_RANKING, TOP_PT_RANKING and TOP_HS_RANKING are three distinct keys, so each can
        /// carry its own text. None of them is derived from another.
        /// </summary>
        public static string TOP_RANKING            { get { return GetStr( "TOP_RANKING", string.Empty             ); } }
        public static string TOP_PT_RANKING         { get { return GetStr( "TOP_PT_RANKING", string.Empty          ); } }
        public static string TOP_HS_RANKING         { get { return GetStr( "TOP_HS_RANKING", string.Empty          ); } }
        public static string ZERO_RANKING           { get { return GetStr( "ZERO_RANKING", string.Empty            ); } }
        public static string CLOSE_EVENT_RANKING    { get { return GetStr( "CLOSE_EVENT_RANKING", string.Empty     ); } }
        public static string CLOSE_EVENT_RESULT_POINT { get { return GetStr( "CLOSE_EVENT_RESULT_POINT", string.Empty ); } }
        /// <summary>
        /// The lookup is by exact string, so this literal must match the stored key character for
        /// character, whatever spelling the property name uses.
        /// </summary>
        public static string CLOSE_EVENT_RESULT_HIGHTSCORE { get { return GetStr( "CLOSE_EVENT_RESULT_HIGHTSCORE", string.Empty ); } }

        // (EVENT_ITEM_LIST)
        public static string GET_REWARD_STILL       { get { return GetStr( "GET_REWARD_STILL", string.Empty        ); } }
        public static string GET_REWARD_ALREADY     { get { return GetStr( "GET_REWARD_ALREADY", string.Empty      ); } }
        public static string EXCHANGE_STATE_DATE    { get { return GetStr( "EXCHANGE_STATE_DATE", string.Empty     ); } }
        public static string GET_PT_BY_EVENT_SKILL  { get { return GetStr( "GET_PT_BY_EVENT_SKILL", string.Empty   ); } }

        // (EVENT_UTILITY)
        public static string NOT_ENOUGH_ITEM        { get { return GetStr( "NOT_ENOUGH_ITEM", string.Empty         ); } }
        /// <summary>
        /// These getters are independent of one another. Reading EVENT_CLOSED before or after
        /// EVENT_ITEM_GET makes no difference to either result.
        /// </summary>
        public static string EVENT_CLOSED           { get { return GetStr( "EVENT_CLOSED", string.Empty            ); } }
        public static string EVENT_ITEM_GET         { get { return GetStr( "EVENT_ITEM_GET", string.Empty          ); } }
        public static string EVENT_REWARD_GET       { get { return GetStr( "EVENT_REWARD_GET", string.Empty        ); } }
        public static string EVENT_LIVE             { get { return GetStr( "EVENT_LIVE", string.Empty              ); } }
        public static string EVENT_STORY            { get { return GetStr( "EVENT_STORY", string.Empty             ); } }
        public static string EVENT_MOVIE            { get { return GetStr( "EVENT_MOVIE", string.Empty             ); } }
        public static string EVENT_ITEM             { get { return GetStr( "EVENT_ITEM", string.Empty              ); } }
        public static string BINGO_GRID             { get { return GetStr( "BINGO_GRID", string.Empty              ); } }

        // 【世界王ビンゴ】
        public static string BINGO_GACHA_COUNT      { get { return GetStr( "BINGO_GACHA_COUNT", string.Empty       ); } }
        /// <summary>
        /// ITEM_HAVE_COUNT and GOODS_HAVE_COUNT use separate keys, so the two texts can differ
        /// without any code change.
        /// </summary>
        public static string ITEM_HAVE_COUNT        { get { return GetStr( "ITEM_HAVE_COUNT", string.Empty         ); } }
        public static string GOODS_HAVE_COUNT       { get { return GetStr( "GOODS_HAVE_COUNT", string.Empty        ); } }

        // 【ランキング】
        public static string EVENT_REWARD_RANKING_TITLE { get { return GetStr( "EVENT_REWARD_RANKING_TITLE", string.Empty ); } }
        public static string EVENT_REWARD_GIFT_TITLE    { get { return GetStr( "EVENT_REWARD_GIFT_TITLE", string.Empty    ); } }
        public static string EVENT_REWARD_GRADE_TITLE   { get { return GetStr( "EVENT_REWARD_GRADE_TITLE", string.Empty   ); } }

        // 【イベントライブ、楽曲シーン】
        public static string EVENT_CONTENT_REWARD_TITLE { get { return GetStr( "EVENT_CONTENT_REWARD_TITLE", string.Empty ); } }
        /// <summary>
        /// This key is distinct from NOT_ENOUGH_ITEM near the top of the class. Which property a
        /// call site reads decides which text it shows.
        /// </summary>
        public static string NOT_ENOUGH_EVENT_ITEM      { get { return GetStr( "NOT_ENOUGH_EVENT_ITEM", string.Empty      ); } }

        // 【ビンゴ報酬】
        public static string EVENT_REWARD_NOTE          { get { return GetStr( "EVENT_REWARD_NOTE",  string.Empty         ); } }
        public static string EVENT_GET_REWARD           { get { return GetStr( "EVENT_GET_REWARD",  string.Empty          ); } }

        // 【確認系】
        public static string EVENT_BINGO_NOT_SELECT                 { get { return GetStr( "EVENT_BINGO_NOT_SELECT",             string.Empty     ); } }
        public static string EVENT_BINGO_DECIDE_CHARA_CAUTION       { get { return GetStr( "EVENT_BINGO_DECIDE_CHARA_CAUTION",   string.Empty     ); } }
        public static string EVENT_BINGO_CLEAR                      { get { return GetStr( "EVENT_BINGO_CLEAR",                  string.Empty     ); } }
        public static string BINGO_ACHIEVEMENT                      { get { return GetStr( "BINGO_ACHIEVEMENT",                  string.Empty     ); } }
        public static string BINGO_CARD_DETAIL                      { get { return GetStr( "BINGO_CARD_DETAIL",                  string.Empty     ); } }
        public static string EVENT_BINGO_GRID_CLEAR_REWARD          { get { return GetStr( "EVENT_BINGO_GRID_CLEAR_REWARD",      string.Empty     ); } }
        public static string BINGO_OVER_STAGE_DIFFICULTY            { get { return GetStr( "BINGO_OVER_STAGE_DIFFICULTY",        string.Empty     ); } }
        public static string BINGO_GACHA_RESULT_TITLE               { get { return GetStr( "BINGO_GACHA_RESULT_TITLE",           string.Empty     ); } }
        public static string BINGO_OPEN_ITEM_GRID_TITLE             { get { return GetStr( "BINGO_OPEN_ITEM_GRID_TITLE",         string.Empty     ); } }
        public static string BINGO_NONE_STAGE_DIFFICULTY            { get { return GetStr( "BINGO_NONE_STAGE_DIFFICULTY",        string.Empty     ); } }
        // [実績]
        public static string BINGO_COMBO_TEXT                       { get { return GetStr( "BINGO_COMBO_TEXT",                  string.Empty     ); } }
        /// <summary>
        /// From BINGO_COMBO_TEXT down to BINGO_SCORE_COUNT_DIALOG the properties form six groups of
        /// three keys, one group per measure. The order inside a group varies: in the score group
        /// the title dialog comes before the count dialog. That order has no effect, because each
        /// getter stands alone and nothing in code ties a group together.
        /// </summary>
        public static string BINGO_COMBO_COUNT_DIALOG               { get { return GetStr( "BINGO_COMBO_COUNT_DIALOG",          string.Empty     ); } }
        public static string BINGO_COMBO_TITLE_DIALOG               { get { return GetStr( "BINGO_COMBO_TITLE_DIALOG",          string.Empty     ); } }
        public static string BINGO_GRADE_TEXT                       { get { return GetStr( "BINGO_GRADE_TEXT",                  string.Empty     ); } }
        public static string BINGO_GRADE_DIALOG                     { get { return GetStr( "BINGO_GRADE_DIALOG",                string.Empty     ); } }
        public static string BINGO_GRADE_TITLE_DIALOG               { get { return GetStr( "BINGO_GRAGE_TITLE_DIALOG",          string.Empty     ); } }
        public static string BINGO_ITEM_TEXT                        { get { return GetStr( "BINGO_ITEM_TEXT",                   string.Empty     ); } }
        public static string BINGO_ITEM_DESCRIPTION                 { get { return GetStr( "BINGO_ITEM_DESCRIPTION",            string.Empty     ); } }
        public static string BINGO_ITEM_TITLE_DIALOG                { get { return GetStr( "BINGO_ITEM_TITLE_DIALOG",           string.Empty     ); } }
        public static string BINGO_MISS_COUNT                       { get { return GetStr( "BINGO_MISS_COUNT",                  string.Empty     ); } }
        public static string BINGO_MISS_COUNT_DIALOG                { get { return GetStr( "BINGO_MISS_COUNT_DIALOG",           string.Empty     ); } }
        public static string BINGO_MISS_TITLE_DIALOG                { get { return GetStr( "BINGO_MISS_TITLE_DIALOG",           string.Empty     ); } }
        public static string BINGO_PERFECT_COUNT                    { get { return GetStr( "BINGO_PERFECT_COUNT",               string.Empty     ); } }
        public static string BINGO_PERFECT_COUNT_DIALOG             { get { return GetStr( "BINGO_PERFECT_COUNT_DIALOG",        string.Empty     ); } }
        public static string BINGO_PERFECT_TITLE_DIALOG             { get { return GetStr( "BINGO_PERFECT_TITLE_DIALOG",        string.Empty     ); } }
        public static string BINGO_SCORE_COUNT                      { get { return GetStr( "BINGO_SCORE_COUNT",                 string.Empty     ); } }
        public static string BINGO_SCORE_TITLE_DIALOG               { get { return GetStr( "BINGO_SCORE_TITLE_DIALOG",          string.Empty     ); } }
        public static string BINGO_SCORE_COUNT_DIALOG               { get { return GetStr( "BINGO_SCORE_COUNT_DIALOG",          string.Empty     ); } }
        // [カード選択]
        public static string BINGO_CARD_SELECT_TITLE                { get { return GetStr( "BINGO_CARD_SELECT_TITLE",           string.Empty     ); } }
        /// <summary>
        /// The card-select texts include one description per difficulty: EASY, NORMAL, HARD and
        /// EXPERT. Nothing here maps a difficulty value to a key, so a new difficulty needs its own
        /// property and key literal.
        /// </summary>
        public static string BINGO_CARD_SELECT_COMMENT_TOP          { get { return GetStr( "BINGO_CARD_SELECT_COMMENT_TOP",     string.Empty     ); } }
        public static string BINGO_CARD_SELECT_COMMENT_BOTTOM       { get { return GetStr( "BINGO_CARD_SELECT_COMMENT_BOTTOM",  string.Empty     ); } }
        public static string BINGO_CARD_EASY_DESCRIPTION            { get { return GetStr( "BINGO_CARD_EASY_DESCRIPTION",       string.Empty     ); } }
        public static string BINGO_CARD_NORMAL_DESCRIPTION          { get { return GetStr( "BINGO_CARD_NORMAL_DESCRIPTION",     string.Empty     ); } }
        public static string BINGO_CARD_HARD_DESCRIPTION            { get { return GetStr( "BINGO_CARD_HARD_DESCRIPTION",       string.Empty     ); } }
        public static string BINGO_CARD_EXPERT_DESCRIPTION          { get { return GetStr( "BINGO_CARD_EXPERT_DESCRIPTION",     string.Empty     ); } }

        // [結果 獲得情報]
        public static string BINGO_GET_CARD                         { get { return GetStr( "BINGO_GET_CARD",                    string.Empty     ); } }

        // ライブシーン,リザルトシーン
        public static string ANY_EVENT_LIVE                         { get { return GetStr( "ANY_EVENT_LIVE",                    string.Empty     ); } }

        // CharaSelectViewController
        public static string EVENT_CHARA_SELECT_MESSAGE             { get { return GetStr( "EVENT_CHARA_SELECT_MESSAGE",        string.Empty     ); } }

        // イベントミッション【コレクト】
        public static string EVENT_COLLECT_ITEM_RESULT              { get { return GetStr( "EVENT_COLLECT_ITEM_RESULT",         string.Empty     ); } }
        public static string EVENT_COLLECT_REWARD_RANKING_TITLE     { get { return GetStr( "EVENT_COLLECT_REWARD_RANKING_TITLE",string.Empty     ); } }
        public static string EVENT_COLLECT_REWARD_HS_RANKING_TITLE  { get { return GetStr( "EVENT_COLLECT_REWARD_HS_RANKING_TITLE", string.Empty  ); } }
		public static string EVENT_COLLECT_TARM                     { get { return GetStr( "EVENT_COLLECT_TARM",                string.Empty     ); } }
		public static string EVENT_COLLECT_RESULT_POINT             { get { return GetStr( "EVENT_COLLECT_RESULT_POINT",        string.Empty     ); } }
        public static string EVENT_COLLECT_NEXT_ITEM                { get { return GetStr( "EVENT_COLLECT_NEXT_ITEM",           string.Empty     ); } }
        /// <summary>
        /// The key passed here, EVENT_COLLECT_HIGH_SCORE_TITLE, is longer than the property name.
        /// Searching the message data for the property name alone will not find this entry.
        /// </summary>
        public static string EVENT_COLLECT_HIGH_SCORE               { get { return GetStr( "EVENT_COLLECT_HIGH_SCORE_TITLE",    string.Empty     ); } }
        public static string EVENT_COLLECT_REWARD_GIFT              { get { return GetStr( "EVENT_COLLECT_REWARD_GIFT",         string.Empty     ); } }
        public static string EVENT_COLLECT_DETAIL                   { get { return GetStr( "EVENT_COLLECT_DETAIL",              string.Empty     ); } }
        public static string EVENT_COLLECT_EXCHANGE                 { get { return GetStr( "EVENT_COLLECT_EXCHANGE",            string.Empty     ); } }
        public static string EVENT_COLLECT_BOX_GACHA                { get { return GetStr( "EVENT_COLLECT_BOX_GACHA",           string.Empty     ); } }
        public static string EVENT_COLLECT_MUSIC                    { get { return GetStr( "EVENT_COLLECT_MUSIC",               string.Empty     ); } }

        // ミッション【ミッション挑戦】
        public static string EVENT_MISSION_NOT_SELECT               { get { return GetStr( "EVENT_MISSION_NOT_SELECT",          string.Empty     ); } }
        public static string EVENT_CHARA_SELECT_WARNINT             { get { return GetStr( "EVENT_CHARA_SELECT_WARNINT",        string.Empty     ); } }
        public static string EVENT_MISSION_LET_SELECT               { get { return GetStr( "EVENT_MISSION_LET_SELECT",          string.Empty     ); } }
        public static string EVENT_MISSION_CHANGE                   { get { return GetStr( "EVENT_MISSION_CHANGE",              string.Empty     ); } }
        // ミッション【結果表示】
        public static string EVENT_AREA_CLEAR                       { get { return GetStr( "EVENT_AREA_CLEAR",                  string.Empty     ); } }
        public static string EVENT_HOLD_ITEM_FORMAT                 { get { return GetStr( "EVENT_HOLD_ITEM_FORMAT",            string.Empty     ); } }
        public static string EVENT_MISSION_GET_REWARD               { get { return GetStr( "EVENT_MISSION_GET_REWARD",          string.Empty     ); } }
        // ミッション【ツアーミッション】
        public static string EVENT_TOUR_MISSION_TITLE               { get { return GetStr( "EVENT_TOUR_MISSION_TITLE",          string.Empty     ); } }
        public static string EVENT_TOUR_MISSION_CHANGE              { get { return GetStr( "EVENT_TOUR_MISSION_CHANGE",         string.Empty     ); } }
        // ミッション【確認系】
        public static string EVENE_MISSION_CHALLENGE_WARNING        { get { return GetStr( "EVENE_MISSION_CHALLENGE_WARNING",   string.Empty); } }

        // アイテム交換【交換ラインナップ】
        public static string EVENT_UNABLE_EXCHANGE                 { get { return GetStr( "EVENT_UNABLE_EXCHANGE",             string.Empty     ); } }

        // アイテム交換【確認系】
        public static string EVENT_EXCHANGE_CHECK                  { get { return GetStr( "EVENT_EXCHANGE_CHECK",              string.Empty     ); } }
        public static string EVENT_EXCHANGE                        { get { return GetStr( "EVENT_EXCHANGE",                    string.Empty     ); } }
        
        // イベントゲリラ
        public static string EVENT_GUERRILLA_RANK_UP_GET_REWARD    { get { return GetStr( "EVENT_GUERRILLA_RANK_UP_GET_REWARD" , string.Empty    ); } }
        public static string EVENT_GUERRILLA_USER_SCORE_TITLE      { get { return GetStr( "EVENT_GUERRILLA_USER_SCORE_TITLE"   , string.Empty    ); } }
        public static string EVENT_GUERRILLA_USER_CLASS_TITLE      { get { return GetStr( "EVENT_GUERRILLA_USER_CLASS_TITLE"   , string.Empty    ); } }

        #region Mission
        /// <summary>
        /// Properties in this region behave like the rest of the class. Only the two dictionaries
        /// and missionTypeMessageFormat below obtain or combine their text differently.
        /// </summary>
        public static string GO_TO_STORY                           { get { return GetStr( "GO_TO_STORY"                        , string.Empty    ); } }
        public static string OPEN_STORY_MODAL_MESSAGE              { get { return GetStr( "OPEN_STORY_MODAL_MESSAGE"           , string.Empty    ); } }

        /// <summary>
        /// Area, map and content names are three independent keys, and no code here combines one
        /// with another.
        /// </summary>
        public static string MISSION_AREA_NAME                     { get { return GetStr( "MISSION_AREA_NAME"                  , string.Empty    ); } }
        public static string MISSION_MAP_NAME                      { get { return GetStr( "MISSION_MAP_NAME"                   , string.Empty    ); } }
        public static string MISSION_CONTENT_NAME                  { get { return GetStr( "MISSION_CONTENT_NAME"               , string.Empty    ); } }
        /// <summary>
        /// This dictionary is filled by nine GetStr calls, one per listed mission type, during
        /// static field initialization, which runs before the first read of either dictionary
        /// field. Later reads return the stored strings without calling GetStr again, unlike the
        /// properties. readonly only stops the field from being reassigned; entries can still be
        /// changed through the Dictionary. Indexing with a mission type that has no entry throws
        /// KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<APP_DEFINE.EVENT.MISSION_TYPE, string> MISSION_TYPE_MESSAGE_FORMAT 
            = new Dictionary<APP_DEFINE.EVENT.MISSION_TYPE, string>() {
                {APP_DEFINE.EVENT.MISSION_TYPE.CLEAR       , GetStr( "MISSION_TYPE_MESSAGE_FORMAT_CLEAR"       , string.Empty    )  },
                {APP_DEFINE.EVENT.MISSION_TYPE.MISS        , GetStr( "MISSION_TYPE_MESSAGE_FORMAT_MISS"        , string.Empty    )  },
                {APP_DEFINE.EVENT.MISSION_TYPE.GRADE       , GetStr( "MISSION_TYPE_MESSAGE_FORMAT_GRADE"       , string.Empty    )  },
                {APP_DEFINE.EVENT.MISSION_TYPE.COMBO       , GetStr( "MISSION_TYPE_MESSAGE_FORMAT_COMBO"       , string.Empty    )  },
                {APP_DEFINE.EVENT.MISSION_TYPE.PERFECT     , GetStr( "MISSION_TYPE_MESSAGE_FORMAT_PERFECT"     , string.Empty    )  },
                {APP_DEFINE.EVENT.MISSION_TYPE.SCORE       , GetStr( "MISSION_TYPE_MESSAGE_FORMAT_SCORE"       , string.Empty    )  },
                {APP_DEFINE.EVENT.MISSION_TYPE.STORY       , GetStr( "MISSION_TYPE_MESSAGE_FORMAT_STORY"       , string.Empty    )  },
                {APP_DEFINE.EVENT.MISSION_TYPE.MOVIE       , GetStr( "MISSION_TYPE_MESSAGE_FORMAT_MOVIE"       , string.Empty    )  },
                {APP_DEFINE.EVENT.MISSION_TYPE.EVENT_ITEM  , GetStr( "MISSION_TYPE_MESSAGE_FORMAT_EVENT_ITEM"  , string.Empty    )  },
            };
        /// <summary>
        /// The keys are the two bool values, so every possible key is present and indexing with any
        /// bool never throws. false gives the MISSION_COUNT_FORMAT_ONE text and true gives the
        /// MISSION_COUNT_FORMAT_ALL text. Like the dictionary above, it is filled once during
        /// static field initialization.
        /// </summary>
        public static readonly Dictionary<bool, string> MISSION_COUNT_FORMAT 
            = new Dictionary<bool, string>() {
                {false           , GetStr( "MISSION_COUNT_FORMAT_ONE" , string.Empty            )  },
                {true            , GetStr( "MISSION_COUNT_FORMAT_ALL" , string.Empty            )  },
            };
        /// <summary>
        /// Selects a mission message by type. For some types it joins a count prefix from
        /// MISSION_COUNT_FORMAT to the type's entry from MISSION_TYPE_MESSAGE_FORMAT. isIncrement
        /// only affects COMBO, PERFECT and SCORE. Every type named in a case has an entry in both
        /// dictionaries, so these lookups do not throw while the entries are left as initialized.
        /// </summary>
        public static string missionTypeMessageFormat( APP_DEFINE.EVENT.MISSION_TYPE missionType, bool isIncrement ) {
            // format is assigned only inside the case branches. Starting it as string.Empty gives
            // every path, including the default one, a non-null value to return.
            string format = string.Empty;
            switch (missionType) {
            case APP_DEFINE.EVENT.MISSION_TYPE.COMBO     :
            case APP_DEFINE.EVENT.MISSION_TYPE.PERFECT   :
            case APP_DEFINE.EVENT.MISSION_TYPE.SCORE     :      
                // isIncrement chooses the prefix. For SCORE with isIncrement true, the result is
                // the MISSION_COUNT_FORMAT_ALL text followed directly by the
                // MISSION_TYPE_MESSAGE_FORMAT_SCORE text; with false it starts with the _ONE text
                // instead. No separator is inserted, so any spacing must be in the stored strings.
                // The + operator treats a null operand as empty.
                format = MISSION_COUNT_FORMAT[ isIncrement ] + MISSION_TYPE_MESSAGE_FORMAT[missionType];
                break;
            case APP_DEFINE.EVENT.MISSION_TYPE.CLEAR     : 
            case APP_DEFINE.EVENT.MISSION_TYPE.MOVIE     : 
            case APP_DEFINE.EVENT.MISSION_TYPE.STORY     : 
            case APP_DEFINE.EVENT.MISSION_TYPE.EVENT_ITEM:
                // These four types return the type text alone, with no count prefix, whatever
                // isIncrement is.
                format = MISSION_TYPE_MESSAGE_FORMAT[missionType];
                break;
            case APP_DEFINE.EVENT.MISSION_TYPE.MISS      : 
            case APP_DEFINE.EVENT.MISSION_TYPE.GRADE     : 
                // MISS and GRADE always take the false entry as prefix. For example, GRADE with
                // isIncrement true still yields the MISSION_COUNT_FORMAT_ONE text followed by the
                // GRADE text.
                format = MISSION_COUNT_FORMAT[false] + MISSION_TYPE_MESSAGE_FORMAT[missionType];
                
                break;
            // Any other value, such as an integer cast to MISSION_TYPE that matches none of the
            // listed members, leaves format as string.Empty.
            default:
                break;
            }
            // Returns the joined string as it is; no values are substituted into it here. The same
            // inputs give the same result as long as the dictionaries are unchanged.
            return format;
        }
        /// <summary>
        /// Unlike the dictionary entries just above, these getters call GetStr again on every read,
        /// even though they sit in the same region.
        /// </summary>
        public static string MISSION_NONE_DIFFICULTY               { get { return GetStr( "MISSION_NONE_DIFFICULTY"            , string.Empty    ); } }
        public static string MISSION_MULTI_DIFFICULTY_EOW          { get { return GetStr( "MISSION_MULTI_DIFFICULTY_EOW"       , string.Empty    ); } }
        public static string MISSION_CHANGE                        { get { return GetStr( "MISSION_CHANGE"                     , string.Empty    ); } }

        /// <summary>
        /// Area selection and map selection have separate warning keys. The caller picks which to
        /// show, since nothing here looks at any selection state.
        /// </summary>
        public static string MISSION_WARNING_SELECT_AREA           { get { return GetStr( "MISSION_WARNING_SELECT_AREA"        , string.Empty    ); } }
        public static string MISSION_WARNING_SELECT_MAP            { get { return GetStr( "MISSION_WARNING_SELECT_MAP"         , string.Empty    ); } }

        public static string WARNING_TEXT                          { get { return GetStr( "WARNING_TEXT"                       , string.Empty    ); } }
        /// <summary>
        /// OPEN_TERM is a different key from EVENT_OPEN_TARM at the top of the class, so the two
        /// can hold different text.
        /// </summary>
        public static string OPEN_TERM                             { get { return GetStr( "OPEN_TERM"                          , string.Empty    ); } }

        /// <summary>
        /// The region markers around this block only group code in editors and have no effect on
        /// behavior.
        /// </summary>
        public static string MISSION_ACHIVMENT_FORMAT              { get { return GetStr( "MISSION_ACHIVMENT_FORMAT"           , string.Empty    ); } }
        #endregion

        // ゲリラ
        public static string GUERRILLA_NEED_SCORE                  { get { return GetStr( "GUERRILLA_NEED_SCORE"               , string.Empty    ); } }
        public static string GUERRILLA_COUNT                       { get { return GetStr( "GUERRILLA_COUNT"                    , string.Empty    ); } }
	
	
        /// <summary>
        /// EVENT_RANKING_FORMAT_ONE and EVENT_RANKING_FORMAT_FROMTO are two separate keys. The
        /// caller chooses between them, and nothing here fills values into either one.
        /// </summary>
        public static string EVENT_RANKING_FORMAT_ONE               { get { return GetStr( "EVENT_RANKING_FORMAT_ONE"          , string.Empty     ); } } 
        
        public static string EVENT_RANKING_FORMAT_FROMTO            { get { return GetStr( "EVENT_RANKING_FORMAT_FROMTO"       , string.Empty     ); } } 

        public static string EVENT_REWARD_FORMAT                    { get { return GetStr( "EVENT_REWARD_FORMAT"               , string.Empty     ); } } 
        
        public static string EVENT_CLEAR_GRADE                      { get { return GetStr( "EVENT_CLEAR_GRADE"                 , string.Empty     ); } }
        public static string EVENT_CLEAR_MISS                       { get { return GetStr( "EVENT_CLEAR_MISS"                  , string.Empty     ); } }

        /// <summary>
        /// EVENT_RESULT_GET_EVENT_PT and its _ALL variant are separate keys, each returned whole.
        /// Unlike MISSION_COUNT_FORMAT, they are not joined to any other text.
        /// </summary>
        public static string EVENT_RESULT_GET_EVENT_PT              { get { return GetStr( "EVENT_RESULT_GET_EVENT_PT"         , string.Empty     ); } }
        public static string EVENT_RESULT_GET_EVENT_PT_ALL          { get { return GetStr( "EVENT_RESULT_GET_EVENT_PT_ALL"     , string.Empty     ); } }

        public static string EVENT_SKILL                            { get { return GetStr( "EVENT_SKILL"                       , string.Empty     ); } }
        /// <summary>
        /// To add a message, add a getter with its own key literal. If the text should be fetched
        /// once rather than on every read, use a static readonly field like the dictionaries above.
        /// </summary>
        public static string EVENT_HIGH_SCORE_RANKING_UPDATE        { get { return GetStr( "EVENT_HIGH_SCORE_RANKING_UPDATE"   , string.Empty     ); } }


	}
}
