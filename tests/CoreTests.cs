using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UniRx;
using Xunit;
using EV = OtoEventData.EVENT_TYPE;

/// <summary>Computational cores (charts, MIDI, the adventure script, Mofu care, gacha odds, the pudding factory, the Rabbit Note grid, the run game map, value ranges, the live's scene object, brooch skills) driven through the game's own entries.</summary>
public class CoreTests : IDisposable
{
	/// <summary>Master tables a test filled in are read from master.db again afterwards; the user's brooches are emptied.</summary>
	public void Dispose()
	{
		foreach (var table in new[] { "_mstPins", "_puddingFactoryCategory", "_puddingFactoryItem", "_puddingFactoryDefaultItem", "_growthBoardGridRewardData", "_brooch", "_broochSkill" })
			SetMst(table, null);
		Cache.user.userBrooch.Clear();
		Cache.user.userCharaBrooch.Clear();
	}

	// ---- chart JSON -> OtoEventList -> skip play ----

	/// <summary>One tap at tick 480 and one hold over ticks 960-1920.</summary>
	const string TapHold = "{\"type\":2,\"lineNum\":0,\"spans\":{\"from\":480,\"to\":480}},{\"type\":3,\"lineNum\":1,\"spans\":{\"from\":960,\"to\":1920}}";

	/// <summary>A chart at 480 ticks per quarter, 120 BPM, 4/4, with the given events.</summary>
	static string Chart(string events)
	{
		return "{\"clockFrequency\":48000,\"clockOffset\":0,\"tempoMap\":[{\"type\":1,\"spans\":{\"from\":0,\"to\":0},"
			+ "\"ticksPerQuarterNote\":480,\"microsecPerQuarterNote\":500000,\"timeSignatureNumerator\":4,\"timeSignatureDenominator\":4}],"
			+ "\"events\":[" + events + "]}";
	}

	static OtoEventData.EventSequence Seq(string json)
	{
		return OtoJsonContainer.ExtractEventSequenceFromMiniJson(json);
	}

	[Fact]
	public void ChartJsonBecomesEventsInSamples()
	{
		var list = new OtoEventList(48000, 1);
		list.ReadEventSequence(Seq(Chart(TapHold)), ScriptableObject.CreateInstance<OtoStageConf>());

		Assert.Equal(3, list.NumEssentialNotes);
		Assert.Equal(new[] { 24000, 48000, 144000 }, list.getEvents.Select(e => e.Spans.From).ToArray());
		Assert.Equal(96000, list.getEvents[1].Spans.To);
		Assert.Equal(96000 + 48000, list.endTime);
	}

	[Fact]
	public void CommonTrackTurnsBeatsNotItsEndIntoTimingEvents()
	{
		var common = Seq(Chart("{\"type\":10,\"lineNum\":0,\"spans\":{\"from\":0,\"to\":1920}},"
			+ "{\"type\":14,\"lineNum\":0,\"spans\":{\"from\":480,\"to\":480}},{\"type\":20,\"lineNum\":0,\"spans\":{\"from\":1920,\"to\":1920}}"));
		var list = new OtoEventList(48000, 1);
		list.ReadEventSequence(Seq(Chart(TapHold)), ScriptableObject.CreateInstance<OtoStageConf>());
		list.ReadCommonEvent(common);

		Assert.Single(list.getPeriodEvents);
		Assert.Equal(new[] { 24000 }, list.getTimingEvents.Select(e => e.Spans.From).ToArray());
	}

	/// <summary>A tap inside a hold: the stage ends two beats after the hold, the note that ends last.</summary>
	[Fact]
	public void StageEndsTwoBeatsAfterTheNoteThatEndsLast()
	{
		var list = new OtoEventList(48000, 1);
		list.ReadEventSequence(Seq(Chart(TapHold + ",{\"type\":2,\"lineNum\":2,\"spans\":{\"from\":1440,\"to\":1440}}")), ScriptableObject.CreateInstance<OtoStageConf>());

		Assert.Equal(96000 + 48000, list.endTime);
	}

