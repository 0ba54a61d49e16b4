/**
 * @class PREFAB_PATH
 * @brief 各種画面のPrefabのパス
 * @note New!!画面作成時は追加いれるのみ！
*/

using System.Collections.Generic;

/// <summary>
/// Maps the APP_DEFINE page, panel and loader identifiers to prefab path strings, and exposes the
/// remaining part, sub-tutorial and modal paths as static strings in nested classes; nothing here
/// loads anything. Nearly every path joins one of five private prefixes, all built on ROOT
/// ("Prefabs/"), with a relative name during static initialization. Static initialization runs in
/// textual order, so a prefix must stay above every field that reads it. The dictionaries are
/// filled by collection initializers that call Add, so a repeated key makes the first use of
/// PREFAB_PATH throw TypeInitializationException. Many ids share one prefab: 28 of the 38 PAGES
/// entries resolve to "Prefabs/Common/CommonPage".
/// </summary>
public static class PREFAB_PATH
{
    /// <summary>
    /// Base of every other prefix, and read directly by the shared CommonPage entries, the debug
    /// panels and PARTS.DEBUG. Its trailing slash lets children be appended with no separator: ROOT
    /// + "Common/CommonPage" gives "Prefabs/Common/CommonPage". The field is not readonly, but
    /// reassigning it later would change nothing already built, because each concatenation produced
    /// its own string once during type initialization. The one path in this class that does not
    /// start from it is PARTS.LIVE.GET_RANK_IMAGE_FOLDER, "Images/RankIcons/".
    /// </summary>
    private static string ROOT = "Prefabs/";

    /// <summary>
    /// Must stay below ROOT. Static field initializers run in textual order, so if this line moved
    /// above ROOT, ROOT would still be null here. Because string concatenation treats null as
    /// empty, the prefix would then become "Pages/" instead of "Prefabs/Pages/". It feeds the
    /// dedicated PAGES entries, every non-debug PANELS entry and SUB_TUTORIAL. SUB_TUTORIAL's
    /// PANEL_FORMAT ends in "{0}", a format slot: string.Format with 3 gives
    /// "Prefabs/Pages/SubTutorial/SubTutorialPanel_3".
    /// </summary>
    private static string ROOT_PAGES = ROOT + "Pages/";

    /// <summary>
    /// Prefix of the reusable UI part paths, "Prefabs/Parts/". The nested PARTS classes can read it
    /// although it is private, because nested types see their enclosing type's private members.
    /// PARTS.DEBUG, which builds on ROOT + "Debug/", and LIVE.GET_RANK_IMAGE_FOLDER are the
    /// exceptions. RUN_GAME.ITEM_VIEW carries a "{0}" slot: string.Format(ITEM_VIEW, 2) yields
    /// "Prefabs/Parts/RunGame/RunGameItemView_2". Like ROOT_PAGES, this field must stay below ROOT.
    /// </summary>
    private static string ROOT_PARTS = ROOT + "Parts/";

    /// <summary>
    /// Prefix read only by the LOADER dictionary, which has one entry per listed
    /// APP_DEFINE.ACCESS.LOADER_TYPE value. Normal, for instance, resolves to
    /// "Prefabs/Loader/NormalLoader" and DB to "Prefabs/Loader/DbDownloader". LOADER is readonly,
    /// so its reference cannot be replaced, but its contents can still be changed through Add or
    /// the indexer setter.
    /// </summary>
    private static string ROOT_LOADER = ROOT + "Loader/";

    /// <summary>
    /// Prefix for the MODAL paths, "Prefabs/Modal/". Some modal names add subfolders, so
    /// EVENT_EXCHANGE_CHECK_MODAL resolves to
    /// "Prefabs/Modal/Event/Exchange/EventExchangeCheckModal". Debug modals do not use this prefix:
    /// MODAL builds its own ROOT_MODAL_DEBUG from ROOT + "Debug/". That puts them in the same
    /// folder as the debug panels, e.g. "Prefabs/Debug/DebugConfigSettingModal".
    /// </summary>
    private static string ROOT_MODAL = ROOT + "Modal/";

    /// <summary>
    /// Page id to page prefab. Of the 38 entries, 28 point at the shared
    /// "Prefabs/Common/CommonPage" and ten use their own prefab under ROOT_PAGES; EVENT and
    /// MEDLEY_EVENT both use "Prefabs/Pages/Event/EventPage". The initializer calls Add per entry,
    /// so listing an id twice throws ArgumentException while the type initializes. Reading the
    /// indexer with an id not listed here throws KeyNotFoundException, while TryGetValue returns
    /// false. The field is neither readonly nor typed read-only, so code elsewhere could replace or
    /// extend the map at run time.
    /// </summary>
    public static IDictionary<APP_DEFINE.PAGE_ID, string> PAGES = new Dictionary<APP_DEFINE.PAGE_ID, string>
    {
        //--------
        // 基本画面：スプラッシュ
        { APP_DEFINE.PAGE_ID.SPLASH,              ROOT + "Common/CommonPage" },
        // 基本画面：タイトル
        { APP_DEFINE.PAGE_ID.TITLE,               ROOT + "Common/CommonPage" },
        // 基本画面：ホーム
        { APP_DEFINE.PAGE_ID.HOME,                ROOT + "Common/CommonPage" },
        //--------
        // お話
        { APP_DEFINE.PAGE_ID.STORY,               ROOT_PAGES  + "Story/StoryPage" },
        // アドベンチャー
        { APP_DEFINE.PAGE_ID.ADVENTURE,           ROOT + "Common/CommonPage" },
        //--------
        // ライブのトップ画面
        { APP_DEFINE.PAGE_ID.LIVE,                        ROOT_PAGES + "Live/LivePage"},
        // キャラクター
        { APP_DEFINE.PAGE_ID.CHARA,                       ROOT + "Common/CommonPage" },
        // 通知
        { APP_DEFINE.PAGE_ID.MAIL,                        ROOT + "Common/CommonPage" },
        // アイテム
        { APP_DEFINE.PAGE_ID.ITEM,                        ROOT + "Common/CommonPage" },
        // 使用アイテム
        { APP_DEFINE.PAGE_ID.USE_ITEM,                    ROOT + "Common/CommonPage" },
        // シリアル
        { APP_DEFINE.PAGE_ID.SERIAL,                      ROOT + "Common/CommonPage" },
        // フレンド
        { APP_DEFINE.PAGE_ID.FRIEND,                      ROOT + "Common/CommonPage" },
        // オプション
        { APP_DEFINE.PAGE_ID.OPTION,                      ROOT + "Common/CommonPage" },
		// ショップ
		{ APP_DEFINE.PAGE_ID.SHOP,                        ROOT + "Common/CommonPage" },
		// ヘルプ／よくある質問
		{ APP_DEFINE.PAGE_ID.HELP,                        ROOT + "Common/CommonPage" },
        // ガチャ
        { APP_DEFINE.PAGE_ID.GACHA,                       ROOT_PAGES + "Gacha/GachaPage" },
        // インフォメーション
        { APP_DEFINE.PAGE_ID.INFO,                        ROOT + "Common/CommonPage" },
        // 機種変更
        { APP_DEFINE.PAGE_ID.MODEL_CHANGE,                ROOT + "Common/CommonPage" },
        // ギャラリー
        { APP_DEFINE.PAGE_ID.GALLERY,                     ROOT + "Common/CommonPage" },
        // プロフィール
        { APP_DEFINE.PAGE_ID.PROFILE,                     ROOT + "Common/CommonPage" },
        // デイリーイベント
        { APP_DEFINE.PAGE_ID.DAILY_EVENT,                 ROOT_PAGES + "DailyEvent/DailyEventPage" },
        // デイリーミッション
        { APP_DEFINE.PAGE_ID.DAILY_MISSION,               ROOT + "Common/CommonPage" },
        // スカウト：カタログ
        { APP_DEFINE.PAGE_ID.SCOUT_CATALOG,               ROOT_PAGES + "ScoutCatalog/ScoutCatalogPage" },
        // 過去イベント
        { APP_DEFINE.PAGE_ID.PAST_EVENT,                  ROOT + "Common/CommonPage" },
        // ピンズ
        { APP_DEFINE.PAGE_ID.PINS,                        ROOT + "Common/CommonPage" },
        // 利用規約
        { APP_DEFINE.PAGE_ID.USER_TERM,                   ROOT + "Common/CommonPage" },
        // ランゲーム
        { APP_DEFINE.PAGE_ID.RUN_GAME,                    ROOT + "Common/CommonPage" },
        // イベントシナリオ
        { APP_DEFINE.PAGE_ID.EVENT,                       ROOT_PAGES + "Event/EventPage" },
        // 12_ループイベント
        { APP_DEFINE.PAGE_ID.LOOP_EVENT,                  ROOT_PAGES + "Event/12_LoopEvent/LoopEventPage"},
        // メドレーイベント
        { APP_DEFINE.PAGE_ID.MEDLEY_EVENT,                ROOT_PAGES + "Event/EventPage" },
        // チュートリアル
        { APP_DEFINE.PAGE_ID.TUTORIAL,                    ROOT + "Common/CommonPage" },
        // デバッグ
        { APP_DEFINE.PAGE_ID.DEBUG,                       ROOT + "Common/CommonPage" },
        // 秘密基地
        { APP_DEFINE.PAGE_ID.HALL,                        ROOT_PAGES +  "Hall/HallPage" },
        // アイドルパス
        { APP_DEFINE.PAGE_ID.IDOL_PASS,                   ROOT +"Common/CommonPage" },
        // うさぎのノート
        { APP_DEFINE.PAGE_ID.RABBIT_NOTE,                 ROOT +"Common/CommonPage" },
        // プリン工場
        { APP_DEFINE.PAGE_ID.PUDDING_FACTORY,             ROOT + "Common/CommonPage" },
        // PV機能
        { APP_DEFINE.PAGE_ID.PV,                          ROOT_PAGES + "PV/PVPage" },
        // ミニゲーム
        { APP_DEFINE.PAGE_ID.MOFU_GAME,                   ROOT + "Common/CommonPage" },
	};

