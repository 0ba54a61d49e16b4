using System.IO;
using System.Linq;
using Xunit;
using static E2E;

/// <summary>
/// End to end (host program and stand-in server): a main story played in auto mode, and a card's character
/// episode and character story.
/// </summary>
public class StoryTests
{
	static string[] Run(params string[] commands) { return RunFromHome(commands); }

	/// <summary>
	/// Story 1 in auto mode goes on after each line's voice and text by itself to the result, through its
	/// background, actor and effect commands; auto turned off with the menu closed leaves the log button working.
	/// </summary>
	[Fact]
	public void MainStoryInAutoModeRunsItsCommandsAndVoiceToTheEnd()
	{
		var screens = Run("tap btnStory", "settle", "tap PartDataView/button", "settle", "tap selectBtn", "settle",
			"tap StoryDataView_0101/readButtonComponent", "settle", "tap tapCollider", "settle",
			"tap btnMenu", "run 60", "tap btnAuto", "run 200", "tap btnAuto", "run 5", "tap btnLog", "run 30", "screen",
			"tap closeLogModeBtn", "run 30", "tap btnMenu", "run 60", "tap btnAuto", "run 300", "screen", "settle", "screen");
		Assert.True(screens.Length == 4, string.Join("\n", screens));
		Assert.Contains("logMessageParent", screens[1]);
		Assert.Contains("\"So this is where it all starts...\"", screens[1]);
		Assert.Contains("bgImageView  [image story_background/bg_0002.png]", screens[2]);
		Assert.Contains("imageViewBody  [image chara_actor_00002_0.png]", screens[2]);
		Assert.Contains("<StoryResultPanelController>", screens[3]);
		Assert.Contains("\"Chapter 1 Story 1  The Audition\"", screens[3]);
	}

	/// <summary>
	/// Mio's card detail lists her episodes (the switch icon then points to her stories); the one locked by the card's level is refused, the open one
	/// plays to its end and its first read gives 5 stars; back on her detail (a card with both kinds) her episode list shows again; the switch then
	/// shows her character stories without the episode rows, and her character story plays to its end and gives 1,000 gold.
	/// </summary>
	[Fact]
	public void CardEpisodeAndCharacterStoryAreReadForTheirRewards()
	{
		var screens = Run("tap btnMember", "settle", "tap btnList", "settle", "tap CharaListView_0000000001/CharaDataView/pressBtn", "settle",
			"tap SwitchBoxCollider", "settle", "tap buttonComponent[2]", "settle", "screen", "tap decideButton", "settle",
			"tap buttonComponent", "settle", "run 120", "tap twTap", "settle", "screen", "back", "settle", "screen",
			"tap SwitchBoxCollider", "settle", "screen", "tap CharaStoryItemDataView/buttonComponent", "settle", "tap tapCollider", "settle",
			"tap btnMenu", "run 60", "tap btnSkip", "settle", "screen");
		Assert.True(screens.Length == 6, string.Join("\n", screens));
		Assert.Contains("\"This episode is still locked. Raise this card to read it.\"", screens[1]);
		Assert.Contains("spIcon  [sprite tv_front]", screens[1]);
		Assert.Contains("<CharaEpisodePnaelController>", screens[2]);
		Assert.Contains("\"Really? Thank you!\"", screens[2]);
		Assert.Contains("lblTapText  \"End\"", screens[2]);
		Assert.Contains("lblPaidCoin  \"55\"", screens[2]);
		Assert.Contains("lblTitle  \"A Message from Mio\"", screens[3]);
		Assert.Contains("lblTitle  \"Mio on Air\"", screens[4]);
		Assert.DoesNotContain("A Message from Mio", screens[4]);
		Assert.Contains("<CharaDetailPanelController>", screens[5]);
		Assert.Contains("lblGameCoin  \"4,000\"", screens[5]);
	}
}