	/// <summary>Slide steps on the slide's lane and strictly inside it move the running lane; a step at its end is
	/// dropped (though counted as a note).</summary>
	[Fact]
	public void SlideStepsAttachInsideTheSlide()
	{
		var chart = Seq(Chart(TapHold + ",{\"type\":6,\"lineNum\":1,\"spans\":{\"from\":2400,\"to\":3840}},"
			+ "{\"type\":62,\"lineNum\":1,\"spans\":{\"from\":2880,\"to\":2880}},{\"type\":61,\"lineNum\":1,\"spans\":{\"from\":3360,\"to\":3360}},"
			+ "{\"type\":61,\"lineNum\":1,\"spans\":{\"from\":3840,\"to\":3840}}"));
		var list = new OtoEventList(48000, 1);
		list.ReadEventSequence(chart, ScriptableObject.CreateInstance<OtoStageConf>());

		var slide = list.getEvents.OfType<OtoSlideNoteEvent>().Single();
		Assert.Equal(new[] { 144000, 168000 }, slide.slideItems.Select(i => i.span.From).ToArray());
		Assert.Equal(new[] { 2, 1 }, slide.slideItems.Select(i => i.lineNumber).ToArray());
		Assert.Equal(3 + 2 + 3, list.NumEssentialNotes);
	}

	static OtoStageConf SkipConf()
	{
		LocalDbs();
		var conf = ScriptableObject.CreateInstance<OtoStageConf>();
		conf.ExpandedMusicalScore = Seq(Chart(TapHold));
		conf.ExpandedTimingScore = Seq(Chart("{\"type\":10,\"lineNum\":0,\"spans\":{\"from\":0,\"to\":3000}}"));
		conf.GameParams = ScriptableObject.CreateInstance<OtoGameParameters>();
		conf.GameParams.BaseScoreFactor = 0.025f;
		conf.GameParams.FullComboBonus = 1000;
		conf.GameParams.MasterComboBonus = 5000;
		conf.CharPlayer = ScriptableObject.CreateInstance<OtoChar>();
		conf.CharPlayer.SetSouls(4000, 4000, 4000);
		SetMst("_mstPins", new Dictionary<int, MstPinsData> { { 0, new MstPinsData(Row("{\"pins_id\":0,\"effect_kind\":0}")) } });
		Cache.user.param.UpdateData(Row("{\"user_id\":1,\"pins_id\":0,\"my_invite_code\":\"\"}"));
		return conf;
	}

	/// <summary>Three judged taps (tap, hold start and end) at plain 100/80 each; the third is raised by the tension level
	/// the gauge reached (x1.3), then the full-combo bonus, and the master-combo bonus only with no GOOD.</summary>
	[Theory]
	[InlineData(OtoJudge.QUALITY.GREAT, 3, 100 + 100 + 130 + 1000 + 5000)]
	[InlineData(OtoJudge.QUALITY.GOOD, 3, 80 + 80 + 104 + 1000)]
	[InlineData(OtoJudge.QUALITY.MISS, 0, 0)]
	public void SkipGameScoresEveryNoteAndAwardsComboBonuses(OtoJudge.QUALITY quality, int maxCombo, int score)
	{
		new SkipMusicGame().SkipGame(SkipConf(), quality, false);
		var result = OtoGameLauncher.Instance.StageResult;

		Assert.Equal(maxCombo, (int)result.NumMaxCombo);
		Assert.Equal(score, (int)result.Score);
	}

