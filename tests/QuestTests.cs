/*
 * These tests cover the pause map, kill quests and timed building through the running game. The
 * helpers send the same messages the game uses: StatsSetUp stands for a kill, and PlayClicked
 * starts play. Build timing uses real clock time saved as a yyyyMMddHHmmss string, so Stamp
 * rewrites that string to make time pass instead of waiting. StartWithPickAxe restarts from the
 * menu with chosen XP and pick axe state, closes the opening quest and stands next to build site
 * 0, the setup every build test relies on.
 */
using System;
using UnityEngine;
using Xunit;

public class QuestTests
{
	static Quest Quest()
	{
		return Harness.Get<Quest>("Quest");
	}

	static NGUIMessages Map()
	{
		return Harness.Get<NGUIMessages>("NGUIMessages");
	}

	static bool Shown(string name)
	{
		return Harness.Find(name).activeSelf;
	}

	/// <summary>
	/// The key is held for one frame, then the given number of frames is run after the release.
	/// </summary>
	static void Key(string key, int frames)
	{
		EngineHost.Press(key);
		EngineHost.Frame();
		EngineHost.Release(key);
		EngineHost.Frames(frames);
	}

	static void Play()
	{
		Harness.Find("MenuMainLoop").SendMessage("PlayClicked");
		EngineHost.Frames(300);
	}

	/// <summary>
	/// StatsSetUp with an animal number counts as one kill of that animal.
	/// </summary>
	static void Kill(int animal)
	{
		Harness.Find("MainLoop").SendMessage("StatsSetUp", animal);
	}

	/// <summary>
	/// Build time is measured from this saved string. For example, 121 seconds ago is enough to
	/// complete a 2 minute build.
	/// </summary>
	static void Stamp(int secondsAgo)
	{
		PlayerPrefs.SetString("Quest_Date_Time_0", DateTime.Now.AddSeconds(-secondsAgo).ToString("yyyyMMddHHmmss"));
	}

	static void WalkTo(Vector3 position)
	{
		Harness.Find("AIHumanCharacterControllerJS").transform.position = position;
		EngineHost.Frames(45);
	}

	/// <summary>
	/// Both XP keys are set to the same value, and the player stands 2 units off site 0 so the
	/// build panel opens.
	/// </summary>
	static void StartWithPickAxe(int xp, bool pickAxe = true)
	{
		Harness.StartAtMenu();
		if (pickAxe) PlayerPrefs.SetInt("ShopSQBought37", 2);
		PlayerPrefs.SetInt("XPBarNoAmount", xp);
		PlayerPrefs.SetFloat("XPBarFloatNo", xp);
		Play();
		Harness.Find("Quest").SendMessage("QuestClose");
		EngineHost.Frames(40);
		WalkTo(Quest().BuildTransform[0].position + new Vector3(2, 0, 0));
	}

	[Fact]
	public void Job16_PauseMapPausesShowsMarkersAndResumes()
	{
		Harness.StartGame();
		NGUIMessages map = Map();
		AICharacterControllerBackUp raptor = Harness.Get<AICharacterControllerBackUp>("AICharacterControllerBackUp");
		// The field of view is set to 40 first, so the test can see pausing store 40 and switch
		// the camera to 60 for the map.
		map.GameCamera.fieldOfView = 40;
		Key("escape", 0);
		Assert.True(raptor.AnimalPause && Harness.Get<SceneController>("SceneController").GamePaused);
		Assert.False(Shown("JoyLeftObj") || Shown("JoyRightObj") || Shown("PauseButtonObj"));
		Assert.Equal((60f, 40f), (map.GameCamera.fieldOfView, map.GameCameraOldView));
		Assert.True(Shown("MapScrollObj"));
		// The map and markers appear 31 frames after pausing. The ranger marker sits at height 14
		// and the jeep marker at 13 over their ground positions.
		EngineHost.Frames(31);
		Assert.True(Shown("MapObj") && Shown("MapAllObjects"));
		Vector3 ranger = Harness.Find("AIHumanCharacterControllerJS").transform.position;
		Assert.Equal(new Vector3(ranger.x, 14, ranger.z), map.MapGCRangerTransform.position);
		Assert.Equal(new Vector3(map.MapJeepTransform.position.x, 13, map.MapJeepTransform.position.z), map.MapGCJeepTransform.position);
		// Of markers 1 to 20, only the current quest animal's is shown. Vehicles stay hidden when
		// not bought.
		for (int i = 1; i <= 20; i++) Assert.Equal(i == Quest().AnimalQuestNo, map.MapGCObj[i].activeSelf);
		Assert.False(Shown("MapJeepObj") || Shown("MapBikeObj") || Shown("MapHorseObj"));
		// Space hides the map at once, but the animals stay paused until the scroll closes 31
		// frames later. M then reopens the scroll.
		Key("space", 0);
		Assert.False(Shown("MapObj") || Shown("MapAllObjects") || map.MapGCObj[1].activeSelf);
		Assert.True(raptor.AnimalPause);
		EngineHost.Frames(31);
		Assert.False(raptor.AnimalPause || Harness.Get<SceneController>("SceneController").GamePaused || Shown("MapScrollObj"));
		Assert.True(Shown("JoyLeftObj") && Shown("JoyRightObj") && Shown("PauseButtonObj"));
		Key("m", 1);
		Assert.True(Shown("MapScrollObj") && map.MapScrollOpening);
	}

