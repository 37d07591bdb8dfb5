using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.RegularExpressions;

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
		// and of the progress (UserInventory and UserProgress as JSON; null leaves that one out).
		public void SeedPlayer(string inventoryJson, string progressJson)
		{
			var prefs = new Dictionary<string, object>();
			if (inventoryJson != null)
				prefs["PPBACKUP_user_inventory"] = JsonSerializer.Serialize(new { formatVersion = 1, data = inventoryJson });
			if (progressJson != null)
				prefs["PPBACKUP_user_progress"] = JsonSerializer.Serialize(new { formatVersion = 1, data = progressJson });
			File.WriteAllText(DataFile("PlayerPrefs.json"), JsonSerializer.Serialize(prefs));
		}

		public string DataFile(string name)
		{
			return Path.Combine(DataPath, name);
		}

		public void Dispose()
		{
			Directory.Delete(DataPath, true);
			if (_programPath != AppContext.BaseDirectory)
				Directory.Delete(_programPath, true);
		}

		// What the Nth "screen" command printed (from 1).
		public static string Screen(string output, int n)
		{
			string block = output.Split("> screen\n")[n];
			int end = block.IndexOf("\n> ");
			return end < 0 ? block : block.Substring(0, end + 1);
		}

		// The name of the object drawn at a screen position (a bubble's carries its colour), or null.
		public static string At(string screen, int x, int y)
		{
			var match = Regex.Match(screen, "^(\\S+) \\(" + x + ", " + y + "\\)", RegexOptions.Multiline);
			return match.Success ? match.Groups[1].Value : null;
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
}
