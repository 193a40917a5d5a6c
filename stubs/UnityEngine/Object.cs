// Stands in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		internal bool destroyed;

		public virtual string name
		{
			get { return ownName; }
			set { ownName = value; }
		}

		internal Object Shallow()
		{
			return (Object)MemberwiseClone();
		}

		internal static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Object other ? this == other : (o == null && IsNull(this));
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Only the bare name is returned here, whereas Unity's Object.ToString appends the type in
		/// parentheses after the name.
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return World.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) World.PendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
	}

	/// <summary>
	/// In Unity, RequireComponent can also take a second and a third type; this stub keeps only
	/// one, so AddComponent adds one required type per attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum Space { World, Self }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool isAsset;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			World.GameObjects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public bool activeSelf
		{
			get { return activeSelfValue; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				if (!t.gameObject.activeSelfValue) return false;
				return !destroyed;
			}
		}

		/// <summary>
		/// Turning an object off calls nothing here, while Unity sends OnDisable to its active
		/// behaviours when they are deactivated.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			if (value && activeInHierarchy) World.AwakeTree(this);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			World.Register(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> list = new List<Component>();
			Collect(this, type, list);
			return list.ToArray();
		}

		static void Collect(GameObject go, Type type, List<Component> list)
		{
			if (!go.activeSelfValue) return;
			foreach (Component c in go.components)
			if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, type, list);
		}

		/// <summary>
		/// Only an exact name match is found here, unlike Unity, where Find also accepts a path
		/// with '/' separators through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return World.GameObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// A tag that was never defined gives an empty array in this stub, unlike Unity, which
		/// throws for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return World.GameObjects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}

		public void SendMessage(string methodName)
		{
			World.Send(this, methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			World.Send(this, methodName, null, options);
		}

		public void SendMessage(string methodName, object value)
		{
			World.Send(this, methodName, value, SendMessageOptions.RequireReceiver);
		}

		/// <summary>
		/// The options argument is ignored, so RequireReceiver has no effect here, whereas Unity
		/// logs an error when no receiver gets the message.
		/// </summary>
		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			World.Broadcast(this, methodName, null);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			World.Broadcast(this, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			gameObject.SendMessage(methodName, value);
		}

		internal virtual void OnCloned()
		{
		}

		internal virtual void EngineUpdate()
		{
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here, so setting it sends nothing, while in Unity it is a property
		/// whose setter calls OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object waitingOn;
		internal float waitUntil;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = this };
			World.Step(c);
			if (!c.done) World.Coroutines.Add(c);
			return c;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentValue; }
			// Only world position and rotation are kept across a reparent here; localScale stays
			// as it was, so world scale can change, whereas Unity also adjusts scale to keep it.
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentValue != null) parentValue.children.Remove(this);
				parentValue = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentLocal(Transform value)
		{
			parentValue = value;
			value.children.Add(this);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			for (Transform t = this; t != null; t = t.parentValue)
			p = t.localRotation * Vector3.Scale(t.localScale, p) + t.localPosition;
			return p;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentValue != null) p = parentValue.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public Vector3 TransformDirection(Vector3 d)
		{
			return rotation * d;
		}

		public void Translate(Vector3 v, Space relativeTo)
		{
			position += relativeTo == Space.World ? v : rotation * v;
		}

		public void LookAt(Transform target)
		{
			LookAt(target, Vector3.up);
		}

		public void LookAt(Transform target, Vector3 worldUp)
		{
			Vector3 d = target.position - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}
