using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;
using static E2E;

/// <summary>
/// End to end through the host program and the stand-in server: Home's news, banners and badges, song
/// select's stage ranking, stamina recovery with stones and the exp a live result shows.
/// </summary>
public class HomeLiveTests
{
	/// <summary>An account past the tutorial, from the splash to Home, the login bonus closed.</summary>
	static readonly string[] Home = { "run 200", "tap SplashPanel", "run 600", "settle", "tap TitlePanel", "settle", "tap decideButton", "settle", "tap OK", "settle", "tap decideButton", "settle" };

	/// <summary>The rest of Home's first queue: the news topics, then the notice of the gifts that arrived.</summary>
	static readonly string[] HomeQueue = { "tap InfoTopicDialog/cancelButton", "settle", "tap ButtonStandardDialog/decideButton", "settle" };

	/// <summary>The host run of the steps on a seed past the tutorial (edited by the caller); its screens, and the played account's param as the server ends it.</summary>
	internal static string[] Play(System.Action<JsonNode> edit, out JsonElement account, params string[][] steps)
	{
		var commands = steps.SelectMany(s => s).ToArray();
		string[] screens = null;
		JsonElement param = default(JsonElement);
		OnSeed(edit, runDir =>
		{
			screens = RunHost(runDir, commands);
			Assert.True(screens.Length == commands.Count(c => c == "screen") + 1, string.Join("\n", screens));
			param = LoggedIn().GetProperty("param");
		});
		account = param;
		return screens;
	}

	/// <summary>Home opens with the two news topics and the notice of the new player's gifts, shows the banners and the mail badge; the second banner opens the song select.</summary>
	[Fact]
	public void HomeShowsNewsBannersAndTheMailBadgeAndABannerOpensItsPage()
	{
		var screens = Play(null, out _, Home, new[] { "screen", "tap InfoTopicDialog/cancelButton", "settle", "screen", "tap ButtonStandardDialog/decideButton", "settle", "screen",
			"tap btnBannerRight", "run 120", "settle", "tap bannerCenter", "settle", "screen" });
		Assert.Contains("<InfoTopicDialogController>", screens[1]);
		Assert.Contains("lblTitle  \"Welcome\"", screens[1]);
		Assert.Contains("lblTitle  \"First Step: new difficulties\"", screens[1]);
		Assert.Contains("lblMessage  \"3 gifts have arrived in your gift box.\"", screens[2]);
		Assert.Contains("bannerCenter  (button)\n                HomeBannerDataView_1", screens[3]);
		Assert.Contains("mailBadge  [sprite badge]", screens[3]);
		Assert.Contains("<LiveSelectPanelController>", screens[4]);
	}

	/// <summary>The song select's ranking lists the seeded player's high score of each difficulty.</summary>
	[Fact]
	public void StageRankingListsTheHighScoreOfEachDifficulty()
	{
		var screens = Play(null, out _, Home, HomeQueue, new[] { "tap btnLive", "settle", "tap btnRanking", "settle", "screen", "tap btnNormal", "settle", "screen" });
		Assert.Contains("<LiveStageRankingPanelController>", screens[1]);
		Assert.Contains("labelUserName  \"Mimi\"", screens[1]);
		Assert.Contains("labelScore  \"0182400\"", screens[1]);
		Assert.Contains("labelScore  \"0096500\"", screens[2]);
	}

	/// <summary>Short of stamina, the recovery dialog's stones refuse with 10 stones, and after the serial code's 50 stones restore the stamina for 50.</summary>
	[Fact]
	public void StaminaRecoveryWithStonesRefusesTooFewStones()
	{
		var toRecovery = new[] { "tap btnLive", "settle", "tap btnNext", "settle", "tap SelectCureStellaView_stella/cureLabel", "settle" };
		var screens = Play(seed => { seed["new_user"]["hp"] = 5; seed["new_user"]["free_paid_coin"] = 10; }, out var account, Home, HomeQueue, toRecovery, new[] { "screen",
			"tap ButtonStandardDialog/cancelButton", "settle", "tap CureItemShowDialog/closeButton", "settle",
			"tap btnMenu", "settle", "tap menuSerial", "settle", "tap serialCode", "type RABBIT2026", "tap btnSendCode", "settle", "tap MessageDialog/cancelButton", "settle",
			"tap btnMenu", "settle", "tap menuMail", "settle", "tap btnReadAll", "settle", "tap decideButton", "settle" },
			toRecovery, new[] { "tap CureConfirmDialog/decideButton", "settle", "screen" });
		Assert.Contains("lblMessage  \"Not enough stones. Buy stones?\"", screens[1]);
		Assert.Contains("lblMessage  \"Stamina fully restored.\"", screens[2]);
		Assert.Contains("lblLife  \"[ED5298]5[-]+20/20\"", screens[2]);
		Assert.Equal(10, account.GetProperty("free_paid_coin").GetInt32());
	}

	/// <summary>After an EASY live the result shows the user exp from 0 to the 20 gained and each card's +50, as the server gave them; the cards keep the level the result's gauge reached.</summary>
	[Fact]
	public void LiveResultShowsTheExpTheServerGave()
	{
		var screens = Play(null, out var account, Home, HomeQueue, new[] { "tap btnLive", "settle", "tap btnNext", "settle", "tap FriendDataView_100002/btnComp", "settle",
			"tap startButtonTrigger", "settle", "tap decideButton", "settle", "run 300", "tap cancelButton", "run 6000", "settle", "screen",
			"tap displayResultPage1/okButton", "settle", "screen", "tap displayResultPage2/okButton", "settle", "tap SupportRequestDialog/cancelButton", "settle",
			"tap btnMember", "settle", "tap btnList", "settle", "screen" });
		Assert.Contains("nowValueLabel  \"20\"\n              getValueLabel  \"20\"", screens[1]);
		Assert.Contains("lblExp  \"+50\"", screens[2]);
		Assert.Contains("nowLevelLabel  \"10\"", screens[2]);
		Assert.Contains("lblLevel  \"Lv.10\"", screens[3]);
		Assert.Equal(20, account.GetProperty("exp").GetInt32());
	}
}
