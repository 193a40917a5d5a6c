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
		menu.FadeInTweenColor = Tween("MenuFadeIn", menu.gameObject, "FadeInEnd", out menu.FadeInObj);
		menu.FadeOutTweenColor = Tween("MenuFadeOut", menu.gameObject, "FadeOutEnd", out menu.FadeOutObj);
		menu.FadeInMenuTweenColor = Tween("MenuFadeInMenu", menu.gameObject, "FadeOutEndMenu", out menu.FadeInMenuObj);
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
		Box("Ground", new Vector3(0, -1, 0), new Vector3(2000, 2, 2000));
		Box("Water", new Vector3(400, 0, 400), new Vector3(100, 2, 100)).tag = "Water";
		DinosaurMainLoop main = Make<DinosaurMainLoop>("MainLoop");
		main.PCVersion = true;
		main.FarClipPlaneMax = 300;
		main.InMenu = true;
		main.MapAreaMax = 4;
		for (int i = 1; i < 4; i++) main.MapArea[i] = Spot("MapArea" + i, new Vector3(i * 60, 0, 0));
		SceneController control = Make<SceneController>("SceneController");
		control.DinoSpawnMax = control.SafariSpawnMax = control.IceAgeSpawnMax = 4;
		for (int i = 0; i < 4; i++)
		{
			control.DinoSpawnTransform[i] = control.SafariSpawnTransform[i] = control.IceAgeSpawnTransform[i] = Spot("AnimalSpawn" + i, new Vector3(120 * Mathf.Cos(i * 1.57f), 0, 120 * Mathf.Sin(i * 1.57f)));
		}
		control.RaptorSpawnTransform = Spot("RaptorSpawn", control.DinoSpawnTransform[0].position);
		control.VelociraptorSpawnTransform = Spot("VelociraptorSpawn", control.DinoSpawnTransform[1].position);

		AIHumanCharacterControllerJS human = Make<AIHumanCharacterControllerJS>("AIHumanCharacterControllerJS");
		GameObject player = human.gameObject;
		player.AddComponent<CharacterController>();
		scripts.AddRange(new MonoBehaviour[] { main, control, human, player.AddComponent<WeaponStateController>(), player.AddComponent<GunAimer>(), player.AddComponent<RagdollInstantiator>() });
		AIPortalMirror mirror = Make<AIPortalMirror>("AIPortalMirror");
		human.HumanSpawnMax = 3;
		for (int i = 0; i < 3; i++) mirror.HumanSpawnTransform[i] = Spot("HumanSpawn" + i, new Vector3(i * 5, 0, -5));
		Shared["HumanObj"] = Shared["OurAIHumanCharacterObj"] = player;
		Shared["HumanTransform"] = Shared["Ranger"] = Shared["RangerTransform"] = player.transform;
		GameObject sub = new GameObject("HumanSub");
		Shared["HumanSubObj"] = sub;
		Shared["HumanSubTransform"] = sub.transform;
		Shared["HumanSubAnimation"] = sub.AddComponent<Animation>();
		Shared["HumanAnimation"] = player.AddComponent<Animation>();
		Shared["OurCharacterController"] = Shared["OurHumanCharacterController"] = player.GetComponent<CharacterController>();

		ShooterGameCamera camera = Make<ShooterGameCamera>("ShooterGameCamera");
		Shared["OurCameraObj"] = Shared["CameraObj"] = camera.gameObject;
		Shared["CameraTransform"] = Shared["OurCameraTransform"] = camera.transform;
		Shared["OurCamera"] = camera.gameObject.AddComponent<Camera>();
		Shared["MainLoopObj"] = main.gameObject;

		CarMain car = Make<CarMain>("CarMain");
		car.Cars = new CarControl[] { car.gameObject.AddComponent<CarControl>() };
		car.gameObject.AddComponent<CarSettings>();
		Shared["JeepAllObj"] = car.gameObject;
		Shared["JeepTransform"] = Shared["SmoothFollowJeepTarget"] = Shared["JeepRangerTransform"] = car.transform;
		Shared["JeepRigidBody"] = car.gameObject.AddComponent<Rigidbody>();
		car.JeepStartTransform = Spot("JeepStart", new Vector3(10, 0, 10));
		for (int i = 1; i <= 4; i++) typeof(CarMain).GetField("OurCarWheel" + i).SetValue(car, Make<CarWheel>("CarWheel" + i, car.transform));

		GameObject animals = new GameObject("Animals");
		Shared["AnimalsObj"] = animals;
		List<MonoBehaviour> animalScripts = new List<MonoBehaviour>();
		AICharacterControllerBackUp raptor = Make<AICharacterControllerBackUp>("AICharacterControllerBackUp", animals.transform);
		raptor.Dinosaur = raptor.Raptor = true;
		raptor.AnimalNo = raptor.AnimalTypeNo = 1;
		GameObject body = Box("RaptorBody", Vector3.zero, new Vector3(1, 2, 2), raptor.transform);
		raptor.AnimalObj = raptor.AnimalCodeObj = raptor.gameObject;
		raptor.AnimalTransform = raptor.transform;
		raptor.AnimalColObj = body;
		raptor.AnimalColTrans = body.transform;
		raptor.AnimalCollider = body.GetComponent<Collider>();
		raptor.AnimalRigidbody = body.AddComponent<Rigidbody>();
		raptor.AnimalAnimation = raptor.gameObject.AddComponent<Animation>();
		raptor.AnimalNavMeshAgent = raptor.gameObject.AddComponent<NavMeshAgent>();
		raptor.OurCharacterController = raptor.gameObject.AddComponent<CharacterController>();
		raptor.OurAnimalSFXController = raptor.gameObject.AddComponent<AnimalSFXController>();
		raptor.OurWanderingAICharacterController = raptor.gameObject.AddComponent<WanderingAICharacterController>();
		raptor.OurHeadLookController = raptor.gameObject.AddComponent<HeadLookController>();
		raptor.OurNormalCharacterMotor = raptor.gameObject.AddComponent<NormalCharacterMotor>();
		raptor.OurLegAnimator = raptor.gameObject.AddComponent<LegAnimator>();
		raptor.OurWanderingAICharacterController.OurCharacterController = raptor.OurCharacterController;
		raptor.OurWanderingAICharacterController.AnimalTransform = raptor.transform;
		animalScripts.AddRange(new MonoBehaviour[] { raptor, raptor.OurAnimalSFXController, raptor.OurWanderingAICharacterController });
		AIPteradactylCharacterController flyer = Make<AIPteradactylCharacterController>("AIPteradactylCharacterController", animals.transform);
		RagdollInstantiator flyerRagdoll = flyer.gameObject.AddComponent<RagdollInstantiator>();
		flyer.OurRagdollInstantiator = flyerRagdoll;
		GameObject rag = new GameObject("PterRagdoll");
		Make<Renderer>("PterRagBody", rag.transform);
		EngineHost.Prefab(rag);
		flyerRagdoll.RagdollPrefab = rag;
		animalScripts.AddRange(new MonoBehaviour[] { flyer, flyerRagdoll, Make<AIAnimalTrappedController>("AIAnimalTrappedController", animals.transform), Make<AIScarabCharacterController>("AIScarabCharacterController", animals.transform), Make<AOctopusCharacterController>("AOctopusCharacterController", animals.transform), Make<AIPythonCharacterController>("AIPythonCharacterController", animals.transform) });

		Core core = Make<Core>("Core");
		core.Gull = new GameObject("Gull");
		EngineHost.Prefab(core.Gull);
		GameObject waypoints = new GameObject("Waypoints");
		for (int i = 0; i < 3; i++) Spot("Waypoint" + i, new Vector3(i * 10, 20, 0)).parent = waypoints.transform;
		core.waypointGroup = new[] { waypoints };
		scripts.AddRange(new MonoBehaviour[] { camera, car, mirror, Make<AIZipLineControllerJS>("AIZipLineControllerJS"), Make<Quest>("Quest"), Make<NGUIMessages>("NGUIMessages"), Make<BikeMain>("BikeMain"), Make<AHorseCharacterController>("AHorseCharacterController"), core, Make<Skidmarks>("Skidmarks"), Make<DinosaurSmoothFollow>("DinosaurSmoothFollow"), Make<DinosaurWaterMovement>("DinosaurWaterMovement"), Make<DinosaurWaterFallMovement>("DinosaurWaterFallMovement"), Make<CombineStatic>("CombineStatic") });
		Fill(scripts);
		Dictionary<string, UnityEngine.Object> global = Shared;
		foreach (MonoBehaviour animal in animalScripts)
		{
			Shared = new Dictionary<string, UnityEngine.Object>(global.Where(p => !p.Key.StartsWith("Animal") || p.Key == "AnimalsObj"));
			Fill(new[] { animal });
		}
		Shared = global;
	}

	static Transform Spot(string name, Vector3 position)
	{
		Transform t = new GameObject(name).transform;
		t.position = position;
		return t;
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
			else if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && (UnityEngine.Object)f.GetValue(script) == null && f.Name != "OurGameScriptObj")
			f.SetValue(script, Placeholder(f.Name, f.FieldType));
		}
	}

	static UnityEngine.Object Placeholder(string name, Type type)
	{
		if (typeof(MonoBehaviour).IsAssignableFrom(type) && (type.Assembly == typeof(DinosaurMainLoop).Assembly || name.StartsWith("Our")))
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
