// Stands in for the Unity player's host loop: the example and tests drive frames, input and scenes through it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EngineHost
{
	public static List<string> Calls = new List<string>();

	public static List<string> LoadedScenes
	{
		get { return World.LoadedScenes; }
	}

	public static int FrameCount;

	public static void Record(string call)
	{
		Calls.Add(call);
	}

	public static void Reset(string prefsPath = null, int seed = 1)
	{
		World.Clear();
		Calls.Clear();
		FrameCount = 0;
		Time.time = 0;
		Input.Held.Clear();
		Input.Down.Clear();
		Input.Up.Clear();
		Input.Clicks.Clear();
		Input.Axes.Clear();
		UnityEngine.Random.InitState(seed);
		PlayerPrefs.Path = prefsPath;
		PlayerPrefs.Reload();
	}

	public static void RegisterScene(string name, Action build)
	{
		World.Scenes[name] = build;
	}

	public static void LoadScene(string name)
	{
		World.LoadNow(name);
	}

	public static void Prefab(GameObject go)
	{
		go.isAsset = true;
		World.GameObjects.Remove(go);
		foreach (Transform child in go.transform) Prefab(child.gameObject);
	}

	public static void Frame()
	{
		World.Frame();
		Input.EndFrame();
		Time.time += Time.deltaTime;
		FrameCount++;
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Frame();
	}

	public static void Press(string key)
	{
		Input.Held.Add(key);
		Input.Down.Add(key);
	}

	public static void Release(string key)
	{
		if (Input.Held.Remove(key)) Input.Up.Add(key);
	}

	public static void Click(int button)
	{
		Press("mouse " + button);
		Input.Clicks.Add("mouse " + button);
	}

	public static void SetAxis(string name, float value)
	{
		Input.Axes[name] = value;
	}

	public static GameObject[] Objects()
	{
		return World.GameObjects.ToArray();
	}
}
