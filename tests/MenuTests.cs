using System.IO;
using System.Linq;
using Xunit;
using static E2E;

/// <summary>
/// End to end through the host program against the stand-in game server: the daily lesson, options, friends and profile.
/// </summary>
public class MenuTests
{
	static readonly string Home = string.Join("|", ToHome);
	const string Again = "run 200|tap SplashPanel|run 600|settle|tap TitlePanel|settle|tap OK|settle|settle|tap InfoTopicDialog/cancelButton|settle";

	static string[] Run(string runDir, string script, string start = null)
	{
		return RunHost(runDir, ((start ?? Home) + "|" + script).Split('|'));
	}

	/// <summary>The daily lesson's first Next after the difficulty (which starts the cast's download) opens the friend select; its live ends on the result; its archives have their rows.</summary>
	[Fact]
	public void DailyLessonRunsFromTheRouletteThroughOneNextToTheResult()
	{
		OnSeed(null, runDir =>
		{
			string log;
			var screens = RunHost(runDir, out log, (Home + "|tap dailyEventButton|settle|tap startBtnObj|run 120|settle|tap stopBtnObj|settle|tap btnNext|settle|tap btnEasy|settle|tap btnNext|settle|screen"
				+ "|tap FriendDataView_100002/btnComp|settle|tap startButtonTrigger|settle|tap LiveAssistItemDialog/decideButton|settle|tap ImageListDialog/cancelButton|settle|run 6000|settle|screen").Split('|'));
			Assert.True(screens.Length == 3, string.Join("\n", screens));
			Assert.DoesNotContain("not md5", log);
			Assert.Contains("<LiveFriendSelectPanelController>", screens[1]);
			Assert.Contains("<LiveResultPanelController>", screens[2]);
			Assert.Contains("lblLife  \"12/20\"", screens[2]);
		});
	}

	/// <summary>Volume, a setting switch and the home background set on the options screen are read back on the next start.</summary>
	[Fact]
	public void OptionsAreSavedAndReadBackOnTheNextStart()
	{
		OnSeed(null, runDir =>
		{
			Run(runDir, "tap btnMenu|settle|tap menuOption|settle|slide sliderBgmVolume 0.3|tap btnTabLive|settle|tap spswMovieSwitchOff|settle|tap ButtonStandardDialog/decideButton|settle"
				+ "|tap btnTabNormal|settle|tap btnHomeBg|settle|tap button[4]|settle|tap btnSet|settle");
			var again = Run(runDir, "fields sourceBgm|tap btnMenu|settle|tap menuOption|settle|screen|tap btnTabLive|settle|screen", Again);
			Assert.True(again.Length == 3, string.Join("\n", again));
			Assert.Contains("baseVolume = 0.3", again[0]);
			Assert.Contains("lbHomeBgName  \"Classroom\"", again[1]);
			Assert.Contains("spswMovieSwitchOff  [sprite switch_on]", again[2]);
		});
	}

	/// <summary>The own profile from the menu; a friend request to the invite code of a second install on the same server, which approves it.</summary>
	[Fact]
	public void FriendRequestByInviteCodeIsApprovedFromASecondInstall()
	{
		OnSeed(null, runDir =>
		{
			var other = Directory.CreateDirectory(Path.Combine(runDir, "other")).FullName;
			RunHost(other, Home.Split('|'));
			string code = LoggedIn().GetProperty("param").GetProperty("my_invite_code").GetString();
			var mine = Run(runDir, "tap btnMenu|settle|tap menuProfile|settle|screen|tap btnMenu|settle|tap menuFriend|settle|tap btnSearch|settle"
				+ "|tap uiInput|type " + code + "|tap TextInputDialog/decideButton|settle|tap buttonObj|settle|tap ButtonStandardDialog/decideButton|settle|screen");
			var theirs = Run(other, "tap btnMenu|settle|tap menuFriend|settle|tap btnRequestList|settle|tap acceptBtn|settle|tap ButtonStandardDialog/decideButton|settle|tap btnFriendList|settle|screen", Again);
			Assert.True(mine.Length == 3 && theirs.Length == 2, string.Join("\n", mine.Concat(theirs)));
			Assert.Contains("editCommentObj  \"Change\" (button)", mine[1]);
			Assert.Contains("buttonObj  \"Requested\" [sprite f_demanding] (button)", mine[2]);
			Assert.Contains("removeBtn  (button)", theirs[1]);
			Assert.Contains("lblFriendCount  \"1/10\"", theirs[1]);
		});
	}
}
