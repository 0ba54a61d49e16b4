using System;
using System.IO;
using System.Linq;
using Xunit;
using static E2E;

/// <summary>
/// The debug tools, end to end through the host program (a debug build: RABBIT_DEBUG_MENU=1) against the stand-in game server:
/// the menu's debug area, the debug page's test APIs, reboot and server switch, and the music test tool.
/// </summary>
public class DebugTests
{
	static string[] Run(string runDir, params string[] script)
	{
		string before = Environment.GetEnvironmentVariable(APP_CONFIG.ENV_DEBUG_MENU);
		Environment.SetEnvironmentVariable(APP_CONFIG.ENV_DEBUG_MENU, "1");
		try { return RunHost(runDir, ToHome.Concat(new[] { "tap btnMenu", "settle", "screen", "tap btnDebugMenu", "settle" }).Concat(script).ToArray()); }
		finally { Environment.SetEnvironmentVariable(APP_CONFIG.ENV_DEBUG_MENU, before); }
	}

	/// <summary>
	/// The menu's debug area shows the server type and the player; on the debug page a rank at the present one is
	/// refused and 25 is taken (the header shows it); the reboot button starts the app again at the title.
	/// </summary>
	[Fact]
	public void DebugPageRanksTheUserUpAndReboots()
	{
		OnSeed(null, runDir =>
		{
			var screens = Run(runDir, "tap btnUserControll", "settle", "tap btnRankUp", "settle", "tap uiInput", "type 1", "tap list0", "settle", "screen",
				"tap decideButton", "settle", "tap btnRankUp", "settle", "tap uiInput", "type 25", "tap list0", "settle", "screen",
				"tap list0", "settle", "back", "settle", "tap btnStart", "settle", "screen");
			Assert.True(screens.Length == 5, string.Join("\n", screens));
			Assert.Contains("server  \"LOCAL\"", screens[1]);
			Assert.Contains("nickname  \"Usagi\"", screens[1]);
			Assert.Contains("Enter a rank above the present one.", screens[2]);
			Assert.Contains("\"ランクを1→25に変更。\\n\"", screens[3]);
			Assert.Contains("lblRank  \"25\"", screens[3]);
			Assert.Contains("<TitlePanelController>", screens[4]);
			Assert.Equal(25, LoggedIn().GetProperty("param").GetProperty("rank").GetInt32());
		});
	}

	/// <summary>
	/// The stage release lists the stages of m_stage_group's groups (the tutorial stage, whose group is only in
	/// m_tutorial_stage_group, is left out as song select leaves it out: it threw, FE31001); EXPERT, locked behind HARD,
	/// released there is chosen on song select with no unlock dialog.
	/// </summary>
	[Fact]
	public void StageReleaseOpensALockedStage()
	{
		OnSeed(null, runDir =>
		{
			var screens = Run(runDir, "tap btnUserControll", "settle", "tap btnStageRelease", "settle", "tap stageList", "screen",
				"tap 104.First Step(EXPERT)", "tap btnExecute", "settle", "tap list0", "settle", "tap btnLive", "settle", "tap stageViewList3/buttonDifficult", "settle", "screen");
			Assert.True(screens.Length == 4, string.Join("\n", screens));
			Assert.Contains("104.First Step(EXPERT)  \"104.First Step(EXPERT)\" (button)", screens[2]);
			Assert.DoesNotContain("<UnlockCheckDialogController>", screens[3]);
			Assert.Matches("selectStageView  <StageDataView>\\n\\s+difficultyLabel  \"EXPERT\"", screens[3]);
		});
	}

	/// <summary>The trust panel (a chara list) opens from data operate (it threw, FE31001: its display option was no chara list's); trust given to a card's style stays, and its reset clears it.</summary>
	[Fact]
	public void TrustIsGivenAndReset()
	{
		OnSeed(null, runDir =>
		{
			string[] trust = { "tap btnMenu", "settle", "tap btnDebugMenu", "settle", "tap btnDataOperate", "settle", "tap btnGiftTrast", "settle" };
			var screens = Run(runDir, trust.Skip(4).Concat(new[] { "slide slider[1] 0.3", "tap btnGiftTrast[1]", "settle", "screen", "tap list0", "settle", "tap objBackButton", "settle" })
				.Concat(trust).Concat(new[] { "screen", "tap btnTvReset[1]", "settle", "tap list0", "settle", "tap objBackButton", "settle" }).Concat(trust).Concat(new[] { "screen" }).ToArray());
			Assert.True(screens.Length == 5, string.Join("\n", screens));
			Assert.Contains("lblMessage  \"信頼度を30付与しました！\"", screens[2]);
			Assert.Contains("lblNowTrust  \"30\"", screens[3]);
			Assert.Contains("lblUpTrust  \"70付与する\"", screens[3]);
			Assert.DoesNotContain("lblNowTrust  \"30\"", screens[4]);
		});
	}

	/// <summary>A server type stored by the config switches leaves the RABBIT_SERVER_URL server in use: after the reboot the login reaches Home.</summary>
	[Fact]
	public void StoredServerTypeKeepsTheSettingsServer()
	{
		OnSeed(null, runDir =>
		{
			var screens = Run(runDir, "tap btnConfig", "settle", "tap btnLogAllOff", "settle", "screen", "tap btnServerDev05", "settle", "tap TitlePanel", "settle", "tap OK", "settle", "screen");
			Assert.True(screens.Length == 4, string.Join("\n", screens));
			Assert.Contains("lblConfig  \"SERVER:LOCAL, LOG_FILE:False, LOG_ALL:False, THREAD:True\"", screens[2]);
			Assert.Contains("<HomePanelController>", screens[3]);
		});
	}

	/// <summary>The music test tool: without files it shows its error view; with the shipped MIDI chart and a sound file it converts the chart and the rhythm game plays its notes.</summary>
	[Fact]
	public void MusicTestToolPlaysTheMidiChart()
	{
		OnSeed(null, runDir =>
		{
			var persistent = Directory.CreateDirectory(Path.Combine(runDir, "persistent")).FullName;
			File.Copy(FindUp("002_Rabbit/data/midi/debug_test_chart.mid"), Path.Combine(persistent, "debug_test_chart.mid"));
			File.WriteAllBytes(Path.Combine(persistent, "silence.wav"), new byte[0]);
			var screens = Run(runDir, "tap btnMusicTestTool", "settle", "tap btnPlay", "settle", "screen",
				"tap testButtonMidi", "tap testButtonMp3", "tap levelLabels1", "settle", "screen", "tap btnPlay", "settle", "tap cancelButton", "run 600", "screen");
			Assert.True(screens.Length == 5, string.Join("\n", screens));
			Assert.Contains("lblError  \"MIDIと音声ファイルを選んでください\"", screens[2]);
			Assert.Contains("debug_test_chart.mid\"", screens[3]);
			Assert.Contains("silence.wav\"", screens[3]);
			Assert.StartsWith("OtoGame", screens[4].TrimStart());
			Assert.Contains("Normal Marker", screens[4]);
		});
	}
}
