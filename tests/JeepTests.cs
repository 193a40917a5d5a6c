/*
 * Checks the jeep: entering by walking up, exiting with a click, driving inputs, fuel burned from
 * saved cans and level, the rifle scope and its bullet. The helpers build on one another. Jeep
 * starts a session with the jeep bought and walks the player to it, Drive waits until it can be
 * driven, and RaiseRifle presses space for the scope. Tests then feed keys, axes and clicks and
 * check CarMain fields.
 */
using UnityEngine;
using Xunit;

public class JeepTests
{
	static CarMain Jeep(int cans = -1, int level = -1, bool unlimitedGas = false)
	{
		Harness.StartAtMenu();
		// The value 2 is expected to count as bought, like 1 elsewhere. Slot 40 is the unlimited
		// gas purchase.
		PlayerPrefs.SetInt("ShopSQBought6", 2);
		if (unlimitedGas) PlayerPrefs.SetInt("ShopSQBought40", 2);
		Harness.Find("MenuMainLoop").SendMessage("PlayClicked");
		EngineHost.Frames(300);
		// Fuel is written after the session has started, replacing whatever the start set, so it
		// is what the jeep reads on entering.
		if (cans >= 0)
		{
			PlayerPrefs.SetInt("GasCansNo", cans);
			PlayerPrefs.SetInt("GasLevelNo", level);
		}
		CarMain car = Harness.Get<CarMain>("CarMain");
		// Putting the player at 9,0,10 beside the jeep is what makes it enter on the next frame.
		car.HumanTransform.position = new Vector3(9, 0, 10);
		EngineHost.Frame();
		return car;
	}

	static CarMain Drive(int cans = -1, int level = -1, bool unlimitedGas = false)
	{
		CarMain car = Jeep(cans, level, unlimitedGas);
		// The 32 frames let the entry finish so the jeep can drive.
		EngineHost.Frames(32);
		Assert.True(car.CanJeepDrive);
		return car;
	}

	static CarMain RaiseRifle()
	{
		CarMain car = Drive();
		Key("space");
		EngineHost.Frames(32);
		Assert.True(car.DisplayScope);
		return car;
	}

	/// <summary>
	/// The key is held for exactly one frame so it registers once.
	/// </summary>
	static void Key(string key)
	{
		EngineHost.Press(key);
		EngineHost.Frame();
		EngineHost.Release(key);
	}

	static AICharacterControllerBackUp RaptorAhead(CarMain car, float distance)
	{
		AICharacterControllerBackUp raptor = Harness.Get<AICharacterControllerBackUp>("AICharacterControllerBackUp");
		// The raptor is placed along the camera's view, so a negative distance puts it behind.
		raptor.transform.position = car.CameraTransform.position + car.CameraTransform.forward * distance;
		return raptor;
	}

	[Fact]
	public void Job19_WalkingUpEntersTheJeepAndAClickExitsBesideIt()
	{
		CarMain car = Jeep();
		Assert.True(car.JeepEnter);
		Assert.False(car.HumanObj.activeSelf);
		// x1 and 100% mean one full can, the defaults.
		Assert.Equal("x1", car.GasCansNoLabel.text);
		Assert.Equal("100%", car.GasCansPercentLabel.text);
		EngineHost.Frames(32);
		Assert.True(car.CanJeepDrive);
		Assert.True(car.WalkButtonGUIObj.activeSelf);
		// A click exits and puts the player at 8.4,0.2,9.8 beside the jeep. A counter then blocks
		// re-entry: JeepEnter is false after 95 frames and true again 15 frames later.
		EngineHost.Click(0);
		EngineHost.Frames(40);
		Assert.True(car.HumanObj.activeSelf);
		Assert.False(car.CanJeepDrive);
		Assert.Equal(new Vector3(8.4f, 0.2f, 9.8f), car.HumanTransform.position);
		Assert.True(car.JeepEnterCounterObj.activeSelf);
		EngineHost.Frames(95);
		Assert.False(car.JeepEnter);
		EngineHost.Frames(15);
		Assert.False(car.JeepEnterCounterObj.activeSelf);
		Assert.True(car.JeepEnter);
	}

	[Fact]
	public void Rules_AnimalsNoticeThePlayerInTheParkedJeep()
	{
		CarMain car = Drive();
		AICharacterControllerBackUp raptor = RaptorAhead(car, 15);
		// A raptor 15 units ahead must leave its idle state within 900 frames, even though the
		// player sits in the parked jeep.
		for (int i = 0; i < 900 && raptor.AnimalIdle; i++) EngineHost.Frame();
		Assert.False(raptor.AnimalIdle);
	}

