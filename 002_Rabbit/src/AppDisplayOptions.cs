/*
 * Maps page and panel identifiers to newly built display-option objects, acting as one factory for
 * the settings a page or panel needs. Each lookup first returns null for the NONE id, then
 * switches over the enum and builds the matching option type, usually handing it the caller's
 * AppData. An id with no case raises a plain exception. The string overloads only turn their text
 * into AppData and forward to the AppData versions, so both paths reach the same switch.
 * PanelMakeSet bundles a panel id with its AppData so the two can be stored or passed together
 * before an option is built.
 */
using System;
using UnityEngine;

public static class AppDisplayOptions
{
	// ページオプション取得
	public static PageDisplayOption GetPageDisplayOption( APP_DEFINE.PAGE_ID pageId, AppData param = null )
	{
		// NONE is not a case in the switch below, so this early return is what makes it yield null
		// instead of reaching the default branch and throwing; callers of this method must
		// therefore expect a null result.
		if ( pageId == APP_DEFINE.PAGE_ID.NONE )
			return null;

		// Every case uses new, so each call returns a fresh option object and two lookups of the
		// same id never share one; param is forwarded exactly as given, including null when the
		// caller omits it.
		switch ( pageId )
		{
			// Each line pairs one PAGE_ID with one option type, and C# rejects a duplicate case
			// label, so case order has no effect on the result and adding a page takes one line
			// placed before default.
			case APP_DEFINE.PAGE_ID.SPLASH:					return new SplashPageDisplayOption(param);
			case APP_DEFINE.PAGE_ID.TITLE:					return new TitlePageDisplayOption(param);
			case APP_DEFINE.PAGE_ID.HOME:					return new HomePageDisplayOption(param);
			case APP_DEFINE.PAGE_ID.STORY:					return new StoryPageDisplayOption(param);
			case APP_DEFINE.PAGE_ID.ADVENTURE:				return new AdventurePageDsiplayOption(param);
			case APP_DEFINE.PAGE_ID.LIVE:					return new LiveDisplayOption(param);
			case APP_DEFINE.PAGE_ID.CHARA:					return new CharaPageDisplayOption(param);
			case APP_DEFINE.PAGE_ID.MAIL:					return new MailDisplayOption(param);
			case APP_DEFINE.PAGE_ID.ITEM:					return new ItemDisplayOption(param);
			case APP_DEFINE.PAGE_ID.USE_ITEM:				return new UseItemDisplayOption(param);
			case APP_DEFINE.PAGE_ID.SERIAL:					return new SerialDisplayOption(param);
			case APP_DEFINE.PAGE_ID.FRIEND:					return new FriendDisplayOption(param);
			case APP_DEFINE.PAGE_ID.OPTION:					return new OptionDisplayOption(param);
			case APP_DEFINE.PAGE_ID.SHOP:					return new ShopDisplayOption(param);
			case APP_DEFINE.PAGE_ID.HELP:					return new HelpDisplayOption(param);
			case APP_DEFINE.PAGE_ID.GACHA:					return new GachaDisplayOption(param);
			case APP_DEFINE.PAGE_ID.INFO:					return new InfoDisplayOption(param);
			case APP_DEFINE.PAGE_ID.MODEL_CHANGE:			return new ModelChangeDisplayOption(param);
			case APP_DEFINE.PAGE_ID.GALLERY:				return new GalleryDisplayOption(param);
			case APP_DEFINE.PAGE_ID.PROFILE:				return new ProfilePageDisplayOption(param);
			case APP_DEFINE.PAGE_ID.DAILY_EVENT:			return new DailyEventDisplayOption(param);
			case APP_DEFINE.PAGE_ID.DAILY_MISSION:			return new DailyMissionDisplayOption(param);
			case APP_DEFINE.PAGE_ID.SCOUT_CATALOG:			return new ScoutCatalogPageDisplayOption(param);
			case APP_DEFINE.PAGE_ID.PAST_EVENT:				return new PastEventPageDisplayOption(param);
			case APP_DEFINE.PAGE_ID.PINS:					return new PinsDisplayOption(param);
			case APP_DEFINE.PAGE_ID.USER_TERM:				return new UserTermDisplayOption(param);
			case APP_DEFINE.PAGE_ID.RUN_GAME:				return new RunGameDisplayOption(param);
			// TUTORIAL reuses the story page option class instead of a type of its own, so any
			// change to StoryPageDisplayOption also changes how the tutorial page is set up.
			case APP_DEFINE.PAGE_ID.TUTORIAL:				return new StoryPageDisplayOption(param);
			case APP_DEFINE.PAGE_ID.EVENT:					return new EventDisplayOption(param);
			case APP_DEFINE.PAGE_ID.HALL:					return new HallPageOption(param);
			case APP_DEFINE.PAGE_ID.RABBIT_NOTE:			return new RabbitNotePageDisplayOption(param);
			// Types from the Rabbit.PuddingFactory and Rabbit.MofuGame namespaces are written
			// fully qualified here and in the panel switch because the file has no using directive
			// for those namespaces.
			case APP_DEFINE.PAGE_ID.PUDDING_FACTORY:		return new Rabbit.PuddingFactory.PuddingFactoryPageDisplayOption(param);
			case APP_DEFINE.PAGE_ID.PV:						return new PVPageDisplayOption(param);
			case APP_DEFINE.PAGE_ID.LOOP_EVENT:				return new LoopEventDisplayOption(param);
			case APP_DEFINE.PAGE_ID.MEDLEY_EVENT:			return new MedleyEventDisplayOption(param);
			
			case APP_DEFINE.PAGE_ID.MOFU_GAME:				return new Rabbit.MofuGame.MofuGamePageDisplayOption(param);
			default:
				// Reached by any PAGE_ID value without a case, including enum members that have no
				// matching line above; the exception carries no message, so the stack trace is the
				// only clue to which id was asked for.
				throw new System.Exception();
		}
	}

