// Stands in for the game's Unity scenes: builds the loading, menu and game scenes in code and registers them with the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Holds the objects Placeholder hands out, keyed by field name. Each build starts it empty and
	/// then loads it with real objects under the names the scripts use, so Fill hands those out
	/// instead of blanks.
	/// </summary>
	static Dictionary<string, UnityEngine.Object> Shared;

	/// <summary>
	/// The menu and game scenes are only registered here and are built when the host loads them by
	/// name; the loading scene is built at once.
	/// </summary>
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

	/// <summary>
	/// The Collider size is the full extent of the box, centred on position.
	/// </summary>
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
		// A fresh Shared for each scene keeps objects from an earlier scene out of this scene's
		// placeholders.
		Shared = new Dictionary<string, UnityEngine.Object>();
		LoadMainLoop load = Make<LoadMainLoop>("LoadingMainLoop");
		load.PCVersion = true;
		load.AssassinGame = true;
		new GameObject("GUI Loading View");
		for (int i = 0; i < 12; i++) load.LoadingSymbolGUIImage[i] = Make<UISprite>("LoadingSymbol" + i);
		// Alpha 0 makes all twelve loading symbols transparent at the start.
		foreach (UISprite symbol in load.LoadingSymbolGUIImage) symbol.color = new Color(1, 1, 1, 0);
		Fill(new MonoBehaviour[] { load });
	}

	static void BuildMenu()
	{
		Shared = new Dictionary<string, UnityEngine.Object>();
		MenuMainLoop menu = Make<MenuMainLoop>("MenuMainLoop");
		// Stored under the field name, so Fill gives the menu's MenuViewObj this object instead of
		// a blank one.
		Shared["MenuViewObj"] = new GameObject("Menu UI");
		for (int i = 1; i <= 3; i++) new GameObject("MenuScene - Part " + i);
		// When each fade tween finishes, it calls the named method on the menu object; the object
		// holding each tween starts inactive.
		menu.FadeInTweenColor = Tween("MenuFadeIn", menu.gameObject, "FadeInEnd", out menu.FadeInObj);
		menu.FadeOutTweenColor = Tween("MenuFadeOut", menu.gameObject, "FadeOutEnd", out menu.FadeOutObj);
		menu.FadeInMenuTweenColor = Tween("MenuFadeInMenu", menu.gameObject, "FadeOutEndMenu", out menu.FadeInMenuObj);
		menu.ScrollMenuAnimation = Make<Animation>("ScrollMenu");
		menu.MusicTheme = Make<AudioSource>("MusicTheme");
		menu.MusicTheme.loop = true;
		menu.ShopMaxItems = 47;
		// Shop item i costs i*10 in one price list and i*5 in the other: item 3 costs 30 and 15,
		// and item 0 is free in both.
		for (int i = 0; i < 47; i++)
		{
			menu.ShopSQSungaFreeCost[i] = i * 10;
			menu.ShopSQSungaPaidCost[i] = i * 5;
		}
		menu.SungaShopSungas = new[] { 10, 20, 45, 100, 300, 1000, 3000 };
		DinosaurMenuSmoothFollow follow = Make<DinosaurMenuSmoothFollow>("DinosaurMenuSmoothFollow");
		follow.target = Spot("MenuCameraTarget", new Vector3(0, 2, 0));
		Fill(new MonoBehaviour[] { menu });
	}

	/// <summary>
	/// Every tween lasts one second; obj returns the tween's own GameObject, which is switched off
	/// at the start.
	/// </summary>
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
		// The ground box is centred at y -1 and is 2 high, so its top is at y 0; the water box is
		// tagged so lookups by tag find it.
		Box("Ground", new Vector3(0, -1, 0), new Vector3(2000, 2, 2000));
		Box("Water", new Vector3(250, 0, -50), new Vector3(100, 2, 100)).tag = "Water";
		DinosaurMainLoop main = Make<DinosaurMainLoop>("MainLoop");
		main.PCVersion = true;
		main.FarClipPlaneMax = 150;
		main.InMenu = true;
		main.MapAreaMax = 4;
		// Map areas fill only indexes 1 to 3, spaced 60 apart along x. Each area is also
		// registered as a scene whose build makes one object named after it. Because area is
		// declared inside the loop, each closure keeps its own name.
		for (int i = 1; i < 4; i++)
		{
			string area = "Map" + i;
			main.MapArea[i] = Spot("MapArea" + i, new Vector3(i * 60, 0, 0));
			main.MapAreaNameString[i] = "Map";
			EngineHost.RegisterScene(area, () => new GameObject(area));
		}
		// Makes one object for each tag these scripts look up, named as the tag followed by
		// Tagged.
		foreach (string tag in new[] { "DeerRemove", "Leaf", "Leaf5", "Leaf7" }) new GameObject(tag + "Tagged").tag = tag;
		main.SungaAwardTweener = Tween("SungaAwardTween", main.gameObject, "AwardTweenerFinished", out main.SungaAwardTweenGUIObj);
		main.SungaAwayTweener = Tween("SungaAwayTween", main.gameObject, "AwayTweenerFinished", out main.SungaAwayTweenGUIObj);
		main.AnimalsQuestUnlocked = new int[47];
		SceneController control = Make<SceneController>("SceneController");
		// Sixteen animal spawn points; the raptor and velociraptor spawns reuse the positions of
		// spawns 0 and 1.
		Vector3[] spawns = { new Vector3(90, 0, -60), new Vector3(140, 0, -20), new Vector3(120, 0, -120), new Vector3(180, 0, -40), new Vector3(170, 0, -90), new Vector3(60, 0, -190), new Vector3(250, 0, -200), new Vector3(400, 0, -300), new Vector3(90, 0, 40), new Vector3(210, 0, -160), new Vector3(140, 0, 40), new Vector3(170, 0, -130), new Vector3(80, 0, -250), new Vector3(50, 0, 0), new Vector3(110, 0, -200), new Vector3(270, 0, -50) };
		control.DinoSpawnMax = spawns.Length;
		for (int i = 0; i < spawns.Length; i++) control.DinoSpawnTransform[i] = Spot("AnimalSpawn" + i, spawns[i]);
		control.RaptorSpawnTransform = Spot("RaptorSpawn", control.DinoSpawnTransform[0].position);
		control.VelociraptorSpawnTransform = Spot("VelociraptorSpawn", control.DinoSpawnTransform[1].position);

		AIHumanCharacterControllerJS human = Make<AIHumanCharacterControllerJS>("AIHumanCharacterControllerJS");
		GameObject player = human.gameObject;
		player.AddComponent<CharacterController>();
		// Scripts collected here are filled together later, once the rest of the scene exists, so
		// Placeholder can find their real components.
		scripts.AddRange(new MonoBehaviour[] { main, control, human, player.AddComponent<WeaponStateController>(), player.AddComponent<GunAimer>(), player.AddComponent<RagdollInstantiator>() });
		AIPortalMirror mirror = Make<AIPortalMirror>("AIPortalMirror");
		human.HumanSpawnMax = 3;
		for (int i = 0; i < 3; i++) mirror.HumanSpawnTransform[i] = Spot("HumanSpawn" + i, new Vector3(i * 5, 0, -5));
		// The player and its parts go into Shared under every field name the scripts use for them,
		// so those fields get the real objects; Ranger, HumanTransform and the map entry are all
		// the same Transform.
		Shared["HumanObj"] = Shared["OurAIHumanCharacterObj"] = player;
		Shared["HumanTransform"] = Shared["Ranger"] = Shared["RangerTransform"] = player.transform;
		GameObject sub = new GameObject("HumanSub");
		Shared["HumanSubObj"] = sub;
		Shared["HumanSubTransform"] = sub.transform;
		Shared["HumanSubAnimation"] = sub.AddComponent<Animation>();
		Shared["HumanAnimation"] = player.AddComponent<Animation>();
		Shared["OurCharacterController"] = Shared["OurHumanCharacterController"] = player.GetComponent<CharacterController>();
		((Animation)Shared["HumanSubAnimation"])["ZipLineTakeOff"].length = 2;
		// The gas-canister hand and the water check are created here and then parented to the
		// player, so they follow it.
		Shared["GasCanisterHandTransform"] = Spot("GasCanisterHand", new Vector3(0.3f, 1.2f, 0.4f));
		Shared["WaterCheckTransform"] = Spot("WaterCheck", new Vector3(0, 2, 0));
		((Transform)Shared["GasCanisterHandTransform"]).parent = ((Transform)Shared["WaterCheckTransform"]).parent = player.transform;
		GameObject portal = new GameObject("PortalMirror");
		Shared["PortalMirrorObj"] = portal;
		Shared["PortalMirrorTransform"] = portal.transform;
		GameObject rangerRagdoll = new GameObject("RangerRagdoll");
		// Prefab takes the ragdoll out of the world list, so Find and Placeholder's search never
		// return it; the RagdollInstantiator field still holds it.
		EngineHost.Prefab(rangerRagdoll);
		player.GetComponent<RagdollInstantiator>().RagdollPrefab = rangerRagdoll;
		GameObject[] tents = new GameObject[13], shacks = new GameObject[7];
		// Twenty camps. Indexes 0 to 12 are supply tents at x -80, 30 apart in z; indexes 13 to 19
		// are shacks at x 100, starting at z 60. Only tent 0 and shack 0 start active. Each camp
		// gets 2 gas cans and 2 gun clips, 1 medikit and 1 scroll as pick-up counts.
		for (int i = 0; i < 20; i++)
		{
			GameObject camp = new GameObject(i < 13 ? "SupplyTent" + i : "Shack" + (i - 13));
			camp.transform.position = i < 13 ? new Vector3(-80, 0, i * 30) : new Vector3(100, 0, 60 + (i - 13) * 30);
			camp.SetActive(i == 0 || i == 13);
			if (i < 13) tents[i] = human.SupplyTentObj[i] = camp;
			else shacks[i - 13] = human.ShackObj[i - 13] = camp;
			human.HowManyPickUpsGasCans[i] = human.HowManyPickUpsGunClips[i] = 2;
			human.HowManyPickUpsMediKits[i] = human.HowManyPickUpsScrolls[i] = 1;
		}
		// Row 0 is gas cans, 1 gun clips, 2 medikits and 3 quest scrolls; each row shifts its
		// spots a further 4 along z.
		PickUpSpots(human.SupplyTentGasCanObj, human.SupplyTentGasCanTrans, human.SupplyTentGasCanTentNo, 0, tents);
		PickUpSpots(human.ShackGasCanObj, human.ShackGasCanTrans, human.ShackGasCanTentNo, 0, shacks);
		PickUpSpots(human.SupplyTentGunClipObj, human.SupplyTentGunClipTrans, human.SupplyTentGunClipTentNo, 1, tents);
		PickUpSpots(human.ShackGunClipObj, human.ShackGunClipTrans, human.ShackGunClipTentNo, 1, shacks);
		PickUpSpots(human.SupplyTentMediKitObj, human.SupplyTentMediKitTrans, human.SupplyTentMediKitTentNo, 2, tents);
		PickUpSpots(human.ShackMediKitObj, human.ShackMediKitTrans, human.ShackMediKitTentNo, 2, shacks);
		PickUpSpots(human.SupplyTentQuestScrollObj, human.SupplyTentQuestScrollTrans, human.SupplyTentQuestScrollTentNo, 3, tents);
		PickUpSpots(human.ShackQuestScrollObj, human.ShackQuestScrollTrans, human.ShackQuestScrollTentNo, 3, shacks);

		ShooterGameCamera camera = Make<ShooterGameCamera>("ShooterGameCamera");
		Shared["OurCameraObj"] = Shared["CameraObj"] = camera.gameObject;
		Shared["CameraTransform"] = Shared["OurCameraTransform"] = camera.transform;
		Shared["OurCamera"] = camera.gameObject.AddComponent<Camera>();
		Shared["GameCamera"] = Shared["OurCamera"];
		Shared["MapRangerTransform"] = player.transform;
		WeaponStateController gun = player.GetComponent<WeaponStateController>();
		gun.GunAimTransform = camera.transform;
		gun.GunFireLayerMask = Physics.DefaultRaycastLayers;
		AIZipLineControllerJS zip = Make<AIZipLineControllerJS>("AIZipLineControllerJS");
		zip.TerrainLayerMask = Physics.DefaultRaycastLayers;
		zip.HumanZipLineStartTransform = Spot("ZipLineStart", new Vector3(-5, 0, -10));
		// The trolley and its restart spot share one position 14.5 up. The follow point sits 1.5
		// below and is parented to the trolley, so it rides along with it.
		Shared["ZipLineMoveTrans"] = Spot("ZipLineTrolley", new Vector3(-5, 14.5f, -10));
		Shared["ZipLineMoveObj"] = ((Transform)Shared["ZipLineMoveTrans"]).gameObject;
		Shared["ZipLineMoveRestatTrans"] = Spot("ZipLineTrolleyStart", new Vector3(-5, 14.5f, -10));
		zip.HumanZipLineFollowTransform = Spot("ZipLineFollow", new Vector3(-5, 13, -10));
		zip.HumanZipLineFollowTransform.parent = (Transform)Shared["ZipLineMoveTrans"];
		Shared["MainLoopObj"] = main.gameObject;

		CarMain car = Make<CarMain>("CarMain");
		car.Cars = new CarControl[] { car.gameObject.AddComponent<CarControl>() };
		car.gameObject.AddComponent<CarSettings>();
		Shared["JeepAllObj"] = car.gameObject;
		Shared["JeepTransform"] = Shared["SmoothFollowJeepTarget"] = Shared["JeepRangerTransform"] = car.transform;
		Shared["JeepRigidBody"] = car.gameObject.AddComponent<Rigidbody>();
		car.JeepStartTransform = Spot("JeepStart", new Vector3(10, 0, 10));
		Shared["MapJeepTransform"] = car.transform;
		// The fields OurCarWheel1 to OurCarWheel4 are set by reflection, each wheel a child of the
		// car.
		for (int i = 1; i <= 4; i++) typeof(CarMain).GetField("OurCarWheel" + i).SetValue(car, Make<CarWheel>("CarWheel" + i, car.transform));
		car.JeepEnterCounterObj = new GameObject("JeepEnterCounter");
		car.JeepEnterCounterObj.SetActive(false);
		car.ExitLayerMask = car.BulletLayerMask = Physics.DefaultRaycastLayers;
		car.FarClipPlaneMax = main.FarClipPlaneMax;
		car.JeepHumanInsideTrans = Spot("JeepHumanInside", new Vector3(-0.4f, 0.5f, 0));
		car.CameraRifleFocusTransform = Spot("CameraRifleFocus", new Vector3(0, 2.2f, -0.5f));
		car.JeepWaterDetectTrans = Spot("JeepWaterDetect", new Vector3(0, 2, 0));
		car.WaterSplashTransform = Spot("JeepWaterSplash", Vector3.zero);
		car.WaterSplash = car.WaterSplashTransform.gameObject;
		// The seat, rifle camera focus, water detector and splash are made children of the car, so
		// they move with it.
		car.JeepHumanInsideTrans.parent = car.CameraRifleFocusTransform.parent = car.JeepWaterDetectTrans.parent = car.WaterSplashTransform.parent = car.transform;
		// Two thin glass panels, 1.6 by 0.8 and 0.1 thick, each with its own Rigidbody.
		car.JeepGlassInsideRigidBody = Box("JeepGlassInside", new Vector3(0, 1.5f, 0.8f), new Vector3(1.6f, 0.8f, 0.1f), car.transform).AddComponent<Rigidbody>();
		car.JeepGlassFrontRigidBody = Box("JeepGlassFront", new Vector3(0, 1.5f, 0.9f), new Vector3(1.6f, 0.8f, 0.1f), car.transform).AddComponent<Rigidbody>();

		GameObject animals = new GameObject("Animals");
		Shared["AnimalsObj"] = animals;
		List<MonoBehaviour> animalScripts = new List<MonoBehaviour>();
		// The raptor is animal 1 and the grazer is animal 6; both are built by Animal.
		AICharacterControllerBackUp raptor = Animal("AICharacterControllerBackUp", "Raptor", 1, animals.transform, animalScripts);
		raptor.Raptor = true;
		raptor.AnimalAttackDamage = 5;
		raptor.XpAddValue = 10;
		Animal("AICharacterControllerBackUp2", "Grazer", 6, animals.transform, animalScripts).XpAddValue = 5;
		AIPteradactylCharacterController flyer = Make<AIPteradactylCharacterController>("AIPteradactylCharacterController", animals.transform);
		RagdollInstantiator flyerRagdoll = flyer.gameObject.AddComponent<RagdollInstantiator>();
		flyer.OurRagdollInstantiator = flyerRagdoll;
		// The flyer's ragdoll prefab has a Renderer child; Prefab recurses, so the child also
		// leaves the world list.
		GameObject rag = new GameObject("PterRagdoll");
		Make<Renderer>("PterRagBody", rag.transform);
		EngineHost.Prefab(rag);
		flyerRagdoll.RagdollPrefab = rag;
		flyer.AnimalShopNo = 2;
		flyer.XpAddValue = 10;
		flyer.AnimalCodeObj = flyer.gameObject;
		flyer.Pterdactyl = flyer.transform;
		flyer.PterdactylObj = new GameObject("PterModel");
		flyer.PterdactylObj.transform.parent = flyer.transform;
		flyer.PterdactylRenderer = flyer.PterdactylObj.AddComponent<Renderer>();
		flyer.PterdactylAnimation = flyer.PterdactylObj.AddComponent<Animation>();
		// One box serves as both the collision object and the body object.
		flyer.PterdactylColObj = flyer.PterdactylBodyObj = Box("PterBody", Vector3.zero, new Vector3(3, 1, 2), flyer.PterdactylObj.transform);
		flyer.PterdactylColTrans = flyer.PterdactylColObj.transform;
		flyer.PterdactylRigidbody = flyer.PterdactylColObj.AddComponent<Rigidbody>();
		flyer.PterdactylLookAt = Spot("PterLookAt", Vector3.zero);
		flyer.PterdactylLookAt.parent = flyer.transform;
		AIAnimalTrappedController trapped = Make<AIAnimalTrappedController>("AIAnimalTrappedController", animals.transform);
		trapped.transform.position = new Vector3(-30, 0, 30);
		trapped.XpAddValue = 10;
		trapped.AnimalTransform = trapped.transform;
		trapped.AnimalObj = trapped.AnimalBodyObj = Box("TrappedBody", trapped.transform.position, new Vector3(2, 2, 3), trapped.transform);
		trapped.AnimalRigidbody = trapped.AnimalObj.AddComponent<Rigidbody>();
		trapped.AnimalRenderer = trapped.AnimalObj.AddComponent<Renderer>();
		trapped.AnimalAnimation = trapped.gameObject.AddComponent<Animation>();
		AIScarabCharacterController scarabs = Make<AIScarabCharacterController>("AIScarabCharacterController", animals.transform);
		scarabs.AnimalShopNo = 3;
		scarabs.XpAddValue = 2;
		scarabs.AnimalAttackDamage = 1;
		scarabs.ScarabAttackDistance = 10;
		scarabs.TerrainLayerMask = 1;
		scarabs.ScarabAllObj = new GameObject("ScarabAll");
		scarabs.ScarabAllObj.transform.parent = scarabs.transform;
		// 61 mounds placed 30 apart along x from x 40, so the last one is at x 1840.
		for (int i = 0; i < 61; i++) scarabs.ScarabMoundsTransform[i] = Spot("ScarabMound" + i, new Vector3(40 + i * 30, 0, 40));
		// Twelve scarabs under ScarabAll, each with a small collision box and a look-at point as
		// children.
		for (int i = 0; i < 12; i++)
		{
			scarabs.ScarabObj[i] = new GameObject("Scarab" + i);
			scarabs.ScarabObj[i].transform.parent = scarabs.ScarabAllObj.transform;
			scarabs.ScarabTransform[i] = scarabs.ScarabObj[i].transform;
			scarabs.ScarabAnimation[i] = scarabs.ScarabObj[i].AddComponent<Animation>();
			scarabs.ScarabRenderer[i] = scarabs.ScarabObj[i].AddComponent<Renderer>();
			scarabs.ScarabColObj[i] = Box("ScarabCol" + i, Vector3.zero, new Vector3(0.1f, 0.05f, 0.15f), scarabs.ScarabTransform[i]);
			scarabs.ScarabColTrans[i] = scarabs.ScarabColObj[i].transform;
			scarabs.ScarabRigidbody[i] = scarabs.ScarabColObj[i].AddComponent<Rigidbody>();
			scarabs.ScarabLookAt[i] = Spot("ScarabLookAt" + i, Vector3.zero);
			scarabs.ScarabLookAt[i].parent = scarabs.ScarabTransform[i];
		}
		AOctopusCharacterController octopus = Make<AOctopusCharacterController>("AOctopusCharacterController", animals.transform);
		octopus.AnimalShopNo = 4;
		octopus.OctopusAttackDistance = 30;
		octopus.OctopusObj = new GameObject("OctopusModel");
		octopus.OctopusObj.transform.parent = octopus.transform;
		// The octopus model starts hidden, with its attack animation already playing on a loop.
		octopus.OctopusObj.SetActive(false);
		octopus.OctopusTrans = octopus.OctopusObj.transform;
		octopus.OctopusAnimation = octopus.OctopusObj.AddComponent<Animation>();
		octopus.OctopusAnimation.Play("OctopusAttack");
		octopus.OctopusAnimation["OctopusAttack"].wrapMode = WrapMode.Loop;
		// The spawns form a grid nine wide with 10 between points: i 10 lies at x 210 + 1*10 = 220
		// and z -90 + 1*10 = -80.
		for (int i = 0; i < 67; i++) octopus.OctopusSpawnTransfom[i] = Spot("OctopusSpawn" + i, new Vector3(210 + i % 9 * 10, 0, -90 + i / 9 * 10));
		for (int i = 0; i < 8; i++)
		{
			// Eight collide points 1 apart along z under the model, each with a collide distance
			// of 1.5.
			octopus.OctopusCollideTransfom[i] = Spot("OctopusCollide" + i, new Vector3(0, 1, i));
			octopus.OctopusCollideTransfom[i].parent = octopus.OctopusTrans;
			octopus.OctopusCollideDistance[i] = 1.5f;
		}
		octopus.OctopusShadowTrans = Spot("OctopusShadow", Vector3.zero);
		new GameObject("OctopusShadowMesh").transform.parent = octopus.OctopusShadowTrans;
		AIPythonCharacterController python = Make<AIPythonCharacterController>("AIPythonCharacterController", animals.transform);
		python.transform.position = new Vector3(-60, 0, -60);
		python.AnimalNavMeshAgent = python.gameObject.AddComponent<NavMeshAgent>();
		python.SnakeDestination = Spot("SnakeDestination", new Vector3(-60, 0, -20));
		animalScripts.AddRange(new MonoBehaviour[] { flyer, flyerRagdoll, trapped, scarabs, octopus, python });

		Core core = Make<Core>("Core");
		core.Gull = new GameObject("Gull");
		// The gull is a prefab for Core and is kept out of the world list.
		EngineHost.Prefab(core.Gull);
		GameObject waypoints = new GameObject("Waypoints");
		// Three waypoints 10 apart at height 20 form Core's only waypoint group.
		for (int i = 0; i < 3; i++) Spot("Waypoint" + i, new Vector3(i * 10, 20, 0)).parent = waypoints.transform;
		core.waypointGroup = new[] { waypoints };
		// The fields Spawn1 to Spawn6 are set by reflection to points 20 apart along x at height
		// 30.
		for (int i = 1; i <= 6; i++) typeof(Core).GetField("Spawn" + i).SetValue(core, Spot("Spawn" + i, new Vector3(i * 20, 30, 50)));
		DinosaurSmoothFollow follow = Make<DinosaurSmoothFollow>("DinosaurSmoothFollow");
		follow.RightTarget = Spot("RightTarget", new Vector3(20, 0, 0));
		follow.LeftTarget = Spot("LeftTarget", new Vector3(-20, 0, 0));
		scripts.AddRange(new MonoBehaviour[] { camera, car, mirror, zip, Make<Quest>("Quest"), Make<NGUIMessages>("NGUIMessages"), Make<BikeMain>("BikeMain"), Make<AHorseCharacterController>("AHorseCharacterController"), core, Make<Skidmarks>("Skidmarks"), follow, Make<DinosaurWaterMovement>("DinosaurWaterMovement"), Make<DinosaurWaterFallMovement>("DinosaurWaterFallMovement"), Make<CombineStatic>("CombineStatic") });
		// Only animal quest 1, Raptor, is switched on.
		Quest quest = scripts.OfType<Quest>().First();
		quest.AnimalQuestOn[1] = true;
		quest.Animal_Quest_Name_Str[1] = "Raptor";
		// Quests 1 to 5 award from i*5 to i*5+5, so quest 3 pays 15 to 20.
		for (int i = 1; i <= 5; i++)
		{
			quest.AnimalQuestAwardMin[i] = i * 5;
			quest.AnimalQuestAwardMAx[i] = i * 5 + 5;
		}
		quest.BuildItemsOn = true;
		quest.BuildMax = 1;
		quest.BuildTransform[0] = Spot("BuildSpot0", new Vector3(-10, 0, 5));
		// A single build item: a supply tent costing 10 that takes 120 seconds, the same time its
		// text 0hr 2m 0secs shows.
		quest.BuildItemIsOff[0] = quest.Quest_Build_Available[0] = true;
		quest.Quest_Build_Name_Str[0] = "Supply Tent";
		quest.Quest_Build_Time_Str[0] = "0hr 2m 0secs";
		quest.Quest_Build_Time_Int[0] = 120;
		quest.Quest_Build_Cost_Int[0] = 10;
		// Tent 1, inactive since it was created, is moved onto the build spot and becomes the
		// item's built object.
		tents[1].transform.position = quest.BuildTransform[0].position;
		quest.BuildItemOn[0] = tents[1];
		// Fill has to run before the following lines, which read ProxMine and GasCanister members
		// of human that may only hold objects once Fill has given them placeholders.
		Fill(scripts);
		for (int i = 1; i < 4; i++) human.ProxMineObj[i].SetActive(false);
		flyer.GasCanister = human.GasCanisterTransform;
		for (int i = 1; i < 4; i++) flyer.ProxMineTrams[i] = human.ProxMineTransform[i];
		// Each animal is filled against a copy of Shared without the keys that start with Animal,
		// except AnimalsObj, so every animal gets its own Animal placeholders. Placeholders made
		// for one animal stay in its copy, and the full dictionary is restored afterwards.
		Dictionary<string, UnityEngine.Object> global = Shared;
		foreach (MonoBehaviour animal in animalScripts)
		{
			Shared = new Dictionary<string, UnityEngine.Object>(global.Where(p => !p.Key.StartsWith("Animal") || p.Key == "AnimalsObj"));
			Fill(new[] { animal });
		}
		Shared = global;
	}

	// A generic animal of the Dinosaur kind with its body, model, attack point and the plug-ins it drives.
	static AICharacterControllerBackUp Animal(string name, string part, int no, Transform parent, List<MonoBehaviour> scripts)
	{
		AICharacterControllerBackUp animal = Make<AICharacterControllerBackUp>(name, parent);
		animal.Dinosaur = true;
		// AnimalNo and AnimalTypeNo both take the given number, 1 for the raptor.
		animal.AnimalNo = animal.AnimalTypeNo = no;
		// The collision body is a 1 by 2 by 2 child box, separate from the model object that
		// carries the Renderer.
		GameObject body = Box(part + "Body", Vector3.zero, new Vector3(1, 2, 2), animal.transform);
		animal.AnimalCodeObj = animal.gameObject;
		animal.AnimalObj = new GameObject(part + "Model");
		animal.AnimalObj.transform.parent = animal.transform;
		animal.AnimalRenderer = animal.AnimalObj.AddComponent<Renderer>();
		// The attack point sits 2 ahead along z, as a child of the animal.
		animal.AnimalAttackTransform = Spot(part + "Attack", new Vector3(0, 0, 2));
		animal.AnimalAttackTransform.parent = animal.transform;
		animal.AnimalTransform = animal.transform;
		animal.AnimalColObj = body;
		animal.AnimalColTrans = body.transform;
		animal.AnimalCollider = body.GetComponent<Collider>();
		animal.AnimalRigidbody = body.AddComponent<Rigidbody>();
		animal.AnimalAnimation = animal.gameObject.AddComponent<Animation>();
		animal.AnimalNavMeshAgent = animal.gameObject.AddComponent<NavMeshAgent>();
		animal.OurCharacterController = animal.gameObject.AddComponent<CharacterController>();
		animal.gameObject.layer = 2;
		animal.OurAnimalSFXController = animal.gameObject.AddComponent<AnimalSFXController>();
		animal.OurWanderingAICharacterController = animal.gameObject.AddComponent<WanderingAICharacterController>();
		animal.OurHeadLookController = animal.gameObject.AddComponent<HeadLookController>();
		animal.OurNormalCharacterMotor = animal.gameObject.AddComponent<NormalCharacterMotor>();
		animal.OurLegAnimator = animal.gameObject.AddComponent<LegAnimator>();
		// The wandering controller shares the animal's CharacterController and transform.
		animal.OurWanderingAICharacterController.OurCharacterController = animal.OurCharacterController;
		animal.OurWanderingAICharacterController.AnimalTransform = animal.transform;
		// Only the animal, its sound controller and its wandering controller are added for
		// filling; the head, motor and leg components are not.
		scripts.AddRange(new MonoBehaviour[] { animal, animal.OurAnimalSFXController, animal.OurWanderingAICharacterController });
		return animal;
	}

	// Pickup spots of one kind (row) on tents or shacks: an even share per camp, 4 apart along x.
	static void PickUpSpots(GameObject[] objs, Transform[] spots, int[] campNo, int row, GameObject[] camps)
	{
		// spots.Length must be a whole multiple of camps.Length and at least as large. For
		// example, 26 spots over 13 tents gives perCamp 2, so spot 5 goes to camp 2 at x offset 4;
		// fewer spots than camps makes perCamp 0, and the division throws.
		int perCamp = spots.Length / camps.Length;
		for (int i = 0; i < spots.Length; i++)
		{
			// campNo records which camp index each spot belongs to.
			campNo[i] = i / perCamp;
			spots[i] = Spot(camps[campNo[i]].name + "PickUp" + row + "_" + i % perCamp, camps[campNo[i]].transform.position + new Vector3(i % perCamp * 4, 0, row * 4));
			spots[i].parent = camps[campNo[i]].transform;
			// The pick-up object is the spot's own GameObject.
			objs[i] = spots[i].gameObject;
		}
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
		// Only public instance fields are touched. Fields that are already set keep their values,
		// and OurGameScriptObj is never filled.
		foreach (MonoBehaviour script in scripts)
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// Arrays of Unity objects are filled slot by slot, each slot named as the field name
			// plus its index, such as MapArea0; a null array is left alone.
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
		// A script type from the game's assembly, or any script in a field whose name starts with
		// Our, resolves to the first such component on a world object, so scripts reach the real
		// instance.
		if (typeof(MonoBehaviour).IsAssignableFrom(type) && (type.Assembly == typeof(DinosaurMainLoop).Assembly || name.StartsWith("Our")))
		{
			GameObject owner = EngineHost.Objects().FirstOrDefault(g => g.GetComponent(type) != null);
			if (owner != null) return owner.GetComponent(type);
		}
		// Next comes a Shared entry with the same name and a fitting type. An entry of another
		// type is replaced: a Transform stored under X is remade as a new GameObject when a
		// GameObject field named X asks.
		if (Shared.TryGetValue(name, out UnityEngine.Object known) && type.IsInstanceOfType(known)) return known;
		UnityEngine.Object made;
		// GameObject and Transform fields get a new object, and other components are added to a
		// new object of that name. A plain UnityEngine.Object field stays null, and any other
		// Unity object type is built with its parameterless constructor.
		if (type == typeof(GameObject)) made = new GameObject(name);
		else if (type == typeof(Transform)) made = new GameObject(name).transform;
		else if (typeof(Component).IsAssignableFrom(type)) made = new GameObject(name).AddComponent(type);
		else if (type == typeof(UnityEngine.Object)) return null;
		else made = (UnityEngine.Object)Activator.CreateInstance(type);
		made.name = name;
		// Stored so that later fields with the same name share this object.
		Shared[name] = made;
		return made;
	}
}
