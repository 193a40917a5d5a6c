// The example: does the engine's part, plays the game from its loading screen and takes commands from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		// Reset runs first: it clears the world, input, time and recorded calls, seeds Random with
		// 1 and loads prefs from game.prefs in the working directory, so the scenes built next
		// start from a known state.
		EngineHost.Reset(Path.Combine(Directory.GetCurrentDirectory(), "game.prefs"));
		Scene.Start();
		// Runs at most 2000 frames and stops on the first frame where MenuUp is true; the count
		// printed next is how many frames ran.
		for (int i = 0; i < 2000 && !MenuUp(); i++) EngineHost.Frame();
		Console.WriteLine(MenuUp() ? "menu is up after " + EngineHost.FrameCount + " frames" : "menu did not come up");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A blank line, or one whose first word starts with #, is skipped.
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			// A failing command prints an error and the loop goes on; with TRACE set the whole
			// exception is shown, otherwise the inner exception's message where there is one.
			try { Run(w); }
			catch (Exception e) { Console.WriteLine("error: " + (Environment.GetEnvironmentVariable("TRACE") != null ? e.ToString() : (e.InnerException ?? e).Message)); }
			// Input stops as soon as any script has recorded a Quit call.
			if (EngineHost.Calls.Contains("Quit")) break;
		}
		PlayerPrefs.Save();
		Console.WriteLine("scenes loaded: " + string.Join(", ", EngineHost.LoadedScenes));
		Console.WriteLine("Sungas: " + PlayerPrefs.GetInt("SungaAmount") + "  XP: " + PlayerPrefs.GetInt("XPBarNoAmount") + "  health: " + PlayerPrefs.GetInt("HealthBarNoAmount"));
		Quest quest = Find("Quest")?.GetComponent<Quest>();
		if (quest != null) Console.WriteLine("quest: " + quest.AnimalQuestTitleLabel.text + " / " + quest.AnimalNameLabel.text);
		return 0;
	}

	public static bool MenuUp()
	{
		GameObject menu = Find("MenuMainLoop");
		MenuMainLoop m = menu == null ? null : menu.GetComponent<MenuMainLoop>();
		// The menu counts as up only on the menu screen, with ScrollIntoMenu and ScrollOpen both
		// false and the desktop play button active.
		return m != null && m.MenuScreen && !m.ScrollIntoMenu && !m.ScrollOpen && m.DesktopPlayButtonObj.activeSelf;
	}

	public static GameObject Find(string name)
	{
		return EngineHost.Objects().FirstOrDefault(g => g.name == name);
	}

	static object Value(string text)
	{
		// Parsed with the invariant culture, first as int, then as float, otherwise kept as text:
		// 3 gives int 3, 0.5 gives float 0.5, and Raptor stays a string.
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return text;
	}

	static void Run(string[] w)
	{
		switch (w[0])
		{
			case "frames": EngineHost.Frames(int.Parse(w[1])); break;
			case "press": EngineHost.Press(w[1]); EngineHost.Frame(); break;
			case "release": EngineHost.Release(w[1]); EngineHost.Frame(); break;
			case "mouse": EngineHost.Click(int.Parse(w[1])); EngineHost.Frame(); break;
			// Every word between the command and the last one forms the axis name, so axis Mouse X
			// 0.5 sets Mouse X to 0.5; no frame is run.
			case "axis": EngineHost.SetAxis(string.Join(" ", w[1..^1]), float.Parse(w[^1], CultureInfo.InvariantCulture)); break;
			case "click":
				// A fourth word goes through Value and is passed as the message argument; no frame
				// is run.
				if (w.Length > 3) Find(w[1]).SendMessage(w[2], Value(w[3]));
				else Find(w[1]).SendMessage(w[2]);
				break;
			// For example, get Quest AnimalQuestAwardMin.3 walks into the Quest script's array and
			// prints element 3.
			case "get": Console.WriteLine(w[1] + "." + w[2] + " = " + Format(Walk(Script(w[1]), w[2].Split('.'), null))); break;
			case "put": Walk(Script(w[1]), w[2].Split('.'), w[3]); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	static object Script(string name)
	{
		GameObject go = Find(name);
		if (go == null) throw new Exception("no object " + name);
		// Get and put act on the object's first MonoBehaviour, or on the GameObject itself when it
		// has none.
		return go.GetComponent(typeof(MonoBehaviour)) ?? (object)go;
	}

	// Follows a dotted path of public fields and properties; with a value, sets the last one.
	static object Walk(object target, string[] path, string value)
	{
		for (int i = 0; i < path.Length; i++)
		{
			// On an array, the path segment is an element index, as in MapArea.1.
			if (target is Array array)
			{
				target = array.GetValue(int.Parse(path[i]));
				continue;
			}
			Type t = target.GetType();
			FieldInfo f = t.GetField(path[i]);
			PropertyInfo p = f == null ? t.GetProperty(path[i]) : null;
			if (f == null && p == null) throw new Exception("no field " + path[i]);
			Type type = f != null ? f.FieldType : p.PropertyType;
			if (value != null && i == path.Length - 1)
			{
				// A Vector3 is written as x,y,z; any other value goes through Convert.ChangeType,
				// which throws when the text does not suit the member's type.
				object v = type == typeof(Vector3) ? Vector(value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
				if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
				return v;
			}
			target = f != null ? f.GetValue(target) : p.GetValue(target);
		}
		return target;
	}

	static Vector3 Vector(string text)
	{
		float[] xyz = text.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
		return new Vector3(xyz[0], xyz[1], xyz[2]);
	}

	static string Format(object v)
	{
		// Array elements are joined by commas.
		return v is Array a ? string.Join(", ", a.Cast<object>()) : Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