	[Fact]
	public void Rules_MapShowsUnlockedVehiclesAndQuestClickedOpensTheQuest()
	{
		Harness.StartAtMenu();
		// Slots 6 and 35 show the jeep and horse markers, while the bike stays hidden.
		PlayerPrefs.SetInt("ShopSQBought6", 2);
		PlayerPrefs.SetInt("ShopSQBought35", 2);
		Play();
		Harness.Find("NGUIMessages").SendMessage("PauseClicked");
		EngineHost.Frames(31);
		Assert.True(Shown("MapJeepObj") && Shown("MapHorseObj"));
		Assert.False(Shown("MapBikeObj") || Shown("QuestObj"));
		// QuestClicked hides the map at once. After 60 frames the scroll has closed and the kill
		// quest is showing.
		Harness.Find("NGUIMessages").SendMessage("QuestClicked");
		Assert.False(Shown("MapObj") || Shown("MapJeepObj"));
		EngineHost.Frames(60);
		Assert.False(Shown("MapScrollObj"));
		Assert.True(Quest().AnimalQuestShowing && Shown("QuestObj") && Shown("AnimalQuestObj"));
		Assert.Equal("Quest : Kill", Quest().AnimalQuestTitleLabel.text);
	}

	[Fact]
	public void Mistake_SecondPauseClickedIsIgnored()
	{
		Harness.StartGame();
		NGUIMessages map = Map();
		map.GameCamera.fieldOfView = 40;
		Harness.Find("NGUIMessages").SendMessage("PauseClicked");
		EngineHost.Frames(31);
		// A second PauseClicked while the map is open must not overwrite the saved view of 40 or
		// replay the opening.
		Harness.Find("NGUIMessages").SendMessage("PauseClicked");
		Assert.Equal(40f, map.GameCameraOldView);
		Assert.False(map.MapScrollOpening || map.MapScrollAnimation.IsPlaying("ScrollQuestOpen"));
		Assert.True(Shown("MapObj"));
	}

	[Fact]
	public void Job17_KillQuestCountsKillsAndPaysTheAward()
	{
		Harness.StartGame();
		Quest quest = Quest();
		int kills = quest.AnimalQuestKillNo;
		int award = quest.AnimalQuestAwardAmount;
		Assert.Equal(("Quest : Kill", "0/" + kills + " Raptor"), (quest.AnimalQuestTitleLabel.text, quest.AnimalNameLabel.text));
		Assert.True(quest.AnimalQuestShowing && Shown("QuestObj"));
		// Each kill of animal 1 updates the counter. The final kill switches to the find stage
		// with a 2 XP scroll reward.
		for (int k = 1; k < kills; k++)
		{
			Kill(1);
			Assert.Equal(k + "/" + kills + " Raptor", quest.AnimalNameLabel.text);
		}
		Kill(1);
		Assert.Equal(("Quest : Find", "New Quest Scroll", "2 XP"), (quest.AnimalQuestTitleLabel.text, quest.AnimalNameLabel.text, quest.AnimalQuestRewardLabel.text));
		// The award reaches XP 45 frames later. Walking onto the scroll adds 2 more and starts a
		// fresh kill quest at 0.
		EngineHost.Frames(45);
		Assert.Equal(award, PlayerPrefs.GetInt("XPBarNoAmount"));
		WalkTo(Harness.Get<AIHumanCharacterControllerJS>("AIHumanCharacterControllerJS").QuestScrollTrans[0].position);
		Assert.Equal(award + 2, PlayerPrefs.GetInt("XPBarNoAmount"));
		Assert.Equal("Quest : Kill", quest.AnimalQuestTitleLabel.text);
		Assert.StartsWith("0/", quest.AnimalNameLabel.text);
		Key("space", 40);
		Assert.False(Shown("QuestObj") || quest.AnimalQuestShowing);
	}

	[Fact]
	public void Rules_OnlyTheQuestAnimalCountsAndOnlyUntilDone()
	{
		Harness.StartGame();
		Quest quest = Quest();
		int kills = quest.AnimalQuestKillNo;
		// Animal 2 is not the quest animal, so the counter stays at 0.
		Kill(2);
		Assert.Equal("0/" + kills + " Raptor", quest.AnimalNameLabel.text);
		for (int k = 0; k < kills; k++) Kill(1);
		EngineHost.Frames(45);
		int xp = PlayerPrefs.GetInt("XPBarNoAmount");
		// A kill after completion neither changes the stage nor pays XP again.
		Kill(1);
		EngineHost.Frames(45);
		Assert.Equal(("Quest : Find", xp), (quest.AnimalQuestTitleLabel.text, PlayerPrefs.GetInt("XPBarNoAmount")));
	}