    //--------
    // 各画面の親Prefabのパス IDはAPP_DEFINE.PANEL_ID
    // なるだけ ID番号 若い -> 古い　で登録するつもり・・・
    //--------
    public static IDictionary<APP_DEFINE.PANEL_ID, string> PANELS = new Dictionary<APP_DEFINE.PANEL_ID, string>
    {
        //--------
        // 基本画面：スプラッシュ：
        { APP_DEFINE.PANEL_ID.SPLASH,             ROOT_PAGES + "Splash/SplashPanel" },
        //--------
        // 基本画面：タイトル：最初の選択画面
        { APP_DEFINE.PANEL_ID.TITLE_TOP,          ROOT_PAGES + "Title/TitlePanel" },
        // 基本画面：タイトル：メンテナンスと分けた…
        { APP_DEFINE.PANEL_ID.MAINTENANCE,          ROOT_PAGES + "Title/MaintenancePanel" },
        //--------
        // 基本画面：ホーム：トップ選択画面
        { APP_DEFINE.PANEL_ID.HOME_TOP,           ROOT_PAGES + "Home/HomePanel" },
        //--------
        // お話：アドベンチャー：物語一覧画面
        { APP_DEFINE.PANEL_ID.STORY_ADVENTURE,    ROOT_PAGES + "Story/StoryAdventurePanel" },
        // お話：パート選択
        { APP_DEFINE.PANEL_ID.PART_SELECT,        ROOT_PAGES + "Story/StoryPartSelectPanel" },
        // お話：チャプター選択
        { APP_DEFINE.PANEL_ID.CHAPTER_SELECT,     ROOT_PAGES + "Story/StoryChapterSelectPanel" },
        // お話：ストーリー選択
        { APP_DEFINE.PANEL_ID.STORY_SELECT,       ROOT_PAGES + "Story/StorySelectPanel" },
        // お話：ストーリー：リザルト
        { APP_DEFINE.PANEL_ID.STORY_RESULT,       ROOT_PAGES + "Story/StoryResultPanel" },
        // お話：アドベンチャービュー
        { APP_DEFINE.PANEL_ID.ADVENTURE_VIEW,     ROOT_PAGES + "Story/StoryAdventurePanel" },
        //--------
        // ライブ：楽曲選択画面
        { APP_DEFINE.PANEL_ID.LIVE_SELECT,          ROOT_PAGES + "Live/LiveSelectPanel" },
        // ライブ：ライブ編成画面
        { APP_DEFINE.PANEL_ID.LIVE_DECK,            ROOT_PAGES + "Live/LiveDeckSelectPanel" },
        // ライブ：ライブシナリオ編成画面
        { APP_DEFINE.PANEL_ID.LIVE_DECK_SCENARIO,   ROOT_PAGES + "Live/LiveDeckSelectPanelScenario" },
        // ライブ：ライブフレンド選択画面
        { APP_DEFINE.PANEL_ID.LIVE_FRIEND,          ROOT_PAGES + "Live/LiveFriendSelectPanel" },
        // ライブ：ライブ結果画面
        { APP_DEFINE.PANEL_ID.LIVE_RESULT,          ROOT_PAGES + "Live/LiveResultPanel" },
        // ライブ：ライブランキング画面
        { APP_DEFINE.PANEL_ID.LIVE_STAGE_RANKING, ROOT_PAGES + "Live/LiveStageRankingPanel" },

        //--------
        // キャラクター：トップ
        { APP_DEFINE.PANEL_ID.CHARA_TOP,                        ROOT_PAGES + "Chara/CharaTopPanel" },
        // キャラクター：キャラ詳細
        { APP_DEFINE.PANEL_ID.CHARA_DETAIL,                     ROOT_PAGES + "Chara/CharaDetailPanel" },
        { APP_DEFINE.PANEL_ID.CHARA_STAGING,                    ROOT_PAGES + "Chara/CharaStagingPanel" },
        // キャラクター：カードの長押し詳細
        { APP_DEFINE.PANEL_ID.CHARA_LONG_TAP_DETAIL,            ROOT_PAGES + "Chara/CharaDetailPanel" },
        // キャラクター：キャラリスト
        { APP_DEFINE.PANEL_ID.CHARA_LIST,                       ROOT_PAGES + "Chara/CharaListPanel" },
        // キャラクター：売却
        { APP_DEFINE.PANEL_ID.CHARA_SALE,                       ROOT_PAGES + "Chara/CharaListPanel" },
        //キャラクター：エピソード
        { APP_DEFINE.PANEL_ID.CHARA_EPISODE,                    ROOT_PAGES + "Chara/CharaEpisodePanel" },
        //キャラクター：キャラストーリー
        { APP_DEFINE.PANEL_ID.CHARA_STORY,                      ROOT_PAGES + "Chara/CharaStoryAdvPanel" },

        //--------
        // キャラクター：キャラ強化トップ画面
        { APP_DEFINE.PANEL_ID.CHARA_POWERUP_TOP,                ROOT_PAGES + "Chara/PowerUp/CharaPowerUpTopPanel" },
        // キャラクター：キャラ強化：強化ベースキャラ選択
        { APP_DEFINE.PANEL_ID.CHARA_POWERUP_BASE_LIST,          ROOT_PAGES + "Chara/CharaListPanel" },
        // キャラクター：キャラ強化：強化素材キャラ選択
        { APP_DEFINE.PANEL_ID.CHARA_POWERUP_MAT_LIST,           ROOT_PAGES + "Chara/CharaListPanel" },
        // キャラクター：キャラ強化結果
        { APP_DEFINE.PANEL_ID.CHARA_POWERUP_RESULT,             ROOT_PAGES + "Chara/PowerUp/CharaPowerUpResultPanel" },


        //--------
        // キャラクター：限界突破：ベースキャラ選択
        { APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_BASE_LIST,        ROOT_PAGES + "Chara/CharaListPanel" },
        // キャラクター：限界突破
        { APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_TOP,              ROOT_PAGES + "Chara/OverLimit/CharaOverLimitTopPanel" },
        // キャラクター：限界突破結果
        { APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_RESULT,           ROOT_PAGES + "Chara/OverLimit/CharaOverLimitResultPanel" },

        //--------
        // キャラクター：覚醒：ベースキャラ選択
        { APP_DEFINE.PANEL_ID.CHARA_AROUSAL_BASE_LIST,          ROOT_PAGES + "Chara/CharaListPanel" },
        // キャラクター：覚醒
        { APP_DEFINE.PANEL_ID.CHARA_AROUSAL_TOP,                ROOT_PAGES + "Chara/Arousal/CharaArousalTopPanel" },
        // キャラクター：覚醒結果
        { APP_DEFINE.PANEL_ID.CHARA_AROUSAL_RESULT,             ROOT_PAGES + "Chara/Arousal/CharaArousalResultPanel" },

        //--------
        // キャラクター：編成トップ
        { APP_DEFINE.PANEL_ID.CHARA_FORMATION_TOP,              ROOT_PAGES + "Chara/Formation/CharaFormationTopPanel" },
        // キャラクター：編成キャラ選択
        { APP_DEFINE.PANEL_ID.CHARA_FORMATION_LIST,             ROOT_PAGES + "Chara/CharaListPanel" },

        //--------
        // キャラクター：限界突破結果(UR)
        { APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_UR_RESULT,        ROOT_PAGES + "Chara/OverLimit/CharaOverLimitURResultPanel" },
        // キャラクター：覚醒結果(UR)
        { APP_DEFINE.PANEL_ID.CHARA_AROUSAL_UR_RESULT,          ROOT_PAGES + "Chara/Arousal/CharaArousalURResultPanel" },
        // キャラクター：編成キャラ選択(シナリオ)
        { APP_DEFINE.PANEL_ID.CHARA_FORMATION_LIST_SCENARIO,    ROOT_PAGES + "Chara/CharaListPanelScenario" },
        // キャラクター：保管キャラ選択
        { APP_DEFINE.PANEL_ID.CHARA_STORAGE_LIST,                ROOT_PAGES + "Chara/CharaListPanel" },
        // キャラクター：売却
        { APP_DEFINE.PANEL_ID.CHARA_STORAGE_SELL,                ROOT_PAGES + "Chara/CharaListPanel" },
        
        //--------
        // キャラクター：チケットから移動
        { APP_DEFINE.PANEL_ID.CHARA_MOVE_TO_LIST,               ROOT_PAGES + "Chara/CharaListPanel" },
        // キャラクター：保管庫へ移動
        { APP_DEFINE.PANEL_ID.CHARA_MOVE_TO_STORAGE,            ROOT_PAGES + "Chara/CharaListPanel" },

        //--------
        // メール:トップ画面
        { APP_DEFINE.PANEL_ID.MAIL_TOP,                         ROOT_PAGES + "Mail/MailPanel" },
        // メール:メール表示画面
        { APP_DEFINE.PANEL_ID.MAIL_CONTENT,                     ROOT_PAGES + "Mail/MailContentPanel" },

        //--------
        // アイテム：トップ画面
        {APP_DEFINE.PANEL_ID.ITEM_TOP,                          ROOT_PAGES + "Item/ItemPanel" },
        // 使用アイテム：トップ画面
        {APP_DEFINE.PANEL_ID.USE_ITEM_TOP,                      ROOT_PAGES + "Item/UseItemListPanel" },
        // 使用アイテム：カタログ選択
        {APP_DEFINE.PANEL_ID.USE_ITEM_CATALOG,                  ROOT_PAGES + "Item/SelectCatalogCardPanel" },
        // マルチカタログ
		{ APP_DEFINE.PANEL_ID.MULTI_CATALOG,                    ROOT_PAGES + "Item/MultiCatalogPanel" },
        //--------
        // シリアル
        { APP_DEFINE.PANEL_ID.SERIAL_TOP,                       ROOT_PAGES + "Serial/SerialPanel" },
        // フレンド：トップ画面
        { APP_DEFINE.PANEL_ID.FRIEND_TOP,                       ROOT_PAGES + "Friend/FriendTopPanel" },
        // オプション：トップ画面
        { APP_DEFINE.PANEL_ID.OPTION_TOP,                       ROOT_PAGES + "Option/OptionTopPanel" },
        // ホーム背景の切り替え
        { APP_DEFINE.PANEL_ID.OPTION_HOME_BG,                   ROOT_PAGES + "Option/HomeBgPanel" },

		// ショップ
		{ APP_DEFINE.PANEL_ID.SHOP_TOP,                         ROOT_PAGES + "Shop/ShopTopPanel" },
		// ショップ入手ログ
		{ APP_DEFINE.PANEL_ID.SHOP_GET_LOG,                     ROOT_PAGES + "Shop/ShopLogPanel" },
		// ショップ消費ログ
		{ APP_DEFINE.PANEL_ID.SHOP_USE_LOG,                     ROOT_PAGES + "Shop/ShopUseLogPanel" },
		// ヘルプ：メニュー
		{ APP_DEFINE.PANEL_ID.HELP_TOP,                         ROOT_PAGES + "Help/HelpTopPanel" },

       // ガチャ：ガチャトップ
        {APP_DEFINE.PANEL_ID.GACHA_TOP,                         ROOT_PAGES + "Gacha/GachaTopPanel" },
       // ガチャ：ガチャ演出
        {APP_DEFINE.PANEL_ID.GACHA_DIRECTION,                   ROOT_PAGES + "Gacha/GachaPanel" },
       // ガチャ：ガチャ結果
        {APP_DEFINE.PANEL_ID.GACHA_RESULT,                      ROOT_PAGES + "Gacha/GachaResultPanel" },
       // インフォメーション
        {APP_DEFINE.PANEL_ID.INFO_TOP,                          ROOT_PAGES + "Info/InfoTopPanel" },
        // 機種変更
        {APP_DEFINE.PANEL_ID.MODEL_CHANGE_TOP,                  ROOT_PAGES + "ModelChange/ModelChangePanel" },
        // 利用規約・プライバシーポリシー
        { APP_DEFINE.PANEL_ID.USER_TERM_TOP,                    ROOT_PAGES + "UserTerm/UserTermPanel" },

        // ギャラリー：キャラ
        { APP_DEFINE.PANEL_ID.GALLERY_TOP,                      ROOT_PAGES + "Gallery/GalleryTopPanel" },
        { APP_DEFINE.PANEL_ID.GALLERY_CHARA,                    ROOT_PAGES + "Gallery/GalleryCharaPanel" },
        //ギャラリー：フォト
        { APP_DEFINE.PANEL_ID.GALLERY_PHOTO,                    ROOT_PAGES + "Gallery/GalleryPhotoPanel" },
        // ギャラリー：ムービー
        { APP_DEFINE.PANEL_ID.GALLERY_MOVIE,                    ROOT_PAGES + "Gallery/GalleryMoviePanel" },
        //--------
        // ギャラリー：プロフィールトップ
        { APP_DEFINE.PANEL_ID.GALLERY_PROFILE,                  ROOT_PAGES + "Gallery/GalleryProfilePanel" },
        // ギャラリー：プロフィール内容
        { APP_DEFINE.PANEL_ID.GALLERY_PROFILE_CONTENT,          ROOT_PAGES + "Gallery/GalleryProfileContentPanel" },
        //--------
        // ギャラリー：キャラカード詳細トップ
        { APP_DEFINE.PANEL_ID.GALLERY_CHARA_DETAIL,             ROOT_PAGES + "Gallery/GalleryCharaDetailPanel" },

        // ギャラリー：パノラマ
        { APP_DEFINE.PANEL_ID.GALLERY_PANORAMA,                 ROOT_PAGES + "Gallery/GalleryPanoramaPanel" },

        // プロフィール詳細
        { APP_DEFINE.PANEL_ID.PROFILE_DETAIL,                   ROOT_PAGES + "Profile/ProfilePanel" },

        //--------
        // デイリーイベント
        { APP_DEFINE.PANEL_ID.DAILY_EVENT_TOP,                  ROOT_PAGES + "DailyEvent/DailyEventTopPanel" },
        { APP_DEFINE.PANEL_ID.DAILY_EVENT_SELECT,               ROOT_PAGES + "DailyEvent/DailyEventSelectPanel" },

        //--------
        // 数日間のミッション
        { APP_DEFINE.PANEL_ID.DAILY_MISSION_TOP,         ROOT_PAGES + "DailyMission/DailyMissionBasePanel" },

        //--------
        // スカウト：カタログ：ガチャ選択と PickUp仕様
        { APP_DEFINE.PANEL_ID.SCOUT_CATALOG_TOP,         ROOT_PAGES + "ScoutCatalog/ScoutCatalogTopPanel" },
        { APP_DEFINE.PANEL_ID.SCOUT_CATALOG_CHECK,       ROOT_PAGES + "ScoutCatalog/ScoutCatalogCheckGetCardPanel" },
        { APP_DEFINE.PANEL_ID.SCOUT_CATALOG_GET,         ROOT_PAGES + "ScoutCatalog/ScoutCatalogGetCardPanel" },
        { APP_DEFINE.PANEL_ID.SCOUT_CATALOG_DETAIL,      ROOT_PAGES + "ScoutCatalog/ScoutCatalogCardDetailPanel" },

        // スカウト：取得履歴
        { APP_DEFINE.PANEL_ID.SCOUT_HISTORY,             ROOT_PAGES + "ScoutCatalog/ScoutCatalogHistoryPanel" },
        //--------
        // 過去イベント一覧画面
        { APP_DEFINE.PANEL_ID.PAST_EVENT_LIST,           ROOT_PAGES + "Event/0_PastEvent/PastEventListPanel" },

        // ピンズ：一覧画面
        { APP_DEFINE.PANEL_ID.PINS_TOP,                   ROOT_PAGES + "Pins/PinsTopPanel" },
		// イベント：イベント：ミッション一覧
		{ APP_DEFINE.PANEL_ID.EVENT_COLLECT_TOP,                ROOT_PAGES + "Event/1_CollectEvent/CollectEventTopPanel" },
		// イベント：イベント：獲得一覧
		{ APP_DEFINE.PANEL_ID.EVENT_COLLECT_RANKING,            ROOT_PAGES + "Event/1_CollectEvent/CollectEventRankingPanel" },
		// イベント：イベント：楽曲選択
		{ APP_DEFINE.PANEL_ID.EVENT_COLLECT_MUSIC_SELECT,      ROOT_PAGES + "Event/1_CollectEvent/CollectEventMusicSelectPanel" },
		// イベント：イベント：ビンゴ：ビンゴミッション
		{ APP_DEFINE.PANEL_ID.EVENT_BINGO_TOP,                  ROOT_PAGES + "Event/2_BingoEvent/BingoEventTopPanel" },
		// イベント：イベント：ビンゴ：投稿
		{ APP_DEFINE.PANEL_ID.EVENT_BINGO_POST,                 ROOT_PAGES + "Event/2_BingoEvent/BingoEventPostPanel" },
		// イベント：イベント：ビンゴ：楽曲選択
		{ APP_DEFINE.PANEL_ID.EVENT_BINGO_MUSIC_SELECT,        ROOT_PAGES + "Event/2_BingoEvent/BingoEventMusicSelectPanel" },

		// イベント：イベント：獲得スコアミッション：ミッション一覧
		{ APP_DEFINE.PANEL_ID.EVENT_CLCT_HS_TOP,                 ROOT_PAGES + "Event/3_ColectHighScoreEvent/ClctHSEventTopPanel" },
		// イベント：イベント：獲得スコアミッション：獲得一覧
		{ APP_DEFINE.PANEL_ID.EVENT_CLCT_HS_RANKING,            ROOT_PAGES + "Event/3_ColectHighScoreEvent/ClctHSEventRankingPanel" },
		// イベント：イベント：獲得スコアミッション：楽曲選択
		{ APP_DEFINE.PANEL_ID.EVENT_CLCT_HS_MUSIC_SELECT,       ROOT_PAGES + "Event/3_ColectHighScoreEvent/ClctHSEventMusicSelectPanel" },

        //
        // おはなし配布パッチオープンに伴う移設
        //

		// イベント：イベント：ビンゴ：ビンゴミッション（ストーリーカード用）
		{ APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_CARD_SELECT,        ROOT_PAGES + "Event/2_BingoEvent/BingoEventTopPanel" },
		// イベント：イベント：ビンゴ：投稿（ストーリーカード用）
		{ APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_CARD,               ROOT_PAGES + "Event/2_BingoEvent/BingoEventPostPanel" },
		// イベント：イベント：ビンゴ：楽曲選択（ストーリーカード用）
		{ APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_MUSIC_SELECT,       ROOT_PAGES + "Event/2_BingoEvent/BingoEventMusicSelectPanel" },

		// イベント：イベント：ミッション：ミッション一覧
		{ APP_DEFINE.PANEL_ID.EVENT_MISSION_MAP,         ROOT_PAGES + "Event/7_MissionEvent/MissionEventMapPanel" },
		{ APP_DEFINE.PANEL_ID.EVENT_MISSION_STAGE,       ROOT_PAGES + "Event/7_MissionEvent/MissionEvenStagePanel" },
		{ APP_DEFINE.PANEL_ID.EVENT_MISSION_MUSIC_SELECT, ROOT_PAGES + "Event/7_MissionEvent/MissionEventMusicSelectPanel" },

		// イベント：イベント：交流会ミッション：ミッション一覧
		{ APP_DEFINE.PANEL_ID.EVENT_TOUR_TOP,            ROOT_PAGES + "Event/9_TourEvent/TourEventTopPanel" },
		{ APP_DEFINE.PANEL_ID.EVENT_TOUR_FRIEND_SELECT,  ROOT_PAGES + "Event/9_TourEvent/TourEventFriendSelectPanel" },

        // イベント：交換所
        { APP_DEFINE.PANEL_ID.EVENT_EXCHANGE,            ROOT_PAGES + "Event/EventExchangePanel" },
        // イベント：シナリオ
        { APP_DEFINE.PANEL_ID.EVENT_SCENARIO,            ROOT_PAGES + "Event/EventStoryAdventurePanel" },
        { APP_DEFINE.PANEL_ID.EVENT_SCENARIO_RESULT,     ROOT_PAGES + "Event/EventStoryResultPanel" },
        // イベント：ボックスガチャ
        { APP_DEFINE.PANEL_ID.EVENT_BOX_GACHA,           ROOT_PAGES + "Event/EventBoxGachaPanel" },

        //12.ループイベント
        { APP_DEFINE.PANEL_ID.EVENT_LOOP_TOP,           ROOT_PAGES + "Event/12_LoopEvent/LoopEventTopPanel" },

        // アピールイベント
        { APP_DEFINE.PANEL_ID.EVENT_APPEAL_TOP,             ROOT_PAGES + "Event/AppealEvent/AppealEventTopPanel" },
        { APP_DEFINE.PANEL_ID.EVENT_APPEAL_MUSIC_SELECT,    ROOT_PAGES + "Event/AppealEvent/AppealEventMusicSelectPanel" },
        { APP_DEFINE.PANEL_ID.EVENT_APPEAL_FRIEND_SELECT,   ROOT_PAGES + "Event/AppealEvent/AppealEventFriendSelectPanel" },
        // エリアミッションイベント
        { APP_DEFINE.PANEL_ID.EVENT_AREA_MISSION_MAP,       ROOT_PAGES + "Event/AreaMissionEvent/AreaMissionEventMapPanel" },
        { APP_DEFINE.PANEL_ID.EVENT_AREA_MISSION_MUSIC_SELECT, ROOT_PAGES + "Event/AreaMissionEvent/AreaMissionEventMusicSelectPanel" },
        // メドレーイベント
        { APP_DEFINE.PANEL_ID.EVENT_MEDLEY_TOP,             ROOT_PAGES + "Event/MedleyEvent/MedleyEventTopPanel" },
        { APP_DEFINE.PANEL_ID.EVENT_MEDLEY_MUSIC_SELECT,    ROOT_PAGES + "Event/MedleyEvent/MedleyMusicSelectPanel" },
        { APP_DEFINE.PANEL_ID.EVENT_MEDLEY_FRIEND_SELECT,   ROOT_PAGES + "Event/MedleyEvent/MedleyFriendSelectPanel" },
        { APP_DEFINE.PANEL_ID.EVENT_MEDLEY_DECK_SELECT,     ROOT_PAGES + "Event/MedleyEvent/MedleyDeckSelectPanel" },
        { APP_DEFINE.PANEL_ID.EVENT_LOOP_SET_LIST,      ROOT_PAGES + "Event/12_LoopEvent/LoopEventSetListPanel" },

        //--------
        // スーパーライブ画面
        { APP_DEFINE.PANEL_ID.RUN_GAME_TITLE,                   ROOT_PAGES + "RunGame/RunGameTitlePanel" },
        { APP_DEFINE.PANEL_ID.RUN_GAME,                         ROOT_PAGES + "RunGame/RunGamePanel" },
        { APP_DEFINE.PANEL_ID.RUN_GAME_END,                     ROOT_PAGES + "RunGame/RunGameEndPanel" },

        //--------
        // プリン工場
        { APP_DEFINE.PANEL_ID.PUDDING_FACTORY_TOP,              ROOT_PAGES + "PuddingFactory/PuddingFactoryTopPanel" },
        { APP_DEFINE.PANEL_ID.PUDDING_FACTORY_MAKE,             ROOT_PAGES + "PuddingFactory/PuddingFactoryMakePanel" },
        { APP_DEFINE.PANEL_ID.PUDDING_FACTORY_PREVIEW,          ROOT_PAGES + "PuddingFactory/PuddingFactoryPreviewPanel" },

        //---------
        //ミニゲーム：ピエレキモンスター
        { APP_DEFINE.PANEL_ID.MOFU_GAME_TOP,                     ROOT_PAGES + "MofuGame/MofuGameTopPanel" },
        { APP_DEFINE.PANEL_ID.MOFU_GAME_TREASURE_LIST,           ROOT_PAGES + "MofuGame/MofuGameTreasureListPanel" },
        { APP_DEFINE.PANEL_ID.MOFU_GAME_ITEM_SHOP,               ROOT_PAGES + "MofuGame/MofuGameItemShopPanel" },
       
        //---------
        // チュートリアル：アドベンチャー
        { APP_DEFINE.PANEL_ID.TUTORIAL_STORY_ADVENTURE,   ROOT_PAGES + "Story/StoryAdventurePanelTutorial" },
        // チュートリアル：チャプター選択
        { APP_DEFINE.PANEL_ID.TUTORIAL_CHAPTER_SELECT,    ROOT_PAGES + "Story/StoryChapterSelectPanelTutorial" },
        // チュートリアル：ストーリー選択
        { APP_DEFINE.PANEL_ID.TUTORIAL_STORY_SELECT,      ROOT_PAGES + "Story/StorySelectPanelTutorial" },
        // チュートリアル：ストーリー結果
        { APP_DEFINE.PANEL_ID.TUTORIAL_STORY_RESULT,      ROOT_PAGES + "Story/StoryResultPanelTutorial" },
        // チュートリアル：ライブリザルト
        { APP_DEFINE.PANEL_ID.TUTORIAL_LIVE_RESULT,             ROOT_PAGES + "Live/LiveResultPanelTutorial" },
        // チュートリアル：キャリブレーション
        { APP_DEFINE.PANEL_ID.TUTORIAL_CALIBRATION,             ROOT_PAGES + "Tutorial/TutorialCallCalibration" },
        // チュートリアル：プレライブ
        { APP_DEFINE.PANEL_ID.TUTORIAL_PRE_LIVE,             ROOT_PAGES + "Tutorial/TutorialPreLive" },
        // チュートリアル：SR以上選択
        { APP_DEFINE.PANEL_ID.TUTORIAL_SELECT_SR,             ROOT_PAGES + "Tutorial/TutorialSelectSRCard" },
        // チュートリアル：キャラ詳細画面
        { APP_DEFINE.PANEL_ID.TUTORIAL_CHARA_DETAIL,             ROOT_PAGES + "Tutorial/TutorialCharaDetailPanel" },
        // チュートリアル：終了画面
        { APP_DEFINE.PANEL_ID.TUTORIAL_FINISH,             ROOT_PAGES + "Tutorial/TutorialFinish" },

        //---------
        // 秘密基地
        { APP_DEFINE.PANEL_ID.HALL_TOP_AND_PREVIEW,             ROOT_PAGES + "Hall/HallTopAndPreviewPanel" },
        { APP_DEFINE.PANEL_ID.HALL_BACKSTAGE_COSTUME,           ROOT_PAGES + "Hall/HallCostumePanel" },
        { APP_DEFINE.PANEL_ID.HALL_SHOP,                        ROOT_PAGES + "Hall/HallShopPanel" },
        { APP_DEFINE.PANEL_ID.HALL_TALK_LIST,                   ROOT_PAGES + "Hall/HallTalkListPanel" },
        { APP_DEFINE.PANEL_ID.HALL_TALK,                        ROOT_PAGES + "Hall/HallTalkPanel" },
        { APP_DEFINE.PANEL_ID.HALL_FRIEND,                      ROOT_PAGES + "Hall/HallFriendPanel" },

        { APP_DEFINE.PANEL_ID.HALL_BACKSTAGE_ORNAMENT,          ROOT_PAGES + "Hall/HallOrnamentPanel" },

        // うさぎのノート
        { APP_DEFINE.PANEL_ID.CHARA_RABBIT_NOTE_TOP,            ROOT_PAGES + "Chara/RabbitNote/RabbitNoteTopPanel"},
        { APP_DEFINE.PANEL_ID.CHARA_RABBIT_NOTE_MAP,            ROOT_PAGES + "Chara/RabbitNote/RabbitNoteMapPanel"},

        //-----------
        // PV機能
        { APP_DEFINE.PANEL_ID.PV,                               ROOT_PAGES + "PV/PVPanel" },

	    //--------
        // 共通：デバッグパネル
        { APP_DEFINE.PANEL_ID.DEBUG,                   ROOT + "Debug/DebugPanel" },
        // 共通：（デバッグ）アドベンチャ識別データ作成
        { APP_DEFINE.PANEL_ID.DEBUG_ADVENTURE,         ROOT + "Debug/DebugAdventureCheckToolPanel" },
        // 共通：（デバッグ）アドベンチャー確認用
        { APP_DEFINE.PANEL_ID.DEBUG_ACTOR,             ROOT + "Debug/DebugActorCheckPanel" },
        // 共通：（デバッグ）データ一覧選択
        { APP_DEFINE.PANEL_ID.DEBUG_DATA_VIEW_LIST,         ROOT + "Debug/DebugDataViewListPanel" },
        // 共通：（デバッグ）アクセスチェック用
        { APP_DEFINE.PANEL_ID.DEBUG_ACCESS,             ROOT + "Debug/DebugAccessPanel" },
        // 共通：（デバッグ）レベルメーター
        { APP_DEFINE.PANEL_ID.DEBUG_LEVEL_METER,        ROOT + "Debug/DebugLevelMeterPanel"},
        // 共通：（デバッグ）Google Play
        { APP_DEFINE.PANEL_ID.DEBUG_GOOGLE_PLAY,        ROOT + "Debug/DebugGooglePlayPanel"},
        // 共通：（デバッグ）エラー発生
        { APP_DEFINE.PANEL_ID.DEBUG_APP_EXCEPTION,      ROOT + "Debug/DebugAppExceptionPanel"},
        // 共通：（デバッグ）キャラデータ確認用
        { APP_DEFINE.PANEL_ID.DEBUG_CHARA_DATA,             ROOT + "Debug/DebugCharaDataPanel" },
        // 共通：（デバッグ）キャラ画像確認用
        { APP_DEFINE.PANEL_ID.DEBUG_CHARA_PICT,             ROOT + "Debug/DebugIDCharaPictPanel" },
        // 共通：（デバッグ）ミニキャラ確認用
        { APP_DEFINE.PANEL_ID.DEBUG_CHARA_ICON,             ROOT + "Debug/DebugAllCharaIconViewPanel" },
        // 共通：（デバッグ）キャラエピソード確認用
        { APP_DEFINE.PANEL_ID.DEBUG_CHARA_EPISODE,          ROOT + "Debug/DebugCharaEpisodePanel" },
        // 共通：（デバッグ）キャラセリフ確認用
        { APP_DEFINE.PANEL_ID.DEBUG_CHARA_CHAT,             ROOT + "Debug/DebugCharaRabiChatPanel" },
        // 共通：（デバッグ）スキルデータ一覧確認用
        { APP_DEFINE.PANEL_ID.DEBUG_SKILLLIST,             ROOT + "Debug/DebugSkillListPanel" },

	    // デバッグ：ユーザー操作
        { APP_DEFINE.PANEL_ID.DEBUG_USER,                   ROOT + "Debug/DebugUserControllPanel" },
	    // デバッグ：ファイル操作
        { APP_DEFINE.PANEL_ID.DEBUG_FILE,                   ROOT + "Debug/DebugFileControllPanel" },
        // デバッグ：データ操作
        { APP_DEFINE.PANEL_ID.DEBUG_DATA,                   ROOT + "Debug/DebugDataOperatePanel" },


	    // デバッグ：トラストデータ確認用
        { APP_DEFINE.PANEL_ID.DEBUG_TRUST,                   ROOT + "Debug/DebugTrustPanel" },
	    // デバッグ：イベントデータ確認用
        { APP_DEFINE.PANEL_ID.DEBUG_EVENT,                   ROOT + "Debug/DebugEventDataPanel" },

        { APP_DEFINE.PANEL_ID.DEBUG_CHARA_DELIVER,           ROOT + "Debug/DebugCharaDeliveryPanel" },

        // お話機能アバターDebug用
        { APP_DEFINE.PANEL_ID.DEBUG_AVATAR,                 ROOT + "Debug/Avatar/DebugAvatarPanel" },
        { APP_DEFINE.PANEL_ID.DEBUG_AVATAR_ANIMATOR,       ROOT + "Debug/AvatarAnimator/DebugAvatarAnimatorPanel" },

        // ライブ結果画像生成確認用
        { APP_DEFINE.PANEL_ID.DEBUG_LIVE_RESULT_IMAGE,     ROOT + "Debug/DebugLiveResultImagePanel" },

        // DB一覧
        { APP_DEFINE.PANEL_ID.DEBUG_DB,                    ROOT + "Debug/DB/DebugDBPanel" },
        // DB内のデータを一覧
        { APP_DEFINE.PANEL_ID.DEBUG_DB_CONTENTS,           ROOT + "Debug/DB/DebugDBContentsPanel" },
        { APP_DEFINE.PANEL_ID.DEBUG_CONFIG,                ROOT + "Debug/DebugConfigPanel" },
        { APP_DEFINE.PANEL_ID.DEBUG_TRAST,                 ROOT + "Debug/DebugGiftTrastPanel" },
        // サーバーの一覧
        { APP_DEFINE.PANEL_ID.DEBUG_API_LIST,              ROOT + "Debug/DebugApiListPanel" },
    };


