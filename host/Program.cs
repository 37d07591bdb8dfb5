using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;

// The start: it does what the Unity player does. It registers the scenes' roots, loads "Application" and runs the
// frames; it reads commands from standard input, one per line, and the game's logs go to standard output.
static class Program
{
	static void Main()
	{
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene("Application");
		var commands = new Commands();
		if (Console.IsInputRedirected)
		{
			// Piped commands run in order; the clock moves only through them, so a script always sees the same frames.
			string line;
			while (!Application.quitRequested && (line = Console.ReadLine()) != null)
			{
				if (!commands.Run(line))
					break;
			}
			return;
		}
		// At a terminal the frames run in real time while the commands come in.
		var lines = new BlockingCollection<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
		while (!Application.quitRequested && !lines.IsCompleted)
		{
			if (lines.TryTake(out string line, TimeSpan.FromSeconds(Player.frameTime)))
			{
				if (!commands.Run(line))
					break;
			}
			else
			{
				Player.Frame();
			}
		}
	}
}
