// Starts the game the way the example does, for the job tests: one static engine world, so no test runs in parallel.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
	// A fresh world, random seed and PlayerPrefs, with the loading scene built and run until the menu is up.
	public static void StartAtMenu(int seed = 1)
	{
		string prefs = Path.Combine(Path.GetTempPath(), "game-tests.prefs");
		File.Delete(prefs);
		EngineHost.Reset(prefs, seed);
		Scene.Start();
		for (int i = 0; i < 2000 && !Program.MenuUp(); i++) EngineHost.Frame();
		Assert.True(Program.MenuUp());
	}

	// From the menu, Play as its button sends it, then frames until the quest of the new session is up.
	public static void StartGame(int seed = 1)
	{
		StartAtMenu(seed);
		Find("MenuMainLoop").SendMessage("PlayClicked");
		EngineHost.Frames(300);
	}

	public static GameObject Find(string name)
	{
		return Program.Find(name);
	}

	public static T Get<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}
}
