using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;
using static EventTests;

/// <summary>
/// The bingo and map events end to end (the stand-in server with one event open, the host from its start to the home's event button):
/// bingo cards cleared by lives and tickets, the bingo item gacha, the bingo story map, the mission, area-mission and appeal maps;
/// in process, the missions' progress from the server kept apart from the master's missions.
/// </summary>
public class EventMapTests
{
	/// <summary>The live's start after the deck (assist items: yes, the first live's help closed), every note of the EASY chart hit, the result and its dialogs closed.</summary>
	static readonly string[] HitLive = Join("tap btnComp", "settle", "tap startButtonTrigger", "settle", "tap decideButton", "settle", "tap cancelButton",
		PlayTests.TapEveryNote().ToArray(), "run 700", "settle", "tap displayResultPage1/okButton", "settle", "tap displayResultPage2/okButton", "settle",
		"tap decideButton", "settle", "tap cancelButton", "settle");

	static bool Stamped(string screen, int grid)
	{
		return Regex.IsMatch(screen, "baseGridDataView" + grid.ToString("D4") + "  <EventBingoGridDataView>\\n( {20}.*\\n)*? {20}stamp  \\[sprite bingo_stamp\\]");
	}

	/// <summary>
	/// A grid naming only a difficulty opens the song list for the card; its live (every note hit) stamps the grids it met
	/// and the line they make with the free centre gives its reward on the card.
	/// </summary>
	[Fact]
	public void BingoLiveFromAGridStampsItAndItsLineGivesTheReward()
	{
		var screens = Play(6, Join("screen", "tap baseGridDataView0004/btnPanel", "settle", "tap decideButton", "settle", "tap btnNext", "settle", HitLive, "screen"));
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.False(Stamped(screens[1], 4));
		Assert.True(Stamped(screens[1], 5));
		Assert.Contains("<BingoEventCardPanelController>", screens[2]);
		Assert.True(new[] { 1, 4, 5, 6 }.All(g => Stamped(screens[2], g)) && !Stamped(screens[2], 2), screens[2]);
		Assert.Contains("<EventBingoGetItemDialogController>", screens[2]);
		Assert.Contains("ItemQuantity  \"3000\"", screens[2]);
	}

	/// <summary>
	/// The bingo item gacha spends a medal for tickets: its count dialog, confirmation, effect and result. The second draw's
	/// effect (loaded from the top's bundle) leaves the counts until its result is closed, and the gacha opens again after it.
	/// </summary>
	[Fact]
	public void BingoItemGachaSpendsAMedalForTickets()
	{
		string[] draw = { "tap eventBingoGachaItem", "settle", "tap btnExec", "settle", "tap btnSingle", "settle", "tap decideButton", "settle" };
		var screens = Play(6, Join(draw, "tap btnStart", "settle", "tap btnNext", "settle", "screen", "tap decideButton", "settle", "screen",
			draw, "screen", "tap btnStart", "settle", "tap btnNext", "settle", "tap decideButton", "settle", "tap eventBingoGachaItem", "settle", "screen"));
		Assert.True(screens.Length == 5, string.Join("\n", screens));
		Assert.Contains("<EventBingoGachaResultDialogController>", screens[1]);
		Assert.Contains("ItemName  \"Bingo Ticket\"", screens[1]);
		Assert.Matches("event_item_602\\]\\n\\s+lblUserHaving  \"004\"", screens[2]);
		Assert.Contains("GachaEffect(Clone)  <EventGachaEffectDataView>", screens[3]);
		Assert.Matches("event_item_602\\]\\n\\s+lblUserHaving  \"004\"", screens[3]);
		Assert.Matches("event_item_602\\]\\n\\s+lblUserHaving  \"003\"", screens[4]);
		Assert.Contains("<EventBingoGachaDialogController>", screens[4]);
	}

	/// <summary>
	/// The bingo story's map refuses its second story before the first is cleared; the first story's invitation takes
	/// a card for an invitation, and back on the map the story is the card being played.
	/// </summary>
	[Fact]
	public void BingoStoryMapTakesACardForAnInvitation()
	{
		var screens = Play(10, "tap btnInvitation[2]", "settle", "screen", "tap cancelButton", "settle", "tap btnInvitation", "settle", "tap btnSelect", "settle",
			"tap btnDone", "settle", "screen", "back", "settle", "screen");
		Assert.True(screens.Length == 4, string.Join("\n", screens));
		Assert.Contains("lblMessage  \"Clear story 1 first (opens 01/01).\"", screens[1]);
		Assert.Matches("event_item_1001\\]\\n\\s+lblUserHaving  \"001\"", screens[1]);
		Assert.Contains("<BingoEventCardPanelController>", screens[2]);
		Assert.Matches("event_item_1001\\]\\n\\s+lblUserHaving  \"000\"", screens[2]);
		Assert.Matches("lblEffectId  \"Story 1\"\\n\\s+activeInvitationPage\\n\\s+objInActive\\n\\s+challenge\\n\\s+objActive  \\[sprite map_chip_challenge\\]\\n\\s+btnCard", screens[3]);
	}