	/// <summary>Windows in samples around a note at 48000 (great ±1000, good ±2000, the note's inner ring ±500, outer
	/// ±800, as InitializeTimeSpan leaves them): the note's rings shifted by the tap's delay grade it by the first target
	/// ring they touch; with no tap (a negative tapAt is the clock) it misses only after the 2000-sample timeout.</summary>
	[Theory]
	[InlineData(48000, OtoJudge.QUALITY.GREAT)]
	[InlineData(50000, OtoJudge.QUALITY.GOOD)]
	[InlineData(50600, OtoJudge.QUALITY.BAD)]
	[InlineData(-51000, OtoJudge.QUALITY.MISS)]
	[InlineData(-49000, OtoJudge.QUALITY.OUT_OF_RANGE)]
	public void TapDelayIsJudgedAgainstTheMarkerWindows(int tapAt, OtoJudge.QUALITY expected)
	{
		var manager = new OtoMarkerManager();
		foreach (var w in new[] { "_targetInner:1000", "_targetOuter:2000", "_normalInner:500", "_normalOuter:800" })
			SetField(manager, w.Split(':')[0], new OtoTimeSpan(-int.Parse(w.Split(':')[1]), int.Parse(w.Split(':')[1])));
		var marker = new GameObject().AddComponent<OtoNormalMarker>();
		var performed = tapAt > 0 ? new OtoTimeSpan(tapAt) : OtoTimeSpan.Never;

		int delay = manager.DelayFromTarget3(marker, new OtoTimeSpan(48000), performed, Math.Abs(tapAt), 2000);
		var quality = manager.Judge3(marker, delay, new OtoInput(tapAt > 0 ? OtoInput.TYPE.PRESS : OtoInput.TYPE.IDLE, Math.Abs(tapAt)),
			OtoTimeSpan.PERFORM_TYPE.NORMAL);

		Assert.Equal(expected, quality);
	}

	// ---- MIDI -> chart ----

	static byte[] Track(params byte[] events)
	{
		var body = events.Concat(new byte[] { 0, 0xFF, 0x2F, 0 }).ToArray();
		return new byte[] { (byte)'M', (byte)'T', (byte)'r', (byte)'k', 0, 0, (byte)(body.Length >> 8), (byte)body.Length }.Concat(body).ToArray();
	}

	/// <summary>Note on at delta 0, off after len ticks (len &lt; 128).</summary>
	static byte[] Note(int noteNumber, int len)
	{
		return new byte[] { 0, 0x90, (byte)noteNumber, 100, (byte)len, 0x80, (byte)noteNumber, 0 };
	}

	static byte[] Hold(int noteNumber)
	{
		return new byte[] { 0, 0x90, (byte)noteNumber, 100, 0x83, 0x60, 0x80, (byte)noteNumber, 0 }; // 480 ticks
	}

	/// <summary>A five-track SMF at 480 ticks a beat: the given first track, then one note on each of the other four.</summary>
	static byte[] Smf(byte[] first)
	{
		var header = new byte[] { (byte)'M', (byte)'T', (byte)'h', (byte)'d', 0, 0, 0, 6, 0, 1, 0, 5, 0x01, 0xE0 };
		return header.Concat(first).Concat(Track(Note(72, 60))).Concat(Track(Note(84, 60)))
			.Concat(Track(Note(96, 60))).Concat(Track(Note(57, 60))).ToArray();
	}

	[Fact]
	public void SmfBecomesFiveTracksWithNoteCounts()
	{
		var first = Track(new byte[] { 0, 0xFF, 0x51, 3, 0x07, 0xA1, 0x20, 0, 0xFF, 0x58, 4, 4, 2, 24, 8 }
			.Concat(Note(60, 60)).Concat(Hold(60)).Concat(Hold(72)).Concat(Hold(64)).ToArray());
		var smf = Smf(first);
		string error = "";

		var tracks = OtoMidiConverter.SmfToEventTracks(smf, ref error);

		Assert.Equal("", error);
		Assert.Equal(5, tracks.Count);
		Assert.Equal(120f, tracks[0].BeatsPerMinute);
		Assert.Equal(new[] { EV.TAP_NOTE, EV.SUSTAINED_NOTE, EV.SUSTAINED_NOTE, EV.SUSTAINED_FLICK, EV.END_OF_SEQUENCE },
			tracks[0].Sequence.events.Select(e => e.type).ToArray());
		Assert.Equal(1, tracks[0].NumTapNotes);
		Assert.Equal(2, tracks[0].NumSustainedNotes);
		Assert.Equal(1, tracks[0].NumLongFlickNotes);
		Assert.Equal(EV.ATTRIBUTE_RED, tracks[4].Sequence.events[0].type);
	}

	/// <summary>A meta event the reader has no class for (0x09, a device name) is read past.</summary>
	[Fact]
	public void SmfWithADeviceNameMetaEventStillBecomesTracks()
	{
		var first = Track(new byte[] { 0, 0xFF, 0x09, 3, (byte)'P', (byte)'a', (byte)'d', 0, 0xFF, 0x51, 3, 0x07, 0xA1, 0x20 }.Concat(Note(60, 60)).ToArray());
		var smf = Smf(first);
		string error = "";

		var tracks = OtoMidiConverter.SmfToEventTracks(smf, ref error);

		Assert.Equal("", error);
		Assert.Equal(5, tracks.Count);
		Assert.Equal(1, tracks[0].NumTapNotes);
	}

