public static partial class MST_MESSAGE {
	// 解放条件
	public partial class MST_UNLOCK{
	}

	/// <summary>
	/// Groups the texts read through GetStr by screen; the class has only static getters, so
	/// callers reach them by name, as MST_MESSAGE.RESOURCE.DOWNLOAD_MESSAGE, and never create an
	/// instance.
	/// </summary>
	public class RESOURCE{
		/// <summary>
		/// Each getter calls GetStr again on every read and stores nothing itself, so no caching
		/// happens at this level; whether two reads return the same string depends on GetStr alone.
		/// </summary>
		public static string DOWNLOAD_MESSAGE
		{
			// The key is the class prefix RESOURCE_ joined to the property name. Many keys in this
			// file follow that pattern but several do not, so check the literal before assuming a
			// key from a property name.
			get{ return GetStr ("RESOURCE_DOWNLOAD_MESSAGE");}
		}

		public static string DOWNLOAD_BUTTON
		{
			get{ return GetStr ("RESOURCE_DOWNLOAD_BUTTON");}
		}

		public static string REBOOT_MESSAGE
		{
			get{ return GetStr ("RESOURCE_REBOOT_MESSAGE");}
		}
	}

	/// <summary>
	/// Every key in this class starts with MISSION_EVENT_ followed by the property name, so the C#
	/// name and the key string can be read off each other here.
	/// </summary>
	public class MISSION_EVENT
	{
		public static string CONSUME_MODAL_MESSAGE
		{
			get{ return GetStr ("MISSION_EVENT_CONSUME_MODAL_MESSAGE");}
		}

		public static string CONSUME_MODAL_MOVE_LIVE_MESSAGE
		{
			get{ return GetStr ("MISSION_EVENT_CONSUME_MODAL_MOVE_LIVE_MESSAGE");}
		}

		public static string CONSUME_MODAL_NOTICE_MESSAGE
		{
			get{ return GetStr ("MISSION_EVENT_CONSUME_MODAL_NOTICE_MESSAGE");}
		}

		public static string GO_EVENT_LIVE
		{
			get{ return GetStr ("MISSION_EVENT_GO_EVENT_LIVE");}
		}

		/// <summary>
		/// The lookup uses this exact string, spelled like the property; renaming the property is
		/// harmless, but editing the literal changes which entry is read.
		/// </summary>
		public static string CONSUME_MODAL_RELEACE_MESSAGE
		{
			get{ return GetStr ("MISSION_EVENT_CONSUME_MODAL_RELEACE_MESSAGE");}
		}

		public static string CONSUME_MODAL_TITLE_MESSAGE
		{
			get{ return GetStr ("MISSION_EVENT_CONSUME_MODAL_TITLE_MESSAGE");}
		}

		public static string CHECK_MODAL_TITLE_REWARD
		{
			get{ return GetStr ("MISSION_EVENT_CHECK_MODAL_TITLE_REWARD");}
		}

		public static string CHECK_MODAL_BUTTON_CHALLENGE
		{
			get{ return GetStr ("MISSION_EVENT_CHECK_MODAL_BUTTON_CHALLENGE");}
		}

		public static string CHECK_MODAL_BUTTON_RELEASE
		{
			get{ return GetStr ("MISSION_EVENT_CHECK_MODAL_BUTTON_RELEASE");}
		}

		public static string REWARD_MODAL_TITLE_MAP
		{
			get{ return GetStr ("MISSION_EVENT_REWARD_MODAL_TITLE_MAP");}
		}

		public static string REWARD_MODAL_TITLE_MISSION
		{
			get{ return GetStr ("MISSION_EVENT_REWARD_MODAL_TITLE_MISSION");}
		}

		public static string SUB_VIEW_MOVE_MAP
		{
			get{ return GetStr ("MISSION_EVENT_SUB_VIEW_MOVE_MAP");}
		}

		public static string CONSUME_MODAL_CANNOT_COLLECT_MESSAGE
		{
			get{ return GetStr ("MISSION_EVENT_CONSUME_MODAL_CANNOT_COLLECT_MESSAGE");}
		}

	}

	/// <summary>
	/// The one key here has no TOUR_EVENT_ prefix: MOVE_TO_SPECIAL_HOME_PAGE reads the bare key
	/// MOVE_TO_SPECIAL_HOME_PAGE, so any other getter using that bare key gets the same text.
	/// </summary>
	public class TOUR_EVENT
	{
		public static string MOVE_TO_SPECIAL_HOME_PAGE
		{
			get{ return GetStr ("MOVE_TO_SPECIAL_HOME_PAGE"); }
		}
	}

