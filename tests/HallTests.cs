using System.IO;
using System.Linq;
using Xunit;
using static E2E;

/// <summary>
/// End to end through the host program and the stand-in server: the hall's wardrobe, shop, placement and friend
/// visits and talks, Rabbit Run, Mofu and the pudding factory, each from the host's start.
/// </summary>
public class HallTests
{
	static readonly string[] Home = ToHome;

	/// <summary>Into the hall and through the set mode's hint, which unlocks the shop, costume and friend buttons.</summary>
	static readonly string[] Hall = Home.Concat(new[] { "tap btnHall", "settle", "tap ButtonStandardDialog/decideButton", "settle", "tap previewButton", "settle",
		"tap SubTutorialPanel_280110", "settle", "tap SubTutorialPanel_280110", "settle", "tap SubTutorialPanel_280110", "settle", "tap SubTutorialPanel_280110", "settle" }).ToArray();

	static string[] Play(params string[] commands) { string log; return RunOnSeed(null, out log, commands); }

	/// <summary>
	/// With the hall's config rows in force no placement is refused on entry,
	/// and loading a saved slot closes the slot dialogs.
	/// </summary>
	[Fact]
	public void HallEntryRefusesNothingAndLoadingASlotClosesItsDialogs()
	{
		var screens = Play(Home.Concat(new[] { "tap btnHall", "settle", "tap ButtonStandardDialog/decideButton", "settle", "screen",
			"tap saveButton", "settle", "tap _slotPresenters0/button", "settle", "tap _buttons1", "settle", "tap doneButton", "settle",
			"tap saveButton", "settle", "tap _slotPresenters0/button", "settle", "tap _buttons0", "settle", "screen", "tap doneButton", "settle", "screen" }).ToArray());
		Assert.True(screens.Length == 4, string.Join("\n", screens));
		Assert.Contains("_locatedCountLabel  \"Placed 3/20\"", screens[1]);
		Assert.DoesNotContain("<MessageDialogController>", screens[1]);
		Assert.Contains("<HallSlotLoadDialogController>", screens[2]);
		Assert.DoesNotContain("<HallSlotDialogController>", screens[3]);
		Assert.DoesNotContain("<HallSlotLoadDialogController>", screens[3]);
	}

	/// <summary>After a paused hall live is stopped, the next live's first pause tap pauses it (its play image shows).</summary>
	[Fact]
	public void ASecondHallLivePausesAfterAPausedOneIsStopped()
	{
		var live = new[] { "tap liveButton", "settle", "tap startButton", "run 400", "tap pauseButton", "run 60" };
		var screens = Play(Hall.Concat(live).Concat(new[] { "tap stopButton", "run 30", "tap decideButton", "run 400", "settle" }).Concat(live)
			.Concat(new[] { "screen", "fields _hallLivePresenter" }).ToArray());
		Assert.True(screens.Length == 2, string.Join("\n", screens));
		Assert.Contains("_playButtonImage = _playButtonImage (active)", screens[1]);
	}

	/// <summary>
	/// The shop sells a costume and a frame for coins and refuses an item the account cannot pay for; the
	/// costume is worn from the wardrobe and the frame placed on the stage, both kept by the server (a second start
	/// shows them); the costume opens the talk that needs it; a friend's hall loads from the server.
	/// </summary>
	[Fact]
	public void ShopWardrobeAndPlacementAreKeptAndAFriendsHallLoads()
	{
		OnSeed(null, runDir =>
		{
			var screens = RunHost(runDir, Hall.Concat(new[] { "tap shopButton", "settle",
				"tap button[1]", "settle", "tap _purchaseButton", "settle", "tap decideButton", "settle", "tap decideButton", "settle",
				"tap button[4]", "settle", "tap _purchaseButton", "settle", "tap decideButton", "settle", "tap decideButton", "settle",
				"tap button[3]", "settle", "tap _purchaseButton", "settle", "screen", "tap decideButton", "settle",
				"tap backButton", "settle", "tap costumeButton", "settle", "tap _costumeTexture[2]", "settle", "tap wearButton", "settle",
				"tap backButton", "settle", "tap previewButton", "settle", "tap _categoryButtons5", "settle", "tap _categoryButtons5", "settle",
				"tap _avatarIconEventTrigger[1]", "settle", "tap topButton", "settle", "screen" }).ToArray());
			Assert.True(screens.Length == 3, string.Join("\n", screens));
			Assert.Contains("\"You do not have enough scout points.\"", screens[1]);
			Assert.Contains("_gold  \"2200\"", screens[1]);
			Assert.Contains("\"Placed 4/20\"", screens[2]);

			var again = RunHost(runDir, Home.Concat(new[] { "tap btnHall", "settle", "screen",
				"tap talkButton", "settle", "tap Summer plans", "settle", "screen", "tap screen", "settle", "tap screen", "settle", "tap backButton", "settle",
				"tap friendButton", "settle", "tap _friendPrefab(Clone)/button", "settle", "screen" }).ToArray());
			Assert.True(again.Length == 4, string.Join("\n", again));
			Assert.Contains("\"Placed 4/20\"", again[1]);
			Assert.Contains("\"Summer is here!\"", again[1]);
			Assert.Contains("_message  \"How do I look in summer wear?\"", again[2]);
			Assert.Contains("<HallFriendPanel>", again[3]);
			Assert.Contains("_nickname  \"Mimi\"", again[3]);
		});
	}

