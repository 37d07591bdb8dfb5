/*
 * Each test drives the city from start to finish. It seeds a player through SeedPlayer with
 * Inventory and Progress, then runs a script of text commands through Play and checks the text
 * that comes back. Screens gives the dumps taken by the script's "screen" commands, read by index
 * in script order. Other asserts look for log lines such as "City build_restaurant ..." or in the
 * JSON that Saved returns for user_inventory or user_progress. Every GameRun is disposed by using,
 * and a second Play on the same run starts from the data the first one saved, as the restaurant
 * test shows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.GameRun;
using static Game.Tests.Seeds;

namespace Game.Tests
{
	// The city: its map, levels, buildings, tutorials, quit dialog and world map, each from the start on a seeded
	// player. A level node's tap target is its button, the Nth "button" for level N (level nodes are made in order).
	public class CityTests
	{
		[Fact]
		public void TheMapShowsLevelsUpToTheFirstUnbuiltMonumentAndBuildingsAndLockedOnesTakeNoTap()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(), Progress(4, lastTier: 1));
			// Three taps run in order: a locked level (button 6), a building, then level 5. The
			// asserts below let only the last of them log a selection.
			string output = game.Play("wait 5", "screen", "tap button 6", "wait 1", "tap Monument_001-001-012", "wait 1",
				"tap button 5", "wait 1", "quit");
			string map = Screens(output)[0];
			Assert.Contains("\"12\"", map);
			Assert.DoesNotContain("\"13\"", map);
			// Level 4's uncollected builders show on it.
			string level4 = Regex.Match(map, "labelFront (\\(-?\\d+, -?\\d+\\)) \"4\"").Groups[1].Value;
			// The builder icon must stand at exactly the coordinates captured from level 4's front
			// label, the whole "(x, y)" text such as "(120, -40)". A label that is not found gives
			// an empty capture, and the check becomes a bare "builderIcon " match.
			Assert.Contains("builderIcon " + level4, map);
			// The " (" after each name requires the name to be followed directly by its position
			// in the dump, so a longer name that merely starts with it does not count.
			foreach (string building in new[] { "Monument_001-001-012", "Restaurant_001-001-008", "Trader_001-001-010", "Roadblock_001-001-015", "Factory_001-001-018" })
				Assert.Contains(building + " (", map);
			Assert.Contains("progressLabel (828, 1824) \"0/2\"", map);
			Assert.DoesNotContain("HandleLevelSelected 001-001-006", output);
			Assert.DoesNotContain("HandleBuildingSelected", output);
			Assert.Contains("HandleLevelSelected 001-001-005", output);
		}

		[Fact]
		public void DraggingTheMapMovesItAndScrollingOrPinchingZoomsIt()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(), Progress(4));
			// The script takes four screens: index 0 at rest, 1 after a 300-pixel upward drag, 2
			// after the wheel, and 3 after a second press while the first is held, with the second
			// point then moved from 1500 to 1900.
			string output = game.Play("wait 5", "screen", "press 300 1500", "move 300 1400", "move 300 1300", "move 300 1200", "release",
				"wait 2", "screen", "scroll -2", "wait 1", "screen", "press 300 1200", "press 300 1500", "move 300 1900", "release", "wait 1",
				"screen", "quit");
			var screens = Screens(output);
			// The restaurant must rise by more than the 300 pixels the pointer travelled.
			Assert.True(Y(screens[1], "Restaurant_001-001-008") < Y(screens[0], "Restaurant_001-001-008") - 300);
			// Zoomed out by the wheel, the levels stand closer together; spreading two fingers zooms back in.
			var spacing = screens.Select(screen => Regex.Matches(screen, @"^button \(\d+, (-?\d+)\)", RegexOptions.Multiline)
				.Select(match => int.Parse(match.Groups[1].Value)).Take(2).Aggregate((first, second) => second - first)).ToList();
			// The spacing holds one value per screen: the second button's y minus the first's. It
			// must be 288 after the drag (index 1) and again after the pinch (index 3), and index
			// 0 is not checked. A screen with a single button would make Aggregate return that
			// button's y itself, and a screen with none would throw.
			Assert.Equal(288, spacing[1]);
			Assert.InRange(spacing[2], 150, 250);
			Assert.Equal(288, spacing[3]);

			// Dragged past the map's edge and let go, the map springs back, also when a tap comes while it does.
			var back = Screens(game.Play("wait 5", "press 300 1000", "move 300 1200", "move 300 1500", "move 300 1900", "release", "wait 0.05",
				"screen", "press 300 1000", "release", "wait 3", "screen", "quit"));
			// back[0] is taken 0.05 s after letting go with the map pulled down. back[1] comes
			// after a tap and 3 s more, by which time the restaurant must stand over 100 pixels
			// higher again.
			Assert.True(Y(back[1], "Restaurant_001-001-008") < Y(back[0], "Restaurant_001-001-008") - 100);
		}

		[Fact]
		public void ALevelsStartDialogShowsItsTiersAndRewardsAndStartSpendsALifeOrOpensTheLivesShop()
		{
			// Before the tiers tutorial: one tier; Start spends a life and loads the level.
			using var game = new GameRun();
			// Features "1,2" are unlocked but the tiers tutorial is not, which is why only "1."
			// may appear in this dialog.
			game.SeedPlayer(Inventory(lives: 5), Progress(4, features: "1,2"));
			string output = game.Play("wait 5", "tap button 5", "wait 2", "screen", "tap playButton", "wait 2", "quit");
			string dialog = Screens(output)[0];
			Assert.Contains("titleLabel (0, 0) \"Level 5\"", dialog);
			Assert.Contains("objectiveIcon (0, 0) <objective_balloon>", dialog);
			Assert.Contains("tierLabel (0, 0) \"1.\"", dialog);
			Assert.Contains("coinsLabel (0, 0) \"10\"", dialog);
			Assert.DoesNotContain("\"2.\"", dialog);
			Assert.Contains("image (0, 0) <resource_common>", dialog);
			Assert.Contains("Loading level: balloon_1, nodePath: 001-001-005, tier: 1", output);
			// The saved inventory must read 4 lives, one fewer than the 5 seeded.
			Assert.Contains("\"lives\":4", game.Saved("user_inventory"));

			// With tiers: level 4's first tier beaten, its second current with a builder, its third locked; no lives left.
			using var noLives = new GameRun();
			noLives.SeedPlayer(Inventory(lives: 0), Progress(4, lastTier: 1));
			output = noLives.Play("wait 5", "tap button 4", "wait 2", "screen", "tap playButton", "wait 2", "quit");
			dialog = Screens(output)[0];
			// (?s) lets .* cross lines, so this checks order only: "1." then a checkmark, "2."
			// then a builder, then after "3." a builder and a lock. Other lines may sit between
			// them.
			Assert.Matches("(?s)\"1\\.\".*checkmarkIcon.*\"2\\.\".*builderIcon.*\"3\\.\".*builderIcon.*lockIcon", dialog);
			Assert.Contains("coinsLabel (0, 0) \"30\"", dialog);
			Assert.Contains("Show Modal: ShopLivesRoot", output);
			// With 0 lives, Start opens the lives shop and no level loads.
			Assert.DoesNotContain("Loading level", output);
		}

		[Fact]
		public void ARestaurantIsBuiltWithItsBuildersAndItsRewardsClaimedElseTheNotEnoughBuildersDialogShows()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 500), Progress(4, common: 50));
			// screens[1] is taken 0.4 s after the claim, while the coins are still counting.
			// screens[2] comes 5 s after it, when the count has ended.
			string output = game.Play("wait 5", "tap Restaurant_001-001-008", "wait 2", "screen", "tap claimButton", "wait 0.4", "screen", "wait 4.6",
				"screen", "quit");
			var screens = Screens(output);
			Assert.Contains("nameLabel (0, 0) \"Restaurant 1\"", screens[0]);
			Assert.Contains("City build_restaurant 001-001-008", output);
			// The coins count up from the old balance to the new one.
			Assert.Matches("coinsLabel \\(0, 0\\) \"5[0-4]\\d\"", screens[1]);
			Assert.Contains("coinsLabel (0, 0) \"550\"", screens[2]);
			// 80 equals the 50 common seeded plus the 30 of type 0 recorded as earned below.
			Assert.Contains("label (0, 0) \"80\"", screens[2]);
			Assert.Contains("\"coins\":550", game.Saved("user_inventory"));
			Assert.Contains("\"001-001-008\":{\"factoryProgress\":null,\"resourcesSpent\":{\"resources\":[]},\"resourcesEarned\":{\"resources\":[{\"type\":0,\"amount\":30}]}}",
				game.Saved("user_progress"));
			// After a restart the restaurant stands built.
			string map = Screens(game.Play("wait 5", "screen", "quit"))[0];
			Assert.Contains("RestaurantBuilding_001-001-008", map);
			Assert.Contains("coinsLabel (0, 0) \"550\"", map);

			using var oneBuilder = new GameRun();
			oneBuilder.SeedPlayer(Inventory(), Progress(4, lastTier: 2));
			// Seeded at lastTier 2 instead of the default, the restaurant finds only one of its
			// two builders.
			output = oneBuilder.Play("wait 5", "tap Restaurant_001-001-008", "wait 2", "screen", "quit");
			Assert.Contains("Show Modal: NotEnoughBuildersDialogRoot", output);
			Assert.Contains("counterLabel (0, 0) \"1/2\"", Screens(output)[0]);
		}

		[Fact]
		public void AMonumentShowsTheResourcesItMissesAndBuiltWithThemTheLastOneEndsTheContent()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(), Progress(12, common: 10));
			string output = game.Play("wait 5", "tap Monument_001-001-012", "wait 2", "screen", "tap buildButton", "wait 2", "quit");
			// Seeded with only 10 common, the monument marks two resources missing, and Build logs
			// nothing.
			Assert.Equal(2, Regex.Matches(Screens(output)[0], "missingMark").Count);
			Assert.DoesNotContain("build_monument", output);

			using var rich = new GameRun();
			// The positional 50, 10 and 5 reappear below as resourcesSpent amounts of types 0, 1
			// and 2, so building this monument takes all of them.
			rich.SeedPlayer(Inventory(), Progress(20, Built(12) + "," + Built(15), 50, 10, 5));
			output = rich.Play("wait 5", "tap Monument_001-001-020", "wait 2", "screen", "tap buildButton", "wait 6", "screen", "quit");
			var screens = Screens(output);
			Assert.DoesNotContain("missingMark", screens[0]);
			Assert.Contains("City build_monument 001-001-020", output);
			Assert.Contains("Show Modal: EndOfContentDialogRoot", output);
			Assert.Contains("\"You have rebuilt everything for now. More is coming soon!\"", screens[1]);
			Assert.Contains("\"001-001-020\":{\"factoryProgress\":null,\"resourcesSpent\":{\"resources\":[{\"type\":0,\"amount\":50},{\"type\":1,\"amount\":10},{\"type\":2,\"amount\":5}]}",
				rich.Saved("user_progress"));
		}

		[Fact]
		public void ClearingARoadblockShowsTheLevelsBehindIt()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(), Progress(15, Built(12)));
			string output = game.Play("wait 5", "screen", "tap Roadblock_001-001-015", "wait 2", "screen", "tap buildButton", "wait 6", "screen", "quit");
			var screens = Screens(output);
			// Level 16 lies behind the roadblock and is absent before it is cleared.
			Assert.DoesNotContain("\"16\"", screens[0]);
			// screens[1] is the roadblock's own dialog, with both builders present.
			Assert.Contains("counterLabel (0, 0) \"2/2\"", screens[1]);
			Assert.Contains("City build_roadblock 001-001-015", output);
			Assert.Contains("\"16\"", screens[2]);
			Assert.Contains("\"001-001-015\":{", game.Saved("user_progress"));
		}

		[Fact]
		public void AFactoryIsBuiltCollectsUpToItsCapacityAndIsUpgradedWithCoinsUntilTheyRunOut()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 150), Progress(17, Built(12) + "," + Built(15)));
			// The script builds the factory, collects, then opens the upgrade twice. The first
			// upgrade costs 100 of the 150 coins, so 50 remain when Upgrade is tapped the second
			// time, and the out-of-coins dialog shows instead.
			string output = game.Play("wait 5", "tap Factory_001-001-018", "wait 2", "tap buildButton", "wait 6", "tap Factory_001-001-018",
				"wait 0.5", "screen", "wait 2", "tap upgradeButtonRenderer", "wait 2", "screen", "tap upgradeButton", "wait 4",
				"tap upgradeButtonRenderer", "wait 2", "tap upgradeButton", "wait 2", "quit");
			var screens = Screens(output);
			Assert.Contains("City build_factory 001-001-018", output);
			// The collected amount shows as "+N" with N at least 1; "+0" does not match.
			Assert.Matches("label \\(\\d+, \\d+\\) \"\\+[1-9]\\d*\"", screens[0]);
			Assert.Contains("upgradeButtonLabel (0, 0) \"Upgrade 100\"", screens[1]);
			Assert.Contains("City upgrade_factory 001-001-018", output);
			Assert.Contains("Show Modal: OutOfCoinsRoot", output);
			Assert.Contains("\"coins\":50", game.Saved("user_inventory"));
			// An upgrade tier index of 1 means exactly one upgrade went through.
			Assert.Contains("\"001-001-018\":{\"factoryProgress\":{\"upgradeTierIndex\":1,", game.Saved("user_progress"));

			// Left for years, a factory holds no more than its capacity.
			using var full = new GameRun();
			// The factory is seeded as built with a last use long ago. The single collection still
			// yields 20, and 20 is what gets saved as earned.
			full.SeedPlayer(Inventory(), Progress(18, Built(12) + "," + Built(15) + "," + Built(18, "{\"upgradeTierIndex\":0,\"lastTimeUsed\":\"01/01/2000 00:00:00\"}")));
			output = full.Play("wait 5", "tap Factory_001-001-018", "wait 0.5", "screen", "quit");
			Assert.Contains("\"+20\"", Screens(output)[0]);
			Assert.Contains("\"resourcesEarned\":{\"resources\":[{\"type\":0,\"amount\":20}]}", full.Saved("user_progress"));
		}

		[Fact]
		public void ATraderTradesOnce()
		{
			using var game = new GameRun();
			// The trader of level 16 takes 5 Rare and 50 coins for 3 Epic.
			game.SeedPlayer(Inventory(coins: 500), Progress(16, Built(12) + "," + Built(15), rare: 5));
			string output = game.Play("wait 5", "tap Trader_001-001-016", "wait 2", "screen", "tap tradeButton", "wait 5", "screen",
				"tap Trader_001-001-016", "wait 2", "screen", "quit");
			var screens = Screens(output);
			// With enough coins and resources nothing of the request is marked missing.
			Assert.DoesNotContain("missingMark", screens[0]);
			Assert.Contains("City trader_deal 001-001-016", output);
			Assert.Contains("coinsLabel (0, 0) \"450\"", screens[1]);
			// After the deal, 450 is 500 minus the 50 coins, and "3" is the Epic received.
			Assert.Contains("label (0, 0) \"3\"", screens[1]);
			Assert.Contains("\"The trader has nothing more to offer.\"", screens[2]);
			Assert.Contains("\"coins\":450", game.Saved("user_inventory"));
			// The rare spent (type 1, 5) and the epic earned (type 2, 3) are recorded per node.
			// The coins appear only in the inventory.
			Assert.Contains("\"001-001-016\":{\"factoryProgress\":null,\"resourcesSpent\":{\"resources\":[{\"type\":1,\"amount\":5}]},\"resourcesEarned\":{\"resources\":[{\"type\":2,\"amount\":3}]}}",
				game.Saved("user_progress"));
		}

		[Fact]
		public void AFinishedBuildingShowsTheAlreadyBuiltDialog()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(), Progress(12, Built(8) + "," + Built(12)));
			// The restaurant's dialog is closed before the monument is tapped. screens[1] belongs
			// to that second tap.
			string output = game.Play("wait 5", "tap Restaurant_001-001-008", "wait 2", "screen", "tap closeButton", "wait 1",
				"tap Monument_001-001-012", "wait 2", "screen", "quit");
			var screens = Screens(output);
			Assert.Contains("\"This restaurant is already built.\"", screens[0]);
			Assert.Contains("\"This monument is already built.\"", screens[1]);
		}

		[Fact]
		public void TheMetagameTutorialsShowInOrderAndEachIsSavedAsUnlocked()
		{
			// The first: the map leads into level 1.
			using var game = new GameRun();
			// The run is not seeded, so the player starts fresh. Three continue taps finish the
			// first tutorial, which then loads level 1.
			string output = game.Play(Tutorial(new[] { "wait 5" }, 3).Concat(new[] { "quit" }).ToArray());
			Assert.Contains("Starting tutorial for feature: CityMap", output);
			Assert.Contains("Loading level: hinges_1, nodePath: 001-001-001, tier: 1", output);
			Assert.Contains("\"unlockedFeatures\":[1]", game.Saved("user_progress"));

			// The rest, each at the next start of the city (here from the world map).
			using var later = new GameRun();
			later.SeedPlayer(Inventory(), Progress(18, Built(12) + "," + Built(15), features: "1"));
			var commands = new List<string> { "wait 5" };
			// Each round rebuilds the list: 8 continue taps, then closing and going out to the
			// world map and back into city 1. The next tutorial then shows on that new start.
			for (int i = 0; i < 5; i++)
				commands = Tutorial(commands, 8).Concat(new[] { "tap closeButton", "wait 2", "tap worldButton", "wait 2", "tap city1", "wait 5" }).ToList();
			output = later.Play(commands.Concat(new[] { "quit" }).ToArray());
			// (.|\n)* spans lines, so the five names must appear in this order in the joined list,
			// with other names allowed between them.
			Assert.Matches("ResourceCollection(.|\\n)*ConstructionSites(.|\\n)*Traders(.|\\n)*Monuments(.|\\n)*Factories",
				string.Join("\n", Regex.Matches(output, "Starting tutorial for feature: (\\w+)").Select(m => m.Groups[1].Value)));
			Assert.Equal(5, Regex.Matches(output, "Finished tutorial").Count);
			// The expected list is not in numeric order (5 comes before 4), so the saved JSON must
			// match this exact sequence.
			Assert.Contains("\"unlockedFeatures\":[1,2,5,4,6,7,8,9]", later.Saved("user_progress"));
		}

		[Fact]
		public void TheBackButtonOpensTheQuitDialog()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(), Progress(1));
			// The first back opens the dialog, the second closes it, and the third opens it again
			// for the quit tap.
			string output = game.Play("wait 5", "back", "wait 2", "screen", "back", "wait 2", "screen", "back", "wait 2", "tap quitButton", "wait 2", "quit");
			var screens = Screens(output);
			Assert.Contains("quitButton", screens[0]);
			Assert.DoesNotContain("quitButton", screens[1]);
			Assert.Contains("Application.Quit", output);
		}

		[Fact]
		public void TheWorldMapListsTheOpenCitiesAndPickingOneOpensIt()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(), Progress(1));
			string output = game.Play("wait 5", "tap worldButton", "wait 3", "screen", "tap city1", "wait 5", "screen", "quit");
			var screens = Screens(output);
			// "[tap]" in the dump marks city1 as a target that takes a tap.
			Assert.Contains("city1 (0, 0) [tap]", screens[0]);
			Assert.Contains("nameLabel (0, 0) \"City 1\"", screens[0]);
			Assert.Contains("World: city 1 picked", output);
			Assert.Contains("worldButton", screens[1]);
			Assert.Contains("\"currentCity\":1", game.Saved("user_progress"));
		}

		// The commands so far, then a tutorial's speech and highlights tapped through: `taps` times the continue button.
		static List<string> Tutorial(IEnumerable<string> before, int taps)
		{
			// ToList copies the commands, so the caller's sequence stays as it was; the tutorial
			// test keeps only the returned list.
			var commands = before.ToList();
			for (int i = 0; i < taps; i++)
				commands.AddRange(new[] { "tap continueButton", "wait 2" });
			return commands;
		}
	}
}
