/// <summary>メッセージ文字列</summary>
public static partial class MST_MESSAGE
{
    /// <summary>キャラクター関連メッセージ</summary>
    public partial class CHARA
    {
        /// <summary>
        /// 売却するかどうかを確認するモーダルに表示するメッセージ
        /// </summary>
        public static string SELECT_SELL_MESSAGE
        {
            // Each read of this property calls GetStr again with the key "SELECT_SELL_MESSAGE",
            // because no field keeps the result. Whatever GetStr returns reaches the caller
            // unchanged: this getter adds no null check, trimming or formatting.
            get { return GetStr( "SELECT_SELL_MESSAGE", string.Empty ); }
        }

        /// <summary>
        /// アイドル枠拡張を行うかを確認するモーダルに表示するメッセージ
        /// </summary>
        public static string EXPAND_IDOL
        {
            // The summary matches the one on EXPAND_MEMBER_STORAGE, but this getter requests the
            // key "EXPAND_IDOL". The two properties therefore read separate entries, and changing
            // one stored text leaves the other as it was.
            get { return GetStr( "EXPAND_IDOL", string.Empty ); }
        }

        /// <summary>
        /// サポートメンバー一覧の設定ボタンのラベル
        /// </summary>
        public static string CHARA_LIST_SELECT_BUTTON_TEXT
        {
            // Label for the setting button in the support-member list.
            // CHARA_STORAGE_SELECT_BUTTON_TEXT below reads its own key for the waiting-room
            // screen, so the two buttons can carry different wording.
            get { return GetStr( "CHARA_LIST_SELECT_BUTTON_TEXT", string.Empty ); }
        }

        /// <summary>
        /// サポートメンバー待機室の設定ボタンのラベル
        /// </summary>
        public static string CHARA_STORAGE_SELECT_BUTTON_TEXT
        {
            // The string literal is the only link to the stored text. Renaming the property leaves
            // the lookup as it is, but editing the literal requests a different entry.
            get { return GetStr( "CHARA_STORAGE_SELECT_BUTTON_TEXT", string.Empty ); }
        }

        /// <summary>
        /// アイドルのメンバー一覧への入れ替えに成功した時に表示するメッセージ
        /// </summary>
        public static string MOVE_TO_LIST_SUCCESS_MESSAGE
        {
            // Message for a successful move into the member list. A move in the other direction
            // reads MOVE_TO_STORAGE_SUCCESS_MESSAGE, which is a separate key.
            get { return GetStr( "MOVE_TO_LIST_SUCCESS_MESSAGE", string.Empty ); }
        }

        /// <summary>
        /// アイドルの待機室への入れ替えに成功した時に表示するメッセージ
        /// </summary>
        public static string MOVE_TO_STORAGE_SUCCESS_MESSAGE
        {
            // Counterpart of MOVE_TO_LIST_SUCCESS_MESSAGE for a move into the waiting room. The
            // property takes no argument, so it does not know which idol moved or in which
            // direction.
            get { return GetStr( "MOVE_TO_STORAGE_SUCCESS_MESSAGE", string.Empty ); }
        }

        /// <summary>
        /// アイドルを1人も所持しない状態でアイドル一覧画面に遷移してきた時に表示するメッセージ
        /// </summary>
        public static string NOTICE_STORAGE_EMPTY
        {
            // The summary ties this text to owning zero idols, but the getter counts nothing. The
            // check that the list is empty is not made in this property.
            get { return GetStr( "NOTICE_STORAGE_EMPTY", string.Empty ); }
        }

        /// <summary>
        /// プリン氏を待機室に移送できないときに表示するメッセージ
        /// </summary>
        public static string PUDDING_CANNOT_MOVE_TO_STORAGE
        {
            // Like every getter in CHARA, this property is static and keeps no state. It can be
            // read as MST_MESSAGE.CHARA.PUDDING_CANNOT_MOVE_TO_STORAGE without creating any
            // object.
            get { return GetStr( "PUDDING_CANNOT_MOVE_TO_STORAGE", string.Empty ); }
        }

        /// <summary>
        /// メンバー画面に遷移する時に表示するメッセージ
        /// </summary>
        public static string TRANSITION_TO_CHARA_LIST
        {
            // Text shown when moving to the member screen. It is requested under the key
            // "TRANSITION_TO_CHARA_LIST", which is spelled the same as the property name.
            get { return GetStr( "TRANSITION_TO_CHARA_LIST", string.Empty ); }
        }


        /// <summary>
        /// アイドル枠最大時確認用モーダルメッセージ
        /// </summary>
        public static string MEMBER_STORAGE_MAX
        {
            // Text for the modal shown when the idol slots are full. The getter does not read the
            // slot count or the maximum, so it returns the same text whatever those values are.
            get { return GetStr( "MEMBER_STORAGE_MAX", string.Empty ); }
        }

		/// <summary>
		/// アイドル枠拡張を行うかを確認するモーダルに表示するメッセージ
		/// </summary>
		public static string EXPAND_MEMBER_STORAGE
		{
			// This getter has the same summary as EXPAND_IDOL but requests
			// "EXPAND_MEMBER_STORAGE". Callers have to pick the property whose key holds the
			// wording they want.
			get { return GetStr( "EXPAND_MEMBER_STORAGE", string.Empty ); }
		}

        // 追加アイテムが手に入った時のメッセージ

        /// <summary>
        /// 追加アイテムIDが「ライビットチャット」の場合
        /// </summary>
        public static string ADDITIONAL_ITEM_RABITT_CHAT
        {
            // First of four texts for a received additional item: chat, TV, avatar song and brooch
            // song, one for each additional item ID named in the summaries. The getter takes no
            // ID, so it does no mapping from an ID to a message itself.
            get { return GetStr( "ADDITIONAL_ITEM_RABITT_CHAT", string.Empty ); }
        }


        /// <summary>
        /// 追加アイテムIDが「ライビットTV」の場合
        /// </summary>
        public static string ADDITIONAL_ITEM_RABITT_TV
        {
            // Second of the four additional-item texts. Its key is spelled exactly as the property
            // name, "ADDITIONAL_ITEM_RABITT_TV".
            get { return GetStr( "ADDITIONAL_ITEM_RABITT_TV", string.Empty ); }
        }


        /// <summary>
        /// 追加アイテムIDが「アバター楽曲追加」の場合
        /// </summary>
        public static string ADDITIONAL_ITEM_AVATAR
        {
            // Text for the additional item that adds an avatar song. Like its siblings, it returns
            // the stored text and inserts no item name or ID into it.
            get { return GetStr( "ADDITIONAL_ITEM_AVATAR", string.Empty ); }
        }


        /// <summary>
        /// 追加アイテムIDが「ブローチ楽曲追加」の場合
        /// </summary>
        public static string ADDITIONAL_ITEM_BROOCH
        {
            // Last of the four additional-item texts, used for the brooch song item.
            get { return GetStr( "ADDITIONAL_ITEM_BROOCH", string.Empty ); }
        }
    }

    /// <summary>
    /// キャラカタログ
    /// </summary>
    public class CHARA_SELECT
    {
        /// <summary>
        /// キャラカタログ
        /// </summary>
        public CHARA_SELECT()
        { }


        /// <summary>キャラクターのプロフィール確認メッセージ</summary>
        public static string SELECT_CHARA_PROFILE
        {
            // CHARA_SELECT has only a parameterless constructor with an empty body and static
            // getters. No getter touches instance state, so each returns the same text whether or
            // not an instance of CHARA_SELECT exists.
            get { return GetStr( "SELECT_CHARA_PROFILE", string.Empty ); }
        }