	/// <summary>
	/// Keys in this class come in three shapes: HALL_EVENT_ plus the name (UNIT_SELECTION,
	/// MY_RANKING_TITLE), the bare name (CURE_SUCCESS, BASE, TAP), and EVENT_ plus the name
	/// (CURE_ITEM_MESSAGE, CURE_STELLA_MESSAGE).
	/// </summary>
	public class HALL_EVENT {
		public static string UNIT_SELECTION
		{
			get{ return GetStr ("HALL_EVENT_UNIT_SELECTION");}
		}

		public static string UNIT_NOTICE
		{
			get{ return GetStr ("HALL_EVENT_UNIT_NOTICE");}
		}

		public static string CHARACTER_LIST_DESCRIPTION
		{
			get{ return GetStr ("HALL_EVENT_CHARACTER_LIST_DESCRIPTION");}
		}

		public static string CURE_ITEM_DESCRIPTION
		{
			// A bare key with no class prefix; the property name and the key match exactly.
			get{ return GetStr ("CURE_ITEM_DESCRIPTION");}
		}

		public static string CURE_STELLA_DESCRIPTION
		{
			get{ return GetStr ("CURE_STELLA_DESCRIPTION");}
		}

		public static string CURE_ALEART_OVER_POSESSION
		{
			get{ return GetStr ("CURE_ALEART_OVER_POSESSION");}
		}

		public static string CURE_ALEART_OVER_CURE_MAX
		{
			get{ return GetStr ("CURE_ALEART_OVER_CURE_MAX");}
		}

		public static string CURE_SUCCESS
		{
			get{ return GetStr ("CURE_SUCCESS");}
		}

		public static string RESULT_CONTINUE_MESSAGE
		{
			get { return GetStr ("RESULT_CONTINUE_MESSAGE"); }
		}

		public static string RESULT_CONTINUE_BATTLE
		{
			get { return GetStr ("RESULT_CONTINUE_BATTLE"); }
		}

		public static string GOT_HALLCOIN
		{
			get { return GetStr ("GOT_HALLCOIN"); }
		}

		public static string RESULT_DOWN_GRADE_MESSAGE
		{
			get { return GetStr ("RESULT_DOWN_GRADE_MESSAGE"); }
		}

		public static string RESULT_DOWN_GRADE_SUCCESS
		{
			get { return GetStr ("RESULT_DOWN_GRADE_SUCCESS"); }
		}

		/// <summary>
		/// Getters ending in FORMAT hand back the stored text as it is, with no substitution in the
		/// getter, so the caller must fill in any values before display.
		/// </summary>
		public static string CONSUME_HALL_LIFE_FORMAT
		{
			get { return GetStr ("CONSUME_HALL_LIFE_FORMAT"); }
		}

		/// <summary>
		/// BASE, UNIT, THEME, LAYOUT, VARIATION and TAP read short generic keys with no prefix, so
		/// each shares its entry with anything else in the program that looks up the same word.
		/// </summary>
		public static string BASE
		{
			get { return GetStr ("BASE");}
		}

		public static string UNIT
		{
			get { return GetStr ("UNIT");}
		}

		public static string THEME
		{
			get { return GetStr ("THEME");}
		}

		public static string LAYOUT
		{
			get { return GetStr ("LAYOUT"); }
		}

		public static string VARIATION
		{
			get { return GetStr ("VARIATION");}
		}

		public static string TAP
		{
			get { return GetStr ("TAP"); }
		}

		public static string CONSUME_EFFECT_FORMAT
		{
			get { return GetStr ("CONSUME_EFFECT_FORMAT"); }
		}

		public static string CHANGE_OPPONENT
		{
			get { return GetStr ("CHANGE_OPPONENT");}
		}

		public static string CONSUME_HALLCOIN_FORMAT
		{
			get { return GetStr ("CONSUME_HALLCOIN_FORMAT"); }
		}

		public static string CHANGE_OPPONENT_VERIFY_MESSAGE
		{
			get { return GetStr("CHANGE_OPPONENT_VERIFY_MESSAGE");}
		}

		public static string OVER_LIMIT_CHANGE_OPPONENT
		{
			get { return GetStr("OVER_LIMIT_CHANGE_OPPONENT");}
		}

		public static string CURE_ITEM_MESSAGE
		{
			// Reads EVENT_CURE_ITEM_MESSAGE, not CURE_ITEM_MESSAGE, and CURE_ITEM_DESCRIPTION
			// above reads CURE_ITEM_DESCRIPTION, so these two getters return separate entries that
			// can be edited independently.
			get { return GetStr("EVENT_CURE_ITEM_MESSAGE");}
		}