	// パネルオプション取得
	public static PanelDisplayOption GetPanelDisplayOption( APP_DEFINE.PANEL_ID panelId, AppData param = null )
	{
		// As in the page lookup, this guard is the only reason NONE returns null rather than
		// falling through to the throwing default.
		if ( panelId == APP_DEFINE.PANEL_ID.NONE )
			return null;

		switch ( panelId )
		{
			// Panel option constructors receive the same AppData the caller passed, except in the
			// few cases below that build their option another way.
			case APP_DEFINE.PANEL_ID.STORY_SELECT:				return new StorySelectPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHAPTER_SELECT:			return new ChapterSelectPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.PART_SELECT:				return new PartSelectPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_TOP:					return new CharaTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_DETAIL:				return new CharaDetailPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_LIST:				return new CharaListPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_SALE:				return new CharaSalePanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_EPISODE:				return new CharaEpisodePanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_STORY:				return new CharaStoryAdvPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_POWERUP_TOP:			return new CharaPowerUpTopDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_POWERUP_BASE_LIST:	return new CharaPowerUpBaseListDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_POWERUP_MAT_LIST:	return new CharaPowerUpMatListDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_TOP:		return new CharaOverLimitTopDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_BASE_LIST:	return new CharaOverLimitBaseListDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_RESULT:	return new CharaOverLimitResultPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_UR_RESULT: return new CharaOverLimitURResultPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_AROUSAL_TOP:			return new CharaArousalTopDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_AROUSAL_BASE_LIST:	return new CharaArousalBaseListDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_AROUSAL_RESULT:		return new CharaArousalResultPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_AROUSAL_UR_RESULT:	return new CharaArousalURResultPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.GALLERY_CHARA:				return new GalleryCharaPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.GALLERY_PHOTO:				return new GalleryPhotoPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.GALLERY_PROFILE:			return new GalleryProfilePanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.GALLERY_PROFILE_CONTENT:	return new GalleryProfileContentPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.GALLERY_CHARA_DETAIL:		return new GalleryCharaDetailPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.GALLERY_PANORAMA:			return new GalleryPanoramaPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.TUTORIAL_CALIBRATION:		return new TutorialCalibrationPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.TUTORIAL_PRE_LIVE:			return new TutorialPreLiveTalkingPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.TUTORIAL_SELECT_SR:		return new TutorialSelectCharactorDisplayOption(param);
			case APP_DEFINE.PANEL_ID.TUTORIAL_FINISH:			return new TutorialFinishPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.SHOP_TOP:					return new ShopTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.SHOP_GET_LOG:				return new ShopGetLogPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.SHOP_USE_LOG:				return new ShopUseLogPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.GACHA_TOP:					return new GachaTopDisplayOption(param);
			case APP_DEFINE.PANEL_ID.GACHA_DIRECTION:			return new GachaDirectionDisplayOption(param);
			case APP_DEFINE.PANEL_ID.GACHA_RESULT:				return new GachaResultDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_FORMATION_TOP:		return new CharaFormationTopDisplayOption(param);
			case APP_DEFINE.PANEL_ID.RUN_GAME_TITLE:			return new RunGameTitlePanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.RUN_GAME:					return new RunGamePanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.RUN_GAME_END:				return new RunGameEndPanelDisplayOption(param);
			// HALL_TOP_AND_PREVIEW, like HALL_SHOP, HALL_BACKSTAGE_ORNAMENT and SCOUT_CATALOG_TOP
			// further down, is built with no arguments, so any AppData the caller passes for these
			// ids is dropped.
			case APP_DEFINE.PANEL_ID.HALL_TOP_AND_PREVIEW:		return new HallTopAndPreviewPanelOption();
			case APP_DEFINE.PANEL_ID.HALL_BACKSTAGE_COSTUME:	return new HallCostumePanelOption(param);
			case APP_DEFINE.PANEL_ID.HALL_SHOP:					return new HallShopPanelOption();
			// EVENT_COLLECT_TOP, EVENT_BINGO_TOP and EVENT_CLCT_HS_TOP all produce
			// EventTopPanelDisplayOption, and the two collect music-select ids share
			// EventMusicSelectPanelDisplayOption; the id itself is not handed to the constructor,
			// so param is the only input those shared types receive.
			case APP_DEFINE.PANEL_ID.EVENT_COLLECT_TOP:			return new EventTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_COLLECT_RANKING:		return new EventRankingPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_COLLECT_MUSIC_SELECT:return new EventMusicSelectPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_BINGO_TOP:			return new EventTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_CARD_SELECT: return new BingoEventCardSelectPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_CARD:	return new BingoEventCardPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_MUSIC_SELECT: return new BingoEventMusicDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_MISSION_MAP:			return new MissionEventMapPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_MISSION_STAGE:		return new MissionEventStageDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_MISSION_MUSIC_SELECT:return new MissionEventMusicDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_SCENARIO:			return new EventStoryAdventurePanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_SCENARIO_RESULT:		return new EventStoryResultPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_EXCHANGE:			return new EventExchangePanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.MOFU_GAME_TOP:				return new Rabbit.MofuGame.MofuGameTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.MOFU_GAME_TREASURE_LIST:	return new Rabbit.MofuGame.MofuGameTreasureListPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.MOFU_GAME_ITEM_SHOP:		return new Rabbit.MofuGame.MofuGameItemShopPanelDisplayOption(param);

			case APP_DEFINE.PANEL_ID.TITLE_TOP:				return new TitlePanelDisplayOption(param);
			// MAINTENANCE ignores param entirely: its option is built from the text that
			// MST_CONFING.GetStr returns for the MENTENANCE_TEXT key, with string.Empty passed as
			// the call's second argument.
			case APP_DEFINE.PANEL_ID.MAINTENANCE:
				return new MaintenancePanelDisplayOption( MST_CONFING.GetStr("MENTENANCE_TEXT", string.Empty ) );

			case APP_DEFINE.PANEL_ID.LIVE_DECK:					return new LiveDeckSelectPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.LIVE_DECK_SCENARIO:		return new LiveScenarioDeckSelectPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_RABBIT_NOTE_TOP:		return new RabbitNoteTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.CHARA_STORAGE_LIST:		return new CharaStorageListPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.USE_ITEM_TOP:				return new UseItemTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.USE_ITEM_CATALOG:			return new UseItemCatalogDisplayOption(param);
			case APP_DEFINE.PANEL_ID.TUTORIAL_CHAPTER_SELECT:	return new TutorialChapterSelectPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.TUTORIAL_STORY_SELECT:		return new TutorialStorySelectPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.DAILY_EVENT_TOP:			return new DailyEventTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.DAILY_EVENT_SELECT:		return new DailyEventSelectPanelDisplayOption(param);

			case APP_DEFINE.PANEL_ID.EVENT_CLCT_HS_TOP:			return new EventTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_CLCT_HS_MUSIC_SELECT: return new EventMusicSelectPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_TOUR_TOP:			return new TourEventDisplayOption(param);
			case APP_DEFINE.PANEL_ID.EVENT_TOUR_FRIEND_SELECT:	return new TourEventFriendSelectPanelDisplayOption(param);

			case APP_DEFINE.PANEL_ID.SPLASH:					return new SplashPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.HOME_TOP:					return new HomePanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.ADVENTURE_VIEW:			return new AdventurePanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.LIVE_SELECT:				return new LiveSelectPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.LIVE_FRIEND:				return new LiveFriendSelectPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.LIVE_RESULT:				return new LiveResultPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.LIVE_STAGE_RANKING:		return new LiveStageRankingPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.MAIL_TOP:					return new MailTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.ITEM_TOP:					return new ItemTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.SERIAL_TOP:				return new SerialTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.FRIEND_TOP:				return new FriendTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.OPTION_TOP:				return new OptionTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.HELP_TOP:					return new HelpTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.INFO_TOP:					return new InfoTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.MODEL_CHANGE_TOP:			return new ModelChangePanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.USER_TERM_TOP:				return new UserTermTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.PROFILE_DETAIL:			return new ProfilePanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.TUTORIAL_STORY_ADVENTURE:	return new TutorialAdventurePanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.TUTORIAL_STORY_RESULT:		return new TutorialStoryResultPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.TUTORIAL_LIVE_RESULT:		return new TutorialLiveResultPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.TUTORIAL_CHARA_DETAIL:		return new TutorialCharaDetailPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.DAILY_MISSION_TOP:			return new DailyMissionTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.PINS_TOP:					return new PinsTopPanelDisplayOption(param);
			case APP_DEFINE.PANEL_ID.HALL_BACKSTAGE_ORNAMENT:	return new HallOrnamentPanelOption();
			case APP_DEFINE.PANEL_ID.SCOUT_CATALOG_TOP:			return new ScoutCatalogTopPanelDisplayOption();
			case APP_DEFINE.PANEL_ID.EVENT_LOOP_TOP:			return new LoopEventTopPanelDisplayOption( param );
			case APP_DEFINE.PANEL_ID.EVENT_BOX_GACHA:			return new EventBoxGachaPanelDisplayOption( param );
			case APP_DEFINE.PANEL_ID.PAST_EVENT_LIST:			return new PastEventPanelDisplayOption( param );
			case APP_DEFINE.PANEL_ID.PUDDING_FACTORY_TOP:		return new Rabbit.PuddingFactory.PuddingFactoryTopPanelDisplayOption( param );
			case APP_DEFINE.PANEL_ID.PV:						return new PVPanelDisplayOption( param );
			case APP_DEFINE.PANEL_ID.EVENT_APPEAL_TOP:			return new AppealEventTopPanelDisplayOption( param );
			case APP_DEFINE.PANEL_ID.EVENT_APPEAL_MUSIC_SELECT:	return new AppealEventMusicDisplayOption( param );
			case APP_DEFINE.PANEL_ID.EVENT_APPEAL_FRIEND_SELECT:	return new AppealEventFriendSelectDisplayOption( param );
			case APP_DEFINE.PANEL_ID.EVENT_AREA_MISSION_MAP:	return new AreaMissionEventMapPanelDisplayOption( param );
			case APP_DEFINE.PANEL_ID.EVENT_AREA_MISSION_MUSIC_SELECT:	return new AreaMissionEventMusicDisplayOption( param );
			case APP_DEFINE.PANEL_ID.EVENT_MEDLEY_TOP:			return new EventMedleyTopPanelDisplayOption( param );
			case APP_DEFINE.PANEL_ID.EVENT_MEDLEY_MUSIC_SELECT:	return new EventMedleyMusicSelectPanelDisplayOption( param );
			case APP_DEFINE.PANEL_ID.EVENT_MEDLEY_FRIEND_SELECT:	return new MedleyFriendSelectPanelDisplayOption( param );
			case APP_DEFINE.PANEL_ID.EVENT_MEDLEY_DECK_SELECT:	return new MedleyDeckSelectPanelDisplayOption( param );
			default:
				// As with pages, an unlisted PANEL_ID ends here with a message-less
				// System.Exception rather than a null, so NONE is the only id that yields no panel
				// option.
				throw new System.Exception();
		}
	}

