using System.IO;
using System.Linq;
using Xunit;
using static E2E;

/// <summary>
/// Jobs 31, 34-36 end to end, beyond EventTests: the stand-in server with one event open (seed.json's open_event), the
/// host from its start to Home, and the event's screens played by taps.
/// </summary>
public class EventServiceTests
{
	static string[] Play(int openEvent, params string[] commands)
	{
		var runDir = RunDirWithSeed(seed => seed["open_event"] = openEvent);
		try
		{
			using (new Server(Path.Combine(runDir, "seed.json")))
				return RunHost(runDir, ToHome.Concat(commands).ToArray());
		}
		finally { try { Directory.Delete(runDir, true); } catch (IOException) { } }
	}

	/// <summary>Job 34: the mission check dialog shows no bare decide button (nothing hands it the mission: IndexOutOfRangeException); its mission starts the live's friend select in one tap.</summary>
	[Fact]
	public void TourMissionStartsItsLiveInOneTap()
	{
		var screens = Play(4, "tap objSpcialEventButton", "settle", "tap missionDataViewArray1/buttonComponent", "settle", "screen", "tap buttonComponent[4]", "settle", "screen");
		Assert.True(screens.Length == 3, string.Join("\n", screens));
		Assert.Contains("<TourEventMissionCheckDialogController>", screens[1]);
		Assert.DoesNotContain("decideButton", screens[1]);
		Assert.Contains("<TourEventFriendSelectPanelController>", screens[2]);
	}
}