	// ---- adventure script ----

	static string AdvRow(int seq, string cmd, string param, string msg)
	{
		return string.Join("\t", new[] { "7", seq.ToString(), cmd, param, "Usagi", "1", "0", msg, "", "0", "0", "0", "0", "", "", "" });
	}

	/// <summary>Tab rows (one message broken over two lines, sequence 3 missing) become scene rows; playback steps
	/// through every row and stops after the last one, the ending.</summary>
	[Fact]
	public void ScenarioRowsPlayToTheEnding()
	{
		var text = "scene_id\tsequence_no\tcommand_name\tparameter\tchara_actor_name\tchara_actor_id\tface_type\tmessage\t"
			+ "text_color\tballoon_type\tposition_type\tinput_wait_state\tview_effect\timage_name\tvoice_name\tbgm_name\n"
			+ AdvRow(1, "", "", "Hel\nlo") + "\n" + AdvRow(2, "bgm", "name=bgm01 fade=1", "") + "\n" + AdvRow(4, "ending", "", "") + "\n";
		Cache.mst.sceneData = null;
		foreach (AppData row in AdvUtil.ConvertCSVToTreeData(text).GetArray())
			Cache.mst.CreateSceneData(new MstSceneData(row));

		var info = new AdvInfoManeger(7);
		var played = new List<MstSceneData>();
		while (!info.isEndSequence)
		{
			played.Add(info.currentMstScene);
			info.UpdateSceneInfo();
		}

		Assert.Equal(new[] { "", "bgm", "ending" }, played.Select(r => r.commandName).ToArray());
		Assert.Equal("Hel" + Environment.NewLine + "lo", played[0].message);
		Assert.Equal("bgm01", (string)played[1].parameterData["name"]);
		Assert.Equal(4, info.sequenceEndingNo);
	}

	// ---- Mofu care points ----

