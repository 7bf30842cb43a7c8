// The host's console: runs the game in frames of a fixed delta and plays it on commands read from standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// The save folder comes from GAME_SAVE_DIR when set and non-empty, else a folder under the
		// user's profile.
		string save = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
		if (string.IsNullOrEmpty(save))
			save = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "book-duel-save");
		Game.Setup(save);
		// Two fixed-delta frames run before the first screen is printed.
		Game.Frames(2);
		Console.WriteLine(Game.Screen());

		string line;
		while (!UnityHost.QuitRequested && null != (line = Console.ReadLine()))
		{
			string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped without being echoed.
			if (0 == a.Length || a[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + string.Join(" ", a));
			string verb = a[0].ToLowerInvariant(), arg = 1 < a.Length ? a[1] : "";
			bool ok = true;
			try
			{
				switch (verb)
				{
					case "click": ok = Game.Click(arg); break;
					// A third word of "on" sets the toggle on and any other word sets it off; with
					// no third word it flips.
					case "toggle": ok = Game.Toggle(arg, 2 < a.Length ? a[2] == "on" : (bool?)null); break;
					case "key": Game.Key(Enum.Parse<KeyCode>(arg, true)); break;
					case "drag": ok = Game.Drag(arg, Num(a[2]), Num(a[3])); break;
					case "wait": Game.Wait(Num(arg)); break;
					case "screen": break;
					// Import prints its report and, like the usage line, skips the frames and
					// screen print.
					case "import": Console.WriteLine(Game.Import()); continue;
					case "quit": return;
					default: Console.WriteLine("commands: click NAME, toggle NAME [on|off], key KEY, drag NAME DX DY, wait SECONDS, screen, import, quit"); continue;
				}
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
			{
				// An unknown key name raises ArgumentException, a bad number FormatException and a
				// missing drag argument IndexOutOfRangeException; other exceptions are not caught.
				Console.WriteLine("bad command: " + e.Message);
				continue;
			}
			if (!ok)
				Console.WriteLine($"no active, usable '{arg}'");
			// Wait has already run its frames, and screen only reprints, so only the other
			// commands advance two frames.
			if (verb != "wait" && verb != "screen")
				Game.Frames(2);
			if (UnityHost.QuitRequested)
				break;
			Console.WriteLine(Game.Screen());
		}
		if (UnityHost.QuitRequested)
			Console.WriteLine("(the game quit)");
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same under any locale.
	/// </summary>
	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
