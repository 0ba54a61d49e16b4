/*
 * Holds the state for one live play as a lazily created singleton: the chosen stage, stage group,
 * music, deck, support card and event figures, plus where to navigate after the game. Each
 * Set*Info entry point clears stage fields with ResetStageInfo, fills the fields for its stage
 * kind, then calls a Set*NextPageInfo method. Those methods record the result and next page/panel
 * targets and mirror them into Cache.kvsUser.musicBreakData, and SetFromBreakData restores them on
 * resume. ExecMusicGame downloads resources, then runs a callback chain (PrepareMusicGame,
 * GetStageConf, GetStageData, GetDeckData, GetAssistItemData, GetEventData, ReadyToPlay) that
 * fills an OtoStageConf before OtoGameLauncher starts the game. SetUserDeckParam reads playEventId
 * and stageKind, so event skill values are computed only if stage info was set first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MusicInterface{
	/// <summary>
	/// Fully built play configuration, stored by ReadyToPlay and read by the StartMusicGame
	/// coroutine; ResetStageConfig destroys it.
	/// </summary>
	private OtoStageConf useStageConfig = null;

	/// <summary>
	/// When true, isResetDataWhenPathTitle and IsForceTransitionToStory return false, and
	/// GetStageConf sets the colour item probability to 0 and the drop list to null; SetSampleInfo
	/// sets it, ResetStageInfo clears it.
	/// </summary>
	public bool isSampleMode			= false; //サンプル、チュートリアル用
	/// <summary>
	/// Goes false whenever ResetStageInfo or ResetMusicInterface nulls mstStageData, and true again
	/// once a Set*Info method or SetFromBreakData stores stage data.
	/// </summary>
	public bool isSetData 
	{
		get
		{
			return this.mstStageData != null;
		}
	}
	public MstStageGroupData mstStageGroup { get; private set; }				//プレイユニット
	public MstStageData mstStageData { get; private set; }				//プレイユニット
	public MstScenarioStageData mstScenarioStageData { get; private set; }	//プレイユニット(シナリオ)
	public bool isScenarioRelease { get; private set; }					//第一段開放かどうか(true:開放)
	public MstMusicData mstMusicData { get; set; }						//プレイユニット
	public UserDeckData userDeckData { get; private set; }				//プレイデッキ
	public FriendParamData supportData { get; set; }					//プレイサポート
	/// <summary>
	/// Refreshed from Cache.kvsOption just before launch in StartMusicGame; GetStageConf reads the
	/// option values directly, not this field.
	/// </summary>
	public bool isLowSpeckMode = false; // falseのときのフレームレート60fpsの場合用を

	public bool isLowestSpeckMode = false;

	//スキルで色属性固定が発生するかの状態用
	public int attributeRed = 0;
	public int attributeGreen = 0;
	public int attributeBule = 0;

	//属性制限
	public OtoAttribute.ATTRIB forceAttribute;
	//プレイイベントid
	public int playEventId;
	//イベントの何日目か
	public int dateCount;
	/// <summary>
	/// Position in a medley set list, counted from 0, stored by SetMedleyEventStageInfo and reset
	/// to 0 by ResetStageInfo.
	/// </summary>
	public int stageCount;

	//一人プレイで楽曲内で色アイテムが入るタイミング確率
	public int colorItemProbability = 0;

	/// <summary>
	/// Bingo card id, written into the bingo panel parameters and used to look up the card's item
	/// border; restored from break data.
	/// </summary>
	public int cardId;
	/// <summary>
	/// Used for the scenario panel parameter and passed to Cache.storySelectData when
	/// MoveResultPanel forces the story screen.
	/// </summary>
	public int storyId;
	//イベントの指定のステージの比率情報
	public MstEventStageRatioData eventStageRatioData;
	public MstEventCostRatioData eventCostRatioData;
	/// <summary>
	/// Chooses between the mission map and a mission stage panel in SetMissionEventNextPageInfo.
	/// </summary>
	public int eventMissionAreaId;
	public Dictionary<int, int> eventAreaMissionData { get; private set; }	//エリアミッション：ミッションとマップの対応
	public APP_DEFINE.EVENT.LIVE_TYPE appealLiveType { get; set; }			//アピール：ライブの種類
	public MstEventMedleyListData mstListData { get; private set; }			//メドレー：セットリスト
	public MedleyMidScoreData midScoreData { get; private set; }				//メドレー：前の曲までのスコア
	public List<int> medleyRankinListIds = new List<int>();					//メドレー：ランクインしたセットリスト
	public EventStamina stamina { get; set; }								//メドレー：イベントスタミナ

	/// <summary>
	/// Passed to playConf.BgmClip in GetStageConf and cleared by ResetMusicInterface.
	/// </summary>
	private AudioClip selectClip;
	private bool skipGame;

	public string baseName = "Base";

    //カードがもらえるタイミングの指定用
	public int getItemBoarder = 3;

	/// <summary>
	/// SetBingoEventInfo overwrites it only with a non-null id; ResetStageInfo leaves it as it was.
	/// </summary>
	public string cardUniqueId = "0";

	//イベントスキルの効果値
	public Dictionary<APP_DEFINE.EVENT.EVENT_SKILL_TYPE, int> eventSkillEffectValues = new Dictionary<APP_DEFINE.EVENT.EVENT_SKILL_TYPE, int>();

	/// <summary>
	/// Written by ExecMusicGame, passed to PrepareMusicGame and onto the launched conf, and read by
	/// isResetDataWhenPathTitle.
	/// </summary>
	public OtoStageConf.STAGE_TYPE stageType = OtoStageConf.STAGE_TYPE.LIVE;
	public APP_DEFINE.LIVE.STAGE_KIND stageKind { get; private set; }		//プレイステージモード

	// エンジョイモードフラグ
	public int seType { get; private set; }

    /// <summary>
    /// Recomputes the cached seType on every call, and UpdateSeConfig copies that cached value, so
    /// ExecDownloadStart's call to this method must come before the game starts. With the enjoy SE
    /// option on and eventSkillEffectValues[CHANGE_SE] = 12, the result is 12; with the option off
    /// or the key absent, it is 0.
    /// </summary>
    public int GetSEType() {
		seType = 0;
		if (Cache.kvsOption.isUseEnjoySe && eventSkillEffectValues != null
		    && eventSkillEffectValues.ContainsKey(APP_DEFINE.EVENT.EVENT_SKILL_TYPE.CHANGE_SE)) {
			seType = eventSkillEffectValues[APP_DEFINE.EVENT.EVENT_SKILL_TYPE.CHANGE_SE];
		}
		return seType;
	}

	//、楽曲の再生内容をフェードインしてから開始する様にするか。
	public bool isLoadMusicInterface {		
		get
		{
			// True only when the next panel parameters carry the "LoadMusicInterface" key, which
			// SetSampleInfo adds when it sends the player back to the screen the sample was
			// started from.
			return nextPanelDisplayOptionParam != null
			      && nextPanelDisplayOptionParam.ContainsKey("LoadMusicInterface");
		}		
	}

	/// <summary>
	/// menusceneに戻る際にデータクリアするかを判定
	/// </summary>
	/// <value><c>true</c> if this instance is reset data when path title; otherwise, <c>false</c>.</value>
	public bool isResetDataWhenPathTitle 
	{
		get
		{
			// Sample plays keep their data whatever the stage type, because sample mode is checked
			// before the switch.
			if(isSampleMode) return false;
			// Only LIVE and NONE return true; every other stage type keeps the data.
			switch(stageType)
			{
				case OtoStageConf.STAGE_TYPE.LIVE:
				case OtoStageConf.STAGE_TYPE.NONE:	// ライブプレイ以外の継続可能画面はStageTypeが不明なためNONEで返ってくるはず
					return true;
			}
			return false;
		}
	}

	/// <summary>
	/// 強制的にストーリー画面に遷移するか
	/// </summary>
	/// <value><c>true</c> if this instance is force transition to story; otherwise, <c>false</c>.</value>
	private bool IsForceTransitionToStory
	{
		get
		{
			// Only a non-sample scenario stage whose scenario data reports HasLivePlayOnly sends
			// MoveResultPanel to the story screen instead of the result screen.
			if(stageKind != APP_DEFINE.LIVE.STAGE_KIND.SCENARIO) return false;
			if(isSampleMode) return false;
			if(mstScenarioStageData == null) return false;
			return mstScenarioStageData.HasLivePlayOnly();
		}
	}

	//事前に作成しておくdisplayOptionがあればここに入る
	public List<AppDisplayOptions.PanelMakeSet> prebPageDisplayOptions { get; private set; }

	/// <summary>
	/// Static template conf received from PrepareMusicGame; GetStageConf clones it for each play,
	/// and ResetStageConfig destroys it and sets it to null.
	/// </summary>
	public static OtoStageConf defaultStageConf { get; private set; }

	/// <summary>
	/// Set only by SetLoopEventLifeInfo and SetFromBreakData; ResetStageInfo does not clear it.
	/// </summary>
	public int eventStamina						{ get; private set; }						//楽曲スタミナプレイ時の現在スタミナ数
	public DateTime eventStaminaUpdateDate	{ get; private set; }						//楽曲スタミナプレイ時スタミナ更新日時

	/// <summary>
	/// Maps an effectTargetId to the summed TARGET_ITEM_COUNT_UP effect values of the deck's event
	/// skills; SetUserDeckParam rebuilds it on each call.
	/// </summary>
	private Dictionary<int, int> _targetEventItemSkillValues = new Dictionary<int, int>();	//イベント対象アイテムのスキル効果値
	public Dictionary<int, int> targetEventItemSkillValues	{ get { return _targetEventItemSkillValues; } }

	/// <summary>
	/// 使用したアイテムリスト
	/// </summary>
	/// <value>The use assist item list.</value>
	public List<MstAssistItemData> useAssistItemList { get; private set; }

	/// <summary>
	/// 使用したアイテム
	/// </summary>
	/// <value>The use assist item list.</value>
	public List<int> useAssistItemIds
	{
		// Builds a new list on every read, so changes to the returned list do not reach
		// useAssistItemList; a null item list gives an empty list.
		get {
			var list = new List<int>();
			if (useAssistItemList != null) {
				foreach(MstAssistItemData data in useAssistItemList) {
					list.Add(data.itemId);
				}
			}
			return list;
		}
	}

	private static MusicInterface _instance = null;	
	/// <summary>
	/// Created on first read; ReseteLiveStageInterface sets the backing field to null so that the
	/// next read creates a fresh instance with default field values.
	/// </summary>
	public static MusicInterface Instance {
		get {
			if(_instance == null)
			{
				_instance = new MusicInterface();
			}
			return _instance;
		}
		set {
			_instance = value;
		}
	}

	public APP_DEFINE.PAGE_ID resultPageID { get; private set; }
	public APP_DEFINE.PANEL_ID resultPanelID { get; private set; }
	public AppData resultDisplayOptionParam { get; private set; }
	public PageDisplayOption resultPageDisplayOption
	{
		get
		{
			// A NONE result page gives null, which makes MoveResultPanel skip the result screen
			// and go straight to MoveNextPanel; the page option is built with an empty parameter.
			if(resultPageID == APP_DEFINE.PAGE_ID.NONE) return null;
			return AppDisplayOptions.GetPageDisplayOption(resultPageID, string.Empty);
		}
	}
	public PanelDisplayOption resultPanelDisplayOption
	{
		get
		{
			// Dumps the stored parameters to the development log before the panel option is built.
			if(resultDisplayOptionParam != null) AppDataDump.DumpData(resultDisplayOptionParam, null, AppDebug.LogType.Devlop);
			// A NONE result panel also gives null, with the same fallback in MoveResultPanel as a
			// NONE page.
			if(resultPanelID == APP_DEFINE.PANEL_ID.NONE) return null;
			return AppDisplayOptions.GetPanelDisplayOption(resultPanelID, resultDisplayOptionParam);
		}
	}

	public APP_DEFINE.PAGE_ID nextPageID { get; private set; }
	public AppData nextPageDisplayOptionParam { get; private set; }

	public APP_DEFINE.PANEL_ID nextPanelID { get; private set; }
	public AppData nextPanelDisplayOptionParam { get; private set; }

	public PageDisplayOption nextPageDisplayOption
	{
		get
		{
			if(nextPageDisplayOptionParam != null) AppDataDump.DumpData(nextPageDisplayOptionParam, null, AppDebug.LogType.Devlop);
			// Unlike the result getters, a NONE next page never gives null here: it falls back to
			// the normal live page option.
			if(nextPageID == APP_DEFINE.PAGE_ID.NONE) return new LiveDisplayOption();//通常のリザルトへ
			return AppDisplayOptions.GetPageDisplayOption(nextPageID, nextPageDisplayOptionParam);
		}
	}

	public PanelDisplayOption nextPanelDisplayOption
	{
		get
		{
			// Logs the target panel id, then dumps any stored panel parameters before the panel
			// option is built.
			AppDebug.Log("nextPanelDisplayOption:" + nextPanelID);
			if(nextPanelDisplayOptionParam != null) AppDataDump.DumpData(nextPanelDisplayOptionParam, null, AppDebug.LogType.Devlop);
			// A NONE next panel falls back to the normal live select panel, so MoveNextPanel gets
			// a non-null option in that case.
			if(nextPanelID == APP_DEFINE.PANEL_ID.NONE) return new LiveSelectPanelDisplayOption();//通常のリザルトへ
			return AppDisplayOptions.GetPanelDisplayOption(nextPanelID, nextPanelDisplayOptionParam);
		}
	}

	///共通のページ情報を作成
	public void ResetPageInfo()
	{
		// Rebuilds both navigation targets from stageKind and the current stage data. A stage kind
		// or event type not named in the switches sets nothing and leaves the previous targets in
		// place.
		AppDebug.Log ("-----ResetPageInfo:" + stageKind);
		switch(stageKind)
		{
			case APP_DEFINE.LIVE.STAGE_KIND.NORMAL:
				SetLiveNextPageInfo();
                break;
			case APP_DEFINE.LIVE.STAGE_KIND.DAILY_EVENT:
				SetDailyEventNextPageInfo();
				break;
            case APP_DEFINE.LIVE.STAGE_KIND.EVENT:

				// For EVENT plays the event type decides the destination; if the stage data is not
				// MstEventStageData, no target is set.
				var eventStage = mstStageData as MstEventStageData;
				if(eventStage != null)
				{
					AppDebug.Log("evStage" + eventStage.eventId);
					// The event master entry is found by the stage's eventId, so the event must be
					// present in Cache.mst.mstEventData.
					var eventData = Cache.mst.mstEventData[eventStage.eventId];
					switch(eventData.eventType)
					{
						case APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY:
							SetBingoEventNextPageInfo();
						break;
						case APP_DEFINE.EVENT.EVENT_TYPE.COLLECTION:
						case APP_DEFINE.EVENT.EVENT_TYPE.COLLECT_HIGHSCORE:
							SetCollectEventNextPageInfo();
							break;
						case APP_DEFINE.EVENT.EVENT_TYPE.MISSION:
							SetMissionEventNextPageInfo();
							break;
						case APP_DEFINE.EVENT.EVENT_TYPE.TOUR:
							SetTourEventNextPageInfo();
							break;
						case APP_DEFINE.EVENT.EVENT_TYPE.LOOP:
							SetLoopEventNextPageInfo();
							break;
						case APP_DEFINE.EVENT.EVENT_TYPE.APPEAL:
							// Rebuilt destinations for appeal events never include a map id, so
							// the player lands on the event top without a mission check.
							SetAppealEventNextPageInfo(false, 0);
							break;
						case APP_DEFINE.EVENT.EVENT_TYPE.AREA_MISSION:
							SetAreaMissionEventNextPageInfo();
							break;
						case APP_DEFINE.EVENT.EVENT_TYPE.MEDLEY:
							SetMedleyEventNextPageInfo();
							break;
					}
				}
				break;
			case APP_DEFINE.LIVE.STAGE_KIND.SCENARIO:
				SetScenarioLiveNextPageInfo();
			break;
		}
	}

	//通常楽曲選択
	public void SetLiveNextPageInfo()
	{
		//結果
		SetResultPageInfo(APP_DEFINE.PAGE_ID.LIVE, APP_DEFINE.PANEL_ID.LIVE_RESULT, null);
		//楽曲選択
		SetNextPageInfo(APP_DEFINE.PAGE_ID.LIVE, null, APP_DEFINE.PANEL_ID.LIVE_SELECT, mstStageData.appData);
	}

	//デイリーイベント楽曲選択（通常楽曲選択と共通化すべき）
	public void SetDailyEventNextPageInfo()
	{
		//結果
		SetResultPageInfo(APP_DEFINE.PAGE_ID.LIVE, APP_DEFINE.PANEL_ID.LIVE_RESULT, null);

		//楽曲選択
		SetNextPageInfo(APP_DEFINE.PAGE_ID.DAILY_EVENT, null, APP_DEFINE.PANEL_ID.DAILY_EVENT_TOP, null);
	}

	/// <summary>
	/// After the result screen, opens the collect event music select, with the collect top panel
	/// built in front of it.
	/// </summary>
	public void SetCollectEventNextPageInfo()
	{
		//結果
		SetResultPageInfo(APP_DEFINE.PAGE_ID.LIVE, APP_DEFINE.PANEL_ID.LIVE_RESULT, null);

		//楽曲選択
		var param = TreeData.Map;
		// The stage must be MstEventStageData; the cast gives null for other stage types, and the
		// member reads that follow need a non-null stage.
		var stage = mstStageData as MstEventStageData;
		// The same param map is passed as both page and panel parameters, so the two share one
		// object.
		param["event_id"] = (TreeData)stage.eventId;
		param["mst_event_stage"] = stage.appData;

		// MoveNextPanel opens prebuilt panels in list order and then the target panel, so
		// EVENT_COLLECT_TOP comes first and the music select panel sits on top of it.
		var prebPageMakeSet = new List<AppDisplayOptions.PanelMakeSet>();
		TreeData preb = TreeData.Map;
		preb["event_id"] = (TreeData)stage.eventId;
		prebPageMakeSet.Add(new AppDisplayOptions.PanelMakeSet(
			APP_DEFINE.PANEL_ID.EVENT_COLLECT_TOP,
			preb
		));
		// Break data is saved, so a resumed session returns to the same two-panel stack.
		SetNextPageInfo(APP_DEFINE.PAGE_ID.EVENT, param, APP_DEFINE.PANEL_ID.EVENT_COLLECT_MUSIC_SELECT, param, true, prebPageMakeSet);

	}

	//ビンゴイベント
	public void SetBingoEventNextPageInfo()
	{
		//結果
		SetResultPageInfo(APP_DEFINE.PAGE_ID.LIVE, APP_DEFINE.PANEL_ID.LIVE_RESULT, null);

		//楽曲選択
		var stage = mstStageData as MstEventStageData;
		// One map serves the card select panel, the event page and the card panel, so all three
		// see the same event id, card id and stage data.
		var param = TreeData.Map;
		param["event_id"] = (TreeData)stage.eventId;
		param["card_id"] = (TreeData)cardId;
		param["mst_event_stage"] = stage.appData;

		var prebPageMakeSet = new List<AppDisplayOptions.PanelMakeSet>();
		// Bingo card select is built before the bingo card panel.
		prebPageMakeSet.Add(new AppDisplayOptions.PanelMakeSet(
			APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_CARD_SELECT,
			param
		)); //cardSelectを挟む. チュートリアルとの兼ね合い
		// The page, the card panel and the prebuilt card select all get the same param object.
		SetNextPageInfo(APP_DEFINE.PAGE_ID.EVENT, param, APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_CARD, param, true, prebPageMakeSet);

	}

	/// <summary>
	/// Sends the player either to the mission map or straight to one mission stage, depending on
	/// whether the area id is known for the event.
	/// </summary>
	public void SetMissionEventNextPageInfo()
	{
		//結果
		SetResultPageInfo(APP_DEFINE.PAGE_ID.LIVE, APP_DEFINE.PANEL_ID.LIVE_RESULT, null);

		//楽曲選択
		var stage = mstStageData as MstEventStageData;
		var param = TreeData.Map;
		// The page parameters carry only the event id, while the panel parameters also carry the
		// area id and, for a known area, an index.
		param["event_id"] = (TreeData)stage.eventId;

		var panelParam = TreeData.Map;
		panelParam["event_id"] = (TreeData)stage.eventId;
		panelParam["area_id"] = (TreeData)eventMissionAreaId;
		// Defaults to the map and switches to the stage panel only when the area exists for this
		// event.
		APP_DEFINE.PANEL_ID panelIdx = APP_DEFINE.PANEL_ID.EVENT_MISSION_MAP;

		// The lookup uses playEventId, not the stage's eventId, so both must name the same event;
		// playEventId must also be a key of eventMissionAreaData.
		if(Cache.mst.eventMissionAreaData[playEventId].ContainsKey(eventMissionAreaId)){
			panelIdx = APP_DEFINE.PANEL_ID.EVENT_MISSION_STAGE;
			// The panel index is zero-based: an area with areaNo 3 gives index 2.
			panelParam["index"] = (TreeData)(Cache.mst.eventMissionAreaData[playEventId][eventMissionAreaId].areaNo - 1);
		}

		var prebPageMakeSet = new List<AppDisplayOptions.PanelMakeSet>();
		prebPageMakeSet.Add(new AppDisplayOptions.PanelMakeSet(
			APP_DEFINE.PANEL_ID.EVENT_MISSION_MAP,
			param
		));
		// No prebuilt list is passed, so the default null clears prebPageDisplayOptions and
		// MoveNextPanel makes a single-panel transition.
		SetNextPageInfo(APP_DEFINE.PAGE_ID.EVENT, param, panelIdx, panelParam);
	}

	public void SetTourEventNextPageInfo()
	{
		//結果
		SetResultPageInfo(APP_DEFINE.PAGE_ID.LIVE, APP_DEFINE.PANEL_ID.LIVE_RESULT, null);
		//楽曲選択
		var param = TreeData.Map;
		// Tour, loop, appeal, area mission and medley destinations take playEventId rather than
		// reading the id from the stage data.
		param["event_id"] = (TreeData)playEventId;
		var prebPageMakeSet = new List<AppDisplayOptions.PanelMakeSet>();
		TreeData preb = TreeData.Map;
		preb["event_id"] = (TreeData)playEventId;
		prebPageMakeSet.Add(new AppDisplayOptions.PanelMakeSet(
			APP_DEFINE.PANEL_ID.EVENT_TOUR_TOP,
			preb
		));
		// The tour top panel is both prebuilt and the target panel, so it appears twice in the
		// list that NextMulti receives.
		SetNextPageInfo(APP_DEFINE.PAGE_ID.EVENT, param, APP_DEFINE.PANEL_ID.EVENT_TOUR_TOP, preb, true, prebPageMakeSet);
	}

	public void SetLoopEventNextPageInfo()
	{
		//結果
		SetResultPageInfo(APP_DEFINE.PAGE_ID.LIVE, APP_DEFINE.PANEL_ID.LIVE_RESULT, null);
		//楽曲選択
		var param = TreeData.Map;
		param["event_id"] = (TreeData)playEventId;

		var prebPageMakeSet = new List<AppDisplayOptions.PanelMakeSet>();
		TreeData preb = TreeData.Map;
		preb["event_id"] = (TreeData)playEventId;
		prebPageMakeSet.Add(new AppDisplayOptions.PanelMakeSet(
			APP_DEFINE.PANEL_ID.EVENT_LOOP_TOP,
			preb
		));
		// Loop events use their own LOOP_EVENT page, unlike the other event types that use EVENT.
		SetNextPageInfo(APP_DEFINE.PAGE_ID.LOOP_EVENT, param, APP_DEFINE.PANEL_ID.EVENT_LOOP_TOP, preb, true, prebPageMakeSet);
	}

	//アピールイベント：マップを指定すると、そのマップのミッション確認から始める
	public void SetAppealEventNextPageInfo(bool isViewMissionCheck, int mapId)
	{
		//結果
		SetResultPageInfo(APP_DEFINE.PAGE_ID.LIVE, APP_DEFINE.PANEL_ID.LIVE_RESULT, null);
		//イベントトップ
		var param = TreeData.Map;
		param["event_id"] = (TreeData)playEventId;
		// map_id is added only when a mission check is asked for; ResetPageInfo and
		// SetAppealEventStageInfo pass false and 0.
		if(isViewMissionCheck) param["map_id"] = (TreeData)mapId;
		SetNextPageInfo(APP_DEFINE.PAGE_ID.EVENT, param, APP_DEFINE.PANEL_ID.EVENT_APPEAL_TOP, param);
	}

	public void SetAreaMissionEventNextPageInfo()
	{
		//結果
		SetResultPageInfo(APP_DEFINE.PAGE_ID.LIVE, APP_DEFINE.PANEL_ID.LIVE_RESULT, null);
		//マップ
		var param = TreeData.Map;
		param["event_id"] = (TreeData)playEventId;
		// The area mission map panel gets the same map as the page.
		SetNextPageInfo(APP_DEFINE.PAGE_ID.EVENT, param, APP_DEFINE.PANEL_ID.EVENT_AREA_MISSION_MAP, param);
	}

	public void SetMedleyEventNextPageInfo()
	{
		//結果
		SetResultPageInfo(APP_DEFINE.PAGE_ID.LIVE, APP_DEFINE.PANEL_ID.LIVE_RESULT, null);
		//イベントトップ
		var param = TreeData.Map;
		param["event_id"] = (TreeData)playEventId;
		// Medley events go to their own page and top panel, both with the event id.
		SetNextPageInfo(APP_DEFINE.PAGE_ID.MEDLEY_EVENT, param, APP_DEFINE.PANEL_ID.EVENT_MEDLEY_TOP, param);
	}

	//シナリオ楽曲選択
	public void SetScenarioLiveNextPageInfo()
	{
		//結果
		SetResultPageInfo(APP_DEFINE.PAGE_ID.LIVE, APP_DEFINE.PANEL_ID.LIVE_RESULT, null);
		//楽曲選択
		var param = TreeData.Map;
		// The story select panel and the story page share this map holding storyId.
		param["story_id"] = (TreeData)storyId;

		var prebPageMakeSet = new List<AppDisplayOptions.PanelMakeSet>();
		// An empty map shared by both prebuilt panels, which open in the order part select,
		// chapter select, then story select on top.
		TreeData preb = TreeData.Map;
		prebPageMakeSet.Add(new AppDisplayOptions.PanelMakeSet(
			APP_DEFINE.PANEL_ID.PART_SELECT,
			preb
		));
		prebPageMakeSet.Add(new AppDisplayOptions.PanelMakeSet(
			APP_DEFINE.PANEL_ID.CHAPTER_SELECT,
			preb
		));
		SetNextPageInfo(APP_DEFINE.PAGE_ID.STORY, param, APP_DEFINE.PANEL_ID.STORY_SELECT, param, true, prebPageMakeSet);
	}

	//チュートリアル楽曲選択
	public void SetTutorialPageInfo(APP_DEFINE.PANEL_ID panelId, AppData panelParam)
	{
		//結果
		SetResultPageInfo(APP_DEFINE.PAGE_ID.LIVE, APP_DEFINE.PANEL_ID.TUTORIAL_LIVE_RESULT, null);
		//楽曲選択
		SetNextPageInfo(APP_DEFINE.PAGE_ID.TUTORIAL, null, panelId, panelParam);
	}

	//チューニング中断開始時、チューニング終了時の通常楽曲選択に戻す情報
	public void SetTuningPageInfo(APP_DEFINE.PAGE_ID nextPageID, AppData pageParam, APP_DEFINE.PANEL_ID nextPanelID, AppData panelParam, List<AppDisplayOptions.PanelMakeSet> prepDispOptions = null)
	{
		//楽曲選択
		SetNextPageInfo(nextPageID, pageParam, nextPanelID, panelParam, true, prepDispOptions);
	}


	//ライブプレイ結果画面の情報
	public void SetResultPageInfo(APP_DEFINE.PAGE_ID resultPageID, APP_DEFINE.PANEL_ID resultPanelID, AppData param = null)
	{
		// Stores the result destination here and in the break data, with no flag to skip the copy;
		// nothing here writes the break data to storage, which happens when StartMusicGame calls
		// Save.
		this.resultPageID = resultPageID;
		this.resultPanelID = resultPanelID;
		this.resultDisplayOptionParam = param;

		Cache.kvsUser.musicBreakData.resultPageID = this.resultPageID;
		Cache.kvsUser.musicBreakData.resultPanelID = this.resultPanelID;
		Cache.kvsUser.musicBreakData.resultPanelParam = this.resultDisplayOptionParam;
	}

	//ライブプレイ結果画面遷移後、...一旦戻る楽曲選択画面の情報
	public void SetNextPageInfo(APP_DEFINE.PAGE_ID nextPageID, AppData pageParam, APP_DEFINE.PANEL_ID nextPanelID, AppData panelParam, bool isSaveBreakData = true, List<AppDisplayOptions.PanelMakeSet> prepDispOptions = null)
	{
		// All five targets are replaced together, so a call without prepDispOptions also drops any
		// earlier prebuilt panel list.
		this.nextPageID = nextPageID;
		this.nextPanelID = nextPanelID;
		this.nextPageDisplayOptionParam = pageParam;
		this.nextPanelDisplayOptionParam = panelParam;
		this.prebPageDisplayOptions = prepDispOptions;
		if(prebPageDisplayOptions != null) AppDebug.Log("SetNextPageInfo:" + prebPageDisplayOptions.Count);
		// With isSaveBreakData false, only the in-memory targets change and the copies in the
		// break data keep their earlier values.
		if(isSaveBreakData)
		{
			Cache.kvsUser.musicBreakData.nextPageID = this.nextPageID;
			Cache.kvsUser.musicBreakData.nextPageParam = this.nextPageDisplayOptionParam;
			Cache.kvsUser.musicBreakData.nextPanelID = this.nextPanelID;
			Cache.kvsUser.musicBreakData.nextPanelParam = this.nextPanelDisplayOptionParam;
			Cache.kvsUser.musicBreakData.prebPageMakeSet = prebPageDisplayOptions;
		}
	}

	//ライブ終了後の遷移
	public void MoveResultPanel()
	{
		// ストーリー遷移
		if(this.IsForceTransitionToStory) {
			// Loads the story data for storyId before the adventure page opens; the method returns
			// before any result page is considered.
			Cache.storySelectData.SetScenarioData(this.storyId);

			AdventurePanelDisplayOption option = new AdventurePanelDisplayOption(true);
			option.SetBackFromFileDownload(false); // 通常動線ではライブは結果からの通信がないのでリザルトからの場合はline_downまでコンプ済み
			AppMgrs.scene.Next(new AdventurePageDsiplayOption(), option, true);
			return;
		}

		// Both options are built before the check; either one being null sends the player past the
		// result screen to the next screen.
		var pageOption = resultPageDisplayOption;
		var panelOption = resultPanelDisplayOption;

		AppDebug.Log(resultPageID + ":" + resultPanelID);
		if(pageOption != null && panelOption != null)
		{
			// The third argument is true here, as in every scene transition this file makes.
			AppMgrs.scene.Next(pageOption, panelOption, true);
		}
		else
		{
			// A result page or panel of NONE skips the result screen, as in SetSampleInfo, and
			// goes on to the next screen.
			MoveNextPanel();
		}

	}

	//楽曲選択画面へ
	public void MoveNextPanel()
	{
		// Reading these getters dumps the stored parameters and, for NONE ids, returns the normal
		// live page and select panel instead of null.
		var pageOption = nextPageDisplayOption;
		var panelOption = nextPanelDisplayOption;
		// Updates the footer's tutorial state from the user's tutorial data before the transition
		// starts.
		AppMgrs.scene.footerCtrl.TutorialActivatePanel(Cache.user.param.tutorialData );

		if(pageOption != null && panelOption != null)
		{
			// Collects the panel options for NextMulti when a prebuilt panel list exists.
			var panelDisplayOptioListnList = new List<PanelDisplayOption>();
			AppDebug.Log ("MoveNextPanel" + prebPageDisplayOptions);
			if(prebPageDisplayOptions != null) 
			{
				AppDebug.Log("preDispOpt:" + prebPageDisplayOptions.Count);
				foreach(var disp in prebPageDisplayOptions)
				{
					// Each prebuilt panel option is built from its panel id and parameters in list
					// order.
					panelDisplayOptioListnList.Add(AppDisplayOptions.GetPanelDisplayOption(disp.panelId, disp.appData));
				}
				// The target panel goes last so it is the one shown on top after NextMulti.
				panelDisplayOptioListnList.Add(panelOption);
				AppMgrs.scene.NextMulti(pageOption, panelDisplayOptioListnList.ToArray(), true);
			}
			else
			{
				// Without prebuilt panels, the move is a single page and panel transition.
				AppMgrs.scene.Next(pageOption, panelOption, true);
			}
			AppDebug.Log("MoveNextPanel");
		}
		else
		{
			// Reached only when a page or panel getter returns null; the live select panel is then
			// opened with the current stage data.
			AppMgrs.scene.Next(new LiveDisplayOption(), new LiveSelectPanelDisplayOption(mstStageData), true);
		}
	}

	/// <summary>
	/// Sessionの中断データからライブステージのインターフェース情報を復元
	/// </summary>
	/// <param name="breakData">Break data.</param>
	public bool SetFromBreakData(MusicBreakData breakData)
	{
		// stageKind is restored first because the stage data switch further down depends on it.
		stageKind = breakData.stageKind;
		AppDebug.Log("[StageKind]breakData:" + breakData.stageKind + ", this." + stageKind);
		//プレイデッキ
		supportData = new FriendParamData(breakData.supportAppData);
		// The brooch list is attached before the deck code calls SetPassiveUpStatus with this
		// support data.
		supportData.BroochList = breakData.SupportBroochList;

		// Deck number 0 means the deck was not one of the user's saved decks, so it is rebuilt
		// slot by slot from the chara unique ids in the break data.
		if(breakData.userDeckNo == 0)
		{
			//未所持プレイデッキ設定
			int no = 0;
			// A temporary deck numbered 0 under the recommended deck message.
			var userDeckData = new UserDeckData(no.ToString(), no, MST_MESSAGE.DECK.DECK_RECOMMENDED);

			var userDeckCharaDict = breakData.userDeckCharaDict;
			// Slots are numbered 1 to 5; a slot number missing from the saved map stays empty.
			for(int i = 1; i <= 5; i ++)
			{
				if(userDeckCharaDict.ContainsKey(i))
				{
					var uniqueId = userDeckCharaDict[i];
					// Each saved unique id must still exist in Cache.user.chara.
					userDeckData.SetSlot(i.ToString(), i, uniqueId, Cache.user.chara[uniqueId]);
				}
			}

			// The total attribute is computed from the filled slots before the chara and passive
			// status updates.
			userDeckData.UpdateTotalAttribute();
			userDeckData.SetCharaUpStatus();
			userDeckData.SetPassiveUpStatus(supportData);
			this.userDeckData = userDeckData;
		}
		else if( Cache.user.deck.ContainsKey(breakData.userDeckNo))
		{
			//所持プレイデッキ設定
			this.userDeckData = Cache.user.deck[breakData.userDeckNo];
			this.userDeckData.SetPassiveUpStatus(supportData);
		}
		//中断データ
		if(breakData.playedStage == null) return false;

		// Rebuilds the concrete stage data type for the stage kind from the saved appData.
		switch(stageKind)
		{
			case APP_DEFINE.LIVE.STAGE_KIND.NORMAL:
				mstStageData = new MstStageData(breakData.playedStage.appData);
				// For normal stages, the colour item rate is taken from the ratio data for the
				// event and stage group at the stage's difficulty label; without a match it keeps
				// its previous value.
				MstStageRatioData mstStageRatio = Cache.mst.GetStageRatioData(breakData.eventId, mstStageData.stage_group_id);
				if(mstStageRatio != null && mstStageRatio.dictDifficultyRatio.ContainsKey(mstStageData.difficulty_label))
				{
					colorItemProbability = mstStageRatio.dictDifficultyRatio[mstStageData.difficulty_label];
					getItemBoarder = 3;
				}
				break;
			case APP_DEFINE.LIVE.STAGE_KIND.EVENT:

				mstStageData = new MstEventStageData(breakData.playedStage.appData);
				//プレイした時の難易度情報に応じた比率指定存在するかを探して入れる
				eventStageRatioData = Cache.mst.GetEventStageRatioData((mstStageData as MstEventStageData).eventId,
				                                                       mstStageData.stage_id);

				// The attribute limit is recomputed from the collect data for the saved day count
				// and stage group; it stays NONE when no such collect data exists.
				forceAttribute = OtoAttribute.ATTRIB.NONE;
				MstEventCollectData mstEventCollect = Cache.mst.GetEventCollectData(breakData.eventId,
				                                                                    breakData.eventDateCount,
				                                                                    mstStageData.stage_group_id);
				if(mstEventCollect != null)
				{
					forceAttribute = mstEventCollect.mainAttribute;
				}

				// The cost ratio, unlike the stage ratio, is restored as saved.
				eventCostRatioData = breakData.eventCostRatioData;
				break;
			case APP_DEFINE.LIVE.STAGE_KIND.DAILY_EVENT:
				mstStageData = new MstDailyEventStageData(breakData.playedStage.appData);
				break;
			case APP_DEFINE.LIVE.STAGE_KIND.SCENARIO:
				storyId = breakData.storyId;
				mstStageData = new MstScenarioStageData(breakData.playedStage.appData);
				// The scenario stage group is rebuilt from the break data here, and again after
				// the switch whenever that group is not null.
				mstScenarioStageData = new MstScenarioStageData(breakData.playedScenarioStageGroup);
				isScenarioRelease = breakData.isScenarioRelease;
				break;
			default:
				// Any other stage kind is rebuilt as a daily event stage and looks up the colour
				// item rate as normal stages do.
				mstStageData = new MstDailyEventStageData(breakData.playedStage.appData);
				MstStageRatioData mstStageRatioData = Cache.mst.GetStageRatioData(breakData.eventId, mstStageData.stage_group_id);
				if(mstStageRatioData != null && mstStageRatioData.dictDifficultyRatio.ContainsKey(mstStageData.difficulty_label))
				{
					colorItemProbability = mstStageRatioData.dictDifficultyRatio[mstStageData.difficulty_label];
					getItemBoarder = 3;
				}
				break;
		}

		// The stage group must be present in the break data, since its music_id is used to find
		// the music data.
		this.mstStageGroup = breakData.playedStageGroup;
		this.mstMusicData = Cache.mst.music[this.mstStageGroup.music_id];
		this.isSampleMode = breakData.isSampleMode;

		resultPageID = breakData.resultPageID;
		resultPanelID = breakData.resultPanelID;
		resultDisplayOptionParam = breakData.resultPanelParam;

		// Navigation targets are restored as saved, so MoveResultPanel and MoveNextPanel behave as
		// they would have in the interrupted session.
		nextPageID = breakData.nextPageID;
		nextPageDisplayOptionParam = breakData.nextPageParam;

		nextPanelID = breakData.nextPanelID;
		nextPanelDisplayOptionParam = breakData.nextPanelParam;
		prebPageDisplayOptions = breakData.prebPageMakeSet;
		this.playEventId = breakData.eventId;
		this.dateCount = breakData.eventDateCount;
		this.cardId = breakData.eventCardId;
		this.cardUniqueId = breakData.eventCardUniqueId;
		// Event skill values are restored as saved rather than recomputed with SetUserDeckParam.
		this.eventSkillEffectValues = breakData.eventSkillEffectValues;
		this._targetEventItemSkillValues = breakData.targetEventItemSkillValues;
		this.useAssistItemList = breakData.useAssistItemList;

		if(breakData.playedScenarioStageGroup != null) {
			mstScenarioStageData = new MstScenarioStageData(breakData.playedScenarioStageGroup);
		}
		// The area id is restored here, but the mission area map data is not.
		this.eventMissionAreaId = breakData.eventMissionAreaId;
		
		//楽曲スタミナ
		eventStamina = breakData.eventStamina;
		// With both stamina fields restored, the method reports success; false comes only from a
		// missing played stage.
		eventStaminaUpdateDate = breakData.eventStaminaUpdateDate;

		return true;
	}

	/// <summary>
	/// Reseteses the live stage interface.
	/// </summary>
	public static void ReseteLiveStageInterface()
	{
		//プレイデッキの引き継ぎを保存
		var userDeck = _instance.userDeckData;
		//チュートリアル中はスタッフロールを見て自動で終わること前提での保存
		if(Cache.user.param.isTutorialEnd)
		{
			// After the tutorial, the deck read before the reset is handed to the fresh instance
			// created by the Instance getter. That instance has playEventId 0, so SetUserDeckParam
			// stores the deck without computing event skills. A MusicInterface instance must
			// already exist here, because _instance is used directly.
			_instance.ResetMusicInterface();
			_instance = null;
			//プレイデッキの引き継ぎを設定
			Instance.SetUserDeckParam(userDeck);
		}
		else
		{
			// During the tutorial, the deck is dropped along with the instance.
			_instance.ResetMusicInterface();
			_instance = null;
		}
	}

	//楽曲の情報関係を破棄
	public void ResetMusicInterface()
	{
		// Clears stage, music and navigation data and destroys the stage confs; event figures such
		// as playEventId and stageKind are left to ResetStageInfo.
		AppDebug.Log("----ResetMusicInterface----");
		mstStageData = null;
		mstScenarioStageData = null;
		mstMusicData = null;
		mstStageGroup = null;
		selectClip = null;

		resultPageID = APP_DEFINE.PAGE_ID.NONE;
		resultPanelID = APP_DEFINE.PANEL_ID.NONE;
		resultDisplayOptionParam = null;

		nextPageID = APP_DEFINE.PAGE_ID.NONE;
		nextPanelID = APP_DEFINE.PANEL_ID.NONE;
		nextPageDisplayOptionParam = null;
		nextPanelDisplayOptionParam = null;

		// Assist items are reset to an empty list rather than null.
		useAssistItemList = new List<MstAssistItemData>();

		ResetStageConfig();
	}

	//ゲームコンフィグの情報リセット
	public void ResetStageConfig()
	{
		// Destroys the Unity objects for both confs before dropping the references, then asks
		// Unity to unload assets that are no longer referenced.
		if(defaultStageConf != null) GameObject.Destroy(defaultStageConf);
		if(useStageConfig != null) GameObject.Destroy(useStageConfig);
		defaultStageConf = null;
		useStageConfig = null;

		Resources.UnloadUnusedAssets();
	}

	//ライブ実行時の情報リセット
	private void ResetStageInfo()
	{
		// Clears stage fields before each new live setup. It leaves eventCostRatioData,
		// getItemBoarder, cardUniqueId, the stamina fields and the medley list untouched, so each
		// setter that needs those assigns them itself.
		stageKind = APP_DEFINE.LIVE.STAGE_KIND.NORMAL;		//プレイステージモード
		playEventId = 0;					//プレイイベントid
		colorItemProbability = 0;		//一人プレイで楽曲内で色アイテムが入るタイミング確率
		eventStageRatioData = null;		//イベントの指定のステージの比率情報
		cardId = 0;							//カードがもらえるタイミングで
		storyId = 0;
		dateCount = 0;						//イベントの何日目か(鈴の音の判定の為の情報)
		mstStageData = null;				//プレイ情報
		mstScenarioStageData = null;		//プレイシナリオ情報
		mstStageGroup = null;				//プレイユニット
		isSampleMode = false;				//サンプ状態か
		forceAttribute = OtoAttribute.ATTRIB.NONE;			//属性制限
		stageCount = 0;

		eventMissionAreaId = 0;
	}

	//スキル表示用の情報
	public void SetAssistItemData(List<MstAssistItemData> itemList)
	{
		// Stores the list reference as given; StartMusicGame adds these items to the conf's skill
		// list, and useAssistItemIds reads their ids.
		useAssistItemList = itemList;
	}

	//ライブ実行のインターフェースデータ情報登録
	public void SetLiveStageInfo(MstStageData mstStageData, MstStageGroupData mstStageGroupData, APP_DEFINE.LIVE.STAGE_KIND kind = APP_DEFINE.LIVE.STAGE_KIND.NORMAL)
	{
		// Every stage setter starts with ResetStageInfo, so fields it does not set return to their
		// reset values.
		ResetStageInfo();
		this.stageKind = kind;
		this.mstStageData = mstStageData;
		this.mstStageGroup = mstStageGroupData;
		// The music is found by the group's music_id, so the group must be set first and its music
		// must be present in Cache.mst.music.
		this.mstMusicData = Cache.mst.music[this.mstStageGroup.music_id];
		forceAttribute = OtoAttribute.ATTRIB.NONE;

		AppDebug.Log("SELECT:" + this.mstStageGroup.stage_group_id + ":" + this.mstMusicData.music_id);

		// Normal plays return to the live select panel for this stage after the result screen.
		SetLiveNextPageInfo();
	}

	//デイリーイベントライブ遷移情報
	public void SetDairyEventStageInfo(MstStageData mstStageData, MstStageGroupData mstStageGroupData, int weekId, APP_DEFINE.LIVE.STAGE_KIND kind = APP_DEFINE.LIVE.STAGE_KIND.DAILY_EVENT)
	{
		// Same field setup as a normal live play, but navigation returns to the daily event top.
		ResetStageInfo();
		this.stageKind = kind;
		this.mstStageData = mstStageData;
		this.mstStageGroup = mstStageGroupData;
		this.mstMusicData = Cache.mst.music[this.mstStageGroup.music_id];
		forceAttribute = OtoAttribute.ATTRIB.NONE;

		AppDebug.Log("SELECT:" + this.mstStageGroup.stage_group_id + ":" + this.mstMusicData.music_id);

		SetDailyEventNextPageInfo();
	}

	//コレクト系ライブ遷移情報
	public void SetCollectEventStageInfo(MstEventStageData evStageData, MstEventStageGroupData evStageGroupData,
	                                     int dateCount, MstEventStageRatioData stageRatioData, MstEventCostRatioData costRatioData,
	                                     APP_DEFINE.LIVE.STAGE_KIND kind = APP_DEFINE.LIVE.STAGE_KIND.EVENT)
	{
		// Day count and both ratio sets are stored before stage data, and navigation points to the
		// collect event music select.
		ResetStageInfo();
		playEventId = evStageData.eventId;
		this.dateCount = dateCount;
		eventStageRatioData = stageRatioData;
		eventCostRatioData = costRatioData;

		this.stageKind = kind;
		this.mstStageData = evStageData;
		this.mstStageGroup = evStageGroupData;
		this.mstMusicData = Cache.mst.music[this.mstStageGroup.music_id];

		AppDebug.Log("SELECT:" + this.mstStageGroup.stage_group_id + ":" + this.mstMusicData.music_id);

		forceAttribute = OtoAttribute.ATTRIB.NONE;
		// A collect data entry for the event, day and stage group fixes the play to its main
		// attribute; without one, the limit stays NONE.
		MstEventCollectData mstEventCollect = Cache.mst.GetEventCollectData(evStageData.eventId, dateCount, evStageData.stage_group_id);
		if(mstEventCollect != null)
		{
			forceAttribute = mstEventCollect.mainAttribute;
		}

		SetCollectEventNextPageInfo();
	}

	//ビンゴ類ライブ遷移情報
	public void SetBingoEventInfo(MstEventStageData evStageData, MstEventStageGroupData evStageGroupData, int cardId,
	                              string cardUniqueId, MstEventStageRatioData eventRatio, MstEventCostRatioData costRatioData,
	                              APP_DEFINE.LIVE.STAGE_KIND kind = APP_DEFINE.LIVE.STAGE_KIND.EVENT)
	{
		// After the reset, a cardId of 0 leaves this.cardId at 0, while a null cardUniqueId keeps
		// the value from an earlier play.
		ResetStageInfo();
		playEventId = evStageData.eventId;
		if(cardId != 0) this.cardId = cardId;
		if(cardUniqueId != null) this.cardUniqueId = cardUniqueId;
		// Without a given ratio, the one for this event and stage id is fetched from master data.
		if(eventRatio == null) eventRatio = Cache.mst.GetEventStageRatioData(evStageData.eventId, evStageData.stage_id);
		eventStageRatioData = eventRatio;
		// The item border comes from the card named by the cardId parameter, so that card must
		// exist in Cache.mst.eventBingoCard under this event.
		var card = Cache.mst.eventBingoCard[evStageData.eventId][cardId];
		getItemBoarder = card.getItemBorder;

		this.stageKind = kind;
		this.mstStageData = evStageData;
		this.mstStageGroup = evStageGroupData;
		this.mstMusicData = Cache.mst.music[this.mstStageGroup.music_id];
		eventCostRatioData = costRatioData;
		AppDebug.Log("SELECT:" + this.mstStageGroup.stage_group_id + ":" + this.mstMusicData.music_id);

		forceAttribute = OtoAttribute.ATTRIB.NONE;

		SetBingoEventNextPageInfo();
	}
	
	//ゲリラハイスコアイベント遷移情報
	public void SetGuerrillaHighScoreEventInfo(MstEventStageData evStageData, MstEventStageGroupData evStageGroupData,
	                                           APP_DEFINE.LIVE.STAGE_KIND kind = APP_DEFINE.LIVE.STAGE_KIND.EVENT)
	{
		// Only the event id and stage fields are set; no ratio or cost data is stored for this
		// event type.
		ResetStageInfo();

		playEventId = evStageData.eventId;
		
		this.stageKind = kind;
		this.mstStageData = evStageData;
		this.mstStageGroup = evStageGroupData;
		this.mstMusicData = Cache.mst.music[this.mstStageGroup.music_id];
		
		forceAttribute = OtoAttribute.ATTRIB.NONE;

		//一般選曲遷移をワーク用に使用する
		SetLiveNextPageInfo();
	}

	//ミッション類遷移情報
	public void SetMissionEventStageInfo(MstEventStageData evStageData, MstEventStageGroupData evStageGroupData, int areaId,
	                                     MstEventStageRatioData eventRatio, MstEventCostRatioData costRatioData,
	                                     APP_DEFINE.LIVE.STAGE_KIND kind = APP_DEFINE.LIVE.STAGE_KIND.EVENT)
	{
		// Mission plays take the music id from the master event stage group for the stage's group
		// id, not from the group passed in.
		ResetStageInfo();
		playEventId = evStageData.eventId;

		this.stageKind = kind;
		this.mstStageData = evStageData;
		this.mstStageGroup = evStageGroupData;

		var eventStageGroupData = Cache.mst.eventStageGroup[evStageData.stage_group_id];
		this.mstMusicData = Cache.mst.music[eventStageGroupData.music_id];
		eventStageRatioData = eventRatio;
		eventCostRatioData = costRatioData;
		// An areaId of 0 leaves eventMissionAreaId at the 0 set by ResetStageInfo.
		if(areaId != 0) eventMissionAreaId = areaId;
		SetMissionEventNextPageInfo();
	}

	//ツアー系遷移情報
	public void SetTourEventLiveInfo(MstEventStageData evStageData, MstEventStageGroupData evStageGroupData,
	                                 MstEventCostRatioData costRatioData, APP_DEFINE.LIVE.STAGE_KIND kind = APP_DEFINE.LIVE.STAGE_KIND.EVENT)
	{
		// As with missions, the music is found through the master event stage group for the
		// stage's group id.
		ResetStageInfo();
		playEventId = evStageData.eventId;

		this.stageKind = kind;
		this.mstStageData = evStageData;
		this.mstStageGroup = evStageGroupData;
		var stageGr = Cache.mst.eventStageGroup[evStageData.stage_group_id];
		eventCostRatioData = costRatioData;
		this.mstMusicData = Cache.mst.music[stageGr.music_id];
		forceAttribute = OtoAttribute.ATTRIB.NONE;
		eventCostRatioData = null;
		AppDebug.Log("SELECT:" + this.mstStageGroup.stage_group_id + ":" + this.mstMusicData.music_id);

		//一般選曲遷移をワーク用に使用する
		SetTourEventNextPageInfo();
	}

	//周回系情報
	public void SetLoopEventLifeInfo(MstEventStageData _stageData, MstEventStageGroupData _stageGroupData,
	                                 MstEventStageRatioData _ratioData, MstEventCostRatioData _costRatioData,
	                                 int _eventStamina, DateTime _eventStaminaUpdateDate)
	{
		// Loop plays always run as EVENT, with no stage kind parameter.
		ResetStageInfo();
		playEventId = _stageData.eventId;

		this.stageKind = APP_DEFINE.LIVE.STAGE_KIND.EVENT;
		this.mstStageData = _stageData;
		this.mstStageGroup = _stageGroupData;
		this.mstMusicData = Cache.mst.music[_stageGroupData.music_id];
		forceAttribute = OtoAttribute.ATTRIB.NONE;
		
		eventStageRatioData = _ratioData;

		eventCostRatioData = _costRatioData;

		// The stamina count and update time are kept for the loop event stamina play.
		eventStamina = _eventStamina;
		eventStaminaUpdateDate = _eventStaminaUpdateDate;
		//一般選曲遷移をワーク用に使用する
		SetLoopEventNextPageInfo();
	}
	//アピール類遷移情報
	public void SetAppealEventStageInfo(MstEventStageData evStageData, MstEventStageGroupData evStageGroupData,
	                                    MstEventStageRatioData eventRatio, APP_DEFINE.LIVE.STAGE_KIND kind = APP_DEFINE.LIVE.STAGE_KIND.EVENT)
	{
		// Appeal plays carry a stage ratio but no cost ratio, and navigation goes to the event top
		// without a map check.
		ResetStageInfo();
		playEventId = evStageData.eventId;

		this.stageKind = kind;
		this.mstStageData = evStageData;
		this.mstStageGroup = evStageGroupData;
		this.mstMusicData = Cache.mst.music[this.mstStageGroup.music_id];
		forceAttribute = OtoAttribute.ATTRIB.NONE;
		eventStageRatioData = eventRatio;
		eventCostRatioData = null;

		SetAppealEventNextPageInfo(false, 0);
	}

	//エリアミッション類遷移情報
	public void SetAreaMissionEventStageInfo(MstEventStageData evStageData, MstEventStageGroupData evStageGroupData, Dictionary<int, int> missionData,
	                                         MstEventStageRatioData eventRatio, APP_DEFINE.LIVE.STAGE_KIND kind = APP_DEFINE.LIVE.STAGE_KIND.EVENT)
	{
		// The mission-to-map dictionary is stored as given for the area mission screens.
		ResetStageInfo();
		playEventId = evStageData.eventId;

		this.stageKind = kind;
		this.mstStageData = evStageData;
		this.mstStageGroup = evStageGroupData;
		this.mstMusicData = Cache.mst.music[this.mstStageGroup.music_id];
		forceAttribute = OtoAttribute.ATTRIB.NONE;
		eventStageRatioData = eventRatio;
		eventCostRatioData = null;
		eventAreaMissionData = missionData;

		SetAreaMissionEventNextPageInfo();
	}

	//メドレー類遷移情報：stageCountはセットリストの何曲目か(0始まり)
	public void SetMedleyEventStageInfo(MstEventStageData evStageData, MstEventMedleyListData listData, MedleyMidScoreData midScoreData, int stageCount,
	                                    APP_DEFINE.LIVE.STAGE_KIND kind = APP_DEFINE.LIVE.STAGE_KIND.EVENT)
	{
		// stageCount is the 0-based position in the set list; the group and stage ratio come from
		// master data instead of parameters.
		ResetStageInfo();
		playEventId = evStageData.eventId;

		this.stageKind = kind;
		this.mstStageData = evStageData;
		// The stage group is read from the master event stage group table, so the music lookup
		// below depends on that entry.
		this.mstStageGroup = Cache.mst.eventStageGroup[evStageData.stage_group_id];
		this.mstMusicData = Cache.mst.music[this.mstStageGroup.music_id];
		forceAttribute = OtoAttribute.ATTRIB.NONE;
		eventStageRatioData = Cache.mst.GetEventStageRatioData(evStageData.eventId, evStageData.stage_id);
		eventCostRatioData = null;
		this.stageCount = stageCount;
		// The set list and the score carried from earlier songs are stored for the medley screens.
		this.mstListData = listData;
		this.midScoreData = midScoreData;

		SetMedleyEventNextPageInfo();
	}

	//シナリオ遷移情報
	public void SetScenarioLiveInfo(MstScenarioStageData mstScenarioStageData, MstScenarioStageGroupData mstScenarioStageGroupData, int storyId, bool isRelease, APP_DEFINE.LIVE.STAGE_KIND kind = APP_DEFINE.LIVE.STAGE_KIND.SCENARIO)
	{
		// The same scenario stage object fills both mstScenarioStageData and mstStageData.
		ResetStageInfo();

		this.storyId = storyId;
		this.stageKind = kind;
		this.mstScenarioStageData = mstScenarioStageData;
		this.mstStageData = mstScenarioStageData;
		this.mstStageGroup = mstScenarioStageGroupData;
		this.mstMusicData = Cache.mst.music[this.mstStageGroup.music_id];
		forceAttribute = OtoAttribute.ATTRIB.NONE;

		// Stores whether this play is the scenario's first release, before navigation goes to
		// story select.
		this.isScenarioRelease = isRelease;

		SetScenarioLiveNextPageInfo();
	}

	//サンプルモード指定
	public void SetSampleInfo()
	{
		// A NONE result page and panel make MoveResultPanel skip the result screen and return
		// straight to where the sample started.
		isSampleMode = true;

		SetResultPageInfo(APP_DEFINE.PAGE_ID.NONE, APP_DEFINE.PANEL_ID.NONE, null);
		var param = TreeData.Map;
		if(stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT)
		{
			// An EVENT sample must hold MstEventStageData, since its eventId is read from the cast
			// result.
			var eventStage = mstStageData as MstEventStageData;
			var eventId = eventStage.eventId;
			param["event_id"] = (TreeData)eventId;
		}
		var option = TreeData.Map;
		// This flag is what isLoadMusicInterface tests on the way back.
		option["LoadMusicInterface"] = new TreeData(true);

		// Prebuilt panels for the current page and panel come from MusicInterfaceUtil so the deck
		// select screen can be rebuilt on return; the list must not be null, since its Count is
		// logged.
		var prebPageMakeSet = MusicInterfaceUtil.MakePrebPanelOptionsForDeckSelect(AppMgrs.page.CurrentPageId, AppMgrs.page.CurrentPanelId);
		AppDebug.Log("SetSampleInfo:" + prebPageMakeSet.Count);
		SetNextPageInfo(AppMgrs.page.CurrentPageId, param, AppMgrs.page.CurrentPanelId, option, true, prebPageMakeSet);
	}
		
	//プレイデッキのステータ作成
	public void SetUserDeckParam(UserDeckData userDeckData)
	{
		// Both event skill dictionaries are replaced with new ones even when no event skills
		// follow, so no values from an earlier deck carry over.
		this.userDeckData = userDeckData;

		// エンジョイ機能念のためクリア
		eventSkillEffectValues = new Dictionary<APP_DEFINE.EVENT.EVENT_SKILL_TYPE, int>();
		_targetEventItemSkillValues = new Dictionary<int, int>();
		
		//イベントでなければ、イベントスキルの発動条件が発生しないので省略
		if(playEventId <= 0 || stageKind == APP_DEFINE.LIVE.STAGE_KIND.NORMAL) return;

		//スキル値
		var skills = MusicInterfaceGetDeck.GetEventSkillDatas(this.userDeckData, supportData, false);
				
		// For each skill group the other effect values are summed, but a CHANGE_SE value replaces
		// the running total instead of adding to it. For example, values 10 (other), 3
		// (CHANGE_SE), then 2 (other) give 10, then 3, then 5. TARGET_ITEM_COUNT_UP values are
		// kept apart, summed per effectTargetId.
		foreach (var item in skills) {

			// エンジョイ数値取得
			int effectValue = 0;

			foreach (var skillData in item.Value) {
				if (skillData.effectKind == APP_DEFINE.EVENT.EVENT_SKILL_TYPE.CHANGE_SE) {
					effectValue = skillData.effectValue;
				} else if( skillData.effectKind == APP_DEFINE.EVENT.EVENT_SKILL_TYPE.TARGET_ITEM_COUNT_UP){	//でかしぐれ用別途保持
					//でかしぐれのキーが無い場合は追加
					if(!_targetEventItemSkillValues.ContainsKey(skillData.effectTargetId))
					{
						// A new target id starts at 0 so that the addition below always finds the
						// key.
						_targetEventItemSkillValues.Add(skillData.effectTargetId, 0);
					}
					//でかしぐれの値を更新
					_targetEventItemSkillValues[skillData.effectTargetId] = _targetEventItemSkillValues[skillData.effectTargetId] + skillData.effectValue;
				} else {
					effectValue += skillData.effectValue;
				}
			}
			// The group total is stored under the group's key, even when it is 0.
			eventSkillEffectValues.Add(item.Key, effectValue);
		}
	}

	//イベント情報の取得
	public void SetEventInfo(MstStageRatioData eventRatioData, int difficulty)
	{
		// A null ratio clears the event id and the colour item rate and leaves getItemBoarder
		// alone.
		if(eventRatioData == null) 
		{
			playEventId = 0;
			colorItemProbability = 0;
			return;
		}

		//イベントID情報設定
		playEventId = eventRatioData.eventId;

		//指定の難易度に色アイテム挿入確率1 - 999(1/1000 - 999/1000)が存在するなら、数値を入れる
		if(eventRatioData.dictDifficultyRatio.ContainsKey(difficulty))
		{
			// The difficulty maps to a rate between 1 and 999 per thousand, and the item border
			// returns to 3.
			colorItemProbability = eventRatioData.dictDifficultyRatio[difficulty];
			getItemBoarder = 3;
		}
		else
		{
			// An unknown difficulty keeps the previous colour item rate and only logs the
			// difficulty and every difficulty and rate in the ratio data.
			AppDebug.Log("difficulty=" + difficulty);
			foreach(var d in eventRatioData.dictDifficultyRatio)
			{
				AppDebug.Log("diff=" + d.Key + ":ratio=" + d.Value);
			}
		}
	}

	//ゲーム実行
	public void ExecMusicGame(OtoStageConf.STAGE_TYPE stageType = OtoStageConf.STAGE_TYPE.LIVE)
	{
		// Records the stage type that GetStageConf and StartMusicGame will use, then starts the
		// download chain.
		this.skipGame = false;
		this.stageType = stageType;
		ExecDownloadStart(ExecDownloadEnd);
	}
	
	//ゲームスキップ
	public void SkipMusicGame(OtoStageConf.STAGE_TYPE stageType = OtoStageConf.STAGE_TYPE.LIVE)
	{
		// stageType is not stored here, so the value from the previous ExecMusicGame call, or LIVE
		// by default, stays in effect.
		this.skipGame = true;
		ExecDownloadStart(ExecDownloadEnd);
	}
	
	private void ExecDownloadStart(System.Action<AccessKeeper> actionDownloadEnd)
	{
		{
			// The ResourceDownLoad calls actionDownloadEnd once its downloads are done, which
			// starts the rest of the chain.
			ResourceDownLoad dl = new ResourceDownLoad(actionDownloadEnd);

			string acb = String.Empty;
			// Calling GetSEType also refreshes the cached seType used later by UpdateSeConfig.
			var seType = GetSEType();
			if(seType == 0){
				acb = string.Format("{0}.acb", "LiveMusic");
			} else {
				// A non-zero SE type picks a numbered cue sheet padded to four digits: seType 12
				// gives "LiveMusic_0012.acb".
				acb = string.Format("{0}.acb", string.Format("LiveMusic_{0:D4}", seType));
			}
			dl.AddAcb(acb, AppCriAtom.BIND_TYPE.NONE, false);

			if(mstStageGroup != null)
			{
				// The score file name depends on the difficulty label of Instance.mstStageData,
				// which must be set.
				var jsonName = mstStageGroup.getJsonFileName(Instance.mstStageData.difficulty_label);

				//楽譜読み込み1	「Musical_○○.mu」1曲につき1ファイル 
				dl.AddMusicJson(jsonName);

				var usmPath = mstStageGroup.fever_movie_path;
				// Fever movies are queued only when a path is set; normal and rare movies are
				// checked on their own.
				if(!string.IsNullOrEmpty(usmPath))
				{
					dl.AddUsm(usmPath);
				}
				var usmRarePath = mstStageGroup.rare_fever_movie_path;
				if(!string.IsNullOrEmpty(usmRarePath))
				{
					dl.AddUsm(usmRarePath);
				}
			}

			// The live tutorial images are queued on every run.
			foreach (string imageName in APP_DEFINE.LIVE.liveTutorialImages)
			{
				dl.AddImage(imageName);
			}
	        // The music audio clip is queued only when music data is set.
	        if(mstMusicData != null)
			{
				var mp3Name = mstMusicData.GetMp3FileName();
				//曲マスタ（名前、作者、再生時間）
				dl.AddAudioClip(mp3Name, true);
			}


			//アセットバンドルファイルの取得
			if(userDeckData != null)
			{
				// Each filled slot queues its chara image, with the image type chosen by the
				// chara's secret flag; empty slots are skipped.
				foreach(var u in userDeckData.slotList)
				{
					UserCharaData chara = u.Value;
					if(chara == null) continue;
					dl.AddImage(APP_DEFINE.CARD.ConvertCharaImageType(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_MUSIC, chara.isSecret), chara.charaId);
				}
				// The center chara gets its own center image, secret or normal, so centerCharaData
				// must not be null when a deck is set.
				if(userDeckData.centerCharaData.isSecret){
					dl.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_MUSIC_SECRET_CENTER, userDeckData.centerCharaData.charaId);
				} else {
					dl.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_MUSIC_CENTER, userDeckData.centerCharaData.charaId);
				}
			}

			//support 
			if(supportData != null && supportData.mainCenterCharaId > 0)
			{
				// The support chara image is queued only for a support with a positive main center
				// chara id.
				dl.AddImage(APP_DEFINE.CARD.ConvertCharaImageType(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_MUSIC, supportData.isMainCenterCharaSecret), supportData.mainCenterCharaId);
			}

			// The event lookup needs playEventId to be present in Cache.mst.mstEventData.
			if (playEventId > 0) {
				//イベント楽曲のアセットバンドルをロード
				MstEventData mstEventData = Cache.mst.mstEventData [playEventId];
				switch (mstEventData.eventType) {
				// Tour events queue no event music or background bundles.
				case APP_DEFINE.EVENT.EVENT_TYPE.TOUR:
					break;
				default:
					// The bundle names are built by formatting playEventId into the APP_DEFINE
					// name patterns.
					dl.AddUnityAsset (string.Format (APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MUSIC, playEventId));
					dl.AddUnityAsset (string.Format (APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_MUSIC_BACKGROUND, playEventId));
					break;
				} 
			}

			//スキルアイコン読み込み
			dl.AddUnityAsset ("music/skill_icons");

	        // Shows the music loader dialog before the download dialog.
	        DialogManager.Show<MusicLoaderDialogController>(false);

			// showDialog is declared as null first so that the lambda can refer to itself. The
			// last callback shows a two-button message: deciding reboots to the splash screen,
			// cancelling calls showDialog again to retry the same download.
			Action showDialog = null;
			showDialog = () => {
				FileManager.Instance.ShowResourceDownloadDialog(dl, APP_DEFINE.ACCESS.LOADER_TYPE.DownloadMusic, null, () => {
					DialogManager.Show<ButtonStandardDialogController>(false)
						.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
						.SetMessage(MST_MESSAGE.RESOURCE.REBOOT_MESSAGE)
						.SetDecideAction(_ => AppMgrs.app.RebootToSplash())
						.SetCancelAction(_ => showDialog());
				});
			};
			showDialog();
		}
	}

	//ゲーム実行前のリソース読み込み終了
	private void ExecDownloadEnd(AccessKeeper accessKeeper)
	{
		// Hides the header and footer before the stage conf is prepared, then hands GetStageConf
		// to PrepareMusicGame as its callback.
		AppMgrs.scene.HideHeaderFooter(true, true);
		AppMgrs.scene.StartCoroutine(
			MusicInterfaceUtil.PrepareMusicGame(stageType, GetStageConf)
		);
	}
	
	//ジュアブル読み込み良しの設定情報を統合
	private void GetStageConf(OtoStageConf getConf)
	{
		// First step after preparation: keeps the received conf as the template and fills a clone
		// with options, deck, item rates and speed.
		AppDebug.Log("GetStageConf (sample?" + isSampleMode + ")");

		// The template is kept in the static field so ResetStageConfig can destroy it later.
		defaultStageConf = getConf;

		OtoStageConf playConf = MusicInterfaceUtil.InstantiateStageConf(defaultStageConf);
		AppDebug.Log(playConf.name + ":" + Time.realtimeSinceStartup);
		
		//タイムライン
		playConf.TimeLineSub = OtoStageConf.MakeTimeLine(defaultStageConf.LoadTimeLine);
		
		//各種音量
		playConf.BgmVolume = Cache.kvsOption.musicVolume;
		playConf.SeVolume = Cache.kvsOption.seVolume;
		// The tap volume follows the SE volume option instead of having its own.
		playConf.TapVolume = Cache.kvsOption.seVolume;
		playConf.SkillSeVolume = Cache.kvsOption.skillSeVolume;
		AppDebug.Log("********TapVolume:" + Cache.kvsOption.seVolume + "**********");
		//画質
		playConf.IsSlowDevice = Cache.kvsOption.isLowSpeckMode || Cache.kvsOption.isLowestSpeckMode;
		// This true is overwritten a few lines below by the player's movie option.
		playConf.isPlayMovie = true;
		
		//プレイデッキ情報 ＋パッシブスキル
		playConf.userDeck = userDeckData;
		playConf.supportChara = supportData;
		// Brooch skills are built from the same deck and support just stored in the conf.
		playConf.BroochSkills = OtoSkillUtility.CreateBroochSkillList(userDeckData, supportData);
		playConf.isPerfectTapMode = false;
		
		playConf.isPlayMovie = Cache.kvsOption.isPlayMovie;
		
		AppDebug.Log("Attribute", AppDebug.LogType.Todo);
		playConf.getItemBoader = getItemBoarder;
		// Sample plays never insert colour items, whatever the stored rate.
		playConf.colorItemProbability = isSampleMode ? 0 : colorItemProbability;
		AppDebug.Log("colorItemProbability:" + colorItemProbability);
		
		// The drop list is copied as an array only for non-sample plays with event stage ratio
		// data; otherwise it is null.
		if (eventStageRatioData != null && !isSampleMode)
		{
			playConf.dropDataList = eventStageRatioData.dropItemDataList.ToArray();
		}
		else
		{
			playConf.dropDataList = null;
		}
		playConf.BgmClip = selectClip;
		
		// The marker speed depends on both the speed option and the stage's difficulty label.
		playConf.SetMarkerSpeed(MusicOptionData.GetGameSpeed(Cache.kvsOption.markerSpeed, mstStageData.difficulty_label));
		
		var getMusic = new MusicInterfaceGetMusic();
		// The score is selected by difficulty id or by difficulty label depending on
		// APP_DEFINE.LIVE.isNewScoreIndex; either way, GetStageData is the next step.
		if(APP_DEFINE.LIVE.isNewScoreIndex)
		{
			getMusic.GetMusicData(GetStageData, playConf, mstStageGroup, mstMusicData, mstStageData.difficulty_id, null);
		}
		else
		{
			getMusic.GetMusicData(GetStageData, playConf, mstStageGroup, mstMusicData, mstStageData.difficulty_label, null);
		}
		
	}
	

	/// <summary>
	/// ステージマスタ情報と、色情報を適用する
	/// </summary>
	/// <param name="getConf">Get conf.</param>
	private void GetStageData(OtoStageConf getConf)
	{
		// Applies stage and colour data to the conf, then hands on to GetDeckData.
		var getStage = new MusicInterfaceGetStage();
		getStage.GetStageData(GetDeckData, getConf, mstStageGroup, mstStageData, mstMusicData);
	}
	/// <summary>
	/// デッキデータを紐付け
	/// </summary>
	/// <param name="getConf">Get conf.</param>
	private void GetDeckData(OtoStageConf getConf)
	{
		// Links deck and support data to the conf, then hands on to GetAssistItemData.
		var getDeck = new MusicInterfaceGetDeck();
		getDeck.GetDeckData(GetAssistItemData, getConf, userDeckData, supportData);
	}

	/// <summary>
	/// アシストアイテムデータ生成
	/// </summary>
	/// <param name="getConf">Get conf.</param>
	private void GetAssistItemData(OtoStageConf getConf)
	{
		// Builds assist item data from useAssistItemList, then hands on to GetEventData.
		var getMusic = new MusicInterfaceGetAssistItem();
		getMusic.GetAssistItemData(GetEventData, getConf, useAssistItemList);
	}
	
	/// <summary>
	/// イベント関連でデータ紐付け
	/// </summary>
	/// <param name="getConf">Get conf.</param>
	private void GetEventData(OtoStageConf getConf)
	{
		// Event plays of the types listed below add event item data to the conf; every other case
		// goes straight to ReadyToPlay.
		AppDebug.Log("GetEventData:" + playEventId);
		//イベントの場合の情報変動
		if(playEventId > 0)
		{
			var getEvent = new MusicInterfaceGetEvent();
			var mstEventData = Cache.mst.mstEventData[playEventId];
			switch(mstEventData.eventType)
			{
				case APP_DEFINE.EVENT.EVENT_TYPE.BINGO: // ビンゴ
				case APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY: // ストーリー
				case APP_DEFINE.EVENT.EVENT_TYPE.MISSION:	//mission
				case APP_DEFINE.EVENT.EVENT_TYPE.LOOP:	//loop
					// Bingo, bingo story, mission and loop events always take the item data path,
					// even when eventStageRatioData is null.
					getEvent.GetEventItemData(ReadyToPlay, getConf, playEventId, eventStageRatioData);
					break;
				case APP_DEFINE.EVENT.EVENT_TYPE.COLLECTION:
				case APP_DEFINE.EVENT.EVENT_TYPE.COLLECT_HIGHSCORE:	//collect
					// Collect events take the item path only when stage ratio data exists;
					// otherwise only event data is added.
					if(eventStageRatioData != null)
					{
						getEvent.GetEventItemData(ReadyToPlay, getConf, playEventId, eventStageRatioData);
					}
					else
					{
						getEvent.GetEventData(ReadyToPlay, getConf, playEventId);
					}
					break;
				case APP_DEFINE.EVENT.EVENT_TYPE.TUNING:	//tuning エンジョイはCHANGE_SE_TYPEで運用しているためここでは考慮不要
				case APP_DEFINE.EVENT.EVENT_TYPE.PRIZM_BINGO:
				case APP_DEFINE.EVENT.EVENT_TYPE.TOUR:
				case APP_DEFINE.EVENT.EVENT_TYPE.HALL:
				default:
					// Tuning, prism bingo, tour, hall and any type not named above add nothing
					// event-specific.
					ReadyToPlay(getConf);
					break;
			}
		}
		else
		{
			// Non-event plays, where playEventId is 0 or less, go straight to ReadyToPlay.
			ReadyToPlay(getConf);

		}
	}

	//ゲーム起動前処理
	private void ReadyToPlay(OtoStageConf playconf)
	{
		// Stores the finished conf so the coroutine can find it, then starts the coroutine on the
		// scene manager.
		useStageConfig = playconf;
		//起動準備
		AppMgrs.scene.StartCoroutine(StartMusicGame());
	}
	
	//ライブ実行画面表示
	private IEnumerator StartMusicGame()
	{
		// Waits 0.1 seconds of scaled game time, then copies the cached SE type into the stored
		// conf and calls the launcher overload with it.
		yield return new WaitForSeconds(0.1f);
		
		AppDebug.Log("startExecGame" + Time.realtimeSinceStartup);
		
		//seの場合のみ
		Instance.UpdateSeConfig(useStageConfig, StartMusicGame);

	}

	//ライブ起動
	private void StartMusicGame(OtoStageConf playConf)
	{
		// Last step before launch: memory cleanup, assist skills, display options, score checks
		// and break data saving.
		playConf.StageType = stageType;
		// Unloads unused assets and runs a garbage collection before the game scene loads.
		Resources.UnloadUnusedAssets();
		GC.Collect();

		playConf.EnableScreenCover = true;

		//スキル効果を追加
		if(useAssistItemList != null)
		{
			// Each assist item is added to the conf's skill list in list order.
			foreach(MstAssistItemData item in useAssistItemList)
			{
				AppDebug.Log("add:" + item.itemId + ":" + item.effectKind);
				playConf.SkillList.Add(item);
			}
		}

		// The low spec flags and sync circle option are refreshed from the player's options.
		isLowSpeckMode = Cache.kvsOption.isLowSpeckMode;
		isLowestSpeckMode = Cache.kvsOption.isLowestSpeckMode;
		MusicOptionData.isUseSyncCirlce = Cache.kvsOption.isUserSyncroCircle;
		
		//再起動やSessionが残っている時と同じ状況にする。
		OtoGameLauncher.ReseteOtoGameLauncher();

		// The launcher is reset first, then told which scene runs the game and which scene to
		// return to afterwards.
		OtoGameLauncher.Instance.OtoGameSceneName = "OtoGame";
		OtoGameLauncher.Instance.ConclusionSceneName = "Main";

		//楽譜の新しい情報出力を追加したので、無い場合のフォールバック
		if(!playConf.CheckMusicalExpandedScore(playConf.ExpandedMusicalScore))
		{
			// A conf without a valid expanded score has it rebuilt from the raw score JSON; the
			// log line after it needs at least one event.
			playConf.ExpandedMusicalScore = OtoJsonContainer.ExtractEventSequenceFromMiniJson(playConf.MusicalScore.Json);
			AppDebug.Log(playConf.ExpandedMusicalScore.events[0].lineNum);
		}

		// The timing score is rebuilt in the same way, from the score's sub JSON.
		if(!playConf.CheckMusicalExpandedScore(playConf.ExpandedTimingScore))
		{
			playConf.ExpandedTimingScore = OtoJsonContainer.ExtractEventSequenceFromMiniJson(playConf.MusicalScore.JsonSub);
		}

		{
			//トータルライン数を更新
			int lineMax = 0;

			foreach(var e in playConf.ExpandedMusicalScore.events)
			{
				if(lineMax <= e.lineNum)
				{
					lineMax = e.lineNum;
				}
			}

			// A timeline entry whose expanded shape has no curves is rebuilt from its raw shape.
			foreach(var tlConf in playConf.TimeLineSub)
			{
				//shape情報が古いので差し替え該当箇所がない場合（キャッシュ挙動にて、前の楽曲で使われていたものが残っている場合）に行う
				if(tlConf.ExpandedShape.curves == null) tlConf.ExpandedShape = OtoJsonContainer.ExtractTimelineShape(tlConf.Shape);
			}

			// The sample flag goes onto the conf so the game knows this is a sample play.
			playConf.isSampleMode = this.isSampleMode;

			// The whole interface state is copied into the break data and saved before launch, so
			// SetFromBreakData can restore this play if the session is interrupted.
			Cache.kvsUser.musicBreakData.SaveMusicInterfaceInfo(this);
			Cache.kvsUser.musicBreakData.Save();

			AppDebug.Log("SHape" + playConf.Timeline.ExpandedShape.curves);
		}

		// A launch error other than NONE is only logged; nothing here retries.
		var ret = OtoGameLauncher.Instance.LaunchOtoGame(playConf);
		if (ret != OtoGameLauncher.ERROR.NONE)
		{
			AppDebug.LogError("err:" + ret.ToString());
		}
	}

	//固定のエンジョイモードの情報はここで入る
	public void UpdateSeConfig(OtoStageConf conf, System.Action<OtoStageConf> updateAction)
	{
		// Copies the seType cached by the last GetSEType call, then passes the conf to the
		// callback if one is given.
		conf.seType = seType;
		if(updateAction != null) updateAction(conf);
	}
	/// <summary>
	/// チュートリアル用にデッキを作る
	/// </summary>
	public void CreateTutorialDeck(List<MstCharaData> useCharaList)
	{
		//まずはデッキ情報から作成
		TutorialUserDeckData deckDta = null;
		//サポート情報設定
		TutorialFriendParamData suport = null;

		// The first five charas in the list fill the deck, the sixth becomes the support, and a
		// seventh stops the loop. With 7 charas, counts 1 to 5 go to the deck, count 6 sets the
		// support, and count 7 breaks out; with fewer than 6 charas, supportData ends up null.
		List<UserCharaData> userDeck = new List<UserCharaData>();

		const int DECK_NO = 1;
		const int DECK_MEMBER_COUNT = 5;

		int deckCount = 0;

		foreach(var singnedChara in useCharaList)
		{
			//インスタンス化
			var userChara = CreateTutorialCardOne(DECK_NO, deckCount, singnedChara);
			// deckCount is raised before the checks, so it counts the charas made so far, starting
			// at 1.
			deckCount++;
			
			if(deckCount <= DECK_MEMBER_COUNT)
			{
				userDeck.Add(userChara);
			}
			else if(deckCount > DECK_MEMBER_COUNT)
			{
				if(suport == null) suport = new TutorialFriendParamData(userChara);
				else break;
			}
		}
		
		deckDta = new TutorialUserDeckData(userDeck);
		// The deck is stored through SetUserDeckParam before supportData is assigned, so event
		// skill values, if any are computed, see the previous support.
		SetUserDeckParam(deckDta);
		supportData = suport;
	}

	//チュートリアル用のカードを1枚作る
	protected UserCharaData CreateTutorialCardOne(int deckNo, int num, MstCharaData mstCharaData)
	{
		var option = TreeData.Map;
		// The unique id joins the chara id and the list position as text: chara id 101 at position
		// 0 gives "1010".
		option.Set("chara_unique_id", new TreeData(mstCharaData.charaId + num.ToString()));
		option.Set("user_id", new TreeData(0));
		option.Set("chara_id", new TreeData(mstCharaData.charaId));

		// Tutorial cards start at level 1 with no experience, unlocked and with no arousal.
		const int LEVEL = 1;
		const int EXP = 0;
		
		int red = mstCharaData.startAttributeRedValue;
		int blue = mstCharaData.startAttributeBlueValue;
		int green = mstCharaData.maxAttributeGreenValue;
		
		option.Set("lv", new TreeData(LEVEL));
		option.Set("exp", new TreeData(EXP));
		option.Set("red_value", new TreeData(red));
		option.Set("blue_value", new TreeData(blue));
		option.Set("green_value", new TreeData(green));
		
		option.Set("lock_flg", new TreeData(0));
		option.Set("deck_no", new TreeData(deckNo));
		option.Set("arousal_count", new TreeData(0));

		return new UserCharaData(option);
	}
}
