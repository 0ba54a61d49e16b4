using System.IO;
using Xunit;
using static E2E;

/// <summary>
/// End to end through the host program against the stand-in game server: the daily lesson, options, friends and profile.
/// </summary>
public class MenuTests
{
	const string Home = "run 200|tap SplashPanel|run 600|settle|tap TitlePanel|settle|tap decideButton|settle|tap LoginBonusDialog/decideButton|settle";

	static string[] Run(string runDir, string script)
	{
		return RunHost(runDir, (Home + "|" + script).Split('|'));
	}

	/// <summary>Job 29: the daily lesson's first Next after the difficulty (which starts the cast's download) opens the friend select; its live ends on the result.</summary>
	[Fact]
	public void DailyLessonRunsFromTheRouletteThroughOneNextToTheResult()
	{
		var runDir = RunDirWithSeed();
		using (new Server(Path.Combine(runDir, "seed.json")))
		{
			var screens = Run(runDir, "tap dailyEventButton|settle|tap startBtnObj|run 120|settle|tap stopBtnObj|settle|tap btnNext|settle|tap btnEasy|settle|tap btnNext|settle|screen"
				+ "|tap FriendDataView_100002/btnComp|settle|tap startButtonTrigger|settle|tap LiveAssistItemDialog/decideButton|settle|tap ImageListDialog/cancelButton|settle|run 6000|settle|screen");
			Assert.True(screens.Length == 3, string.Join("\n", screens));
			Assert.Contains("<LiveFriendSelectPanelController>", screens[1]);
			Assert.Contains("<LiveResultPanelController>", screens[2]);
			Assert.Contains("lblLife  \"12/20\"", screens[2]);
		}
		try { Directory.Delete(runDir, true); } catch (IOException) { }
	}
}