	/// <summary>
	/// String-keyed counterpart of the AppData panel lookup; it adds no checks of its own, so NONE
	/// still returns null and ids without a case still throw.
	/// </summary>
	public static PanelDisplayOption GetPanelDisplayOption( APP_DEFINE.PANEL_ID panelId, string param = null)
	{
		// The conversion runs before the NONE check, since C# evaluates arguments before the call,
		// so the string is converted even when the result will be null.
		return GetPanelDisplayOption( panelId, AppDataUtil.ConvertToAppData( param ) );
	}

	/// <summary>
	/// Page counterpart of the string overload above, forwarding the converted text to the AppData
	/// page lookup with the same NONE and default behaviour.
	/// </summary>
	public static PageDisplayOption GetPageDisplayOption( APP_DEFINE.PAGE_ID pageId, string param = null)
	{
		// Here too ConvertToAppData runs first, whatever the pageId, and its result is passed on
		// unchanged.
		return GetPageDisplayOption( pageId, AppDataUtil.ConvertToAppData( param ) );
	}

	// 指定パネルを生成する為の情報セット
	public struct PanelMakeSet
	{
		/// <summary>
		/// Both fields are public and writable, so a set can be changed after construction;
		/// default(PanelMakeSet) or new PanelMakeSet() skips the constructor below and leaves
		/// panelId at the enum's zero value and appData at its default.
		/// </summary>
		public APP_DEFINE.PANEL_ID	panelId;		// パネルID
		public AppData				appData;		// オプション
		/// <summary>
		/// Stores the pair unchanged; nothing here checks the id or builds an option, so a set
		/// holding NONE or an id with no case only yields null or throws if it is later passed to
		/// GetPanelDisplayOption.
		/// </summary>
		public PanelMakeSet(APP_DEFINE.PANEL_ID panelId, AppData appData)
		{
			this.panelId	= panelId;
			this.appData	= appData;
		}
	}
}
