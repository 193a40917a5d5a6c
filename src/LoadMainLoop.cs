/*
 * Boots the game from inspector flags. Awake sets quality, screen and the ad and store objects per
 * platform. Start, a coroutine, saves every flag to PlayerPrefs and then loads menu and area
 * scenes additively one after another. Before each load it makes one LoadingSymbolGUIImage sprite
 * opaque, so the sprites light up as steps pass, from index 1 to 11. Loads marked for AssassinGame
 * start only when that flag is set, and the tree bundles are also skipped on LowVersion. The last
 * step adds the AssassinGame or IceAgeGame menu scene synchronously.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LoadMainLoop : MonoBehaviour
{
	public bool StreamVersion;

	public bool KindleVersion;

	public bool IpadVersion;

	public bool IphoneVersion;

	public bool FreeVersion;

	public bool PCVersion;

	public bool MacVersion;

	public bool AndroidVersion;

	public bool AssassinGame;

	public bool IceAgeGame;

	public bool Safari2Game;

	public bool Dino2Game;

	public bool TrophyHuntGame;

	public bool DinoSafariGame;

	public bool Safari4x4Game;

	public bool LowVersion;

	/// <summary>
	/// Start reads indices 1 to 11, so the array needs at least 12 entries; index 0 is not touched
	/// here.
	/// </summary>
	public UISprite[] LoadingSymbolGUIImage = new UISprite[12];

	public AsyncOperation async;

	public int AndroidQuality;

	public GameObject GameCenterObj;

	public GameObject AndroidInAppManagerObj;

	public GameObject IOSInAppManagerObj;

	public GameObject IOSIADManagerObj;

	public virtual void Awake()
	{
		// Calls the static HideAds method on the Android activity's class through the JNI bridge;
		// Start makes the same call again.
		if (AndroidVersion)
		{
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
			androidJavaObject.CallStatic("HideAds");
		}
		// High priority lets the additive loads in Start take more time per frame, and a target
		// frame rate of -1 uses the platform default.
		Application.backgroundLoadingPriority = ThreadPriority.High;
		Application.targetFrameRate = -1;
		useGUILayout = false;
		if (MacVersion || PCVersion)
		{
			GameCenterObj.SetActive(false);
			IOSInAppManagerObj.SetActive(false);
			IOSIADManagerObj.SetActive(false);
			AndroidInAppManagerObj.SetActive(false);
		}
		if (AndroidVersion)
		{
			GameCenterObj.SetActive(false);
			IOSInAppManagerObj.SetActive(false);
		}
		if (AndroidVersion)
		{
			Screen.sleepTimeout = -1;
			if (KindleVersion)
			{
				// KindleVersion is forced to quality level 2 and to LowVersion, which later skips
				// the tree bundles.
				QualitySettings.SetQualityLevel(2, false);
				LowVersion = true;
			}
			else
			{
				// Reads the saved quality level, 0 when never set; levels under 3 count as low, so
				// a stored 2 sets LowVersion.
				AndroidQuality = PlayerPrefs.GetInt("AndroidQuality");
				QualitySettings.SetQualityLevel(this.AndroidQuality, false);
				if (this.AndroidQuality < 3)
				LowVersion = true;
			}
		}
		if (MacVersion || PCVersion)
		{
			// Desktop builds run fullscreen at 768 by 1024 with the cursor hidden.
			Screen.SetResolution(768, 1024, true);
			Screen.fullScreen = true;
			if (PCVersion || MacVersion)
			Screen.showCursor = false;
		}
		// IOSIADManagerObj stays active only on free builds that are not Android, since desktop
		// builds already turned it off above.
		if (AndroidVersion || !FreeVersion)
		IOSIADManagerObj.SetActive(false);
	}

	public virtual IEnumerator Start()
	{
		if (AndroidVersion)
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.CallStatic("HideAds");
		}
		// Each flag is written as 1 or 0 under its own field name, and Save below writes them out
		// before any scene load starts.
		bool flag = StreamVersion;
		if (flag)
		PlayerPrefs.SetInt("StreamVersion", 1);
		else
		PlayerPrefs.SetInt("StreamVersion", 0);
		flag = KindleVersion;
		if (flag)
		PlayerPrefs.SetInt("KindleVersion", 1);
		else
		PlayerPrefs.SetInt("KindleVersion", 0);
		flag = IpadVersion;
		if (flag)
		PlayerPrefs.SetInt("IpadVersion", 1);
		else
		PlayerPrefs.SetInt("IpadVersion", 0);
		flag = IphoneVersion;
		if (flag)
		PlayerPrefs.SetInt("IphoneVersion", 1);
		else
		PlayerPrefs.SetInt("IphoneVersion", 0);
		flag = FreeVersion;
		if (flag)
		PlayerPrefs.SetInt("FreeVersion", 1);
		else
		PlayerPrefs.SetInt("FreeVersion", 0);
		flag = PCVersion;
		if (flag)
		PlayerPrefs.SetInt("PCVersion", 1);
		else
		PlayerPrefs.SetInt("PCVersion", 0);
		flag = MacVersion;
		if (flag)
		PlayerPrefs.SetInt("MacVersion", 1);
		else
		PlayerPrefs.SetInt("MacVersion", 0);
		flag = AndroidVersion;
		if (flag)
		PlayerPrefs.SetInt("AndroidVersion", 1);
		else
		PlayerPrefs.SetInt("AndroidVersion", 0);
		flag = AssassinGame;
		if (flag)
		PlayerPrefs.SetInt("AssassinGame", 1);
		else
		PlayerPrefs.SetInt("AssassinGame", 0);
		flag = IceAgeGame;
		if (flag)
		PlayerPrefs.SetInt("IceAgeGame", 1);
		else
		PlayerPrefs.SetInt("IceAgeGame", 0);
		flag = Safari2Game;
		if (flag)
		PlayerPrefs.SetInt("Safari2Game", 1);
		else
		PlayerPrefs.SetInt("Safari2Game", 0);
		flag = Dino2Game;
		if (flag)
		PlayerPrefs.SetInt("Dino2Game", 1);
		else
		PlayerPrefs.SetInt("Dino2Game", 0);
		flag = TrophyHuntGame;
		if (flag)
		PlayerPrefs.SetInt("TrophyHuntGame", 1);
		else
		PlayerPrefs.SetInt("TrophyHuntGame", 0);
		flag = DinoSafariGame;
		if (flag)
		PlayerPrefs.SetInt("DinoSafariGame", 1);
		else
		PlayerPrefs.SetInt("DinoSafariGame", 0);
		flag = Safari4x4Game;
		if (flag)
		PlayerPrefs.SetInt("Safari4x4Game", 1);
		else
		PlayerPrefs.SetInt("Safari4x4Game", 0);
		PlayerPrefs.Save();
		// Setting alpha to 1 shows this step's loading sprite; the Color is copied out and written
		// back because it is a struct.
		Color color = LoadingSymbolGUIImage[1].color;
		color.a = 1;
		LoadingSymbolGUIImage[1].color = color;
		// Each yield waits for the async load to finish before the next sprite is shown and the
		// next load begins.
		async = Application.LoadLevelAdditiveAsync("MenuBundle1Scene");
		yield return async;
		Color color2 = LoadingSymbolGUIImage[2].color;
		color2.a = 1;
		LoadingSymbolGUIImage[2].color = color2;
		async = Application.LoadLevelAdditiveAsync("MenuBundle2Scene");
		yield return async;
		Color color4 = LoadingSymbolGUIImage[3].color;
		color4.a = 1;
		LoadingSymbolGUIImage[3].color = color4;
		if (AssassinGame)
		async = Application.LoadLevelAdditiveAsync("AssassinWaterBundle");
		yield return async;
		Color color6 = LoadingSymbolGUIImage[4].color;
		color6.a = 1;
		LoadingSymbolGUIImage[4].color = color6;
		if (AssassinGame)
		async = Application.LoadLevelAdditiveAsync("SafariAreaBundle1");
		yield return async;
		Color color8 = LoadingSymbolGUIImage[5].color;
		color8.a = 1;
		LoadingSymbolGUIImage[5].color = color8;
		if (AssassinGame)
		async = Application.LoadLevelAdditiveAsync("IceAgeAreaBundle1");
		yield return async;
		Color color10 = LoadingSymbolGUIImage[6].color;
		color10.a = 1;
		LoadingSymbolGUIImage[6].color = color10;
		async = Application.LoadLevelAdditiveAsync("MenuBundle3Scene");
		yield return async;
		Color color12 = LoadingSymbolGUIImage[7].color;
		color12.a = 1;
		LoadingSymbolGUIImage[7].color = color12;
		if (AssassinGame)
		{
			// On LowVersion no new load starts here, and the yield returns the previous, already
			// finished operation.
			if (!LowVersion)
			async = Application.LoadLevelAdditiveAsync("AssassinDinoTrees1Bundle");
			yield return async;
		}
		Color color14 = LoadingSymbolGUIImage[8].color;
		color14.a = 1;
		LoadingSymbolGUIImage[8].color = color14;
		if (AssassinGame)
		{
			if (!LowVersion)
			async = Application.LoadLevelAdditiveAsync("AssassinDinoTrees2Bundle");
			yield return async;
		}
		Color color16 = LoadingSymbolGUIImage[9].color;
		color16.a = 1;
		LoadingSymbolGUIImage[9].color = color16;
		async = Application.LoadLevelAdditiveAsync("AssassinDinoAreaBundle");
		yield return async;
		Color color18 = LoadingSymbolGUIImage[10].color;
		color18.a = 1;
		LoadingSymbolGUIImage[10].color = color18;
		Color color20 = LoadingSymbolGUIImage[11].color;
		color20.a = 1;
		LoadingSymbolGUIImage[11].color = color20;
		// Synchronous LoadLevelAdditive adds the menu scene; if both flags are set both menus are
		// added, and if neither is set, none.
		if (AssassinGame)
		Application.LoadLevelAdditive("AssassinMenuScene");
		if (IceAgeGame)
		Application.LoadLevelAdditive("IceAgeMenuScene");
	}
}