    //--------
    // ローダーのパス
    //--------
    public static readonly IDictionary<APP_DEFINE.ACCESS.LOADER_TYPE, string> LOADER = new Dictionary<APP_DEFINE.ACCESS.LOADER_TYPE, string>
    {
        // クリアローダー
        { APP_DEFINE.ACCESS.LOADER_TYPE.Clear,      ROOT_LOADER + "ClearLoader" },
        // クリアウォールローダー
        { APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall,      ROOT_LOADER + "ClearWallLoader" },
        // ノーマルローダー
        { APP_DEFINE.ACCESS.LOADER_TYPE.Normal,     ROOT_LOADER + "NormalLoader" },
        // ダウンロードローダー
        { APP_DEFINE.ACCESS.LOADER_TYPE.Download,   ROOT_LOADER + "DownloadLoader" },
		// 楽曲ダウンロードローダー
		{ APP_DEFINE.ACCESS.LOADER_TYPE.DownloadMusic, ROOT_LOADER + "DownloadLoaderMusic" },
		// デリートローダー
		{ APP_DEFINE.ACCESS.LOADER_TYPE.Delete,     ROOT_LOADER + "DeleteLoader" },
		// ウォールローダー
		{ APP_DEFINE.ACCESS.LOADER_TYPE.WALL,		ROOT_LOADER + "WallLoader" },
		// DBローダー
		{ APP_DEFINE.ACCESS.LOADER_TYPE.DB,		ROOT_LOADER + "DbDownloader" },
	};

    //------------------------------
    //
    // 設定した各ローダーのチューニング部分はこの下から　
    //
    //------------------------------
    //--------
    // 各ローダーの、各パーツのパス
    //--------
    public class PARTS
    {

