using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.GameRun;
using static Game.Tests.Seeds;

namespace Game.Tests
{
	// Levels from the city, played through the host's presses. Screen positions: 100 pixels a world unit, the cannon's
	// current bubble at (540, 220) and its next one at (380, 130); grid rows 86.6 pixels apart.
	public class GameplayTests
	{
		// A new player: the city's first tutorial leads to level 1's Play button (hinges_1).
		static readonly string[] FirstLevelFromTheTutorial =
		{
			"wait 5", "tap continueButton", "wait 1", "tap continueButton", "wait 2", "tap continueButton",
		};

		[Fact]
		public void AShotBouncesOffTheWallAndSnapsNextToTheBubbleItHitsAndTheNextBubbleLoads()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 0), Progress(1, tier: 2));
			// The level's background loads, and is released, though its dependencies' bundle fails to load.
			Directory.Delete(game.Asset("StreamingAssets/city1__scn_bg_forest_deps"), true);
			// Level 1's third tier (hinges_3): aimed at the left wall, the shot comes off it into the curtain's lower left.
			string output = game.Play("wait 5", "tap button", "wait 2", "tap playButton", "wait 5", "tap continueButton", "wait 1", "screen",
				"press 540 600", "move 213 457", "release", "wait 0.1", "screen", "wait 2", "screen", "quit");

			Assert.Contains("Loading level: hinges_3", output);
			string before = Screen(output, 1);
			string current = At(before, 540, 220);
			string next = At(before, 380, 130);
			Assert.Equal("4", Text(before, "shotsLeftLabel"));
			Assert.Null(At(before, 190, 693));

			// In flight: still on the line it was aimed along, short of the wall.
			string flying = Screen(output, 2);
			Assert.Equal(current, At(flying, 394, 326));
			Assert.Equal("3", Text(flying, "shotsLeftLabel"));
			Assert.Equal(next, At(flying, 540, 220));

			// Straight on it would have left through the wall; it snapped into the cell left of the curtain's corner.
			string landed = Screen(output, 3);
			Assert.Equal(current, At(landed, 190, 693));
			Assert.Null(At(landed, 394, 326));
			Assert.StartsWith("Bubble", At(landed, 290, 693));
			Assert.Equal("3", Text(landed, "shotsLeftLabel"));
			Assert.DoesNotContain("[Exception]", output);
		}

		[Fact]
		public void TappingTheCannonsBubblesSwapsTheCurrentAndTheNextBubble()
		{
			// The cannon deals at random; a deal of two colours shows the swap, so the level is played until one comes.
			for (int attempt = 0; ; attempt++)
			{
				using var game = new GameRun();
				string output = game.Play(FirstLevelFromTheTutorial.Concat(new[]
				{
					"wait 4", "tap continueButton", "wait 1", "screen", "press 380 130", "release", "wait 0.2", "screen",
					"press 540 220", "release", "wait 0.2", "screen", "quit",
				}).ToArray());
				string before = Screen(output, 1);
				string current = At(before, 540, 220);
				string next = At(before, 380, 130);
				if (current == next && attempt < 5)
					continue;

				string swapped = Screen(output, 2);
				Assert.Equal(next, At(swapped, 540, 220));
				Assert.Equal(current, At(swapped, 380, 130));
				Assert.Equal("8", Text(swapped, "shotsLeftLabel"));
				string swappedBack = Screen(output, 3);
				Assert.Equal(current, At(swappedBack, 540, 220));
				Assert.Equal(next, At(swappedBack, 380, 130));
				Assert.NotEqual(current, next);
				return;
			}
		}

		[Fact]
		public void AShotThatTouchesACollectibleSticksNextToIt()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 0), Progress(6, tier: 1));
			// Level 7 (collectibles_1): aimed at the left collectible, the shot meets it before any bubble.
			string output = game.Play("wait 5", "tap button 7", "wait 2", "tap playButton", "wait 5", "tap continueButton", "wait 1", "screen",
				"press 540 600", "move 140 779", "release", "wait 2", "screen", "quit");

			string before = Screen(output, 1);
			string current = At(before, 540, 220);
			string after = Screen(output, 2);
			Assert.Equal("7", Text(after, "shotsLeftLabel"));
			Assert.StartsWith("ObjectiveCollectible", At(after, 140, 779));
			if (current == At(before, 90, 693))
			{
				// Stuck below the collectible beside the two bubbles of its colour that hang there, it popped them.
				Assert.Equal("30", Text(after, "scoreLabel"));
				Assert.Null(At(after, 90, 693));
				Assert.Null(At(after, 140, 606));
			}
			else
			{
				Assert.Equal(current, At(after, 190, 693));
			}
			Assert.DoesNotContain("[Exception]", output);
		}

		// Level 17's first tier (collectibles_1) gathers Common from the bubbles of Group_0 and holds a builder of the factory.
		// Under each pair of a pocket hangs a collectible, and under those of the left pocket two bubbles of Group_0.
		[Fact]
		public void TwoShotsWinALevel_AMatchPopsWhatHungOnItDropsTheFireworksAndResultsFollowAndTheCityCountsUpTheRewards()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(coins: 20, lives: 3), Progress(16, Built(12) + "," + Built(15)));
			var commands = new List<string> { "wait 5", "screen", "tap button 17", "wait 2", "tap playButton", "wait 5", "tap continueButton", "wait 1",
				"screen", "press 540 600", "move 240 779", "release", "wait 3", "screen", "press 540 600", "move 840 779", "release", "wait 0.5",
				"screen", "wait 0.5", "screen", "wait 12", "screen", "tap quitButton" };
			for (int i = 0; i < 12; i++)
				commands.AddRange(new[] { "wait 0.1", "screen" });
			string output = game.Play(commands.Concat(new[] { "wait 3", "screen", "quit" }).ToArray());
			var screens = Screens(output);

			Assert.StartsWith("3", Text(screens[0], "livesLabel"));
			Assert.Matches(@"progressLabel \(\d+, -?\d+\) ""1/2""", screens[0]);
			Assert.Contains("Loading level: collectibles_1, nodePath: 001-001-017", output);
			string before = screens[1];
			int[] pairs = { 90, 190, 290, 390 };
			Assert.All(pairs, x => Assert.StartsWith("Bubble", At(before, x, 866)));
			Assert.Equal(4, Regex.Matches(before, @"^ObjectiveCollectible\S* ", RegexOptions.Multiline).Count);
			Assert.Equal("0", Text(before, "scoreLabel"));

			// The shot and a pair of its colour pop (3 x 10); a collectible and two bubbles drop (2 x 20) and are caught.
			string popped = screens[2];
			Assert.Equal(2, pairs.Count(x => At(popped, x, 866) != null));
			Assert.Equal(3, Regex.Matches(popped, @"^ObjectiveCollectible\S* ", RegexOptions.Multiline).Count);
			Assert.Equal(2, new[] { (90, 693), (140, 606), (490, 693), (540, 606) }.Count(p => At(popped, p.Item1, p.Item2) == null));
			Assert.Equal("70", Text(popped, "scoreLabel"));
			Assert.Equal("1/2", Text(popped, "progressLabel"));
			Assert.Equal("1", Text(popped, "label"));

			// The second scoring shot in a row scores its pop one and a half times (3 x 10 x 1.5), and wins.
			Assert.Equal("45", Text(screens[3], "EarnedScore"));
			string complete = screens[4];
			Assert.Equal("Objective complete!", Text(complete, "objectiveCompleteLabel"));
			Assert.Equal("2/2", Text(complete, "progressLabel"));
			Assert.Equal("6", Text(complete, "shotsLeftLabel"));

			// The fireworks used up the six shots left; the results show the score and the coins of the tier.
			string results = screens[5];
			Assert.Equal("0", Text(results, "shotsLeftLabel"));
			Assert.Equal("Level 17", Text(results, "titleLabel"));
			Assert.Equal("10", Text(results, "coinsLabel"));
			string score = Regex.Matches(results, @"^scoreLabel \S+ \S+ ""(.*)""$", RegexOptions.Multiline)[1].Groups[1].Value.Replace(",", "");
			Assert.Contains("Leave Gameplay: GoToCity", output);

			// The city: the resources gathered count up from none, the builder walks to the factory, the next level is in focus;
			// the life spent on Play is back, the coins added.
			var city = Screens(output.Substring(output.IndexOf("Dismiss Loading screen", output.IndexOf("Leave Gameplay"))));
			string last = city[city.Count - 1];
			int gathered = Resource(last);
			Assert.True(gathered > 0 && Resource(city[0]) < gathered);
			Assert.Contains("Audio: sound city_beaver_walk", output);
			Assert.Contains("progressLabel (828, 960) \"2/2\"", last);
			Assert.Contains("labelFront (540, 960) \"18\"", last);
			Assert.StartsWith("3", Text(last, "livesLabel"));
			Assert.Equal("30", Text(last, "coinsLabel"));
			string progress = game.Saved("user_progress");
			Assert.Contains("\"001-001-017\":{\"highestBeatenTier\":1,\"highscore\":" + score + "}", progress);
			Assert.Contains("{\"type\":0,\"amount\":" + gathered + "}", progress);
			Assert.Contains("\"coins\":30,", game.Saved("user_inventory"));
			Assert.DoesNotContain("[Exception]", output);
		}

		[Fact]
		public void OutOfShotsOffersExtraShotsForCoinsAndDecliningLosesTheLevelToReplayOrLeave()
		{
			using var game = new GameRun();
			game.SeedPlayer(Inventory(), Progress(1, tier: 2));
			// Level 1's third tier (hinges_3) has four shots; shots into the curtain free no golden hinge.
			var commands = new[] { "wait 5", "tap button", "wait 2", "tap playButton", "wait 5", "tap continueButton", "wait 1" }.ToList();
			commands.AddRange(CurtainShots(440, 540, 640, 490, 606));
			// Whatever pops and falls settles before the offer comes.
			commands.AddRange(new[] { "wait 5", "screen", "tap packageButton1", "wait 1", "screen" });
			commands.AddRange(CurtainShots(590, 440, 540, 640, 520));
			commands.AddRange(new[] { "wait 5", "tap cancelButton", "wait 2", "screen", "tap replayButton", "wait 6", "screen", "tap continueButton", "wait 1" });
			commands.AddRange(CurtainShots(440, 540, 640, 490, 606));
			commands.AddRange(new[] { "wait 5", "tap cancelButton", "wait 2", "tap quitButton", "wait 5", "screen", "quit" });
			string output = game.Play(commands.ToArray());

			string offer = Screen(output, 1);
			Assert.Equal("Out of shots!", Text(offer, "headerLabel"));
			Assert.Equal("0", Text(offer, "shotsLeftLabel"));
			Assert.Equal("100", Text(offer, "label"));

			// Bought: four more shots, and play goes on.
			string bought = Screen(output, 2);
			Assert.Equal("4", Text(bought, "shotsLeftLabel"));
			Assert.Null(Text(bought, "headerLabel"));
			Assert.Equal("0/2", Text(bought, "progressLabel"));

			// Out again and declined: the level is lost.
			string lost = Screen(output, 3);
			Assert.Contains("replayButton", lost);
			Assert.Equal("4", Text(lost, "livesLabel").Substring(0, 1));

			// Replay starts the level again for a life.
			Assert.Contains("Leave Gameplay: Restart", output);
			Assert.Equal(2, Regex.Matches(output, "Loading level: hinges_3").Count);
			string replayed = Screen(output, 4);
			Assert.Equal("4", Text(replayed, "shotsLeftLabel"));
			Assert.Equal("Free the golden hinges:", Text(replayed, "objectiveTopLabel"));

			// Lost again; the other choice goes back to the city.
			string city = Screen(output, 5);
			Assert.Contains("Leave Gameplay: GoToCity", output);
			Assert.Equal("400", Text(city, "coinsLabel"));
			Assert.StartsWith("3", Text(city, "livesLabel"));
			Assert.DoesNotContain("001-001-001\":{\"highestBeatenTier\":3", game.Saved("user_progress"));
			Assert.DoesNotContain("[Exception]", output);
		}

		// This build's cheats: the skip button, held, pops the lowest bubble; beat level wins the level.
		[Fact]
		public void TheCheatButtonsPopTheLowestBubbleAndBeatTheLevel()
		{
			using var game = new GameRun();
			string output = game.Play(FirstLevelFromTheTutorial.Concat(new[]
			{
				"wait 4", "tap continueButton", "wait 1", "screen", "press 1020 60", "wait 0.05", "release", "wait 1", "screen",
				"tap beatLevelButton", "wait 1", "screen", "quit",
			}).ToArray());

			string before = Screen(output, 1), skipped = Screen(output, 2);
			Assert.Contains("beatLevelButton (0, 0) [tap]", before);
			Assert.Equal(72, Regex.Matches(before, @"^Bubble\w+ ", RegexOptions.Multiline).Count);
			Assert.Equal(71, Regex.Matches(skipped, @"^Bubble\w+ ", RegexOptions.Multiline).Count);
			Assert.Equal(3, Regex.Matches(skipped, @"^Bubble\w+ \(\d+, 779\)", RegexOptions.Multiline).Count);
			Assert.Equal("8", Text(skipped, "shotsLeftLabel"));

			Assert.Equal("Objective complete!", Text(Screen(output, 3), "objectiveCompleteLabel"));
		}

		[Fact]
		public void ALevelShowsItsOverviewThenTheObjectiveAndThePauseDialogContinuesRestartsOrQuitsIt()
		{
			using var game = new GameRun();
			string output = game.Play(FirstLevelFromTheTutorial.Concat(new[]
			{
				"wait 1", "screen",
				// A tap ends the overview at once; it fires nothing.
				"press 540 960", "release", "wait 0.5", "screen", "wait 1", "tap continueButton", "wait 1",
				// The dialog takes the presses on the screen.
				"tap pauseButton", "wait 1", "screen", "press 540 600", "move 240 779", "release", "wait 1", "tap continueButton", "wait 1",
				"press 540 600", "move 240 779", "release", "wait 2", "screen",
				// Going to the background pauses as the pause button does.
				"background", "wait 1", "tap restartButton", "wait 6", "screen",
				"tap continueButton", "wait 1", "tap pauseButton", "wait 1", "tap quitButton", "wait 5", "screen", "quit",
			}).ToArray());

			Assert.Contains("Loading level: hinges_1, nodePath: 001-001-001, tier: 1", output);
			Assert.Equal("Tap to speed up", Text(Screen(output, 1), "tapToSpeedUpLabel"));
			string objective = Screen(output, 2);
			Assert.Null(Text(objective, "tapToSpeedUpLabel"));
			Assert.Equal("Free the golden hinges:", Text(objective, "objectiveTopLabel"));
			Assert.Equal("2", Text(objective, "objectiveBottomLabel"));
			Assert.Equal("8", Text(objective, "shotsLeftLabel"));
			Assert.Equal("0/2", Text(objective, "progressLabel"));
			Assert.StartsWith("Bubble", At(objective, 540, 220));
			Assert.StartsWith("Bubble", At(objective, 380, 130));
			Assert.StartsWith("Bubble", At(objective, 190, 866));
			// The level's 70 bubbles and the cannon's two.
			Assert.Equal(72, Regex.Matches(objective, @"^Bubble\w+ ", RegexOptions.Multiline).Count);
			Assert.Equal(4, Regex.Matches(objective, @"^GoldenHinge\S* ", RegexOptions.Multiline).Count);

			string paused = Screen(output, 3);
			Assert.Equal("Free the golden hinges: 2", Text(paused, "objectiveText"));
			Assert.Contains("restartButton", paused);

			// Continued: a shot into the left pocket flies and frees a golden hinge.
			string continued = Screen(output, 4);
			Assert.Null(Text(continued, "objectiveText"));
			Assert.Equal("1/2", Text(continued, "progressLabel"));
			Assert.Equal("7", Text(continued, "shotsLeftLabel"));

			// Restarted: the level again from its start, for a life.
			string restarted = Screen(output, 5);
			Assert.Equal(2, Regex.Matches(output, "Loading level: hinges_1").Count);
			Assert.Equal("8", Text(restarted, "shotsLeftLabel"));
			Assert.Equal("0/2", Text(restarted, "progressLabel"));

			// Quit: the city, the level not beaten.
			string city = Screen(output, 6);
			Assert.Contains("Leave Gameplay: GoToCity", output);
			Assert.StartsWith("4", Text(city, "livesLabel"));
			Assert.DoesNotContain("001-001-001", game.Saved("user_progress"));
			Assert.DoesNotContain("[Exception]", output);
			Assert.DoesNotContain("[Error]", output);
		}

		// Four shots at points of a row under the curtain of hinges_3, each left to land.
		static string[] CurtainShots(int x1, int x2, int x3, int x4, int y)
		{
			return new[] { x1, x2, x3, x4 }.SelectMany(x => new[] { "press 540 600", "move " + x + " " + y, "release", "wait 1" }).ToArray();
		}

		// The common resource shown on the resource bar (none shows as 0).
		static int Resource(string screen)
		{
			var match = Regex.Match(screen, "^label \\(0, 0\\) \"(\\d+)\"", RegexOptions.Multiline);
			return match.Success ? int.Parse(match.Groups[1].Value) : 0;
		}
	}
}
