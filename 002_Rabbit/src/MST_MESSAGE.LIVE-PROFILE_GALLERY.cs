public static partial class MST_MESSAGE
{
	public partial class LIVE
	{
		/// <summary>
		/// Each property in these classes is a read-only wrapper. Its getter passes one fixed key
		/// and string.Empty to MST_MESSAGE.GetStr and returns that call's result unchanged. Nothing
		/// is cached, so every read makes a fresh call and reflects whatever GetStr yields at that
		/// moment.
		/// </summary>
		public static string DEFAULT_ASSIST_DESCRIPTION
		{
			get
			{
				// The key is a bare string literal, not derived from the property name or the
				// enclosing class. Renaming the property leaves the lookup untouched, while
				// editing the literal changes which entry is read.
				return MST_MESSAGE.GetStr("DEFAULT_ASSIST_DESCRIPTION", string.Empty);
			}
		}

		/// <summary>
		/// Lookup keys are not qualified by the nested class name. Every class here hands its
		/// literal straight to the same GetStr, so a literal used in LIVE and again in MAIL or
		/// OPTION would resolve to one shared entry.
		/// </summary>
		public static string ASSIST_ERROR
		{
			get
			{
				return MST_MESSAGE.GetStr("ASSIST_ERROR", string.Empty);
			}
		}

		/// <summary>
		/// CENTER_SKILL, SUPPORT and SUPPORT_CENTER_SKILL_WARNING further down are independent
		/// keys. Changing the text behind one does not affect the others, because each getter reads
		/// only its own literal.
		/// </summary>
		public static string CENTER_SKILL
		{
			get
			{
				return MST_MESSAGE.GetStr("CENTER_SKILL", string.Empty);
			}
		}

		public static string SUPPORT_NOTICE
		{
			get
			{
				return MST_MESSAGE.GetStr("SUPPORT_NOTICE", string.Empty);
			}
		}

		public static string SUPPORT
		{
			get
			{
				return MST_MESSAGE.GetStr("SUPPORT", string.Empty);
			}
		}

		public static string STORY_NOTICE
		{
			get
			{
				return MST_MESSAGE.GetStr("STORY_NOTICE", string.Empty);
			}
		}

		/// <summary>
		/// The GET_* properties from here through GET_CHARA_EXP are separate keys. Adding another
		/// in the same style takes only one more property with its own literal; this file has no
		/// registration step.
		/// </summary>
		public static string GET_EXP
		{
			get
			{
				return MST_MESSAGE.GetStr("GET_EXP", string.Empty);
			}
		}

		public static string GET_GOLD
		{
			get
			{
				return MST_MESSAGE.GetStr("GET_GOLD", string.Empty);
			}
		}

		public static string GET_FP
		{
			get
			{
				return MST_MESSAGE.GetStr("GET_FP", string.Empty);
			}
		}

		public static string GET_DROP
		{
			get
			{
				return MST_MESSAGE.GetStr("GET_DROP", string.Empty);
			}
		}

		/// <summary>
		/// NO_DROP sits beside GET_DROP but is its own lookup. No getter here chooses between them,
		/// so deciding which one to show is left to the caller.
		/// </summary>
		public static string NO_DROP
		{
			get
			{
				return MST_MESSAGE.GetStr("NO_DROP", string.Empty);
			}
		}

		public static string GET_TRUST
		{
			get
			{
				return MST_MESSAGE.GetStr("GET_TRUST", string.Empty);
			}
		}

		public static string GET_CHARA_EXP
		{
			get
			{
				return MST_MESSAGE.GetStr("GET_CHARA_EXP", string.Empty);
			}
		}

		public static string NEXT_TO_TUNING
		{
			get
			{
				return MST_MESSAGE.GetStr("NEXT_TO_TUNING", string.Empty);
			}
		}

		public static string ADJUST
		{
			get
			{
				return MST_MESSAGE.GetStr("ADJUST", string.Empty);
			}
		}

		public static string ASSIST_EVERY_VIEW
		{
			get
			{
				return MST_MESSAGE.GetStr("ASSIST_EVERY_VIEW", string.Empty);
			}
		}

		/// <summary>
		/// The three NOT_ENOUGH_* properties return plain text only. None takes current or required
		/// values as parameters, so any numbers shown with them are composed by the calling code.
		/// </summary>
		public static string NOT_ENOUGH_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("NOT_ENOUGH_TITLE", string.Empty);
			}
		}

		public static string NOT_ENOUGH_MAX_LIFE
		{
			get
			{
				return MST_MESSAGE.GetStr("NOT_ENOUGH_MAX_LIFE", string.Empty);
			}
		}

		public static string NOT_ENOUGH_LIFE
		{
			get
			{
				return MST_MESSAGE.GetStr("NOT_ENOUGH_LIFE", string.Empty);
			}
		}

		public static string SKILL_GET_VALUE_UP
		{
			get
			{
				return MST_MESSAGE.GetStr("SKILL_GET_VALUE_UP", string.Empty);
			}
		}

		public static string LIVE_SUPPORT_APPLY
		{
			get
			{
				return MST_MESSAGE.GetStr("LIVE_SUPPORT_APPLY", string.Empty);
			}
		}

		public static string CARD_MAX_MESSAGE
		{
			get
			{
				return MST_MESSAGE.GetStr("CARD_MAX_MESSAGE", string.Empty);
			}
		}

		public static string TUNING_MESSAGE
		{
			get
			{
				return MST_MESSAGE.GetStr("TUNING_MESSAGE", string.Empty);
			}
		}

		public static string LIVE_GRADE
		{
			get
			{
				return MST_MESSAGE.GetStr("LIVE_GRADE", string.Empty);
			}
		}

		/// <summary>
		/// The LIVE_CHALLENGE_* run from here to LIVE_CHALLENGE_DIFFICULTY reads seven distinct
		/// keys. Each getter is independent, so their order in this file carries no meaning for the
		/// lookup.
		/// </summary>
		public static string LIVE_CHALLENGE_SCORE_CONDITION
		{
			get
			{
				return MST_MESSAGE.GetStr("LIVE_CHALLENGE_SCORE_CONDITION", string.Empty);
			}
		}

		public static string LIVE_CHALLENGE_SCORE_LIMIT
		{
			get
			{
				return MST_MESSAGE.GetStr("LIVE_CHALLENGE_SCORE_LIMIT", string.Empty);
			}
		}

		public static string LIVE_CHALLENGE_COMBO_LIMIT
		{
			get
			{
				return MST_MESSAGE.GetStr("LIVE_CHALLENGE_COMBO_LIMIT", string.Empty);
			}
		}

		public static string LIVE_CHALLENGE_PLAY_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("LIVE_CHALLENGE_PLAY_TITLE", string.Empty);
			}
		}

		public static string LIVE_CHALLENGE_PLAY_LIMIT
		{
			get
			{
				return MST_MESSAGE.GetStr("LIVE_CHALLENGE_PLAY_LIMIT", string.Empty);
			}
		}

		public static string LIVE_CHALLENGE_MUSIC_NAME
		{
			get
			{
				return MST_MESSAGE.GetStr("LIVE_CHALLENGE_MUSIC_NAME", string.Empty);
			}
		}

		public static string LIVE_CHALLENGE_DIFFICULTY
		{
			get
			{
				return MST_MESSAGE.GetStr("LIVE_CHALLENGE_DIFFICULTY", string.Empty);
			}
		}

		public static string SUPPORT_CENTER_SKILL_WARNING
		{
			get
			{
				return MST_MESSAGE.GetStr("SUPPORT_CENTER_SKILL_WARNING", string.Empty);
			}
		}

		public static string ASSIST_BTN_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("ASSIST_BTN_TITLE", string.Empty);
			}
		}

		public static string NOT_ASSIST
		{
			get
			{
				return MST_MESSAGE.GetStr("NOT_ASSIST", string.Empty);
			}
		}

		public static string LIVE_GUERRILLA_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("LIVE_GUERRILLA_TITLE", string.Empty);
			}
		}

		/// <summary>
		/// LIVE_BOOST_OFF, LIVE_BOOST_RATIO and LIVE_RATIO are three separate keys. Returning a
		/// ratio string computes no ratio, since the getter only forwards its literal.
		/// </summary>
		public static string LIVE_BOOST_OFF
		{
			get
			{
				return MST_MESSAGE.GetStr("LIVE_BOOST_OFF", string.Empty);
			}
		}

		public static string LIVE_BOOST_RATIO
		{
			get
			{
				return MST_MESSAGE.GetStr("LIVE_BOOST_RATIO", string.Empty);
			}
		}

		public static string LIVE_RATIO
		{
			get
			{
				return MST_MESSAGE.GetStr("LIVE_RATIO", string.Empty);
			}
		}

		/// <summary>
		/// The RECOMMENDED_UNIT_DIALOG_* group spans six keys that share a prefix only by naming.
		/// GetStr receives each full literal, and nothing here splits or joins prefixes.
		/// </summary>
		public static string RECOMMENDED_UNIT_DIALOG_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("RECOMMENDED_UNIT_DIALOG_TITLE", string.Empty);
			}
		}

		public static string RECOMMENDED_UNIT_DIALOG_HIGHSCORE
		{
			get
			{
				return MST_MESSAGE.GetStr("RECOMMENDED_UNIT_DIALOG_HIGHSCORE", string.Empty);
			}
		}

		public static string RECOMMENDED_UNIT_DIALOG_NOTICE
		{
			get
			{
				return MST_MESSAGE.GetStr("RECOMMENDED_UNIT_DIALOG_NOTICE", string.Empty);
			}
		}

		public static string RECOMMENDED_UNIT_DIALOG_ITEM_COUNT_UP
		{
			get
			{
				return MST_MESSAGE.GetStr("RECOMMENDED_UNIT_DIALOG_ITEM_COUNT_UP", string.Empty);
			}
		}

		public static string RECOMMENDED_UNIT_DIALOG_EVENT_POINT_UP
		{
			get
			{
				return MST_MESSAGE.GetStr("RECOMMENDED_UNIT_DIALOG_EVENT_POINT_UP", string.Empty);
			}
		}

		public static string RECOMMENDED_UNIT_DIALOG_TARGET_ITEM_COUNT_UP
		{
			get
			{
				return MST_MESSAGE.GetStr("RECOMMENDED_UNIT_DIALOG_TARGET_ITEM_COUNT_UP", string.Empty);
			}
		}

		public static string ASSIST_COMMING_SOON
		{
			get
			{
				return MST_MESSAGE.GetStr("ASSIST_COMMING_SOON", string.Empty);
			}
		}

		public static string ASSIST_SCORE
		{
			get
			{
				return MST_MESSAGE.GetStr("ASSIST_SCORE", string.Empty);
			}
		}

		public static string ASSIST_START
		{
			get
			{
				return MST_MESSAGE.GetStr("ASSIST_START", string.Empty);
			}
		}

		public static string ASSIST_CHORUS
		{
			get
			{
				return MST_MESSAGE.GetStr("ASSIST_CHORUS", string.Empty);
			}
		}

		public static string ASSIST_LANE
		{
			get
			{
				return MST_MESSAGE.GetStr("ASSIST_LANE", string.Empty);
			}
		}

		public static string ASSIST_CHANGE
		{
			get
			{
				return MST_MESSAGE.GetStr("ASSIST_CHANGE", string.Empty);
			}
		}

		/// <summary>
		/// GUERRILLA_ON_TIME and GUERRILLA_OFF_TIME are read separately. Neither getter looks at
		/// time or state, so picking the one that fits the current moment happens in the caller.
		/// </summary>
		public static string GUERRILLA_ON_TIME
		{
			get
			{
				return MST_MESSAGE.GetStr("GUERRILLA_ON_TIME", string.Empty);
			}
		}

		public static string GUERRILLA_OFF_TIME
		{
			get
			{
				return MST_MESSAGE.GetStr("GUERRILLA_OFF_TIME", string.Empty);
			}
		}

		public static string BROOCH_ACTIVE_DETAIL_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("BROOCH_ACTIVE_DETAIL_TITLE", string.Empty);
			}
		}

		/// <summary>
		/// BROOCH_ACTIVE_DETAIL_EMPTY is a key distinct from BROOCH_ACTIVE_DETAIL_TITLE. The getter
		/// tests nothing for emptiness; it only forwards its own literal.
		/// </summary>
		public static string BROOCH_ACTIVE_DETAIL_EMPTY
		{
			get
			{
				return MST_MESSAGE.GetStr("BROOCH_ACTIVE_DETAIL_EMPTY", string.Empty);
			}
		}
	}

	/// <summary>
	/// Unlike LIVE and PROFILE_GALLERY, MAIL is declared without partial. The language therefore
	/// requires all of its members to sit in this one declaration, so new mail strings must be
	/// added here.
	/// </summary>
	public class MAIL
	{
		public static string SEND_USER_NAME
		{
			get
			{
				// SEND_USER_NAME and MAIL_SEND_USER_NAME_FROM further down read two different
				// keys, so changing the text of one leaves the other as it was.
				return MST_MESSAGE.GetStr("SEND_USER_NAME", string.Empty);
			}
		}

		public static string NEXT_TO_HAVE_ITEM
		{
			get
			{
				return MST_MESSAGE.GetStr("NEXT_TO_HAVE_ITEM", string.Empty);
			}
		}

		public static string NEXT_MAIL
		{
			get
			{
				return MST_MESSAGE.GetStr("NEXT_MAIL", string.Empty);
			}
		}

		public static string BACK_MAIL
		{
			get
			{
				return MST_MESSAGE.GetStr("BACK_MAIL", string.Empty);
			}
		}

		public static string ALL_DELETE
		{
			get
			{
				return MST_MESSAGE.GetStr("ALL_DELETE", string.Empty);
			}
		}

		public static string ALL_ACCEPT
		{
			get
			{
				return MST_MESSAGE.GetStr("ALL_ACCEPT", string.Empty);
			}
		}

		/// <summary>
		/// MAIL_DELETE_ONE_MESSAGE and MAIL_DELETE_MESSAGE are separate keys. Neither getter takes
		/// a count, so the caller chooses between the two texts.
		/// </summary>
		public static string MAIL_DELETE_ONE_MESSAGE
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_DELETE_ONE_MESSAGE", string.Empty);
			}
		}

		public static string MAIL_DELETE_MESSAGE
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_DELETE_MESSAGE", string.Empty);
			}
		}

		public static string MAIL_DELETE_COMPLETE
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_DELETE_COMPLETE", string.Empty);
			}
		}

		public static string MAIL_ALL_TEXT_RECEPTION
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_ALL_TEXT_RECEPTION", string.Empty);
			}
		}

		public static string NO_MAIL_TEXT
		{
			get
			{
				return MST_MESSAGE.GetStr("NO_MAIL_TEXT", string.Empty);
			}
		}

		public static string MAIL_OPEN_PERIOD
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_OPEN_PERIOD", string.Empty);
			}
		}

		public static string MAIL_HISTORY_PERIOD
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_HISTORY_PERIOD", string.Empty);
			}
		}

		public static string MAIL_DELETING_PERIOD
		{
			get
			{
				// Here the literal differs from the property name: the property is
				// MAIL_DELETING_PERIOD, but the key passed is "MAIL_DELETEING_PERIOD". Only the
				// literal decides the lookup, so it must stay exactly as written for this getter
				// to keep reading the same entry.
				return MST_MESSAGE.GetStr("MAIL_DELETEING_PERIOD", string.Empty);
			}
		}

		/// <summary>
		/// The three MAIL_DEADLINE_*_FORMAT getters return raw text and accept no arguments. Any
		/// filling of values, such as a day, hour or minute count, happens where the result is
		/// used.
		/// </summary>
		public static string MAIL_DEADLINE_DAY_FORMAT
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_DEADLINE_DAY_FORMAT", string.Empty);
			}
		}

		public static string MAIL_DEADLINE_HOUR_FORMAT
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_DEADLINE_HOUR_FORMAT", string.Empty);
			}
		}

		public static string MAIL_DEADLINE_MINUTE_FORMAT
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_DEADLINE_MINUTE_FORMAT", string.Empty);
			}
		}

		/// <summary>
		/// MAIL_DEADLINE_EXPIRED is a fourth key, separate from the three format strings. No code
		/// here decides which of the four applies to a given mail.
		/// </summary>
		public static string MAIL_DEADLINE_EXPIRED
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_DEADLINE_EXPIRED", string.Empty);
			}
		}

		public static string MAIL_EXPIRED_MODAL_MESSAGE
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_EXPIRED_MODAL_MESSAGE", string.Empty);
			}
		}

		/// <summary>
		/// MAIL_LOCK_MAIL_MODAL_MESSAGE and MAIL_UNLOCK_MAIL_MODAL_MESSAGE are separate lookups.
		/// The getters hold no lock state, so the caller must pick the one that matches the action.
		/// </summary>
		public static string MAIL_LOCK_MAIL_MODAL_MESSAGE
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_LOCK_MAIL_MODAL_MESSAGE", string.Empty);
			}
		}

		public static string MAIL_UNLOCK_MAIL_MODAL_MESSAGE
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_UNLOCK_MAIL_MODAL_MESSAGE", string.Empty);
			}
		}

		public static string MAIL_LOCK_COUNT_MODAL_MESSAGE
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_LOCK_COUNT_MODAL_MESSAGE", string.Empty);
			}
		}

		public static string MAIL_FILTER_LOCK
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_FILTER_LOCK", string.Empty);
			}
		}

		public static string MAIL_FILTER_RECEIVED
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_FILTER_RECEIVED", string.Empty);
			}
		}

		/// <summary>
		/// The MAIL_LOCK_ALERT_* keys (LIMIT, DELETE and the plain ALERT below) each return their
		/// own text. Nothing here counts locked mails or checks a limit.
		/// </summary>
		public static string MAIL_LOCK_ALERT_LIMIT_MODAL_MESSAGE
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_LOCK_ALERT_LIMIT_MODAL_MESSAGE", string.Empty);
			}
		}

		public static string MAIL_LOCK_BUTTON_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_LOCK_BUTTON_TITLE", string.Empty);
			}
		}

		public static string MAIL_OPEN_DATE
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_OPEN_DATE", string.Empty);
			}
		}

		public static string MAIL_LOCK_ALERT_DELETE_MODAL_MESSAGE
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_LOCK_ALERT_DELETE_MODAL_MESSAGE", string.Empty);
			}
		}

		public static string MAIL_LOCK_DURING_FORMAT
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_LOCK_DURING_FORMAT", string.Empty);
			}
		}

		public static string MAIL_LOCK_ALERT_MODAL_MESSAGE
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_LOCK_ALERT_MODAL_MESSAGE", string.Empty);
			}
		}

		/// <summary>
		/// MAIL_TAB_UNREAD, MAIL_TAB_READ and MAIL_TAB_EXPIRED are three independent keys. Their
		/// order in this file defines no ordering anywhere, since the file only declares getters.
		/// </summary>
		public static string MAIL_TAB_UNREAD
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_TAB_UNREAD", string.Empty);
			}
		}

		public static string MAIL_TAB_READ
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_TAB_READ", string.Empty);
			}
		}

		public static string MAIL_TAB_EXPIRED
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_TAB_EXPIRED", string.Empty);
			}
		}

		public static string MAIL_SEND_USER_NAME_FROM
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_SEND_USER_NAME_FROM", string.Empty);
			}
		}

		/// <summary>
		/// MAIL_ITEM_FORMAT, like the deadline formats, is passed through untouched. Formatting it
		/// with item values is done by the caller.
		/// </summary>
		public static string MAIL_ITEM_FORMAT
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_ITEM_FORMAT", string.Empty);
			}
		}

		public static string MAIL_TRANSITION
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIL_TRANSITION", string.Empty);
			}
		}

		public static string CONFIRM_OPEN_CAMPAIGN_SITE
		{
			get
			{
				return MST_MESSAGE.GetStr("CONFIRM_OPEN_CAMPAIGN_SITE", string.Empty);
			}
		}
	}

	/// <summary>
	/// OPTION is non-partial too, so every one of its members must appear in this declaration.
	/// </summary>
	public class OPTION
	{
		public static string SAMPLE_TEXT
		{
			get
			{
				// Each OPTION getter is a single GetStr call with a fixed literal. None reads or
				// writes a setting, so these return text, not the current option values.
				return MST_MESSAGE.GetStr("SAMPLE_TEXT", string.Empty);
			}
		}

		public static string CONFIRM_LOCAL_VOICE_FILE_DELETE
		{
			get
			{
				return MST_MESSAGE.GetStr("CONFIRM_LOCAL_VOICE_FILE_DELETE", string.Empty);
			}
		}

		public static string CONFIRM_LOCAL_MOVIE_FILE_DELETE
		{
			get
			{
				return MST_MESSAGE.GetStr("CONFIRM_LOCAL_MOVIE_FILE_DELETE", string.Empty);
			}
		}

		public static string SPEC_FORMAT
		{
			get
			{
				return MST_MESSAGE.GetStr("SPEC_FORMAT", string.Empty);
			}
		}

		public static string MUSIC_SPEED_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("MUSIC_SPEED_TITLE", string.Empty);
			}
		}

		public static string MUSIC_SPEED_HI
		{
			get
			{
				return MST_MESSAGE.GetStr("MUSIC_SPEED_HI", string.Empty);
			}
		}

		public static string MUSIC_SPEED_LOW
		{
			get
			{
				return MST_MESSAGE.GetStr("MUSIC_SPEED_LOW", string.Empty);
			}
		}

		public static string SAMPLE_PLAY_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("SAMPLE_PLAY_TITLE", string.Empty);
			}
		}

		public static string MOVIE_SETTING_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("MOVIE_SETTING_TITLE", string.Empty);
			}
		}

		public static string TUNING_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("TUNING_TITLE", string.Empty);
			}
		}

		public static string CHANGE_MARKER_COLOR_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("CHANGE_MARKER_COLOR_TITLE", string.Empty);
			}
		}

		public static string ENJOY_SE_SETTING_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("ENJOY_SE_SETTING_TITLE", string.Empty);
			}
		}

		/// <summary>
		/// LOW_SPEC, MID_SPEC and HIGH_SPEC read different keys from SPECK_SETTING_LOW,
		/// SPECK_SETTING_MID and SPECK_SETTING_HIGH further down. The two sets are separate
		/// entries, so editing the text of one set leaves the other unchanged.
		/// </summary>
		public static string LOW_SPEC
		{
			get
			{
				return MST_MESSAGE.GetStr("LOW_SPEC", string.Empty);
			}
		}

		public static string MID_SPEC
		{
			get
			{
				return MST_MESSAGE.GetStr("MID_SPEC", string.Empty);
			}
		}

		public static string HIGH_SPEC
		{
			get
			{
				return MST_MESSAGE.GetStr("HIGH_SPEC", string.Empty);
			}
		}

		public static string BG_NOTICE
		{
			get
			{
				return MST_MESSAGE.GetStr("BG_NOTICE", string.Empty);
			}
		}

		/// <summary>
		/// The TAB_* keys here, such as "TAB_NORMAL", are kept apart from MAIL's "MAIL_TAB_*" keys
		/// only because the literals differ; the enclosing class plays no part in the lookup.
		/// </summary>
		public static string TAB_NORMAL
		{
			get
			{
				return MST_MESSAGE.GetStr("TAB_NORMAL", string.Empty);
			}
		}

		public static string TAB_LIVE
		{
			get
			{
				return MST_MESSAGE.GetStr("TAB_LIVE", string.Empty);
			}
		}

		public static string TAB_STORY
		{
			get
			{
				return MST_MESSAGE.GetStr("TAB_STORY", string.Empty);
			}
		}

		public static string TAB_NOTIFICATION
		{
			get
			{
				return MST_MESSAGE.GetStr("TAB_NOTIFICATION", string.Empty);
			}
		}

		public static string TAB_DISPLAY
		{
			get
			{
				return MST_MESSAGE.GetStr("TAB_DISPLAY", string.Empty);
			}
		}

		/// <summary>
		/// OPTION.PLAYER_NAME reads the key "PLAYER_NAME", while PROFILE.PROFILE_PLAYER_NAME reads
		/// "PROFILE_PLAYER_NAME". These are two entries, so the two texts can differ.
		/// </summary>
		public static string PLAYER_NAME
		{
			get
			{
				return MST_MESSAGE.GetStr("PLAYER_NAME", string.Empty);
			}
		}

		public static string STORY_NAME
		{
			get
			{
				return MST_MESSAGE.GetStr("STORY_NAME", string.Empty);
			}
		}

		public static string BGM_VOLUME
		{
			get
			{
				return MST_MESSAGE.GetStr("BGM_VOLUME", string.Empty);
			}
		}

		public static string SE_VOLUME
		{
			get
			{
				return MST_MESSAGE.GetStr("SE_VOLUME", string.Empty);
			}
		}

		public static string HOME_BG
		{
			get
			{
				// The key passed here is "HOME_BG_OPTION", not the property name HOME_BG. Callers
				// use the property, while the lookup depends only on this literal, so the two
				// names must not be assumed to match.
				return MST_MESSAGE.GetStr("HOME_BG_OPTION", string.Empty);
			}
		}

		public static string NOTICE
		{
			get
			{
				return MST_MESSAGE.GetStr("NOTICE", string.Empty);
			}
		}

		public static string MUSIC_VOLUME
		{
			get
			{
				return MST_MESSAGE.GetStr("MUSIC_VOLUME", string.Empty);
			}
		}

		public static string VOICE_VOLUME
		{
			get
			{
				return MST_MESSAGE.GetStr("VOICE_VOLUME", string.Empty);
			}
		}

		public static string TAP_VOLUME
		{
			get
			{
				return MST_MESSAGE.GetStr("TAP_VOLUME", string.Empty);
			}
		}

		public static string SKILL_VOLUME
		{
			get
			{
				return MST_MESSAGE.GetStr("SKILL_VOLUME", string.Empty);
			}
		}

		public static string TEXT_SPEED
		{
			get
			{
				return MST_MESSAGE.GetStr("TEXT_SPEED", string.Empty);
			}
		}

		public static string VOICE_DOWNLOAD
		{
			get
			{
				return MST_MESSAGE.GetStr("VOICE_DOWNLOAD", string.Empty);
			}
		}

		/// <summary>
		/// The NOTIFICATION_* getters return text only. None reads or changes whether a
		/// notification is enabled.
		/// </summary>
		public static string NOTIFICATION_LIFE
		{
			get
			{
				return MST_MESSAGE.GetStr("NOTIFICATION_LIFE", string.Empty);
			}
		}

		public static string NOTIFICATION_YELL
		{
			get
			{
				return MST_MESSAGE.GetStr("NOTIFICATION_YELL", string.Empty);
			}
		}

		public static string NOTIFICATION_PUDDING
		{
			get
			{
				return MST_MESSAGE.GetStr("NOTIFICATION_PUDDING", string.Empty);
			}
		}

		public static string NOTIFICATION_CAUTION
		{
			get
			{
				return MST_MESSAGE.GetStr("NOTIFICATION_CAUTION", string.Empty);
			}
		}

		public static string GO_REVIEW
		{
			get
			{
				return MST_MESSAGE.GetStr("GO_REVIEW", string.Empty);
			}
		}

		public static string DISPLAY_ROTATE
		{
			get
			{
				return MST_MESSAGE.GetStr("DISPLAY_ROTATE", string.Empty);
			}
		}

		public static string DISPLAY_ROTATE_MESSAGE
		{
			get
			{
				return MST_MESSAGE.GetStr("DISPLAY_ROTATE_MESSAGE", string.Empty);
			}
		}

		public static string DISPLAY_ROTATE_AUTO
		{
			get
			{
				return MST_MESSAGE.GetStr("DISPLAY_ROTATE_AUTO", string.Empty);
			}
		}

		public static string DISPLAY_ROTATE_LEFT
		{
			get
			{
				return MST_MESSAGE.GetStr("DISPLAY_ROTATE_LEFT", string.Empty);
			}
		}

		public static string DISPLAY_ROTATE_RIGHT
		{
			get
			{
				return MST_MESSAGE.GetStr("DISPLAY_ROTATE_RIGHT", string.Empty);
			}
		}

		/// <summary>
		/// The SPECK_SETTING_* literals are forwarded exactly as spelled. A key spelled any other
		/// way would be a different entry.
		/// </summary>
		public static string SPECK_SETTING_HIGH
		{
			get
			{
				return MST_MESSAGE.GetStr("SPECK_SETTING_HIGH", string.Empty);
			}
		}

		public static string SPECK_SETTING_MID
		{
			get
			{
				return MST_MESSAGE.GetStr("SPECK_SETTING_MID", string.Empty);
			}
		}

		public static string SPECK_SETTING_LOW
		{
			get
			{
				return MST_MESSAGE.GetStr("SPECK_SETTING_LOW", string.Empty);
			}
		}

		/// <summary>
		/// SET_ON, SET_OFF and SET_DEFAULT are each one independent lookup, and none of them stores
		/// the state it names.
		/// </summary>
		public static string SET_ON
		{
			get
			{
				return MST_MESSAGE.GetStr("SET_ON", string.Empty);
			}
		}

		public static string SET_OFF
		{
			get
			{
				return MST_MESSAGE.GetStr("SET_OFF", string.Empty);
			}
		}

		public static string SET_DEFAULT
		{
			get
			{
				return MST_MESSAGE.GetStr("SET_DEFAULT", string.Empty);
			}
		}

		public static string OPTION_SET
		{
			get
			{
				return MST_MESSAGE.GetStr("OPTION_SET", string.Empty);
			}
		}

		/// <summary>
		/// OPTION_INPUT_PLAYER_NAME and OPTION_INPUT_STORY_NAME use keys distinct from PLAYER_NAME
		/// and STORY_NAME above. The getters accept no input; they only return text.
		/// </summary>
		public static string OPTION_INPUT_PLAYER_NAME
		{
			get
			{
				return MST_MESSAGE.GetStr("OPTION_INPUT_PLAYER_NAME", string.Empty);
			}
		}

		public static string OPTION_INPUT_STORY_NAME
		{
			get
			{
				return MST_MESSAGE.GetStr("OPTION_INPUT_STORY_NAME", string.Empty);
			}
		}

		public static string OPTION_RESET_TEXT
		{
			get
			{
				return MST_MESSAGE.GetStr("OPTION_RESET_TEXT", string.Empty);
			}
		}

		/// <summary>
		/// TEXT_SPEED_FAST and TEXT_SPEED_SLOW are keys separate from TEXT_SPEED above. Reading
		/// them sets no speed.
		/// </summary>
		public static string TEXT_SPEED_FAST
		{
			get
			{
				return MST_MESSAGE.GetStr("TEXT_SPEED_FAST", string.Empty);
			}
		}

		public static string TEXT_SPEED_SLOW
		{
			get
			{
				return MST_MESSAGE.GetStr("TEXT_SPEED_SLOW", string.Empty);
			}
		}

		/// <summary>
		/// SET_BGM_VOLUME and SET_VOICE_VOLUME read keys distinct from BGM_VOLUME and VOICE_VOLUME
		/// above, so each pair can carry different text. None of these getters touches a volume
		/// level.
		/// </summary>
		public static string SET_BGM_VOLUME
		{
			get
			{
				return MST_MESSAGE.GetStr("SET_BGM_VOLUME", string.Empty);
			}
		}

		public static string SET_VOICE_VOLUME
		{
			get
			{
				return MST_MESSAGE.GetStr("SET_VOICE_VOLUME", string.Empty);
			}
		}

		public static string DEFAULT_SETTING
		{
			get
			{
				return MST_MESSAGE.GetStr("DEFAULT_SETTING", string.Empty);
			}
		}

		public static string BG_TEAM_DEFAULT
		{
			get
			{
				return MST_MESSAGE.GetStr("BG_TEAM_DEFAULT", string.Empty);
			}
		}

		public static string BG_TEAM_SPECIAL
		{
			get
			{
				return MST_MESSAGE.GetStr("BG_TEAM_SPECIAL", string.Empty);
			}
		}

		public static string BG_SETTING_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("BG_SETTING_TITLE", string.Empty);
			}
		}

		public static string LIVE_SETTING_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("LIVE_SETTING_TITLE", string.Empty);
			}
		}
	}

	/// <summary>
	/// OtoGame is non-partial, so all its strings must be declared here. Its tuning keys carry an
	/// OTO_GAME_ prefix, so their literals differ from OPTION's "TUNING_TITLE" and LIVE's
	/// "TUNING_MESSAGE".
	/// </summary>
	public class OtoGame
	{
		public static string ATTENTION
		{
			get
			{
				return MST_MESSAGE.GetStr("ATTENTION", string.Empty);
			}
		}

		public static string GIVE_UP_MESSAGE
		{
			get
			{
				return MST_MESSAGE.GetStr("GIVE_UP_MESSAGE", string.Empty);
			}
		}

		public static string SKILL_DESCRIPTION
		{
			get
			{
				return MST_MESSAGE.GetStr("SKILL_DESCRIPTION", string.Empty);
			}
		}

		public static string TUNING_CONTINUE
		{
			get
			{
				return MST_MESSAGE.GetStr("TUNING_CONTINUE", string.Empty);
			}
		}

		/// <summary>
		/// SKILL and SKILL_DESCRIPTION are independent keys. "SKILL" is a bare word, so any other
		/// class passing that same literal to GetStr would share this text.
		/// </summary>
		public static string SKILL
		{
			get
			{
				return MST_MESSAGE.GetStr("SKILL", string.Empty);
			}
		}

		public static string GIVE_UP
		{
			get
			{
				return MST_MESSAGE.GetStr("GIVE_UP", string.Empty);
			}
		}

		public static string RESTART
		{
			get
			{
				return MST_MESSAGE.GetStr("RESTART", string.Empty);
			}
		}

		/// <summary>
		/// JUDGE_NARROW_SCORE_UP and JUDGE_WIDE_SCORE_DOWN return text only. No judgement width or
		/// score change is computed here.
		/// </summary>
		public static string JUDGE_NARROW_SCORE_UP
		{
			get
			{
				return MST_MESSAGE.GetStr("JUDGE_NARROW_SCORE_UP", string.Empty);
			}
		}

		public static string JUDGE_WIDE_SCORE_DOWN
		{
			get
			{
				return MST_MESSAGE.GetStr("JUDGE_WIDE_SCORE_DOWN", string.Empty);
			}
		}

		public static string OTO_GAME_TUNING_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("OTO_GAME_TUNING_TITLE", string.Empty);
			}
		}

		public static string OTO_GAME_TUNING_MESSAGE
		{
			get
			{
				return MST_MESSAGE.GetStr("OTO_GAME_TUNING_MESSAGE", string.Empty);
			}
		}

		public static string OTO_GAME_TUNING_COMMENT
		{
			get
			{
				return MST_MESSAGE.GetStr("OTO_GAME_TUNING_COMMENT", string.Empty);
			}
		}

		/// <summary>
		/// OTO_GAME_TUNING_SLOW and OTO_GAME_TUNING_FAST are read one at a time. Neither getter
		/// knows the current adjustment, so the caller decides which one applies.
		/// </summary>
		public static string OTO_GAME_TUNING_SLOW
		{
			get
			{
				return MST_MESSAGE.GetStr("OTO_GAME_TUNING_SLOW", string.Empty);
			}
		}

		public static string OTO_GAME_TUNING_FAST
		{
			get
			{
				return MST_MESSAGE.GetStr("OTO_GAME_TUNING_FAST", string.Empty);
			}
		}

		public static string OTO_GAME_TUNING_ADJUST_VALUE
		{
			get
			{
				return MST_MESSAGE.GetStr("OTO_GAME_TUNING_ADJUST_VALUE", string.Empty);
			}
		}

		public static string OTO_GAME_TUNING_TEST_MODE
		{
			get
			{
				return MST_MESSAGE.GetStr("OTO_GAME_TUNING_TEST_MODE", string.Empty);
			}
		}
	}

	/// <summary>
	/// PINS holds three getters and is non-partial, so any further pin text has to be added in this
	/// declaration.
	/// </summary>
	public class PINS
	{
		public static string ACHIEVEMENT
		{
			get
			{
				return MST_MESSAGE.GetStr("ACHIEVEMENT", string.Empty);
			}
		}

		/// <summary>
		/// ACHIEVEMENT_RATE returns text without a number. Any value shown with it is supplied by
		/// the caller.
		/// </summary>
		public static string ACHIEVEMENT_RATE
		{
			get
			{
				return MST_MESSAGE.GetStr("ACHIEVEMENT_RATE", string.Empty);
			}
		}

		public static string EQUIP_BUTTON
		{
			get
			{
				return MST_MESSAGE.GetStr("EQUIP_BUTTON", string.Empty);
			}
		}
	}

	/// <summary>
	/// PROFILE is non-partial. Most of its keys are bare words, but MUSIC_NAME reads
	/// "MUSIC_NAME_PROFILE" and PROFILE_PLAYER_NAME reads "PROFILE_PLAYER_NAME".
	/// </summary>
	public class PROFILE
	{
		public static string MUSIC_NAME
		{
			get
			{
				// The literal carries a _PROFILE suffix that the property name lacks. Only the
				// literal decides the lookup, so searching by the property name alone will not
				// find this key.
				return MST_MESSAGE.GetStr("MUSIC_NAME_PROFILE", string.Empty);
			}
		}

		public static string PROFILE_PLAYER_NAME
		{
			get
			{
				return MST_MESSAGE.GetStr("PROFILE_PLAYER_NAME", string.Empty);
			}
		}

		public static string COMMENT
		{
			get
			{
				return MST_MESSAGE.GetStr("COMMENT", string.Empty);
			}
		}

		public static string MAIN_UNIT
		{
			get
			{
				return MST_MESSAGE.GetStr("MAIN_UNIT", string.Empty);
			}
		}

		/// <summary>
		/// LOGIN_DATE and START_DATE return text, not dates. The getters read no clock or account
		/// data.
		/// </summary>
		public static string LOGIN_DATE
		{
			get
			{
				return MST_MESSAGE.GetStr("LOGIN_DATE", string.Empty);
			}
		}

		public static string START_DATE
		{
			get
			{
				return MST_MESSAGE.GetStr("START_DATE", string.Empty);
			}
		}

		public static string MANAGER_CAREER
		{
			get
			{
				return MST_MESSAGE.GetStr("MANAGER_CAREER", string.Empty);
			}
		}

		public static string MANAGER_CAREER_UNIT
		{
			get
			{
				return MST_MESSAGE.GetStr("MANAGER_CAREER_UNIT", string.Empty);
			}
		}

		/// <summary>
		/// PERFECT_COUNT, COUNT and PLAY_COUNT are separate keys. COUNT is a bare word, so any
		/// other class that passes "COUNT" would share this entry.
		/// </summary>
		public static string PERFECT_COUNT
		{
			get
			{
				return MST_MESSAGE.GetStr("PERFECT_COUNT", string.Empty);
			}
		}

		public static string COUNT
		{
			get
			{
				return MST_MESSAGE.GetStr("COUNT", string.Empty);
			}
		}

		public static string MUSIC_TITLE
		{
			get
			{
				return MST_MESSAGE.GetStr("MUSIC_TITLE", string.Empty);
			}
		}

		public static string PLAY_COUNT
		{
			get
			{
				return MST_MESSAGE.GetStr("PLAY_COUNT", string.Empty);
			}
		}

		public static string LOGIN_BONUS_CHECK
		{
			get
			{
				return MST_MESSAGE.GetStr("LOGIN_BONUS_CHECK", string.Empty);
			}
		}

		public static string CHANGE_COMMENT
		{
			get
			{
				return MST_MESSAGE.GetStr("CHANGE_COMMENT", string.Empty);
			}
		}
	}

	public partial class PROFILE_GALLERY
	{
		/// <summary>
		/// Like LIVE, PROFILE_GALLERY is partial, so it may have members declared in other parts of
		/// the class. Its bare keys "NAME", "HEIGHT" and "AGE" share GetStr's single key space with
		/// every other class here.
		/// </summary>
		public static string NAME
		{
			get
			{
				return MST_MESSAGE.GetStr("NAME", string.Empty);
			}
		}

		public static string HEIGHT
		{
			get
			{
				return MST_MESSAGE.GetStr("HEIGHT", string.Empty);
			}
		}

		public static string AGE
		{
			get
			{
				// As with every getter here, whatever GetStr returns for the literal is passed
				// through unchanged, with no check in this file.
				return MST_MESSAGE.GetStr("AGE", string.Empty);
			}
		}
	}
}
