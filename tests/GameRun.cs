using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start program does: a fresh data folder, the project's singletons and
/// events cleared, the scenes registered, Init loaded and (unless toMenu is false) run until the menu is up.
/// </summary>
public static class GameRun
{
	/// <summary>A closed port here: every WWW request fails at once, the code's offline path.</summary>
	public const string Offline = "http://127.0.0.1:9";

	public static void Start(string server = Offline, bool keepData = false, bool toMenu = true) {
		Host.Echo = false;
		Host.Reset();
		if (!keepData) Host.PersistentDataPath = Path.Combine(Path.GetTempPath(), "truck-tests-" + Guid.NewGuid().ToString("N"));
		UnityEditor.AssetDatabase.ProjectPath = Path.Combine(Host.PersistentDataPath, "Project");
		foreach (Assembly a in new[] { typeof(GameController).Assembly, typeof(Host).Assembly })
			foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters))
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly && (f.Name == "_instance" || typeof(Delegate).IsAssignableFrom(f.FieldType))) f.SetValue(null, null);
		MGAdsNetworkObject.networks = null;
		Host.WWWRedirect = server;
		Scenes.Register();
		Host.LoadScene("Init");
		if (!toMenu) return;
		Host.Run(2);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	public static void Run(params string[] commands) {
		foreach (string c in commands) Commands.Run(c);
	}

	public static GameObject Find(string name) { return Commands.Find(name); }

	public static bool Active(string name) { return Commands.Find(name) != null; }

	public static string Text(string name) { return Commands.Find(name).GetComponent<UILabel>().text; }

	public static bool Logged(string text) { return Host.LogLines.Any(l => l.Contains(text)); }

	/// <summary>From the menu into level 1 of the Normal mode of the current truck, ready to drive.</summary>
	public static void IntoLevel() {
		Run("click Play", "wait 0.5", "click ModeNormal", "wait 0.5", "click LevelsGrid/Level_1", "wait 1.5");
		Assert.Equal("Game", Application.loadedLevelName);
	}

	/// <summary>Starts driving, passes both checkpoints and the mid checkpoint, parks and waits.</summary>
	public static void Win() {
		Run("press Throttle", "release Throttle", "trigger Checkpoint_1 Truck_1", "trigger Checkpoint_2 Truck_1",
			"trigger MidCheckpoint Truck_1", "trigger Finish Truck_1", "wait 4");
	}

	public static GameController.status Status { get { return GameController.getInstance().getStatus(); } }
}