	[Fact]
	public void Job20_DrivingSendsThrottleAndSteeringAndBurnsSavedFuel()
	{
		CarMain car = Drive();
		EngineHost.Press("up");
		EngineHost.Press("left");
		// Up and left for 76 frames give gear 1, full throttle, full left steer and no handbrake.
		// They also burn one percent of fuel, saved as 99.
		EngineHost.Frames(76);
		Assert.Equal(1, car.Cars[0].gearInput);
		Assert.Equal(1f, car.Cars[0].motorInput);
		Assert.Equal(-1f, car.Cars[0].steerInput);
		Assert.Equal(0f, car.Cars[0].handbrakeInput);
		Assert.Equal("99%", car.GasCansPercentLabel.text);
		Assert.Equal(99, PlayerPrefs.GetInt("GasLevelNo"));
		// At 250,0,-50 the jeep is in water and the splash shows at height 1.03. VarInit must then
		// stop driving and the idle sound.
		car.transform.position = new Vector3(250, 0, -50);
		EngineHost.Frames(21);
		Assert.True(car.WaterSplash.activeSelf);
		Assert.Equal(1.03f, car.WaterSplashTransform.position.y, 3);
		Harness.Find("MainLoop").SendMessage("VarInit");
		Assert.False(car.CanJeepDrive || car.OurCarWheel1.CanJeepDrive || car.EngineIdleSound.isPlaying);
	}

	[Fact]
	public void Job21_RifleRaisesZoomsAndShootingTheGlassBreaksItForXP()
	{
		CarMain car = RaiseRifle();
		Assert.False(car.CanJeepDrive);
		Assert.Equal(60f, car.OurCamera.fieldOfView);
		// Holding w for 20 frames zooms from a field of view of 60 to 1, with far clip 209.
		EngineHost.Press("w");
		EngineHost.Frames(20);
		EngineHost.Release("w");
		Assert.Equal(1f, car.OurCamera.fieldOfView);
		Assert.Equal(209f, car.OurCamera.farClipPlane);
		// The downward mouse tilt aims the shot at the windscreen. Hitting it breaks the glass,
		// costs 5 XP and uses up a bullet icon.
		EngineHost.SetAxis("Mouse Y", -1);
		EngineHost.Frames(10);
		EngineHost.SetAxis("Mouse Y", 0);
		EngineHost.Click(0);
		EngineHost.Frame();
		Assert.False(car.BulletFiring);
		Assert.False(car.JeepWindScreenObj.activeSelf);
		Assert.True(car.JeepGlassInsideObj.activeSelf);
		Assert.Equal("-5XP", Harness.Get<DinosaurMainLoop>("MainLoop").SungaAwayLabel.text);
		Assert.True(car.RiffleBulletGUIObj[2].activeSelf);
		Assert.False(car.RiffleBulletGUIObj[3].activeSelf);
		Key("space");
		EngineHost.Frames(32);
		Assert.True(car.CanJeepDrive);
		Assert.Equal(60f, car.OurCamera.fieldOfView);
	}

	[Fact]
	public void Rules_GearsFollowSpeedAndPedalsAndPauseHoldsTheHandbrake()
	{
		CarMain car = Drive();
		CarControl control = car.Cars[0];
		// Down from standstill reverses with throttle in gear -1. Moving forward at 6, the same
		// key brakes in gear 1 instead, and the idle pitch reads 2.
		EngineHost.Press("down");
		EngineHost.Frame();
		Assert.Equal(-1, control.gearInput);
		Assert.Equal(1f, control.motorInput);
		Assert.Equal(0f, control.brakeInput);
		car.JeepRigidBody.velocity = car.JeepTransform.forward * 6;
		EngineHost.Frame();
		Assert.Equal(1, control.gearInput);
		Assert.Equal(0f, control.motorInput);
		Assert.Equal(1f, control.brakeInput);
		Assert.Equal(2f, car.EngineIdleSound.pitch, 3);
		EngineHost.Release("down");
		// The Jump axis holds the handbrake only while it is set. Pausing overrides a held up key
		// with zero throttle and full handbrake.
		EngineHost.SetAxis("Jump", 1);
		EngineHost.Frame();
		Assert.Equal(1f, control.handbrakeInput);
		EngineHost.SetAxis("Jump", 0);
		EngineHost.Frame();
		Assert.Equal(0f, control.handbrakeInput);
		EngineHost.Press("up");
		Harness.Find("NGUIMessages").SendMessage("PauseClicked");
		EngineHost.Frame();
		Assert.Equal(0f, control.motorInput);
		Assert.Equal(1f, control.handbrakeInput);
	}

