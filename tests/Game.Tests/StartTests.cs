/*
 * Two end-to-end tests drive a GameRun through scripted commands and check its printed output and
 * saved files. The first covers first start, reloading from a backup, and rejecting edited saves;
 * the second covers the forced-update screen.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartsToTheCityAndASecondStartLoadsTheSavedPlayer()
		{
			using var game = new GameRun();
			// "wait 5" runs before "screen" so the printed screen comes after loading has
			// finished.
			string first = game.Play("wait 5", "screen", "quit");
			Assert.Contains("Show Loading screen", first);
			Assert.Contains("Dismiss Loading screen", first);
			Assert.Contains("settingsButton", first);
			Assert.True(File.Exists(game.DataFile("user_inventory")));
			Assert.True(File.Exists(game.DataFile("user_progress")));
			Assert.Contains("\"step_name\":\"loading_100\"", game.Saved("tracking.log"));

			// The saved player is loaded: a backup that says 123 coins shows when the signed file is gone.
			File.Delete(game.DataFile("user_inventory"));
			game.SeedPlayer(Seeds.Inventory(coins: 123), null);
			string second = game.Play("wait 5", "screen", "quit");
			Assert.Contains("coinsLabel (0, 0) \"123\"", second);

			// Edited outside the game, the signed file and its backup both fail their signature: neither is loaded.
			File.WriteAllText(game.DataFile("user_inventory"), File.ReadAllText(game.DataFile("user_inventory")).Replace("\"coins\":123,", "\"coins\":456,"));
			string prefs = game.Saved("PlayerPrefs.json");
			// The count of 1 edits only the first match, and the capture keeps whatever sits
			// between "coins" and the colon.
			File.WriteAllText(game.DataFile("PlayerPrefs.json"), new Regex("coins([^:]*):123,").Replace(prefs, "coins$1:456,", 1));
			string third = game.Play("wait 5", "screen", "quit");
			Assert.Contains("coinsLabel (0, 0) \"0\"", third);
		}

		[Fact]
		public void ANewerForcedVersionShowsTheForceUpdateScreenInsteadOfTheCity()
		{
			using var game = new GameRun();
			string configs = game.Asset("Resources/Config/Configs.json");
			// Replace fails silently, so this exact spacing must match the asset.
			File.WriteAllText(configs, File.ReadAllText(configs).Replace("\"forceUpdateTo\": \"0.0.0\"", "\"forceUpdateTo\": \"9.0.0\""));
			string output = game.Play("wait 5", "screen", "tap updateButton", "quit");
			Assert.DoesNotContain("settingsButton", output);
			Assert.Contains("Application.OpenURL", output);
		}
	}
}