	/// <summary>
	/// The mission event's map refuses an area still closed; an open area's map takes its missions, and a live (every
	/// note hit) clears one: its reward and its map's are given, the progress counts it and the next map opens; the map's missions show the live's progress.
	/// The next map's item mission, paid with the live's shells, clears the area: back on the top, after its clear, the area shows it cleared.
	/// </summary>
	[Fact]
	public void MissionEventLiveClearsAMissionAndOpensTheNextMap()
	{
		var screens = Play(8, Join("tap missionEventAreaDataViewList1/buttonComponent", "settle", "screen", "tap cancelButton", "settle",
			"tap missionEventAreaDataViewList0/buttonComponent", "settle", "tap btnSelect", "settle", "tap decideButton", "settle", "screen",
			"tap mapListView0/buttonComponent", "settle", "tap objLiveButton", "settle", HitLive, "screen", "tap decideButton", "settle", "tap decideButton", "settle",
			"tap mapListView0/buttonComponent", "settle", "screen", "back", "settle", "tap mapListView1/buttonComponent", "settle", "tap objItemButton", "settle",
			"tap buttonComp", "settle", "tap decideButton", "settle", "tap decideButton", "settle", "tap lblMoveMap", "settle", "tap decideButton", "settle", "screen"));
		Assert.True(screens.Length == 6, string.Join("\n", screens));
		Assert.Contains("lblMessage  \"Clear 3 missions to open this area.\"", screens[1]);
		Assert.Matches("objNotSelect  \\[sprite map_new\\]\\n\\s+lblChipName  \"Pier\"", screens[2]);
		Assert.Contains("lblMissionProgress  \"1 / 5\"", screens[3]);
		Assert.Contains("lblAchivment  \"1/2 missions\"", screens[3]);
		Assert.Matches("lblChipName  \"Pier\"\\n.*\\n.*\\n\\s+objUnActive  \\[sprite map_open\\]", screens[3]);
		Assert.Matches("<MissionEventGetItemDialogController>(\\n.*)*ItemName  \"Coins\"\\n\\s+ItemQuantity  \"1000\"", screens[3]);
		Assert.Contains("lblClearCount  \"675/1,000\"", screens[4]);
		Assert.Matches("lblChipName  \"Beach\"\\n.*\\n.*\\n\\s+objClear  \\[sprite area_clear\\]", screens[5]);
	}

	/// <summary>
	/// The mission event's first area has its guide chosen on the first visit: the chara select dialog (from its bundle prefab)
	/// takes the tapped chara, its confirmation chooses it and closes the dialog, and the area shows the guide, on a later visit too.
	/// </summary>
	[Fact]
	public void MissionEventAreaChoosesItsGuideOnce()
	{
		var screens = Play(8, "tap missionEventAreaDataViewList0/buttonComponent", "settle", "screen", "tap charaDataViewList1/btnComponent", "settle",
			"tap btnSelect", "settle", "screen", "tap decideButton", "settle", "screen", "back", "settle", "tap missionEventAreaDataViewList0/buttonComponent", "settle", "screen");
		Assert.True(screens.Length == 5, string.Join("\n", screens));
		Assert.Contains("<MissionEventCharaSelectDialogController>", screens[1]);
		Assert.Contains("lblMessage  \"Hana\\nと一緒にイベントを行いますか？\"", screens[2]);
		Assert.DoesNotContain("<MissionEventCharaSelectDialogController>", screens[3]);
		Assert.Matches("charaViewList0  <MissionEventCharaView>\\n.*\\n.*\\n\\s+lblCharaName  \"Hana\"", screens[3]);
		Assert.DoesNotContain("<MissionEventCharaSelectDialogController>", screens[4]);
		Assert.Contains("lblCharaName  \"Hana\"", screens[4]);
	}

