// Stands in for the game's Unity scenes: builds the loading, menu and game scenes in code and registers them with the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	static Dictionary<string, UnityEngine.Object> Shared;

	public static void Start()
	{
		EngineHost.RegisterScene("AssassinMenuScene", BuildMenu);
		EngineHost.RegisterScene("AssassinScene", BuildGame);
		BuildLoading();
	}

	static T Make<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	static GameObject Box(string name, Vector3 position, Vector3 size, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		go.AddComponent<Collider>().size = size;
		return go;
	}

	static void BuildLoading()
	{
		Shared = new Dictionary<string, UnityEngine.Object>();
		LoadMainLoop load = Make<LoadMainLoop>("LoadingMainLoop");
		load.PCVersion = true;
		load.AssassinGame = true;
		new GameObject("GUI Loading View");
		for (int i = 0; i < 12; i++) load.LoadingSymbolGUIImage[i] = Make<UISprite>("LoadingSymbol" + i);
		Fill(new MonoBehaviour[] { load });
	}

	static void BuildMenu()
	{
		Shared = new Dictionary<string, UnityEngine.Object>();
		MenuMainLoop menu = Make<MenuMainLoop>("MenuMainLoop");
		Shared["MenuViewObj"] = new GameObject("Menu UI");
		for (int i = 1; i <= 3; i++) new GameObject("MenuScene - Part " + i);
		menu.FadeInTweenColor = Tween("FadeIn", menu.gameObject, "FadeInEnd", out menu.FadeInObj);
		menu.FadeOutTweenColor = Tween("FadeOut", menu.gameObject, "FadeOutEnd", out menu.FadeOutObj);
		menu.FadeInMenuTweenColor = Tween("FadeInMenu", menu.gameObject, "FadeOutEndMenu", out menu.FadeInMenuObj);
		menu.ScrollMenuAnimation = Make<Animation>("ScrollMenu");
		Fill(new MonoBehaviour[] { menu });
	}

	static TweenColor Tween(string name, GameObject receiver, string call, out GameObject obj)
	{
		TweenColor tween = Make<TweenColor>(name);
		tween.eventReceiver = receiver;
		tween.callWhenFinished = call;
		tween.duration = 1;
		obj = tween.gameObject;
		obj.SetActive(false);
		return tween;
	}

	static void BuildGame()
	{
		Shared = new Dictionary<string, UnityEngine.Object>();
		List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		Make<Collider>("Ground").size = new Vector3(2000, 2, 2000);
		DinosaurMainLoop main = Make<DinosaurMainLoop>("MainLoop");
		main.PCVersion = true;
		main.FarClipPlaneMax = 300;
		scripts.Add(main);
		scripts.AddRange(new MonoBehaviour[] { Make<SceneController>("SceneController") });
		Fill(scripts);
	}

	// Each public object field the scene would set and nothing has set gets a blank placeholder: one object per field
	// name, shared by every script that names it, or the one instance of a script type.
	static void Fill(IEnumerable<MonoBehaviour> scripts)
	{
		foreach (MonoBehaviour script in scripts)
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.FieldType.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType.GetElementType()))
			{
				Array array = (Array)f.GetValue(script);
				if (array == null) continue;
				for (int i = 0; i < array.Length; i++)
				if ((UnityEngine.Object)array.GetValue(i) == null) array.SetValue(Placeholder(f.Name + i, f.FieldType.GetElementType()), i);
			}
			else if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && (UnityEngine.Object)f.GetValue(script) == null)
			f.SetValue(script, Placeholder(f.Name, f.FieldType));
		}
	}

	static UnityEngine.Object Placeholder(string name, Type type)
	{
		if (typeof(MonoBehaviour).IsAssignableFrom(type))
		{
			GameObject owner = EngineHost.Objects().FirstOrDefault(g => g.GetComponent(type) != null);
			if (owner != null) return owner.GetComponent(type);
		}
		if (Shared.TryGetValue(name, out UnityEngine.Object known) && type.IsInstanceOfType(known)) return known;
		UnityEngine.Object made;
		if (type == typeof(GameObject)) made = new GameObject(name);
		else if (type == typeof(Transform)) made = new GameObject(name).transform;
		else if (typeof(Component).IsAssignableFrom(type)) made = new GameObject(name).AddComponent(type);
		else if (type == typeof(UnityEngine.Object)) return null;
		else made = (UnityEngine.Object)Activator.CreateInstance(type);
		made.name = name;
		Shared[name] = made;
		return made;
	}
}