        //--------
        // デバッグ
        //--------
        public class DEBUG
        {
            // デバッグ：アドベンチャー確認用のパーツ
            public static readonly string DEBUG_ACTOR_CHARA = ROOT + "Debug/DebugAdvActorCharaDataView";
            // デバッグ：キャラ画像
            public static readonly string DEBUG_CHARA_PICT = ROOT + "Debug/DebugIDCharaPictDataView";
            // デバッグ：ミニキャラ
            public static readonly string DEBUG_CHARA_ICON = ROOT + "Debug/DebugAllCharaIconDataView";
            // デバッグ：キャラエピソード
            public static readonly string DEBUG_CHARA_EPI = ROOT + "Debug/DebugEpisodeListDataView";
            // デバッグ：スキル名確認用
            public static readonly string DEBUG_SKILL_VIEW = ROOT + "Debug/DebugSkillListView";
            // デバッグ：スキル複数名確認用
            public static readonly string DEBUG_SKILLPLUAL_VIEW = ROOT + "Debug/DebugSkillPlualListView";
            // デバッグ：スキル複数名確認用
            public static readonly string DEBUG_PLURAL = ROOT + "Debug/DebugSkillListPluralDataView";
            // デバッグ：スキル一覧確認用
            public static readonly string DEBUG_SKILL_LIST = ROOT + "Debug/DebugSkillListPluralDataView";
            // デバッグ：イベント：カテゴリID
            public static readonly string DEBUG_EVENT_CATEGORY = ROOT + "Debug/DebugEventCategoryDataView";
            // デバッグ：キャラセレクト
            public static readonly string DEBUG_CHARA_SELECT = ROOT + "Debug/DebugCharaSelectDataView";
            // デバッグ：トラストキャラデータ一覧
            public static readonly string DEBUG_TRUST_CHARA_DATA_VIEW = ROOT + "Debug/DebugTrustCharaDataView";
            // デバッグ：信頼度付与キャラ一覧
            public static readonly string DEBUG_GIFT_TRAST_CHARA_VIEW = ROOT + "Debug/DebugGiftTrastCharaDataView";
            // デバッグ：キャラ見出し部分確認用
            public static readonly string DEBUG_CHARA_HEADLINE      = ROOT + "Debug/DebugCharaHeadlineView";
        }

        //--------
        // ライブ
        //--------
        public class LIVE
        {
            // Liveトップ：楽曲選択　
            public static readonly string SELECT_STAGE_GROUP = ROOT_PARTS + "Live/SelectStageGroup";
            // プレライブ：フレンド
            public static readonly string FRIEND_INFO = ROOT_PARTS + "Live/FriendDataView";
            // ライブ：楽曲
            public static readonly string MUSIC_DATA_VIEW = ROOT_PARTS + "Live/MusicDataView";
            // ライブ：プレイ中の編成状況
            public static readonly string DECK_DATA_VIEW = ROOT_PARTS + "Live/DeckDataView";
            // ライブ結果：獲得アイテム
            public static readonly string GET_ITEM_DATA_VIEW = ROOT_PARTS + "Live/GetItemDataView";
            // ライブ結果：キャラ経験値
            public static readonly string GET_CHARA_EXP = ROOT_PARTS + "Live/CharaExpGauge";
            // プレイ終了後のランキング
            public static readonly string RANKING_DATA_VIEW = ROOT_PARTS + "Live/RankingDataView";
            // シナリオライブデータビュー
            public static readonly string SCENARIO_LIVE_DATA_VIEW = ROOT_PARTS + "Live/ScenarioLiveDataView";
            // リザルト：獲得したスコア評価、像のパス
            public static readonly string GET_RANK_IMAGE_FOLDER = "Images/RankIcons/";
            // 楽曲：アシストアイテム
            public static readonly string ASSIST_ITEM_DATA_VIEW = ROOT_PARTS + "Live/AssistItemDataView";
            // プレイ中：ゲリラ
            public static readonly string GUERRILLA_DATA_VIEW = ROOT_PARTS + "Live/GuerrillaDataView";
            // ゲリラスケジュール
            public static readonly string GUERRILLA_SCHEDULE_LABEL = ROOT_PARTS + "Live/GuerrillaScheduleDataView";
            // ステージカテゴリ
            public static readonly string STAGE_CATEGORY = ROOT_PARTS + "Live/StageCategoryDataView";
            //バッチ
            public static readonly string ACTIVE_BROOCH = ROOT_PARTS + "Live/ActiveBroochDataView";
        }

        //--------
        // ストーリー
        //--------
        public class STORY
        {
            // ストーリー選択：ストーリー
            public static readonly string STORY_DATA_VIEW = ROOT_PARTS + "Story/StoryDataView";
            // ストーリー選択：幕間
            public static readonly string STORY_SIDE_DATA_VIEW = ROOT_PARTS + "Story/StorySideDataView";
            // ストーリー選択：アイテム
            public static readonly string STORY_ITEM_DATA_VIEW = ROOT_PARTS + "Story/StoryItemDataView";
            // パート選択：チャプター
            public static readonly string CHAPTER_DATA_VIEW = ROOT_PARTS + "Story/ChapterDataView";
            // 新着表示部分
            public static readonly string NEW_MAIN_ARRIVALS_DATA_VIEW = ROOT_PARTS + "Story/NewArrivalsDataView(main)";
            // チャプター選択：チャプター
            public static readonly string SELECT_CHAPTER_DATA_VIEW = ROOT_PARTS + "Story/SelectChapterDataView";
            // チャプター選択：開放条件
            public static readonly string CONDITIONS_DATA_VIEW = ROOT_PARTS + "Story/ConditionsDataView";
            // チャプター選択：開放条件：アイコン
            public static readonly string CONDITIONS_DETAIL_DATA_VIEW = ROOT_PARTS + "Story/ConditionsDetailDataView";
            // メインストーリー共通ダイアログ
            public static readonly string MAIN_STORY_CONDITIONS_DATA_VIEW = ROOT_PARTS + "Story/MainStoryConditionsDataView";
            // パート選択：部
            public static readonly string PART_DATA_VIEW = ROOT_PARTS + "Story/PartDataView";
        }

        //--------
        // アドベンチャー
        //--------
        public class ADV
        {
            // アドベンチャービュワー
            public static readonly string ADVENTURE_VIEWER = ROOT_PARTS + "Adventure/AdventureViewer";
            // アドベンチャーに登場するキャラ
            public static readonly string ACTOR_CHARA = ROOT_PARTS + "Adventure/AdvActorCharaDataView";
            // メッセージウィンドウ
            public static readonly string MESSAGE_BOX = ROOT_PARTS + "Adventure/AdvMessageDataView";
            // ムービービュワー
            public static readonly string MOVIE_VIEWER = ROOT_PARTS + "Adventure/AdvMovieViewer";
            // アドベンチャー表示用
            public static readonly string CHARA_ADVENTURE_VIEWER = ROOT_PARTS + "Adventure/CharaStoryAdventureViewer";
        }

        //--------
        // エンディング
        //--------
        public class ENDING
        {
            // エンディング
            public static readonly string ENDING_VIEWR = ROOT_PARTS + "Ending/EndingViewer";
            // キャストテロップ
            public static readonly string CAST_DATA_VIEW = ROOT_PARTS + "Ending/CastDataView";
            // スタッフロールテロップ
            public static readonly string STAFF_ROLL_DATA_VIEW = ROOT_PARTS + "Ending/StaffRollDataView";
            // テロップアイテム
            public static readonly string ROLL_ITEM_VIEW = ROOT_PARTS + "Ending/RollItemObject";
        }

        //--------
        // キャラクター
        //--------
        public class CHARA
        {
            // ポインター(共通 編成等でもつかってるかなーっと)
            public static readonly string POINTER = ROOT_PARTS + "Common/Pointer";
            // キャラクター：デッキ
            public static readonly string DECK_DATA_VIEW = ROOT_PARTS + "Chara/DeckDataView";
            // キャラカード
            public static readonly string CHARA_CARD_DATA_VIEW = ROOT_PARTS + "Chara/CharaCardDataView";
            // キャラカード類：覚醒
            public static readonly string AROUSAL_CHARA_CARD_DATA_VIEW = ROOT_PARTS + "Chara/ArousalCharaCardDataView";
            // キャラカード類：覚醒：素材用
            public static readonly string AROUSAL_MAT_DATA_VIEW = ROOT_PARTS + "Chara/MatItemDataView";
            // キャラカード類：覚醒：アイコン
            public static readonly string AROUSAL_ICON_DATA_VIEW = ROOT_PARTS + "Chara/ArousalIconDataView";
            // キャラカード類：限界突破：素材用
            public static readonly string OVERLIMIT_MAT_DATA_VIEW = ROOT_PARTS + "Chara/OverLimitMatItemDataView";
            // 詳細情報の右側
            public static readonly string DETAIL_DATA_VIEW = ROOT_PARTS + "Chara/CharaDetailDataView";
            // エピソードEP一覧   
            public static readonly string EPISODE_LIST_DATA_VIEW = ROOT_PARTS + "Chara/CharaEpisodeListDataView";
            // エピソードEP項目
            public static readonly string EPISODE_ITEM_DATA_VIEW = ROOT_PARTS + "Chara/EpisodeItemDataView";
            // エピソード：SRカードなどのセリフ
            public static readonly string BALLOON_CHARA_DATA_VIEW = ROOT_PARTS + "Chara/BalloonCharaDataView";
            // エピソード：SR以下のケースのセリフ(チュートリアル用)
            public static readonly string BALLOON_USER_DATA_VIEW = ROOT_PARTS + "Chara/BalloonUserDataView";
            //キャラクター一覧
            public static readonly string CHARA_STORY_LIST_DATA_VIEW = ROOT_PARTS + "Chara/CharaStoryListDataView";
            //キャラクターストーリー上の項目
            public static readonly string CHARA_STORY_ITEM_DATA_VIEW = ROOT_PARTS+"Chara/CharaStoryItemDataView";
            // お話：キャラアバター情報
            public static readonly string CHARA_AVATAR_DETAIL_DATA_VIEW = ROOT_PARTS + "Chara/CharaAvatarDetailDataView";
            // お話：アバター要素情報
            public static readonly string AVATAR_ATTRIBUTE_VIEW = ROOT_PARTS + "Chara/AttributeView";
            // キャラデータビュー
            public static readonly string CHARA_DATA_VIEW = ROOT_PARTS + "Chara/CharaDataView/CharaDataView";
            // キャラデータビュー：キャラクター一覧（キャラ一覧画面）
            public static readonly string CHARA_LIST_VIEW = ROOT_PARTS + "Chara/CharaDataView/CharaListView";
            // キャラデータビュー：キャラクター情報（TOP画面）
            public static readonly string CHARA_TOP_CHARA_DATA_VIEW = ROOT_PARTS + "Chara/CharaDataView/CharaTopCharaDataView";
            // キャラデータビュー：ガチャ結果用キャラ情報
            public static readonly string GACHA_RESULT_CHARA_DATA_VIEW = ROOT_PARTS + "Chara/CharaDataView/GachaResultCharaDataView";
            // キャラデータビュー：ギャラリー用キャラ情報
            public static readonly string GALLERY_CHARA_DATA_VIEW = ROOT_PARTS + "Chara/CharaDataView/GalleryCharaDataView";
            //--------
            // ギャラリー：キャラ情報の右側
            public static readonly string GALLERY_DETAIL_DATA_VIEW = ROOT_PARTS + "Gallery/GalleryCharaDetailDataView";

            // プリンのアイテム
            public static readonly string PUDDING_ITEM_DATA_VIEW = ROOT_PARTS + "Chara/CharaDataView/PuddingItemDataView";
            // マルチカタログキャラクター
            public static readonly string MULTI_CATALOG_CHARA_DATA_VIEW = ROOT_PARTS + "Chara/CharaDataView/MultiCatalogCharaDataView";

            //brooch
            public static readonly string CHARA_BROOCH_DATA_VIEW = ROOT_PARTS + "Chara/CharaDataView/BroochDataView";
            //BroochのEffect
            public static readonly string CHARA_BROOCH_EFFECT = ROOT_PARTS + "Chara/CharaDataView/BroochEffect";
        }

        //--------
        // メール
        //--------
        public class MAIL
        {
            // メールボックス
            public static readonly string MAIL_DATA_VIEW = ROOT_PARTS+"Mail/MailBoxView";
            // プレゼントボックス
            public static readonly string MAIL_GIFT_VIEW = ROOT_PARTS+"Mail/MailGiftDataView";
        }

        /// <summary>
        /// Parts for the daily event screens, all under "Prefabs/Parts/DailyEvent/".
        /// MUSIC_DATA_VIEW, for example, resolves to
        /// "Prefabs/Parts/DailyEvent/DailyEventStageGroupDataView", so the field name and the
        /// prefab name differ. Like every nested class here, its fields are initialized on first
        /// access to this class. At that point, reading ROOT_PARTS makes the runtime finish
        /// PREFAB_PATH's own static initializers first, so the prefix is already filled in.
        /// </summary>
        public class DAILY_EVENT
        {
            // デイリーミッション：楽曲選択
            public static readonly string MUSIC_DATA_VIEW = ROOT_PARTS + "DailyEvent/DailyEventStageGroupDataView";
            // デイリーミッション：楽曲選択　サブタイトル
            public static readonly string SUB_TITLE_VIEW = ROOT_PARTS + "DailyEvent/DailyEventSubTitleDataView";
            // デイリーミッション：禁忌ルーレット機能
            public static readonly string ROULETTE = ROOT_PARTS + "DailyEvent/EventRoulette";

        }

        /// <summary>
        /// The daily mission parts sit one level deeper, under "DailyMission/Live/" or "DailyMission/Event/".
        /// Example: "Prefabs/Parts/DailyMission/Live/ParameterDataView".
        /// </summary>
        public class DAILY_MISSION
        {
            // デイリーミッション：楽曲結果　パラメーター
            public static readonly string PARAMETER_DATA_VIEW = ROOT_PARTS + "DailyMission/Live/ParameterDataView";
            // デイリーミッション：付箋
            public static readonly string STICKY_DATA_VIEW = ROOT_PARTS + "DailyMission/Event/StickyDataView";
        }

        //--------
        // スカウト：カタログ
        //--------
        public class SCOUT_CATALOG
        {
            // PickUp：キャラ情報
            public static readonly string SCOUT_CATALOG_PICKUP_VIEW = ROOT_PARTS + "ScoutCatalog/ScoutCatalogPickUpDataView";
            // PickUP リスト
            public static readonly string SCOUT_CATALOG_PICKUP_LIST_VIEW = ROOT_PARTS + "ScoutCatalog/ScoutCatalogPickUpListView";
            // AlL：カード一覧：ヘッダ

            public static readonly string SCOUT_CATALOG_ALL_VIEW = ROOT_PARTS + "ScoutCatalog/ScoutCatalogAllDataView";
            // All：キャラ情報
            public static readonly string SCOUT_CATALOG_CARD_VIEW = ROOT_PARTS + "ScoutCatalog/ScoutCatalogCharaCardDataView";
            // All：PickUpキャラ情報
            public static readonly string SCOUT_CATALOG_SELECT_PICKUP_VIEW = ROOT_PARTS + "ScoutCatalog/PickUpButtonDataView";

            // スカウト：取得履歴
            public static readonly string SCOUT_HISTORY_VIEW = ROOT_PARTS + "ScoutCatalog/ScoutCatalogHistoryDataView";
            // All：キャラ情報
            public static readonly string SCOUT_CHARA_VIEW = ROOT_PARTS + "ScoutCatalog/ScoutCatalogCharaDataView";
            // 次回PickUp告知
            public static readonly string SCOUT_NEXT_PICKUP_VIEW = ROOT_PARTS + "ScoutCatalog/PickUpAnnounceDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/ScoutCatalog/NextPickUpCharaDataView". It is a separate
            /// prefab from SCOUT_NEXT_PICKUP_VIEW just above, which points at
            /// "PickUpAnnounceDataView", so changing one asset leaves the other untouched.
            /// </summary>
            public static readonly string NEXT_PICKUP_CHARA_VIEW = ROOT_PARTS + "ScoutCatalog/NextPickUpCharaDataView";