	/// <summary>Under the rarity sort the ornament list shows the rarest item (the bought gold frame) first in descending order and last in ascending.</summary>
	[Fact]
	public void OrnamentListDescendingShowsTheRarestFirst()
	{
		var screens = Play(Hall.Concat(new[] { "tap shopButton", "settle", "tap button[4]", "settle", "tap _purchaseButton", "settle", "tap decideButton", "settle", "tap decideButton", "settle",
			"tap backButton", "settle", "tap costumeButton", "settle", "tap ornamentButton", "settle", "tap _lblfilterText", "settle", "tap _lblfilterText", "settle", "screen",
			"tap sortOrderButton", "settle", "screen" }).ToArray());
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("_lblfilterText  \"Rarity\"", screens[1]);
		var descending = screens[1].Substring(screens[1].IndexOf("_itemListPresenter"));
		var ascending = screens[2].Substring(screens[2].IndexOf("_itemListPresenter"));
		Assert.True(descending.IndexOf("\"Gold frame\"") < descending.IndexOf("\"Starry backdrop\""), descending);
		Assert.True(ascending.IndexOf("\"Gold frame\"") > ascending.IndexOf("\"Spotlight roof\""), ascending);
	}

	/// <summary>A long press on a placed idol whose skill has no master row (Rin's, taken out of a copy of the data) opens its detail with no skill name.</summary>
	[Fact]
	public void AnIdolWithNoSkillRowOpensItsDetail()
	{
		OnData(null, "master_data_hall.sql", "INSERT OR IGNORE INTO m_avatar_skill (skill_id, avatar_item_id, name, description, avatar_lv) VALUES ('3', '102',", "-- ", runDir =>
		{
			var screens = RunHost(runDir, Hall.Concat(new[] { "press 840 360", "run 90", "release", "run 30", "screen" }).ToArray());
			Assert.True(screens.Length == 2, string.Join("\n", screens));
			Assert.Matches("_idolDetail\\n\\s+_name  \"Rin \\(stage wear\\)\"", screens[1]);
		});
	}

	/// <summary>The shop's count buttons keep the count at one or more, and a count the coins do not cover is refused.</summary>
	[Fact]
	public void ShopCountStaysAboveZeroAndWithinTheCoins()
	{
		var ups = Enumerable.Repeat("tap countUpButton", 40);
		var screens = Play(Hall.Concat(new[] { "tap shopButton", "settle", "tap button[2]", "settle", "tap countDownButton", "settle", "screen", "tap decideButton", "settle" })
			.Concat(ups).Concat(new[] { "tap _purchaseButton", "settle", "screen" }).ToArray());
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("\"You cannot buy fewer than one.\"", screens[1]);
		Assert.Contains("_buttonLabel  \" x4,100\"", screens[2]);
		Assert.Contains("\"You do not have enough coins.\"", screens[2]);
	}

	/// <summary>Visiting the only other hall on the list (Kuro and Hana left out), the random visit has no one else to pick and throws nothing.</summary>
	[Fact]
	public void RandomVisitWithNoOtherHallThrowsNothing()
	{
		string log;
		var screens = RunOnSeed(seed => { var users = seed["users"].AsArray(); users.RemoveAt(3); users.RemoveAt(2); }, out log,
			Hall.Concat(new[] { "tap friendButton", "settle", "tap _friendPrefab(Clone)/button", "settle", "tap randomVisitButton", "settle", "screen" }).ToArray());
		Assert.True(screens.Length == 2, string.Join("\n", screens));
		Assert.Contains("_nickname  \"Mimi\"", screens[1]);
		Assert.DoesNotContain("ArgumentOutOfRangeException", log);
	}

