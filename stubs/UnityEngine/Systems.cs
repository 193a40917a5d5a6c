// Stands in for Unity's static services: time, input, player prefs, scenes, physics rays, screen and platform calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		/// <summary>
		/// The frame time is a fixed 1/30 second here, not a measured time as in Unity.
		/// </summary>
		public static float deltaTime = 1 / 30f;
	}

	public enum KeyCode { Escape, M, Space, UpArrow, DownArrow }

	public static class Input
	{
		internal static HashSet<string> Held = new HashSet<string>(), Down = new HashSet<string>(), Up = new HashSet<string>();
		internal static HashSet<string> Clicks = new HashSet<string>();
		internal static Dictionary<string, float> Axes = new Dictionary<string, float>();

		static string Name(KeyCode key)
		{
			switch (key)
			{
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				default: return key.ToString().ToLowerInvariant();
			}
		}

		/// <summary>
		/// An unknown key name just gives false here, whereas Unity throws an ArgumentException for
		/// a name it does not know.
		/// </summary>
		public static bool GetKey(string name) { return Held.Contains(name); }
		public static bool GetKeyDown(string name) { return Down.Contains(name); }
		public static bool GetKeyUp(string name) { return Up.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
		public static bool GetMouseButton(int button) { return Held.Contains("mouse " + button); }
		public static bool GetMouseButtonDown(int button) { return Down.Contains("mouse " + button); }

		static float Pair(string plus1, string plus2, string minus1, string minus2)
		{
			return (GetKey(plus1) || GetKey(plus2) ? 1 : 0) - (GetKey(minus1) || GetKey(minus2) ? 1 : 0);
		}

		/// <summary>
		/// The Horizontal and Vertical axes jump straight to -1, 0 or 1 here, with none of the
		/// smoothing that Unity's default input settings apply.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			if (Axes.TryGetValue(axisName, out float v)) return v;
			switch (axisName)
			{
				case "Horizontal": return Pair("right", "d", "left", "a");
				case "Vertical": return Pair("up", "w", "down", "s");
				case "Jump": return GetKey("space") ? 1 : 0;
				case "Fire1": return GetMouseButton(0) ? 1 : 0;
				default: return 0;
			}
		}

		internal static void EndFrame()
		{
			Down.Clear();
			Up.Clear();
			foreach (string c in Clicks)
			{
				Held.Remove(c);
				Up.Add(c);
			}
			Clicks.Clear();
		}
	}

	public static class PlayerPrefs
	{
		internal static string Path;
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (Path != null && File.Exists(Path))
				foreach (string line in File.ReadAllLines(Path))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					string s = string.Join("\t", p.Skip(2));
					values[p[0]] = p[1] == "i" ? int.Parse(s, CultureInfo.InvariantCulture) : p[1] == "f" ? float.Parse(s, CultureInfo.InvariantCulture) : (object)s;
				}
				return values;
			}
		}

		internal static void Reload()
		{
			values = null;
		}

		public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			if (Path == null) return;
			File.WriteAllLines(Path, Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public static class Application
	{
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
		public static int targetFrameRate = -1;

		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			World.PendingLoads.Add(new KeyValuePair<string, AsyncOperation>(levelName, op));
			return op;
		}

		public static void LoadLevelAdditive(string levelName)
		{
			LoadLevelAdditiveAsync(levelName);
		}

		/// <summary>
		/// The URL is only recorded with EngineHost here, not opened as Unity would; Quit below is
		/// recorded the same way and does not end the program.
		/// </summary>
		public static void OpenURL(string url)
		{
			EngineHost.Record("OpenURL:" + url);
		}

		public static void Quit()
		{
			EngineHost.Record("Quit");
		}
	}

	public static class Screen
	{
		public static int width = 1024, height = 768, sleepTimeout;
		public static bool fullScreen, showCursor = true;

		public static void SetResolution(int w, int h, bool full)
		{
			width = w;
			height = h;
			fullScreen = full;
		}
	}

	public static class QualitySettings
	{
		/// <summary>
		/// The body is empty, so the quality level never changes here, unlike in Unity.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color fogColor;
		public static float fogEndDistance = 300;
	}

	public static class SystemInfo
	{
		public static bool supportsGyroscope;
	}

	public static class Resources
	{
		/// <summary>
		/// The operation returned here is already done and nothing is unloaded, unlike Unity, which
		/// unloads unused assets in the background.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { isDone = true };
		}
	}

	public static class StaticBatchingUtility
	{
		public static void Combine(GameObject staticBatchRoot)
		{
			EngineHost.Record("StaticBatchingUtility.Combine:" + staticBatchRoot.name);
		}
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;

		public Transform transform
		{
			get { return collider == null ? null : collider.transform; }
		}

		public Rigidbody rigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
				return null;
			}
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Component c in World.Components)
			{
				if (!(c is Collider col) || !col.enabled || col.destroyed || col.gameObject.isAsset || !col.gameObject.activeInHierarchy) continue;
				if ((layerMask & (1 << col.gameObject.layer)) == 0) continue;
				// Each collider is hit-tested as an axis-aligned box of size centred on its world
				// position, ignoring rotation, scale and the collider's real shape, unlike Unity's
				// physics.
				Vector3 min = col.transform.position - col.size * 0.5f, max = min + col.size;
				float tmin = 0, tmax = best;
				Vector3 n = Vector3.zero;
				bool hit = true;
				for (int axis = 0; axis < 3 && hit; axis++)
				{
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
					float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
					float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
					if (Math.Abs(v) < 1e-8f)
					{
						if (o < lo || o > hi) hit = false;
						continue;
					}
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					if (t1 > tmin)
					{
						tmin = t1;
						n = Vector3.zero;
						if (axis == 0) n.x = -Math.Sign(v); else if (axis == 1) n.y = -Math.Sign(v); else n.z = -Math.Sign(v);
					}
					tmax = Math.Min(tmax, t2);
					if (tmin > tmax) hit = false;
				}
				if (!hit || n == Vector3.zero || tmin > best) continue;
				best = tmin;
				found = true;
				hitInfo = new RaycastHit { point = origin + d * tmin, normal = n, distance = tmin, collider = col };
			}
			return found;
		}
	}

	public class AndroidJavaObject
	{
		internal string name;

		public void CallStatic(string methodName)
		{
			EngineHost.Record("CallStatic:" + methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			name = className;
		}

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
		{
			return new T { name = name + "." + fieldName };
		}
	}
}
