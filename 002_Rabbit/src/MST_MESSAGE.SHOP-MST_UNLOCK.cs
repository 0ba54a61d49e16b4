/*
 * Maps message keys to display text for shop paid-place labels, sort labels, story screens, the
 * tutorial, user info, terms of use, the review dialog and unlock messages, grouped into nested
 * classes of MST_MESSAGE. Every value comes from GetStr, called with a key string and an empty
 * second argument; the text it returns is produced outside these classes. Property getters call
 * GetStr again on each read. The dictionaries in SHOP and MST_UNLOCK call it once per entry while
 * their class's static fields are initialized, and they keep those strings from then on. Callers
 * either read a property or index a dictionary with an APP_DEFINE enum value.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class MST_MESSAGE
{
	/**
	 * ショップ課金箇所
	 *
	 * 使用箇所
	 * STG40010_Presentbox.cs
	 */
    public partial class SHOP
    {
		/// <summary>
		/// Label for each paid place, keyed by APP_DEFINE.SHOP.PAID_PLACE. The collection
		/// initializer calls Add for each pair during SHOP's static initialization, so listing an
		/// enum member twice throws there and makes SHOP unusable. A paid place missing from this
		/// list makes the indexer throw KeyNotFoundException, so use TryGetValue where a place may
		/// be absent. The strings are captured once; if GetStr would later return other text for
		/// these keys, this table still holds the first result.
		/// </summary>
		public static readonly Dictionary<APP_DEFINE.SHOP.PAID_PLACE, string> PAID_PLACE = new Dictionary<APP_DEFINE.SHOP.PAID_PLACE, string>()
		{
			{ APP_DEFINE.SHOP.PAID_PLACE.SHOP, GetStr("PAID_PLACE_SHOP", "") },
			{ APP_DEFINE.SHOP.PAID_PLACE.MAIL, GetStr("PAID_PLACE_MAIL", "") },
			{ APP_DEFINE.SHOP.PAID_PLACE.CARD, GetStr("PAID_PLACE_CARD", "") },
			{ APP_DEFINE.SHOP.PAID_PLACE.LIFE, GetStr("PAID_PLACE_LIFE", "") },
			{ APP_DEFINE.SHOP.PAID_PLACE.CONTEST, GetStr("PAID_PLACE_CONTEST", "") },
			{ APP_DEFINE.SHOP.PAID_PLACE.MULTIPLE_CONTEST, GetStr("PAID_PLACE_MULTIPLE_CONTEST", "") },
			{ APP_DEFINE.SHOP.PAID_PLACE.LIVE, GetStr("PAID_PLACE_LIVE", "") },
			{ APP_DEFINE.SHOP.PAID_PLACE.MODEL_CHANGE, GetStr("PAID_PLACE_MODEL_CHANGE", "") },
			{ APP_DEFINE.SHOP.PAID_PLACE.EVENT_LIFE, GetStr("PAID_PLACE_EVENT_LIFE", "") },
			{ APP_DEFINE.SHOP.PAID_PLACE.MATERIAL_STORAGE, GetStr("PAID_PLACE_MATERIAL_STORAGE", "") },
			{ APP_DEFINE.SHOP.PAID_PLACE.ORNAMENT, GetStr("PAID_PLACE_ORNAMENT", "") },
			{ APP_DEFINE.SHOP.PAID_PLACE.RABBIT_NOTE, GetStr("PAID_PLACE_RABBIT_NOTE", "") },
			{ APP_DEFINE.SHOP.PAID_PLACE.EXPAND_CHARA_STORAGE, GetStr("PAID_PLACE_EXPAND_CHARA_STORAGE", "") },
			{ APP_DEFINE.SHOP.PAID_PLACE.HALL_EVENT_LIFE_RECOVER, GetStr("PAID_PLACE_HALL_EVENT_LIFE_RECOVER", "") },
			{ APP_DEFINE.SHOP.PAID_PLACE.SET_GACHA, GetStr("PAID_PLACE_SET_GACHA", "") },
		};
	}

	/**
	 * ソート並び順
	 *
	 * 使用箇所
	 * SORT_DEFINE.cs
	 */
	public class SORT
	{
		/// <summary>
		/// Heading and direction labels for the sort dialog. Like every getter in these classes,
		/// each read calls GetStr anew, so a caller that stores the returned string keeps the text
		/// GetStr gave at that moment.
		/// </summary>
		public static string SORT_TITLE { get { return GetStr("SORT_TITLE", ""); } }
		public static string SORT_UP { get { return GetStr("SORT_UP", ""); } }
		/// <summary>
		/// SORT_UP and SORT_DOWN read separate keys, so each direction's label can be changed on
		/// its own.
		/// </summary>
		public static string SORT_DOWN { get { return GetStr("SORT_DOWN", ""); } }

		// カード一覧ソート
		public static string CARD_SORT_ID { get { return GetStr("CARD_SORT_ID", ""); } }
		/// <summary>
		/// In SORT, the key strings equal the property names, for example CARD_SORT_RARE reads
		/// "CARD_SORT_RARE". Renaming a property alone therefore leaves the key it looks up
		/// unchanged.
		/// </summary>
		public static string CARD_SORT_RARE { get { return GetStr("CARD_SORT_RARE", ""); } }
		public static string CARD_SORT_LEVEL { get { return GetStr("CARD_SORT_LEVEL", ""); } }
		public static string CARD_SORT_TRUST { get { return GetStr("CARD_SORT_TRUST", ""); } }
		public static string CARD_SORT_NEW { get { return GetStr("CARD_SORT_NEW", ""); } }
		public static string CARD_SORT_ATTRIBUTE { get { return GetStr("CARD_SORT_ATTRIBUTE", ""); } }
		public static string CARD_SORT_AROUSAL_COUNT { get { return GetStr("CARD_SORT_AROUSAL_COUNT", ""); } }
		public static string CARD_SORT_SCOUT_POINT { get { return GetStr("CARD_SORT_SCOUT_POINT", ""); } }
		public static string CARD_SORT_STORAGE_INSERT { get { return GetStr("CARD_SORT_STORAGE_INSERT", ""); } }
		/// <summary>
		/// Reads its own key, separate from CARD_SORT_ATTRIBUTE above, so the two criteria can
		/// carry different labels.
		/// </summary>
		public static string CARD_SORT_ATTRIBUTE_TOTAL_VALUE { get { return GetStr("CARD_SORT_ATTRIBUTE_TOTAL_VALUE", ""); } }

		/// <summary>
		/// The CARD_SORT_PRIORITY_ labels (NONE, DECK, OSIMEN) form a separate group from the sort
		/// criteria above, and each reads its own key.
		/// </summary>
		public static string CARD_SORT_PRIORITY_NONE { get { return GetStr("CARD_SORT_PRIORITY_NONE", ""); } }
		public static string CARD_SORT_PRIORITY_DECK { get { return GetStr("CARD_SORT_PRIORITY_DECK", ""); } }
		public static string CARD_SORT_PRIORITY_OSIMEN { get { return GetStr("CARD_SORT_PRIORITY_OSIMEN", ""); } }
	}

	/**
	 * ストーリー全般
	 *
	 * 使用箇所
	 * StoryDefine.cs
	 * 211910_storyTopScreenWindow.cs
	 * 211920_storyPartSelectScreenCtrl.cs
	 */
	public class STORY
	{
		/// <summary>
		/// Most STORY keys add a STORY_ prefix that the property name lacks, for example
		/// DOWN_LOAD_ERROR_MESSAGE reads "STORY_DOWN_LOAD_ERROR_MESSAGE" and STORY_END reads
		/// "STORY_STORY_END". SHIORI, SHIORI_CHECK, STORY_LIVE_SELECT, EVENT_STORY_MODAL_TEXT,
		/// GO_EVENT_BUTTON and SCENARIO_LIVE_CONNECTION_MULTIPLE_TEXT instead read keys equal to
		/// their names. Check which form a neighbour uses before copying its key.
		/// </summary>
		public static string DOWN_LOAD_ERROR_MESSAGE { get { return GetStr("STORY_DOWN_LOAD_ERROR_MESSAGE", ""); } }
		/// <summary>
		/// Reads its own key, separate from DOWN_LOAD_ERROR_MESSAGE, so each error case has its own
		/// message entry.
		/// </summary>
		public static string CPK_LOAD_ERROR_MESSAGE { get { return GetStr("STORY_CPK_LOAD_ERROR_MESSAGE", ""); } }
		public static string END_ADVENTUR_MESSAGE { get { return GetStr("STORY_END_ADVENTUR_MESSAGE", ""); } }

		// ストーリー部分
		public static string PART_NO { get { return GetStr("STORY_PART_NO", ""); } }

		// ストーリータイトル
		public static string CHAPTER_NO { get { return GetStr("STORY_CHAPTER_NO", ""); } }

		// ストーリータイトル
		public static string THE_CHAPTER_NO { get { return GetStr("STORY_THE_CHAPTER_NO", ""); } }

		// ストーリータイトル
		public static string STORY_NO { get { return GetStr("STORY_STORY_NO", ""); } }

		// ストーリータイトル
		public static string THE_STORY_NO { get { return GetStr("STORY_THE_STORY_NO", ""); } }

		// サイド
		public static string SIDE_STORY_NO { get { return GetStr("STORY_SIDE_STORY_NO", ""); } }
		/// <summary>
		/// Pairs with SIDE_STORY_NO above; each reads its own STORY_-prefixed key, and nothing here
		/// combines the two.
		/// </summary>
		public static string SIDE_STORY_TITLE { get { return GetStr("STORY_SIDE_STORY_TITLE", ""); } }

		// 完」
		public static string STORY_END { get { return GetStr("STORY_STORY_END", ""); } }

		// 特別書き下ろし
		public static string SPECIAL_STORY { get { return GetStr("STORY_SPECIAL_STORY", ""); } }

		// ○○ライブを遊ぶと解放
		public static string MOVE_EVENT_LIVE { get { return GetStr("STORY_MOVE_EVENT_LIVE", ""); } }

		// 解放方法
		public static string UNLOCK_BUTTON { get { return GetStr("STORY_UNLOCK_BUTTON", ""); } }

		// 解放する
		public static string UNLOCK { get { return GetStr("STORY_UNLOCK", ""); } }

		// シナリオライブを開始しますか？
		public static string SCENARIO_LIVE_START { get { return GetStr("STORY_SCENARIO_LIVE_START", ""); } }

		// スキップ
		public static string SKIP { get { return GetStr("STORY_SKIP", ""); } }

		// 読む
		public static string READ { get { return GetStr("STORY_READ", ""); } }

		// ストーリーを読む
		public static string READ_STORY { get { return GetStr("STORY_READ_STORY", ""); } }

		// シナリオライブを見ると解放
		public static string SCENARIO_LIVE_CONNENCTION_TEXT { get { return GetStr("STORY_SCENARIO_LIVE_CONNENCTION_TEXT", ""); } }

		// ○○のシナリオライブを見ると解放
		public static string SCENARIO_LIVE_CONNECTION_MULTIPLE_TEXT { get { return GetStr("SCENARIO_LIVE_CONNECTION_MULTIPLE_TEXT", ""); } }

		// ストーリーを解放する
		public static string UNLOCK_STORY_ITEM_TEXT { get { return GetStr("STORY_UNLOCK_STORY_ITEM_TEXT", ""); } }

		// part解放条件
		public static string RELEASE_PART_CONTENT { get { return GetStr("STORY_RELEASE_PART_CONTENT", ""); } }

		// 解放確認
		public static string GET_UNLOCK_ITEM_CHECK { get { return GetStr("STORY_GET_UNLOCK_ITEM_CHECK", ""); } }

		// シナリオライブを見て解放
		public static string SCENARIO_UNLOCK_ITEM_CHECK_TITLE { get { return GetStr("STORY_SCENARIO_UNLOCK_ITEM_CHECK_TITLE", ""); } }

		// 解放内容の変更は不可能
		public static string STORY_UNLOCK_ITEM_CHECK_ATTENTION { get { return GetStr("STORY_STORY_UNLOCK_ITEM_CHECK_ATTENTION", ""); } }

		// カード
		public static string STORY_UNLOCK_REWARD_CARD_TEXT { get { return GetStr("STORY_STORY_UNLOCK_REWARD_CARD_TEXT", ""); } }

		// チケット
		public static string STORY_UNLOCK_REWARD_ITEM_TEXT { get { return GetStr("STORY_STORY_UNLOCK_REWARD_ITEM_TEXT", ""); } }

		// で解放
		public static string STORY_UNLOCK_BY_SCENARIO_LIVE { get { return GetStr("STORY_UNLOCK_BY_SCENARIO_LIVE", ""); } }

		// で解放(解放した場合)
		public static string STORY_UNLOCK { get { return GetStr("STORY_UNLOCK_STORY", ""); } }

		// スキップしますか
		public static string MOVIE_SKIP_CHECK { get { return GetStr("STORY_MOVIE_SKIP_CHECK", ""); } }

		// ムービーをスキップしますか
		public static string ENDING_SKIP_CHECK { get { return GetStr("STORY_ENDING_SKIP_CHECK", ""); } }

		// セットの変更は不可能
		public static string PART_CHANGE_TITLE { get { return GetStr("STORY_PART_CHANGE_TITLE", ""); } }

		// タイトルの通り
		public static string PART_RELEASE_TITLE { get { return GetStr("STORY_PART_RELEASE_TITLE", ""); } }

		// しおり
		public static string SHIORI { get { return GetStr("SHIORI", ""); } }

		// の続きから読む\nストーリーを始めから読む
		public static string SHIORI_CHECK { get { return GetStr("SHIORI_CHECK", ""); } }

		// シナリオストーリー側のシナリオライブ選択目画面
		public static string STORY_LIVE_SELECT { get { return GetStr("STORY_LIVE_SELECT", ""); } }

		// イベントストーリー用
		public static string EVENT_STORY_MODAL_TEXT { get { return GetStr("EVENT_STORY_MODAL_TEXT", ""); } }

		// イベントページ押下用
		public static string GO_EVENT_BUTTON { get { return GetStr("GO_EVENT_BUTTON", ""); } }

		// メインストーリー
		public static string MAIN { get { return GetStr("STORY_MAIN", ""); } }

		// 特別書き下ろし
		public static string SPECIAL { get { return GetStr("STORY_SPECIAL", ""); } }

		// イベントストーリー
		public static string EVENT { get { return GetStr("STORY_EVENT", ""); } }

		// メインストーリーの未解放パート50見読みですのストーリー\nの11話を読むと開放されます
		// 解放方法のTextと連結して使います
		public static string STORY_UNRELEASED_PART_FORMAT { get { return GetStr("STORY_UNRELEASED_PART_FORMAT", ""); } }

		// 先頭から読む
		public static string START_READ { get { return GetStr("STORY_START_READ", ""); } }
	}

	/**
	 * チュートリアル
	 *
	 * 使用箇所
	 * TutorialDefine.cs
	 * 220111_charaSelect.cs
	 * 220112_userNameInput.cs
	 */
	public class TUTORIAL
	{
		/// <summary>
		/// TUTORIAL keys equal the property names and carry no class prefix. For example,
		/// STORY_CHAPTER_SELECT_SUB_TUTORIAL_TEXT_1 below starts with STORY_ yet belongs to this
		/// class, so a key's prefix does not show which class reads it.
		/// </summary>
		public static string CHARA_SELECT_MESSAGE { get { return GetStr("CHARA_SELECT_MESSAGE", ""); } }
		public static string USER_DECK_NAME { get { return GetStr("USER_DECK_NAME", ""); } }
		public static string CHARA_SELECT { get { return GetStr("CHARA_SELECT", ""); } }
		public static string CALIBRATION_MESSAGE { get { return GetStr("CALIBRATION_MESSAGE", ""); } }
		/// <summary>
		/// The conversation is split into numbered keys (_1, _2). Each part is read on its own, and
		/// joining or sequencing them is left to the caller.
		/// </summary>
		public static string CHARA_SELECT_TALK_1 { get { return GetStr("CHARA_SELECT_TALK_1", ""); } }
		public static string CHARA_SELECT_TALK_2 { get { return GetStr("CHARA_SELECT_TALK_2", ""); } }
		public static string TUNING_START { get { return GetStr("TUNING_START", ""); } }
		public static string TUNING_END { get { return GetStr("TUNING_END", ""); } }
		/// <summary>
		/// Two numbered pre-live lines, each read through its own key, like the CHARA_SELECT_TALK
		/// pair.
		/// </summary>
		public static string LIVE_PRE_TALK_1 { get { return GetStr("LIVE_PRE_TALK_1", ""); } }
		public static string LIVE_PRE_TALK_2 { get { return GetStr("LIVE_PRE_TALK_2", ""); } }
		/// <summary>
		/// Give-up and retry labels read separate keys, so each choice can show its own text.
		/// </summary>
		public static string LIVE_GIVE_UP { get { return GetStr("LIVE_GIVE_UP", ""); } }
		public static string LIVE_RETRY { get { return GetStr("LIVE_RETRY", ""); } }
		/// <summary>
		/// Two numbered result texts, each fetched separately; this class does not join them.
		/// </summary>
		public static string LIVE_RESULT_1 { get { return GetStr("LIVE_RESULT_1", ""); } }
		public static string LIVE_RESULT_2 { get { return GetStr("LIVE_RESULT_2", ""); } }
		/// <summary>
		/// The clear dialogue comes in two numbered parts, followed by the reward message, and each
		/// reads its own key.
		/// </summary>
		public static string CLEAR_TALK_1 { get { return GetStr("CLEAR_TALK_1", ""); } }
		public static string CLEAR_TALK_2 { get { return GetStr("CLEAR_TALK_2", ""); } }
		public static string CLEAR_REWARD_MESSAGE { get { return GetStr("CLEAR_REWARD_MESSAGE", ""); } }
		public static string SELECT_SD_CHARA { get { return GetStr("SELECT_SD_CHARA", ""); } }
		public static string REOPEN_LIVE { get { return GetStr("REOPEN_LIVE", ""); } }
		/// <summary>
		/// Warning shown for an empty name, next to the title and note texts of the name-input
		/// screen. This class only returns the strings; checking the input happens elsewhere.
		/// </summary>
		public static string NO_NAME_INPUT_WARNING { get { return GetStr("NO_NAME_INPUT_WARNING", ""); } }
		public static string NAME_INPUT_TITLE { get { return GetStr("NAME_INPUT_TITLE", ""); } }
		public static string NAME_INPUT_NOTE { get { return GetStr("NAME_INPUT_NOTE", ""); } }
		/// <summary>
		/// USER_FIRST_NAME and USER_LAST_NAME_EXSAMPLE read keys spelled exactly as the names, so a
		/// corrected property name would still need the old key string.
		/// </summary>
		public static string USER_FIRST_NAME { get { return GetStr("USER_FIRST_NAME", ""); } }
		public static string USER_LAST_NAME_EXSAMPLE { get { return GetStr("USER_LAST_NAME_EXSAMPLE", ""); } }
		public static string HOME_PINS_SUB_TUTORIAL_TEXT { get { return GetStr("HOME_PINS_SUB_TUTORIAL_TEXT", ""); } }
		public static string LIVE_DECK_SELECT_SUB_TUTORIAL_TEXT { get { return GetStr("LIVE_DECK_SELECT_SUB_TUTORIAL_TEXT", ""); } }

		/// <summary>
		/// Sub-tutorial texts for chapter selection (two numbered keys) and part selection (three
		/// numbered keys). Each is read separately, and the count per screen is set only by how
		/// many properties exist here.
		/// </summary>
		public static string STORY_CHAPTER_SELECT_SUB_TUTORIAL_TEXT_1 { get { return GetStr("STORY_CHAPTER_SELECT_SUB_TUTORIAL_TEXT_1", ""); } }
		public static string STORY_CHAPTER_SELECT_SUB_TUTORIAL_TEXT_2 { get { return GetStr("STORY_CHAPTER_SELECT_SUB_TUTORIAL_TEXT_2", ""); } }
		public static string STORY_PART_SELECT_SUB_TUTORIAL_TEXT_1 { get { return GetStr("STORY_PART_SELECT_SUB_TUTORIAL_TEXT_1", ""); } }
		public static string STORY_PART_SELECT_SUB_TUTORIAL_TEXT_2 { get { return GetStr("STORY_PART_SELECT_SUB_TUTORIAL_TEXT_2", ""); } }
		public static string STORY_PART_SELECT_SUB_TUTORIAL_TEXT_3 { get { return GetStr("STORY_PART_SELECT_SUB_TUTORIAL_TEXT_3", ""); } }
	}

	/**
	 * ユーザー情報
	 *
	 * 使用箇所
	 * DataManagerUser.cs
	 * DIALOG_PosesOption.cs
	 * GrowScreenController.cs
	 * 201357_roomChangeScreenCtrl.cs
	 * 201250_roomEditScreenCtrl.cs
	 * 360010_userdataScreenCtrl.cs
	 * 720080_huntingMapScreenCtrl.cs
	 * SQ02_SceneMain.cs
	 * SQD10_SceneLive.cs
	 */
	public class USER
	{
		// レベル/EXPの表示
		public static string USER_MAX_LEVEL_TEXT { get { return GetStr("USER_MAX_LEVEL_TEXT", ""); } }

		/// <summary>
		/// In USER, the USER_ prefix is already part of each property name, and the key equals the
		/// name, so no prefix is added in front of the key.
		/// </summary>
		public static string USER_LIFE_CURE_TIME { get { return GetStr("USER_LIFE_CURE_TIME", ""); } }
		public static string USER_NAME { get { return GetStr("USER_NAME", ""); } }
		public static string USER_RANK { get { return GetStr("USER_RANK", ""); } }
		public static string USER_CURRENT_EXP { get { return GetStr("USER_CURRENT_EXP", ""); } }
		public static string USER_NEXT_EXP { get { return GetStr("USER_NEXT_EXP", ""); } }
	}

	/**
	 * 利用規約
	 */
	public class USER_TERM
	{
		// OS別
		public static string TERM_IOS { get { return GetStr("USER_TERM_IOS", ""); } }
		/// <summary>
		/// The first USER_TERM block reads keys with a USER_TERM_ prefix in front of the property
		/// name, for example TERM_ANDROID reads "USER_TERM_ANDROID". The later members read keys
		/// equal to their own names.
		/// </summary>
		public static string TERM_ANDROID { get { return GetStr("USER_TERM_ANDROID", ""); } }
		public static string COPYRIGHT { get { return GetStr("USER_TERM_COPYRIGHT", ""); } }
		public static string AGREEMENT { get { return GetStr("USER_TERM_AGREEMENT", ""); } }
		public static string DISAGREE { get { return GetStr("USER_TERM_DISAGREE", ""); } }
		/// <summary>
		/// ASCT and ASCT_2 read "USER_TERM_ASCT" and "USER_TERM_ASCT_2". These are distinct from
		/// ASCT_IOS and ASCT_ANDROID below, which read unprefixed keys, so the two sets are not
		/// interchangeable.
		/// </summary>
		public static string ASCT { get { return GetStr("USER_TERM_ASCT", ""); } }
		public static string ASCT_2 { get { return GetStr("USER_TERM_ASCT_2", ""); } }
		public static string SETTLEMENT { get { return GetStr("USER_TERM_SETTLEMENT", ""); } }

		/// <summary>
		/// Platform-specific inquiry entries. Nothing here checks the running platform, so the
		/// caller chooses between the iOS and Android property.
		/// </summary>
		public static string INQUIRY_IOS_URL { get { return GetStr("INQUIRY_IOS_URL", ""); } }
		public static string INQUIRY_ANDROID_URL { get { return GetStr("INQUIRY_ANDROID_URL", ""); } }

		/// <summary>
		/// Terms and settlement texts per platform, one key each; as with the inquiry entries, the
		/// caller chooses the platform variant.
		/// </summary>
		public static string USER_TERMS_IOS_TEXT { get { return GetStr("USER_TERMS_IOS_TEXT", ""); } }
		public static string USER_TERMS_ANDROID_TEXT { get { return GetStr("USER_TERMS_ANDROID_TEXT", ""); } }
		public static string SETTLEMENT_IOS_TEXT { get { return GetStr("SETTLEMENT_IOS_TEXT", ""); } }
		public static string SETTLEMENT_ANDROID_TEXT { get { return GetStr("SETTLEMENT_ANDROID_TEXT", ""); } }

		public static string COPY_RIGHT { get { return GetStr("COPY_RIGHT", ""); } }
		public static string ASCT_IOS { get { return GetStr("ASCT_IOS", ""); } }
		public static string ASCT_ANDROID { get { return GetStr("ASCT_ANDROID", ""); } }

		//**********************************
		// 利用規約モーダル表記

		// →を読め
		public static string PAYING_ATTENTION { get { return GetStr("USER_TERM_PAYING_ATTENTION", ""); } }

		// プライバシーポリシー
		public static string PRIVACY_POLICY { get { return GetStr("PRIVACY_POLICY", ""); } }

		// リンク先URL
		public static string PRIVACY_POLICY_IOS { get { return GetStr("PRIVACY_POLICY_IOS", ""); } }
		/// <summary>
		/// Paired with PRIVACY_POLICY_IOS above; the caller chooses which platform's entry to show.
		/// </summary>
		public static string PRIVACY_POLICY_ANDROID { get { return GetStr("PRIVACY_POLICY_ANDROID", ""); } }

		// 利用規約・プライバシーポリシー
		public static string TERMS_PRIVACY_POLICY_MODAL_MESSAGE { get { return GetStr("TERMS_PRIVACY_POLICY_MODAL_MESSAGE", ""); } }

		// 利用規約
		public static string TERMS_TITLE { get { return GetStr("TERMS_TITLE", ""); } }

		// プライバシーポリシー
		public static string PRIVACY_POLICY_TITLE { get { return GetStr("PRIVACY_POLICY_TITLE", ""); } }

		// 最新の利用規約・プライバシーポリシーを読んで承認してください
		public static string UPDATE_TERMS_PRIVACY_POLICY { get { return GetStr("UPDATE_TERMS_PRIVACY_POLICY", ""); } }

		// 最新の利用規約・プライバシーポリシーを読んで承認してください
		public static string UPDATE_TERMS_PRIVACY_POLICY_AND { get { return GetStr("UPDATE_TERMS_PRIVACY_POLICY_AND", ""); } }

		//タイトルの利用規約モーダル欄に「本ゲーム上で表示されたことに同意したとみなします」
		public static string USER_TERM_PANEL_NOTICE { get { return GetStr("USER_TERM_PANEL_NOTICE", ""); } }
	}

	/**
	 * レビューダイアログ
	 *
	 * 使用箇所
	 * GrowScreenController.cs
	 * 201250_roomEditScreenCtrl.cs
	 */
	public class REVIEW
	{
		/// <summary>
		/// The first two REVIEW keys equal their property names. The rest add a REVIEW_ prefix, so
		/// NEXT_TO_STORE reads "REVIEW_NEXT_TO_STORE" and REVIEW_NAVIGATION reads
		/// "REVIEW_REVIEW_NAVIGATION".
		/// </summary>
		public static string REVIEW_INDUCTION_TEXT { get { return GetStr("REVIEW_INDUCTION_TEXT", ""); } }
		public static string REVIEW_INDUCTION_TEXT_RECEIVED { get { return GetStr("REVIEW_INDUCTION_TEXT_RECEIVED", ""); } }
		public static string NEXT_TO_STORE { get { return GetStr("REVIEW_NEXT_TO_STORE", ""); } }
		/// <summary>
		/// The key repeats the property spelling after the prefix, giving "REVIEW_REVIE_DONE" here
		/// and "REVIEW_REVIE_CANCLE" below. Renaming the property must keep these key strings.
		/// </summary>
		public static string REVIE_DONE { get { return GetStr("REVIEW_REVIE_DONE", ""); } }
		public static string REVIE_CANCLE { get { return GetStr("REVIEW_REVIE_CANCLE", ""); } }
		public static string REVIEW_NAVIGATION { get { return GetStr("REVIEW_REVIEW_NAVIGATION", ""); } }
		/// <summary>
		/// Reads "REVIEW_REVIEW_CLOSE", following the same prefixed pattern as REVIEW_NAVIGATION.
		/// </summary>
		public static string REVIEW_CLOSE { get { return GetStr("REVIEW_REVIEW_CLOSE", ""); } }
	}

	/**
	 * 解放メッセージアンロックマスタ
	 */
	public partial class MST_UNLOCK
	{
		// 解放されるMST登録名
		public static string STORY { get { return GetStr("UNLOCK_STORY", ""); } }
		/// <summary>
		/// These unlock-target names read UNLOCK_-prefixed keys, for example LIVE reads
		/// "UNLOCK_LIVE".
		/// </summary>
		public static string LIVE { get { return GetStr("UNLOCK_LIVE", ""); } }
		public static string DAILY_EVENT { get { return GetStr("UNLOCK_DAILY_EVENT", ""); } }
		public static string CHARA_AROUSAL { get { return GetStr("UNLOCK_CHARA_AROUSAL", ""); } }
		/// <summary>
		/// Reads "UNLOCK_STORY_CLEAR", a different key from the STORY_CLEAR condition entry
		/// ("UNLOCK_CONDITION_STORY_CLEAR") in the table below. Unlike these getters, the four
		/// dictionaries below run Add for each pair during MST_UNLOCK's static initialization. A
		/// duplicate enum key in any of them throws there, and then every static member of
		/// MST_UNLOCK, these getters included, fails with a type initialization error.
		/// </summary>
		public static string STORY_CLEAR { get { return GetStr("UNLOCK_STORY_CLEAR", ""); } }

		// 条件メッセージ
		public static readonly Dictionary<APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE, string> CONDITIONS_TYPE_MESSAGE_FORMAT = new Dictionary<APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE, string>()
		{
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.NONE, GetStr("UNLOCK_CONDITION_NONE", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.API, GetStr("UNLOCK_CONDITION_API", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.RANK, GetStr("UNLOCK_CONDITION_RANK", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.STORY_CLEAR, GetStr("UNLOCK_CONDITION_STORY_CLEAR", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.SCENARIO_LIVE, GetStr("UNLOCK_CONDITION_SCENARIO_LIVE", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.EVENT_ITEM, GetStr("UNLOCK_CONDITION_EVENT_ITEM", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.ITEM_SUM, GetStr("UNLOCK_CONDITION_ITEM_SUM", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_CLEAR, GetStr("UNLOCK_CONDITION_LIVE_CLEAR", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_CLEAR_COUNT, GetStr("UNLOCK_CONDITION_LIVE_CLEAR_COUNT", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_FULL_COMBO, GetStr("UNLOCK_CONDITION_LIVE_FULL_COMBO", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_PERFECT_COMBO, GetStr("UNLOCK_CONDITION_LIVE_PERFECT_COMBO", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_GRADE, GetStr("UNLOCK_CONDITION_LIVE_GRADE", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_MISS_COUNT, GetStr("UNLOCK_CONDITION_LIVE_MISS_COUNT", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_COMBO, GetStr("UNLOCK_CONDITION_LIVE_COMBO", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_PERFECT_COUNT, GetStr("UNLOCK_CONDITION_LIVE_PERFECT_COUNT", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_PLAY_COUNT, GetStr("UNLOCK_CONDITION_LIVE_PLAY_COUNT", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_SCORE, GetStr("UNLOCK_CONDITION_LIVE_SCORE", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_CHARA_INCLUDE, GetStr("UNLOCK_CONDITION_LIVE_CHARA_INCLUDE", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_CHARA_EXCLUDE, GetStr("UNLOCK_CONDITION_LIVE_CHARA_EXCLUDE", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_TEAM_INCLUDE, GetStr("UNLOCK_CONDITION_LIVE_TEAM_INCLUDE", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_TEAM_EXCLUDE, GetStr("UNLOCK_CONDITION_LIVE_TEAM_EXCLUDE", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_DECK_LEVEL, GetStr("UNLOCK_CONDITION_LIVE_DECK_LEVEL", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_DECK_TRUST, GetStr("UNLOCK_CONDITION_LIVE_DECK_TRUST", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.STYLE_LV, GetStr("UNLOCK_CONDITION_STYLE_LV", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.STYLE_AROUSAL, GetStr("UNLOCK_CONDITION_STYLE_AROUSAL", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.STYLE_OVER_LIMIT, GetStr("UNLOCK_CONDITION_STYLE_OVER_LIMIT", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.STYLE_TRUST, GetStr("UNLOCK_CONDITION_STYLE_TRUST", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.TEAM_CHARA_COUNT, GetStr("UNLOCK_CONDITION_CHARA_COUNT_IN_TEAM_FORMAT", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_CHARACTER, GetStr("UNLOCK_CONDITION_LIVE_CHARA_INCLUDE_ATTENTION", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_TEAM, GetStr("UNLOCK_CONDITION_LIVE_TEAM_INCLUDE_ATTENTION", "") },
			{ APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.NO_USE_ASSIST_ITEM, GetStr("UNLOCK_CONDITION_LIVE_NO_USE_ASSIST_ITEM", "") },
		};
		/// <summary>
		/// The table above holds every condition type. It is filled once at type
		/// initialization, so its texts can differ from those read later through the getters that
		/// use the same keys, such as CHARA_COUNT_IN_TEAM_FORMAT.
		/// </summary>
		public static string GetConditionTypeMessageFormat(APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE conditionType) => CONDITIONS_TYPE_MESSAGE_FORMAT[conditionType];

		// スキルを適用できる範囲[メインレーンのみ]
		// スキルを適用できる範囲[全レーン]
		public static readonly Dictionary<APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE, string> SKILL_APPLY_TYPE_MESSAGE_FORMAT = new Dictionary<APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE, string>()
		{
			{ APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE.MAIN_ONLY, GetStr("UNLOCK_SKILL_APPLY_RANGE_MAIN_ONLY", "") },
			{ APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE.ALL_LANE, GetStr("UNLOCK_SKILL_APPLY_RANGE_ALL", "") },
		};

		// 補助アイテムの使用方法 [使用禁止]
		public static readonly Dictionary<APP_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE, string> ASSIST_USE_TYPE_MESSAGE_FORMAT = new Dictionary<APP_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE, string>()
		{
			{ APP_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE.USE_ALLOWED, GetStr("UNLOCK_ASSIST_USE_USE_ALLOWED", "") },
			{ APP_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE.USE_PROHIBITED, GetStr("UNLOCK_ASSIST_USE_USE_PROHIBITED", "") },
		};

		// 共通TEXT　注意してください
		// スキルを適用できる範囲[メインレーンのみ]
		// スキルを適用できる範囲[全レーン]
		public static readonly Dictionary<APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE, string> SKILL_APPLY_TYPE_ATTENTION_FORMAT = new Dictionary<APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE, string>()
		{
			{ APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE.MAIN_ONLY, GetStr("UNLOCK_SKILL_APPLY_RANGE_MAIN_ONLY_ATTENTION", "") },
			{ APP_DEFINE.MST_UNLOCK.SKILL_APPLY_TYPE.ALL_LANE, GetStr("UNLOCK_SKILL_APPLY_RANGE_ALL_ATTENTION", "") },
		};

		// 条件を達成している
		// 条件を達成していない箇所　フォーマットあり
		public static string CHARA_COUNT_IN_TEAM_FORMAT { get { return GetStr("UNLOCK_CONDITION_CHARA_COUNT_IN_TEAM_FORMAT", ""); } }

		// 条件を達成できない可能性があります
		// チーム編集での条件を確認するのみの場合表示(現在のチーム構成で条件を満たしていない場合)　フォーマットあり
		public static string LIVE_CHARA_INCLUDE_ATTENTION { get { return GetStr("UNLOCK_CONDITION_LIVE_CHARA_INCLUDE_ATTENTION", ""); } }

		// 条件を達成できません
		// チーム編集での条件を確認するのみの場合表示(現在のチーム構成で条件を満たしていない場合)
		public static string LIVE_TEAM_INCLUDE_ATTENTION { get { return GetStr("UNLOCK_CONDITION_LIVE_TEAM_INCLUDE_ATTENTION", ""); } }

		// 条件を達成していない
		// 条件を達成していない箇所　フォーマットなし
		public static string LIVE_NO_USE_ASSIST_ITEM { get { return GetStr("UNLOCK_CONDITION_LIVE_NO_USE_ASSIST_ITEM", ""); } }

		// ライブへ進む
		// ライブ開始ボタン
		public static string UNLOCK_CHECK_LIVE_BUTTON { get { return GetStr("UNLOCK_CHECK_LIVE_BUTTON", ""); } }

		// ストーリーを読む
		// ストーリー開始ボタン
		public static string UNLOCK_CHECK_STORY_BUTTON { get { return GetStr("UNLOCK_CHECK_STORY_BUTTON", ""); } }

		// ランクが達していない文章
		public static string UNLOCK_CHECK_RANK_TEXT { get { return GetStr("UNLOCK_CHECK_RANK_TEXT", ""); } }

		// ステージ解放条件が未達成
		public static string UNLOCK_CHECK_STAGE_TEXT { get { return GetStr("UNLOCK_CHECK_STAGE_TEXT", ""); } }

		// ステージ解放に必要なストーリーの解放ができていない
		public static string UNLOCK_CHECK_STORY_TEXT { get { return GetStr("UNLOCK_CHECK_STORY_TEXT", ""); } }

		// チャレンジ内容
		// 詳細のタイトル
		public static string DETAIL_TITLE { get { return GetStr("DETAIL_TITLE", ""); } }

		// チェック対象/シナリオ名
		/// チェック対象/シナリオ名タイトル
		/// チェック対象/シナリオ名　ライブであればストーリー名/シナリオ名、それ以外であればチェック対象を採用
		public static string LIVE_NAME_TITLE { get { return GetStr("LIVE_NAME_TITLE", ""); } }

		// 難易度
		public static string DIFFICULTY_TITLE { get { return GetStr("DIFFICULTY_TITLE", ""); } }

		// 達成条件
		// 達成条件タイトル
		public static string DETAIL_CONDISION_TITLE { get { return GetStr("DETAIL_CONDISION_TITLE", ""); } }

		// ライブ条件
		public static string LIVE_CONDITION_TITLE { get { return GetStr("LIVE_CONDITION_TITLE", ""); } }
	}
}
