using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;
using static E2E;

/// <summary>
/// End to end by use: the host's finger on the rhythm game, the result it sends, the live settings and timing
/// check, the title's offer after an interrupted live, the resources of the README's start.
/// </summary>
public class PlayTests
{
	/// <summary>From the title of an account past the tutorial to the deck screen of the song's EASY live.</summary>
	static readonly string[] ToDeck = ToHome.Concat(new[] { "tap btnLive", "settle", "tap btnNext", "settle", "tap btnComp", "settle" }).ToArray();

	/// <summary>Start (assist items: yes), then close the first live's help images: the live's clock starts from there.</summary>
	static readonly string[] Start = { "tap startButtonTrigger", "settle", "tap decideButton", "settle", "tap cancelButton" };

	/// <summary>The finger on every note of the EASY chart: on its lane's target (README) the frame the note meets it, lifted the next.</summary>
	internal static IEnumerable<string> TapEveryNote()
	{
		var lanes = new[] { "159 217", "349 82", "931 82", "1121 217" };
		var chart = JsonDocument.Parse(File.ReadAllText(FindUp("002_Rabbit/data/charts/music_score_0001_01.json")));
		int frame = 1;
		foreach (var e in chart.RootElement.GetProperty("events").EnumerateArray().Where(e => e.GetProperty("type").GetInt32() == 2))
		{
			// 120 BPM at 480 ticks a beat, 60 frames a second: 16 ticks a frame, after the lead-in
			int at = 230 + e.GetProperty("spans").GetProperty("from").GetInt32() / 16;
			yield return "run " + (at - frame);
			yield return "press " + lanes[e.GetProperty("lineNum").GetInt32()];
			yield return "release";
			frame = at + 2;
		}
	}

	static string Count(string screen, string what) { return Regex.Match(screen, what + "\n\\s+countUpLabel  \"(\\d+)\"").Groups[1].Value; }

	static JsonElement Account() { return LoggedIn().GetProperty("param"); }

	/// <summary>Every note hit by the finger is PERFECT (the live page's resources have their rows), the result sent grades the score SS and the grade's item drops.</summary>
	[Fact]
	public void FingerOnEveryNoteGivesPerfectsAndTheResultSentGradesAndRewardsThem()
	{
		OnSeed(null, runDir =>
		{
			string log;
			var result = RunHost(runDir, out log, ToDeck.Concat(Start).Concat(TapEveryNote()).Concat(new[] { "run 700", "settle", "screen" }).ToArray()).Last();
			Assert.DoesNotContain("not md5", log);
			Assert.Contains("<LiveResultPanelController>", result);
			Assert.Equal("24", Count(result, "countUpPerfect"));
			Assert.Equal("0", Count(result, "countUpMiss"));
			Assert.Equal("24", Count(result, "countUpCombo"));
			Assert.Contains("spRanks0  [texture rank_ss]", result);
			Assert.Contains("\"Keepsake ribbon\"", result);
			Assert.Equal(1, LoggedIn().GetProperty("items").GetProperty("2003").GetInt32());
		});
	}

	/// <summary>
	/// The live settings (the deck screen's option button) keep the note speed the slider was set to, and the timing
	/// check's buttons move the saved offset; a second start reads both again.
	/// </summary>
	[Fact]
	public void NoteSpeedAndTimingOffsetAreSavedAndReadAgainByTheNextStart()
	{
		OnSeed(null, runDir =>
		{
			var first = RunHost(runDir, ToDeck.Concat(new[] { "tap btnOption", "settle", "screen", "slide speedSlider 0.9", "tap lblDone", "settle",
				"tap btnOption", "settle", "tap lblTuningDone", "settle", "screen", "tap btnSpeedRight", "tap btnBack", "screen" }).ToArray());
			Assert.Contains("speedSlider  (slider 0.50)", first[1]);
			Assert.Contains("speedSlider  (slider 0.90)", first[2]);
			Assert.Contains("speedLabel  \"0.25\"", first[2]);
			Assert.Contains("speedLabel  \"0.28\"", first[3]);
			var second = RunHost(runDir, ToDeck.Concat(new[] { "tap btnOption", "settle", "tap lblTuningDone", "settle", "screen" }).ToArray());
			Assert.Contains("speedSlider  (slider 0.90)", second[1]);
			Assert.Contains("speedLabel  \"0.285\"", second[1]);
		});
	}

	/// <summary>
	/// The host quits during a live's lead-in; the next start's title offers to play it again (MusicBreakData
	/// START_API_END), and the live played then sends its result: the stage's coins reach the account.
	/// </summary>
	[Fact]
	public void LiveInterruptedByQuittingIsOfferedAgainAtTheTitleAndItsResultReachesTheServer()
	{
		OnSeed(null, runDir =>
		{
			RunHost(runDir, ToDeck.Concat(Start).Concat(new[] { "run 120" }).ToArray());
			int coins = Account().GetProperty("game_coin").GetInt32();
			var second = RunHost(runDir, "run 200", "tap SplashPanel", "run 600", "settle", "tap TitlePanel", "settle", "tap OK", "settle", "screen", "tap Yes", "settle", "settle", "screen");
			Assert.Contains("\"The last live was interrupted. Play it again?\"", second[1]);
			Assert.Contains("<LiveResultPanelController>", second[2]);
			Assert.Equal(coins + 300, Account().GetProperty("game_coin").GetInt32());
		});
	}

	/// <summary>The README's new-player start logs no resource without its row and no file missing from a bound CPK archive.</summary>
	[Fact]
	public void ReadmeStartFindsARowForEveryResourceAndEveryArchivedFile()
	{
		var runDir = RunDirWithSeed();
		using (new Server(FindUp("stubs/GameServer/seed.json")))
		{
			string log;
			var home = RunHost(runDir, out log, File.ReadAllLines(FindUp("README.md")).SkipWhile(l => l != "    run 200").TakeWhile(l => l.StartsWith("    ")).Select(l => l.Trim()).ToArray()).Last();
			Assert.Contains("<HomePanelController>", home);
			Assert.DoesNotContain("not md5", log);
			Assert.DoesNotContain("File not found", log);
		}
		try { Directory.Delete(runDir, true); } catch (IOException) { }
	}
}