            // カタログ：詳細情報上部分
            public static readonly string SCOUT_DETAIL_DATA_VIEW = ROOT_PARTS + "ScoutCatalog/ScoutCatalogCharaDetailDataView";
            
        }
        //--------
        // イベント
        //--------
        public class EVENT
        {
            // イベント：イベントミッション：ギフト
            public static readonly string EVENT_GIFT_DATA_VIEW             = ROOT_PARTS + "Event/EventGiftDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/EventGiftRankingDataView".
            /// EVENT_GIFT_RANKING_GROUP_DATA_VIEW a few lines down is a different prefab,
            /// "EventGiftRankingGroupDataView", despite the shared stem.
            /// </summary>
            public static readonly string EVENT_GIFT_RANKING_DATA_VIEW     = ROOT_PARTS + "Event/EventGiftRankingDataView";

            // イベント：イベントミッション：トップ
            public static readonly string EVENT_GIFT_RANKING_GROUP_DATA_VIEW = ROOT_PARTS + "Event/EventGiftRankingGroupDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/EventGiftGradeGroupDataView". Like the ranking
            /// group above, it sits directly in the Event parts folder rather than in one of the
            /// numbered event subfolders.
            /// </summary>
            public static readonly string EVENT_GIFT_GRADE_GROUP_DATA_VIEW   = ROOT_PARTS + "Event/EventGiftGradeGroupDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/SelectEventStageGroup".
            /// PARTS.LIVE.SELECT_STAGE_GROUP is a different asset,
            /// "Prefabs/Parts/Live/SelectStageGroup", so the live and event stage group parts can
            /// be changed independently.
            /// </summary>
            public static readonly string EVENT_SELECT_STAGE_GROUP           = ROOT_PARTS + "Event/SelectEventStageGroup";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/EventResultDataView". It is a part path under
            /// ROOT_PARTS, separate from the event result modals listed in MODAL.
            /// </summary>
            public static readonly string EVENT_RESULT_DATA_VIEW             = ROOT_PARTS + "Event/EventResultDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/EventRankingtDataView". PARTS.LIVE has a field with
            /// the same name, RANKING_DATA_VIEW, that points to
            /// "Prefabs/Parts/Live/RankingDataView". Callers must qualify the nested class to get
            /// the right one, and an unqualified reference under using static of both classes would
            /// be ambiguous.
            /// </summary>
            public static readonly string RANKING_DATA_VIEW                  = ROOT_PARTS + "Event/EventRankingtDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/EventScoreRankingtDataView". It is a separate
            /// prefab from RANKING_DATA_VIEW above, and the two file names differ only by "Score".
            /// </summary>
            public static readonly string SCORE_RANKING_DATA_VIEW            = ROOT_PARTS + "Event/EventScoreRankingtDataView";

            //交換所アイテムリスト
            public static readonly string EVENT_EXCHANGE_ITEM_DATA_VIEW = ROOT_PARTS + "Event/EventExchangeItemDataView";
            //交換所アイテムリスト
            public static readonly string EVENT_EXCHANGE_USER_ITEM_DATA_VIEW = ROOT_PARTS + "Event/EventExchangeUserItemDataView";
            //交換所チェックアイテムリスト
            public static readonly string EVENT_CHECK_EXCHANGE_ITEM_DATA_VIEW = ROOT_PARTS + "Event/EventCheckExchangeItemDataView";

            // イベント：ビンゴ：カード
            static readonly string ROOT_BINGO                             = ROOT_PARTS + "Event/2_Bingo/";
            /// <summary>
            /// ROOT_BINGO, declared just above, must stay above this line and every other bingo
            /// field, because static initializers in EVENT run in textual order. If ROOT_BINGO were
            /// still null here, this path would become plain "EventBingoCardDataView". As written,
            /// it resolves to "Prefabs/Parts/Event/2_Bingo/EventBingoCardDataView".
            /// </summary>
            public static readonly string EVENT_BINGO_CARD_DATA_VIEW      = ROOT_BINGO + "EventBingoCardDataView";
            // イベント：ビンゴ：交流ギフト
            public static readonly string EVENT_BINGO_GIFT_DATA_VIEW      = ROOT_BINGO + "BingoEventGiftDataView";
            // イベント：ビンゴ：投稿グループ
            public static readonly string EVENT_BINGO_POST_GRUOP_DATA_VIEW = ROOT_BINGO + "BingoEventPostGroupDataView";
            // イベント：ビンゴ：投稿項目
            public static readonly string EVENT_BINGO_POST_ITEM_DATA_VIEW = ROOT_BINGO + "BingoEventPostItemDataView";
            // イベント：ミッション：マップチップ
            static readonly string ROOT_MISSION = ROOT_PARTS + "Event/7_MissionEvent/";
            /// <summary>
            /// Same ordering rule as ROOT_BINGO: ROOT_MISSION, declared just above, must precede
            /// this and the other mission fields. This path resolves to
            /// "Prefabs/Parts/Event/7_MissionEvent/MissionEventMapChipDataView". The
            /// "7_MissionEvent" folder name matches the one holding the mission panels under
            /// "Prefabs/Pages/Event/".
            /// </summary>
            public static readonly string EVENT_MISSION_MAP_CHIP_DATA_VIEW = ROOT_MISSION + "MissionEventMapChipDataView";
            // イベント：ミッション：ターゲット
            public static readonly string EVENT_MISSION_TARGET_DATA_VIEW   = ROOT_MISSION + "MissionEventTargetDataView";
            // イベント：ミッション：ギフト
            public static readonly string EVENT_MISSION_GIFT_DATA_VIEW = ROOT_MISSION + "MissionEventGiftDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/7_MissionEvent/MissionEventMapGiftView". Together
            /// with EVENT_MISSION_GIFT_DATA_VIEW above and the content variant below, the mission
            /// event has three separate gift prefabs that share the prefix but no asset.
            /// </summary>
            public static readonly string EVENT_MISSION_MAP_GIFT_VIEW     = ROOT_MISSION + "MissionEventMapGiftView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/7_MissionEvent/MissionEventContentGiftView". It
            /// differs from the map variant above only in the "Content" part of the file name.
            /// </summary>
            public static readonly string EVENT_MISSION_CONTENT_GIFT_VIEW = ROOT_MISSION + "MissionEventContentGiftView";
            // イベント：ミッション：報酬
            public static readonly string EVENT_MISSION_REWARD_DATA_VIEW   = ROOT_MISSION + "MissionEventRewardDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/7_MissionEvent/MissionRewardGroupDataView". The
            /// file name starts with "MissionReward" rather than the "MissionEvent" stem of the
            /// other files in this folder, so a search for "MissionEvent" would not find it.
            /// </summary>
            public static readonly string EVENT_MISSION_REWARD_GROUP = ROOT_MISSION + "MissionRewardGroupDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/7_MissionEvent/MissionRewardGroupItemDataView". It
            /// is the item prefab paired by name with the group path above and built on the same
            /// ROOT_MISSION prefix.
            /// </summary>
            public static readonly string EVENT_MISSION_REWARD_GROUP_ITEM_DATA_VIEW = ROOT_MISSION + "MissionRewardGroupItemDataView";

            //イベント：イベント：交流会ミッション：報酬
            static readonly string ROOT_TOUR                          = ROOT_PARTS + "Event/9_TourEvent/";
            /// <summary>
            /// ROOT_TOUR, declared just above, is read by this field alone and must stay above this
            /// line. The value is "Prefabs/Parts/Event/9_TourEvent/TourEventRewardGroupDataView".
            /// </summary>
            public static readonly string EVENT_TOUR_REWARD_GROUP     = ROOT_TOUR + "TourEventRewardGroupDataView";

            //カタログに付属するイベント用のデータビュー
            public static readonly string PAST_EVENT_BANNER_DATA_VIEW = ROOT_PARTS + "Event/0_PastEvent/PastEventBannerDataView";

            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/EventItem", directly in the Event parts folder. The
            /// appeal event's item on the next path sits one level deeper, in "Event/AppealEvent/".
            /// </summary>
            public static readonly string EVENT_ITEM = ROOT_PARTS + "Event/EventItem";
            // イベント：アピールイベントのアイテム
            public static readonly string APPEAL_EVENT_ITEM = ROOT_PARTS + "Event/AppealEvent/AppealEventItem";

            // ループイベント
            static readonly string ROOT_LOOP = ROOT_PARTS + "Event/12_LoopEvent/";
            /// <summary>
            /// First of four paths built on ROOT_LOOP, so ROOT_LOOP must stay above all of them;
            /// this one resolves to "Prefabs/Parts/Event/12_LoopEvent/LoopEventHeaderView". The
            /// "12_LoopEvent" folder name is also used by the loop page, the loop panels and the
            /// loop gift modal under Pages and Modal.
            /// </summary>
            public static readonly string LOOP_EVENT_HEADER_VIEW = ROOT_LOOP + "LoopEventHeaderView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/12_LoopEvent/LoopEventEffectDataView", reading
            /// ROOT_LOOP like the header path above.
            /// </summary>
            public static readonly string LOOP_EVENT_EFFECT_DATA_VIEW = ROOT_LOOP + "LoopEventEffectDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/12_LoopEvent/LoopEventRoundRewardView", the third
            /// of the ROOT_LOOP paths.
            /// </summary>
            public static readonly string LOOP_EVENT_ROUND_REWARD_VIEW = ROOT_LOOP + "LoopEventRoundRewardView";
            /// <summary>
            /// Last of the ROOT_LOOP paths: "Prefabs/Parts/Event/12_LoopEvent/LoopEventMusicView".
            /// Any new loop part added to this class must also sit below ROOT_LOOP's declaration to
            /// receive the prefix.
            /// </summary>
            public static readonly string LOOP_EVENT_MUSIC_VIEW = ROOT_LOOP + "LoopEventMusicView";

            // イベント：ボックスガチャの商品
            public static readonly string EVENT_BOX_GACHA_ITEM_DATA_VIEW = ROOT_PARTS + "Event/EventBoxGachaItemDataView";
            // イベント：ボックスガチャの各利益表示
            public static readonly string EVENT_BOX_GACHA_LINUP_DATA_VIEW = ROOT_PARTS + "Event/EventBoxGachaLineupDataView";
            // イベント：ボックスガチャの演出結果で入手したアイテム
            public static readonly string EVENT_BOX_GACHA_GET_ITEM_DATA_VIEW = ROOT_PARTS + "Event/EventBoxGachaGetItemDataView";
            // イベント：ボックスガチャの演出結果でのの商品ビュー
            public static readonly string EVENT_BOX_GACHA_RESULT_DATA_VIEW = ROOT_PARTS + "Event/EventBoxGachaResultDataView";

            // ゲリライベント：ハイスコア報酬
            public static readonly string EVENT_GUERRILLA_HIGHSCORE_REWARD_GROUP = ROOT_PARTS + "Event/GuerrillaEvent/GuerrillaHighScoreRewardGroup";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/GuerrillaEvent/GuerrillaHighScoreRewardItem" and is
            /// paired with the reward group path above. The three guerrilla paths spell out
            /// "Event/GuerrillaEvent/" from ROOT_PARTS each time instead of going through a local
            /// prefix field, so moving that folder means editing each string.
            /// </summary>
            public static readonly string EVENT_GUERRILLA_HIGHSCORE_REWARD_ITEM = ROOT_PARTS + "Event/GuerrillaEvent/GuerrillaHighScoreRewardItem";
            // ゲリライベント：ハイスコアフレンド
            public static readonly string EVENT_GUERRILLA_HIGHSCORE_FRIEND_DATA_VIEW = ROOT_PARTS + "Event/GuerrillaEvent/GuerrillaHighScoreFrindDataView";

            // アピールイベント：報酬
            public static readonly string APPEA_EVENT_REWARD_GROUP_VIEW = ROOT_PARTS + "Event/AppealEvent/AppealEventRewardGroupView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/AppealEvent/AppealEventRewardView". It sits beside
            /// the group view above in "Event/AppealEvent/", the folder that also holds
            /// APPEAL_EVENT_ITEM.
            /// </summary>
            public static readonly string APPEA_EVENT_REWARD_VIEW = ROOT_PARTS + "Event/AppealEvent/AppealEventRewardView";

            // エリアミッションイベント：報酬
            public static readonly string EVENT_AREA_MISSION_REWARD_GROUP = ROOT_PARTS + "Event/AreaMissionEvent/AreaMissionRewardGroupDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/AreaMissionEvent/AreaMissionEventRewardDataView".
            /// The group prefab above is named "AreaMissionRewardGroupDataView", without "Event",
            /// so the two asset names do not share one stem.
            /// </summary>
            public static readonly string EVENT_AREA_MISSION_REWARD_DATA_VIEW = ROOT_PARTS + "Event/AreaMissionEvent/AreaMissionEventRewardDataView";

            // メドレーイベント：セットリスト
            public static readonly string EVENT_MEDLEY_SET_LIST_DATA_VIEW = ROOT_PARTS + "Event/MedleyEvent/MedleyEventGroupDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/MedleyEvent/MedleyEventGroupDifficultyDataView".
            /// The set list fields here point at assets named with "Group" rather than "SetList",
            /// so the field names and asset names differ.
            /// </summary>
            public static readonly string EVENT_MEDLEY_SET_LIST_DIFFICULTY_DATA_VIEW = ROOT_PARTS + "Event/MedleyEvent/MedleyEventGroupDifficultyDataView";
            /// <summary>
            /// EVENT_MEDLEY_MUSIC_DATA_VIEW resolves to
            /// "Prefabs/Parts/Event/MedleyEvent/MedleyEventMusicJacketView"; the asset name carries
            /// "Jacket" where the field name ends in DATA_VIEW.
            /// </summary>
            public static readonly string EVENT_MEDLEY_MUSIC_DATA_VIEW = ROOT_PARTS + "Event/MedleyEvent/MedleyEventMusicJacketView";
            // メドレーイベント：セットリストミッション
            public static readonly string EVENT_MEDLEY_SET_LIST_MISSION_DATA_VIEW = ROOT_PARTS + "Event/MedleyEvent/MedleyEventSetListMissionDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Event/MedleyEvent/MedleyEventSetListRewardDataView",
            /// beside the set list mission view above. Unlike the group paths, these two asset
            /// names do contain "SetList".
            /// </summary>
            public static readonly string EVENT_MEDLEY_SET_LIST_REWARD_DATA_VIEW = ROOT_PARTS + "Event/MedleyEvent/MedleyEventSetListRewardDataView";
        }

        //--------
        // フレンド
        //--------
        public class FRIEND
        {
            // フレンドトップ
            public static readonly string FRIEND_DATA_VIEW = ROOT_PARTS + "Friend/FriendAgreementView";
            // フレンド承認リスト
            public static readonly string FRIEND_AGREEMENT_VIEW = ROOT_PARTS + "Friend/UserDataView";
        }

