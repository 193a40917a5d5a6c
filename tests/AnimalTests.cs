/*
 * Checks each wild animal's rules: how far away it spawns, chasing after a hit, dying after a set
 * number of shots, the XP it awards and respawning. The helpers follow one pattern. Start a
 * session, marking shop slots as bought in PlayerPrefs before PlayClicked when an animal needs
 * unlocking. Then move the player's transform next to the animal, aim the gun from above the
 * player and fire. Finally, advance frames and assert on the controller's public flags.
 */
using UnityEngine;
using Xunit;

public class AnimalTests
{
	/// <summary>
	/// The ranger controller's object stands for the player, so tests place the player relative to
	/// animals by moving this transform.
	/// </summary>
	static Transform Player()
	{
		return Harness.Find("AIHumanCharacterControllerJS").transform;
	}

	static AIHumanCharacterControllerJS Human()
	{
		return Harness.Get<AIHumanCharacterControllerJS>("AIHumanCharacterControllerJS");
	}

	/// <summary>
	/// The gun's aim transform is set 1.5 units above the player and pointed at the target, so the
	/// shot's direction depends only on at. Fire is called a second time when GameStartSkipFire is
	/// set, so each Shoot is expected to land one hit whatever that flag's state. The eight frames
	/// give the hit time to register before callers assert.
	/// </summary>
	static void Shoot(Vector3 at)
	{
		WeaponStateController gun = Harness.Get<WeaponStateController>("AIHumanCharacterControllerJS");
		gun.GunAimTransform.position = Player().position + Vector3.up * 1.5f;
		gun.GunAimTransform.rotation = Quaternion.LookRotation(at - gun.GunAimTransform.position);
		if (gun.GameStartSkipFire) gun.Fire();
		gun.Fire();
		EngineHost.Frames(8);
	}

	/// <summary>
	/// The ShopSQBought keys are written between StartAtMenu and PlayClicked so the session sees
	/// them when it starts. The 300 frames let it settle.
	/// </summary>
	static void StartUnlocked(params int[] slots)
	{
		Harness.StartAtMenu();
		foreach (int slot in slots) PlayerPrefs.SetInt("ShopSQBought" + slot, 1);
		Harness.Find("MenuMainLoop").SendMessage("PlayClicked");
		EngineHost.Frames(300);
	}

	[Fact]
	public void Job31_RaptorSpawnsChasesOnAHitDiesOnTheThirdAndRespawns()
	{
		Harness.StartGame();
		AICharacterControllerBackUp raptor = Harness.Get<AICharacterControllerBackUp>("AICharacterControllerBackUp");
		Transform spawn = Harness.Get<SceneController>("SceneController").RaptorSpawnTransform;
		// The raptor must begin 75 to 200 units from the player.
		Assert.InRange(Vector3.Distance(raptor.transform.position, Player().position), 75, 200);
		Assert.True(raptor.AnimalObj.activeSelf);
		// Standing 20 units away on x keeps the shot short. One hit must turn on the chase, and
		// ten frames later the raptor should be within 18 units.
		Player().position = raptor.transform.position + new Vector3(-20, 0, 0);
		Shoot(raptor.transform.position);
		Assert.True(raptor.AnimalChaseRanger);
		EngineHost.Frames(10);
		Assert.True(Vector3.Distance(raptor.transform.position, Player().position) < 18);
		// The spawn point is captured before the killing shots because the third hit is expected
		// to move it. The raptor later reappears within 1 unit of the new point.
		Vector3 oldSpawn = spawn.position;
		Shoot(raptor.transform.position);
		Shoot(raptor.transform.position);
		Assert.True(raptor.AnimalDying);
		Assert.NotEqual(oldSpawn, spawn.position);
		EngineHost.Frames(40);
		Assert.True(raptor.AnimalDead);
		// A raptor kill gives 10 XP. The trapped animal and the flyer also give 10, the grazer 5
		// and a scarab 2.
		Assert.Equal(10, Harness.Get<DinosaurMainLoop>("MainLoop").XPBarNo);
		EngineHost.Frames(100);
		Assert.False(raptor.AnimalDead);
		Assert.True(Vector3.Distance(raptor.transform.position, spawn.position) < 1);
	}