	/// <summary>A friend request sent in a visited hall shows as sent on the next visit (Cancel request, not Accept), and withdrawing it offers the request again.</summary>
	[Fact]
	public void AFriendRequestSentInAVisitedHallCanBeWithdrawnOnTheNextVisit()
	{
		string log;
		var screens = RunOnSeed(seed => seed["users"].AsArray().RemoveAt(3), out log,
			Hall.Concat(new[] { "tap friendButton", "settle", "tap _friendPrefab(Clone)/button", "settle", "tap randomVisitButton", "settle",
				"tap _friendRequestButton", "settle", "tap ButtonStandardDialog/decideButton", "settle", "tap randomVisitButton", "settle", "tap randomVisitButton", "settle",
				"screen", "tap _friendRejectButton", "settle", "tap ButtonStandardDialog/decideButton", "settle", "screen" }).ToArray());
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("_nickname  \"Kuro\"", screens[1]);
		Assert.Contains("_friendRejectButton  (button)", screens[1]);
		Assert.DoesNotContain("_friendWaitButton  (button)", screens[1]);
		Assert.Contains("_friendRequestButton  (button)", screens[2]);
	}

	/// <summary>From the home banner to Rabbit Run; taps jump for spoons, a zombie ends the run, and the result shows the score the server keeps as best.</summary>
	[Fact]
	public void RabbitRunScoresSpoonsAndTheServerKeepsTheBest()
	{
		var taps = Enumerable.Range(0, 60).SelectMany(_ => new[] { "tap tapArea", "run 10" });
		var screens = Play(Home.Concat(new[] { "tap HomeBannerDataView_3", "settle", "tap startButton", "run 60" }).Concat(taps).Concat(new[] { "settle", "screen" }).ToArray());
		Assert.True(screens.Length == 2, string.Join("\n", screens));
		Assert.Contains("<RunGameResultDialog>", screens[1]);
		Assert.Contains("lblItemCount  \"4個\"", screens[1]);
		Assert.Contains("lblResultBestScore  \"40\"", screens[1]);
		Assert.DoesNotContain("The result could not be sent.", screens[1]);
	}

	/// <summary>From the home banner to the mofu; ten cares reach the server's target and it pays coins; the item shop refuses a trade the coins do not cover.</summary>
	[Fact]
	public void MofuCaresEarnCoinsAndTheShopWantsEnough()
	{
		var cares = Enumerable.Range(0, 10).SelectMany(_ => new[] { "tap mealButton", "settle" });
		var screens = Play(Home.Concat(new[] { "tap HomeBannerDataView_4", "settle", "tap decideButton", "settle", "tap closeButton", "settle" }).Concat(cares)
			.Concat(new[] { "screen", "tap shopButton", "settle", "tap exchangeButton", "settle", "screen" }).ToArray());
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("coinLabel  \"×0010\"", screens[1]);
		Assert.Contains("costLabel  \"[FF0000]10[-]/20\"", screens[2]);
	}

	/// <summary>
	/// From the home banner to the pudding factory; a background chosen for the pudding is still chosen on the next
	/// start; the item icons load from the images the factory downloads (not from a CPK).
	/// </summary>
	[Fact]
	public void PuddingFactoryKeepsTheChosenPart()
	{
		OnSeed(null, runDir =>
		{
			var open = new[] { "tap HomeBannerDataView_5", "settle", "tap PUDDING/button", "settle", "tap BACKGROUND/button", "settle" };
			string log;
			var first = RunHost(runDir, out log, Home.Concat(open).Concat(new[] { "tap PuddingItem_11/button", "settle", "screen" }).ToArray());
			var again = RunHost(runDir, Home.Concat(open).Concat(new[] { "screen" }).ToArray());
			Assert.True(first.Length == 2 && again.Length == 2, string.Join("\n", first.Concat(again)));
			Assert.DoesNotContain("File not found: puddingFactory/icon_", log);
			Assert.Contains("_itemName  \"Starry sky\"\n                _checkMark  [sprite check]", again[1]);
			Assert.DoesNotContain("_itemName  \"Candy shop\"\n                _checkMark", again[1]);
		});
	}
}