        //--------
        // アイテム
        //--------
        public class ITEM
        {
            // アイテム
            public static readonly string ITEM_DATA_VIEW          = ROOT_PARTS + "Item/ItemDataView";
            // 使用アイテム
            public static readonly string USE_ITEM_DATA_VIEW      = ROOT_PARTS + "Item/UseItemDataView";
            // カタログアイテム
            public static readonly string CATALOG_ITEM_DATA_VIEW  = ROOT_PARTS + "Item/CatalogItemDataView";
            // 回復アイテム
            public static readonly string CURE_ITEM_DATA_VIEW     = ROOT_PARTS + "Item/CureItemDataView";
            // 回復アイテム回復タイプ選択
            public static readonly string CURE_CONSUME_ITEM_DATA_VIEW = ROOT_PARTS + "Item/CureConsumeItemDataView";
            // 回復アイテム回復選択
            public static readonly string SELECT_CURE_ITEM_VIEW = ROOT_PARTS + "Item/SelectCureItemView";
            // 回復ステラ回復選択
            public static readonly string SELECT_CURE_STELLA_VIEW = ROOT_PARTS + "Item/SelectCureStellaView";

            // マルチカタログ詳細
            public static readonly string MULTI_CATALOG_DETAI_VIEW  = ROOT_PARTS + "Item/MultiCatalogDetailView";

            // 交換所
            public static readonly string CONVERT_ITEM_DATA_VIEW = ROOT_PARTS + "Item/ConvertItemDataView";
        }

        //--------
        // ショップ
        //--------
        public class SHOP
        {
            // ショップ商品ビュー
            public static readonly string SHOP_DATA_VIEW        = ROOT_PARTS + "Shop/ShopDataView";
            // ショップキャンペーンビュー
            public static readonly string SHOP_CAMPAIGN_DATA_VIEW    = ROOT_PARTS + "Shop/ShopCampaignDataView";
            // ショップキャンペーン商品ビュー
            public static readonly string SHOP_CAMPAIGN_ITEM_DATA_VIEW    = ROOT_PARTS + "Shop/ShopCampaignItemDataView";
            // ショップ：入手ログ
            public static readonly string SHOP_LOG_DATA_VIEW        = ROOT_PARTS + "Shop/ShopLogDataView";
            // ショップ：消費ログ
            public static readonly string SHOP_USE_LOG_DATA_VIEW        = ROOT_PARTS + "Shop/ShopUseLogDataView";
            // 購入情報送信
            public static readonly string SHOP_SEND_STORE = ROOT_PARTS + "Shop/SendAppleStore";
        }

        //--------
        // ヘルプ／よくある質問
        //--------
        public class HELP
        {
			// ヘルプ・よくある質問トップ
			public static readonly string HELP_DATA_VIEW    = ROOT_PARTS + "Help/HelpDataView";
            // ヘルプ・よくある質問項目
            public static readonly string HELP_ITEM_DATA_VIEW    = ROOT_PARTS + "Help/HelpItemDataView";
			// よくある質問
			public static readonly string FAQ_DATA_VIEW    = ROOT_PARTS + "Help/FaqDataView";
        }

        /// <summary>
        /// Parts for the information screen: four prefabs under "Prefabs/Parts/Info/". Its
        /// EVENT_DATA_VIEW is a different path from anything in the EVENT class above. Its
        /// MAINTENANCE_DATA_VIEW is a different path from the MAINTENANCE panel,
        /// "Prefabs/Pages/Title/MaintenancePanel". The nested class qualifier is what keeps such
        /// same-sounding names apart.
        /// </summary>
        public class INFO
        {
            /// <summary>
            /// Resolves to "Prefabs/Parts/Info/InfoDataView".
            /// </summary>
            public static readonly string INFO_DATA_VIEW    = ROOT_PARTS + "Info/InfoDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Info/ImportantDataView".
            /// </summary>
            public static readonly string IMPORTANT_DATA_VIEW = ROOT_PARTS + "Info/ImportantDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Info/MaintenanceDataView", a part path, not the
            /// maintenance panel path in PANELS.
            /// </summary>
            public static readonly string MAINTENANCE_DATA_VIEW = ROOT_PARTS + "Info/MaintenanceDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Info/EventDataView".
            /// </summary>
            public static readonly string EVENT_DATA_VIEW = ROOT_PARTS + "Info/EventDataView";
        }

        //--------
        // ガチャ
        //--------
        public class GACHA
        {
            // ガチャ：ガチャグループ
            public static readonly string OLD_GACHA_GROUP_DATA_VIEW = ROOT_PARTS + "Gacha/GachaGroupDataView";
            // ガチャボタンビュー
            public static readonly string GACHA_BUTTON        = ROOT_PARTS + "Gacha/GachaButton";
            // ガチャキャラビュー
            public static readonly string CHARA_DATA_VIEW     = ROOT_PARTS + "Gacha/GachaCharaDataView";
            // ガチャ：結果
            public static readonly string GACHA_RESULT_DATA_VIEW = ROOT_PARTS + "Gacha/GachaResultDataView";
            // ガチャ：付属
            public static readonly string GACHA_ADDITIONAL_ITEM_DATA_VIEW = ROOT_PARTS + "Gacha/GachaAdditionalItemDataView";
            // ガチャ：履歴
            public static readonly string GACHA_HISTORY_DATA_VIEW = ROOT_PARTS + "Gacha/GachaHistoryDataView";

            // GachaTop
            public static readonly string GACHA_TOP_HEADER = ROOT_PARTS + "Gacha/Top/GachaTopHeaderDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Gacha/Top/GachaGroupDataView". OLD_GACHA_GROUP_DATA_VIEW
            /// above points at a file with the same name, "Prefabs/Parts/Gacha/GachaGroupDataView",
            /// so only the "Top/" folder tells the two prefabs apart. Moving either file into the
            /// other's folder would make both fields name the same path.
            /// </summary>
            public static readonly string GACHA_GROUP_DATA_VIEW = ROOT_PARTS + "Gacha/Top/GachaGroupDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Gacha/Top/GachaGroupBannerDataView". It is the banner
            /// part in the Top folder, alongside the group part above and GACHA_TOP_HEADER.
            /// </summary>
            public static readonly string GACHA_GROUP_BANNER_DATA_VIEW = ROOT_PARTS + "Gacha/Top/GachaGroupBannerDataView";
            // GachaBtnViev
            private static string ROOT_BUTTON_DATA_VIEW = ROOT_PARTS + "Gacha/ButtonDataView/";
            /// <summary>
            /// Built on the private ROOT_BUTTON_DATA_VIEW declared just above, which must stay
            /// above all five button paths so that textual-order initialization fills it in first.
            /// This one resolves to "Prefabs/Parts/Gacha/ButtonDataView/GachaBaseButtonDataView".
            /// GACHA_BUTTON above, "Prefabs/Parts/Gacha/GachaButton", is a separate prefab outside
            /// this folder.
            /// </summary>
            public static readonly string GACHA_BASE_BTN_DATA_VIEW = ROOT_BUTTON_DATA_VIEW + "GachaBaseButtonDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Gacha/ButtonDataView/GachaFriendButtonDataView".
            /// </summary>
            public static readonly string GACHA_FRIEND_BTN_DATA_VIEW = ROOT_BUTTON_DATA_VIEW + "GachaFriendButtonDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Gacha/ButtonDataView/GachaEventButtonDataView".
            /// </summary>
            public static readonly string GACHA_EVENT_BTN_DATA_VIEW = ROOT_BUTTON_DATA_VIEW + "GachaEventButtonDataView";
            /// <summary>
            /// The scout button shares the gacha button folder: the path is
            /// "Prefabs/Parts/Gacha/ButtonDataView/ScoutButtonDataView", not one in the
            /// ScoutCatalog parts folder.
            /// </summary>
            public static readonly string SCOUT_BTN_DATA_VIEW = ROOT_BUTTON_DATA_VIEW + "ScoutButtonDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Gacha/ButtonDataView/GachaSetButtonDataView", the last
            /// path built on ROOT_BUTTON_DATA_VIEW.
            /// </summary>
            public static readonly string GACHA_SET_BTN_DATA_VIEW = ROOT_BUTTON_DATA_VIEW + "GachaSetButtonDataView";

        }

        //--------
        // ゲームパート：ギャラリー
        //--------
        public class GALLERY
        {
            // ギャラリー：フォトの一覧（右側の長い部分）
            public static readonly string PHOTO_DATA_VIEW       = ROOT_PARTS + "Gallery/GalleryPhotoDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Gallery/GalleryPhotoListView", a different prefab from
            /// PHOTO_DATA_VIEW above ("GalleryPhotoDataView"). MOVIE_DATA_VIEW_PANEL below follows
            /// the same ListView naming.
            /// </summary>
            public static readonly string PHOTO_DATA_VIEW_PANEL = ROOT_PARTS + "Gallery/GalleryPhotoListView";
            /// <summary>
            /// One page of the gallery movie list.
            /// </summary>
            public static readonly string MOVIE_DATA_VIEW_PANEL = ROOT_PARTS + "Gallery/GalleryMovieListView";
 
            /// <summary>
            /// Resolves to "Prefabs/Parts/Gallery/PhotoView"; unlike its neighbours, the file name
            /// has no "Gallery" prefix.
            /// </summary>
            public static readonly string PHOTO_VIEW      = ROOT_PARTS + "Gallery/PhotoView";
 
            // ギャラリー：プロフィール：キャラ
            public static readonly string PROFILE_CHARA      = ROOT_PARTS + "Gallery/GalleryActorCharaDataView";

            // ギャラリー：プロフィール：キャラ名
            public static readonly string CHARA_NAME_VIEW       = ROOT_PARTS + "Gallery/GalleryCharaNameDataView";

            // ギャラリー：パノラマグループ
            public static readonly string PANORAMA_GROUP_DATA_VIEW      = ROOT_PARTS + "Gallery/GalleryPanoramaGroupDataView";
            // ギャラリー：パノラマ一覧（右側の長い部分）
            public static readonly string PANORAMA_LIST_ROW_DATA_VIEW   = ROOT_PARTS + "Gallery/GalleryPanoramaListRowDataView";
		}


        //--------
        // ログインボーナス
        //--------
        public class LOGIN_BONUS
        {
	    	// ログインボーナスのアイテム表示
        	public static readonly string LOGINBONUS_DATA_VIEW = ROOT_PARTS + "LoginBonus/LoginBonusItemDataView";
            // シリアルコードの特典アイテム用のデータビュー
            public static readonly string SUB_LOGINBONUS_DATA_VIEW = ROOT_PARTS + "LoginBonus/SubLoginBonus/SubLoginBonusItemDataView";
        }

        /// <summary>
        /// Its only member is the tap marker path, "Prefabs/Parts/Tap/TapView", reached as
        /// PARTS.TAP.TAP_VIEW.
        /// </summary>
        public class TAP
        {
            // タップした場所を表示
            public static readonly string TAP_VIEW = ROOT_PARTS + "Tap/TapView";
        }

        //--------
        // ソート
        //--------
        public class SORT
        {
            // ソートボタン
            public static readonly string SORT_BUTTON_VIEW = ROOT_PARTS + "Common/SortButtonDataView";
        }
        //--------
        // フィルター
        //--------
        public class FILTER
        {
            // スキルフィルターボタン
            public static readonly string SKILL_FILTER_BUTTON_VIEW = ROOT_PARTS + "Common/SkillFilterButtonDataView";
        }


        //--------
        // チュートリアル
        //--------
        public class TUTORIAL
        {
            // 対象のキャラ以外表示しない場合に使用
            public static readonly string DISPLAY_ONLY_TARGET = ROOT_PARTS + "Tutorial/displayOnlyTarget";
        }
        //--------
        // バナー
        //--------
        public class BANNER
        {
            //バナー
            public static readonly string HOME_BANNER = ROOT_PARTS + "Common/HomeBannerDataView";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Common/DailyBannerDataView". The "Common" parts folder
            /// also holds HOME_BANNER, the sort and skill filter buttons and CHARA.POINTER, so
            /// parts from several nested classes live there.
            /// </summary>
            public static readonly string DAILY_BANNER = ROOT_PARTS + "Common/DailyBannerDataView";
        }

        //--------
        // ピンズ
        //--------
        public class PINS
        {
            // ピンズ：マーク
            public static readonly string PINS_MARK_DATA_VIEW   = ROOT_PARTS + "Pins/PinsMarkDataView";
            // ピンズ：リスト
            public static readonly string PINS_LIST_VIEW        = ROOT_PARTS + "Pins/PinsListView";
        }

        //--------
        // ラビッター
        //--------
        public class RABITTER
        {
            // ラビッター
            public static readonly string RABITTER_DATA_VIEW = ROOT_PARTS + "Rabitter/RabitterDataView";
        }

        //--------
        // ランゲーム
        //--------
        public class RUN_GAME
        {
            // UIオブジェクトの見た目のアセットバンドルパス
            public static readonly string ITEM_VIEW = ROOT_PARTS + "RunGame/RunGameItemView_{0}";

            // ランゲームのスコアビューのアセットバンドルパス
            public static readonly string SCORE_VIEW = ROOT_PARTS + "RunGame/RunGameScoreView";
        }

        //--------
        // プリン工場
        //--------
        public class PUDDING_FACTORY
        {
            // プリン材料の見た目のアセットバンドルパス
            public static readonly string PUDDING_ITEM = ROOT_PARTS + "PuddingFactory/PuddingItem";
        }

        //--------
        // オプション
        //--------
        public class OPTION
        {
            //ホーム背後の一覧ページに作るItemのプレハブのパス
            public static readonly string BACKGROUND_LIST_PAGE_VIEW = ROOT_PARTS + "Option/HomeBg/HomeBgListPageView";
            //ホーム背後の一覧のItemのプレハブのパス
            public static readonly string BACKGROUND_LIST_ITEM_VIEW = ROOT_PARTS + "Option/HomeBg/HomeBgListItemView";
        }

        //--------
        // 秘密基地
        //--------
        public class HALL
        {
            //アバター衣装のサンプルデータ
            public static readonly string SHOP_AVATAR_SAMPLE = ROOT_PARTS + "Hall/Shop/AvatarSample";
            /// <summary>
            /// Resolves to "Prefabs/Parts/Hall/Shop/AvatarSampleBanner", the banner form of
            /// SHOP_AVATAR_SAMPLE above, in the same "Hall/Shop/" folder.
            /// </summary>
            public static readonly string SHOP_AVATAR_SAMPLE_BANNER = ROOT_PARTS + "Hall/Shop/AvatarSampleBanner";
        }
        //--------
        // カタログ
        //--------
        public class CATALOG
        {
            /// <summary>
            /// Sole member of CATALOG, resolving to
            /// "Prefabs/Parts/Catalog/CatalogItemContentDataView". It is distinct from
            /// PARTS.ITEM.CATALOG_ITEM_DATA_VIEW, "Prefabs/Parts/Item/CatalogItemDataView".
            /// </summary>
            public static readonly string CATALOG_ITEM_CONTENT_DATA_VIEW = ROOT_PARTS + "Catalog/CatalogItemContentDataView";
        }
    }


    //--------
    // サブチュートリアルごとのパス。
    // HomePanelを参照してください。
    //--------
    public class SUB_TUTORIAL
    {
        // パネル。
        public static readonly string PANEL_FORMAT = ROOT_PAGES + "SubTutorial/SubTutorialPanel_{0}";

        // 画像を読み込むアニメーション。
        public static readonly string LOAD_IMAGE = ROOT_PAGES + "SubTutorial/SubTutorialLoadImage";
    }

