using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;
using static E2E;

/// <summary>
/// End to end through the host program and the stand-in server: the scout catalog, items and stamina items, the
/// stone purchase up to the billing stand-in's unpaid answer, and the gacha result's "Draw again".
/// </summary>
public class ShopTests
{
	/// <summary>From the start (a seeded account past the tutorial) to Home, then the commands.</summary>
	static string[] Play(string runDir, params string[] commands)
	{
		return RunHost(runDir, ToHome.Concat(commands).ToArray());
	}

	static int Life(string screen)
	{
		return int.Parse(System.Text.RegularExpressions.Regex.Match(screen, "lblLife  \"(\\d+)/").Groups[1].Value);
	}

	/// <summary>The scout group's catalog lists its members from master rows, a card opens its check panel, a scout spends the points and locks the card for the day.</summary>
	[Fact]
	public void ScoutCatalogListsTheGroupsMembersAndAScoutSpendsItsPoints()
	{
		OnSeed(seed => seed["new_user"]["sp"] = 18, runDir =>
		{
			var screens = Play(runDir, "tap btnGacha", "settle", "tap ButtonStandardDialog/decideButton", "settle", "tap bannerButton[3]", "settle", "tap scoutButton/button", "settle",
				"tap objSwitchButton", "settle", "screen", "tap pressBtn[2]", "settle", "screen", "tap objScoutBtn", "settle", "tap decideButton", "settle",
				"tap btnBackCatalog", "settle", "screen");
			Assert.True(screens.Length == 4, string.Join("\n", screens));
			Assert.Contains("lblName  \"Sora (SR)\"", screens[1]);
			Assert.Contains("lblName  \"Mio (SR)\"", screens[1]);
			Assert.Contains("lblSP  \"8 SP\"", screens[1]);
			Assert.Contains("<ScoutCatalogCheckGetCardPanelController>", screens[2]);
			Assert.Contains("lblDiscountSP  \"8 SP\"", screens[2]);
			Assert.Contains("lblHaveSP  \"10\"", screens[3]);
			Assert.Contains("lblGetScoutStamp  \"Scouted\"", screens[3]);
			var account = LoggedIn();
			Assert.Equal(10, account.GetProperty("param").GetProperty("sp").GetInt32());
			Assert.Contains(1004, account.GetProperty("charas").EnumerateArray().Select(c => c.GetInt32()));
		});
	}

	/// <summary>A stamina item raises stamina by its value and lowers its count; at full stamina it is refused.</summary>
	[Fact]
	public void StaminaItemsRaiseStaminaAndAreRefusedAtFullStamina()
	{
		OnSeed(seed =>
		{
			seed["new_user"]["hp"] = 5;
			seed["new_user"]["cure_items"] = new JsonObject { ["1"] = 1, ["2"] = 2 };
		}, runDir =>
		{
			var screens = Play(runDir, "tap btnMenu", "settle", "tap menuUseItem", "settle", "screen", "tap btnUse[2]", "settle", "tap btnCure", "settle", "tap cancelButton", "settle", "screen",
				"tap btnUse[1]", "settle", "tap btnCure", "settle", "tap cancelButton", "settle", "tap btnUse[1]", "settle", "screen");
			Assert.True(screens.Length == 4, string.Join("\n", screens));
			// Stamina also comes back by itself (one every 180 s of the game's clock) while the screens settle.
			int gained = Life(screens[2]) - Life(screens[1]);
			Assert.True(gained == 10 || gained == 11, screens[1] + screens[2]);
			Assert.Contains("lblItemNum  \"x1\"", screens[2]);
			Assert.Contains("lblLife  \"20/20\"", screens[3]);
			Assert.Contains("\"Stamina is already full.\"", screens[3]);
			Assert.Equal(20, LoggedIn().GetProperty("param").GetProperty("hp").GetInt32());
		});
	}

	/// <summary>A stone pack goes through the shop's transaction paths to the billing stand-in, which answers unpaid: the cancel message, no stone added, the transaction cancelled.</summary>
	[Fact]
	public void StonePurchaseEndsInTheCancelMessageAndAddsNoStone()
	{
		OnSeed(null, runDir =>
		{
			var screens = Play(runDir, "tap btnShop", "settle", "tap btnPurchase", "settle", "tap inputBirthday", "type 20000101", "tap decideButton", "settle",
				"tap btn[1]", "settle", "tap decideButton", "settle", "screen");
			Assert.True(screens.Length == 2, string.Join("\n", screens));
			Assert.Contains("\"The purchase was cancelled. No stones were added.\"", screens[1]);
			Assert.Contains("lblPaidCoin  \"50\"", screens[1]);
			var account = LoggedIn();
			Assert.Equal(0, account.GetProperty("param").GetProperty("paid_coin").GetInt32());
			Assert.Equal("cancelled", account.GetProperty("transactions").EnumerateObject().Single().Value.GetString());
		});
	}

	/// <summary>"Draw again" on a gacha result opens its confirmation and takes input (the draw buttons lead to the draw's confirmation).</summary>
	[Fact]
	public void DrawAgainOpensTheConfirmationAndTakesInput()
	{
		OnSeed(seed => seed["new_user"]["gacha_pt"] = 600, runDir =>
		{
			var screens = Play(runDir, "tap btnGacha", "settle", "tap ButtonStandardDialog/decideButton", "settle", "tap bannerButton[2]", "settle", "tap fpFreeGachaBttuon/button", "settle", "tap GachaPanel", "settle", "settle",
				"tap onceCollider", "settle", "tap onceGachaButton", "settle", "screen");
			Assert.True(screens.Length == 2, string.Join("\n", screens));
			Assert.Contains("<GachaCheckDialog>", screens[1]);
			Assert.Contains("btnFriendMultiButtonLabel  \"Draw 3\"", screens[1]);
			Assert.Contains("\"Use Friend points to draw 1?\"", screens[1]);
			Assert.DoesNotContain("IndexOutOfRange", screens[0] + screens[1]);
		});
	}
}
