using System.IO;
using System.Linq;
using Xunit;
using static E2E;

/// <summary>
/// Jobs 31, 34-36 end to end, beyond EventTests: the stand-in server with one event open (seed.json's open_event), the
/// host from its start to Home, and the event's screens played by taps.
/// </summary>
public class EventServiceTests
{
	static string[] Play(int openEvent, params string[] commands) { return PlayWithPoints(openEvent, null, commands); }

	/// <summary>As above, with new_user's event points {event id: points} in the seed.</summary>
	static string[] PlayWithPoints(int openEvent, string eventPoints, params string[] commands)
	{
		var runDir = RunDirWithSeed(seed =>
		{
			seed["open_event"] = openEvent;
			if (eventPoints != null) seed["new_user"]["event_points"] = System.Text.Json.Nodes.JsonNode.Parse(eventPoints);
		});
		try
		{
			using (new Server(Path.Combine(runDir, "seed.json")))
				return RunHost(runDir, ToHome.Concat(commands).ToArray());
		}
		finally { try { Directory.Delete(runDir, true); } catch (IOException) { } }
	}

	/// <summary>Job 34: the mission check dialog shows no bare decide button (nothing hands it the mission: IndexOutOfRangeException); its mission starts the live's friend select in one tap.</summary>
	[Fact]
	public void TourMissionStartsItsLiveInOneTap()
	{
		var screens = Play(4, "tap objSpcialEventButton", "settle", "tap missionDataViewArray1/buttonComponent", "settle", "screen", "tap buttonComponent[4]", "settle", "screen");
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("<TourEventMissionCheckDialogController>", screens[1]);
		Assert.DoesNotContain("decideButton", screens[1]);
		Assert.Contains("<TourEventFriendSelectPanelController>", screens[2]);
	}

	/// <summary>
	/// Job 36: the shop's event rewards list the ended event the player ranks in; its ranking gift is received once (the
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
		Assert.DoesNotContain("banner_event_0005", screens[4]);
	}

	/// <summary>Jobs 35 and 36: the loop event's exchange trades its event points (the exchange's hall coin stock) for coins.</summary>
	[Fact]
	public void LoopExchangeTradesEventPoints()
	{
		var screens = PlayWithPoints(3, "{\"3\": 500}", "tap objSpcialEventButton", "settle", "tap btnExchange", "settle", "tap btnExchange[1]", "settle",
			"tap decideButton", "settle", "tap decideButton", "settle", "screen");
		Assert.True(screens.Length == 2, string.Join("\n", screens));
		Assert.Contains("lblCount  \"400\"", screens[1]);
		Assert.Contains("lblGameCoin  \"5,000\"", screens[1]);
	}
}
