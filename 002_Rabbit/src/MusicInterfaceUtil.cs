/*
 * Holds the resource paths for the rhythm-game stage and helpers that prepare it: the panel stack
 * to rebuild after deck selection, and asynchronous loading of a stage config and its prefabs.
 * PrepareMusicGame loads the config asset chosen by stage type and passes a fresh instance seeded
 * from it to a callback. LoadStageConfig then fills a config's UI set, stage sets, screen cover,
 * markers and particles for that stage type. Both are iterators and only make progress while
 * stepped, for example by Unity's StartCoroutine. InstantiateStageConf copies a few fields from a
 * prefab config and fixes its feature flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicInterfaceUtil
{
	/// <summary>
	/// Folder prefix for the UI sets, stage sets, sub stage set and screen cover that
	/// LoadStageConfig loads.
	/// </summary>
	public const string objectFilePath = "OtoItems/Objects/";

	/// <summary>
	/// Each stage type has a config, a UI set and a stage set name; the switches in
	/// PrepareMusicGame and LoadStageConfig pick among them.
	/// </summary>
	public const string tuningConfPath = "stageconf_tuning";					// チューニング用設定ファイル
	public const string tuningUisetPath = "Tuning UI Set Full_VCJ";				// チューニング用UIセット
	public const string tuningStagesetPath = "Tuning Stage Set Empty_VCJ";		// チューニング用ステージセット

	public const string realTimeTuningUisetPath = "TuningRealTime UI Set Full_VCJ";			// リアルタイムチューニング用UIセット
	public const string realTimeTuningStagesetPath = "TuningRealTime Stage Set Empty_VCJ";	// リアルタイムチューニング用ステージセット
	public const string realTimeTuningConfPath = "stageconf_tuning_realtime";				// リアルタイムチューニング用設定ファイル

	public const string timingChkConfPath = "stageconf_timingCheck";		// タイミングチェック用設定ファイル
	public const string timingChkUisetPath = "TimingCheck UI Set Full_VCJ";		// タイミングチェック用UIセット
	public const string timingChkStagesetPath = "TimingCheck Stage Set Empty_VCJ 1";	// タイミングチェック用ステージセット

	/// <summary>
	/// Used for any stage type without its own case, that is, normal play.
	/// </summary>
	public const string stageConfPath = "stageconf_exec_type4";					// 基本設定ファイル

	public const string baseUiSetPath = "Type4_UI Set Full_VCJ";				// 基本UIセット
	public const string baseStageSetPath = "Type4_Stage Set Empty";			// 基本ステージセット

	/// <summary>
	/// Loaded only when LoadStageConfig runs in sample mode.
	/// </summary>
	public const string autoPlaySubStageSet = "autoPlaySubStageSet";    // 自動プレイ用SubStageSet

	/// <summary>
	/// PrepareMusicGame loads stage config assets from this folder.
	/// </summary>
	public const string bpmFilePath = "OtoItems/Bpms/";

	public const string markersFilePath = "OtoItems/Marker/";
	/// <summary>
	/// Marker names are relative to markersFilePath, e.g. "OtoItems/Marker/" plus "Normal
	/// Marker_4_VCJ".
	/// </summary>
	public const string normalMarkerName = "Normal Marker_4_VCJ";
	public const string flickMarkerName = "Flick Marker_4_All";
	public const string flickBulletName = "Flick Bullet_4";
	public const string longMarkerName = "Long Marker_4_VCJ";
	public const string longflickMarkerName = "Long Flick Marker_4_VCJ";
	public const string slideMarkerName = "Slide Marker_4_VCJ";
		
	public const string particleFilePath = "OtoItems/Particles/";
	/// <summary>
	/// Particle names are relative to particleFilePath. The Lv1 and Lv2 hit names are the same
	/// path, and so are the two long-hold names.
	/// </summary>
	public const string hitParticleLv1Name = "HitEffect/TapBad";
	public const string hitParticleLv2Name = "HitEffect/TapBad";
	public const string hitParticleLv3Name = "HitEffect/TapGood";
	public const string hitParticleLv4Name = "HitEffect/TapPerfect";
	public const string slideParticleLv4Name = "HitEffect/TapSlidePerfect";
	public const string syncroTapParticleLeftName = "HitEffect/DoubleTapEffectL";
	public const string syncroTapParticleRightName = "HitEffect/DoubleTapEffectR";
	public const string finishParticleName = "HitEffect/TapLast";
	public const string doubleTapEffectIn = "DoubleTapLight/Lines-TapIn";
	public const string doubleTapEffectOut = "DoubleTapLight/Lines-TapOut";
	public const string longHoldEffect = "DoubleTapLight/Lines-TapHold";
	public const string longHoldDoubleEffect = "DoubleTapLight/Lines-TapHold";
	public const string flickHitParticleLv1 = "SkillFlash/particleBurst";
	public const string flickHitParticleLv2 = "SkillFlash/particleBurst2";


	public const string bannerFilePath = "OtoItems/Banners/";
	public const string bannerLv1 = "Banner Lv1 Miss";	
	public const string bannerLv2 = "Banner Lv2 Bad";
	public const string bannerLv3 = "Banner Lv3 Good";
	public const string bannerLv4 = "Banner Lv4 Great";
	public const string bannerPerfectSlideLv3 = "Banner Lv3 GoodSlide";
	public const string bannerPerfectSlideLv4 = "Banner Lv4 PerfectSlide";

	public const string screenCoverName = "Screen Cover";
	public const string broochSkillIconPath = "OtoItems/Objects/BroochIcon";


	/// <summary>
	/// Returns, in order, the panels to rebuild for the page that deck selection leads to. A page
	/// id without a case returns an empty list.
	/// </summary>
	public static List<AppDisplayOptions.PanelMakeSet> MakePrebPanelOptionsForDeckSelect( APP_DEFINE.PAGE_ID nextPageID, APP_DEFINE.PANEL_ID nextPanelID)
	{
		List<AppDisplayOptions.PanelMakeSet> panels = new List<AppDisplayOptions.PanelMakeSet>();

		// Stage data of the current music selection, handed to the live panels.
		AppData stageData = MusicInterface.Instance.mstStageData.appData;
		AppDebug.Log("MakePrebPanelOptionsForDeckSelect:" + nextPageID + ":" + nextPanelID );

		switch (nextPageID)
		{
			// A single song rebuilds the song selection, then the friend selection.
			case APP_DEFINE.PAGE_ID.LIVE:		//単曲
				panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.LIVE_SELECT, stageData));
				panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.LIVE_FRIEND, stageData));
				break;

			case APP_DEFINE.PAGE_ID.EVENT:		//イベント 通常 
			case APP_DEFINE.PAGE_ID.LOOP_EVENT:		//イベント ループ 
				{
					// The event branches expect the current stage data to be MstEventStageData;
					// the as-cast yields null for any other type.
					MstEventStageData mstEventStageData = MusicInterface.Instance.mstStageData as MstEventStageData;
					MstEventData mstEventData = Cache.mst.mstEventData[mstEventStageData.eventId];

					//共通option
					AppData eventData = TreeData.Map;
					eventData["event_id"] = mstEventData.eventId;
					eventData["mst_event_stage"] = mstEventStageData.appData;
					eventData["card_id"] = MusicInterface.Instance.cardId;
					eventData["area_id"] = MusicInterface.Instance.eventMissionAreaId;

					switch (mstEventData.eventType)
					{
						case APP_DEFINE.EVENT.EVENT_TYPE.BINGO:
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.EVENT_BINGO_TOP, eventData));
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.EVENT_BINGO_MUSIC_SELECT, eventData));
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.LIVE_FRIEND, stageData));
							break;

						case APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY:
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_CARD_SELECT, eventData));
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_CARD, eventData));
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_MUSIC_SELECT, eventData));
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.LIVE_FRIEND, stageData));
							break;

						case APP_DEFINE.EVENT.EVENT_TYPE.TOUR:
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.EVENT_TOUR_TOP, eventData));
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.EVENT_TOUR_FRIEND_SELECT, eventData));
							break;

						case APP_DEFINE.EVENT.EVENT_TYPE.MISSION:
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.EVENT_MISSION_MAP, eventData));
							//エリアだけの場合（ステージ無）
							if ( Cache.mst.eventMissionAreaData[mstEventData.eventId].ContainsKey(MusicInterface.Instance.eventMissionAreaId ) )
							{
								// The stage panel is placed between the map and the music
								// selection only when the mission area table for this event has an
								// entry for the current area id.
								panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.EVENT_MISSION_STAGE, eventData));
							}
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.EVENT_MISSION_MUSIC_SELECT, eventData));
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.LIVE_FRIEND, stageData));
							break;

						case APP_DEFINE.EVENT.EVENT_TYPE.LOOP:
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.EVENT_LOOP_TOP, eventData));
							// The loop event gives the friend panel its own option map with
							// isHideStageViewBackPanel set, not the stage data.
							AppData option = TreeData.Map;
							option["isHideStageViewBackPanel"] = true ;
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.LIVE_FRIEND, option));
							break;

						// Any other event type falls back to the collect event flow.
						default:
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.EVENT_COLLECT_TOP, eventData));
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.EVENT_COLLECT_MUSIC_SELECT, eventData));
							panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.LIVE_FRIEND, stageData));
							break;
					}
				}
				break;

			case APP_DEFINE.PAGE_ID.DAILY_EVENT:		//デイリーイベント 
				{
					// Daily events read the stage group; week_id is filled from daily_id.
					MstDailyEventStageGroupData mstDailyStageGroupData = MusicInterface.Instance.mstStageGroup as MstDailyEventStageGroupData;
					AppData nextPanelData = TreeData.Map;
					nextPanelData["stage_group_id"] = mstDailyStageGroupData.stage_group_id;
					nextPanelData["week_id"] = mstDailyStageGroupData.daily_id;
					panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.DAILY_EVENT_TOP, nextPanelData));
					panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.DAILY_EVENT_SELECT, nextPanelData));
				}
				break;

			case APP_DEFINE.PAGE_ID.STORY:		//ストーリーイベント 
				{
					// Story pages take story_id from the cached story selection.
					AppData nextPanelData = TreeData.Map;
					nextPanelData["story_id"] = Cache.storySelectData.mStory.storyId;
					panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.CHAPTER_SELECT, nextPanelData));
					panels.Add(new AppDisplayOptions.PanelMakeSet(APP_DEFINE.PANEL_ID.STORY_SELECT, nextPanelData));
				}
				break;
		}
		return panels;
	}

	public static IEnumerator PrepareMusicGame( OtoStageConf.STAGE_TYPE stageType, Action<OtoStageConf> retAction )
	{
		// A GameObject carrying OtoSetAndroidSe is created and SaveAndroidSe is called before the
		// config is loaded.
		GameObject setSe = new GameObject("setSe");
		OtoSetAndroidSe se = setSe.AddComponent<OtoSetAndroidSe>();
		se.SaveAndroidSe(null);

		AppDebug.Log("PrepareMusicGame:" + Time.realtimeSinceStartup );

		//設定ファイルをロード
		string confPath = string.Empty;
		// Unlisted stage types get the normal play config.
		switch (stageType)
		{
			case OtoStageConf.STAGE_TYPE.TUNING:			//チューニング設定ファイル 
				confPath = tuningConfPath;
				break;
			case OtoStageConf.STAGE_TYPE.TUNING_CONFILM:	//タイミングチェックの確認用設定ファイル 
				confPath = timingChkConfPath;
				break;
			case OtoStageConf.STAGE_TYPE.TUNING_REALTIME:	//リアルタイムチューニング設定ファイル
				confPath = realTimeTuningConfPath;
				break;
			default:								//通常プレイ用設定ファイル 
				confPath = stageConfPath;
				break;
		}

		// For normal play this loads "OtoItems/Bpms/" plus "stageconf_exec_type4".
		ResourceRequest loadRequest = Resources.LoadAsync<OtoStageConf>(MusicInterfaceUtil.bpmFilePath + confPath);
		// Yields one frame at a time until the asynchronous load reports done.
		while (!loadRequest.isDone)
		{
			yield return null;
		}
		// The as-cast yields null if the asset was not found or has another type.
		OtoStageConf conf = loadRequest.asset as OtoStageConf;


		// The callback receives a new instance seeded by FillInDefaultValues from the loaded
		// asset, not the loaded asset itself.
		OtoStageConf defaultStageConf = ScriptableObject.CreateInstance<OtoStageConf>();
		defaultStageConf.FillInDefaultValues(conf);

		// The callback is optional; with null, the result is not delivered.
		if (retAction != null)
		{
			retAction(defaultStageConf);
		}

		yield return null;
	}

	public static OtoStageConf InstantiateStageConf( OtoStageConf prefab)
	{
		OtoStageConf newConf = ScriptableObject.CreateInstance<OtoStageConf>(); //設定の初期値をロード

		newConf.FillInDefaultValues(prefab);

		// These assignments come after FillInDefaultValues, so they take priority. Six fields are
		// taken from the prefab, and every flag below gets a fixed value whatever the prefab
		// holds.
		newConf.StageType = prefab.StageType;
		newConf.TrackNumber = prefab.TrackNumber;
		newConf.BgmVolume = prefab.BgmVolume;
		newConf.SeVolume = prefab.SeVolume;
		newConf.TapVolume = prefab.TapVolume;
		newConf.SkillSeVolume = prefab.SkillSeVolume;
		// Debug, debug monitor, manual skill button, skill cheat, timing helper and SWF character
		// animation are always off; the remaining flags are on.
		newConf.EnableDebug = false;
		newConf.EnableDebugMonitor = false;
		newConf.EnableTapArea = true;
		newConf.EnableSkillTriggerButton = false;
		newConf.EnablePauseButton = true;
		newConf.EnableAutoSkillTrigger = true;
		newConf.EnableSkillGauge = true;
		newConf.EnableSkillCheat = false;
		newConf.EnableScoreboard = true;
		newConf.EnableTimingHelper = false;
		newConf.EnableStageSet = true;
		newConf.EnableAttributeMarkers = true;
		newConf.EnableMarkerParticle = true;
		newConf.EnableLv1FixedMarkerParticle = true;
		newConf.EnableSWFCharAnimation = false;
		newConf.EnableTimeline = true;
		newConf.EnableScreenCover = true;
		return newConf;
	}

	/// <summary>
	/// Fills conf with prefabs for the stage type. With isForceUpdate true, every asset is
	/// reloaded. With false, each asset after the UI set is loaded only if its field is still null.
	/// </summary>
	public static IEnumerator LoadStageConfig( OtoStageConf.STAGE_TYPE stageType, OtoStageConf conf, bool isSampleMode, bool isForceUpdate = true )
	{ 
		//設定ファイルをロード
		string uiSetName = string.Empty;
		string stageSetName = string.Empty;
		string subStageSetName = string.Empty;
		switch (stageType)
		{
			case OtoStageConf.STAGE_TYPE.TUNING:			//チューニング設定ファイル 
				uiSetName = tuningUisetPath;
				stageSetName = tuningStagesetPath;
				break;
			case OtoStageConf.STAGE_TYPE.TUNING_CONFILM:	//タイミングチェックの確認用設定ファイル 
				uiSetName = timingChkUisetPath;
				stageSetName = timingChkStagesetPath;
				break;
			case OtoStageConf.STAGE_TYPE.TUNING_REALTIME:	//リアルタイムチューニング設定ファイル
				uiSetName = realTimeTuningUisetPath;
				stageSetName = realTimeTuningStagesetPath;
				break;
			default:								//通常プレイ用設定ファイル 
				uiSetName = baseUiSetPath;
				stageSetName = baseStageSetPath;
				break;
		}

		// subStageSetName stays empty unless sample mode is on.
		if(isSampleMode == true)
		{
			subStageSetName = autoPlaySubStageSet;
		}

		ResourceRequest loadRequest = null;
		//ユーザーインターフェースのセット
		loadRequest = Resources.LoadAsync(MusicInterfaceUtil.objectFilePath + uiSetName);
		while (!loadRequest.isDone)
		{
			yield return null;
		} 
		conf.UISet = loadRequest.asset as GameObject;

		// One extra frame passes before the stage set loads.
		yield return null;

		//ステージのセット
		if (isForceUpdate || conf.StageSet == null)
		{
			// With isForceUpdate false, a stage set already assigned is kept.
			loadRequest = Resources.LoadAsync(MusicInterfaceUtil.objectFilePath + stageSetName);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.StageSet = loadRequest.asset as GameObject;
		}

		//自動ゲーム用サブステージセット
		if (isForceUpdate || conf.SubStageSet == null)
		{
			AppDebug.Log("subStageSetName:" + subStageSetName);
			// The sub stage set loads only when a name was chosen. Outside sample mode,
			// conf.SubStageSet keeps its earlier value even when a reload is forced.
			if(subStageSetName.Length > 0)
			{
				loadRequest = Resources.LoadAsync(MusicInterfaceUtil.objectFilePath + subStageSetName);
				while (!loadRequest.isDone)
				{
					yield return null;
				} 
				conf.SubStageSet = loadRequest.asset as GameObject;
			}
		}

		//スクリーンカバー
		if (isForceUpdate || conf.ScreenCover == null)
		{
			// Loaded as OtoScreenCover. The log line below reads the result's name, so the asset
			// must exist at this path.
			loadRequest = Resources.LoadAsync<OtoScreenCover>(MusicInterfaceUtil.objectFilePath + MusicInterfaceUtil.screenCoverName );
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.ScreenCover = loadRequest.asset as OtoScreenCover;
			AppDebug.Log("ScreenCover:" + conf.ScreenCover.name);
		}

		//マーカー
		if (isForceUpdate || conf.NormalMarker == null)
		{
			// Markers load one after another, each waiting for its own request, from
			// "OtoItems/Marker/" plus the marker name.
			loadRequest = Resources.LoadAsync(MusicInterfaceUtil.markersFilePath + MusicInterfaceUtil.normalMarkerName);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.NormalMarker = loadRequest.asset as GameObject;
			// Reads the loaded marker's name, so a missing normal marker throws here.
			AppDebug.Log("NormalMarker:" + conf.NormalMarker.name);
		}
		// Flick, flick bullet, long, long flick and slide markers follow the same pattern: a
		// forced reload, or a load only if the field is null.
		if (isForceUpdate || conf.FlickMarker == null)
		{
			loadRequest = Resources.LoadAsync(MusicInterfaceUtil.markersFilePath + MusicInterfaceUtil.flickMarkerName);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.FlickMarker = loadRequest.asset as GameObject;
		}
		if (isForceUpdate || conf.FlickHitBullet == null)
		{
			loadRequest = Resources.LoadAsync(MusicInterfaceUtil.markersFilePath + MusicInterfaceUtil.flickBulletName);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.FlickHitBullet = loadRequest.asset as GameObject;
		}
		if (isForceUpdate || conf.LongMarker == null)
		{
			loadRequest = Resources.LoadAsync(MusicInterfaceUtil.markersFilePath + MusicInterfaceUtil.longMarkerName);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.LongMarker = loadRequest.asset as GameObject;
		}
		if (isForceUpdate || conf.LongFlickMarker == null)
		{
			loadRequest = Resources.LoadAsync(MusicInterfaceUtil.markersFilePath + MusicInterfaceUtil.longflickMarkerName);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.LongFlickMarker = loadRequest.asset as GameObject;
		}
		if (isForceUpdate || conf.SlideMarker == null)
		{
			loadRequest = Resources.LoadAsync(MusicInterfaceUtil.markersFilePath + MusicInterfaceUtil.slideMarkerName);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.SlideMarker = loadRequest.asset as GameObject;
		}

		//エフェクト
		if (isForceUpdate || conf.NormalHitParticleLv1 == null)
		{
			// Particles are loaded typed as OtoLeveledParticleDeleater. The Lv1 and Lv2 fields
			// both load "HitEffect/TapBad", so they get the same asset.
			loadRequest = Resources.LoadAsync<OtoLeveledParticleDeleater>(MusicInterfaceUtil.particleFilePath + MusicInterfaceUtil.hitParticleLv1Name);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.NormalHitParticleLv1 = loadRequest.asset as OtoLeveledParticleDeleater;
			AppDebug.Log("NormalHitParticleLv1:" + conf.NormalHitParticleLv1.name);
		}
		if (isForceUpdate || conf.NormalHitParticleLv2 == null)
		{
			loadRequest = Resources.LoadAsync<OtoLeveledParticleDeleater>(MusicInterfaceUtil.particleFilePath + MusicInterfaceUtil.hitParticleLv2Name);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.NormalHitParticleLv2 = loadRequest.asset as OtoLeveledParticleDeleater;
		}
		if (isForceUpdate || conf.NormalHitParticleLv3 == null)
		{
			loadRequest = Resources.LoadAsync<OtoLeveledParticleDeleater>(MusicInterfaceUtil.particleFilePath + MusicInterfaceUtil.hitParticleLv3Name);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.NormalHitParticleLv3 = loadRequest.asset as OtoLeveledParticleDeleater;
		}
		if (isForceUpdate || conf.NormalHitParticleLv4 == null)
		{
			loadRequest = Resources.LoadAsync<OtoLeveledParticleDeleater>(MusicInterfaceUtil.particleFilePath + MusicInterfaceUtil.hitParticleLv4Name);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.NormalHitParticleLv4 = loadRequest.asset as OtoLeveledParticleDeleater;
			// Reads the loaded asset's name, so the Lv4 particle must exist at its path.
			AppDebug.Log("NormalHitParticleLv4:" + conf.NormalHitParticleLv4.name);
		}
		// The slide Lv4 particle uses "HitEffect/TapSlidePerfect", separate from the tap Lv4
		// particle.
		if (isForceUpdate || conf.SlideHitParticleLv4 == null)
		{
			loadRequest = Resources.LoadAsync<OtoLeveledParticleDeleater>(MusicInterfaceUtil.particleFilePath + MusicInterfaceUtil.slideParticleLv4Name);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.SlideHitParticleLv4 = loadRequest.asset as OtoLeveledParticleDeleater;
		}
		// Left and right double-tap particles are separate assets under HitEffect.
		if (isForceUpdate || conf.SyncroTapParticleLeft == null)
		{
			loadRequest = Resources.LoadAsync<OtoLeveledParticleDeleater>(MusicInterfaceUtil.particleFilePath + MusicInterfaceUtil.syncroTapParticleLeftName);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.SyncroTapParticleLeft = loadRequest.asset as OtoLeveledParticleDeleater;
		}
		if (isForceUpdate || conf.SyncroTapParticleRight == null)
		{
			loadRequest = Resources.LoadAsync<OtoLeveledParticleDeleater>(MusicInterfaceUtil.particleFilePath + MusicInterfaceUtil.syncroTapParticleRightName);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.SyncroTapParticleRight = loadRequest.asset as OtoLeveledParticleDeleater;
		}
		if (isForceUpdate || conf.NormalFinishParticle == null)
		{
			loadRequest = Resources.LoadAsync<OtoLeveledParticleDeleater>(MusicInterfaceUtil.particleFilePath + MusicInterfaceUtil.finishParticleName);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.NormalFinishParticle = loadRequest.asset as OtoLeveledParticleDeleater;
		}
		// Double-tap light effects come from the DoubleTapLight folder under particleFilePath.
		if (isForceUpdate || conf.DoubleTapEffectIn == null)
		{
			loadRequest = Resources.LoadAsync<OtoLeveledParticleDeleater>(MusicInterfaceUtil.particleFilePath + MusicInterfaceUtil.doubleTapEffectIn);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.DoubleTapEffectIn = loadRequest.asset as OtoLeveledParticleDeleater;
		}
		if (isForceUpdate || conf.DoubleTapEffectOut == null)
		{
			loadRequest = Resources.LoadAsync<OtoLeveledParticleDeleater>(MusicInterfaceUtil.particleFilePath + MusicInterfaceUtil.doubleTapEffectOut);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.DoubleTapEffectOut = loadRequest.asset as OtoLeveledParticleDeleater;
		}
		// LongHoldEffectPool and LongHoldEffectPoolDouble both load
		// "DoubleTapLight/Lines-TapHold".
		if (isForceUpdate || conf.LongHoldEffectPool == null)
		{
			loadRequest = Resources.LoadAsync<OtoLeveledParticleDeleater>(MusicInterfaceUtil.particleFilePath + MusicInterfaceUtil.longHoldEffect);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.LongHoldEffectPool = loadRequest.asset as OtoLeveledParticleDeleater;
		}
		if (isForceUpdate || conf.LongHoldEffectPoolDouble == null)
		{
			loadRequest = Resources.LoadAsync<OtoLeveledParticleDeleater>(MusicInterfaceUtil.particleFilePath + MusicInterfaceUtil.longHoldDoubleEffect);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.LongHoldEffectPoolDouble = loadRequest.asset as OtoLeveledParticleDeleater;
		}
		// The first and second flick burst particles go to FlickHitParticleExprosion and
		// FlickHitParticleExprositionLv2.
		if (isForceUpdate || conf.FlickHitParticleExprosion == null)
		{
			loadRequest = Resources.LoadAsync<OtoLeveledParticleDeleater>(MusicInterfaceUtil.particleFilePath + MusicInterfaceUtil.flickHitParticleLv1);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.FlickHitParticleExprosion = loadRequest.asset as OtoLeveledParticleDeleater;
		}
		if (isForceUpdate || conf.FlickHitParticleExprositionLv2 == null)
		{
			loadRequest = Resources.LoadAsync<OtoLeveledParticleDeleater>(MusicInterfaceUtil.particleFilePath + MusicInterfaceUtil.flickHitParticleLv2);
			while (!loadRequest.isDone)
			{
				yield return null;
			} 
			conf.FlickHitParticleExprositionLv2 = loadRequest.asset as OtoLeveledParticleDeleater;
		}

		// One final frame passes before the iterator ends; by then every requested asset has been
		// assigned to conf.
		yield return null;
	}

}