	[Fact]
	public void Job18_BuildingOpensBuysAndCompletesInRealSeconds()
	{
		StartWithPickAxe(30);
		Quest quest = Quest();
		Assert.True(Shown("QuestObj") && Shown("BuildObj") && Shown("BuildNameSmallObj"));
		// Site 0 is a Supply Tent that takes 2 minutes and costs 10 XP.
		Assert.Equal(("Supply Tent", "0hr 2m 0secs", "-10 XP"), (quest.BuldNameSmallLabel.text, quest.BuldTimeLabel.text, quest.BuldCostLabel.text));
		// Return starts the build: 30 XP becomes 20, the in-progress flag is saved as 5, and
		// BuldNowObj is hidden.
		Key("return", 60);
		Assert.Equal(5, PlayerPrefs.GetInt("Quest_Build_In_Porgress0"));
		Assert.Equal(20, PlayerPrefs.GetInt("XPBarNoAmount"));
		Assert.True(Shown("BuldProgressTimeObj") && !Shown("BuldNowObj"));
		Assert.False(quest.BuildItemOn[0].activeSelf);
		// With the stamp 121 seconds back, the 120 second build is saved as built within 26
		// frames, and the built model replaces the unbuilt one.
		Stamp(121);
		EngineHost.Frames(26);
		Assert.Equal(5, PlayerPrefs.GetInt("Quest_Build_Built0"));
		Assert.True(quest.BuildItemOn[0].activeSelf && !quest.BuildItemOff[0].activeSelf);
		// Walking away from the site closes the build panel.
		WalkTo(Vector3.zero);
		Assert.False(Shown("QuestObj"));
	}

	[Fact]
	public void Rules_BuildNeedsThePickAxeAndSavedXpAndTakesItsFullTimeAcrossAMinute()
	{
		// Without the pick axe, return starts nothing. With 9 XP it starts nothing either and
		// BuldNowObj stays shown, while exactly 10 XP is enough.
		StartWithPickAxe(30, false);
		Key("return", 30);
		Assert.Equal(0, PlayerPrefs.GetInt("Quest_Build_In_Porgress0"));
		StartWithPickAxe(9);
		Key("return", 30);
		Assert.Equal(0, PlayerPrefs.GetInt("Quest_Build_In_Porgress0"));
		Assert.True(Shown("BuldNowObj"));
		StartWithPickAxe(10);
		Key("return", 60);
		// Ninety seconds into a 120 second build, 30 seconds remain. The label reads 29 or 30
		// depending on when the frame runs.
		Stamp(90);
		EngineHost.Frames(26);
		Assert.Equal(0, PlayerPrefs.GetInt("Quest_Build_Built0"));
		Assert.Matches("^0hr 0m (29|30)secs$", Quest().BuldProgressTimeLabel.text);
		Quest quest = Quest();
		// A second 600 second build started now is added, and the label still reads about 30
		// seconds.
		quest.BuildMax = 2;
		quest.Quest_Build_Available[1] = quest.Quest_Build_In_Porgress[1] = true;
		quest.Quest_Total_Seconds[1] = 600;
		PlayerPrefs.SetString("Quest_Date_Time_1", DateTime.Now.ToString("yyyyMMddHHmmss"));
		EngineHost.Frames(26);
		Assert.Matches("^0hr 0m (2[89]|30)secs$", quest.BuldProgressTimeLabel.text);
	}

	[Fact]
	public void Rules_RestartRestoresBuiltAndInProgressBuilds()
	{
		Harness.StartAtMenu();
		// A build saved as in progress before play resumes from its stamp: it is not built at 90
		// seconds, and it is built once the stamp is 121 seconds old.
		PlayerPrefs.SetInt("Quest_Build_In_Porgress0", 5);
		Stamp(90);
		Play();
		EngineHost.Frames(26);
		Assert.Equal(0, PlayerPrefs.GetInt("Quest_Build_Built0"));
		Assert.False(Quest().BuildItemOn[0].activeSelf);
		Stamp(121);
		EngineHost.Frames(26);
		Assert.True(Quest().BuildItemOn[0].activeSelf);
		// Starting with Built0 saved shows the built model at once, and standing right on the
		// finished site opens no build panel.
		Harness.StartAtMenu();
		PlayerPrefs.SetInt("Quest_Build_Built0", 5);
		Play();
		Assert.True(Quest().BuildItemOn[0].activeSelf && !Quest().BuildItemOff[0].activeSelf);
		Harness.Find("Quest").SendMessage("QuestClose");
		EngineHost.Frames(40);
		WalkTo(Quest().BuildTransform[0].position);
		Assert.False(Shown("QuestObj"));
	}
}