        /// <summary>セットアイテム選択する際のメッセージ</summary>
        public static string SELECT_SET_ITEM
        {
            // Message for selecting a set item. SET_ITEM_CATEGORY_NAME further down is the
            // category name shown before a set item's name, and it is stored under its own key.
            get { return GetStr( "SELECT_SET_ITEM", string.Empty ); }
        }


        /// <summary>完了時の選択情報記載文章</summary>
        public static string CHARA_SELECT_HOLD
        {
            // Text naming the selection on completion. The getter returns it without inserting the
            // chosen character or item.
            get { return GetStr( "CHARA_SELECT_HOLD", string.Empty ); }
        }


        /// <summary>専用アイテムの上限超過時のメッセージ</summary>
        public static string CHARA_SELECT_NOTICE1
        {
            // NOTICE1 is the text for going over the limit on dedicated items, and NOTICE2 is the
            // text for staying under it. The digits only tell the two keys apart, and neither
            // getter compares anything against a limit.
            get { return GetStr( "CHARA_SELECT_NOTICE1", string.Empty ); }
        }


        /// <summary>専用アイテムの上限未満時のメッセージ</summary>
        public static string CHARA_SELECT_NOTICE2
        {
            // The text for staying under the limit. Which of NOTICE1 or NOTICE2 applies is not
            // decided in this property.
            get { return GetStr( "CHARA_SELECT_NOTICE2", string.Empty ); }
        }


        /// <summary>確定ボタンのテキスト</summary>
        public static string CHARA_SELECT_BUTTON
        {
            // Text of the confirm button. The reselect button reads CHARA_SELECT_RESELECT, so the
            // two labels change independently.
            get { return GetStr( "CHARA_SELECT_BUTTON", string.Empty ); }
        }


        /// <summary>再選択ボタンのテキスト</summary>
        public static string CHARA_SELECT_RESELECT
        {
            // Text of the reselect button, read under its own key "CHARA_SELECT_RESELECT".
            get { return GetStr( "CHARA_SELECT_RESELECT", string.Empty ); }
        }


        /// <summary>キャラを出現させない設定にした時に表示されるメッセージ</summary>
        public static string HIDE_CHARA_MESSAGE
        {
            // Message shown after a character is set not to appear. The getter only reads text and
            // changes no appearance setting.
            get { return GetStr( "HIDE_CHARA_MESSAGE", string.Empty ); }
        }


        /// <summary>確定画面の注意文章</summary>
        public static string DECIDE_CHARA_CAUTION
        {
            // The decide screen uses two entries: this caution and DECIDE_CHARA_TEXT, the main
            // text. Editing one key does not touch the other.
            get { return GetStr( "DECIDE_CHARA_CAUTION", string.Empty ); }
        }


        /// <summary>確定画面の文章</summary>
        public static string DECIDE_CHARA_TEXT
        {
            // Main text of the decide screen. The caution shown with it is DECIDE_CHARA_CAUTION.
            get { return GetStr( "DECIDE_CHARA_TEXT", string.Empty ); }
        }


        /// <summary>アイテム獲得時に出る文章</summary>
        public static string RECEIVE_ITEM
        {
            // Text for receiving a single item. According to the summaries, receiving one item
            // calls for this text and receiving several, for example three, calls for
            // RECEIVE_ITEM_MULTI. Neither getter takes a count, so the choice is not made here.
            get { return GetStr( "RECEIVE_ITEM", string.Empty ); }
        }


        /// <summary>複数枚アイテム獲得時に出る文章</summary>
        public static string RECEIVE_ITEM_MULTI
        {
            // Text for receiving several items. It is a separate key from RECEIVE_ITEM, so the
            // wording for one item and for several can differ freely.
            get { return GetStr( "RECEIVE_ITEM_MULTI", string.Empty ); }
        }


        /// <summary>セットアイテム名の前につきカテゴリー名</summary>
        public static string SET_ITEM_CATEGORY_NAME
        {
            // Category name placed before a set item's name. The getter returns only the category
            // text, so the code that shows it adds the item name.
            get { return GetStr( "SET_ITEM_CATEGORY_NAME", string.Empty ); }
        }


        /// <summary>アイドル紹介画面用キャラクター詳細ボタンのテキスト</summary>
        public static string CHARA_DETAIL_BUTTON_TEXT
        {
            // Label of the character-detail button on the idol introduction screen.
            get { return GetStr( "CHARA_DETAIL_BUTTON_TEXT", string.Empty ); }
        }


        /// <summary>各アイドルのアイテム所持率モーダルのタイトル</summary>
        public static string CATALOG_ITEM_LIST_MODAL_TITLE
        {
            // Title of the modal listing each idol's item ownership rate. The getter computes no
            // rate; it returns only the title text.
            get { return GetStr( "CATALOG_ITEM_LIST_MODAL_TITLE", string.Empty ); }
        }
    }

    /// <summary>
    /// ダイレクトカタログ
    /// </summary>
    public class MULTI_CATALOG
    {
        /// <summary>
        /// ダイレクトカタログ
        /// </summary>
        public MULTI_CATALOG()
        { }


        /// <summary>メンバー欄のタイトル</summary>
        public static string MEMBER_LIST
        {
            // Every key in MULTI_CATALOG begins with "MULTI_CATALOG_", while the property names do
            // not. For example, MEMBER_LIST reads "MULTI_CATALOG_MEMBER_LIST", so the stored entry
            // name is longer than the name callers write.
            get { return GetStr( "MULTI_CATALOG_MEMBER_LIST", string.Empty ); }
        }


        /// <summary>予約中アイドル表示時の文章</summary>
        public static string RESERVE_MESSAGE1
        {
            // RESERVE_MESSAGE1 and RESERVE_MESSAGE2 share one summary. Their keys differ only in
            // the final digit, "MULTI_CATALOG_RESERVE_MESSAGE1" and
            // "MULTI_CATALOG_RESERVE_MESSAGE2".
            get { return GetStr( "MULTI_CATALOG_RESERVE_MESSAGE1", string.Empty ); }
        }


        /// <summary>予約中アイドル表示時の文章</summary>
        public static string RESERVE_MESSAGE2
        {
            // Second text for a reserved idol, read under the key ending in 2.
            get { return GetStr( "MULTI_CATALOG_RESERVE_MESSAGE2", string.Empty ); }
        }


        /// <summary>予約中アイドルのテキスト</summary>
        public static string RESERVE
        {
            // Short text for a reserved idol, read under "MULTI_CATALOG_RESERVE". It is separate
            // from the two longer RESERVE_MESSAGE entries.
            get { return GetStr( "MULTI_CATALOG_RESERVE", string.Empty ); }
        }


        /// <summary>アイドル詳細表示時の注釈文</summary>
        public static string DETAIL_NOTICE
        {
            // Note shown with idol details. Following the pattern of this class, the property
            // DETAIL_NOTICE maps to the key "MULTI_CATALOG_DETAIL_NOTICE".
            get { return GetStr( "MULTI_CATALOG_DETAIL_NOTICE", string.Empty ); }
        }


        /// <summary>追加アイテム表示ボタン</summary>
        public static string SHOW_ADDITIONAL_ITEM
        {
            // Label of the button that shows additional items.
            get { return GetStr( "MULTI_CATALOG_SHOW_ADDITIONAL_ITEM", string.Empty ); }
        }