		public static string CURE_STELLA_MESSAGE
		{
			get { return GetStr("EVENT_CURE_STELLA_MESSAGE");}
		}

		// ランキング添え
		public static string MY_RANKING_TITLE
		{
			get{ return GetStr("HALL_EVENT_MY_RANKING_TITLE");}
		}

		public static string RANKING_HEADER_TITLE
		{
			get { return GetStr("HALL_EVENT_RANKING_HEADER_TITLE");}
		}

		public static string UNIT_HALL_POINT
		{
			get { return GetStr ("UNIT_HALL_POINT");}
		}

		/// <summary>
		/// HALL_EVENT.TOTAL reads the key TOTAL, while LOOP_EVENT.TOTAL reads LOOP_EVENT_TOTAL; the
		/// same property name in two classes maps to two different entries.
		/// </summary>
		public static string TOTAL
		{
			get { return GetStr ("TOTAL"); }
		}

		public static string BUY_STELLA_MESSAGE
		{
			get { return GetStr("BUY_STELLA_MESSAGE");}
		}
	}

	// ループイベント
	public class LOOP_EVENT {
		/// <summary>
		/// Every key in this class is LOOP_EVENT_ plus the property name, and the getter returns
		/// the raw stored text; placeholders are replaced, if at all, by whoever uses the result.
		/// </summary>
		public static string RECOVER_TIME_FORMAT {	// プレイヤー回復 {time}回復
			get { return GetStr( "LOOP_EVENT_RECOVER_TIME_FORMAT" ); }
		}
		public static string ROUND_FORMAT {		// {round}周目
			get { return GetStr( "LOOP_EVENT_ROUND_FORMAT" ); }
		}
		public static string TOTAL {	// 累計
			get { return GetStr( "LOOP_EVENT_TOTAL" ); }
		}
		public static string PT_FORMAT {	// {pt}pt
			get { return GetStr( "LOOP_EVENT_PT_FORMAT" ); }
		}
		public static string POINT_GET_ITEM {	// {取得可能}
			get { return GetStr( "LOOP_EVENT_POINT_GET_ITEM" ); }
		}
		public static string ITEM_COUNT_FORMAT {	// {x}個
			get { return GetStr( "LOOP_EVENT_ITEM_COUNT_FORMAT" ); }
		}
		public static string REWARD_BUTTON {	// マップ報酬
			get { return GetStr( "LOOP_EVENT_REWARD_BUTTON" ); }
		}
		public static string BOX_GACHA_BUTTON {	// BOXガチャへ
			get { return GetStr( "LOOP_EVENT_BOX_GACHA_BUTTON" ); }
		}
		public static string TUTORIAL_BUTTON {	// チュートリアルへ
			get { return GetStr( "LOOP_EVENT_TUTORIAL_BUTTON" ); }
		}
		public static string SETLIST_BUTTON {	// セットリストへ
			get { return GetStr( "LOOP_EVENT_SETLIST_BUTTON" ); }
		}
		public static string SHOW_ANIM_BUTTON {	// 演出を見る
			get { return GetStr( "LOOP_EVENT_SHOW_ANIM_BUTTON" ); }
		}
		public static string RESULT_NOTICE_MESSAGE {	// ライブリザルト下部メッセージ
			get { return GetStr( "LOOP_EVENT_RESULT_NOTICE_MESSAGE" ); }
		}
		public static string STAGE_EFFECT_VIEW_ACTIVE {	// ステージ効果ビュー表示
			get { return GetStr( "LOOP_EVENT_STAGE_EFFECT_VIEW_ACTIVE" ); }
		}
		public static string STAGE_EFFECT_VIEW_INACTIVE {	// ステージ効果ビュー非表示
			get { return GetStr( "LOOP_EVENT_STAGE_EFFECT_VIEW_INACTIVE" ); }
		}
		public static string STAGE_EFFECT_TITLE {	// ステージ効果名
			get { return GetStr( "LOOP_EVENT_STAGE_EFFECT_TITLE" ); }
		}
		/// <summary>
		/// Filled as {no}, the tab's round; for example round 2 reads Round 2.
		/// </summary>
		public static string REWARD_TAB_FORMAT {	// {no}
			get { return GetStr( "LOOP_EVENT_REWARD_TAB_FORMAT" ); }
		}
		/// <summary>
		/// A separate key from REWARD_TAB_FORMAT, so the two tab texts come from different entries
		/// and changing one does not touch the other.
		/// </summary>
		public static string REWARD_TAB_REPEAT_FORMAT {	// {no}/繰
			get { return GetStr( "LOOP_EVENT_REWARD_TAB_REPEAT_FORMAT" ); }
		}
		/// <summary>
		/// Shown as it is: its caller fills in nothing.
		/// </summary>
		public static string REWAED_ROUND_TITLE {	// 周目報酬
			// The key literal repeats the property's spelling exactly; keep the string as written
			// or the lookup moves to another entry.
			get { return GetStr( "LOOP_EVENT_REWAED_ROUND_TITLE" ); }
		}
		public static string SETLIST_ROUND_FORMAT {	// ループ{x}周目のセットリストを見る
			get { return GetStr( "LOOP_EVENT_SETLIST_ROUND_FORMAT" ); }
		}
		public static string STAGE_EFFECT_LOCK_MESSAGE {	// 次のステージを解放する必要があります。
			get { return GetStr( "LOOP_EVENT_STAGE_EFFECT_LOCK_MESSAGE" ); }
		}
	}