    //===============================================
    //
    // モーダルメッセージの Prefabのパス
    //
    //===============================================
    public class MODAL
    {
		//===============================================
		//
		// デバッグモーダル
		//
		//===============================================
		private static string ROOT_MODAL_DEBUG = ROOT + "Debug/";
        // サーバーのアドレスなど
        public static string DEBUG_CONFIG_SETTING = ROOT_MODAL_DEBUG + "DebugConfigSettingModal";
        // お会計の確認：購入後にいじります
        public static string ACCOUNTING_TEST_MODAL = ROOT_MODAL_DEBUG + "AccountingTestModal";
        // チュートリアルのステップセット
        public static string TUTORIAL_STEP_TEST_MODAL = ROOT_MODAL_DEBUG + "ChangeTutorialStepModal";
        // スキル一覧のフィルター選択用モーダル
        public static string DEBUG_SKILL_LIST = ROOT_MODAL_DEBUG + "DebugSkillListFilterModal";
        // イベントギフト入稿のイベントポイント調整
        public static string DEBUG_GIFT_EVENT_POINT = ROOT_MODAL_DEBUG + "DebugGiftEventPointModal";
        // キャラセレクト
        public static string DEBUG_CHARA_SELECT = ROOT_MODAL_DEBUG + "DebugCharaSelectModal";
        // チームセレクト
        public static string DEBUG_TEAM_SELECT = ROOT_MODAL_DEBUG + "DebugTeamSelectModal";
        // ビンゴのリセット
        public static string DEBUG_RESET_BINGO = ROOT_MODAL_DEBUG + "DebugCleanBingoModal";
        // イベントギフト入稿のイベントアイテム調整
        public static string DEBUG_GIFT_EVENT_ITEM = ROOT_MODAL_DEBUG + "DebugGiftEventItemModal";
        // おはなし配布パッチオープン向けの追加
        public static string DEBUG_CLEAR_MISSION = ROOT_MODAL_DEBUG + "DebugClearMissionModal";
        // アカウント切り替え
        public static string DEBUG_TEST_USER_SET = ROOT_MODAL_DEBUG + "DebugTestUserSetModal";
        // ステージ開放
        public static string DEBUG_STAGE_RELEASE = ROOT_MODAL_DEBUG + "DebugStageReleaseModal";
        // ストーリー開放
        public static string DEBUG_STORY_RELEASE = ROOT_MODAL_DEBUG + "DebugStoryReleaseModal";
        // 未来旅・アドベンチャー開放
        public static string DEBUG_FUTURE_TRAVEL = ROOT_MODAL_DEBUG + "DebugFutureTravelModal";
        // デバッグのプルダウンリスト
        public static string DEBUG_PULL_DOWN_LIST = ROOT_MODAL_DEBUG + "DebugPullDownListModal";
        // 仮イベントビンゴクリア
        public static string DEBUG_CLEAR_BINGO = ROOT_MODAL_DEBUG + "DebugClearBingoModal";
        // ループジャンプ
        public static string DEBUG_JUMP_LOOP = ROOT_MODAL_DEBUG + "DebugJumpLoopModal";

        //------
        // その他
        public static string BUTTON_STANDARD = ROOT_MODAL + "ButtonStandardModal";
        /// <summary>
        /// Resolves to "Prefabs/Modal/MessageModal". Like every MODAL field, it is public static
        /// but not readonly, unlike the PARTS fields, so any code can reassign it at run time; the
        /// value here is only the one set during type initialization.
        /// </summary>
        public static string MESSAGE_MODAL = ROOT_MODAL + "MessageModal";
        /// <summary>
        /// Resolves to "Prefabs/Modal/MenuModal", directly under ROOT_MODAL with no subfolder, as
        /// are most general modals in this block.
        /// </summary>
        public static string MENU_MODAL = ROOT_MODAL + "MenuModal";
		/// <summary>
		/// Resolves to "Prefabs/Modal/TextInputModal". TUTORIAL_NAME_INPUT and
		/// HALL_SLOT_INPUT_NAME_MODAL are separate input prefabs at their own paths, not variants
		/// built from this one.
		/// </summary>
		public static string TEXT_INPUT_MODAL = ROOT_MODAL + "TextInputModal";
		/// <summary>
		/// Resolves to "Prefabs/Modal/AppExcptionModal". PANELS.DEBUG_APP_EXCEPTION is a separate
		/// debug panel at "Prefabs/Debug/DebugAppExceptionPanel".
		/// </summary>
		public static string APP_EXCEPTION_MODAL = ROOT_MODAL + "AppExcptionModal";
        //ライブ：速度変更
		public static string SPEED_SETTING_MODAL = ROOT_MODAL + "SpeedSettingModal";
		//ライブ：チャレンジモード
		public static string LIVE_CHALLENGE_MODAL = ROOT_MODAL + "LiveChallengeModal";
		//ライブ：設定変更
		public static string TIMING_CHECK_MODAL = ROOT_MODAL + "CheckTimingModal";
		/// <summary>
		/// Resolves to "Prefabs/Modal/CheckTimingModal_tutorial", a separate prefab from
		/// TIMING_CHECK_MODAL above. The suffixed variants, this one and "_Result" below, are
		/// listed as their own paths rather than derived from the base string at run time.
		/// </summary>
		public static string TIMING_CHECK_MODAL_TUTORIAL = ROOT_MODAL + "CheckTimingModal_tutorial";
		// ライブ：設定変更のリザルト内に表示
		public static string TIMING_CHECK_MODAL_RESULT = ROOT_MODAL + "CheckTimingModal_Result";
		//ライブ：協力リクエスト（ストーリーチャレンジ）
		public static string SUPPORT_REQUEST_MODAL = ROOT_MODAL + "SupportRequestModal";
		//ライブ：アシストアイテムダイアログ
		public static string LIVE_ASSIST_ITEM_MODAL = ROOT_MODAL + "LiveAssistItemModal";
		//ライブ：楽曲ダウンロードダイアログ
		public static string MUSIC_LOADING_MODAL = ROOT_MODAL + "MusicLoaderModal";
		//ライブ：ゲリラスケジュールダイアログ
		public static string GUERRILLA_SCHEDULE_MODAL = ROOT_MODAL + "GuerrillaScheduleModal";

	    // ストーリーチェンジ確認ダイアログ
	    public static string STORY_PART_CHANGE_MODAL = ROOT_MODAL + "StoryPartChangeModal";
        // ストーリー解放確認ダイアログ
        public static string STORY_PART_UNLOCK_CHECK_MODAL = ROOT_MODAL + "StoryPartUnlockCheckModal";
        // ストーリー解放確認ダイアログ
        public static string STORY_UNLOCK_CHECK_MODAL = ROOT_MODAL + "StoryUnlockCheckModal";
        // 幕間解放確認ダイアログ
        public static string STORY_SIDE_UNLOCK_CHECK_MODAL = ROOT_MODAL + "StorySideUnlockCheckModal";
        // ストーリー解放済みダイアログ
        public static string STORY_RELEASE_MESSAGE_MODAL = ROOT_MODAL + "StoryReleaseMessageModal";
        // ストーリー解放アイテム確認ダイアログ
        public static string STORY_ITEM_CHECK_MODAL = ROOT_MODAL + "StoryItemCheckModal";

        //--------
        // ソートダイアログ
        public static string SORT_MODAL = ROOT_MODAL + "SortModal";
		//--------
		// キャラ一覧（保管庫）用並び替え
		public static string STORAGE_SORT_MODAL = ROOT_MODAL + "StorageSortModal";

		//--------
		// オススメ編成
		public static string RECOMMENDED_MODAL = ROOT_MODAL + "RecommendedModal";

		//--------
		// アドベンチャーのメニューダイアログ
		public static string ADV_OPTION_MODAL = ROOT_MODAL + "AdvOptionModal" ;

		//--------
		// スロットキャラ数がＭＡＸの警告ダイアログ
		public static string CHARA_OVER_MODAL = ROOT_MODAL + "CardMaxModal" ;
		// レアリティチェック
		public static string RARITY_CHECK_MODAL = ROOT_MODAL + "RarityCheckModal" ;
        /// <summary>
        /// Resolves to "Prefabs/Modal/ChatBackGroundSettingModal". The asset name writes
        /// "BackGround" while the field writes BACKGROUND, so a search for the asset should use the
        /// string.
        /// </summary>
        public static string CHAT_BACKGROUND_SETTING_MODAL = ROOT_MODAL + "ChatBackGroundSettingModal";
        /// <summary>
        /// Resolves to "Prefabs/Modal/UpStatusCheckModal", directly under ROOT_MODAL.
        /// </summary>
        public static string UP_STATUS_CHECK_MODAL = ROOT_MODAL + "UpStatusCheckModal";
		// フィルター
		public static string CHARA_FILER_MODAL = ROOT_MODAL + "CharaFilterModal" ;
		// ギャラリーのフィルター
		public static string GALLERY_FILER_MODAL = ROOT_MODAL + "GalleryFilterModal" ;
		// 保管庫に移動確認ダイアログ
		public static string CHECK_MOVE_CHARA_MODAL = ROOT_MODAL + "CheckMoveCharaModal" ;
		// キャラクター保管庫オーバーモーダル
		public static string CHARA_STORAGE_OVER_MODAL =  ROOT_MODAL + "CharaStorageMaxModal" ;
        //プリン工場商品詳細
        public static string PUDDING_ITEM_DETAIL_MODAL = ROOT_MODAL + "PuddingItemDetailModal";
        //プリン工場購入数選択
        public static string PUDDING_ITEM_COUNT_SELECT_MODAL = ROOT_MODAL + "PuddingItemCountSelectModal";

        // ギャラリーのソートダイアログ
        public static string GALLERY_SORT_MODAL = ROOT_MODAL + "GallerySortModal" ;

        // 石購入画面
        public static string EXTENSION_MODAL = ROOT_MODAL + "ExtensionModal" ;

        // 購入確認画面
        public static string PURCHASE_CHECK_MODAL = ROOT_MODAL + "PurchaseCheckModal" ;

        // 回復アイテム使用ダイアログ
        public static string CURE_MODAL = ROOT_MODAL + "CureModal";

        /// <summary>
        /// Resolves to "Prefabs/Modal/PurchaseModal", a different prefab from PURCHASE_CHECK_MODAL
        /// ("PurchaseCheckModal") a few fields above.
        /// </summary>
        public static string PURCHASE_MODAL = ROOT_MODAL + "PurchaseModal" ;

        /// <summary>
        /// Resolves to "Prefabs/Modal/PaidCoinViewModal".
        /// </summary>
        public static string PAID_COIN_VIEW_MODAL = ROOT_MODAL + "PaidCoinViewModal" ;

        // スタミナ回復確認モーダル
        public static string CURE_CONFIRM_MODAL = ROOT_MODAL + "CureConfirmModal";

        //イベントスタミナ回復
        public static string EVENT_STAMINA_CONFIRM_MODAL = ROOT_MODAL + "EventStaminaCureConfirmModal";

        // チュートリアルの名前入力
        public static string TUTORIAL_NAME_INPUT = ROOT_MODAL + "TutorialNameInputModal";

        //チュートリアルの社長会話
        public static string TUTORIAL_TALK_CHARACTOR = ROOT_MODAL + "TutorialPresidentModal";

        //チュートリアルの社長会話音楽流す
        public static string TUTORIAL_TALK_CHARACTOR_MUSIC = ROOT_MODAL + "TutorialPresidentModal_Music";

        //チュートリアルの社長会話OK,Cancel
        public static string TUTORIAL_TALK_CHARACTOR_OK_CANCEL = ROOT_MODAL + "TutorialPresidentOkCancelModal";

        // チュートリアルのキャラクター選択
        public static string TUTORIAL_CHARA_SELECT = ROOT_MODAL + "TutorialSelectCharaModal";

        // ランクアップ報酬画面
        public static string RANK_UP_BONUS_NORMAL = ROOT_MODAL + "RankUpBonusModalNormal";

        // ランクアップ報酬画面
        public static string RANK_UP_BONUS_TICKET = ROOT_MODAL + "RankUpBonusModalTicket";

        // ガチャ演出前の確認ポップアップ
        public static string GACHA_CHECK_MODAL = ROOT_MODAL + "GachaCheckModal" ;

        // ガチャのボーナス画面
        public static string GACHA_BONUS_MODAL = ROOT_MODAL + "GachaBonusModal" ;

        //ガチャ付加アイテムダイアログ
        public static string GACHA_ADDITIONAL_ITEM_MODAL = ROOT_MODAL + "GachaAdditionalItemModal" ;

        //ガチャ提供割合ダイアログ
        public static string GACHA_PROB_MODAL = ROOT_MODAL + "GachaProbModal" ;

        //ガチャ履歴ダイアログ
        public static string GACHA_HISTORY_MODAL = ROOT_MODAL + "GachaHistoryModal";

        //ガチャピックアップキャラ詳細
        public static string GACHA_PICKUP_CHARA_DERAIL_MODAL = ROOT_MODAL + "GachaPickUpCharaDetailModal";

		//ガチャテロップ表示
		public static string GACHA_CONFIRM_MODAL = ROOT_MODAL + "GachaConfirmModal";

        //ガチャのボーナス画面
        public static string SET_GACHA_BONUS_MODAL = ROOT_MODAL + "SetGachaBonusModal";

        // 強制データ修復ダイアログ
        public static string DATA_REPIR_MODAL = ROOT_MODAL + "DateRepirModal";

        // 解放SE付きメッセージ
        public static string UNLOCK_CHECK_MODAL = ROOT_MODAL + "UnlockCheckModal";

        // 汎用テキストスクロールぽっぷあっぷ
        public static string SCROLL_TEXT_MODAL = ROOT_MODAL + "ScrollTextModal";
        /// <summary>
        /// A second, separate prefab, "Prefabs/Modal/ScrollTextModal2", next to "ScrollTextModal".
        /// The "2" is part of the asset name, not an index added at run time.
        /// </summary>
        public static string SCROLL_TEXT_MODAL2 = ROOT_MODAL + "ScrollTextModal2";

        // ヘルプ画像（全体なっが）
        public static string HELP_IMAGE_MODAL = ROOT_MODAL + "HelpImageModal";

        // 画像一枚でよく見たい（有料通貨に使ってます）
        public static string IMAGE_FULL_MODAL = ROOT_MODAL + "ImageFullModal";

        // 画像リスト表示用モーダル（スカウトで解放される衣装で使います）
        public static string IMAGE_LIST_MODAL = ROOT_MODAL + "ImageListModal";

        // 画像とテキストを表示するリストのモーダル（スカウトなどに使ってます）
        public static string IMAGE_TEXT_LIST_MODAL = ROOT_MODAL + "ImageTextListModal";

        //アイテム詳細ダイアログ
        public static string ITEM_DETAIL_MODAL = ROOT_MODAL + "ItemDetailModal";

        //カタログアイテム選択ダイアログ
        public static string CATALOG_ITEM_SELECT_MODAL = ROOT_MODAL + "CatalogItemSelectModal";

        //インフォ表示モーダル
        public static string INFO_MODAL = ROOT_MODAL + "InfoModal";

        //インフォトピック表示モーダル
        public static string INFO_TOPIC_MODAL = ROOT_MODAL + "InfoTopicModal";
        