        /// <summary>セットアイテム一覧タイトル</summary>
        public static string SET
        {
            // With the class prefix, the short name SET becomes the key "MULTI_CATALOG_SET".
            get { return GetStr( "MULTI_CATALOG_SET", string.Empty ); }
        }


        /// <summary>アイドル一覧のタイトル</summary>
        public static string MEMBER
        {
            // MEMBER and MEMBER_LIST are two different entries: "MULTI_CATALOG_MEMBER" is the idol
            // list title, and "MULTI_CATALOG_MEMBER_LIST" is the member field title.
            get { return GetStr( "MULTI_CATALOG_MEMBER", string.Empty ); }
        }


        /// <summary>未所持アイドル選択時の注釈</summary>
        public static string SELECT_NOTICE
        {
            // Note shown when an idol that is not owned is selected. The getter does not check
            // ownership.
            get { return GetStr( "MULTI_CATALOG_SELECT_NOTICE", string.Empty ); }
        }


        /// <summary>件数表示のフォーマット</summary>
        public static string COUNT_FORMAT
        {
            // The summary calls this text a format for showing counts. The getter returns it as
            // stored and does not apply it to any number.
            get { return GetStr( "MULTI_CATALOG_COUNT_FORMAT", string.Empty ); }
        }


        /// <summary>アイドルカタログからアイドル詳細表示時、新曲を生成通知時のテキスト</summary>
        public static string GET_LIST
        {
            // Text for notice of a new song while idol details are open from the catalog.
            get { return GetStr( "MULTI_CATALOG_GET_LIST", string.Empty ); }
        }


		/// <summary>エピソードゲージが未開放の時に表示するメッセージ</summary>
		public static string LOCK_EPISODE
		{
			// Message for an episode gauge that is not yet open. The getter does not check the
			// gauge's state.
			get	{ return GetStr( "MULTI_CATALOG_LOCK_EPISODE", string.Empty ); }
		}


		/// <summary>アイドルストーリーが未開放の時に表示するメッセージ</summary>
		public static string LOCK_SCENARIO_STORY
		{
			// Message for an idol story that is not yet open. It is a separate key from the
			// locked-episode message above, so the two can say different things.
			get { return GetStr( "MULTI_CATALOG_LOCK_SCENARIO_STORY", string.Empty ); }
		}

    }

    /// <summary>
    /// デイリーイベント（アイドル集会場:プリン氏のレッスン）
    /// </summary>
    public class DAILY_EVENT
    {
        /// <summary>
        /// DAILY_EVENT declares no fields, so this empty constructor has nothing to set up. Every
        /// text in the class is reached through the static properties, whether or not an instance
        /// exists.
        /// </summary>
        public DAILY_EVENT()
        { }

        /// <summary>レッスンボタンラベル</summary>
        public static string DAILY_LESSON
        {
            // Label of the lesson button in this daily event.
            get { return GetStr( "DAILY_LESSON", string.Empty ); }
        }

        /// <summary>プリン氏の台詞(1通目)</summary>
        public static string DAITY_FIRST_MESSAGE
        {
            // The three lines of dialogue are three properties with keys ending in FIRST, SECOND
            // and THIRD. No getter takes an index, so going through them in order means reading
            // each property by name.
            get { return GetStr( "DAITY_FIRST_MESSAGE", string.Empty ); }
        }

        /// <summary>プリン氏の台詞(2通目)</summary>
        public static string DAITY_SECOND_MESSAGE
        {
            // Second line of the dialogue, between DAITY_FIRST_MESSAGE and DAITY_THIRD_MESSAGE.
            get { return GetStr( "DAITY_SECOND_MESSAGE", string.Empty ); }
        }

        /// <summary>プリン氏の台詞(3通目)</summary>
        public static string DAITY_THIRD_MESSAGE
        {
            // Third and last of the numbered lines of dialogue.
            get { return GetStr( "DAITY_THIRD_MESSAGE", string.Empty ); }
        }

        /// <summary>プリン氏の台詞(レッスン強制終了時)</summary>
        public static string DAITY_FORCE_MESSAGE
        {
            // Line for a lesson that is ended by force. It is kept apart from the three numbered
            // lines under its own key.
            get { return GetStr( "DAITY_FORCE_MESSAGE", string.Empty ); }
        }

        /// <summary>
        /// レッスン選択時のモーダルコンテンツ本文
        /// </summary>
        public static string SELECT_LESSON_MESSAGE
        {
            // Body of the lesson-selection modal. Its title is SELECT_LESSON_TITLE, so the body
            // and the title are edited separately.
            get { return GetStr( "SELECT_LESSON_MESSAGE", string.Empty ); }
        }

		/// <summary>
		/// レッスン選択時のモーダルコンテンツタイトル
		/// </summary>
        public static string SELECT_LESSON_TITLE
        {
            // Title of the lesson-selection modal that goes with SELECT_LESSON_MESSAGE.
            get { return GetStr( "SELECT_LESSON_TITLE", string.Empty ); }
        }


		/// <summary>
		/// ルーレット開始
		/// </summary>
		public static string ROULETTE_START
		{
			// Text for starting the roulette. Stopping reads ROULETTE_STOP, so the start and stop
			// texts are separate entries.
			get { return GetStr( "ROULETTE_START", string.Empty ); }
		}



		/// <summary>
		/// ルーレット停止
		/// </summary>
		public static string ROULETTE_STOP
		{
			// Text for stopping the roulette.
			get { return GetStr( "ROULETTE_STOP", string.Empty ); }
		}


        /// <summary>
        /// 日替わりイベント楽曲一覧のタイトル
        /// </summary>
		public static string DAIRY_MUSIC_LIST
		{
			// Title of the song list for the daily event. The key is spelled exactly as the
			// property name, "DAIRY_MUSIC_LIST".
			get { return GetStr( "DAIRY_MUSIC_LIST", string.Empty ); }
		}


		/// <summary>
		/// 日曜日のチュートリアル
		/// </summary>
		public static string SUN_TUTORIAL
		{
			// Tutorial text for Sunday. It is separate from DAILY_EVENT_TITLE_SUNDAY, which holds
			// that day's event name.
			get { return GetStr( "SUN_TUTORIAL", string.Empty ); }
		}


		/// <summary>
		/// 日曜日のイベント名
		/// </summary>
		public static string DAILY_EVENT_TITLE_SUNDAY
		{
			// First of seven event titles, one for each day from Sunday to Saturday. Nothing here
			// turns a day into a key, so showing Monday's title means reading
			// DAILY_EVENT_TITLE_MONDAY by name.
			get { return GetStr( "DAILY_EVENT_TITLE_SUNDAY", string.Empty ); }
		}

		/// <summary>
		/// 月曜日のイベント名
		/// </summary>
		public static string DAILY_EVENT_TITLE_MONDAY
		{
			// Monday's event name. It has its own key, so changing it leaves the titles for the
			// other six days as they are.
			get { return GetStr( "DAILY_EVENT_TITLE_MONDAY", string.Empty ); }
		}

		/// <summary>
		/// 火曜日のイベント名
		/// </summary>
		public static string DAILY_EVENT_TITLE_TUESDAY
		{
			// Tuesday's event name.
			get { return GetStr( "DAILY_EVENT_TITLE_TUESDAY", string.Empty ); }
		}

