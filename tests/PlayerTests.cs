/*
 * These tests exercise the player inside the running game scene: gun and reload, pick-ups and
 * their caps, healing and mines, death and respawn, traps, area effects, the follow camera and the
 * zip line. Each test either calls StartGame or goes through the menu with Play, which marks shop
 * slots bought before loading so that upgrades such as unlimited clips or mines apply from the
 * start. Input is fed as key, click and axis events with explicit frame counts. Results are read
 * back from PlayerPrefs, component fields and UI labels. Many frame counts sit just either side of
 * a timing threshold, so changing a delay in the game shifts these numbers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static AIHumanCharacterControllerJS Human()
	{
		return Harness.Get<AIHumanCharacterControllerJS>("AIHumanCharacterControllerJS");
	}

	/// <summary>
	/// Slots are written as 2 before PlayClicked, and the 300 frames let the game scene finish
	/// starting before the test acts.
	/// </summary>
	static void Play(params string[] bought)
	{
		foreach (string slot in bought) PlayerPrefs.SetInt("ShopSQBought" + slot, 2);
		Harness.Find("MenuMainLoop").SendMessage("PlayClicked");
		EngineHost.Frames(300);
	}

	/// <summary>
	/// Each shot is one left click followed by 8 frames, so every call to Shoot counts as one shot
	/// in the reload arithmetic below.
	/// </summary>
	static void Shoot(int shots)
	{
		for (int i = 0; i < shots; i++)
		{
			EngineHost.Click(0);
			EngineHost.Frames(8);
		}
	}

	/// <summary>
	/// Ragdolls are counted by clone name, so a second death drop would show as 2.
	/// </summary>
	static int Ragdolls()
	{
		return EngineHost.Objects().Count(g => g.name == "RangerRagdoll(Clone)");
	}

	[Fact]
	public void Job22_TapFiresTheGunRayIntoTheRaptorAndAHoldOpensTheItems()
	{
		Harness.StartGame();
		AIHumanCharacterControllerJS human = Human();
		WeaponStateController gun = human.OurWeaponStateController;
		AICharacterControllerBackUp raptor = Harness.Get<AICharacterControllerBackUp>("AICharacterControllerBackUp");
		// One shot takes the clip from 8 to 7.
		Shoot(1);
		Assert.Equal(7, gun.bullets);
		// One frame of Mouse Y at -2 changes the aim. The raptor is then placed 9 units ahead, so
		// the next tap's ray hits it and AnimalHitCount becomes 1.
		EngineHost.SetAxis("Mouse Y", -2);
		EngineHost.Frame();
		EngineHost.SetAxis("Mouse Y", 0);
		raptor.AnimalTransform.position = human.HumanTransform.position + new Vector3(0, 0, 9);
		// A press and release in the same frame is a tap. It fires, saving 6 bullets, hides bullet
		// icon 7, keeps icon 6 and shows 3 spare clips.
		human.gameObject.SendMessage("FirePressed");
		human.gameObject.SendMessage("FireReleased");
		EngineHost.Frame();
		Assert.Equal(6, PlayerPrefs.GetInt("bullets"));
		Assert.False(human.OurDinoMainLoop.GunClipBullets[7].activeSelf);
		Assert.True(human.OurDinoMainLoop.GunClipBullets[6].activeSelf);
		Assert.Equal("3", human.OurDinoMainLoop.GunClipsNoLabel.text);
		Assert.Equal(1, raptor.AnimalHitCount);
		EngineHost.Frames(10);
		// A held press opens the items view after 38 frames but not after 30. It holsters the gun
		// without firing, so bullets stay at 6.
		human.gameObject.SendMessage("FirePressed");
		EngineHost.Frames(30);
		Assert.False(human.ItemsView);
		EngineHost.Frames(8);
		Assert.True(human.ItemsView);
		Assert.True(human.ItemMediKitObj.activeSelf);
		Assert.False(gun.gunOn);
		Assert.Equal(6, gun.bullets);
	}

	[Fact]
	public void Rules_GunReloadsSevenFromAClipAndStopsWhenTheClipsRunOut()
	{
		Harness.StartGame();
		WeaponStateController gun = Human().OurWeaponStateController;
		// Eight shots empty the 8-round clip with 3 spare clips left. The ninth reloads 7 from a
		// clip and fires one, giving 6 bullets and 2 clips.
		Shoot(8);
		Assert.Equal(0, gun.bullets);
		Assert.Equal(3, gun.GunClipsNo);
		Shoot(1);
		Assert.Equal(6, gun.bullets);
		Assert.Equal(2, PlayerPrefs.GetInt("GunClipsNo"));
		// The remaining 6 + 7 + 7 = 20 rounds are exactly used up by twenty shots, ending with 0
		// bullets and 0 clips.
		Shoot(20);
		Assert.Equal(0, gun.bullets);
		Assert.Equal(0, gun.GunClipsNo);
		// Firing with nothing left changes nothing; the label shows 0 clips and bullet icon 1 is
		// hidden.
		Shoot(1);
		Assert.Equal(0, PlayerPrefs.GetInt("bullets"));
		Assert.Equal("0", Human().OurDinoMainLoop.GunClipsNoLabel.text);
		Assert.False(Human().OurDinoMainLoop.GunClipBullets[1].activeSelf);
	}

	[Fact]
	public void Rules_UnlimitedClipsReloadWithoutUsingAClip()
	{
		Harness.StartAtMenu();
		// With slot 39 bought, nine shots still reload to 6 bullets, but GunClipsNo stays at 3.
		Play("39");
		WeaponStateController gun = Human().OurWeaponStateController;
		Shoot(9);
		Assert.Equal(6, gun.bullets);
		Assert.Equal(3, PlayerPrefs.GetInt("GunClipsNo"));
	}

	[Fact]
	public void Job23_ReturnOpensItemsHHealsAndAThrownMineExplodesBesideThePlayer()
	{
		Harness.StartAtMenu();
		PlayerPrefs.SetInt("MediKitsNo", 1);
		// One medikit is saved beforehand, and slot 45 makes the mines entry appear in the items
		// view.
		Play("45");
		AIHumanCharacterControllerJS human = Human();
		EngineHost.Press("return");
		EngineHost.Frame();
		EngineHost.Release("return");
		Assert.True(human.ItemsView);
		Assert.True(human.ItemMinesObj.activeSelf);
		// H uses the only medikit, restoring health to 100%, and closes the items view.
		EngineHost.Press("h");
		EngineHost.Frame();
		EngineHost.Release("h");
		Assert.Equal(100, PlayerPrefs.GetInt("HealthBarNoAmount"));
		Assert.Equal("100%", human.HealthPercentLabel.text);
		Assert.Equal(0, PlayerPrefs.GetInt("MediKitsNo"));
		Assert.False(human.ItemsView);
		Assert.False(human.ProxMineObj[1].activeSelf);
		// The thrown mine appears after 20 frames and uses one of three. About 90 frames later it
		// explodes, the count is back to 3, and the player beside it dies.
		human.gameObject.SendMessage("UseProxMine");
		EngineHost.Frames(20);
		Assert.True(human.ProxMineObj[1].activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("ProxMineCount"));
		EngineHost.Frames(90);
		Assert.False(human.ProxMineObj[1].activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("ProxMineCount"));
		Assert.True(human.RangerDead);
		Assert.True(human.BloodSlashGUIObj.activeSelf);
	}

	[Fact]
	public void Job24_WalkingOntoAGasCanPicksItUpAndPlacesItAgainElsewhere()
	{
		Harness.StartGame();
		AIHumanCharacterControllerJS human = Human();
		Vector3 can = human.GasCanTrans[0].position;
		// The first gas can spot holds either a tent or a shack object, chosen by
		// PickUpGasCanIsTent, and the chosen one must be visible.
		Assert.True(human.PickUpGasCanIsTent[0] ? human.SupplyTentGasCanObj[human.PickUpGasCanActiveNo[0]].activeSelf : human.ShackGasCanObj[human.PickUpGasCanActiveNo[0]].activeSelf);
		// Stepping onto the can raises GasCansNo to 2 and moves the can more than 60 units away.
		human.HumanTransform.position = can;
		EngineHost.Frame();
		Assert.Equal(2, PlayerPrefs.GetInt("GasCansNo"));
		Assert.Equal("2", human.GasCansNoLabel.text);
		Assert.True(Vector3.Distance(human.GasCanTrans[0].position, can) > 60);
	}

	[Fact]
	public void Rules_PickUpsStopAtNineGasCansNineClipsAndThreeMedikits()
	{
		Harness.StartAtMenu();
		// Each count starts one below its cap, so the first pick-up reaches the cap and the second
		// must be refused.
		PlayerPrefs.SetInt("GasCansNo", 8);
		PlayerPrefs.SetInt("GunClipsNo", 8);
		PlayerPrefs.SetInt("MediKitsNo", 2);
		Play();
		AIHumanCharacterControllerJS human = Human();
		Transform[][] kinds = { human.GasCanTrans, human.GunClipTrans, human.MediKitTrans };
		string[] keys = { "GasCansNo", "GunClipsNo", "MediKitsNo" };
		int[] caps = { 9, 9, 3 };
		for (int k = 0; k < 3; k++)
		{
			human.HumanTransform.position = kinds[k][0].position;
			EngineHost.Frame();
			Assert.Equal(caps[k], PlayerPrefs.GetInt(keys[k]));
			// At the cap the pick-up is not taken: the count holds and the spot keeps its
			// position.
			Vector3 next = kinds[k][0].position;
			human.HumanTransform.position = next;
			EngineHost.Frame();
			Assert.Equal(caps[k], PlayerPrefs.GetInt(keys[k]));
			Assert.Equal(next, kinds[k][0].position);
		}
		Assert.Equal(9, human.OurWeaponStateController.GunClipsNo);
		Assert.Equal("3", human.MediKitsNoLabel.text);
	}

	[Fact]
	public void Rules_PickUpsAndScrollsStillRespawnWhenEveryPointIsNearThePlayer()
	{
		Harness.StartGame();
		AIHumanCharacterControllerJS human = Human();
		Vector3 here = human.GunClipTrans[0].position;
		// Every respawn point is moved onto the player, so no point is far from the player. The 10
		// second limit on the task fails the test if the respawn search never finishes.
		foreach (Transform point in human.SupplyTentGunClipTrans.Concat(human.ShackGunClipTrans).Concat(human.SupplyTentMediKitTrans).Concat(human.ShackMediKitTrans).Concat(human.SupplyTentQuestScrollTrans).Concat(human.ShackQuestScrollTrans))
		point.position = here;
		human.MediKitTrans[0].position = here;
		int clips = PlayerPrefs.GetInt("GunClipsNo"), kits = PlayerPrefs.GetInt("MediKitsNo");
		human.HumanTransform.position = here;
		Quest quest = Harness.Get<Quest>("Quest");
		Assert.True(System.Threading.Tasks.Task.Run(() =>
		{
			EngineHost.Frame();
			// Killing the quest's full count of animal 1 completes the quest, which also makes a
			// quest scroll spawn.
			for (int k = 0; k < quest.AnimalQuestKillNo; k++) Harness.Find("MainLoop").SendMessage("StatsSetUp", 1);
		}).Wait(10000));
		// Each pick-up still pays exactly once and respawns active, and the scroll lands on the
		// only point available.
		Assert.Equal((clips + 1, kits + 1), (PlayerPrefs.GetInt("GunClipsNo"), PlayerPrefs.GetInt("MediKitsNo")));
		Assert.True(human.PickUpGunClipActive[0] && human.PickUpMediKitActive[0] && human.PickUpQuestScrollActive[0]);
		Assert.Equal(here, human.QuestScrollTrans[0].position);
	}

	[Fact]
	public void Job25_WalkingOntoADroppedBonePaysOneXP()
	{
		Harness.StartGame();
		AIHumanCharacterControllerJS human = Human();
		while (!human.BonesAlive) human.BoneReward();
		human.HumanTransform.position = human.BoneTransform[1].position;
		EngineHost.Frame();
		// Touching bone 1 leaves no bone past index 0 active. After 45 frames XP equals
		// BonesAmount minus one.
		Assert.DoesNotContain(human.BoneObj.Skip(1), bone => bone.activeSelf);
		EngineHost.Frames(45);
		Assert.Equal(human.BonesAmount - 1, PlayerPrefs.GetInt("XPBarNoAmount"));
	}

	[Fact]
	public void Job26_DeathHidesTheControlsAndActivateRespawnsAtASpawnPoint()
	{
		Harness.StartGame();
		AIHumanCharacterControllerJS human = Human();
		human.HumanTransform.position = new Vector3(50, 0, 50);
		// Death hides the joystick and the player body, shows the blood overlay and drops one
		// ragdoll.
		human.OnDie();
		Assert.True(human.RangerDead);
		Assert.False(human.JoystickGUIObj.activeSelf);
		Assert.False(human.HumanSubObj.activeSelf);
		Assert.True(human.BloodSlashGUIObj.activeSelf);
		Assert.Equal(1, Ragdolls());
		// Activate respawns at one of three fixed points within a frame, removes the ragdoll and
		// turns the gun back on.
		human.Activate();
		EngineHost.Frame();
		Assert.False(human.RangerDead);
		Assert.Contains(human.HumanTransform.position, new[] { new Vector3(0, 0, -5), new Vector3(5, 0, -5), new Vector3(10, 0, -5) });
		Assert.Equal(0, Ragdolls());
		Assert.True(human.OurWeaponStateController.gunOn);
	}

	[Fact]
	public void Rules_HealthStopsAtZeroAndARepeatedFatalHitDropsNoSecondRagdoll()
	{
		Harness.StartGame();
		AIHumanCharacterControllerJS human = Human();
		GameObject main = Harness.Find("MainLoop");
		// A 40 point hit is fatal here. Health is held at 0 rather than going negative, and the
		// bar's x scale is 0.
		main.SendMessage("HealthMinus", 40);
		Assert.Equal(0, PlayerPrefs.GetInt("HealthBarNoAmount"));
		Assert.Equal("0%", human.HealthPercentLabel.text);
		Assert.Equal(0, human.HealthBarTransform.localScale.x);
		Assert.True(human.RangerDead);
		Assert.True(human.BloodSlashGUIObj.activeSelf);
		// A further hit while dead keeps health at 0 and drops no second ragdoll.
		main.SendMessage("HealthMinus", 5);
		Assert.Equal(0, PlayerPrefs.GetInt("HealthBarNoAmount"));
		Assert.Equal(1, Ragdolls());
	}

	[Fact]
	public void Job27_TrapFadesOutAndHides()
	{
		Harness.StartGame();
		AIHumanCharacterControllerJS human = Human();
		// The ground mesh shows at once. Trap 1 is still visible after 99 frames and is hidden by
		// 101, with its fading flag cleared.
		human.TrapFadeOut();
		Assert.True(human.TrapGrounMeshObj[1].activeSelf);
		EngineHost.Frames(99);
		Assert.True(human.TrapObj[1].activeSelf);
		EngineHost.Frames(2);
		Assert.False(human.TrapObj[1].activeSelf);
		Assert.False(human.TrapFadingObj[1]);
	}

	[Fact]
	public void Job28_SnowNearItsAreaAndWaterSplashesOnFoot()
	{
		Harness.StartGame();
		AIHumanCharacterControllerJS human = Human();
		Assert.True(human.SnowObj.activeSelf);
		human.HumanTransform.position = new Vector3(250, 0, -50);
		// The 36 frames let the area checks run after the move. At (250, 0, -50) snow is off and
		// the splash shows at a height of 1.03.
		EngineHost.Frames(36);
		Assert.False(human.SnowObj.activeSelf);
		Assert.True(human.WaterSplash.activeSelf);
		Assert.Equal(1.03f, human.WaterSplashTransform.position.y, 3);
		human.HumanTransform.position = new Vector3(0, 0, 60);
		EngineHost.Frames(36);
		Assert.False(human.WaterSplash.activeSelf);
	}

	[Fact]
	public void Job29_CameraFollowsThePlayerWithInvertedMouseAimFromTheOptions()
	{
		Harness.StartAtMenu();
		// Invert Y is set from the options before play, so the game starts with inverted aim.
		Harness.Get<MenuMainLoop>("MenuMainLoop").InvertYCheckbox.isChecked = true;
		Harness.Find("MenuMainLoop").SendMessage("InvertYClicked");
		Play();
		AIHumanCharacterControllerJS human = Human();
		Transform camera = Harness.Find("ShooterGameCamera").transform;
		human.HumanTransform.position = new Vector3(20, 0, 20);
		// With inversion, Mouse Y at +2 raises the camera above 1.6 and tilts it down. The camera
		// stays within about 3 units of (20, 1.6, 20) and behind the player on z.
		EngineHost.SetAxis("Mouse Y", 2);
		EngineHost.Frame();
		EngineHost.SetAxis("Mouse Y", 0);
		Assert.True(camera.position.y > 1.6f);
		Assert.True(camera.forward.y < 0);
		Assert.True(Vector3.Distance(camera.position, new Vector3(20, 1.6f, 20)) < 3.01f);
		Assert.True(camera.position.z < 20);
	}

	/// <summary>
	/// This is shared setup for the zip tests. Standing on the start point shows the strap item,
	/// and after space the ride begins between 30 and 33 frames after the press.
	/// </summary>
	static AIZipLineControllerJS StrapOn()
	{
		Harness.StartGame();
		AIZipLineControllerJS zip = Harness.Get<AIZipLineControllerJS>("AIZipLineControllerJS");
		Human().HumanTransform.position = zip.HumanZipLineStartTransform.position;
		EngineHost.Frame();
		Assert.True(zip.ItemStrapObj.activeSelf);
		EngineHost.Press("space");
		EngineHost.Frame();
		EngineHost.Release("space");
		EngineHost.Frames(28);
		Assert.False(zip.ZipLineInMotion);
		EngineHost.Frames(4);
		Assert.True(zip.ZipLineInMotion);
		return zip;
	}

	[Fact]
	public void Job30_ZipLineStrapsOnRidesAndDropsTheReleasedPlayerToTheGround()
	{
		AIZipLineControllerJS zip = StrapOn();
		AIHumanCharacterControllerJS human = Human();
		// While riding, the player object itself is inactive.
		Assert.False(human.gameObject.activeSelf);
		EngineHost.Frames(55);
		Vector3 ride = human.HumanTransform.position;
		Assert.True(ride.x > 10);
		// After 55 frames of riding a click releases the player. The sub-object falls 7, then 4
		// more, then lands at height 0 on the third frame.
		EngineHost.Click(0);
		EngineHost.Frame();
		Assert.True(zip.ZipLineRelease);
		Assert.Equal(ride.y - 7, zip.HumanSubTransform.position.y, 1);
		EngineHost.Frame();
		Assert.Equal(ride.y - 11, zip.HumanSubTransform.position.y, 1);
		EngineHost.Frame();
		Assert.Equal(0, zip.HumanSubTransform.position.y, 3);
		// About 32 frames after landing the player is active on the ground with the gun on, and
		// the sub-object is hidden.
		EngineHost.Frames(32);
		Assert.True(human.gameObject.activeSelf);
		Assert.False(zip.HumanSubObj.activeSelf);
		Assert.Equal(0, human.HumanTransform.position.y, 3);
		Assert.True(human.OurWeaponStateController.gunOn);
	}

	[Fact]
	public void Harmless_SpaceAwayFromTheZipLineStartDoesNotStrapOn()
	{
		Harness.StartGame();
		AIZipLineControllerJS zip = Harness.Get<AIZipLineControllerJS>("AIZipLineControllerJS");
		Vector3 at = Human().HumanTransform.position;
		// Away from the start point, space must not strap on, hide the player or move them.
		EngineHost.Press("space");
		EngineHost.Frame();
		EngineHost.Release("space");
		EngineHost.Frames(40);
		Assert.False(zip.ZipLineStrapOn);
		Assert.True(Human().gameObject.activeSelf);
		Assert.Equal(at, Human().HumanTransform.position);
	}

	[Fact]
	public void Harmless_ZipLineClickBefore51SwingFramesIsIgnored()
	{
		AIZipLineControllerJS zip = StrapOn();
		EngineHost.Frames(10);
		// A click only 10 frames into the ride leaves it moving with no release; Job30 shows that
		// a click after 55 frames does release.
		EngineHost.Click(0);
		EngineHost.Frame();
		Assert.True(zip.ZipLineInMotion);
		Assert.False(zip.ZipLineRelease);
	}
}
