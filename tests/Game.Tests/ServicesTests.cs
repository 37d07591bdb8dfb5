/*
 * Each test seeds a player's saved data through the Seeds helpers, feeds a scripted list of host
 * commands to a GameRun, and then checks the printed output, its screen dumps and the files the
 * game saved. A second Play on the same GameRun starts the game again on the data left by the
 * first, which several tests use to check what persists. The paid-purchase test runs in a
 * collection that xunit never runs in parallel with others, and it goes through InProcess.Play,
 * which points the game at the run's data path, captures Console.Out, runs the caller's set-up
 * before the Application scene loads, and restores the console and environment afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.GameRun;
using static Game.Tests.Seeds;

namespace Game.Tests
{
	// Lives, the shops, the settings, the progress sync, tracking and the debug options, each from the start.
	public class ServicesTests
	{
		// A player past the first tutorial, so that the city opens with nothing in the way.
		internal static readonly string PROGRESS = Progress(features: "1");

		[Fact]
		public void BelowTheMaximumALifeComesBackEachIntervalAndTheTimerShowsTheNextOne()
		{
			using var game = new GameRun();
			// One life, and the next one was due 350 s ago: with one life every 300 s two have come back since.
			game.SeedPlayer(Inventory(coins: 0, lives: 1, nextLife: DateTime.UtcNow.AddSeconds(-350)), PROGRESS);
			string output = game.Play("wait 5", "screen", "quit");
			// Two lives are back, so the label shows 3. The timer also follows from the existing
			// comment's numbers: 350 s overdue is 50 s into the next 300 s interval, leaving 250 s
			// (04:10), less the five seconds waited, so about 04:05. The pattern accepts 04:00 to
			// 04:19 to allow for timing.
			Assert.Matches("livesLabel \\(0, 0\\) \"3\\(04:[01]\\d\\)\"", output);
			Assert.Contains("\"lives\":3", game.Saved("user_inventory"));
			// The next life's time is saved with the lives, so a restart gives none again.
			var lives = JsonDocument.Parse(game.Saved("user_inventory")).RootElement.GetProperty("livesModel");
			// The saved time must lie ahead of now. A time still in the past would hand out lives
			// again on the next start.
			Assert.True(DateTime.Parse(lives.GetProperty("nextIncrementTime").GetString(), CultureInfo.InvariantCulture) > DateTime.UtcNow);
		}

		[Fact]
		public void AtNoLivesTheLivesShopRefillsThemForCoinsAndTooFewCoinsOpenTheOutOfCoinsDialog()
		{
			// Two separate runs with separate data: one with 50 coins, below the 100 refill price,
			// and one with 150 coins, above it.
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 50, lives: 0), PROGRESS);
			string poor = game.Play("wait 5", "tap buyButton", "wait 1", "screen", "tap refillLivesButton", "wait 1", "screen", "quit");
			Assert.Contains("refillPriceLabel (0, 0) \"Refill for 100\"", poor);
			Assert.Contains("Show Modal: OutOfCoinsRoot", poor);
			// Only the text after the last echoed screen command is searched, so the shop button
			// must be on the final dump, which is the out-of-coins dialog.
			Assert.Contains("shopButton", poor.Substring(poor.LastIndexOf("> screen")));
			Assert.Contains("\"lives\":0", game.Saved("user_inventory"));

			using var rich = new GameRun();
			rich.SeedPlayer(Inventory(coins: 150, lives: 0), PROGRESS);
			string output = rich.Play("wait 5", "tap buyButton", "wait 1", "tap refillLivesButton", "wait 1", "screen", "quit");
			// The refill brings lives from 0 to 5 and takes the 100 price from 150 coins, leaving
			// 50.
			Assert.Contains("livesLabel (0, 0) \"5\"", output);
			Assert.Contains("coinsLabel (0, 0) \"50\"", output);
			Assert.Contains("\"coins\":50", rich.Saved("user_inventory"));
			Assert.Contains("\"lives\":5", rich.Saved("user_inventory"));
		}

		[Fact]
		public void TheCoinShopShowsThePackagesAndAnUnpaidPurchaseFailsWithoutCoins()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 50), PROGRESS);
			string output = game.Play("wait 5", "tap buyButton 2", "wait 1", "screen", "tap buyButton 4", "wait 1", "screen", "quit");
			Assert.Contains("priceLabel (0, 0) \"€4.99\"", output);
			Assert.Contains("extraCoinsLabel (0, 0) \"+50 extra\"", output);
			Assert.Contains("bestOfferLabel (0, 0) \"Best offer\"", output);
			Assert.Contains("Show Modal: PurchaseFailedRoot", output);
			Assert.DoesNotContain("Show Modal: PurchaseSuccessfulRoot", output);
			// Without a paying store the purchase fails, so the seeded 50 coins stay as they were.
			Assert.Contains("\"coins\":50", game.Saved("user_inventory"));
		}

		[Fact]
		public void TheSettingsKeepTheSoundChoicesOpenHelpAndPickALanguage()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 0), PROGRESS);
			string output = game.Play("wait 5", "tap settingsButton", "wait 1", "screen", "tap musicToggle", "tap sfxToggle",
				"tap helpshiftFaqButton", "tap helpshiftHelpButton", "tap languageButton", "wait 1", "screen", "tap startButton", "wait 1", "quit");
			// The shown user id must equal the content of the saved sbs_session file.
			Assert.Contains("userIdLabel (0, 0) \"User ID: " + game.Saved("sbs_session") + "\"", output);
			Assert.Contains("versionLabel (0, 0) \"Version: 1.0.0", output);
			Assert.Contains("[Helpshift] showFAQs", output);
			Assert.Contains("[Helpshift] showConversation", output);
			Assert.Contains("label (0, 0) \"English\"", output);
			Assert.Contains("\"PREFERRED_LANGUAGE\": \"en\"", game.Saved("PlayerPrefs.json"));

			// The next start remembers that music and sound are off.
			string next = game.Play("wait 5", "quit");
			Assert.Contains("Audio: music music_main_theme (music off)", next);
			Assert.Contains("\"AUDIO_SFX_ON\": 0", game.Saved("PlayerPrefs.json"));
		}

		[Fact]
		public void ProgressFromAnotherDeviceIsMergedWithThisOneAndKept()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 0), Progress(levels: Level(1, 1, 1200), features: "1,3"));
			game.Play("wait 5", "quit");
			// Single fails the test if the server folder holds no user_progress.json or more than
			// one.
			string bucket = Directory.GetFiles(game.DataFile("sbs-server"), "user_progress.json", SearchOption.AllDirectories).Single();
			Assert.Contains("highscore\\u0022:1200", File.ReadAllText(bucket));

			// Another device signed in as this user has beaten levels 1 and 2 and written its progress in between.
			string theirs = Progress(levels: Level(1, 1, 900) + "," + Level(2, 1, 700), features: "1,2");
			// The record written here has the same shape that is read back below: the progress
			// JSON as a string beside FormatVersion and ETag.
			File.WriteAllText(bucket, JsonSerializer.Serialize(new { Json = theirs, FormatVersion = 1, ETag = "written-by-another-device" }));

			// Level 3 opens once the merge is in: locked at the first city visit, it opens at the next.
			string output = game.Play("wait 5", "tap button 3", "wait 1", "tap worldButton", "wait 3", "tap city1", "wait 3", "tap button 3", "wait 1", "screen", "quit");
			// Only the second tap on level 3, made after the revisit, selects it. The first tap,
			// before the merge shows, selects nothing.
			Assert.Single(Regex.Matches(output, "HandleLevelSelected 001-001-003"));
			Assert.Contains("titleLabel (0, 0) \"Level 3\"", output);
			var merged = JsonDocument.Parse(JsonDocument.Parse(File.ReadAllText(bucket)).RootElement.GetProperty("Json").GetString()).RootElement;
			var levels = merged.GetProperty("cityProgresses").GetProperty("1").GetProperty("levelsProgress");
			// Level 1 keeps this device's 1200 over the other device's 900. Level 2, known only to
			// the other device, comes in with its 700.
			Assert.Equal(1200, levels.GetProperty("001-001-001").GetProperty("highscore").GetInt32());
			Assert.Equal(700, levels.GetProperty("001-001-002").GetProperty("highscore").GetInt32());
			// Features 1,3 here and 1,2 there give 1,2,3. The values are sorted before comparing,
			// because their saved order is not checked.
			Assert.Equal(new[] { 1, 2, 3 }, merged.GetProperty("tutorialsProgress").GetProperty("unlockedFeatures").EnumerateArray().Select(f => f.GetInt32()).OrderBy(f => f));
		}

		// A second city on the world map (the first city's content under another index), open and current.
		[Fact]
		public void AfterARestartThisDevicesWritesAreNoConflictSoTheCityPickedIsTheOneThatOpens()
		{
			using var game = new GameRun();
			string configs = game.Asset("Resources/Config/Configs.json");
			// Replace only acts on the exact text given, so the second city is added only while
			// Configs.json spells the first city's entry this way.
			File.WriteAllText(configs, File.ReadAllText(configs).Replace("\"cityName\": \"City 1\", \"ciOnly\": false }",
				"\"cityName\": \"City 1\", \"ciOnly\": false }, \"city2\": { \"cityIndex\": 2, \"cityId\": \"city1\", \"cityName\": \"City 2\", \"ciOnly\": false }"));
			// The progress is seeded with two cities open and the second one current, by rewriting
			// the text that Progress produces.
			game.SeedPlayer(Inventory(coins: 0), Progress(3, features: "1").Replace("\"citiesOpen\":1,\"currentCity\":1", "\"citiesOpen\":2,\"currentCity\":2"));
			// This first run writes this device's own progress before the city switch is tested.
			game.Play("wait 5", "quit");

			// City 1, picked after the restart, opens with its own progress: level 4 is open.
			string output = game.Play("wait 5", "tap worldButton", "wait 3", "tap city1 1", "wait 5", "tap button 4", "wait 1", "quit");
			Assert.Contains("HandleLevelSelected 001-001-004", output);
		}

		[Fact]
		public void TheStartFunnelStepsARoundABoostAndCoinSpendingAreTracked()
		{
			using var game = new GameRun();
			// One life left, three fireballs (the fireball boost unlocked) and coins for a refill.
			game.SeedPlayer(Inventory(coins: 150, lives: 1, fireballs: 3),
				Progress(features: "1,10"));
			game.Play("wait 5", "tap button", "wait 1", "tap playButton", "wait 8", "tap continueButton", "wait 2",
				"tap fireballBoost", "wait 1", "press 540 1500", "release", "wait 3", "tap pauseButton", "wait 1", "tap quitButton", "wait 3",
				"tap buyButton", "wait 1", "tap refillLivesButton", "wait 1", "quit");
			// tracking.log holds one JSON object per line, one for each tracking call.
			var calls = File.ReadAllLines(game.DataFile("tracking.log")).Select(line => JsonDocument.Parse(line).RootElement).ToList();
			// Absent fields give null. JsonElement.ToString gives numbers as their raw text, so
			// they compare as strings like "2".
			string Field(JsonElement call, string name) => call.TryGetProperty(name, out var value) ? value.ToString() : null;
			Assert.Contains(calls, c => Field(c, "call") == "funnel" && Field(c, "step_name") == "level1_tapped_play");
			Assert.Contains(calls, c => Field(c, "call") == "sor" && Field(c, "lvl_name") == "hinges_1");
			// Three fireballs were seeded and one was used, which leaves 2.
			Assert.Contains(calls, c => Field(c, "call") == "event" && Field(c, "ev") == "use_boost" && Field(c, "boosts_left") == "2");
			Assert.Contains(calls, c => Field(c, "call") == "eor" && Field(c, "lvl_name") == "hinges_1");
			// The refill costs 100 coins, the same price the lives shop shows in the refill test.
			Assert.Contains(calls, c => Field(c, "call") == "hact" && Field(c, "type") == "refill_lives" && Field(c, "hc_spent") == "100");
		}

		[Fact]
		public void TheDebugOptionsKeepTheirOverridesAndTheirLevelListStartsALevel()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 0), PROGRESS);
			// The sixth flag row is helpshift; the second background row is bg_forest, the tenth level row hinges_1.
			string output = game.Play("wait 5", "tap debugOptionsButton", "wait 1", "tap showFeatureFlagsButton", "wait 1", "tap toggleForceDisabled 6",
				"tap dismissButton", "wait 1", "tap showListOfBackgroundsButton", "wait 1", "tap startButton 2", "wait 1",
				"tap showListOfLevelsButton", "wait 1", "screen", "tap startButton 10", "wait 3", "quit");
			Assert.Contains("label (0, -900) \"hinges_1\"", output);
			Assert.Contains("Loading level: hinges_1", output);
			Assert.Contains("Gameplay start", output);
			// The level from the list stands on the background picked as the override.
			Assert.Contains("CityScene city1:bg_forest", output);
			var prefs = JsonDocument.Parse(game.Saved("PlayerPrefs.json")).RootElement;
			Assert.Equal(0, prefs.GetProperty("PLAYER_PREFS_BACKGROUND_OVERRIDE").GetInt32());
			// The debug options are kept as a JSON string inside PlayerPrefs.json, so the value is
			// parsed a second time.
			var debugOptions = JsonDocument.Parse(prefs.GetProperty("SPIRIT_BUBBLES_DEBUG_OPTIONS").GetString()).RootElement;
			Assert.True(debugOptions.GetProperty("featureFlagsOverrideDisable").GetProperty("helpshift").GetBoolean());

			string next = game.Play("wait 5", "tap debugOptionsButton", "wait 1", "tap showListOfBackgroundsButton", "wait 1", "screen", "quit");
			// A later start marks the background picked as current, so the override outlives the
			// run.
			Assert.Contains("\"bg_forest (Current)\"", next);
		}

		[Fact]
		public void ResetProgressStartsTheGameAgainAsANewPlayer()
		{
			using var game = new GameRun();
			string output = game.Play("wait 5", "tap continueButton", "wait 1", "tap debugOptionsButton", "wait 1", "tap giveRareButton", "wait 1",
				"screen", "tap resetProgressButton", "wait 6", "tap debugOptionsButton", "wait 1", "screen", "quit");
			string debug = Screen(output, 1);
			// The dump writes a newline inside a label as a backslash and n, which this C# literal
			// spells as "\\n".
			Assert.StartsWith("net.example.berrybandits.ci\\n1.0.0", Text(debug, "buildInfoLabel"));
			// Before the reset the user id is 32 lowercase hex characters; the next two lines
			// require the same form afterwards and a different value.
			Assert.Matches("^[0-9a-f]{32}$", Text(debug, "sbsUserIdInput"));
			Assert.Matches("^[0-9a-f]{32}$", Text(Screen(output, 2), "sbsUserIdInput"));
			Assert.NotEqual(Text(debug, "sbsUserIdInput"), Text(Screen(output, 2), "sbsUserIdInput"));
			// Only the output after the reset's log line is searched, so the tutorial must start
			// again after the reset.
			Assert.Contains("Starting tutorial for feature: CityMap", output.Substring(output.IndexOf("ApplicationController::Reset")));
			// The progress was made anew, and the counter of such recreations started again.
			Assert.DoesNotContain("Creating new UserProgress again", output);
			// A reset player has no city progress and no unlocked features.
			Assert.Contains("\"cityProgresses\":{},\"tutorialsProgress\":{\"unlockedFeatures\":[]}", game.Saved("user_progress"));
		}

		// With no lives, and the next level's tutorial due once levels 1 to 4 are beaten.
		[Fact]
		public void BeatLevelsRecordsTheTypedLevelsAndTheDebugTogglesSkipTutorialsAndLives()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 0, lives: 0), PROGRESS);
			// The typed fields pick branch 1, levels 1 to 4, and the button beats them at tier 1.
			string output = game.Play("wait 5", "tap debugOptionsButton", "wait 1", "tap skipMetagameTutorialsToggle", "tap dontUseLivesToggle",
				"tap beatLevelsBranchField", "type 1", "tap beatLevelsFromField", "type 1", "tap beatLevelsToField", "type 4", "tap beatLevelsTier1Button",
				"wait 6", "tap button 5", "wait 2", "screen", "tap playButton", "wait 3", "quit");
			// Beating the levels restarts the application.
			Assert.Contains("ApplicationController::Reset", output);
			Assert.Equal("Will launch: balloon_1", Text(Screen(output, 1), "CI_levelToLaunchLabel"));
			Assert.Contains("Loading level: balloon_1, nodePath: 001-001-005, tier: 1", output);
			Assert.DoesNotContain("Starting tutorial", output);
			string progress = game.Saved("user_progress");
			// Each beaten level gets tier 1 and the fixed highscore 99999. Level 5, beyond the
			// range, is not recorded.
			Assert.Contains("\"001-001-004\":{\"highestBeatenTier\":1,\"highscore\":99999}", progress);
			Assert.DoesNotContain("001-001-005", progress);
			// With tutorials skipped, the features follow the seeded 1 in this order.
			Assert.Contains("\"unlockedFeatures\":[1,0,2,3,4,5,6,7,8,9,10,11]", progress);
			// The first tier's one-time coins of each of the four levels; no life spent.
			Assert.Contains("\"coins\":40,", game.Saved("user_inventory"));
			// The don't-use-lives toggle lets Play start level 5 with no lives and takes none.
			Assert.Contains("\"lives\":0", game.Saved("user_inventory"));
		}

		[Fact]
		public void TheDebugResourceButtonsAndCoinsFieldChangeTheInventoryAndTheListOfScreensOpensEachScreen()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 0), PROGRESS);
			string output = game.Play("wait 5", "tap debugOptionsButton", "wait 1", "tap giveRareButton", "tap coinsField", "type 750", "wait 1",
				"tap showScreensButton", "wait 1", "screen",
				"tap buttonPrefab(Clone) 1", "wait 2", "tap buttonPrefab(Clone) 2", "wait 3", "tap buttonPrefab(Clone) 3", "wait 2",
				"tap buttonPrefab(Clone) 5", "wait 2", "tap buttonPrefab(Clone) 6", "wait 2", "tap buttonPrefab(Clone) 7", "wait 2",
				"tap buttonPrefab(Clone) 4", "wait 1", "screen", "quit");
			// The rare button adds 100 of resource type 1, beside the common resource's type 0 in
			// the gameplay tests.
			Assert.Contains("{\"type\":1,\"amount\":100}", game.Saved("user_progress"));
			Assert.Contains("coinsLabel (0, 0) \"750\"", Screen(output, 1));
			// Each screen opened from the list shows a label with its own name.
			foreach (var screen in new[] { "Quit", "PurchaseSuccessful", "PurchaseFailed", "ForceUpdate", "SoftUpdate", "Error", "EndOfContent" })
				Assert.Contains("label (0, 0) \"" + screen + "\"", output);
			foreach (var dialog in new[] { "QuitDialogRoot", "PurchaseSuccessfulRoot", "PurchaseFailedRoot", "SoftUpdateRoot", "EndOfContentDialogRoot" })
				Assert.Contains("Show Modal: " + dialog, output);
			// Button 4 is tapped last, and the last dump must hold an update button.
			Assert.Contains("updateButton (0, 0) [tap]", output.Substring(output.LastIndexOf("> screen")));
		}

		// The groups of one test act as one toggle group: q then y keeps q beside y.
		[Fact]
		public void TheABTestsScreenKeepsOneGroupATestAndRestartsTheApplicationOnlyWhenTheGroupsChanged()
		{
			using var game = new GameRun();
			string configs = game.Asset("Resources/Config/Configs.json");
			// Two A/B tests are added: refill_cost at position 0 with groups x and y, and
			// shop_layout at position 1 with p, q and r.
			File.WriteAllText(configs, File.ReadAllText(configs).Replace("\"abTests\": []",
				"\"abTests\": [{\"name\": \"refill_cost\", \"position\": 0, \"groups\": [{\"key\": \"x\", \"name\": \"cheap\"}, {\"key\": \"y\", \"name\": \"dear\"}]}, "
				+ "{\"name\": \"shop_layout\", \"position\": 1, \"groups\": [{\"key\": \"p\", \"name\": \"list\"}, {\"key\": \"q\", \"name\": \"grid\"}, {\"key\": \"r\", \"name\": \"pages\"}]}]"));
			game.SeedPlayer(Inventory(coins: 0), PROGRESS);
			string output = game.Play("wait 5", "tap debugOptionsButton", "wait 1", "tap showAbTestsButton", "wait 1", "screen", "tap q", "tap y",
				"tap dismissButton", "wait 5", "screen", "tap debugOptionsButton", "wait 1", "tap showAbTestsButton", "wait 1", "tap dismissButton", "wait 1",
				"screen", "quit");
			Assert.Contains("descriptionLabel (0, 0) \"grid\"", output);
			string restart = output.Substring(output.IndexOf("ApplicationController::Reset"));
			Assert.Contains("PaymentService initialized", restart);
			Assert.Contains("settingsButton (0, 0) [tap]", restart);
			var debugOptions = JsonDocument.Parse(JsonDocument.Parse(game.Saved("PlayerPrefs.json")).RootElement.GetProperty("SPIRIT_BUBBLES_DEBUG_OPTIONS").GetString()).RootElement;
			// The taps were q then y, but the saved string is "yq": y for position 0, then q for
			// position 1.
			Assert.Equal("yq", debugOptions.GetProperty("abTestGroups").GetString());
			// Opened and closed unchanged, the screen is dismissed back to the debug options.
			Assert.DoesNotContain("ApplicationController::Reset", restart.Substring(1));
			Assert.Contains("showAbTestsButton (0, 0) [tap]", Screen(output, 3));
			// The third dump is back on the debug options, with no A/B test name left on screen.
			Assert.DoesNotContain("refill_cost", Screen(output, 3));
		}
	}

	// The paid purchase: the store's pay switch is a static of the game's process, so this game runs inside the test
	// process, and never beside another test that does.
	[CollectionDefinition("In-process game", DisableParallelization = true)]
	public class InProcessGameCollection
	{
	}

	/// <summary>
	/// This collection has parallel runs turned off, so the static pay switch is never shared with
	/// a concurrent run.
	/// </summary>
	[Collection("In-process game")]
	public class PaidPurchaseTests
	{
		[Fact]
		public void APaidCoinPackageIsValidatedAndItsCoinsWithTheExtraCoinsAreAddedAndSaved()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 50), ServicesTests.PROGRESS);
			// The set-up turns on paid purchases after the scenes are registered and before the
			// Application scene loads.
			string output = InProcess.Play(game.DataPath, () => AppStore.PlayStore.paysPurchases = true,
				"wait 5", "tap buyButton 2", "wait 1", "tap buyButton 4", "wait 1", "screen", "quit");
			Assert.Contains("Show Modal: PurchaseSuccessfulRoot", output);
			// 600 is the seeded 50 plus the package's coins and its extra coins.
			Assert.Contains("coinsLabel (0, 0) \"600\"", output);
			Assert.Contains("\"coins\":600", game.Saved("user_inventory"));
		}
	}

	// Runs the game in this process as host/Program.cs does for piped input, and returns what it printed.
	static class InProcess
	{
		/// <summary>
		/// Commands run one at a time until the list ends, the game asks to quit, or the host's Run
		/// returns false.
		/// </summary>
		public static string Play(string dataPath, Action setUp, params string[] commands)
		{
			// The original writer is kept so that the finally block can put it back.
			var console = Console.Out;
			var output = new StringWriter();
			// The game finds its data folder through this variable, which the finally block clears
			// again.
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
			// The reset is called both before and after the run, so each run starts and ends on a
			// reset.
			UnityEngine.Player.Reset();
			Console.SetOut(output);
			try
			{
				Scenes.Register();
				setUp();
				UnityEngine.SceneManagement.SceneManager.LoadScene("Application");
				var host = new Commands();
				foreach (var command in commands)
				{
					// Once a quit is requested, no further commands are run.
					if (UnityEngine.Application.quitRequested || !host.Run(command))
						break;
				}
			}
			finally
			{
				UnityEngine.Player.Reset();
				Console.SetOut(console);
				Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
			}
			// Everything the game printed while Console.Out pointed at the StringWriter.
			return output.ToString();
		}
	}
}