		/// <summary>
		/// 水曜日のイベント名
		/// </summary>
		public static string DAILY_EVENT_TITLE_WEDNESDAY
		{
			// Wednesday's event name.
			get { return GetStr( "DAILY_EVENT_TITLE_WEDNESDAY", string.Empty ); }
		}

		/// <summary>
		/// 木曜日のイベント名
		/// </summary>
		public static string DAILY_EVENT_TITLE_THURSDAY
		{
			// Thursday's event name.
			get { return GetStr( "DAILY_EVENT_TITLE_THURSDAY", string.Empty ); }
		}

		/// <summary>
		/// 金曜日のイベント名
		/// </summary>
		public static string DAILY_EVENT_TITLE_FRIDAY
		{
			// Friday's event name.
			get { return GetStr( "DAILY_EVENT_TITLE_FRIDAY", string.Empty ); }
		}

		/// <summary>
		/// 土曜日のイベント名
		/// </summary>
		public static string DAILY_EVENT_TITLE_SATURDAY
		{
			// Saturday's event name, the last of the seven day titles.
			get { return GetStr( "DAILY_EVENT_TITLE_SATURDAY", string.Empty ); }
		}

		/// <summary>
		/// 仲間レッスン
		/// </summary>
		public static string DAILY_EVENT_LESSON_FRIEND
		{
			// First of six lesson names: friend, shout, melody, beat, stamina and gold. Each has
			// its own key beginning "DAILY_EVENT_LESSON_".
			get { return GetStr( "DAILY_EVENT_LESSON_FRIEND", string.Empty ); }
		}

		/// <summary>
		/// シャウトレッスン
		/// </summary>
		public static string DAILY_EVENT_LESSON_SHOUT
		{
			// Shout lesson name. It is read independently of the other five lesson names.
			get { return GetStr( "DAILY_EVENT_LESSON_SHOUT", string.Empty ); }
		}

		/// <summary>
		/// メロディレッスン
		/// </summary>
		public static string DAILY_EVENT_LESSON_MELODY
		{
			// Melody lesson name.
			get { return GetStr( "DAILY_EVENT_LESSON_MELODY", string.Empty ); }
		}

		/// <summary>
		/// ビートレッスン
		/// </summary>
		public static string DAILY_EVENT_LESSON_BEAT
		{
			// Beat lesson name.
			get { return GetStr( "DAILY_EVENT_LESSON_BEAT", string.Empty ); }
		}

		/// <summary>
		/// スタミナレッスン
		/// </summary>
		public static string DAILY_EVENT_LESSON_STAMINA
		{
			// Stamina lesson name.
			get { return GetStr( "DAILY_EVENT_LESSON_STAMINA", string.Empty ); }
		}
		/// <summary>
		/// 資金レッスン
		/// </summary>
		public static string DAILY_EVENT_LESSON_GOLD
		{
			// Gold lesson name, the last of the six.
			get { return GetStr( "DAILY_EVENT_LESSON_GOLD", string.Empty ); }
		}
    }

    /// <summary>
    /// デイリーミッションイベント(アイドル集会場:リトルジャコさんの新人研修)
    /// </summary>
    public class DAILY_MISSION_EVENT
    {
        /// <summary>
        /// DAILY_MISSION_EVENT declares no fields, so this empty constructor sets nothing, and its
        /// texts are reached through the static properties.
        /// </summary>
        public DAILY_MISSION_EVENT() {}

        /// <summary>リトルジャコさんの新人研修ボタンラベル</summary>
        public static string DAILY_MISSION
        {
            // Label of the mission button. The property and its key are both named DAILY_MISSION.
            get { return GetStr( "DAILY_MISSION", string.Empty ); }
        }

        /// <summary>予定進捗度</summary>
        public static string DAILY_MISSION_COUNT_TEXT
        {
            // Text for planned progress. The getter computes no progress value and returns only
            // the stored text.
            get { return GetStr( "DAILY_MISSION_COUNT_TEXT", string.Empty ); }
        }

        /// <summary>説明文</summary>
        public static string DAILY_MISSION_DESCRIPTION_TEXT
        {
            // Description text for the daily mission.
            get { return GetStr( "DAILY_MISSION_DESCRIPTION_TEXT", string.Empty ); }
        }

        /// <summary>リトルジャコさんの前でミッションを達成した際の説明文</summary>
        public static string DAILY_MISSION_CLEAR
        {
            // Text for a mission that is cleared. DAILY_MISSION_LAST_COUNT is the text for one
            // that is not cleared, and the getter does not decide which case applies.
            get { return GetStr( "DAILY_MISSION_CLEAR", string.Empty ); }
        }

        /// <summary>リトルジャコさんの前でミッションを未達成の際の説明文</summary>
        public static string DAILY_MISSION_LAST_COUNT
        {
            // Text for a mission that is not yet cleared, read under its own key.
            get { return GetStr( "DAILY_MISSION_LAST_COUNT", string.Empty ); }
        }

        /// <summary>項目達成時の説明文</summary>
        public static string DAILY_MISSION_ACHIEVED
        {
            // Text for an item that is achieved.
            get { return GetStr( "DAILY_MISSION_ACHIEVED", string.Empty ); }
        }
    }

    /// <summary>
    /// デイリーミッションイベント(アイドル集会場:リトルジャコさんの新人研修【ライブ】)
    /// </summary>
    public class DAILY_MISSION_LIVE
    {
        /// <summary>
        /// DAILY_MISSION_LIVE declares no fields, so this empty constructor sets nothing.
        /// </summary>
        public DAILY_MISSION_LIVE() {}

        /// <summary>予定進捗度</summary>
        public static string DAILY_MISSION_LIVE_COUNT_TEXT
        {
            // The keys here insert LIVE after DAILY_MISSION, so they stay apart from the entries
            // of DAILY_MISSION_EVENT. For example, "DAILY_MISSION_LIVE_CLEAR" is read here and
            // "DAILY_MISSION_CLEAR" is read there.
            get { return GetStr( "DAILY_MISSION_LIVE_COUNT_TEXT", string.Empty ); }
        }

        /// <summary>説明文</summary>
        public static string DAILY_MISSION_LIVE_DESCRIPTION_TEXT
        {
            // Description text for the live mission, separate from DAILY_MISSION_DESCRIPTION_TEXT.
            get { return GetStr( "DAILY_MISSION_LIVE_DESCRIPTION_TEXT", string.Empty ); }
        }

        /// <summary>リトルジャコさんの前でミッションを達成した際の説明文</summary>
        public static string DAILY_MISSION_LIVE_CLEAR
        {
            // Text for a cleared live mission.
            get { return GetStr( "DAILY_MISSION_LIVE_CLEAR", string.Empty ); }
        }

        /// <summary>リトルジャコさんの前でミッションを未達成の際の説明文</summary>
        public static string DAILY_MISSION_LIVE_LAST_COUNT
        {
            // Text for a live mission that is not yet cleared.
            get { return GetStr( "DAILY_MISSION_LIVE_LAST_COUNT", string.Empty ); }
        }

        /// <summary>応援判定が非効果の場合の説明文</summary>
        public static string DAILY_MISSION_NON_NOTICE
        {
            // Unlike the other keys in this class, this one has no LIVE segment and is requested
            // as "DAILY_MISSION_NON_NOTICE".
            get { return GetStr( "DAILY_MISSION_NON_NOTICE", string.Empty ); }
        }
    }

    /// <summary>
    /// デッキ
    /// </summary>
    public class DECK
    {
        /// <summary>
        /// デッキ
        /// </summary>
        public DECK()
        { }


