// Stands in for Unity's player loop: script messages, coroutines, instantiation, destruction and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs a simplified frame over shared static lists. Behaviours are woken and started, then
	/// FixedUpdate and Update run, coroutines step, LateUpdate and engine updates follow, and due
	/// destroys and queued scene loads finish last. Instantiate clones a tree and remaps references
	/// inside it.
	/// </summary>
	internal static class World
	{
		internal static List<GameObject> GameObjects = new List<GameObject>();
		internal static List<Component> Components = new List<Component>();
		internal static List<Coroutine> Coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> PendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static List<KeyValuePair<string, AsyncOperation>> PendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
		internal static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static List<string> LoadedScenes = new List<string>();
		internal static int Building;
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static void Clear()
		{
			foreach (Component c in Components.ToArray())
			if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Message(mb, "OnDisable");
			GameObjects.Clear();
			Components.Clear();
			Coroutines.Clear();
			PendingDestroys.Clear();
			PendingLoads.Clear();
			Scenes.Clear();
			LoadedScenes.Clear();
			Building = 0;
		}

		internal static void Register(Component c)
		{
			Components.Add(c);
		}

		static MethodInfo Find(Type type, string name, int parameters = -1)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
			if (m.Name == name && (parameters < 0 ? m.GetParameters().Length <= 1 : m.GetParameters().Length == parameters)) return m;
			return null;
		}

		static object Call(MonoBehaviour mb, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (value == null) args[0] = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				else if (pt.IsInstanceOfType(value)) args[0] = value;
				else args[0] = Convert.ChangeType(value, pt);
			}
			try
			{
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
				return result;
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		static void Message(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, 0);
			if (m != null) Call(mb, m, null);
		}

		/// <summary>
		/// Only Awake is sent here, unlike Unity, which also sends OnEnable right after Awake to an
		/// enabled behaviour.
		/// </summary>
		internal static void EnsureAwake(MonoBehaviour mb)
		{
			if (mb.awoken || Building > 0 || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Message(mb, "Awake");
		}

		internal static void AwakeTree(GameObject go)
		{
			foreach (Component c in go.GetComponentsInChildren(typeof(MonoBehaviour)))
			EnsureAwake((MonoBehaviour)c);
		}

		internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				MethodInfo m = Find(mb.GetType(), name);
				if (m == null) continue;
				EnsureAwake(mb);
				received = true;
				Call(mb, m, value);
			}
			// A missing receiver only prints to standard error here, where Unity reports it as a
			// logged error.
			if (!received && options == SendMessageOptions.RequireReceiver)
			Console.Error.WriteLine("SendMessage " + name + " has no receiver on " + go.name + "!");
		}

		internal static void Broadcast(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy) return;
			Send(go, name, value, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in go.transform.children.ToArray())
			Broadcast(child.gameObject, name, value);
		}

		static bool Live(Component c)
		{
			return !c.destroyed && !c.gameObject.isAsset && c.gameObject.activeInHierarchy;
		}

		static void Pass(string name)
		{
			foreach (Component c in Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || !mb.started || !mb.enabled || !Live(mb)) continue;
				Message(mb, name);
			}
		}

		internal static void Frame()
		{
			foreach (Component c in Components.ToArray())
			if (c is MonoBehaviour mb && Live(mb)) EnsureAwake(mb);
			foreach (Component c in Components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.started || !mb.enabled || !Live(mb)) continue;
				mb.started = true;
				Message(mb, "Start");
			}
			// FixedUpdate runs exactly once per frame here, unlike Unity, where it runs zero or
			// more times per frame depending on the fixed timestep.
			Pass("FixedUpdate");
			Pass("Update");
			foreach (Coroutine co in Coroutines.ToArray())
			{
				if (co.done) continue;
				if (Object.IsNull(co.owner) || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else if (Ready(co)) Step(co);
			}
			Coroutines.RemoveAll(co => co.done);
			Pass("LateUpdate");
			foreach (Component c in Components.ToArray())
			if (Live(c) && (!(c is Behaviour b) || b.enabled)) c.EngineUpdate();
			FinishDestroys();
			FinishLoads();
		}

		static bool Ready(Coroutine co)
		{
			object w = co.waitingOn;
			if (w is WaitForSeconds) return Time.time >= co.waitUntil;
			if (w is AsyncOperation op) return op.isDone;
			if (w is Coroutine inner) return inner.done;
			return true;
		}

		internal static void Step(Coroutine co)
		{
			if (!co.routine.MoveNext())
			{
				co.done = true;
				return;
			}
			object w = co.routine.Current;
			if (w is IEnumerator nested) w = co.owner.StartCoroutine(nested);
			if (w is WaitForSeconds ws) co.waitUntil = Time.time + ws.seconds;
			co.waitingOn = w;
		}

		static void FinishDestroys()
		{
			List<KeyValuePair<Object, float>> due = PendingDestroys.Where(p => p.Value <= Time.time).ToList();
			PendingDestroys.RemoveAll(p => p.Value <= Time.time);
			foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent here, unlike Unity, which calls OnDestroy on
		/// each destroyed behaviour that was awoken.
		/// </summary>
		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
				go.destroyed = true;
				GameObjects.Remove(go);
				Components.RemoveAll(c => c.gameObject == (object)go);
			}
			else if (o is Component c && !(c is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				Components.Remove(c);
			}
		}

		static void FinishLoads()
		{
			var loads = PendingLoads.ToList();
			PendingLoads.Clear();
			foreach (var load in loads)
			{
				LoadNow(load.Key);
				load.Value.isDone = true;
			}
		}

		internal static void LoadNow(string name)
		{
			LoadedScenes.Add(name);
			// A name with no registered builder is still recorded as loaded and builds nothing,
			// whereas Unity refuses to load a scene that is not in the build.
			if (!Scenes.TryGetValue(name, out Action build)) return;
			Building++;
			try { build(); }
			finally { Building--; }
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component comp ? comp.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
			if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			if (clone.activeInHierarchy) AwakeTree(clone);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.activeSelfValue = source.activeSelfValue;
			map[source] = clone;
			Transform st = source.transform, ct = clone.transform;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			map[st] = ct;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)c.Shallow();
				copy.gameObject = clone;
				if (copy is MonoBehaviour mb) mb.awoken = mb.started = false;
				copy.OnCloned();
				clone.components.Add(copy);
				Register(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children)
			CloneTree(child.gameObject, map).transform.SetParentLocal(ct);
			return clone;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(Flags | BindingFlags.DeclaredOnly))
			{
				object v = f.GetValue(c);
				if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
				else if (v is Array a)
				{
					Array copy = (Array)a.Clone();
					for (int i = 0; i < copy.Length; i++)
					if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
					f.SetValue(c, copy);
				}
			}
		}
	}
}
