// The start: registers the scenes and prefabs, loads Start, then reads one command a line from
// standard input, runs frames and prints what `show` and `objects` ask for.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	const string Help = "commands: wait S | click X Y | type TEXT | key NAME | touch X Y [S] | hold X Y | release | show | objects | quit";

	public static int Main()
	{
		Scenes.Register();
		Engine.LoadLevel("Start");
		Console.WriteLine("Scene Start loaded. " + Help);
		string line;
		// The loop ends on `quit` or when standard input closes, as ReadLine then returns null.
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try
			{
				// Run returns false for an unknown first word. That, a missing word, a number that
				// does not parse or an unknown key name each print the help and keep the loop
				// going.
				if (!Run(words, line.Trim())) Console.WriteLine(Help);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine(Help); }
			// Printed after every non-blank line, including one that only showed the help.
			Console.WriteLine("[{0:0.00}s, {1}]", Time.time, Application.loadedLevelName);
		}
		return 0;
	}

	/// <summary>
	/// Invariant culture, so "0.5" reads as a half whatever the machine's locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static bool Run(string[] words, string line)
	{
		switch (words[0])
		{
			case "wait": Engine.Run(Number(words[1])); return true;
			case "click": Engine.Click(Number(words[1]), Number(words[2])); return true;
			// Takes everything after the first space of the trimmed line, inner spaces kept: "type
			// hi  there" passes "hi  there".
			case "type": Engine.Type(line.Substring(line.IndexOf(' ') + 1)); return true;
			case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); return true;
			// The seconds are optional and default to 0.
			case "touch": Engine.Touch(Number(words[1]), Number(words[2]), words.Length > 3 ? Number(words[3]) : 0); return true;
			case "hold": Engine.Hold(Number(words[1]), Number(words[2])); return true;
			case "release": Engine.Release(); return true;
			case "show": Console.Write(Engine.Show()); return true;
			case "objects": Console.Write(Engine.Objects()); return true;
			case "quit": Engine.quitRequested = true; return true;
			default: return false;
		}
	}
}
