using System.IO;
using Xunit;
using static E2E;

/// <summary>
/// The texts the common screens read from m_message (MST_MESSAGE getters) have their rows: the terms
/// dialog, the login bonus dialog, the header on Home (user name, rank, exp; a top shows no panel name), the member top's buttons and
/// the menu dialog, through the host program against the stand-in server.
/// </summary>
public class MessageTests
{
	[Fact]
	public void CommonScreensShowTheirMessageTexts()
	{
		OnSeed(null, runDir =>
		{
			var screens = RunHost(runDir, "run 200", "tap SplashPanel", "run 600", "settle", "tap TitlePanel", "settle", "screen",
				"tap decideButton", "settle", "tap OK", "settle", "screen", "tap decideButton", "settle", "tap InfoTopicDialog/cancelButton", "settle",
				"tap ButtonStandardDialog/decideButton", "settle", "tap btnMember", "settle", "screen", "tap btnMenu", "settle", "screen");
			Assert.True(screens.Length == 5, string.Join("\n", screens));
			Assert.Contains("\"Please read and agree to the Terms of Use and the Privacy Policy.\"", screens[1]);
			Assert.Contains("lblAtention  \"Rewards are sent to your gift box.\"", screens[2]);
			// the tops (no back button) show no panel name: it sits in the header's panel info
			Assert.DoesNotContain("lblPanelName", screens[2]);
			Assert.Contains("lblName  \"Usagi\"", screens[2]);
			Assert.Contains("lblRank2  \"Rank 1\"", screens[2]);
			Assert.Contains("lblNextExt  \"Next rank in 50 exp\"", screens[2]);
			Assert.DoesNotContain("lblPanelName", screens[3]);
			Assert.Contains("lblFormation  \"Decks\"", screens[3]);
			Assert.Contains("lblStorage  \"Storage\"", screens[3]);
			Assert.Contains("lblTitle  \"Menu\"", screens[4]);
			Assert.Contains("lblButtonName  \"Gift box\"", screens[4]);
		});
	}
}
