using System.Linq;
using Xunit;
using static E2E;

/// <summary>
/// End to end through the host program and the stand-in server: a locked stage's unlock condition on song select and
/// the unlock check of a locked daily lesson, assist items chosen before a live and used in it.
/// </summary>
public class LiveTests
{
	/// <summary>
	/// Tapping the locked HARD on song select shows its unlock condition, clearing NORMAL (the condition format table
	/// holds LIVE_CLEAR); the daily missions' Go to the locked daily lesson opens the same dialog, whose live button asks
	/// stage/check/index about HARD and, still locked, says so.
	/// </summary>
	[Fact]
	public void ALockedStageShowsItsUnlockConditionAndTheUnlockCheckRefusesIt()
	{
		var screens = HomeLiveTests.Play(null, out _, ToHome, new[] { "tap btnLive", "settle", "tap stageViewList2/buttonDifficult", "settle", "screen", "tap UnlockCheckDialog/closeButton", "settle",
			"tap btnHome", "settle", "tap objDailyMissionIcon", "settle", "tap ParameterDataView_1/btnGo", "settle", "screen",
			"tap UnlockCheckDialog/objLiveButton", "settle", "screen" });
		Assert.Contains("lblTitle  \"Locked live\"", screens[1]);
		Assert.Contains("lblUnlockMessage  \"Clear this live.\"", screens[1]);
		Assert.Contains("lblDifficulty  \"NORMAL\"", screens[1]);
		Assert.Contains("lblTitle  \"Locked: Daily Lesson\"", screens[2]);
		Assert.Contains("lblButtonName  \"Go to the live\"", screens[2]);
		Assert.Contains("lblMessage  \"That live is not unlocked yet.\"", screens[3]);
	}

	/// <summary>
	/// HARD's unlock edited to ask for story 1-1-3 before NORMAL's clear: on song select the dialog's button reads the
	/// story, and when scenario/check/index refuses it the notice tells of the story and its OK opens the chapters (it
	/// told of the live, the last condition, and stayed on song select).
	/// </summary>
	[Fact]
	public void AStoryConditionRefusedOnSongSelectTellsOfTheStory()
	{
		OnData(null, "master_data_live.sql", "('103', '', '[]', '[{\"type\":\"LIVE_CLEAR\",\"stage_id\":102}]', '103', '0'",
			"('103', '', '[]', '[{\"type\":\"STORY_CLEAR\",\"story_id\":103},{\"type\":\"LIVE_CLEAR\",\"stage_id\":102}]', '103', '103'", runDir =>
		{
			var screens = RunHost(runDir, ToHome.Concat(new[] { "tap btnLive", "settle", "tap stageViewList2/buttonDifficult", "settle", "screen",
				"tap UnlockCheckDialog/objLiveButton", "settle", "screen", "tap ButtonStandardDialog/decideButton", "settle", "screen" }).ToArray());
			Assert.True(screens.Length == 4, string.Join("\n", screens));
			Assert.Contains("lblButtonName  \"Read story\"", screens[1]);
			Assert.Contains("lblMessage  \"Unlock the story it needs first.\"", screens[2]);
			Assert.Contains("<StoryChapterSelectPanelController>", screens[3]);
		});
	}

	/// <summary>
	/// Before the live the assist dialog takes the held Flick Helper (no coins) and the Score Booster (3,000 of the
	/// 3,000 coins) and refuses the Start Dash the coins left don't cover; the live shows both items' icons and the booster
	/// raises the score of 24 PERFECTs (594 without it); the start took the coins and one Flick Helper, which the next
	/// dialog shows.
	/// </summary>
	[Fact]
	public void AssistItemsAreChosenPaidAndUsedInTheLive()
	{
		var screens = HomeLiveTests.Play(seed => seed["new_user"]["items"] = new System.Text.Json.Nodes.JsonObject { ["3"] = 2 }, out _, ToHome,
			new[] { "tap btnLive", "settle", "tap btnNext", "settle", "tap FriendDataView_100002/btnComp", "settle", "tap startButtonTrigger", "settle",
				"tap Flick Helper", "settle", "tap Score Booster", "settle", "tap Start Dash", "settle", "screen", "tap decideButton", "settle", "tap cancelButton" },
			PlayTests.TapEveryNote().ToArray(),
			new[] { "screen", "run 700", "settle", "screen", "tap displayResultPage1/okButton", "settle", "tap displayResultPage2/okButton", "settle",
				"tap SupportRequestDialog/cancelButton", "settle", "tap btnNext", "settle", "tap FriendDataView_100002/btnComp", "settle", "tap startButtonTrigger", "settle", "screen" });
		Assert.Contains("lblItemCount  \"1\"", screens[1]);
		Assert.Contains("countUpLabel  \"0\"", screens[1]);
		Assert.Contains("lblError  \"Not enough coins for these assist items.\"", screens[1]);
		Assert.Contains("mainSprite  [sprite assitItemIcon_0003]", screens[2]);
		Assert.Contains("mainSprite  [sprite assitItemIcon_0004]", screens[2]);
		Assert.Matches("countUpScore\n\\s+countUpLabel  \"639\"", screens[3]);
		Assert.Contains("lblGameCoin  \"300\"", screens[3]);
		Assert.Contains("lblItemCount  \"1\"", screens[4]);
	}
}
