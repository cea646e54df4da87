// The start: plays the engine's part. It registers the scenes and assets, loads "Init" as the
// engine would, runs frames until the menu is up, then takes one command a line on standard input
// (see Commands) and saves PlayerPrefs when it ends.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args) {
		Scenes.Register();
		Host.LoadScene("Init");
		Host.Run(2);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			if (!Commands.Run(line)) break;
		}
		PlayerPrefs.Save();
		return 0;
	}
}
