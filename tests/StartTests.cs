using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Xunit.Abstractions;
using static E2E;

// The start runs the engine stand-in's simulated clock forward: it goes after the other tests of the process.
[assembly: TestCollectionOrderer("StartTestsLast", "Rabbit.Tests")]

/// <summary>Keeps the test collections' order, with StartTests' collection last.</summary>
public class StartTestsLast : ITestCollectionOrderer
{
	public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
	{
		return testCollections.OrderBy(c => c.DisplayName.EndsWith(" StartTests") ? 1 : 0).ToList();
	}
}

/// <summary>
/// End to end: the stand-in game server on 127.0.0.1:8080 and the game started through the host's own scene set-up,
/// driven by frames and taps as the host delivers them. The engine stand-in is one per process, so this process
/// starts the game once; further starts run the host program itself as a child process.
/// </summary>
public class StartTests
{
	/// <summary>Boot, splash, title, terms, new account, tutorial name entry; then a second start logs in as the same account.</summary>
	[Fact]
	public void NewUserNamesHimselfInTheTutorialAndComesBackAsTheSameUser()
	{
		using (new Server(FindUp("stubs/GameServer/seed.json")))
		{
			// Other tests of this process may have read the settings and filled the caches: the game's own resets, as on a reboot.
			Environment.SetEnvironmentVariable(APP_CONFIG.ENV_SERVER_URL, Url);
			APP_CONFIG.Reset();
			MasterDataPack.Reset();
			UserDataPack.Reset();
			string uuid;
			// The player's end also ends the game's worker thread (ThreadMonoManager), so the test process can exit.
			try { uuid = NameANewUser(); }
			finally { Player.ApplicationQuit(); }

			// Second start on the same run folder: the title shows the same account's id and no account is added.
			var title = RunHost(TestSetup.RunDir, "run 200", "tap SplashPanel", "run 600", "settle", "screen")[1];
			var again = LoggedIn();
			Assert.Equal(uuid, again.GetProperty("uuid").GetString());
			Assert.Contains("lblUserId  \"ID " + again.GetProperty("param").GetProperty("my_invite_code").GetString() + "\"", title);
		}
	}

	/// <summary>The first start in this process: the host's Main scene, splash and title taps, terms, voice download, name entry; the account's uuid.</summary>
	static string NameANewUser()
	{
		HostScenes.PresetStreamingAssets();
		HostScenes.Register();
		Player.LoadScene(HostScenes.First);
		Player.Frames(200);
		Assert.Contains("<SplashPanelController>", Screen());
		Tap("SplashPanel");
		Player.Frames(600);
		Settle();
		Assert.Contains("<TitlePanelController>", Screen());
		Tap("TitlePanel");
		Settle();
		Assert.Contains("<CheckTermsPrivacyPolicyDialog>", Screen());
		Tap("Agree");
		Settle();
		Tap("OK");
		Settle();
		Tap("No");
		Settle();
		Tap("Next");
		Settle();
		Assert.Contains("<TutorialNameInputDialogController>", Screen());
		var before = LoggedIn();
		Tap("inputUserName");
		UIInput.selection.Insert("Usagi");
		Player.Frame();
		Tap("decideButton");
		Settle();
		var after = LoggedIn();
		Assert.Equal(before.GetProperty("uuid").GetString(), after.GetProperty("uuid").GetString());
		Assert.Equal("Usagi", after.GetProperty("param").GetProperty("nickname").GetString());
		Assert.True(after.GetProperty("param").GetProperty("tutorial_step").GetInt32() > before.GetProperty("param").GetProperty("tutorial_step").GetInt32(), Screen());
		// The client moved on to the tutorial's next step: the calibration panel with the president's dialog.
		Assert.DoesNotContain("inputUserName", Screen());
		Assert.Contains("<TutorialCallCalibrationPanelController>", Screen());
		return before.GetProperty("uuid").GetString();
	}

	/// <summary>An account past the tutorial reaches Home with the login bonus (then the news and the notice of its gifts), enters a serial code and receives its mail with the gifts it started with; back at Home no notice tells of the received gifts.</summary>
	[Fact]
	public void HomeLoginBonusSerialCodeAndMailRaiseTheCoins()
	{
		OnSeed(null, runDir =>
		{
			var screens = RunHost(runDir, "run 200", "tap SplashPanel", "run 600", "settle", "tap TitlePanel", "settle", "tap decideButton", "settle", "tap OK", "settle", "screen",
				"tap decideButton", "settle", "tap InfoTopicDialog/cancelButton", "settle", "tap ButtonStandardDialog/decideButton", "settle",
				"tap btnMenu", "settle", "tap menuSerial", "settle", "tap serialCode", "type RABBIT2026", "tap btnSendCode", "settle",
				"tap MessageDialog/cancelButton", "settle", "tap btnMenu", "settle", "tap menuMail", "settle", "screen", "tap btnReadAll", "settle", "screen",
				"tap decideButton", "settle", "tap btnHome", "settle", "screen");
			Assert.True(screens.Length == 5, string.Join("\n", screens));
			Assert.Contains("<HomePanelController>", screens[1]);
			Assert.Contains("<LoginBonusDialogController>", screens[1]);
			Assert.Contains("lblGameCoin  \"3,000\"", screens[1]);
			Assert.Contains("\"Serial code gift\"", screens[2]);
			Assert.Contains("<MailAllGetDialogController>", screens[3]);
			Assert.Contains("lblGameCoin  \"19,000\"", screens[3]);
			// the serial code's gift arrived since the last home but is received: Home tells of no gift
			Assert.Contains("<HomePanelController>", screens[4]);
			Assert.DoesNotContain("arrived in your gift box", screens[4]);
			var account = LoggedIn().GetProperty("param");
			Assert.Equal(19000, account.GetProperty("game_coin").GetInt32());
		});
	}

	/// <summary>An opened gift locked from the list (MailListUseCase.OnLockAsObservable) shows the game's message with the lock count, and the list's count follows.</summary>
	[Fact]
	public void AGiftLockedFromTheListShowsTheLockCount()
	{
		var screens = RunFromHome("tap btnMenu", "settle", "tap menuMail", "settle", "tap btnReadAll", "settle", "tap decideButton", "settle",
			"tap btnRead", "settle", "tap btnLock", "settle", "screen");
		Assert.True(screens.Length == 2, string.Join("\n", screens));
		Assert.Contains("lblMessage  \"The gift is locked.\\n\\nLocked: 1/50\"", screens[1]);
		Assert.Contains("_lblLockCount  \"1/50\"", screens[1]);
	}
}