	/// <summary>
	/// A mission event flagged for its story (m_event_mission story_flg, set in a copy of the game's data the server is started on)
	/// with no special story opens its top (the missing special story was read by its key: FE31001 on Home).
	/// </summary>
	[Fact]
	public void MissionEventFlaggedForAStoryWithoutOneOpensItsTop()
	{
		E2E.OnData(seed => seed["open_event"] = 8, "master_data_event.sql", "all_clear_reward) VALUES ('8', '0'", "all_clear_reward) VALUES ('8', '1'", runDir =>
		{
			var screens = E2E.RunHost(runDir, Join(E2E.ToHome, "tap objSpcialEventButton", "settle", "screen"));
			Assert.True(screens.Length == 2, string.Join("\n", screens));
			Assert.Contains("<MissionEventTopPanelColtroller>", screens[1]);
			Assert.DoesNotContain("FE31001", screens[1]);
		});
	}

	/// <summary>
	/// The area-mission map reads a map's story (its mission cleared, its rewards received, the next map opened), and
	/// the next map's live mission, taken from its list and played from the map's live button, is counted by the live.
	/// </summary>
	[Fact]
	public void AreaMissionStoryAndLiveClearTheirMissions()
	{
		var screens = Play(9, Join("tap areaGrid/area1/map1/btnMap", "settle", "tap 決定", "settle", "screen", "tap btnTap", "settle", "tap btnTap", "settle", "screen",
			"tap OK", "settle", "tap OK", "settle", "tap areaGrid/area1/map2/btnMap", "settle", "tap btnSet", "settle", "tap btnLive", "settle",
			"tap btnComp", "settle", "tap startButtonTrigger", "settle", "tap decideButton", "settle", "tap cancelButton", PlayTests.TapEveryNote().ToArray(),
			"run 700", "settle", "tap displayResultPage1/okButton", "settle", "tap displayResultPage2/okButton", "settle", "tap cancelButton", "settle", "screen"));
		Assert.True(screens.Length == 4, string.Join("\n", screens));
		Assert.Contains("lblMainMessage  \"We made it to Rabbit Town!\"", screens[1]);
		Assert.Contains("lblMissionProgress  \"1 / 3\"", screens[2]);
		Assert.Matches("<EventMissionGetItemModalController>(\\n.*)*ItemQuantity  \"500\"", screens[2]);
		Assert.Contains("lblMissionProgress  \"2 / 3\"", screens[3]);
		Assert.Matches("<EventMissionGetItemModalController>(\\n.*)*ItemQuantity  \"1500\"", screens[3]);
	}

	/// <summary>The area-mission map's arrows page its areas under the finger (an event with no hidden area counts its last page).</summary>
	[Fact]
	public void AreaMissionArrowsPageTheAreas()
	{
		var screens = Play(9, "press 1200 360", "run 2", "release", "settle", "screen", "press 80 360", "run 2", "release", "settle", "screen");
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("lblAreaTitle  \"Old Theater\"", screens[1]);
		Assert.Contains("lblAreaTitle  \"Station Square\"", screens[2]);
	}

	/// <summary>
	/// An appeal event's map takes a mission, a live (every note hit) clears it and earns appeal points; the top gives
	/// the mission's reward and opens the map those points reach, whose missions can then be checked. The closed map's release modal closes.
	/// </summary>
	[Fact]
	public void AppealLiveEarnsPointsClearsAMissionAndOpensTheNextMap()
	{
		var screens = Play(5, Join("tap cancelButton", "settle", "tap _mapList1/btnMap", "settle", "tap list1", "settle", "screen", "tap _mapList0/btnMap", "settle", "tap _unlockDataViewBase/buttonComponent", "settle",
			"tap btnComp", "settle", "tap startButtonTrigger", "settle", "tap decideButton", "settle", "tap cancelButton", PlayTests.TapEveryNote().ToArray(),
			"run 700", "settle", "tap displayResultPage1/okButton", "settle", "tap displayResultPage2/okButton", "settle", "tap cancelButton", "settle", "screen",
			"tap OK", "settle", "tap _contentCheckButton", "settle", "screen"));
		Assert.True(screens.Length == 4, string.Join("\n", screens));
		Assert.DoesNotContain("<AppealEventMapReleaseModalController>", screens[1]);
		Assert.Contains("_point  \"Appeal 302pt\"", screens[2]);
		Assert.Matches("<EventContentRewardGetModalConteroller>(\\n.*)*ItemQuantity  \"2000\"", screens[2]);
		Assert.Contains("_lblOpenMapName  \"Hall Stage\"", screens[3]);
		Assert.Contains("lblMissionName  \"Hall chain\"", screens[3]);
	}

