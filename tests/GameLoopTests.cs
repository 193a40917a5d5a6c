/*
 * Checks the session flow around the main loop. This covers what PlayClicked sets up from
 * PlayerPrefs and shop flags, and how edition and quality keys trim the scene and view distance.
 * It also covers how map areas stream in by player position, and how health, XP awards, the menu
 * and the radar react. Tests write PlayerPrefs between StartAtMenu and Play so the session reads
 * them at start. They then assert on labels, PlayerPrefs and controller fields after fixed frame
 * counts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameLoopTests
{
	static DinosaurMainLoop Main
	{
		get { return Harness.Get<DinosaurMainLoop>("MainLoop"); }
	}

	static Transform Player
	{
		get { return Harness.Find("AIHumanCharacterControllerJS").transform; }
	}

	/// <summary>
	/// PlayClicked is sent to the menu object. The default of 300 frames is the settle time the
	/// assertions expect.
	/// </summary>
	static void Play(int frames = 300)
	{
		Harness.Find("MenuMainLoop").SendMessage("PlayClicked");
		EngineHost.Frames(frames);
	}

	/// <summary>
	/// Map areas are the loaded scene names starting with Map, in load order, with a repeat for
	/// each reload.
	/// </summary>
	static string[] Maps()
	{
		return EngineHost.LoadedScenes.Where(s => s.StartsWith("Map")).ToArray();
	}

	[Fact]
	public void Job09_SessionStartSpawnsUnlocksAndLoadsTheHud()
	{
		Harness.StartAtMenu();
		PlayerPrefs.SetInt("ShopSQBought6", 1);
		PlayerPrefs.SetInt("ShopSQBought45", 1);
		Play();
		// The player must appear at one of the three points HumanSpawn0 to HumanSpawn2.
		Assert.Contains(Player.position, Enumerable.Range(0, 3).Select(i => Harness.Find("HumanSpawn" + i).transform.position));
		Assert.Equal("Map1", Maps()[0]);
		// Slot 6 turns the jeep on while the bike stays off, and slot 45 gives 3 mines.
		Assert.True(Harness.Get<CarMain>("CarMain").JeepOn);
		Assert.False(Harness.Get<BikeMain>("BikeMain").BikeOn);
		Assert.Equal(3, PlayerPrefs.GetInt("ProxMineCount"));
		// With nothing saved, the HUD shows the defaults: 15% health, 3 clips and a full gas can.
		Assert.Equal("15%", Main.HealthPercentLabel.text);
		Assert.Equal("3", Main.GunClipsNoLabel.text);
		Assert.Equal("100%", Main.GasCansPercentLabel.text);
		Assert.Equal("Quest : Kill", Harness.Get<Quest>("Quest").AnimalQuestTitleLabel.text);
		Assert.True(Main.OurCamera.enabled);
	}

	[Fact]
	public void Rules_SessionStartResetsOnlyInvalidSavedValues()
	{
		Harness.StartAtMenu();
		// Only the negative XP values count as invalid and are reset to 0. The other saved values
		// are in range and must show unchanged.
		PlayerPrefs.SetInt("XPBarNoAmount", -20);
		PlayerPrefs.SetFloat("XPBarFloatNo", -20);
		PlayerPrefs.SetInt("HealthBarNoAmount", 40);
		PlayerPrefs.SetInt("GunClipsNo", 5);
		PlayerPrefs.SetInt("GasCansNo", 2);
		PlayerPrefs.SetInt("GasLevelNo", 40);
		Play();
		Assert.Equal(0, PlayerPrefs.GetInt("XPBarNoAmount"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("XPBarFloatNo"));
		Assert.Equal("0%", Main.XPPercentLabel.text);
		Assert.Equal("40%", Main.HealthPercentLabel.text);
		Assert.Equal("5", Main.GunClipsNoLabel.text);
		Assert.Equal("2", Main.GasCansNoLabel.text);
		Assert.Equal("40%", Main.GasCansPercentLabel.text);
	}

	[Fact]
	public void Rules_MinesAreGivenOnlyOnce()
	{
		Harness.StartAtMenu();
		PlayerPrefs.SetInt("ShopSQBought45", 1);
		Play();
		// Lowering the count after the first session shows the second Play does not hand out 3
		// mines again, though mines stay unlocked.
		PlayerPrefs.SetInt("ProxMineCount", 1);
		Main.SendMessage("GameToMenu");
		EngineHost.Frames(100);
		Play();
		Assert.Equal(1, PlayerPrefs.GetInt("ProxMineCount"));
		Assert.True(Harness.Get<AIHumanCharacterControllerJS>("AIHumanCharacterControllerJS").MinesUnlocked);
	}

	/// <summary>
	/// Sets up one edition: PCVersion cleared, the edition key set, and AndroidQuality. Kindle also
	/// sets AndroidVersion, so it counts as Android too. A null edition sets no edition key.
	/// </summary>
	static DinosaurMainLoop PlayEdition(string edition, int quality)
	{
		Harness.StartAtMenu();
		PlayerPrefs.SetInt("PCVersion", 0);
		if (edition != null) PlayerPrefs.SetInt(edition, 1);
		if (edition == "KindleVersion") PlayerPrefs.SetInt("AndroidVersion", 1);
		PlayerPrefs.SetInt("AndroidQuality", quality);
		Play();
		return Main;
	}

	/// <summary>
	/// Lists which of four scene objects survive, by whether an object named with the tag plus
	/// Tagged still exists, always in the same order.
	/// </summary>
	static string Kept()
	{
		return string.Join(" ", new[] { "DeerRemove", "Leaf", "Leaf5", "Leaf7" }.Where(t => Harness.Find(t + "Tagged") != null));
	}

	[Fact]
	public void Job10_AndroidLowQualityStripsTheSceneAndShortensTheView()
	{
		// Quality 1 on Android removes all four and hides the water. It also turns shadows off and
		// sets far clip and fog end to 55, with cull distances of 50 on layer 14 and 45 on layer
		// 2.
		DinosaurMainLoop main = PlayEdition("AndroidVersion", 1);
		Assert.Equal("", Kept());
		Assert.False(main.OurLightWaterObj.activeSelf);
		Assert.False(main.OurSceneController.ShadowsOn);
		Assert.Equal(55, main.OurCamera.farClipPlane);
		Assert.Equal(50, main.OurCamera.layerCullDistances[14]);
		Assert.Equal(45, main.OurCamera.layerCullDistances[2]);
		Assert.Equal(55, RenderSettings.fogEndDistance);
	}

	[Fact]
	public void Rules_QualityTiersByEdition()
	{
		// Quality 2 keeps only Leaf with far clip 60, and quality 3 keeps every leaf with shadows.
		// Kindle at quality 1 still keeps leaves and water with far clip 60. The default edition
		// keeps all four with a far clip of 150.
		DinosaurMainLoop main = PlayEdition("AndroidVersion", 2);
		Assert.Equal("Leaf", Kept());
		Assert.Equal(60, main.OurCamera.farClipPlane);
		Assert.False(main.OurSceneController.HighestVersion);
		main = PlayEdition("AndroidVersion", 3);
		Assert.Equal("Leaf Leaf5 Leaf7", Kept());
		Assert.True(main.OurSceneController.ShadowsOn && main.OurSceneController.HighestVersion);
		Assert.Equal(60, main.OurCamera.layerCullDistances[14]);
		Assert.Equal(60, RenderSettings.fogEndDistance);
		main = PlayEdition("KindleVersion", 1);
		Assert.Equal("Leaf Leaf5 Leaf7", Kept());
		Assert.True(main.OurLightWaterObj.activeSelf);
		Assert.Equal(60, main.OurCamera.farClipPlane);
		main = PlayEdition(null, 1);
		Assert.Equal("DeerRemove Leaf Leaf5 Leaf7", Kept());
		Assert.Equal(150, main.OurCamera.farClipPlane);
	}

	[Fact]
	public void Job11_MapAreasStreamInNearThePlayer()
	{
		Harness.StartGame();
		// Only Map1 and Map2 load at start. Moving to x 300 should add Map3 within three frames
		// while Map1 stays.
		Assert.Equal(new[] { "Map1", "Map2" }, Maps());
		Player.position = new Vector3(300, 0, 0);
		EngineHost.Frames(3);
		Assert.Equal(new[] { "Map1", "Map2", "Map3" }, Maps());
		Assert.NotNull(Harness.Find("Map3"));
		Assert.NotNull(Harness.Find("Map1"));
	}

	[Fact]
	public void Rules_JeepRifleCameraLoadsAreasFromFurther()
	{
		Harness.StartAtMenu();
		PlayerPrefs.SetInt("ShopSQBought6", 1);
		Play();
		// Sitting in the jeep for 60 frames does not load Map3. Pressing space for the rifle
		// camera should load it from the same spot.
		Player.position = Harness.Find("CarMain").transform.position;
		EngineHost.Frames(60);
		Assert.DoesNotContain("Map3", Maps());
		EngineHost.Press("space");
		EngineHost.Frame();
		EngineHost.Release("space");
		EngineHost.Frames(3);
		Assert.True(Harness.Get<ShooterGameCamera>("ShooterGameCamera").InJeepRifleCam);
		Assert.Contains("Map3", Maps());
	}

	[Fact]
	public void Rules_StreamEditionUnloadsFarAreasAndReloadsThem()
	{
		Harness.StartAtMenu();
		// In the stream edition, x -300 unloads Map1 and x 60 loads it again, so Map1 appears
		// twice in the load list.
		PlayerPrefs.SetInt("StreamVersion", 1);
		Play();
		Player.position = new Vector3(-300, 0, 0);
		EngineHost.Frames(3);
		Assert.Null(Harness.Find("Map1"));
		Player.position = new Vector3(60, 0, 0);
		EngineHost.Frames(3);
		Assert.NotNull(Harness.Find("Map1"));
		Assert.Equal(2, Maps().Count(m => m == "Map1"));
	}

	[Fact]
	public void Job12_HealthMinusLowersSavedHealthAndShowsIt()
	{
		Harness.StartGame();
		// HealthMinus 5 from the default 15 leaves 10, shown as 10% with a bar width of 20. Bars
		// are twice the value, as in the XP test, where 5 gives 10.
		Main.SendMessage("HealthMinus", 5);
		Assert.Equal(10, PlayerPrefs.GetInt("HealthBarNoAmount"));
		Assert.Equal("10%", Main.HealthPercentLabel.text);
		Assert.Equal(20, Main.HealthBarTransform.localScale.x);
		Assert.False(Harness.Get<AIHumanCharacterControllerJS>("AIHumanCharacterControllerJS").RangerDead);
	}

	[Fact]
	public void Rules_HealthHudShowsForANearGroupAndHides125FramesAfter()
	{
		Harness.StartGame();
		// Clearing the first VelIsTooFar entry marks a group as near. The HUD must still be hidden
		// when HealthCheckNo reaches 29 and appear on the next frame.
		Main.VelIsTooFar[0] = false;
		while (Main.HealthCheckNo != 29) EngineHost.Frame();
		Assert.False(Main.HealthAllObj.activeSelf);
		EngineHost.Frame();
		Assert.True(Main.HealthAllObj.activeSelf);
		// Once the group is far again, the HUD stays up for 124 frames and hides on the 125th.
		Main.VelIsTooFar[0] = true;
		EngineHost.Frames(124);
		Assert.True(Main.HealthAllObj.activeSelf);
		EngineHost.Frame();
		Assert.False(Main.HealthAllObj.activeSelf);
	}

	[Fact]
	public void Job13_AwardTweenEndAddsXpAndTurns100IntoASunga()
	{
		Harness.StartAtMenu();
		// From 90 XP an award of 15 gives 105, which wraps to 5 XP plus one sunga. That shows as
		// 5% with bar scale 10 once the 31-frame tween ends.
		PlayerPrefs.SetInt("XPBarNoAmount", 90);
		PlayerPrefs.SetFloat("XPBarFloatNo", 90);
		Play();
		Main.AwardCalc = 15;
		Main.SendMessage("ShotSomething");
		EngineHost.Frames(31);
		Assert.Equal(5, PlayerPrefs.GetInt("XPBarNoAmount"));
		Assert.Equal(1, PlayerPrefs.GetInt("SungaAmount"));
		Assert.Equal("5%", Main.XPPercentLabel.text);
		Assert.Equal("1", Main.XPSungaLabel.text);
		Assert.Equal(10, Main.XPBarTransform.localScale.x);
		Assert.False(Main.SungaAwardTweenGUIObj.activeSelf);
	}

	[Fact]
	public void Rules_XpCostDefaultsTo5StopsAtZeroAndAShotRestartsTheAward()
	{
		Harness.StartAtMenu();
		PlayerPrefs.SetInt("XPBarNoAmount", 3);
		PlayerPrefs.SetFloat("XPBarFloatNo", 3);
		Play();
		// With no AwardMinusCalc set, the cost shows as -5XP. From 3 XP it stops at 0 instead of
		// going negative.
		Main.AwayTweenerBegin();
		Assert.Equal("-5XP", Main.SungaAwayLabel.text);
		EngineHost.Frames(31);
		Assert.Equal(0, PlayerPrefs.GetInt("XPBarNoAmount"));
		Assert.Equal("0%", Main.XPPercentLabel.text);
		Main.AwardCalc = 20;
		// A second shot 20 frames in restarts the award. XP is therefore still 0 at 40 frames and
		// reaches 20 only 31 frames after the second shot.
		Main.ShotSomething();
		EngineHost.Frames(20);
		Main.ShotSomething();
		EngineHost.Frames(20);
		Assert.Equal(0, PlayerPrefs.GetInt("XPBarNoAmount"));
		EngineHost.Frames(11);
		Assert.Equal(20, PlayerPrefs.GetInt("XPBarNoAmount"));
		// A cost of 2 taken from 20 leaves 18%.
		Main.AwardMinusCalc = 2;
		Main.AwayTweenerBegin();
		EngineHost.Frames(31);
		Assert.Equal("18%", Main.XPPercentLabel.text);
	}

	[Fact]
	public void Job14_GameToMenuPausesAnimalsHidesTheHudAndShowsTheMenu()
	{
		Harness.StartGame();
		// GameToMenu must at once pause animals, hide the HUD, radar and ranger, and show the menu
		// screen. Play then reverses it.
		Main.SendMessage("GameToMenu");
		Assert.True(Main.InMenu);
		Assert.True(Harness.Get<AIScarabCharacterController>("AIScarabCharacterController").AnimalPause);
		Assert.False(Main.NGUIAllObj.activeSelf);
		Assert.False(Main.RadarObj.activeSelf);
		Assert.False(Main.HumanObj.activeSelf);
		Assert.True(Harness.Find("Menu UI").activeSelf);
		Assert.True(Harness.Get<MenuMainLoop>("MenuMainLoop").MenuScreen);
		Play();
		Assert.False(Harness.Get<MenuMainLoop>("MenuMainLoop").MenuScreen);
		Assert.False(Harness.Find("Menu UI").activeSelf);
		Assert.True(Main.NGUIAllObj.activeSelf);
	}

	[Fact]
	public void Rules_OptionsFromTheGameHideTheHudUntilClosed()
	{
		Harness.StartGame();
		// Options opened in game show the More panel, hide the HUD and disable the camera.
		// MoreClosed must restore both without returning to the menu screen.
		Main.SendMessage("OptionsClicked");
		MenuMainLoop menu = Harness.Get<MenuMainLoop>("MenuMainLoop");
		Assert.True(menu.MoreUIObj.activeSelf);
		Assert.False(Main.NGUIAllObj.activeSelf);
		Assert.False(Main.OurCamera.enabled);
		menu.SendMessage("MoreClosed");
		Assert.False(menu.MoreUIObj.activeSelf);
		Assert.True(Main.NGUIAllObj.activeSelf);
		Assert.True(Main.OurCamera.enabled);
		Assert.False(menu.MenuScreen);
	}

	[Fact]
	public void Rules_GameWithoutMenuStartsANewSession()
	{
		Harness.StartAtMenu();
		// With the menu object destroyed, the game scene is loaded directly. GameToMenu is then
		// expected to start a new session, with the ranger and HUD active and the quest title
		// reset.
		Object.Destroy(Harness.Find("MenuMainLoop"));
		EngineHost.Frame();
		EngineHost.LoadScene("AssassinScene");
		EngineHost.Frame();
		Main.SendMessage("GameToMenu");
		EngineHost.Frames(30);
		Assert.False(Main.InMenu);
		Assert.True(Main.HumanObj.activeSelf);
		Assert.True(Main.NGUIAllObj.activeSelf);
		Assert.Equal("Quest : Kill", Harness.Get<Quest>("Quest").AnimalQuestTitleLabel.text);
	}

	[Fact]
	public void Job15_RadarSitsBelowTheRangerTurningOnlyWithTheLookAtYaw()
	{
		Harness.StartGame();
		// The radar must sit at the player's x and z, 40 units lower (3 becomes -37). It takes
		// only the 75 degree yaw of the look-at rotation, dropping the 30 pitch and 20 roll.
		Player.position = new Vector3(20, 3, 7);
		Main.RadarLookAtTransform.rotation = Quaternion.Euler(30, 75, 20);
		EngineHost.Frame();
		Assert.Equal(new Vector3(20, -37, 7), Main.RadarTransform.position);
		Vector3 angles = Main.RadarTransform.eulerAngles;
		Assert.Equal(0, angles.x, 3);
		Assert.Equal(75, angles.y, 3);
		Assert.Equal(0, angles.z, 3);
	}
}