        /// <summary>デッキ名変更通達文</summary>
        public static string CHANGE_DECK_NAME
        {
            // Notice that the deck name was changed. The button label is CHANGE_DECK_NAME_BUTTON
            // and the screen title is DECK_NAME_TITLE, so these are three separate keys.
            get { return GetStr( "CHANGE_DECK_NAME", string.Empty ); }
        }


        /// <summary>フォーメーション自動編成の説明</summary>
        public static string RECOMMEND_DECK
        {
            // Explanation of automatic formation. RECOMMEND_FORMATION and RECOMMEND_TITLE further
            // down are further keys for recommended formation, each read on its own.
            get { return GetStr( "RECOMMEND_DECK", string.Empty ); }
        }


        /// <summary>デッキリセットの説明</summary>
        public static string RESET_DECK
        {
            // Explanation of a deck reset. RESET_FORMATION is a separate key for the reset message
            // of the formation.
            get { return GetStr( "RESET_DECK", string.Empty ); }
        }


        /// <summary>デッキ未作成</summary>
        public static string NOT_CREATE_DECK
        {
            // Text for when no deck has been created. The getter checks no deck data.
            get { return GetStr( "NOT_CREATE_DECK", string.Empty ); }
        }


        /// <summary>デッキ編成に失敗したときの文言</summary>
        public static string DECK_EDIT_FAILED
        {
            // Text shown when deck editing fails. The getter returns only the message and receives
            // no error detail.
            get { return GetStr( "DECK_EDIT_FAILED", string.Empty ); }
        }


        /// <summary>デッキ名変更ボタンの文言</summary>
        public static string CHANGE_DECK_NAME_BUTTON
        {
            // Label of the rename button.
            get { return GetStr( "CHANGE_DECK_NAME_BUTTON", string.Empty ); }
        }


        /// <summary>メインデッキにするケータイのテキスト</summary>
        public static string SET_MAIN_DECK
        {
            // Text for making a deck the main deck. The label for the main deck item itself is
            // MAIN_DECK.
            get { return GetStr( "SET_MAIN_DECK", string.Empty ); }
        }


        /// <summary>メインデッキアイテムのテキスト</summary>
        public static string MAIN_DECK
        {
            // Text for the main deck item.
            get { return GetStr( "MAIN_DECK", string.Empty ); }
        }


        /// <summary>グループ編成のテキスト</summary>
        public static string GROUP_FORMATION
        {
            // Text for group formation.
            get { return GetStr( "GROUP_FORMATION", string.Empty ); }
        }


        /// <summary>おすすめ編成のメッセージ</summary>
        public static string RECOMMEND_FORMATION
        {
            // Message for recommended formation. Its title is the separate key "RECOMMEND_TITLE".
            get { return GetStr( "RECOMMEND_FORMATION", string.Empty ); }
        }

        /// <summary>おすすめ編成のタイトルメッセージ</summary>
        public static string RECOMMEND_TITLE
        {
            // Title that goes with RECOMMEND_FORMATION. Its different spacing inside the
            // parentheses has no effect on the call.
            get { return GetStr("RECOMMEND_TITLE", string.Empty); }
        }

        /// <summary>編成リセットのメッセージ</summary>
        public static string RESET_FORMATION
        {
            // Message for resetting the formation, a separate key from RESET_DECK.
            get { return GetStr( "RESET_FORMATION", string.Empty ); }
        }


        /// <summary>ベースアイテム編成のメッセージ</summary>
        public static string UNIT_FORMAT
        {
            // Message for formation with a base item.
            get { return GetStr( "UNIT_FORMAT", string.Empty ); }
        }


        /// <summary>デッキ名変更画面のタイトル</summary>
        public static string DECK_NAME_TITLE
        {
            // Title of the deck rename screen.
            get { return GetStr( "DECK_NAME_TITLE", string.Empty ); }
        }


        /// <summary>編成画面の注釈</summary>
        public static string DECK_NOTICE
        {
            // Note on the formation screen.
            get { return GetStr( "DECK_NOTICE", string.Empty ); }
        }


        /// <summary>編成時の説明文</summary>
        public static string DECK_FORMATION
        {
            // Text explaining formation.
            get { return GetStr( "DECK_FORMATION", string.Empty ); }
        }


        /// <summary>パワーアップ時の説明文</summary>
        public static string DECK_POWER_UP
        {
            // Text explaining power-up.
            get { return GetStr( "DECK_POWER_UP", string.Empty ); }
        }

        /// <summary>上限データ数超過アラート</summary>
        public static string DECK_OVER_LIMIT
        {
            // Alert for going over the data limit. The getter does not know the limit or the
            // current count.
            get { return GetStr( "DECK_OVER_LIMIT", string.Empty ); }
        }

        /// <summary>アロウザル演出のテキスト</summary>
        public static string DECK_AROUSAL
        {
            // Text for the arousal effect.
            get { return GetStr( "DECK_AROUSAL", string.Empty ); }
        }


        /// <summary>所有数説明</summary>
        public static string DECK_LIST
        {
            // Text explaining the number owned.
            get { return GetStr( "DECK_LIST", string.Empty ); }
        }


        /// <summary>編成ラビットノートから編成した時に表示されるテキスト</summary>
        public static string DECK_RABBIT_NOTE
        {
            // Text shown when a formation is made from the formation note.
            get { return GetStr( "DECK_RABBIT_NOTE", string.Empty ); }
        }


        /// <summary>おすすめ編成で処理可能なプリンカードが編成出来なかった時に表示するメッセージ</summary>
        public static string DECK_RECOMMENDED
        {
            // Message for recommended formation when a card that could be handled could not be
            // placed. DECK_BAN_FORMATIN is the separate message for when the formation ban check
            // was applied.
            get { return GetStr( "DECK_RECOMMENDED", string.Empty ); }
        }


        /// <summary>おすすめ編成で編成禁止判定が利用された時に表示するメッセージ</summary>
        public static string DECK_BAN_FORMATIN
        {
            // The key is spelled exactly as the property name, "DECK_BAN_FORMATIN", so the stored
            // entry has to be found under that spelling.
            get { return GetStr( "DECK_BAN_FORMATIN", string.Empty ); }
        }

		/// <summary>
		/// プリンカードの出現率アップ開催時に表示するメッセージ
		/// </summary>
		public static string DECK_PURIN_UP
		{
			// Message shown while an appearance-rate increase for the card is running. The getter
			// does not check whether one is running.
			get { return GetStr( "DECK_PURIN_UP", string.Empty ); }
		}

    }

    /// <summary>
    /// 経験値変換
    /// </summary>
    public class EXCHANGE
    {
        /// <summary>
        /// 経験値変換
        /// </summary>
        public EXCHANGE()
        { }


        /// <summary>制限の無い交換への説明文</summary>
        public static string EXCHANGE_NO_LIMIT_COUNT
        {
            // Text for exchanges without a limit. EXCHANGE_LIMITED_COUNT is the text for exchanges
            // with a count limit, and the getter makes no choice between them.
            get { return GetStr( "EXCHANGE_NO_LIMIT_COUNT", string.Empty ); }
        }


        /// <summary>回数制限のある交換への説明文</summary>
        public static string EXCHANGE_LIMITED_COUNT
        {
            // Text for exchanges with a count limit.
            get { return GetStr( "EXCHANGE_LIMITED_COUNT", string.Empty ); }
        }