	[Fact]
	public void Rules_OtherKindsSpawnAtRandomPointsAndRespawnInRangeWhenTooFarOrDead()
	{
		Harness.StartGame();
		AICharacterControllerBackUp grazer = Harness.Get<AICharacterControllerBackUp>("AICharacterControllerBackUp2");
		Assert.InRange(Vector3.Distance(grazer.transform.position, Player().position), 75, 200);
		Player().position = new Vector3(80, 0, -70);
		grazer.transform.position = new Vector3(500, 0, -400);
		// Running the 61 frames on a task with a ten-second wait makes the test fail instead of
		// blocking if the frames never finish. From 500,0,-400 the grazer is far out of range and
		// should be moved back to 150 to 200 units away.
		Assert.True(System.Threading.Tasks.Task.Run(() => EngineHost.Frames(61)).Wait(10000));
		Assert.InRange(Vector3.Distance(grazer.transform.position, Player().position), 150, 200);
		Player().position = grazer.transform.position + new Vector3(-20, 0, 0);
		EngineHost.Frame();
		// Three hits kill the grazer. After 140 frames it should have respawned 150 to 200 units
		// away, having given 5 XP.
		for (int i = 0; i < 3; i++) Shoot(grazer.transform.position);
		EngineHost.Frames(140);
		Assert.False(grazer.AnimalDead);
		Assert.InRange(Vector3.Distance(grazer.transform.position, Player().position), 150, 200);
		Assert.Equal(5, Harness.Get<DinosaurMainLoop>("MainLoop").XPBarNo);
	}

	[Fact]
	public void Rules_VelociraptorHurtsOnceAnAttackInsteadOfKilling()
	{
		Harness.StartGame();
		AICharacterControllerBackUp raptor = Harness.Get<AICharacterControllerBackUp>("AICharacterControllerBackUp");
		// Swapping the two flags makes the same animal behave as a velociraptor.
		raptor.Raptor = false;
		raptor.Velociraptor = true;
		int health = PlayerPrefs.GetInt("HealthBarNoAmount");
		Player().position = raptor.transform.position + new Vector3(-20, 0, 0);
		Shoot(raptor.transform.position);
		// The loop stops at the first health change or death, capped at 300 frames. The attack
		// must take exactly 5 health without killing, and 20 more frames must not take any more.
		for (int i = 0; i < 300 && PlayerPrefs.GetInt("HealthBarNoAmount") == health && !Human().RangerDead; i++) EngineHost.Frame();
		Assert.False(Human().RangerDead);
		Assert.Equal(health - 5, PlayerPrefs.GetInt("HealthBarNoAmount"));
		EngineHost.Frames(20);
		Assert.Equal(health - 5, PlayerPrefs.GetInt("HealthBarNoAmount"));
	}

	[Fact]
	public void Job32_TrappedAnimalDiesOnTheThirdHitDropsBonesAndFadesOut()
	{
		Harness.StartGame();
		AIAnimalTrappedController trapped = Harness.Get<AIAnimalTrappedController>("AIAnimalTrappedController");
		Assert.True(trapped.AnimalObj.activeSelf);
		for (int i = 0; i < 3; i++) Shoot(trapped.transform.position);
		// By the third hit the bones are expected at the fixed point -24,3,30 and the Die
		// animation playing.
		Assert.Equal(new Vector3(-24, 3, 30), Human().BoneStartTransform.position);
		Assert.True(trapped.AnimalAnimation.IsPlaying("Die"));
		// After 140 frames the animal should have faded out, with AnimalOn false and its model
		// hidden.
		EngineHost.Frames(140);
		Assert.False(trapped.AnimalOn);
		Assert.False(trapped.AnimalObj.activeSelf);
		Assert.Equal(10, Harness.Get<DinosaurMainLoop>("MainLoop").XPBarNo);
	}

	[Fact]
	public void Job33_FlyerSpawnsFarUpHighAndOneShotKillsIt()
	{
		StartUnlocked(2);
		AIPteradactylCharacterController flyer = Harness.Get<AIPteradactylCharacterController>("AIPteradactylCharacterController");
		Assert.True(flyer.PterdactylObj.activeSelf);
		// Outside its box it turns half a degree a frame, so within one full turn it is back in.
		Vector3 at = flyer.transform.position;
		// The 720 cap is one full turn at half a degree a frame, 720 × 0.5 = 360. The flyer must
		// then be inside x 50..555 and z -500..50, at height 39 to one decimal place.
		for (int i = 0; i < 720 && (at.x < 50 || at.x > 555 || at.z < -500 || at.z > 50); i++, at = flyer.transform.position) EngineHost.Frame();
		Assert.InRange(at.x, 50, 555);
		Assert.InRange(at.z, -500, 50);
		Assert.Equal(39, flyer.transform.position.y, 1);
		// The player goes 30 units ahead of the flyer on the ground 39 units below it, which
		// within 30 frames should start a swoop.
		Player().position = flyer.transform.position + flyer.transform.forward * 30 - new Vector3(0, 39, 0);
		EngineHost.Frames(30);
		Assert.True(flyer.PterdactylSwoop);
		Shoot(flyer.transform.position);
		Assert.True(flyer.PterdactylDead);
		// The one-shot kill should leave an object named PterRagBody. After 110 frames the flyer
		// should be back at least 175 units from the player.
		Assert.NotNull(GameObject.Find("PterRagBody"));
		EngineHost.Frames(110);
		Assert.False(flyer.PterdactylDead);
		Assert.True(Vector3.Distance(flyer.transform.position, Player().position) >= 175);
		Assert.Equal(10, Harness.Get<DinosaurMainLoop>("MainLoop").XPBarNo);
	}

