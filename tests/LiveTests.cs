using Xunit;
using static E2E;

/// <summary>
/// End to end through the host program and the stand-in server: a locked stage's unlock condition on song select and
/// the unlock check of a locked daily lesson (job 9), assist items chosen before a live and used in it (job 10).
/// </summary>
public class LiveTests
{
	/// <summary>
	/// Issue 20 item 13: tapping the locked HARD on song select shows its unlock condition, clearing NORMAL (the condition format table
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
}