        /// <summary>ケータイトップで表示する経験値変換回数制限の文字</summary>
        public static string EXCHANGE_TOP_OPEN_LIMIT
        {
            // Text on the top screen for the exchange limit. EXCHANGE_OPEN_LIMIT is the fuller
            // explanation of unlocking, under its own key.
            get { return GetStr( "EXCHANGE_TOP_OPEN_LIMIT", string.Empty ); }
        }


        /// <summary>経験値変換解禁説明文</summary>
        public static string EXCHANGE_OPEN_LIMIT
        {
            // Explanation of unlocking the exchange.
            get { return GetStr( "EXCHANGE_OPEN_LIMIT", string.Empty ); }
        }


        /// <summary>経験値変換メインタイトル</summary>
        public static string EXCHANGE_ITEM_TITLE
        {
            // Main title of the exchange. EXCHANGE_TITLE below is the subtitle.
            get { return GetStr( "EXCHANGE_ITEM_TITLE", string.Empty ); }
        }


        /// <summary>経験値変換サブタイトル</summary>
        public static string EXCHANGE_TITLE
        {
            // Subtitle of the exchange.
            get { return GetStr( "EXCHANGE_TITLE", string.Empty ); }
        }


        /// <summary>経験値変換ボタンのテキスト</summary>
        public static string EXCHANGE_BUTTON
        {
            // Label of the exchange button. EXCHANGE_NUM_BUTTON is the label for exchanging by a
            // number.
            get { return GetStr( "EXCHANGE_BUTTON", string.Empty ); }
        }


        /// <summary>経験値数値変換ボタンのテキスト</summary>
        public static string EXCHANGE_NUM_BUTTON
        {
            // Label for exchanging by a number.
            get { return GetStr( "EXCHANGE_NUM_BUTTON", string.Empty ); }
        }


        /// <summary>経験値変換レベルより上げようとする時のテキスト</summary>
        public static string EXCHANGE_HAVE_ITEM
        {
            // Text for trying to go above the exchange level.
            get { return GetStr( "EXCHANGE_HAVE_ITEM", string.Empty ); }
        }


        /// <summary>経験値変換抽出条件が見つからない時のテキスト</summary>
        public static string EXCHANGE_NO_EXCHANGE
        {
            // Text for when no matching exchange condition is found.
            get { return GetStr( "EXCHANGE_NO_EXCHANGE", string.Empty ); }
        }


        /// <summary>経験値変換解禁状態の日にち情報のテキスト</summary>
        public static string EXCHANGE_STATE_DATE
        {
            // Text giving date information for the unlock state. The getter inserts no date.
            get { return GetStr( "EXCHANGE_STATE_DATE", string.Empty ); }
        }


        /// <summary>経験値変換メニュー直接変換ボタンのテキスト</summary>
        public static string EXCHANGE_DIRECT
        {
            // Label of the direct-exchange button in the menu.
            get { return GetStr( "EXCHANGE_DIRECT", string.Empty ); }
        }


        /// <summary>経験値変換メニューの決定画面のテキスト</summary>
        public static string EXCHANGE_DIRECT_CONVERT
        {
            // Text of the menu's decide screen. CONVERT_ITEM_COUNT has the same summary but its
            // own key.
            get { return GetStr( "EXCHANGE_DIRECT_CONVERT", string.Empty ); }
        }


		/// <summary>イベント経験値変換のテキスト</summary>
		public static string EVENT_EXCHANGE_CONVERT
		{
				// Text for exchange during an event. The extra indentation does not change what
				// the getter does.
				get { return GetStr( "EVENT_EXCHANGE_CONVERT", string.Empty ); }
		}


        /// <summary>経験値変換メニューの決定画面のテキスト</summary>
        public static string CONVERT_ITEM_COUNT
        {
            // Shares its summary with EXCHANGE_DIRECT_CONVERT but reads the key
            // "CONVERT_ITEM_COUNT". It returns text only, with no item count inserted.
            get { return GetStr( "CONVERT_ITEM_COUNT", string.Empty ); }
        }
    }

    /// <summary>
    /// フィルター機能
    /// </summary>
    public class FILTER
    {
        /// <summary>
        /// フィルター機能
        /// </summary>
        public FILTER()
        { }


        /// <summary>絞り込みボタンのラベル</summary>
        public static string FILTER_BUTTON
        {
            // Label of the filter button. FILTER_OFF and FILTER_ON are the two state labels, each
            // under its own key.
            get { return GetStr( "FILTER_BUTTON", string.Empty ); }
        }


        /// <summary>絞り込みなし状態を表すラベル文字列</summary>
        public static string FILTER_OFF
        {
            // Label for the state with no filter applied.
            get { return GetStr( "FILTER_OFF", string.Empty ); }
        }


        /// <summary>絞り込みあり状態を表すラベル文字列</summary>
        public static string FILTER_ON
        {
            // Label for the state with a filter applied.
            get { return GetStr( "FILTER_ON", string.Empty ); }
        }


        /// <summary>キャラカード絞り込みタイトル文字列</summary>
        public static string CHARA_FILTER
        {
            // Title for the character card filter. The skill card filter title is the separate key
            // "SKILL_FILTER".
            get { return GetStr( "CHARA_FILTER", string.Empty ); }
        }


        /// <summary>スキルカード絞り込みタイトル文字列</summary>
        public static string SKILL_FILTER
        {
            // Title for the skill card filter.
            get { return GetStr( "SKILL_FILTER", string.Empty ); }
        }


        /// <summary>アロウザル条件なしの文言</summary>
        public static string GET_ON
        {
            // GET_ON and GET_OFF are told apart only by their keys. Each summary says which
            // wording about the arousal condition it holds.
            get { return GetStr( "GET_ON", string.Empty ); }
        }


        /// <summary>アロウザル条件付きの文言</summary>
        public static string GET_OFF
        {
            // Second of the arousal-condition pair.
            get { return GetStr( "GET_OFF", string.Empty ); }
        }


        /// <summary>絞り込みタイトル文字列</summary>
        public static string SKILL_FILTER_TITLE
        {
            // Filter title text.
            get { return GetStr( "SKILL_FILTER_TITLE", string.Empty ); }
        }


        /// <summary>並び順タイトル文字列</summary>
        public static string PRIORITY_GROUP_TITLE
        {
            // Title for the priority group. The display-order title is the separate key
            // "SORT_GROUP_TITLE".
            get { return GetStr( "PRIORITY_GROUP_TITLE", string.Empty ); }
        }


        /// <summary>表示順タイトル文字列</summary>
        public static string SORT_GROUP_TITLE
        {
            // Title for the display order.
            get { return GetStr( "SORT_GROUP_TITLE", string.Empty ); }
        }


        /// <summary>絞込み文字列</summary>
        public static string FILTER_GROUP_TITLE
        {
            // FILTER_GROUP_TITLE and DISPLAY_GROUP_TITLE share one summary but read different
            // keys.
            get { return GetStr( "FILTER_GROUP_TITLE", string.Empty ); }
        }


        /// <summary>絞込み文字列</summary>
        public static string DISPLAY_GROUP_TITLE
        {
            // Second key with that same summary.
            get { return GetStr( "DISPLAY_GROUP_TITLE", string.Empty ); }
        }


        /// <summary>フィルター表示用テキスト（絞り込みなし）</summary>
        public static string CARD_FILTER_NONE
        {
            // Four display texts have a MODAL twin: NONE, NEXT_AROUSAL_UR, CHARA_PROFILE_ID and
            // EVENT_SPECIAL_EFFECT. For example, CARD_FILTER_NONE and CARD_FILTER_MODAL_NONE can
            // carry different wording.
            get { return GetStr( "CARD_FILTER_NONE", string.Empty ); }
        }