	/// <summary>
	/// An appeal mission whose stage needs more HP than the player has offers the cure dialog and stays on the top
	/// (no friend select); closed, the map's missions can be taken again.
	/// </summary>
	[Fact]
	public void AppealMissionShortOfHpOffersTheCureAndStaysOnTheTop()
	{
		string log;
		var screens = EventServiceTests.Play(5, seed => seed["new_user"]["hp"] = 5, out log, Join("tap objSpcialEventButton", "settle", "tap cancelButton", "settle",
			"tap _mapList0/btnMap", "settle", "tap _unlockDataViewBase/buttonComponent", "settle", "screen", "tap closeButton", "settle", "screen",
			"tap _mapList0/btnMap", "settle", "tap _unlockDataViewBase/buttonComponent", "settle", "screen"));
		Assert.True(screens.Length == 4, string.Join("\n", screens));
		Assert.Contains("<CureItemShowDialogController>", screens[1]);
		Assert.Contains("<AppealEventTopPanelController>", screens[2]);
		Assert.DoesNotContain("<AppealEventFriendSelectPanel>", screens[2]);
		Assert.Contains("<CureItemShowDialogController>", screens[3]);
	}

	/// <summary>A score mission's one content (1,000 in total) and the server's progress of it (675).</summary>
	const string ScoreContent = "[{\"id\":1,\"mission_type\":6,\"clear_score\":1000,\"increment_flg\":1}]", Progress = "[{\"id\":1,\"score\":675,\"clear_flg\":0}]";

	/// <summary>
	/// The server's progress of an appeal, mission-event or tour mission moves the player's mission only: the master
	/// mission it was made from keeps its own, so a mission made from it again (the next top) starts at 0.
	/// </summary>
	[Fact]
	public void MissionProgressFromTheServerLeavesTheMasterMissionAsItWas()
	{
		var appeal = new MstEventAppealContentData(Row("mission_id", 502, "event_id", 5, "map_id", 51, "mission_name", "Crowd pleaser", "mission_text", "",
			"scene_id", -1, "clear_count", 1, "reward", "", "stage_id", "35011", "mission_content", ScoreContent));
		var mission = new MstEventMissionContentData(Row("mission_id", 8112, "event_id", 8, "map_id", 811, "difficulty_id", 1, "mission_name", "Wave rhythm",
			"mission_text", "", "increment_type", 1, "mission_group", 1, "clear_exclude_flg", 0, "stage_id", "38011", "reward", "", "mission_content", ScoreContent, "gauge_color", ""));
		var tour = new MstEventTourMissionData(Row("tour_mission_id", 402, "event_id", 4, "tour_area_id", 41, "mission_name", "Street performance", "mission_text", "",
			"clear_count", 1, "stage_id", "34011", "reward", "", "mission_content", ScoreContent));
		SetMst("_eventAppealContentData", Nested(5, 502, appeal));
		SetMst("_eventMissionContentData", Nested(8, 8112, mission));
		SetMst("_eventTourMissionData", Nested(4, 402, tour));
		try
		{
			var userAppeal = new UserEventAppealContentData(appeal);
			userAppeal.UpdataUserMissionContentData(Row("mission_unique_id", "1-1", "appeal_mission_id", 502, "status", 1, "clear_flg", 0, "mission_data", Progress), 5);
			var userMission = new UserEventMissionContentData(mission);
			userMission.UpdataUserMissionContentData(Row("mission_unique_id", "1-2", "mission_id", 8112, "status", 1, "clear_flg", 0, "mission_data", Progress), 8);
			var userTour = new UserEventTourMissionData(tour);
			userTour.CreateUserMissionData(Row("mission_unique_id", "1-3", "tour_mission_id", 402, "status", 1, "clear_flg", 0, "mission_data", Progress), 4);
			Assert.Equal(675, userAppeal._missionContentData[1].progressScore);
			Assert.Equal(675, userMission.missionContentData[1].progressScore);
			Assert.Equal(675, userTour.missionContentData[1].progressScore);
			Assert.Equal(0, new UserEventAppealContentData(appeal)._missionContentData[1].progressScore);
			Assert.Equal(0, new UserEventMissionContentData(mission).missionContentData[1].progressScore);
			Assert.Equal(0, new UserEventTourMissionData(tour).missionContentData[1].progressScore);
		}
		finally
		{
			foreach (var table in new[] { "_eventAppealContentData", "_eventMissionContentData", "_eventTourMissionData" })
				SetMst(table, null);
		}
	}

	static AppData Row(params object[] kv)
	{
		var d = new Dictionary<string, object>();
		for (int i = 0; i < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
		return new TreeData(d);
	}

	static IDictionary<int, IDictionary<int, T>> Nested<T>(int eventId, int missionId, T mst)
	{
		return new Dictionary<int, IDictionary<int, T>> { { eventId, new Dictionary<int, T> { { missionId, mst } } } };
	}

	static void SetMst(string field, object value)
	{
		typeof(MasterDataPack).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Cache.mst, value);
	}
}
