using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static E2E;

/// <summary>
/// Events end to end: the stand-in server with one event open (seed.json's open_event), the host from its start to
/// Home, the home's event button, and the event played by taps; every live is finished with no taps (notes MISS).
/// </summary>
public class EventTests
{
	/// <summary>A friend, the deck's start, no assist item, the first-live hint closed, the song played out.</summary>
	internal static readonly string[] Live = { "tap btnComp", "settle", "tap startButtonTrigger", "settle", "tap decideButton", "settle", "tap cancelButton", "run 6000", "settle" };

	/// <summary>From the start to Home (login bonus closed) with the event open, then the home's event button and the commands.</summary>
	internal static string[] Play(int openEvent, params string[] commands)
	{
		string log;
		return EventServiceTests.Play(openEvent, null, out log, Join("tap objSpcialEventButton", "settle", commands));
	}

	internal static string[] Join(params object[] parts)
	{
		return parts.SelectMany(p => p is string ? new[] { (string)p } : (string[])p).ToArray();
	}

	/// <summary>The song's next button starts an event live, its points show, and the ranking holds the seed's player and the player.</summary>
	[Fact]
	public void CollectionEventLiveEarnsPointsAndRanksThePlayer()
	{
		var screens = Play(1, Join("tap btnMusic", "settle", "screen", "tap btnNext", "settle", Live, "tap displayResultPage1/okButton", "settle",
			"tap displayResultPage2/okButton", "settle", "tap decideButton", "settle", "screen", "tap okButtonRoot", "settle", "tap cancelButton", "settle",
			"back", "settle", "screen", "tap btnRanking", "settle", "screen"));
		Assert.True(screens.Length == 5, string.Join("\n", screens));
		Assert.Contains("\"First Step (Event)\"", screens[1]);
		Assert.Contains("<EventResultDataView>", screens[2]);
		Assert.Contains("lblEventPoint  \"100\"", screens[3]);
		Assert.Contains("labelUserName  \"Mimi\"", screens[4]);
		Assert.Contains("labelScore  \"0000250\"", screens[4]);
		Assert.Matches("labelRank0  \"2\"\\n\\s+labelUserName  \"Usagi\"\\n\\s+labelUserRank  \"1\"\\n\\s+labelScore  \"0000100\"", screens[4]);
	}

	/// <summary>The collection event's reward list labels its only tab with all four rewards (it ended one short, 1 - 3).</summary>
	[Fact]
	public void CollectionEventRewardTabCoversEveryReward()
	{
		var screens = Play(1, "tap btnGift", "settle", "screen");
		Assert.True(screens.Length == 2, string.Join("\n", screens));
		Assert.Contains("lblTabName  \"1 - 4\"", screens[1]);
	}

	/// <summary>A high-score event live shows its high score dialog, earns points, and the ranking is by score.</summary>
	[Fact]
	public void HighScoreEventLiveEarnsPointsAndRanksByScore()
	{
		var screens = Play(2, Join("tap btnMusic", "settle", "tap btnNext", "settle", Live, "tap displayResultPage1/okButton", "settle", "screen",
			"tap decideButton", "settle", "tap displayResultPage2/okButton", "settle", "tap decideButton", "settle", "tap okButtonRoot", "settle",
			"tap cancelButton", "settle", "back", "settle", "screen", "tap btnRanking", "settle", "screen"));
		Assert.True(screens.Length == 4, string.Join("\n", screens));
		Assert.Contains("<EventGetHighScoreDialogController>", screens[1]);
		Assert.Contains("lblEventPoint  \"100\"", screens[2]);
		Assert.Contains("labelScore  \"0052000\"", screens[3]);
	}

	/// <summary>A loop live below the clear border keeps the set list, spends the event stamina and earns its cure item, which refills the stamina past its maximum.</summary>
	[Fact]
	public void LoopEventLiveSpendsEventStaminaAndItsItemRefillsIt()
	{
		var screens = Play(3, Join(EventServiceTests.LoopStory, "tap stageButtonArray1/buttonAnim", "settle", "tap btnLive", "settle", Live, "tap displayResultPage1/okButton", "settle", "screen",
			"tap cancelButton", "settle", "tap displayResultPage2/okButton", "settle", "tap okButtonRoot", "settle", "screen", "tap decideButton", "settle",
			"tap cancelButton", "settle", "screen", "tap btnLive", "settle", "screen", "tap cureLabel", "settle", "screen"));
		Assert.True(screens.Length == 6, string.Join("\n", screens));
		Assert.Contains("\"Clear with grade C or better to move on to the next song.\"", screens[1]);
		Assert.Contains("<EventGetResultItemDialogController>", screens[2]);
		Assert.Contains("totalPointLabel  \"330pt\"", screens[3]);
		Assert.Contains("roundLabel  \"Round 1, song 1\"", screens[3]);
		Assert.Contains("staminaLabel  \"5/20\"", screens[3]);
		Assert.Contains("haveCountLabel  \"Held: 2\"", screens[4]);
		Assert.Contains("staminaLabel  \"[1D79E8]5[-]+20/20\"", screens[5]);
	}

