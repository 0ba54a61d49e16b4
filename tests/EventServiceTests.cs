using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;
using static E2E;

/// <summary>
/// Events end to end, beyond EventTests: the stand-in server with one event open (seed.json's open_event), the
/// host from its start to Home, and the event's screens played by taps.
/// </summary>
public class EventServiceTests
{
	/// <summary>The loop event's first visit: its story (after the title animation) skipped to its result, whose tap returns to the top, and the top's how-to closed.</summary>
	public static readonly string[] LoopStory = { "tap tapCollider", "settle", "tap btnMenu", "run 60", "tap btnSkip", "settle", "tap EventStoryResultPanel", "settle", "tap cancelButton", "settle" };

	static string[] Play(int openEvent, params string[] commands) { string log; return Play(openEvent, null, out log, commands); }

	/// <summary>As above, with the seed edited further, and the game's log.</summary>
	internal static string[] Play(int openEvent, Action<JsonNode> edit, out string log, params string[] commands)
	{
		return RunOnSeed(seed =>
		{
			seed["open_event"] = openEvent;
			if (edit != null) edit(seed);
		}, out log, ToHome.Concat(commands).ToArray());
	}

	static string[] PlayWithPoints(int openEvent, string eventPoints, params string[] commands)
	{
		string log;
		return Play(openEvent, seed => seed["new_user"]["event_points"] = JsonNode.Parse(eventPoints), out log, commands);
	}

	/// <summary>The mission check dialog shows no bare decide button (nothing hands it the mission: IndexOutOfRangeException); its mission starts the live's friend select in one tap.</summary>
	[Fact]
	public void TourMissionStartsItsLiveInOneTap()
	{
		var screens = Play(4, "tap objSpcialEventButton", "settle", "tap missionDataViewArray1/buttonComponent", "settle", "screen", "tap buttonComponent[3]", "settle", "screen");
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("<TourEventMissionCheckDialogController>", screens[1]);
		Assert.DoesNotContain("decideButton", screens[1]);
		Assert.Contains("<TourEventFriendSelectPanelController>", screens[2]);
	}

	/// <summary>The tour top's Rabbiter button opens its dialog (RabbiterDialogController named no prefab of its own) with the posts, newest first.</summary>
	[Fact]
	public void TourRabbiterButtonListsThePosts()
	{
		var screens = Play(4, "tap objSpcialEventButton", "settle", "tap btnRabitter", "settle", "screen");
		Assert.True(screens.Length == 2, string.Join("\n", screens));
		Assert.Matches("<RabbiterDialogController>(\\n.*)*lblDate  \"30 minutes ago\"\\n.*lblComment  \"Moonlight Hill is open. See you on the hill!\"(\\n.*)*lblDate  \"2026/12/12\"", screens[1]);
	}

	/// <summary>The medley's mission button shows each difficulty's set-list missions and rewards; its arrow pages to the next difficulty.</summary>
	[Fact]
	public void MedleyMissionButtonShowsTheSetListMissions()
	{
		var screens = Play(7, "tap objSpcialEventButton", "settle", "tap btnMusic", "settle", "tap nextButtonComponent", "settle", "tap missionButton", "settle", "screen",
			"tap rightArrow", "settle", "screen");
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("<MedleyEventSetListMissionModalController>", screens[1]);
		Assert.Matches("lblContents  \"MISS 10回以内\"\\n\\s+rewardTabel\\n.*\\n\\s+ItemName  \"Friend points\"", screens[1]);
		Assert.Contains("leftArrow  (button)", screens[2]);
	}

	/// <summary>The finger drags the tour's areas to the first town, whose missions replace the last town's on the same cards (no rows of the one before).</summary>
	[Fact]
	public void TourAreaDraggedShowsItsOwnMissions()
	{
		var screens = Play(4, "tap objSpcialEventButton", "settle", "press 640 360", "run 2", "move 640 400", "run 2", "move 640 460", "run 2", "release", "settle", "screen");
		Assert.True(screens.Length == 2, string.Join("\n", screens));
		Assert.Contains("lblMissionName  \"First steps in town\"", screens[1]);
		Assert.Contains("lblClearCount  \"0/2\"", screens[1]);
		Assert.DoesNotContain("lblClearCount  \"最高 -\"", screens[1]);
		Assert.DoesNotContain("missionDataViewArray2", screens[1]);   // the town's two missions leave the third card hidden
	}

