using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Alsanor.Services.Core.Storage;
using Xunit;

namespace Game.Tests
{
	// Starts the game as `dotnet run --project host` does, with its own data folder, feeds it host commands on standard
	// input and returns what it printed.
	public sealed class GameRun : IDisposable
	{
		public readonly string DataPath = NewFolder("data");
		string _programPath = AppContext.BaseDirectory;

		public string Play(params string[] commands)
		{
			var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(_programPath, "Host.dll") + "\"")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
				WorkingDirectory = _programPath,
			};
			start.Environment["GAME_DATA_PATH"] = DataPath;
			using var process = Process.Start(start);
			var error = process.StandardError.ReadToEndAsync();
			var output = process.StandardOutput.ReadToEndAsync();
			foreach (var command in commands)
				process.StandardInput.WriteLine(command);
			process.StandardInput.Close();
			if (!process.WaitForExit(120000))
			{
				process.Kill(true);
				throw new TimeoutException("the game did not finish: " + output.Result);
			}
			return output.Result + error.Result;
		}

		// The game's shipped data as this run sees it: the first call makes a private copy of the program to change.
		public string Asset(string relativePath)
		{
			if (_programPath == AppContext.BaseDirectory)
			{
				_programPath = NewFolder("program");
				Copy(AppContext.BaseDirectory, _programPath);
			}
			return Path.Combine(_programPath, "Assets", relativePath);
		}

		// A saved player, as the game reads it when the signed files are absent: the PlayerPrefs backup of the inventory
		// and of the progress (UserInventory and UserProgress as JSON; null leaves that one out), signed as the game signs it.
		public void SeedPlayer(string inventoryJson, string progressJson)
		{
			var prefs = new Dictionary<string, object>();
			if (inventoryJson != null)
				prefs["PPBACKUP_user_inventory"] = JsonSerializer.Serialize(new { formatVersion = 1, data = Signed(inventoryJson) });
			if (progressJson != null)
				prefs["PPBACKUP_user_progress"] = JsonSerializer.Serialize(new { formatVersion = 1, data = Signed(progressJson) });
			File.WriteAllText(DataFile("PlayerPrefs.json"), JsonSerializer.Serialize(prefs));
		}

		// A version 1 payload with the signature line that the game's local storage puts before it.
		public static string Signed(string json)
		{
			return new SbsSignedStorage(null, "LOCAL_STORAGE_SIGNING_KEY_PLACEHOLDER").Signed(json, 1);
		}

		public string DataFile(string name)
		{
			return Path.Combine(DataPath, name);
		}

		// A file of the data folder as the game saved it; of the signed user data (user_progress, user_inventory) the JSON,
		// whose signed text the PlayerPrefs backup must match, without the "Count" that LitJSON writes beside a collection's
		// resources.
		public string Saved(string name)
		{
			if (!name.StartsWith("user_"))
				return File.ReadAllText(DataFile(name));
			string json = File.ReadAllLines(DataFile(name))[2];
			using var prefs = JsonDocument.Parse(File.ReadAllText(DataFile("PlayerPrefs.json")));
			using var backup = JsonDocument.Parse(prefs.RootElement.GetProperty("PPBACKUP_" + name).GetString());
			Assert.Equal(Signed(json), backup.RootElement.GetProperty("data").GetString());
			return Regex.Replace(json, "\"Count\":\\d+,", "");
		}

		public void Dispose()
		{
			Directory.Delete(DataPath, true);
			if (_programPath != AppContext.BaseDirectory)
				Directory.Delete(_programPath, true);
		}

		// What each "screen" command printed, in order.
		public static List<string> Screens(string output)
		{
			return Regex.Split(output, "^> ", RegexOptions.Multiline).Where(part => part.StartsWith("screen\n")).Select(part => part.Substring(7)).ToList();
		}

		// What the Nth "screen" command printed (from 1).
		public static string Screen(string output, int n)
		{
			return Screens(output)[n - 1];
		}

		// The name of the object drawn at a screen position (a bubble's carries its colour), or null.
		public static string At(string screen, int x, int y)
		{
			var match = Regex.Match(screen, "^(\\S+) \\(" + x + ", " + y + "\\)", RegexOptions.Multiline);
			return match.Success ? match.Groups[1].Value : null;
		}

		// The height on the screen of the first object of that name.
		public static int Y(string screen, string name)
		{
			return int.Parse(Regex.Match(screen, "^" + Regex.Escape(name) + " \\(-?\\d+, (-?\\d+)\\)", RegexOptions.Multiline).Groups[1].Value);
		}

		// The text of the first object of that name, or null.
		public static string Text(string screen, string name)
		{
			var match = Regex.Match(screen, "^" + Regex.Escape(name) + " \\(-?\\d+, -?\\d+\\)(?: \\[tap\\])? \"(.*)\"$", RegexOptions.Multiline);
			return match.Success ? match.Groups[1].Value : null;
		}

		static string NewFolder(string kind)
		{
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "spiritbubbles-test-" + kind + "-" + Guid.NewGuid().ToString("N"))).FullName;
		}

		static void Copy(string from, string to)
		{
			foreach (var directory in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
				Directory.CreateDirectory(Path.Combine(to, Path.GetRelativePath(from, directory)));
			foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
				File.Copy(file, Path.Combine(to, Path.GetRelativePath(from, file)));
		}
	}

	// Seeds: an inventory and a progress as the game writes them (LitJSON writes dates in the invariant culture).
	public static class Seeds
	{
		public const string AllFeatures = "1,2,3,4,5,6,7,8,9,10,11";

		// Coins, lives (the next one due at nextLife, by default not for years) and boosts.
		public static string Inventory(int coins = 500, int lives = 5, int fireballs = 0, int bombRushes = 0, DateTime? nextLife = null)
		{
			return "{\"coins\":" + coins + ",\"removeHingeBoostAmount\":0,\"fireballBoostAmount\":" + fireballs + ",\"bombRushBoostAmount\":" + bombRushes
				+ ",\"livesModel\":{\"nextIncrementTime\":\"" + (nextLife ?? new DateTime(2100, 1, 1)).ToString(CultureInfo.InvariantCulture)
				+ "\",\"lives\":" + lives + "}}";
		}

		// City 1 with levels 1..beaten beaten at tier (the last at lastTier), or the levelsProgress entries given; the
		// buildings given (buildingsProgress entries), the resources gathered, and the tutorial features unlocked.
		public static string Progress(int beaten = 0, string buildings = "", int common = 0, int rare = 0, int epic = 0, int? lastTier = null,
			string features = AllFeatures, int tier = 3, string levels = null)
		{
			levels ??= string.Join(",", Enumerable.Range(1, beaten).Select(level => Level(level, level == beaten ? lastTier ?? tier : tier, 100)));
			var resources = new[] { common, rare, epic }.Select((amount, type) => (amount, type)).Where(resource => resource.amount > 0)
				.Select(resource => "{\"type\":" + resource.type + ",\"amount\":" + resource.amount + "}").ToList();
			return "{\"citiesOpen\":1,\"currentCity\":1,\"cityProgresses\":{\"1\":{\"levelsProgress\":{" + levels + "},\"buildingsProgress\":{"
				+ buildings + "},\"gatheredResources\":{\"_resourceCollections\":{" + (resources.Count > 0 ? "\"device\":{\"resources\":["
				+ string.Join(",", resources) + "]}" : "") + "}}}},\"tutorialsProgress\":{\"unlockedFeatures\":[" + features + "]}}";
		}

		// A levelsProgress entry.
		public static string Level(int level, int tier, int highscore)
		{
			return "\"001-001-" + level.ToString("000") + "\":{\"highestBeatenTier\":" + tier + ",\"highscore\":" + highscore + "}";
		}

		// A built building's buildingsProgress entry at that level.
		public static string Built(int level, string factoryProgress = "null")
		{
			return "\"001-001-" + level.ToString("000") + "\":{\"factoryProgress\":" + factoryProgress
				+ ",\"resourcesSpent\":{\"resources\":[]},\"resourcesEarned\":{\"resources\":[]}}";
		}
	}
}