	[Fact]
	public void Rules_ThrownMineUnderTheFlyerKillsIt()
	{
		// Slot 45 unlocks mines, as GameLoopTests checks, so UseProxMine can place one.
		StartUnlocked(2, 45);
		AIPteradactylCharacterController flyer = Harness.Get<AIPteradactylCharacterController>("AIPteradactylCharacterController");
		Player().position = flyer.transform.position + flyer.transform.forward * 30 - new Vector3(0, 39, 0);
		Harness.Find("AIHumanCharacterControllerJS").SendMessage("UseProxMine");
		EngineHost.Frames(20);
		Assert.True(Human().ProxMineObj[1].activeSelf);
		Vector3 away = flyer.transform.position - Player().position;
		// The player steps 3.5 units from the second mine, flattened to the ground plane, on the
		// side away from the flyer. The flyer must die over the mine and the mine be used up
		// without killing the player.
		Player().position = Human().ProxMineTransform[1].position + new Vector3(away.x, 0, away.z).normalized * 3.5f;
		for (int i = 0; i < 400 && !flyer.PterdactylDying && !flyer.PterdactylDead; i++) EngineHost.Frame();
		// One more frame lets a dying flyer become dead.
		EngineHost.Frame();
		Assert.True(flyer.PterdactylDead);
		Assert.False(Human().ProxMineObj[1].activeSelf);
		Assert.False(Human().RangerDead);
	}

	[Fact]
	public void Job34_ScarabsPopOutOfAMoundAndAShotKillsOne()
	{
		StartUnlocked(3);
		AIScarabCharacterController scarabs = Harness.Get<AIScarabCharacterController>("AIScarabCharacterController");
		Assert.False(scarabs.ScarabsComingOut);
		// Standing 3 units from the first mound should bring out between 3 and 11 scarabs within
		// 1000 frames.
		Player().position = scarabs.ScarabMoundsTransform[0].position + new Vector3(3, 0, 0);
		for (int i = 0; i < 1000 && !scarabs.ScarabsComingOut; i++) EngineHost.Frame();
		Assert.InRange(scarabs.ScarabsHowMany, 3, 11);
		Assert.True(scarabs.ScarabAllObj.activeSelf);
		EngineHost.Frames(80);
		Assert.False(scarabs.ScarabPopingOut[0]);
		Shoot(scarabs.ScarabTransform[0].position);
		// Which scarab the shot hits is not fixed, so the index is taken as the first one marked
		// dying.
		int shot = System.Array.IndexOf(scarabs.ScarabDying, true);
		Assert.InRange(shot, 0, scarabs.ScarabsHowMany - 1);
		EngineHost.Frames(40);
		Assert.False(scarabs.ScarabObj[shot].activeSelf);
		Assert.True(scarabs.ScarabsComingOut);
		Assert.Equal(2, Harness.Get<DinosaurMainLoop>("MainLoop").XPBarNo);
		// Moving 100 units away should send every scarab back within one frame.
		Player().position += new Vector3(0, 0, 100);
		EngineHost.Frame();
		Assert.False(scarabs.ScarabsComingOut || scarabs.ScarabAllObj.activeSelf);
	}

	[Fact]
	public void Job35_OctopusAppearsNearItsSpawnAndKillsOnContact()
	{
		StartUnlocked(4);
		AOctopusCharacterController octopus = Harness.Get<AOctopusCharacterController>("AOctopusCharacterController");
		// Standing 25 units from the second spawn point should bring the octopus out within 600
		// frames.
		Player().position = octopus.OctopusSpawnTransfom[1].position + new Vector3(-25, 0, 0);
		for (int i = 0; i < 600 && !octopus.OctopusOut; i++) EngineHost.Frame();
		Assert.True(octopus.OctopusObj.activeSelf);
		bool woosh = false, thump = false;
		// Each sound is OR-ed over all 30 frames, since either may have stopped by the last one.
		for (int i = 0; i < 30; i++)
		{
			EngineHost.Frame();
			woosh |= octopus.OctopusWooshSound.isPlaying;
			thump |= octopus.OctopusThunpSound.isPlaying;
		}
		Assert.True(woosh && thump);
		Assert.False(Human().RangerDead);
		// Standing on the fourth collide point must kill the ranger on the next frame.
		Player().position = octopus.OctopusCollideTransfom[3].position;
		EngineHost.Frame();
		Assert.True(Human().RangerDead);
	}

	[Fact]
	public void Job36_SnakeHeadsForItsDestination()
	{
		Harness.StartGame();
		AIPythonCharacterController python = Harness.Get<AIPythonCharacterController>("AIPythonCharacterController");
		// The snake's NavMesh destination must be its SnakeDestination, and the snake must start
		// within 39 units of it.
		Assert.Equal(python.SnakeDestination.position, python.AnimalNavMeshAgent.destination);
		Assert.True(Vector3.Distance(python.transform.position, python.SnakeDestination.position) < 39);
	}
}