	/// <summary>Points below the server's target are saved; a claimed reward keeps the excess for the next gauge;
	/// with no target left, points stop adding up and nothing is claimed.</summary>
	[Fact]
	public void MofuCarePointsSaveAndCarryOver()
	{
		LocalDbs();
		Cache.kvsUser.MofuRewardPoint = 20;
		var model = new Rabbit.MofuGame.Top.Model.MofuGameRewardModel();
		var rewards = new List<Rabbit.MofuGame.MofuGameCareRewardData>();
		model.OnGetRewardAsObservable.Subscribe(r => rewards.Add(r));
		model.Initialize(100);

		model.AddRewardPoint(30);
		model.ExecCheckPoint();
		Assert.Equal(50, Cache.kvsUser.MofuRewardPoint);
		Assert.Null(rewards.Single());

		model.AddRewardPoint(80);
		typeof(Rabbit.MofuGame.Top.Model.MofuGameRewardModel).GetMethod("OnApiSuccessCallBack", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(model, new object[] { null, Row("{\"action\":{\"next_mofu_pt\":150,\"mofu_item_id\":3}}") });
		model.ResetRewardData();
		Assert.Equal(30, model.CurrentRewardPoint.Value);
		Assert.Equal(150, model.NextRewardPoint);
		Assert.Equal(3, rewards.Last().ItemId);

		model.Initialize(0);
		model.AddRewardPoint(5);
		Assert.Equal(30, model.CurrentRewardPoint.Value);
		model.ExecCheckPoint();
		Assert.Null(rewards.Last());
	}

	// ---- gacha odds ----

	[Fact]
	public void GachaRarityShareIsRoundedPercentOfGroup()
	{
		var view = new GameObject().AddComponent<Rabbit.Gacha.Top.GachaRarityProbability>();
		var name = new GameObject().AddComponent<UILabel>();
		var percent = new GameObject().AddComponent<UILabel>();
		SetField(view, "rarityName", name);
		SetField(view, "probability", percent);

		view.SetViewData((int)APP_DEFINE.CARD.RARE.SSR, 45, 1000);

		Assert.Equal("SSR", name.text);
		Assert.Equal("4%", percent.text);
	}

	// ---- pudding factory ----

	static string SavedPudding()
	{
		var saved = Cache.kvsLocal.PuddingFactory;
		var parts = new List<string>();
		foreach (KeyValuePair<object, object> e in saved) parts.Add(e.Key + "=" + (string)(AppData)e.Value);
		return string.Join(",", parts.OrderBy(x => x).ToArray());
	}

	/// <summary>One part per layer: the defaults are saved first, a pick replaces the part of its layer, picking it
	/// again removes the layer, and the palette shows and recolours only a colourable part.</summary>
	[Fact]
	public void PuddingKeepsOnePartPerLayer()
	{
		LocalDbs();
		string date = "\"release_date\":\"2000-01-01 00:00:00\"";
		SetMst("_puddingFactoryCategory", new Dictionary<int, MstPuddingFactoryCategory> {
			{ 1, new MstPuddingFactoryCategory(Row("{\"category_id\":1,\"sort_no\":1,\"layer_depth\":1}")) },
			{ 2, new MstPuddingFactoryCategory(Row("{\"category_id\":2,\"sort_no\":2,\"layer_depth\":2}")) } });
		SetMst("_puddingFactoryItem", new Dictionary<int, MstPuddingFactoryItem> {
			{ 11, new MstPuddingFactoryItem(Row("{\"item_id\":11,\"category_id\":1,\"sort_no\":1,\"item_name\":\"a\",\"change_color\":1," + date + "}")) },
			{ 12, new MstPuddingFactoryItem(Row("{\"item_id\":12,\"category_id\":1,\"sort_no\":2,\"item_name\":\"b\",\"change_color\":0," + date + "}")) },
			{ 21, new MstPuddingFactoryItem(Row("{\"item_id\":21,\"category_id\":2,\"sort_no\":1,\"item_name\":\"c\",\"change_color\":1," + date + "}")) } });
		SetMst("_puddingFactoryDefaultItem", new List<MstPuddingFactoryDefaultItem> {
			new MstPuddingFactoryDefaultItem(Row("{\"layer_depth\":1,\"item_id\":11}")),
			new MstPuddingFactoryDefaultItem(Row("{\"layer_depth\":2,\"item_id\":21,\"color\":\"00FF00\"}")) });
		var icon = new Rabbit.PuddingFactory.Make.CategoryIconModel(1);
		var categories = new Rabbit.PuddingFactory.Make.CategoryListModel(new List<Rabbit.PuddingFactory.Make.CategoryIconModel> { icon });
		var items = new Rabbit.PuddingFactory.Make.PuddingItemListModel(categories);
		var pallet = new Rabbit.PuddingFactory.Make.ColorPalletModel(items, categories);
		items.SetColorPalletModel(pallet);
		pallet.InitColors(new List<string> { "#FFFFFF", "#FF0000" });
		var pudding = new Rabbit.PuddingFactory.Make.PuddingModel(items, pallet, categories);
		pudding.Init(1);
		Assert.Equal("11=#FFFFFF,21=#00FF00", SavedPudding());

		icon.NotifySelected();
		icon.NotifySelected();
		var list = items.PuddingItemModels.Value;
		list[1].ChangeItem();
		Assert.Equal("12=#FFFFFF,21=#00FF00", SavedPudding());
		Assert.False(pallet.DisplayColorPallet.Value);

		list[1].ChangeItem();
		Assert.Equal("21=#00FF00", SavedPudding());

		list[0].ChangeItem();
		Assert.Equal("11=#FFFFFF,21=#00FF00", SavedPudding());
		pallet.ColorModelList[1].ToggleChangeColor(true);
		Assert.Equal("11=#FF0000,21=#00FF00", SavedPudding());
	}

	// ---- Rabbit Note grid ----

	static Rabbit.Model.RabbitNote.Map.GridModel Grid(string fields, Rabbit.Data.RabbitNote.Defines.GridStatus status, object prev)
	{
		var mst = new MstGrowthBoardGridData(Row("{\"grid_unique_id\":1,\"board_id\":1,\"grid_id\":1,\"prev_grid_id\":0,\"grid_unlock_id\":0,"
			+ "\"lesson_id\":0,\"need_sp\":0,\"need_item\":\"\",\"need_paid_coin\":0,\"use_item_type\":0,\"stamp_file_name\":\"\","
			+ "\"display_start_date\":\"\"," + fields + "}"));
		var model = (Rabbit.Model.RabbitNote.Map.GridModel)Activator.CreateInstance(typeof(Rabbit.Model.RabbitNote.Map.GridModel),
			BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { mst, status, prev }, null);
		model.Initialize();
		return model;
	}

	/// <summary>A cell sits at (index / 5, index % 5) x 95, draws its line back to the previous cell, names its icon from
	/// type, rich flag and status, and shows its stat bonus; a status change re-names the icon and outline.</summary>
	[Fact]
	public void GridCellPlacesLinksAndNamesItsIcon()
	{
		SetMst("_growthBoardGridRewardData", new Dictionary<int, MstGrowthBoardGridRewardData> { { 9, new MstGrowthBoardGridRewardData(
			Row("{\"grid_reward_id\":9,\"reward_text\":\"\",\"reward_sub_text\":\"\",\"clear_reward\":\"{\\\"chara_status_up\\\":{\\\"beat\\\":30}}\"}")) } });
		var first = Grid("\"grid_type\":0,\"grid_index\":0,\"icon_type\":0,\"rich_flg\":0,\"grid_reward_id\":0", Rabbit.Data.RabbitNote.Defines.GridStatus.Open, null);
		var cell = Grid("\"grid_type\":1,\"grid_index\":12,\"icon_type\":4,\"rich_flg\":1,\"grid_reward_id\":9", Rabbit.Data.RabbitNote.Defines.GridStatus.Open, first);

		Assert.Equal(new Vector2(190, 190), cell.Pos.Value);
		Assert.Equal(Rabbit.Data.RabbitNote.Defines.GridLineDirection.LeftUp, cell.DrawGridLine.Value.direction);
		Assert.Equal(268.7f, cell.DrawGridLine.Value.height, 1);
		Assert.Equal("grid_icon_live_status_up_beat_rich_on", cell.IconSpriteName.Value);
		Assert.Equal("+30", cell.StatusUpGridValue.Value);
		Assert.False(cell.IsDisplayIconOutline.Value);

		cell.UpdateGridStatus(Rabbit.Data.RabbitNote.Defines.GridStatus.AbleToOpen);
		Assert.Equal("grid_icon_live_status_up_beat_rich_off", cell.IconSpriteName.Value);
		Assert.True(cell.IsDisplayIconOutline.Value);
	}

	// ---- run game map ----

	/// <summary>The map CSV's last line is row 0; grouped items (1000-1999) are counted per group (value / 10) for the
	/// group bonus.</summary>
	[Fact]
	public void RunMapReadsBottomUpAndCountsGroups()
	{
		var map = new GameObject().AddComponent<RunGameMapManager>();
		typeof(RunGameMapManager).GetMethod("readCsvData", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(map, new object[] { "0,1008,1009\r\n1018,0,5\r\n" });
		var grid = (int[,])typeof(RunGameMapManager).GetField("stageMapDatas", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(map);

		Assert.Equal(new[] { 1018, 0, 5, 0, 1008, 1009 }, grid.Cast<int>().ToArray());
		Assert.Equal(2, map.ItemGroupDict[100]);
		Assert.Equal(1, map.ItemGroupDict[101]);
	}

	/// <summary>The config's decimals read the same under a comma-decimal locale: long tap "0.2" stays 0.2 s, not 2.</summary>
	[Fact]
	public void RunConfigDecimalsReadTheSameUnderACommaLocale()
	{
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			var p = new RunGameParameter(Row(System.IO.File.ReadAllText(E2E.FindUp("002_Rabbit/data/rungame/rungame_config.json"))), 1140, "player", 0);
			Assert.Equal(0.2f, p.longTapTime);
		}
		finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
	}

	// ---- ranges ----

	/// <summary>A range's ratio follows a Max changed after its first use, and a range made without its constructor and then given Min and Max.</summary>
	[Fact]
	public void RangeRatioFollowsMinAndMaxSetAfterward()
	{
		var ticks = new OtoUtil.RangeI(0, 10);
		Assert.Equal(0.5f, ticks.Ratio(5));
		ticks.Max = 20;
		Assert.Equal(0.25f, ticks.Ratio(5));

		var extent = default(OtoUtil.RangeF);
		extent.Min = 2;
		extent.Max = 6;
		Assert.Equal(0.5f, extent.Ratio(4));
	}

	// ---- the live's scene object ----

	/// <summary>A second SBR_Main destroys itself on waking; once it is gone the first is still the instance.</summary>
	[Fact]
	public void SecondLiveMainLeavesTheFirstAsTheInstance()
	{
		var first = new GameObject().AddComponent<SBR_Main>();
		try
		{
			new GameObject().AddComponent<SBR_Main>();
			UnityEngine.StandIn.Player.Frame();
			Assert.Same(first, SBR_Main.Instance);
		}
		finally { UnityEngine.Object.DestroyImmediate(first.gameObject); }
	}

	// ---- brooch skills ----

	/// <summary>Two deck cards each wearing a brooch of the same brooch skill give two skill entries, each with its own
	/// brooch id; the master's skill entry is left as it was.</summary>
	[Fact]
	public void BroochesSharingASkillEachKeepTheirOwnBroochId()
	{
		SetMst("_broochSkill", new Dictionary<int, MstBroochSkillData> { { 5, new MstBroochSkillData(Row("{\"brooch_skill_id\":5,\"detail_comment\":\"\","
			+ "\"active_kind\":0,\"active_param\":0,\"active_ratio\":0,\"finish_kind\":0,\"finish_param\":0,\"effect_kind\":0,\"effect_param\":0}")) } });
		var brooches = new Dictionary<int, MstBroochData>();
		SetMst("_brooch", brooches);
		var deck = new UserDeckData(Row("{\"center_chara_unique_id\":\"0\",\"total_attribute_red_value\":0,\"total_attribute_blue_value\":0,\"total_attribute_green_value\":0}"),
			new Dictionary<string, UserCharaData>());
		foreach (var n in new[] { 1, 2 })
		{
			brooches[n] = new MstBroochData(Row("{\"brooch_id\":" + n + ",\"name\":\"\",\"comment\":\"\",\"brooch_skill_id\":5,\"brooch_passive_skill_id\":0,\"can_equip_duplicate\":0}"));
			Cache.user.userBrooch["b" + n] = new UserBroochData(Row("{\"brooch_unique_id\":\"b" + n + "\",\"brooch_id\":" + n + ",\"equip_lock_status\":0,\"brooch_skill_lv\":1}"));
			Cache.user.userCharaBrooch["c" + n] = new UserCharaBroochData(Row("{\"chara_unique_id\":\"c" + n + "\",\"open_brooch_frame_count\":1,\"set_brooch_unique_ids\":\"b" + n + "\"}"));
			deck.SetSlot(n.ToString(), n, "c" + n, new UserCharaData(Row("{\"chara_unique_id\":\"c" + n + "\"}")));
		}

		var skills = OtoSkillUtility.CreateBroochSkillList(deck, null);

		Assert.Equal(new[] { 1, 2 }, skills.Select(s => s.BroochId).ToArray());
		Assert.Equal(0, Cache.mst.BroochSkill[5].BroochId);
	}

	// ---- helpers ----

	static AppData Row(string json)
	{
		return MiniJsonData.Deserialize(json);
	}

	/// <summary>The preset local databases (as the host copies them from StreamingAssets) so the kvs stores open.</summary>
	static void LocalDbs()
	{
		foreach (AppSqlite s in new AppSqlite[] { UserSqlite.Instance, LocalSqlite.Instance })
		{
			if (System.IO.File.Exists(s.FullPath)) continue;
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(s.FullPath));
			var db = new SQLiteDB();
			db.Open(s.FullPath);
			var q = new SQLiteQuery(db, "CREATE TABLE l_kvs (key TEXT NOT NULL, value TEXT, PRIMARY KEY (key))");
			q.Step();
			q.Release();
			db.Close();
		}
	}

	static void SetField(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	static void SetMst(string field, object value)
	{
		typeof(MasterDataPack).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Cache.mst, value);
	}
}