        //機種変更完了ダイアログ
        public static string MODEL_CHANGE_COMPLETE_MODAL = ROOT_MODAL + "ModelChangeCompleteModal";

        //機種変更確認ダイアログ
        public static string CHECK_MODEL_CHANGE_CODE_TYOE_MODAL = ROOT_MODAL + "CheckModelChangeTypeModal";

        //機種変更コード入力ダイアログ
        public static string MODEL_INPUT_CHANGE_CODE_MODAL = ROOT_MODAL + "ModelInputChangeCodeModal";

		//ログインボーナスダイアログ
        public static string LOGINBONUS_MODAL = ROOT_MODAL + "LoginBonusModal";

        //スキルフィルタダイアログ
        public static string SKILL_FILTER_MODAL = ROOT_MODAL + "SkillFilterModal";

		//機種変更ダイアログ
        public static string MODEL_CHANGE_MODAL = ROOT_MODAL + "ModelChangeModal";

		//機種変更メニューダイアログ
        public static string MODEL_CHANGE_MENU_MODAL = ROOT_MODAL + "ModelChangeMenuModal";

		//機種変更引き継ぎコード生成ダイアログ
        public static string MODEL_CHANGE_GENERATE_COMPLETE_MODAL = ROOT_MODAL + "ModelChangeGenerateCompleteModal";

		//機種変更引き継ぎパス再設定ダイアログ
        public static string MODEL_CHANGE_RE_PASS_MODAL = ROOT_MODAL + "ModelChangeRePassModal";

		//機種変更引き継ぎパス確認ダイアログ
        public static string MODEL_CHANGE_CHECK_PASS_MODAL = ROOT_MODAL + "ModelChangeCheckPassModal";

        //誕生日入力ダイアログ
        public static string INPUT_BIRTHDAY_MODAL = ROOT_MODAL + "InputBirthdayModal";

        //誕生日入力確認ダイアログ
        public static string INPUT_BIRTHDAY_CHECK_MODAL = ROOT_MODAL + "InputBirthdayCheckModal";

        //利用規約・プライバシーポリシー確認ダイアログ
        public static string CHECK_TERMS_PRIVACY_POLICY_MODAL = ROOT_MODAL + "CheckTermsPrivacyPolicyModal";


        //スカウト：PickUp情報選択画面
        public static string SCOUT_PICKUP_SELECT_MODAL = ROOT_MODAL + "ScoutPickUpSelectModal";

		//スカウト：カード確認モーダル
		public static string SCOUT_CHECK_GET_CARD_MODAL = ROOT_MODAL + "ScoutCatalogCheckGetCardModal";

        //スカウト：PickUp開始告知モーダル
        public static string SCOUT_PICK_UP_ANNOUNCE_MODAL = ROOT_MODAL + "PickUpAnnounceModal";

		// スカウト：スカウトポイント Get モーダル
		public static string SCOUT_GET_POINT_MODAL = ROOT_MODAL + "ScoutPointGetModal";

		// イベント：イベントギフト Get モーダル
		public static string EVENT_GIFT_MODAL = ROOT_MODAL + "EventGiftModal";

		// イベント：挑戦状モーダル
        public static string EVENT_CHALLENGE_MODAL = ROOT_MODAL + "EventChallengeModal";

        // イベントライブリザルトの挑戦状を獲得したらやること
        public static string EVENT_LIVE_RESULT_COLLECT_MODAL = ROOT_MODAL + "EventLiveResultCollectModal";

        //// イベントライブリザルトの獲得アイテムモーダル
        public static string EVENT_GET_RESULT_ITEM_MODAL = ROOT_MODAL + "EventResultGetItemModal";

		//// イベントビンゴ：獲得アイテムモーダル
		public static string EVENT_BINGO_GET_ITEM_MODAL = ROOT_MODAL + "EventBingoGetItemModal";

		//// イベントビンゴ：交流ギフトモーダル
		public static string EVENT_BINGO_GIFT_LIST_MODAL = ROOT_MODAL + "EventBingoGiftListModal";

		//// イベントビンゴ：結果モーダル
		public static string EVENT_BINGO_RESULT_MODAL = ROOT_MODAL + "EventBingoResultModal";

		//// イベントビンゴ：カード選択モーダル
		public static string EVENT_BINGO_CARD_SELECT_MODAL = ROOT_MODAL + "EventBingoCardSelectModal";
		//// イベント：ビンゴ：モーダル演出
		public static string EVENT_BINGO_STORY_TITLE_ANIM = ROOT_MODAL + "EventBingoStoryTitleAnimator";
		//// イベントビンゴ：マス詳細モーダル
		public static string EVENT_BINGO_GRID_MODAL = ROOT_MODAL + "EventBingoGridModal";

		//// イベント：交換所チェックモーダル
		public static string EVENT_EXCHANGE_CHECK_MODAL = ROOT_MODAL + "Event/Exchange/EventExchangeCheckModal";

		//// イベント：交換所エラーモーダル
		public static string EVENT_EXCHANGE_ERROR_MODAL = ROOT_MODAL + "Event/Exchange/EventExchangeErrorModal";

		//// ミッションライブリザルトの獲得アイテムモーダル
		public static string EVENT_MISSION_REWARD_MODAL = ROOT_MODAL + "EventMissionStageRewardModal";

		//// 交流会ミッションエリア詳細説明モーダル
        public static string EVENT_TOUR_AREA_DESCRIPTION = ROOT_MODAL + "Event/9_TourEvent/TourEventAreaDescriptionModal";

		//================================
		// ホールイベント
		//================================

		//// 汎用ボタンヘルプ説明モーダル
		public static string EVENT_HALL_BUTTON_STANDARD_MODAL = ROOT_MODAL + "Event/11_HallEvent/HallEventButtonStandardModal";
		//// デッキ編成モーダル
		public static string EVENT_HALL_DECK_EDIT_MODAL = ROOT_MODAL + "Event/11_HallEvent/HallEventDeckEditModal";
		//// キャラ一覧モーダル
		public static string EVENT_HALL_CHARACTER_LIST_MODAL = ROOT_MODAL + "Event/11_HallEvent/HallEventCharacterListModal";
		//// キャラ一覧ソートモーダル
		public static string EVENT_HALL_CHARACTER_LIST_SORT_MODAL = ROOT_MODAL + "Event/11_HallEvent/HallEventCharacterListSortModal";
		//// メンバー属性フィルモーダル
		public static string EVENT_HALL_CHARACTER_LIST_MEMBER_FILTER_MODAL = ROOT_MODAL + "Event/11_HallEvent/HallEventCharacterListMemberFilterModal";
		//// 回復モーダル
		public static string EVENT_HALL_CURE_MODAL = ROOT_MODAL + "Event/11_HallEvent/HallEventCureModal";
		//// 交流規約モーダル
		public static string EVENT_HALL_GIFT = ROOT_MODAL + "Event/11_HallEvent/HallEventGiftModal";
		//// 獲得結果モーダル
		public static string EVENT_HALL_GET_ITEM_MODAL = ROOT_MODAL + "Event/11_HallEvent/HallEventResultGetItemModal";

		//================================
		// ループイベント
		//================================
		//// 交流規約モーダル
		public static string EVENT_LOOP_GIFT = ROOT_MODAL + "Event/12_LoopEvent/LoopEventGiftModal";

		//// アピールイベント：報酬一覧モーダル
		public static string EVENT_APPEAL_REWARD_MODAL = ROOT_MODAL + "Event/AppealEvent/AppealEventAllRewardModal";
		//// メドレーイベント：報酬モーダル
		public static string EVENT_MEDLEY_GIFT_MODAL = ROOT_MODAL + "Event/MedleyEvent/EventMedleyGiftModal";
		//// メドレーイベント：セットリストミッションモーダル
		public static string EVENT_MEDLEY_MISSION_MODAL = ROOT_MODAL + "Event/MedleyEvent/MedleyEventSetListMissionModal";


		//// イベント：ボックスガチャの注意点用
		public static string EVENT_BOX_GACHA_RESET_MODAL = ROOT_MODAL +"Event/EventBoxGachaResetModal";
		
		//// イベント：ボックスガチャの中身を見る用
		public static string EVENT_BOX_GACHA_LINEUP_MODAL = ROOT_MODAL +"Event/EventBoxGachaLineupModal";

		//// ゲリライベントの獲得報酬
		public static string EVENT_GUERRILLA_RESULT_MODAL = ROOT_MODAL + "EventGuerrillaResultModal";
		//// ゲリライベントのVIP
		public static string EVENT_GUERRILLA_RANK_UP_MODAL = ROOT_MODAL + "EventGuerrillaRankUpModal";


		//// 過去イベント：イベントタイプ選択モーダル
		public static string PAST_EVENT_TYPE_SELECT_MODAL = ROOT_MODAL + "PastEventTypeSelectModal";

		// 石購入画面：キャビネット拡張モーダル
		public static string EXTENSION_SELECT_MODAL = ROOT_MODAL + "ExtensionSelectModal";

		// ギフトボックスのリアルタイム取得モーダル
		public static string MAIL_ALL_GET_MODAL = ROOT_MODAL + "MailAllGetModal";

		// 起動回数チェックモーダル
		public static string REVIEW_MODAL = ROOT_MODAL + "ReviewModal" ;

		// フレンド並び替え
		public static string FRIEND_SORT_MODAL = ROOT_MODAL + "FriendSortModal" ;

        // ピンズ解放ダイアログ
        public static string PINS_UNLOCK_MODAL = ROOT_MODAL + "PinsUnlockModal";

        // 回復選択のアイテム情報
        public static string CURE_SHOW_ITEM_MODAL = ROOT_MODAL + "CureItemShowModal";

        // イベントスタミナ回復アイテム
        public static string EVENT_STAMINA_CURE_ITEM_MODAL = ROOT_MODAL +"EventStaminaCureItemModal";

        // 回復選択
        public static string SELECT_CURE_TYPE_MODAL = ROOT_MODAL + "SelectCureTypeModal";

        // 回復アイテムの使用数選択
        public static string CURE_ITEM_COUNT_SELECT_MODAL = ROOT_MODAL + "CureItemCountSelectModal";

		// ラビッターモーダル
		public static string RABITTER_MODAL = ROOT_MODAL + "RabitterModal";

        //--
        // ランゲーム
        //-
        public static string RUN_GAME_RESULT = ROOT_MODAL + "RunGameResultModal";
        /// <summary>
        /// Resolves to "Prefabs/Modal/RunGameStandardModal". The run game modals sit directly under
        /// ROOT_MODAL, unlike the run game panels and parts, which use "RunGame/" subfolders.
        /// </summary>
        public static string RUN_GAME_BUTTON_STANDARD = ROOT_MODAL + "RunGameStandardModal";
        /// <summary>
        /// Resolves to "Prefabs/Modal/RunGamePauseModal".
        /// </summary>
        public static string RUN_GAME_PAUSE = ROOT_MODAL + "RunGamePauseModal";
        /// <summary>
        /// Resolves to "Prefabs/Modal/RunGameMessageModal", a different asset from the general
        /// MESSAGE_MODAL.
        /// </summary>
        public static string RUN_GAME_MESSAGE = ROOT_MODAL + "RunGameMessageModal";
		/// <summary>
		/// MODAL.RUN_GAME_END, "Prefabs/Modal/RunGameEndModal", and the PANELS entry for
		/// RUN_GAME_END, "Prefabs/Pages/RunGame/RunGameEndPanel", share a name but point to
		/// different prefabs.
		/// </summary>
		public static string RUN_GAME_END = ROOT_MODAL + "RunGameEndModal";
        /// <summary>
        /// Resolves to "Prefabs/Modal/RunGameEndingModal", separate from RUN_GAME_END above despite
        /// the similar name.
        /// </summary>
        public static string RUN_GAME_ENDING = ROOT_MODAL + "RunGameEndingModal";

		//--
		// 秘密基地
		//--
		// カタログ編成スロットのタップ時用
		public static string HALL_SLOT_MODAL = ROOT_MODAL + "HallSlotModal";
		// 編成をロードしてきてやること
		public static string HALL_SLOT_LOAD_MODAL = ROOT_MODAL+ "HallSlotLoadModal";
        // 編成の保存
        public static string HALL_SLOT_SAVE_MODAL = ROOT_MODAL + "HallSlotSaveModal";
        //入力
        public static string HALL_SLOT_INPUT_NAME_MODAL = ROOT_MODAL + "HallSlotInputNameModal";
        // レアリティ確認
        public static string HALL_CHECK_RARITY_MODAL = ROOT_MODAL + "Hall/HallOrnamentRarityCheckModal";
        // お話一覧
        public static string HALL_BACKSTAGE_TALK_LIST = ROOT_MODAL + "HallBackStageTalkListModal";
		// フレンドいいね報酬
		public static string HALL_FRIEND_LIKE_REWARD_MODAL = ROOT_MODAL + "Hall/Friend/LikeRewardModal";
		// ショップ
		public static string HALL_SHOP_PURCHACE_MODAL = ROOT_MODAL + "Hall/HallShopPurchaseModal";
        /// <summary>
        /// Resolves to "Prefabs/Modal/Hall/HallSampleSetModal". Like the rarity check and shop
        /// purchase modals, it sits in the "Hall/" subfolder, while the slot and backstage talk
        /// modals sit directly under "Prefabs/Modal/".
        /// </summary>
        public static string HALL_SAMPLE_SET_MODAL = ROOT_MODAL + "Hall/HallSampleSetModal";

        // アイドルパス v2
        // アイドルパス 解説モーダル
        public static string IDOL_PASS_GRID_REWARD_MODAL = ROOT_MODAL +"IdolPassGridRewardModal";
        // パス・にゃんコインの汎用モーダル
        public static string IDOL_PASS_GRID_DETAIL_MODAL = ROOT_MODAL + "IdolPassGridDetailModal";

        //うさぎのノート
        //コマ汎用モーダル
        public static string RABBIT_NOTE_GRID_DETAIL_MODAL = ROOT_MODAL + "GridDetailModal";
        //獲得項目の詳細
        public static string RABBIT_NOTE_ITEM_DETAIL_MODAL = ROOT_MODAL +"RabbitNoteItemDetailModal";
        // 解放メッセージ
        public static string RABBIT_NOTE_MESSAGE_MODAL = ROOT_MODAL +"RabbitNoteMessageModal";
        //消費タイプ選択モーダル
        public static string RABBIT_NOTE_SELECT_CONSUME_TYPE_MODAL = ROOT_MODAL + "RabbitNoteSelectConsumeTypeModal";
        // 石が足りない事ダイアログ
        public static string RABBIT_NOTE_SHORTAGE_STONE_MODAL = ROOT_MODAL +"RabbitNoteShortageStoneModal";
        //お知らせモーダル
        public static string GRID_OPEN_NOTICE_MODAL = ROOT_MODAL + "GridOpenNoticeModal";

        //--
        // カタログ
        //--
        // カタログのアイテム一覧
        public static string CATALOG_ITEM_LIST_MODAL = ROOT_MODAL + "CatalogItemListModal";

        //--
        // PV
        //--
        // Wi-Fiでない時に表示する
        public static string PV_DOWNLOAD_WARNING_MODAL = ROOT_MODAL + "PV/PVDownloadWarningModal";

	}
}