	/// <summary>
	/// The shop's event rewards list the ended event the player ranks in; its ranking gift is received once (the
	/// banner is off after it) and mailed to the gift box; the exchange list offers the open exchanges and box gacha.
	/// </summary>
	[Fact]
	public void PastEventRankingGiftIsMailedOnce()
	{
		var screens = PlayWithPoints(2, "{\"1\": 500}", "tap btnShop", "settle", "tap btnGetReward", "settle", "tap btnRanking", "settle", "screen",
			"tap buttonComponent", "settle", "screen", "tap decideButton", "settle", "screen", "tap btnShop", "settle", "tap btnGetReward", "settle",
			"tap btnExchange", "settle", "screen");
		Assert.True(screens.Length == 5, string.Join("\n", screens));
		Assert.Contains("lblGetRewardButton  \"Receive\"", screens[1]);
		Assert.Contains("lblGetRewardButton  \"Received\"", screens[2]);
		Assert.Contains("buttonComponent  (button, off)", screens[2]);
		Assert.Contains("_lblMailTitle  \"Star Ribbon Collection\"", screens[3]);
		Assert.Contains("ItemQuantity  \"300\"", screens[3]);
		Assert.Contains("\"Box gacha open until 2099/12/31 23:59\"", screens[4]);
		Assert.DoesNotContain("banner_event_0006", screens[4]);
	}

	/// <summary>The loop event's exchange trades its event points (the exchange's hall coin stock) for coins; its row (direct_flg 0) mails them to the gift box.</summary>
	[Fact]
	public void LoopExchangeTradesEventPoints()
	{
		var screens = PlayWithPoints(3, "{\"3\": 500}", new[] { "tap objSpcialEventButton", "settle" }.Concat(LoopStory).Concat(new[] { "tap btnExchange", "settle",
			"tap btnExchange[1]", "settle", "tap decideButton", "settle", "tap decideButton", "settle", "screen", "tap btnMenu", "settle", "tap menuMail", "settle", "screen" }).ToArray());
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("lblCount  \"400\"", screens[1]);
		Assert.Contains("lblGameCoin  \"4,000\"", screens[1]);   // 3,000 + the story's 1,000; the exchange's 1,000 is mailed
		Assert.Matches("_lblMailTitle  \"Encore Loop Tour\"(\\n.*){7}\\n\\s+ItemName  \"Coins\"\\n\\s+ItemQuantity  \"1000\"", screens[2]);
	}

	/// <summary>
	/// Guerrilla lives: at 12:30 the song select shows the pudding time on, its schedule today's two times; with
	/// the pudding notice on (options), a pause registers the notice of the next time (20:00, 7.5 hours on).
	/// </summary>
	[Fact]
	public void GuerrillaTimeShowsOnTheSongSelectAndItsNextTimeIsNoticed()
	{
		string log;
		var screens = Play(1, seed => seed["server"]["clock"] = "2026-05-04 12:30:00", out log, "tap btnLive", "settle", "screen", "tap GuerrillaDataView", "settle",
			"screen", "tap btnMenu", "settle", "tap menuOption", "settle", "tap btnTabNotification", "settle", "tap spswNotificationPuddingOn", "settle", "pause", "run 10", "resume", "settle");
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("imageViewOnGuerrilla  [image live_guerrilla/guerrilla_prin_on_0001.png]", screens[1]);
		Assert.Contains("lblTime  \"Pudding time: 0:2", screens[1]);
		Assert.Contains("lblTime  \"12:00　〜　13:00\"", screens[2]);
		Assert.Contains("lblTime  \"20:00　〜　21:00\"", screens[2]);
		Assert.Matches("SendNotification\\(Pudding time has started!, Rabbit, Pudding time has started!, Pudding, 26[89]\\d\\d,", log);
	}

