using System;
using UnityEngine;

/// <summary>
/// The start: registers the scenes, builds the splash scene as the engine loads the first scene,
/// then runs the loop at 60 frames a second of game time while it reads keys from standard input.
/// Each line names a KeyCode and may add the seconds to hold it (default 0.5); an empty line only
/// waits 0.5 s. The end of input or Application.Quit ends the program.
/// With the argument --editor, Application.isEditor answers true.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// With --editor the game runs as in the editor: its debug settings apply.
		EngineHost.IsEditor = Array.IndexOf(args, "--editor") >= 0;
		Scenes.RegisterAll();
		EngineHost.LoadScene(Scenes.Splash);
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null) {
			var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			float seconds = parts.Length > 1 && float.TryParse(parts[1], System.Globalization.NumberStyles.Float,
				System.Globalization.CultureInfo.InvariantCulture, out var s) ? s : 0.5f;
			if (parts.Length == 0) {
				EngineHost.Run(0.5f);
			} else if (Enum.TryParse(parts[0], true, out KeyCode key)) {
				EngineHost.Hold(key, seconds);
			} else {
				Console.WriteLine("Unknown key: " + parts[0]);
			}
		}
		EngineHost.Quit();
	}
}
