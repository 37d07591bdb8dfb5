using System;
using System.Diagnostics;
using System.IO;

namespace Game.Tests
{
	// Starts the game as `dotnet run --project host` does, with its own data folder, feeds it host commands on standard
	// input and returns what it printed.
	public sealed class GameRun : IDisposable
	{
		public readonly string DataPath = Path.Combine(Path.GetTempPath(), "spiritbubbles-test-" + Guid.NewGuid().ToString("N"));

		public GameRun()
		{
			Directory.CreateDirectory(DataPath);
		}

		public string Play(params string[] commands)
		{
			var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
				WorkingDirectory = AppContext.BaseDirectory,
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

		public string DataFile(string name)
		{
			return Path.Combine(DataPath, name);
		}

		public void Dispose()
		{
			Directory.Delete(DataPath, true);
		}
	}
}