	/// <summary>
	/// Event story: the loop event's first visit plays its story through the adventure after the title animation;
	/// its result gives the first-read coins and returns to the loop top (the loop's own page: the event page cast failed).
	/// </summary>
	[Fact]
	public void LoopEventStoryPlaysThroughTheAdventureBackToTheTop()
	{
		var screens = Play(3, "tap objSpcialEventButton", "settle", "screen", "tap tapCollider", "settle", "screen", "tap btnMenu", "run 60", "tap btnSkip", "settle",
			"screen", "tap EventStoryResultPanel", "settle", "screen");
		Assert.True(screens.Length == 5, string.Join("\n", screens));
		Assert.Contains("<EventStoryAdventurePanelController>", screens[1]);
		Assert.Contains("lblTitleName  \"One More Loop\"", screens[1]);
		Assert.Contains("\"The tour bus stops in front of the last hall of the night.\"", screens[2]);
		Assert.Contains("lblStoryInfo  \"Encore Loop Tour Story 1\\nOne More Loop\"", screens[3]);
		Assert.Contains("countUpLabel  \"1000\"", screens[3]);
		Assert.Contains("<LoopEventTopPanelController>", screens[4]);
	}

	/// <summary>A loop live with every note hit by the finger grades SS, past the clear border (grade C): the set list moves on to its second song.</summary>
	[Fact]
	public void LoopLiveOfEveryNoteMovesTheSetListOn()
	{
		var screens = Play(3, new[] { "tap objSpcialEventButton", "settle" }.Concat(LoopStory).Concat(new[] { "tap stageButtonArray0/buttonAnim", "settle", "tap btnLive", "settle",
			"tap btnComp", "settle", "tap startButtonTrigger", "settle", "tap decideButton", "settle", "tap cancelButton" }).Concat(PlayTests.TapEveryNote()).Concat(new[] {
			"run 700", "settle", "screen", "tap displayResultPage1/okButton", "settle", "tap cancelButton", "settle", "tap displayResultPage2/okButton", "settle",
			"tap okButtonRoot", "settle", "tap decideButton", "settle", "tap cancelButton", "settle", "screen" }).ToArray());
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("spRanks0  [texture rank_ss]", screens[1]);
		Assert.Contains("roundLabel  \"Round 1, song 2\"", screens[2]);
		Assert.Contains("totalPointLabel  \"400pt\"", screens[2]);
	}

	/// <summary>Each row of the event's song list shows its own group's stage: the special song's row costs no stamina (ribbons pay), not the first song's 10.</summary>
	[Fact]
	public void EventSongListRowShowsItsOwnGroupsStage()
	{
		var screens = Play(1, "tap objSpcialEventButton", "settle", "tap btnMusic", "settle", "screen");
		Assert.True(screens.Length == 2, string.Join("\n", screens));
		var row = System.Text.RegularExpressions.Regex.Match(screens[1], "SelectEventStageGroup_3002  <EventStageGroupDataView> \\(button\\)\\n(.*\\n)*?\\s+needHeartLabel  \"(\\d+)\"");
		Assert.Equal("0", row.Groups[2].Value);
	}

	/// <summary>The loop rewards dialog's toggle lists the round rewards on a tab strip of the rounds' tabs only (the exchange tab on the strip's point is removed: UtilComponent.GetAllChildren reaches it), and its arrow lists the next round's.</summary>
	[Fact]
	public void LoopRewardsToggleListsTheRoundsAndTheArrowTheNextRound()
	{
		var screens = Play(3, new[] { "tap objSpcialEventButton", "settle" }.Concat(LoopStory).Concat(new[] { "tap btnReward", "settle", "tap imageToggle", "settle", "screen",
			"tap rightArrow", "settle", "screen" }).ToArray());
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Matches("pointCenter\\n\\s+0\\n\\s+lblTabName  \"Round 1\"\\n\\s+pointRight", screens[1]);
		Assert.Matches("<LoopEventRoundRewardView>\\n\\s+itemView  <ItemInfoDataView>\\n\\s+ItemName  \"Stones\"", screens[1]);
		Assert.Matches("<LoopEventRoundRewardView>\\n\\s+itemView  <ItemInfoDataView>\\n\\s+ItemName  \"Coins\"\\n\\s+ItemQuantity  \"10000\"", screens[2]);
	}