  //BoxGacha
  public class BOX_GACHA
  {
    /// <summary>
    /// Each key here is BOX_GACHA_ plus the property name; the different indentation of this class
    /// has no effect on how it compiles or behaves.
    /// </summary>
    public static string ITEM_NOT_ENOUGH
    {
      get { return GetStr ("BOX_GACHA_ITEM_NOT_ENOUGH");}
    }

    public static string EMPTY_BOX
    {
      get { return GetStr("BOX_GACHA_EMPTY_BOX");}
    }

    public static string FORTUNE_ENOUGH
    {
      get { return GetStr("BOX_GACHA_FORTUNE_ENOUGH");}
    }

    public static string FORTUNE_ENOUGH_NO_WINNING_PRIZE
    {
      get { return GetStr("BOX_GACHA_FORTUNE_ENOUGH_NO_WINNING_PRIZE");}
    }

    public static string ROLL_BUTTON
    {
      get{return GetStr("BOX_GACHA_ROLL_BUTTON");}
    }

    public static string LINEUP_MODAL_TITLE
    {
      get { return GetStr("BOX_GACHA_LINEUP_MODAL_TITLE");}
    }

    public static string RESET_MODAL_TITLE
    {
      get { return GetStr("BOX_GACHA_RESET_MODAL_TITLE");}
    }

    public static string RESET_MODAL_MESSAGE
    {
      get { return GetStr("BOX_GACHA_RESET_MODAL_MESSAGE");}
    }

    public static string WINNING_PRIZE
    {
      get { return GetStr("BOX_GACHA_WINNING_PRIZE");}
    }

    public static string TO_BE_RELEASED
    {
      get { return GetStr("BOX_GACHA_TO_BE_RELEASED");}
    }

    public static string OUT_OF_TERM
    {
      get { return GetStr("BOX_GACHA_OUT_OF_TERM");}
    }

    public static string LAST_STEP
    {
      get { return GetStr("BOX_GACHA_LAST_STEP");}
    }

    /// <summary>
    /// Reads BOX_GACHA_OPEN_LIMIT, whereas COMMON.OPEN_LIMIT reads COMMON_OPEN_LIMIT, so the two
    /// OPEN_LIMIT getters return separate entries.
    /// </summary>
    public static string OPEN_LIMIT
    {
      get{ return GetStr("BOX_GACHA_OPEN_LIMIT");}
    }

    public static string DETAIL_BUTTON
    {
      get{ return GetStr("BOX_GACHA_DETAIL_BUTTON");}
    }

    public static string RESET_BUTTON
    {
      get{ return GetStr("BOX_GACHA_RESET_BUTTON");}
    }

    public static string LIMITED_BADGE
    {
      get{ return GetStr("BOX_GACHA_LIMITED_BADGE");}
    }
  }

	// ラングゲーム
	public class RUN_GAME
	{
		//ラングゲームで使用する説明文
    public static string HOW_TO_PLAY
    {
      // Keys in this class are RUN_GAME_ plus the property name; each read is a fresh GetStr call,
      // like every getter in the file.
      get { return GetStr ("RUN_GAME_HOW_TO_PLAY");}
    }

    public static string CONFIRM_SCORE
    {
      get { return GetStr ("RUN_GAME_CONFIRM_SCORE");}
    }

    public static string RETRY
    {
      get { return GetStr ("RUN_GAME_RETRY");}
    }

    public static string GIVE_UP
    {
      get { return GetStr ("RUN_GAME_GIVE_UP");}
    }

    public static string CURRENT_SCORE
    {
      get { return GetStr ("RUN_GAME_CURRENT_SCORE");}
    }

    public static string GET_ITEM
    {
      get { return GetStr ("RUN_GAME_GET_ITEM");}
    }