        /// <summary>フィルター表示用テキスト（※次回アロウザル対象UR）</summary>
        public static string CARD_FILTER_NEXT_AROUSAL_UR
        {
            // Display text for the UR cards that are the next arousal target.
            get { return GetStr( "CARD_FILTER_NEXT_AROUSAL_UR", string.Empty ); }
        }


        /// <summary>フィルター表示用テキスト（プロフィール順）</summary>
        public static string CARD_FILTER_CHARA_PROFILE_ID
        {
            // Display text for ordering by profile.
            get { return GetStr( "CARD_FILTER_CHARA_PROFILE_ID", string.Empty ); }
        }


        /// <summary>フィルター表示用テキスト（イベントで発生する特殊効果ののある順）</summary>
        public static string CARD_FILTER_EVENT_SPECIAL_EFFECT
        {
            // Display text for ordering by special effect in events.
            get { return GetStr( "CARD_FILTER_EVENT_SPECIAL_EFFECT", string.Empty ); }
        }


        /// <summary>モーダル表示用テキスト（絞り込みなし）</summary>
        public static string CARD_FILTER_MODAL_NONE
        {
            // Of the ten MODAL texts in this class, the first four mirror the display texts above.
            // The other six, from appeal skill to success-level increase, exist only in modal
            // form.
            get { return GetStr( "CARD_FILTER_MODAL_NONE", string.Empty ); }
        }


        /// <summary>モーダル表示用テキスト（次回アロウザル対象UR）</summary>
        public static string CARD_FILTER_MODAL_NEXT_AROUSAL_UR
        {
            // Modal text for the UR cards that are the next arousal target.
            get { return GetStr( "CARD_FILTER_MODAL_NEXT_AROUSAL_UR", string.Empty ); }
        }


        /// <summary>モーダル表示用テキスト（プロフィール順）</summary>
        public static string CARD_FILTER_MODAL_CHARA_PROFILE_ID
        {
            // Modal text for ordering by profile.
            get { return GetStr( "CARD_FILTER_MODAL_CHARA_PROFILE_ID", string.Empty ); }
        }


        /// <summary>モーダル表示用テキスト（イベントで発生する特殊効果のある順）</summary>
        public static string CARD_FILTER_MODAL_EVENT_SPECIAL_EFFECT
        {
            // Modal text for ordering by special effect in events.
            get { return GetStr( "CARD_FILTER_MODAL_EVENT_SPECIAL_EFFECT", string.Empty ); }
        }


        /// <summary>モーダル表示用テキスト（アピールスキル攻撃力順）</summary>
        public static string CARD_FILTER_MODAL_APPEAL_SKILL
        {
            // First of the six modal-only texts: ordering by appeal skill attack.
            get { return GetStr( "CARD_FILTER_MODAL_APPEAL_SKILL", string.Empty ); }
        }


        /// <summary>モーダル表示用テキスト（所持アイテム）</summary>
        public static string CARD_FILTER_MODAL_OWNED
        {
            // Modal text for items that are owned. NOT_OWNED is the counterpart for items that are
            // not owned.
            get { return GetStr( "CARD_FILTER_MODAL_OWNED", string.Empty ); }
        }


        /// <summary>モーダル表示用テキスト（未所持アイテム）</summary>
        public static string CARD_FILTER_MODAL_NOT_OWNED
        {
            // Modal text for items that are not owned.
            get { return GetStr( "CARD_FILTER_MODAL_NOT_OWNED", string.Empty ); }
        }


        /// <summary>モーダル表示用テキスト（相棒評価UP）</summary>
        public static string CARD_FILTER_MODAL_LIVE_GET_TRUST_UP
        {
            // Modal text for the partner evaluation increase.
            get { return GetStr( "CARD_FILTER_MODAL_LIVE_GET_TRUST_UP", string.Empty ); }
        }


        /// <summary>モーダル表示用テキスト（友情度UP）</summary>
        public static string CARD_FILTER_MODAL_MEMBER_GET_EXP_UP
        {
            // Modal text for the friendship increase.
            get { return GetStr( "CARD_FILTER_MODAL_MEMBER_GET_EXP_UP", string.Empty ); }
        }


        /// <summary>モーダル表示用テキスト（相棒成功レベルUP）</summary>
        public static string CARD_FILTER_MODAL_MEMBER_SUCCESS_RATIO_UP
        {
            // Modal text for the partner success-level increase, the last of the ten modal texts.
            get { return GetStr( "CARD_FILTER_MODAL_MEMBER_SUCCESS_RATIO_UP", string.Empty ); }
        }


        /// <summary>キャラカード絞り込みの対象なしの文言</summary>
        public static string FILTER_SCOUT_NO_CHARA
        {
            // Text for when the character card filter matches nothing. The getter does not count
            // the matches.
            get { return GetStr( "FILTER_SCOUT_NO_CHARA", string.Empty ); }
        }
    }


    /// <summary>
    /// 友達機能
    /// </summary>
    public partial class FRIEND
    {
        /// <summary>
        /// 友達機能
        /// </summary>
        public FRIEND()
        { }


        /// <summary>履歴情報欄の一覧に表示する無ログイン状態の文字列</summary>
        public static string LOGIN_BEFORE
        {
            // Text for the no-login state in the history list. The getter reads no login time.
            get { return GetStr( "LOGIN_BEFORE", string.Empty ); }
        }


        /// <summary>相棒一覧のプロフィールに表示する紹介文欄のタイトル</summary>
        public static string COMMENT_TITLE
        {
            // Title of the introduction field in the partner profile. LAST_LOGIN_TITLE is the
            // separate key for the last-login line.
            get { return GetStr( "COMMENT_TITLE", string.Empty ); }
        }


        /// <summary>相棒一覧のプロフィールに表示する最終ログイン文字列</summary>
        public static string LAST_LOGIN_TITLE
        {
            // Title of the last-login line in the profile.
            get { return GetStr( "LAST_LOGIN_TITLE", string.Empty ); }
        }


        /// <summary>友情度に登録されているユーザー詳細確認時の相棒ボタンのラベル</summary>
        public static string FRIEND_MEMBER_BTN_TEXT
        {
            // Label of the partner button in user details.
            get { return GetStr( "FRIEND_MEMBER_BTN_TEXT", string.Empty ); }
        }


        /// <summary>ユーザー詳細確認時の加入申請ボタンのラベル</summary>
        public static string FRIEND_REQUEST_BTN_TEXT
        {
            // Label of the join-request button in user details. FRIEND_REQUEST_BTN further down is
            // a different key with a nearly identical name.
            get { return GetStr( "FRIEND_REQUEST_BTN_TEXT", string.Empty ); }
        }


        /// <summary>友情度一覧一覧の承認ボタンのラベル</summary>
        public static string FRIEND_AGREEMENT_BTN_TEXT
        {
            // Label of the approve button. FRIEND_CANCEL_BTN_TEXT is the decline button and
            // FRIEND_APPLYING_BTN the request-pending state, each under its own key.
            get { return GetStr( "FRIEND_AGREEMENT_BTN_TEXT", string.Empty ); }
        }


        /// <summary>友情度一覧一覧の断るボタンのラベル</summary>
        public static string FRIEND_CANCEL_BTN_TEXT
        {
            // Label of the decline button.
            get { return GetStr( "FRIEND_CANCEL_BTN_TEXT", string.Empty ); }
        }