	/// <summary>The bingo song list (EventMusicSelectPanelController) reads each group's own stages, not the first group's for every group.</summary>
	[Fact]
	public void BingoSongListReadsEachGroupsOwnStages()
	{
		var field = typeof(MasterDataPack).GetField("_eventStage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		var stages = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.IDictionary<int, MstEventStageData>>();
		foreach (var id in new[] { 36011, 36021 })
			stages[id / 10] = new System.Collections.Generic.Dictionary<int, MstEventStageData> { { id, new MstEventStageData(MiniJsonData.Deserialize("{\"stage_id\":" + id + "}")) } };
		field.SetValue(Cache.mst, stages);
		try
		{
			var panel = new UnityEngine.GameObject().AddComponent<EventMusicSelectPanelController>();
			var getDictStage = typeof(EventMusicSelectPanelController).GetMethod("GetDictStage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			getDictStage.Invoke(panel, new object[] { 3601 });
			var second = (System.Collections.Generic.IDictionary<int, MstStageData>)getDictStage.Invoke(panel, new object[] { 3602 });
			Assert.Equal(new[] { 36021 }, second.Keys.ToArray());
		}
		finally { field.SetValue(Cache.mst, null); }
	}

	/// <summary>A Home banner to the event page hands the page its own parameters (event_id), so the collection event's top opens.</summary>
	[Fact]
	public void HomeBannerToTheEventPageOpensItsEventTop()
	{
		string log;
		var screens = Play(1, seed =>
		{
			var banner = seed["info"]["2"].DeepClone();
			banner["info_id"] = "8"; banner["banner_priority"] = "9"; banner["page_id"] = "5000"; banner["panel_id"] = "5101"; banner["panel_params"] = "event_id=1";
			seed["info"]["8"] = banner;
		}, out log, "tap bannerCenter", "settle", "screen");
		Assert.True(screens.Length == 2, string.Join("\n", screens));
		Assert.Contains("<CollectEventTopPanelController>", screens[1]);
	}

	/// <summary>
	/// The finger drags the collection event's song list (its rows pass the drag to the scroll view) up to the
	/// special song, which stays chosen when its NORMAL is tapped (the rebuilt list lays it under the selection target),
	/// whose live is paid with 3 of the day's blue ribbons instead of stamina and earns its points; back on the list it is still chosen.
	/// </summary>
	[Fact]
	public void CollectionSpecialSongIsReachedByDraggingAndPaidWithRibbons()
	{
		string log;
		var screens = Play(1, seed => seed["new_user"]["event_items"]["102"] = 5, out log, "tap objSpcialEventButton", "settle", "tap btnMusic", "settle",
			"press 840 250", "run 2", "move 840 300", "run 2", "move 840 362", "run 2", "release", "settle", "tap stageGroupDataView/stageViewList1/buttonDifficult", "settle", "screen",
			"tap btnNext", "settle", "tap btnComp", "settle", "tap startButtonTrigger", "settle", "tap decideButton", "settle", "tap cancelButton", "run 6000", "settle",
			"tap displayResultPage1/okButton", "settle", "tap displayResultPage2/okButton", "settle", "tap decideButton", "settle", "tap okButtonRoot", "settle", "tap okButtonRoot", "settle", "screen",
			"tap decideButton", "settle", "tap cancelButton", "settle", "screen");
		Assert.True(screens.Length == 4, string.Join("\n", screens));
		Assert.Matches("targetStageGroupDataView  <EventStageGroupDataView>\\n\\s+stageGroupName  \"First Step \\(Special\\)\"", screens[1]);
		Assert.Contains("lblEventItemHaving  \"×5\"", screens[1]);
		Assert.Contains("countUpLabel  \"600\"", screens[2]);
		Assert.Matches("targetStageGroupDataView  <EventStageGroupDataView>\\n\\s+stageGroupName  \"First Step \\(Special\\)\"", screens[3]);
		Assert.Matches("lblEventItemHaving  \"×[23]\"", screens[3]);   // 5 - 3, and maybe one dropped
	}
}