	/// <summary>A medley's set list plays its songs one after another (the next-song modal between them) and its points show on the top.</summary>
	[Fact]
	public void MedleyPlaysItsSongsInARow()
	{
		var screens = Play(7, Join("tap btnMusic", "settle", "tap nextButtonComponent", "settle", "tap nextButtonComponent", "settle", Live,
			"tap displayResultPage1/okButton", "settle", "tap displayResultPage2/okButton", "settle", "tap cancelButton", "settle", "screen",
			"tap btnNext", "settle", "tap btnComp", "settle", "tap startButtonTrigger", "settle", "tap decideButton", "settle", "run 6000", "settle",
			"tap displayResultPage1/okButton", "settle", "tap displayResultPage2/okButton", "settle", "tap cancelButton", "settle", "screen"));
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("<MedleyEventNextStageModalController>", screens[1]);
		Assert.Contains("<MedleyEventTopPanelController>", screens[2]);
		Assert.Contains("lblEventPoint  \"200\"", screens[2]);
	}

	/// <summary>A tour mission is taken and a live moves its play count on.</summary>
	[Fact]
	public void TourMissionMovesOnWithALive()
	{
		var take = new[] { "tap missionDataViewArray1/buttonComponent", "settle", "tap buttonComponent[3]", "settle" };
		var screens = Play(4, Join("screen", take, take, take, Live, "tap displayResultPage1/okButton", "settle", "tap displayResultPage2/okButton", "settle",
			"tap cancelButton", "settle", "screen"));
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("lblMissionName  \"Moonlight chain\"", screens[1]);
		Assert.Contains("lblClearCount  \"0/1\"", screens[1]);
		Assert.Contains("lblClearCount  \"1/1\"", screens[2]);
	}

	/// <summary>The exchange trades ribbons for coins (mailed to the gift box); the box gacha refuses its reset before the box is out, then empties it (its top prize noticed) and moves to the next box.</summary>
	[Fact]
	public void ExchangeAndBoxGachaSpendTheRibbons()
	{
		var screens = Play(1, "tap btnExchange", "settle", "tap btnExchange[1]", "settle", "tap decideButton", "settle", "screen", "tap decideButton", "settle",
			"back", "settle", "tap btnBoxGacha", "settle", "tap btnReset", "settle", "screen", "tap decideButton", "settle",
			"tap topView/multipulButton/button", "settle", "tap backButtonTrigger", "settle", "tap topView/multipulButton/button", "settle", "tap decideButton", "settle",
			"tap backButtonTrigger", "settle", "tap btnReset", "settle", "tap decideButton", "settle", "screen");
		Assert.True(screens.Length == 4, string.Join("\n", screens));
		Assert.Contains("lblCount  \"25\"", screens[1]);
		Assert.Contains("lblGameCoin  \"3,000\"", screens[1]);
		Assert.Contains("\"Draw the top prize or empty the box before moving on.\"", screens[2]);
		Assert.Contains("boxNameLabel  \"Box 2\"", screens[3]);
		Assert.Contains("rollCountLabel  \"GET 0/20\"", screens[3]);
		Assert.Contains("lblCount  \"5\"", screens[3]);
	}

	/// <summary>The box gacha's result draws again with its own Draw 1 and goes back to the box with its Back.</summary>
	[Fact]
	public void BoxGachaResultDrawsAgainAndGoesBack()
	{
		var screens = Play(1, "tap btnBoxGacha", "settle", "tap topView/oneButton/button", "settle", "tap oneButtonTrigger", "settle", "screen",
			"tap backButtonTrigger", "settle", "screen");
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("rollCountLabel  \"GET 2/20\"", screens[1]);
		Assert.DoesNotContain("<EventBoxGachaResultDataView>", screens[2]);
	}

	/// <summary>
	/// The loop event's box gacha shows its how-to on the first visit (EventSubTutorialModel asks the master for every
	/// display timing with 0 and keeps its own, 102), its arrow pages to the second box, and the lineup's next button lists the
	/// box once (it stacked a second copy of the rows).
	/// </summary>
	[Fact]
	public void LoopBoxGachaShowsItsHowToPagesItsBoxesAndListsTheLineupOnce()
	{
		var screens = Play(3, Join(EventServiceTests.LoopStory, "tap btnBoxGacha", "settle", "screen", "tap cancelButton", "settle", "tap btnNext", "settle",
			"tap btnDetail", "settle", "tap EventBoxGachaLineupDialog/btnNext", "settle", "screen"));
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("\"Each draw takes a prize out of the box. Empty the box or draw its top prize to move on to the next box.\"", screens[1]);
		Assert.Contains("boxNameLabel  \"Finale\"", screens[2]);
		Assert.Single(Regex.Matches(screens[2], "<EventBoxGachaLineupDataView>"));
	}

	/// <summary>The bingo story's top (its card-select option) shows its story map.</summary>
	[Fact]
	public void BingoStoryTopShowsItsMap()
	{
		var screens = Play(10, "screen");
		Assert.True(screens.Length == 2, string.Join("\n", screens));
		Assert.Contains("<BingoEventTopPanelController>", screens[1]);
		Assert.Contains("<BingoEventMapDataView>", screens[1]);
	}

	/// <summary>The mission event's map top shows its progress and its areas; its special story button opens the special part's chapters (OnTapStory).</summary>
	[Fact]
	public void MissionMapShowsItsAreas()
	{
		var screens = Play(8, "screen", "tap storyDataView/buttonComponent", "settle", "screen");
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("lblMissionProgress  \"0 / 5\"", screens[1]);
		Assert.Contains("missionEventAreaDataViewList1  <MissionEventAreaDataView>", screens[1]);
		Assert.Contains("lblChapterName  \"Encore Loop Tour\"", screens[2]);
	}
}
