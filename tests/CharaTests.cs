using System.IO;
using System.Linq;
using Xunit;
using static E2E;

/// <summary>
/// End to end through the host program against the stand-in game server: card enhancement (over-limit, arousal),
/// daily missions and deck formation, from the start of a player past the tutorial.
/// </summary>
public class CharaTests
{
	/// <summary>The serial code whose mail brings two over-limit cards, their arousal souls and the note's points.</summary>
	static readonly string[] PracticeMail = { "tap btnMenu", "settle", "tap menuSerial", "settle", "tap serialCode", "type PRACTICE", "tap btnSendCode", "settle", "tap MessageDialog/cancelButton", "settle",
		"tap btnMenu", "settle", "tap menuMail", "settle", "tap btnReadAll", "settle", "tap decideButton", "settle" };

	static string[] Play(params string[][] steps) { return RunFromHome(steps.SelectMany(s => s).ToArray()); }

	/// <summary>
	/// A card with no over-limit form is locked out of the over-limit list; the mailed practice card is awakened (its result page is
	/// reached from the run's answer, and back on its top the red value is the answer's) and its copy breaks its limit into the SR card.
	/// </summary>
	[Fact]
	public void PracticeCardsAwakenAndBreakTheirLimitWhileASingleCardIsRefused()
	{
		var screens = Play(PracticeMail, new[] {
			"tap btnMember", "settle", "tap btnOverLimit", "settle", "tap pressBtn[4]", "settle", "screen",
			"tap btnMember", "settle", "tap btnArousal", "settle", "tap pressBtn[3]", "settle", "tap runBtn", "settle", "screen",
			"tap CharaArousalResultPanel", "settle", "tap CharaArousalResultPanel", "settle", "screen",
			"tap btnMember", "settle", "tap btnOverLimit", "settle", "tap pressBtn[3]", "settle", "tap pressBtn", "settle", "tap runBtn", "settle",
			"tap CharaOverLimitResultPanel", "settle", "tap CharaOverLimitResultPanel", "settle", "screen" });
		Assert.True(screens.Length == 5, string.Join("\n", screens));
		Assert.Contains("lblFilterCenter  \"No limit break\"", screens[1]);
		Assert.Contains("<CharaArousalResultPanelController>", screens[2]);
		Assert.Contains("lblAddRed  \"50\"", screens[2]);
		Assert.Contains("lblBaseRed  \"260\"", screens[3]);
		Assert.Contains("<BaseCharaListController>", screens[4]);
		Assert.Contains("\"Mio (SR) Practice\"", screens[4]);
		// 3,000 at Home and the login bonus's 1,000 and the starting mail's 5,000 received with the practice mail, less the arousal's 1,000 and the R over-limit's 2,000
		Assert.Contains("lblGameCoin  \"6,000\"", screens[4]);
	}

	/// <summary>
	/// After a live the "play lives" sticky is done; the screen tap takes its reward (gold in the header) and the
	/// bubble moves it to the next rank, while the unplayed daily lessons' sticky gives nothing.
	/// </summary>
	[Fact]
	public void ALiveFinishesTheLivesMissionWhoseRewardIsTakenOnce()
	{
		var screens = Play(new[] {
			"tap btnLive", "settle", "tap btnNext", "settle", "tap FriendDataView_100002/btnComp", "settle", "tap startButtonTrigger", "settle",
			"tap decideButton", "settle", "run 300", "tap cancelButton", "run 6000", "settle",
			"tap displayResultPage1/okButton", "settle", "tap displayResultPage2/okButton", "settle", "tap SupportRequestDialog/cancelButton", "settle",
			"tap btnHome", "settle", "tap objDailyMissionIcon", "settle", "screen", "tap tapScreen", "settle", "screen", "tap frontCollider", "settle", "screen" });
		Assert.True(screens.Length == 4, string.Join("\n", screens));
		Assert.Contains("lblLastCount  \"Done!\"", screens[1]);
		Assert.Contains("lblGameCoin  \"3,300\"", screens[1]);
		Assert.Contains("lblGameCoin  \"4,300\"", screens[2]);
		Assert.Contains("frontCollider  (button)", screens[2]);
		Assert.DoesNotContain("\"Done!\"", screens[3]);
		Assert.Contains("lblLastCount  \"3 times to go\"", screens[3]);
		Assert.Contains("lblLastCount  \"1 times to go\"", screens[3]);
		Assert.Contains("lblGameCoin  \"4,300\"", screens[3]);
	}

	/// <summary>An empty deck is not made the main deck; the formation itself refuses it (the server's empty center reads as none).</summary>
	[Fact]
	public void AnEmptyDeckIsRefusedAsTheMainDeck()
	{
		var screens = Play(new[] { "tap btnMember", "settle", "tap btnFormation", "settle", "tap rightArrow", "settle", "tap notMainDeck/btnSetMainDeck", "settle", "screen" });
		Assert.True(screens.Length == 2, string.Join("\n", screens));
		Assert.Contains("lblDeckName  \"DECK2\"", screens[1]);
		Assert.Contains("\"The deck has no center.\"", screens[1]);
	}

	/// <summary>The sort dialog's skill filter keeps the cards whose appeal skill is of a chosen kind (both cards cheer: score up, none heals).</summary>
	[Fact]
	public void TheSkillFilterKeepsTheCardsOfTheChosenSkills()
	{
		string[] filter(string skill) => new[] { "tap btnSort", "settle", "tap btnSkillFilter", "settle", "tap SkillFilterButtonDataView_" + skill + "/buttonComponent", "settle" };
		var screens = Play(new[] { "tap btnMember", "settle", "tap btnList", "settle" }, filter("Score up"), new[] { "tap btnOnFilter", "settle", "tap btnDone", "settle", "screen" },
			filter("Score up"), new[] { "tap SkillFilterButtonDataView_Life recovery/buttonComponent", "settle", "tap btnOnFilter", "settle", "tap btnDone", "settle", "screen" });
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("lblFilter  \"Appeal skill\"", screens[1]);
		Assert.Contains("\"Mio (R)\"", screens[1]);
		Assert.Contains("\"Rin (R)\"", screens[1]);
		Assert.Contains("lblFilter  \"Appeal skill\"", screens[2]);
		Assert.DoesNotContain("<CharaListView>", screens[2]);
	}
}