	[Fact]
	public void Rules_FuelOpensANewCanThenExitsWithNoneLeftAndUnlimitedGasNeverBurns()
	{
		// One can with an empty level opens that can, leaving 0 cans and a level of 100. No cans
		// at 1% burns down to 0% and then exits the jeep. With unlimited gas the fuel GUI is
		// hidden and the level never drops.
		CarMain car = Drive(1, 0);
		EngineHost.Frames(76);
		Assert.Equal("x0", car.GasCansNoLabel.text);
		Assert.Equal("100%", car.GasCansPercentLabel.text);
		Assert.Equal(0, PlayerPrefs.GetInt("GasCansNo"));
		Assert.Equal(100, PlayerPrefs.GetInt("GasLevelNo"));
		car = Drive(0, 1);
		EngineHost.Frames(76);
		Assert.Equal("0%", car.GasCansPercentLabel.text);
		Assert.True(car.CanJeepDrive);
		EngineHost.Frames(76);
		Assert.True(car.JeepExit);
		EngineHost.Frames(40);
		Assert.True(car.HumanObj.activeSelf);
		car = Drive(0, 0, true);
		Assert.False(car.GasCansGUIObj.activeSelf);
		EngineHost.Frames(160);
		Assert.Equal(0, PlayerPrefs.GetInt("GasLevelNo"));
		Assert.True(car.CanJeepDrive);
	}

	[Fact]
	public void Rules_ExitNeedsGroundMoreThanHalfBelowThatIsNotAWall()
	{
		CarMain car = Drive();
		// A rock 2.6 tall centred at 1.3 fills the exit spot from 0 to 2.6, so exit is refused. A
		// unit cube tagged Wall is refused too. Once untagged, the player stands 0.2 above its
		// top, at 1.2.
		GameObject rock = new GameObject("Rock");
		rock.transform.position = new Vector3(8.4f, 1.3f, 9.8f);
		rock.AddComponent<Collider>().size = new Vector3(1, 2.6f, 1);
		EngineHost.Click(0);
		EngineHost.Frame();
		Assert.False(car.JeepExit);
		rock.transform.position = new Vector3(8.4f, 0.5f, 9.8f);
		rock.GetComponent<Collider>().size = Vector3.one;
		rock.tag = "Wall";
		EngineHost.Click(0);
		EngineHost.Frame();
		Assert.False(car.JeepExit);
		Assert.True(car.CanJeepDrive);
		rock.tag = "Untagged";
		EngineHost.Click(0);
		EngineHost.Frames(40);
		Assert.Equal(new Vector3(8.4f, 1.2f, 9.8f), car.HumanTransform.position);
	}

	[Fact]
	public void Rules_RifleHitsWithin30AtOnceElseTheSlowBulletHitsOnItsWayOrEndsAt175()
	{
		CarMain car = RaiseRifle();
		// Within 30 units the hit is instant, with no flying bullet and the camera kept. At 40 the
		// slow bullet replaces the camera and hits 15 frames later. Behind the jeep nothing is hit
		// and the bullet ends 175 to 178 units out.
		AICharacterControllerBackUp raptor = RaptorAhead(car, 20);
		EngineHost.Click(0);
		EngineHost.Frame();
		Assert.Equal(1, raptor.AnimalHitCount);
		Assert.False(car.BulletFiring);
		Assert.True(car.CameraObj.activeSelf);
		EngineHost.Frames(15);
		RaptorAhead(car, 40);
		EngineHost.Click(0);
		EngineHost.Frame();
		Assert.True(car.RiffleBulletObj.activeSelf);
		Assert.False(car.CameraObj.activeSelf);
		Assert.Equal(1, raptor.AnimalHitCount);
		EngineHost.Frames(15);
		Assert.Equal(2, raptor.AnimalHitCount);
		Assert.False(car.BulletFiring);
		Assert.True(car.CameraObj.activeSelf);
		RaptorAhead(car, -40);
		EngineHost.Click(0);
		EngineHost.Frames(60);
		Assert.True(car.BulletFiring);
		EngineHost.Frames(15);
		Assert.False(car.BulletFiring);
		Assert.InRange(car.BulletDistance, 175f, 178f);
		Assert.Equal(2, raptor.AnimalHitCount);
	}

	[Fact]
	public void Mistake_EnteringWithNoFuelOnlyShowsTheFuelGui()
	{
		// With no cans and no fuel, walking up only shows the fuel GUI and the player never
		// enters.
		CarMain car = Jeep(0, 0);
		Assert.True(car.GasCansGUIObj.activeSelf);
		EngineHost.Frames(32);
		Assert.False(car.JeepEnter);
		Assert.False(car.CanJeepDrive);
		Assert.True(car.HumanObj.activeSelf);
	}
}