    public static string ITEM_SPOON
    {
      get { return GetStr ("RUN_GAME_ITEM_SPOON");}
    }

    public static string ITEM_PUDDING
    {
      get { return GetStr ("RUN_GAME_ITEM_PUDDING");}
    }

    public static string TO_HOME
    {
      get { return GetStr ("RUN_GAME_TO_HOME");}
    }

    /// <summary>
    /// Returns only the text stored under RUN_GAME_TO_URL; nothing in this getter builds or opens
    /// an address.
    /// </summary>
    public static string TO_URL
    {
      get { return GetStr ("RUN_GAME_TO_URL");}
    }

    public static string ACCESS_ERROR
    {
      get { return GetStr ("RUN_GAME_ACCESS_ERROR");}
    }

    public static string SCORE
    {
      get { return GetStr ("RUN_GAME_SCORE");}
    }

    public static string BEST_SCORE
    {
      get { return GetStr ("RUN_GAME_BEST_SCORE");}
    }

    public static string ENDING
    {
      get { return GetStr ("RUN_GAME_ENDING");}
    }
	}

	// プリンファクトリ
	public class PUDDING_FACTORY{
    /// <summary>
    /// Keys here are PUDDING_FACTORY_ plus the property name, one getter for each PARTS_ entry and
    /// two for notices.
    /// </summary>
    public static string PARTS_SKIN
    {
      get { return GetStr ("PUDDING_FACTORY_PARTS_SKIN");}
    }

    public static string PARTS_LINE
    {
      get { return GetStr ("PUDDING_FACTORY_PARTS_LINE");}
    }

    public static string PARTS_EYE
    {
      get { return GetStr ("PUDDING_FACTORY_PARTS_EYE");}
    }

    public static string PARTS_CARAMEL
    {
      get { return GetStr ("PUDDING_FACTORY_PARTS_CARAMEL");}
    }

    public static string RESET_NOTICE
    {
      get { return GetStr ("PUDDING_FACTORY_RESET_NOTICE");}
    }

    public static string PANORAMA_NOTICE
    {
      get { return GetStr ("PUDDING_FACTORY_PANORAMA_NOTICE");}
    }
	}

	// モフったゲーム

	public class MOFU_GAME{
    /// <summary>
    /// The keys are the property names themselves, which begin with MOFU_ rather than MOFU_GAME_,
    /// so the class name is not part of any key here.
    /// </summary>
    public static string MOFU_ITEM_LIST_TITLE
    {
      get { return GetStr ("MOFU_ITEM_LIST_TITLE");}
    }

    public static string MOFU_ITEM_LIST_USE_BUTTON
    {
      get { return GetStr ("MOFU_ITEM_LIST_USE_BUTTON");}
    }

    public static string MOFU_ITEM_LIST_UN_USE_BUTTON
    {
      get { return GetStr ("MOFU_ITEM_LIST_UN_USE_BUTTON");}
    }

    public static string MOFU_TREASURE_EMPTY
    {
      get { return GetStr ("MOFU_TREASURE_EMPTY");}
    }
	}

	// プリメロ回数増加ログインボーナス

	public class CYCLE_LOGIN_BONUS{
    /// <summary>
    /// Only CYCLE_LOGIN_BONUS_ATENTION starts with the class name; MANAGER_CAREER_TITLE and
    /// LOGIN_DATE_UNIT are bare keys.
    /// </summary>
    public static string MANAGER_CAREER_TITLE
    {
      get { return GetStr ("MANAGER_CAREER_TITLE");}
    }

    public static string LOGIN_DATE_UNIT
    {
      get { return GetStr ("LOGIN_DATE_UNIT");}
    }

    public static string CYCLE_LOGIN_BONUS_ATENTION
    {
      get { return GetStr ("CYCLE_LOGIN_BONUS_ATENTION");}
    }
	}

	// 汎用
	public class COMMON{
    /// <summary>
    /// DONE and CLOSE read bare keys, while OPEN_LIMIT in this class adds the COMMON_ prefix, so
    /// the pattern differs within the one class.
    /// </summary>
    public static string DONE
    {
      get { return GetStr ("DONE");}
    }

    public static string CLOSE
    {
      get { return GetStr ("CLOSE");}
    }

    // 開催終了(Modal ヘッダ)
    public static string OPEN_LIMIT
    {
      // The COMMON_ prefix keeps this entry apart from BOX_GACHA_OPEN_LIMIT, so each of the two
      // OPEN_LIMIT texts can change without affecting the other.
      get { return GetStr("COMMON_OPEN_LIMIT");}
    }
	}

  //未整理
  public partial class EVENT{}
}
