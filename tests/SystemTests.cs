using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static E2E;

/// <summary>
/// End to end, host and stand-in server: pins, login bonus kinds, pause/resume, errors and
/// maintenance, and a refused input that keeps the player on the screen.
/// </summary>
public class SystemTests
{
	static readonly string[] ToLoginBonus = { "run 200", "tap SplashPanel", "run 600", "settle", "tap TitlePanel", "settle", "tap decideButton", "settle", "tap OK", "settle" };

	static void Admin(string json)
	{
		using (var http = new HttpClient())
			http.PostAsync(Url + "admin/status", new StringContent(json, Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
	}

	static string[] Home(string runDir, params string[] more)
	{
		return RunHost(runDir, ToHome.Concat(more).ToArray());
	}

	/// <summary>A new pin opens its unlock dialog; a pin not owned is refused; wearing the new one reaches the server and the header's pin.</summary>
	[Fact]
	public void PinsWearANewPinAndTheHeaderShowsIt()
	{
		OnSeed(null, runDir =>
		{
			var screens = Home(runDir, "tap btnMenu", "settle", "tap menuPins", "settle", "screen",
				"tap buttonComponent[3]", "tap Wear", "settle", "screen", "tap decideButton", "settle",
				"tap buttonComponent[2]", "settle", "screen", "tap decideButton", "settle", "tap Wear", "settle", "fields userParamData/pinsImage");
			Assert.True(screens.Length == 4, string.Join("\n", screens));
			Assert.Contains("lblAchievementRate  \"66%\"", screens[1]);
			Assert.Contains("You have not got this pin yet.", screens[2]);
			Assert.Contains("<PinsUnlockDialogController>", screens[3]);
			Assert.Contains("lblMessage  \"Star Pin\"", screens[3]);
			Assert.Contains("currentFileName>k__BackingField = pins/pins_0002.png", screens[3]);
			Assert.Equal(2, LoggedIn().GetProperty("param").GetProperty("pins_id").GetInt32());
		});
	}

	/// <summary>On the server's 1 January 2099 the special, cycle and sub bonuses show; the next day's login shows the cycle's day 2 and the career bonus; February, a month with no calendar, shows no daily bonus.</summary>
	[Fact]
	public void LoginBonusKindsAndTheNextDay()
	{
		OnSeed(null, runDir =>
		{
			Admin("{\"clock\":\"2099-01-01 10:00:00\"}");
			var day1 = RunHost(runDir, ToLoginBonus.Concat(new[] { "screen", "tap itemInfoDataView", "settle", "tap objTapNext", "settle", "tap objTapEnd", "settle", "screen",
				"tap decideButton", "settle", "screen" }).ToArray());
			Admin("{\"clock\":\"2099-01-02 12:00:00\"}"); // a whole day after the account was made, however long the first start took
			var day2 = RunHost(runDir, "run 200", "tap SplashPanel", "run 600", "settle", "tap TitlePanel", "settle", "tap OK", "settle", "settle", "screen", "tap decideButton", "settle", "screen");
			Admin("{\"clock\":\"2099-02-01 10:00:00\"}");
			var february = RunHost(runDir, "run 200", "tap SplashPanel", "run 600", "settle", "tap TitlePanel", "settle", "tap OK", "settle", "settle", "screen");
			Assert.True(day1.Length == 4 && day2.Length == 3 && february.Length == 2, string.Join("\n", day1.Concat(day2).Concat(february)));
			Assert.Contains("title  \"Happy new year!\"", day1[1]);
			Assert.Contains("<CycleLoginBonusDialogController>", day1[2]);
			Assert.Contains("dayLabel  \"--\"", day1[2]);
			Assert.Contains("<SubLoginBonusDialog>", day1[3]);
			Assert.Contains("<CycleLoginBonusDialogController>", day2[1]);
			Assert.DoesNotContain("dayLabel  \"--\"", day2[1]);
			Assert.Contains("<ManagerCareerLoginBonusDialogController>", day2[2]);
			Assert.Contains("ItemQuantity  \"500\"", day2[2]);
			Assert.Contains("<HomePanelController>", february[1]);
			Assert.DoesNotContain("LoginBonusDialog", february[1]);
		});
	}

	static int Seconds(string screen)
	{
		var m = Regex.Match(screen, "lblLifeRecoveryTime  \"(\\d+):(\\d+)\"");
		Assert.True(m.Success, screen);
		return int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value);
	}

	/// <summary>Three seconds in the background (no frames run) move the header's stamina timer on by them after the resume.</summary>
	[Fact]
	public void ThePauseMovesTheStaminaTimer()
	{
		OnSeed(seed => seed["new_user"]["hp"] = 5, runDir =>
		{
			var screens = Home(runDir, "screen", "pause", "run 180", "resume", "run 90", "screen");
			Assert.True(screens.Length == 3, string.Join("\n", screens));
			int before = Seconds(screens[1]), after = Seconds(screens[2]);
			Assert.InRange(before - after, 3, 6);
		});
	}

	/// <summary>While the server answers 210 a start shows the maintenance panel with its message; once cleared, its data reboot reaches the title.</summary>
	[Fact]
	public void MaintenanceShowsItsPanelAndItsRebootReachesTheTitle()
	{
		OnSeed(null, runDir =>
		{
			Admin("{\"status\":210,\"message\":\"Down for maintenance\"}");
			var screens = RunHost(runDir, "run 200", "tap SplashPanel", "run 600", "settle", "screen");
			Admin("{\"status\":200,\"message\":\"\"}");
			var again = RunHost(runDir, "run 200", "tap SplashPanel", "run 600", "settle", "screen", "tap TitlePanel", "settle", "screen");
			Assert.Contains("<MaintenancePanelController>", screens[1]);
			Assert.Contains("lblMaintenanceMessage  \"Down for maintenance\"", screens[1]);
			Assert.Contains("<TitlePanelController>", again[1]);
			Assert.Contains("<CheckTermsPrivacyPolicyDialog>", again[2]);
		});
	}

	/// <summary>A refused input (a wrong serial code) shows the server's message and the player stays on the screen (error_type: no reboot).</summary>
	[Fact]
	public void ARefusedInputKeepsThePlayerOnTheScreen()
	{
		OnSeed(null, runDir =>
		{
			var screens = Home(runDir, "tap btnMenu", "settle", "tap menuSerial", "settle", "tap serialCode", "type WRONGCODE", "tap btnSendCode", "settle", "screen",
				"tap decideButton", "run 700", "settle", "screen");
			Assert.True(screens.Length == 3, string.Join("\n", screens));
			Assert.Contains("This code is not valid.", screens[1]);
			Assert.Contains("<SerialTopPanelController>", screens[2]);
			Assert.DoesNotContain("<SplashPanelController>", screens[2]);
		});
	}
}
