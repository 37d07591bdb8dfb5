using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;
using Xunit;
using static Game.Tests.GameRun;
using static Game.Tests.Seeds;

namespace Game.Tests
{
	// The objectives, level elements, companion, boosts and in-level tutorials, each played in a level that the city's
	// debug options start by name. Screen positions: 100 pixels a world unit, y up from the screen's bottom.
	public class GameplayElementsTests
	{
		// A player past the first tutorial with the boosts unlocked.
		static readonly string BoostsUnlocked = Progress(features: "1,3,10,11");

		// Rows of the debug options' level list (the city's levels in ContentListing order).
		const int Balloon1 = 1, Balloon2 = 2, Balloon3 = 3, Collectibles1 = 4, Fire1 = 7, Fire2 = 8, Fire3 = 9, MineCart1 = 13, MineCart2 = 14, MineCart3 = 15;

		[Fact]
		public void WinningABalloonLevel_TheBalloonRisesOnceTheRowAboveItIsPopped()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 0, lives: 4), BoostsUnlocked);
			string output = game.Play(Level(Balloon1, "screen", "press 90 1039", "release", "wait 2", "screen", "wait 2", "screen", "wait 20",
				"screen"));

			string before = Screen(output, 1);
			Assert.Equal(10, Regex.Matches(before, @"^Bubble\w+ \(\d+, 1039\)", RegexOptions.Multiline).Count);
			int startY = Y(before, "ObjectiveBalloon");
			string popped = Screen(output, 2);
			Assert.Equal(0, Regex.Matches(popped, @"^Bubble\w+ \(\d+, 1039\)", RegexOptions.Multiline).Count);
			Assert.True(Y(popped, "ObjectiveBalloon") > startY);
			Assert.Equal("Objective complete!", Text(Screen(output, 3), "objectiveCompleteLabel"));
			Assert.Equal("Level 0", Text(Screen(output, 4), "titleLabel"));
			// A win gives a life back; the logic tracked the funnel step of the freed balloon.
			Assert.Contains("\"lives\":5", game.Saved("user_inventory"));
			Assert.Contains("\"step_name\":\"level5_moved_balloon1\"", game.Saved("tracking.log"));
			Assert.DoesNotContain("[Exception]", output);
		}

		[Fact]
		public void WinningAFireLevel_LightingBothFlammablesOfTheFirstRoomOpensTheSecond()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 0, lives: 4), BoostsUnlocked);
			string output = game.Play(Level(Fire1, "screen", "press 340 1200", "release", "wait 1.5", "screen", "press 740 1200", "release",
				"wait 4", "screen", "press 540 1390", "release", "wait 2", "screen", "wait 20", "screen"));

			string before = Screen(output, 1);
			Assert.Equal("0/3", Text(before, "progressLabel"));
			Assert.True(Has(before, "barrierRenderer", 540, 1700));
			Assert.False(Has(before, "flameRenderer", 340, 1200));
			string oneLit = Screen(output, 2);
			Assert.True(Has(oneLit, "flameRenderer", 340, 1200));
			Assert.True(Has(oneLit, "barrierRenderer", 540, 1700));
			// The room is done: its delimiter opens, the level scrolls up to the next room and stops at its bubbles.
			string nextRoom = Screen(output, 3);
			Assert.Equal("2/3", Text(nextRoom, "progressLabel"));
			Assert.False(Has(nextRoom, "barrierRenderer", 540, 1700));
			Assert.InRange(Y(nextRoom, "Flammable3"), 1340, 1440);
			Assert.Equal("Objective complete!", Text(Screen(output, 4), "objectiveCompleteLabel"));
			Assert.Equal("Level 0", Text(Screen(output, 5), "titleLabel"));
			Assert.Contains("\"lives\":5", game.Saved("user_inventory"));
			Assert.DoesNotContain("[Exception]", output);
		}

		[Fact]
		public void WinningAMineCartLevel_TheCartRidesToEachWaypointABubbleHits()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 0, lives: 4), BoostsUnlocked);
			string output = game.Play(Level(MineCart1, "screen", "press 840 900", "release", "wait 0.5", "screen", "wait 3.5", "screen",
				"press 840 1400", "release", "wait 4", "screen", "wait 20", "screen"));

			string before = Screen(output, 1);
			Assert.True(Has(before, "MineCart", 240, 900));
			Assert.True(Has(before, @"Bubble\w+", 540, 953));
			int x = X(Screen(output, 2), "MineCart");
			Assert.InRange(x, 241, 839);
			// At the first waypoint; the bubble that stood in its way was cleared.
			string arrived = Screen(output, 3);
			Assert.True(Has(arrived, "MineCart", 840, 900));
			Assert.False(Has(arrived, @"Bubble\w+", 540, 953));
			Assert.Equal("1/2", Text(arrived, "progressLabel"));
			string won = Screen(output, 4);
			Assert.True(Has(won, "MineCart", 840, 1400));
			Assert.Equal("2/2", Text(won, "progressLabel"));
			Assert.Equal("Objective complete!", Text(won, "objectiveCompleteLabel"));
			Assert.Equal("Level 0", Text(Screen(output, 5), "titleLabel"));
			Assert.Contains("\"lives\":5", game.Saved("user_inventory"));
			Assert.DoesNotContain("[Exception]", output);
		}

		[Fact]
		public void SpikesPopAShotThatTouchesThem()
		{
			using var game = new GameRun();
			string output = game.Play(Level(Fire2, "screen", "press 290 1100", "release", "wait 1", "screen"));

			string before = Screen(output, 1);
			Assert.True(Has(before, "Spikes", 290, 1000));
			string after = Screen(output, 2);
			Assert.Equal("7", Text(after, "shotsLeftLabel"));
			Assert.Equal(Bubbles(before), Bubbles(after));
			Assert.Contains("gameplay_bubble_explosion_useless", output);
			Assert.DoesNotContain("[Exception]", output);
		}

		[Fact]
		public void AShotBouncesOffABouncerAndOffAString()
		{
			using var game = new GameRun();
			string output = game.Play(Level(Balloon3, "screen", "press 540 1500", "release", "wait 1", "screen",
				"press 190 1400", "release", "wait 0.8", "screen"));

			string before = Screen(output, 1);
			Assert.True(Has(before, "BouncerRect1", 540, 800));
			Assert.True(Has(before, "String", 190, 1400));
			Assert.False(Has(before, @"Bubble\w+", 890, 693));
			// Shot straight up, the bubble comes off the slanted bouncer to the right and sticks to the column there.
			Assert.True(Has(Screen(output, 2), @"Bubble\w+", 890, 693));
			// Aimed up the left side, it comes back off the string onto the row over the balloon, whose colour it pops.
			string afterString = Screen(output, 3);
			Assert.Equal(4, Regex.Matches(before, @"^Bubble\w+ \(\d+, 1212\)", RegexOptions.Multiline).Count);
			Assert.Equal(0, Regex.Matches(afterString, @"^Bubble\w+ \(\d+, 1212\)", RegexOptions.Multiline).Count);
			Assert.DoesNotContain("[Exception]", output);
		}

		[Fact]
		public void PoppingTheBubblesOfALiftingBalloonLetsItGoAndARopedBubbleFallsWithTheOneItIsTiedTo()
		{
			using var game = new GameRun();
			string output = game.Play(Level(Balloon2, "screen", "press 540 1299", "release", "wait 1.5", "screen",
				"press 890 1559", "release", "wait 1.2", "screen"));

			string before = Screen(output, 1);
			Assert.True(Has(before, "LiftingBalloon", 588, 1429));
			string balloonGone = Screen(output, 2);
			Assert.False(Has(balloonGone, @"Bubble\w+", 540, 1299));
			Assert.False(Has(balloonGone, @"Bubble\w+", 640, 1299));
			Assert.DoesNotContain("LiftingBalloon", balloonGone);
			// The link under the roof pops; the bubble under it and the one on the other end of its rope fall.
			string tied = At(before, 740, 1472);
			Assert.Equal(tied, At(before, 990, 1386));
			Assert.Equal(tied, At(balloonGone, 740, 1472));
			string fallen = Screen(output, 3);
			Assert.False(Has(fallen, tied, 740, 1472));
			Assert.False(Has(fallen, tied, 990, 1386));
			Assert.Equal(2, Regex.Matches(fallen, "^" + tied + " ", RegexOptions.Multiline).Count);
			Assert.DoesNotContain("[Exception]", output);
		}

		[Fact]
		public void AStoryElementShowsAndSwitchesAsTheLevelsLogicSays()
		{
			using var game = new GameRun();
			string output = game.Play(Level(Fire3, "screen", "press 340 1200", "release", "wait 1", "screen", "press 540 1559", "release",
				"wait 1", "screen"));

			// From the level's start until the first shot: the arrow; from then on: the exclamation marks.
			string start = Screen(output, 1);
			Assert.True(Has(start, "AimingArrow", 420, 600));
			Assert.DoesNotContain("ExclamationMark", start);
			string shot = Screen(output, 2);
			Assert.DoesNotContain("AimingArrow", shot);
			Assert.Equal(3, Regex.Matches(shot, @"^ExclamationMark \(", RegexOptions.Multiline).Count);
			// The lit flammable switches the cannon to another colour: the bubble dealt at the next shot differs.
			Assert.Equal(At(start, 540, 220), At(shot, 380, 130));
			Assert.NotEqual(At(start, 540, 220), At(Screen(output, 3), 380, 130));
			Assert.DoesNotContain("[Exception]", output);
		}

		[Fact]
		public void PoppedBubblesChargeTheCompanionWhoseBombBlowsUpTheBubblesAroundIt()
		{
			using var game = new GameRun();
			string output = game.Play(Level(MineCart2, "screen", "press 790 1299", "release", "wait 3", "screen",
				"press 340 1299", "release", "wait 3", "screen"));

			Assert.DoesNotContain("Bomb", Screen(output, 1));
			// The row on the right pops; its shards fill the companion, whose bomb goes to the trio the logic points at.
			string charged = Screen(output, 2);
			Assert.Contains(new[] { 240, 340, 440 }, x => Has(charged, "Bomb", x, 1299));
			// The trio pops and the bomb goes off, taking the bubbles of other colours over the trio with it.
			string exploded = Screen(output, 3);
			Assert.Contains("gameplay_dynamite_explosion", output);
			Assert.True(Has(charged, @"Bubble\w+", 290, 1386));
			Assert.False(Has(exploded, @"Bubble\w+", 290, 1386));
			Assert.False(Has(exploded, @"Bubble\w+", 390, 1386));
			Assert.DoesNotContain("[Exception]", output);
		}

		[Fact]
		public void RemoveHingeBoost_OutOfStockTheShopSellsItForCoinsAndTappingAHingeDropsWhatHangsOnIt()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 200), BoostsUnlocked);
			string output = game.Play(Level(MineCart2, "tap removeHingeBoost", "wait 1", "screen", "tap buyBoostButton1", "wait 1", "screen",
				"press 990 1039", "release", "wait 0.3", "screen", "wait 2", "screen"));

			string shop = Screen(output, 1);
			Assert.Equal("Magnet", Text(shop, "headerLabel"));
			Assert.Equal("90", Text(shop, "priceLabel"));
			Assert.Equal("x3", Text(shop, "amountLabel"));
			string bought = Screen(output, 2);
			Assert.Equal("3", Text(bought, "amountText"));
			Assert.True(Has(bought, @"Hinge\S*", 990, 1039));
			// The pendant's hinge drops and the three bubbles that hung on it fall; one magnet is used.
			Assert.Matches("(?m)^DroppingHinge ", Screen(output, 3));
			string dropped = Screen(output, 4);
			Assert.False(Has(dropped, @"Hinge\S*", 990, 1039));
			Assert.False(Has(dropped, @"Bubble\w+", 990, 1039));
			Assert.False(Has(dropped, @"Bubble\w+", 940, 953));
			Assert.False(Has(dropped, @"Bubble\w+", 990, 866));
			Assert.Equal("2", Text(dropped, "amountText"));
			string inventory = game.Saved("user_inventory");
			Assert.Contains("\"coins\":110,", inventory);
			Assert.Contains("\"removeHingeBoostAmount\":2,", inventory);
			Assert.DoesNotContain("[Exception]", output);
		}

		[Fact]
		public void FireballBoost_TheFireballBurnsThroughTheBubblesItIsAimedAt()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 0, fireballs: 2), BoostsUnlocked);
			string output = game.Play(Level(MineCart2, "screen", "tap fireballBoost", "wait 1", "screen", "press 540 1386", "release",
				"wait 2", "screen"));

			string before = Screen(output, 1);
			int[][] burnt = { new[] { 490, 1386 }, new[] { 590, 1386 }, new[] { 540, 1472 }, new[] { 490, 1559 }, new[] { 590, 1559 } };
			Assert.All(burnt, p => Assert.True(Has(before, @"Bubble\w+", p[0], p[1])));
			// The fireball cannon takes the bubble cannon's place.
			string aiming = Screen(output, 2);
			Assert.True(Has(aiming, "loadedFireball", 540, 220));
			Assert.False(Has(aiming, @"Bubble\w+", 540, 220));
			string after = Screen(output, 3);
			Assert.All(burnt, p => Assert.False(Has(after, @"Bubble\w+", p[0], p[1])));
			Assert.True(Has(after, @"Bubble\w+", 90, 1386));
			Assert.True(Has(after, @"Bubble\w+", 540, 220));
			Assert.Contains("\"fireballBoostAmount\":1,", game.Saved("user_inventory"));
			Assert.DoesNotContain("[Exception]", output);
		}

		[Fact]
		public void BombRushBoost_ActivatingItDropsBombsOnTheBubbles()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 0, bombRushes: 2), BoostsUnlocked);
			string output = game.Play(Level(MineCart2, "tap bombRushBoost", "wait 1", "screen", "tap activationButton", "wait 2", "screen"));

			string ready = Screen(output, 1);
			Assert.Equal("2", Text(ready, "amountText"));
			Assert.DoesNotContain("Bomb (", ready);
			string dropped = Screen(output, 2);
			Assert.True(Regex.Matches(dropped, @"^Bomb \(", RegexOptions.Multiline).Count > 0);
			Assert.Contains("\"bombRushBoostAmount\":1,", game.Saved("user_inventory"));
			Assert.DoesNotContain("[Exception]", output);
		}

		// Where the bombs go: a bubble two steps from a power-up is near one of another colour by the power-up's colour
		// against the bubble's own, whatever the colour of the bubble between them.
		[Fact]
		public void ABombGoesNearAPowerUpWhoseColourDiffersFromItsBubbles()
		{
			BubbleData TwoStepsFromAPowerUp(BubbleColor between, BubbleColor powerUpColour)
			{
				var bubble = new BubbleData { color = BubbleColor.Blue };
				var middle = new BubbleData { color = between };
				var withPowerUp = new BubbleData { color = powerUpColour, powerUp = new PowerUpData { type = PowerUpType.Bomb } };
				bubble.GridNodeData.adjacentNodes.Add(middle.GridNodeData);
				middle.GridNodeData.adjacentNodes.Add(withPowerUp.GridNodeData);
				return bubble;
			}
			var sameColour = TwoStepsFromAPowerUp(BubbleColor.Green, BubbleColor.Blue);
			var otherColour = TwoStepsFromAPowerUp(BubbleColor.Blue, BubbleColor.Green);

			var near = new CloseToPowerUpOnOtherColorFilter(2).GetFilterResult(new List<BubbleData> { sameColour, otherColour });

			Assert.Equal(new[] { otherColour }, near);
		}

		[Fact]
		public void InLevelTutorialsShowWhenTheLevelsLogicTriggersThemAndGoWhenDone()
		{
			using var game = new GameRun();
			string output = game.Play(Level(MineCart3, "screen", "press 540 1200", "release", "wait 1", "screen", "press 540 1200", "release",
				"wait 1", "press 840 1400", "release", "wait 1", "screen", "press 460 175", "release", "wait 1", "screen", "press 840 1400",
				"release", "wait 2", "screen", "tap closeButton", "wait 2", "screen"));

			// A tap anywhere ends "Aim here!", and it fires nothing.
			Assert.Equal("Aim here!", Text(Screen(output, 1), "label"));
			Assert.DoesNotContain("Aim here!", Screen(output, 2));
			Assert.Equal("8", Text(Screen(output, 2), "shotsLeftLabel"));
			// The first shot brings the bubble swap tutorial, which takes the presses off its highlight; the tap on the
			// cannon's bubbles ends it.
			Assert.Equal("Tap to swap bubbles", Text(Screen(output, 3), "label"));
			Assert.Equal("7", Text(Screen(output, 3), "shotsLeftLabel"));
			Assert.DoesNotContain("Tap to swap bubbles", Screen(output, 4));
			// The second shot brings a popup, which its close button closes.
			Assert.Equal("Match three bubbles of a colour to pop them.", Text(Screen(output, 5), "label"));
			Assert.DoesNotContain("Match three", Screen(output, 6));
			Assert.Contains("\"step_name\":\"level3_tapped_swap\"", game.Saved("tracking.log"));
			Assert.DoesNotContain("[Exception]", output);
		}

		[Fact]
		public void OutOfShotsInACollectiblesLevelTheOfferComesOnceNothingMoves()
		{
			using var game = new GameRun();
			string level = game.Asset("StreamingAssets/city1__lvl_collectibles_1/LevelConfigWrapper.json");
			File.WriteAllText(level, File.ReadAllText(level).Replace("\"numberOfShots\": 8", "\"numberOfShots\": 1"));
			game.SeedPlayer(Inventory(coins: 0, lives: 4), BoostsUnlocked);
			string output = game.Play(Level(Collectibles1, "press 540 600", "move 540 1500", "release", "wait 5", "screen"));

			Assert.Equal("Out of shots!", Text(Screen(output, 1), "headerLabel"));
			Assert.DoesNotContain("[Exception]", output);
		}

		// An error that the whitelist does not allow (the bomb-rush shop throws, having no preview scene) puts the next start
		// in safe mode, which offers the soft update once; one that the whitelist allows sets nothing.
		[Fact]
		public void AnErrorThatTheWhitelistDoesNotAllowOffersTheSoftUpdateAtTheNextStartOnce()
		{
			using var game = new GameRun();
			string configs = game.Asset("Resources/Config/Configs.json");
			string newerVersion = File.ReadAllText(configs).Replace("\"latestVersion\": \"1.0.0\"", "\"latestVersion\": \"2.0.0\"");
			File.WriteAllText(configs, newerVersion.Replace("\"allowedErrorClasses\": []", "\"allowedErrorClasses\": [\"UnityException\"]"));
			game.SeedPlayer(Inventory(coins: 0), BoostsUnlocked);
			Assert.Contains("No valid button boost type", game.Play(Level(Balloon1, "tap bombRushBoost", "wait 1")));
			Assert.DoesNotContain("SoftUpdateRoot", game.Play("wait 5", "quit"));

			File.WriteAllText(configs, newerVersion);
			game.Play(Level(Balloon1, "tap bombRushBoost", "wait 1"));
			Assert.Contains("Show Modal: SoftUpdateRoot", game.Play("wait 5", "tap updateButton", "wait 1", "quit"));
			Assert.DoesNotContain("SoftUpdateRoot", game.Play("wait 5", "quit"));
			string tracking = game.Saved("tracking.log");
			Assert.Single(Regex.Matches(tracking, "soft_update_after_error"));
			Assert.Contains("soft_update_clicked", tracking);
		}

		// Opens the city's debug options, starts the level of that row of the level list, closes its objective and plays.
		static string[] Level(int row, params string[] commands)
		{
			return new[] { "wait 5", "tap debugOptionsButton", "wait 1", "tap showListOfLevelsButton", "wait 1", "tap startButton " + row,
				"wait 8", "tap continueButton", "wait 2" }.Concat(commands).Append("quit").ToArray();
		}

		// Whether an object whose name matches the pattern is drawn at a screen position.
		static bool Has(string screen, string name, int x, int y)
		{
			return Regex.IsMatch(screen, "^" + name + " \\(" + x + ", " + y + "\\)", RegexOptions.Multiline);
		}

		static int X(string screen, string name)
		{
			return int.Parse(Regex.Match(screen, "^" + name + " \\((-?\\d+), ", RegexOptions.Multiline).Groups[1].Value);
		}

		// The bubbles on the screen, each with its position.
		static string Bubbles(string screen)
		{
			return string.Join("\n", Regex.Matches(screen, @"^Bubble\w+ \(\d+, \d+\)", RegexOptions.Multiline).Select(m => m.Value));
		}
	}
}