        /// <summary>友情度一覧一覧の申請中ボタンのラベル</summary>
        public static string FRIEND_APPLYING_BTN
        {
            // Label for the request-pending state.
            get { return GetStr( "FRIEND_APPLYING_BTN", string.Empty ); }
        }


        /// <summary>友達一覧画面の加入申請ボタンのラベル</summary>
        public static string FRIEND_APPLY_BTN
        {
            // Label of the join-request button on the friend list screen.
            get { return GetStr( "FRIEND_APPLY_BTN", string.Empty ); }
        }


        /// <summary>友達一覧画面の友情度一覧ボタンのラベル</summary>
        public static string FRIEND_LIST_BTN
        {
            // Label of the list button. FRIEND_SUCCES_BTN below has the same summary but its own
            // key.
            get { return GetStr( "FRIEND_LIST_BTN", string.Empty ); }
        }


        /// <summary>友達一覧画面の申請一覧ボタンのラベル</summary>
        public static string FRIEND_AGREEMENT_LIST_BTN
        {
            // Label of the request-list button.
            get { return GetStr( "FRIEND_AGREEMENT_LIST_BTN", string.Empty ); }
        }


        /// <summary>フレンドを誰にも送っていない時に挨拶を送ろうとした場合に送られる文字</summary>
        public static string FRIEND_NOT_SEND_FRIEND_MESSAGE
        {
            // Text for sending a greeting when no friend request has been sent to anyone.
            get { return GetStr( "FRIEND_NOT_SEND_FRIEND_MESSAGE", string.Empty ); }
        }


        /// <summary>友達枠左上ボタンのテキスト</summary>
        public static string FRIEND_SERCH_TITLE
        {
            // Text of the search button at the top left. FRIEND_SERCH_MESSAGE is the separate
            // display text for the same area.
            get { return GetStr( "FRIEND_SERCH_TITLE", string.Empty ); }
        }


        /// <summary>友達枠左上の検索文字列をされていない時の文字列</summary>
        public static string FRIEND_NON_INVITE_ID_MESSAGE
        {
            // The ID search has three texts: no input, as here; not found,
            // FRIEND_INVITE_ID_FAILED_MESSAGE; and found, FRIEND_SEND_SUCCES_MESSAGE. The getters
            // do not run the search.
            get { return GetStr( "FRIEND_NON_INVITE_ID_MESSAGE", string.Empty ); }
        }


        /// <summary>友達枠左上の検索に見つからなかった時の文字列</summary>
        public static string FRIEND_INVITE_ID_FAILED_MESSAGE
        {
            // Text for a search that found no user.
            get { return GetStr( "FRIEND_INVITE_ID_FAILED_MESSAGE", string.Empty ); }
        }


        /// <summary>友達枠左上の検索で見つかった時の文字列</summary>
        public static string FRIEND_SEND_SUCCES_MESSAGE
        {
            // Text for a search that found a user.
            get { return GetStr( "FRIEND_SEND_SUCCES_MESSAGE", string.Empty ); }
        }


        /// <summary>友達枠左上の表示テキスト</summary>
        public static string FRIEND_SERCH_MESSAGE
        {
            // Display text for the top-left search area.
            get { return GetStr( "FRIEND_SERCH_MESSAGE", string.Empty ); }
        }


        /// <summary>友達IDのコピーが成功した時に表示</summary>
        public static string FRIEND_CLIPBOARD_SUCCESS
        {
            // Text for a successful copy of the friend ID. FRIEND_ID_MESSAGE is a second
            // copy-success text for the invite ID, under its own key.
            get { return GetStr( "FRIEND_CLIPBOARD_SUCCESS", string.Empty ); }
        }


        /// <summary>招待IDコピー成功時に表示するメッセージ</summary>
        public static string FRIEND_ID_MESSAGE
        {
            // Text for a successful copy of the invite ID.
            get { return GetStr( "FRIEND_ID_MESSAGE", string.Empty ); }
        }


        /// <summary>検索結果時の送信時に表示するメッセージ</summary>
        public static string FRIEND_SEND_MESSAGE
        {
            // Text for sending from the search result.
            get { return GetStr( "FRIEND_SEND_MESSAGE", string.Empty ); }
        }


        /// <summary>相棒指定のリリース時に確認用に出すモーダル</summary>
        public static string FRIEND_RELEASE_MESSAGE
        {
            // First of four confirmation modal texts: releasing a partner, then cancelling,
            // accepting and rejecting a trade request. Each has its own key.
            get { return GetStr( "FRIEND_RELEASE_MESSAGE", string.Empty ); }
        }


        /// <summary>トレード相手申請リリース時に確認用に出すモーダル</summary>
        public static string FRIEND_CANCEL_MESSAGE
        {
            // Confirmation text for cancelling a trade request.
            get { return GetStr( "FRIEND_CANCEL_MESSAGE", string.Empty ); }
        }


        /// <summary>トレード申し込み主に申請を許可する際にでるモーダル</summary>
        public static string FRIEND_ACCEPT_MESSAGE
        {
            // Confirmation text for accepting a trade request.
            get { return GetStr( "FRIEND_ACCEPT_MESSAGE", string.Empty ); }
        }


        /// <summary>トレード申し込み主に申請の拒否を行う場合のモーダル</summary>
        public static string FRIEND_ACCEPT_RELEASE_MESSAGE
        {
            // Confirmation text for rejecting a trade request.
            get { return GetStr( "FRIEND_ACCEPT_RELEASE_MESSAGE", string.Empty ); }
        }


        /// <summary>友達一覧画面の友情度一覧ボタンのラベル</summary>
        public static string FRIEND_SUCCES_BTN
        {
            // Same summary as FRIEND_LIST_BTN, but it reads "FRIEND_SUCCES_BTN".
            get { return GetStr( "FRIEND_SUCCES_BTN", string.Empty ); }
        }

        /// <summary>申請取り消しボタン</summary>
        public static string FRIEND_APPLY_CANCEL
        {
            // Label of the button that withdraws a request.
            get { return GetStr( "FRIEND_APPLY_CANCEL", string.Empty ); }
        }

        /// <summary>友達一覧画面のリリースボタンのラベル</summary>
        public static string FRIEND_RELEASE_BTN
        {
            // Label of the release button on the friend list screen.
            get { return GetStr( "FRIEND_RELEASE_BTN", string.Empty ); }
        }

        /// <summary>友達一覧画面の申請ボタンのラベル（黄色）</summary>
        public static string FRIEND_REQUEST_BTN
        {
            // Yellow request button on the friend list screen. Its key is "FRIEND_REQUEST_BTN",
            // without the "_TEXT" suffix used by the user-details label.
            get { return GetStr( "FRIEND_REQUEST_BTN", string.Empty ); }
        }

        /// <summary>並び替え欄に表示するプレイ時間ラベル</summary>
        public static string FRIEND_SORT_PLAY_TIME
        {
            // Sort label for play time. The missing space after the opening brace does not change
            // the getter.
            get {return GetStr( "FRIEND_SORT_PLAY_TIME", string.Empty ); }
        }

        /// <summary>並び替え欄登録日時ラベル</summary>
        public static string FRIEND_SORT_REGIST_DATE
        {
            // Sort label for the registration date, the last text in FRIEND.
            get { return GetStr( "FRIEND_SORT_REGIST_DATE", string.Empty ); }
        }
    }
}
