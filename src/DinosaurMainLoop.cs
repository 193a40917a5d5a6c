/*
 * A Unity component that runs one play session and moves the player between the menu and the
 * world. Awake turns PlayerPrefs integers into build flags, and Start strips scenery and sets draw
 * distances for the Android quality tier. The VarInit coroutine starts a session: it loads nearby
 * map scenes, restarts the vehicle, camera and animal systems, reloads saved progress through
 * AnimalsSetUp and PrefsUpdate, then shows the HUD and enables the camera. While InMenu is false,
 * Update streams one map area per frame and times the health HUD, and LateUpdate keeps the radar
 * over Ranger. Health, XP, ammo and currency live in PlayerPrefs and are mirrored into NGUI labels
 * and bar scales.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class DinosaurMainLoop : MonoBehaviour
{
    /// <summary>
    /// Loaded in Awake. When true, areas that drift out of range are destroyed and their assets
    /// unloaded in MapAreas, and GameToMenu tears every area down.
    /// </summary>
    public bool StreamVersion;

    public bool KindleVersion;

    public bool IpadVersion;

    public bool IphoneVersion;

    public bool FreeVersion;

    public bool PCVersion;

    public bool MacVersion;

    public bool AndroidVersion;

    /// <summary>
    /// Awake never reads this from prefs. It is only set to true when IpadVersion or IphoneVersion
    /// is on, so a true value set in the Inspector is kept.
    /// </summary>
    public bool IosVersion;

    public bool DebugKeysVersion;

    public bool LowVersion;

    public bool AndroidLowVersion;

    public bool AndroidMedVersion;

    /// <summary>
    /// Set true by PrefsUpdate when "HaveBoughtSungas" is above 2; PrefsUpdate never clears it.
    /// </summary>
    public bool AdRemove;

    /// <summary>
    /// Fog end distance and camera far clip both use this. On Android, Start sets it to 55 or 60;
    /// otherwise it keeps its Inspector value.
    /// </summary>
    public int FarClipPlaneMax;

    public bool BulletHitSomething;

    public int AndroidQuality;

    public int TargetFrameRate = 30;

    public UIJoystick OurUIJoystick;

    public GameObject OurMenuScriptObj;

    public SceneController OurSceneController;

    public AIHumanCharacterControllerJS OurAIHumanCharController;

    public WeaponStateController OurWeaponStateController;

    public RagdollInstantiator OurRagdollInstantiator;

    public ShooterGameCamera OurShooterGameCamera;

    public GameObject OurAIHumanCharacterObj;

    public CarMain OurCarMain;

    public BikeMain OurBikeMain;

    public AIPortalMirror OurAIPortalMirror;

    public NGUIMessages OurNGUIMessages;

    public Quest OurQuest;

    public GameObject OurCameraObj;

    public Camera OurCamera;

    public GameObject OurLightWaterObj;

    public Material WaterMaterial;

    public Material Water3GSMaterial;

    public GameObject DinosTrees1Obj;

    public GameObject DinosTrees2Obj;

    public GameObject DinosTrees4Obj;

    /// <summary>
    /// Latch read by GameBeginFadeOut so the fade request goes out at most once per VarInit run;
    /// VarInit clears it at the start.
    /// </summary>
    public bool GameBeginFade;

    public bool FirstGameInit;

    public GameObject OurMenuViewObj;

    public GameObject HumanObj;

    public GameObject FadeObj;

    public TweenColor FadeTweenColor;

    /// <summary>
    /// While true, Update and LateUpdate return at once. GameToMenu sets it and VarInit clears it
    /// near the end of its setup.
    /// </summary>
    public bool InMenu;

    public bool InPause;

    public bool RndSkyBox;

    public Material DawnMaterial;

    public Material DuskMaterial;

    public Color DawnColor;

    public Color DuskColor;

    public GameObject AnimalsObj;

    /// <summary>
    /// Number of shop indices 0..46 that AnimalsSetUp found bought.
    /// </summary>
    public int AnimalsAliveNo;

    /// <summary>
    /// Indexed by the number in the "ShopSQBought&lt;n&gt;" keys. Some indices gate features in
    /// AnimalsSetUp and HealthCheck: 6 jeep, 17 bike, 35 horse, 36 portal, 37 pick axe, 39 clips,
    /// 40 gas, 41 medikits, 42 zip line, 44 gas canister, 45 mines.
    /// </summary>
    public bool[] AnimalsUnlocked = new bool[100];

    /// <summary>
    /// Maps a shop index to the slot set in OurQuest.AnimalQuestOn. AnimalsSetUp reads it only for
    /// bought indices in 0..46.
    /// </summary>
    public int[] AnimalsQuestUnlocked = new int[30];

    /// <summary>
    /// In this and the following TooFar arrays and flag, true means that creature is out of range.
    /// HealthCheck shows the health HUD whenever it samples an entry that is false, and
    /// AnimalsSetUp resets every entry to true.
    /// </summary>
    public bool[] ScarbIsTooFar = new bool[12];

    public bool[] BeeIsTooFar = new bool[5];

    public bool[] InsIsTooFar = new bool[3];

    public bool[] VelIsTooFar = new bool[5];

    public bool[] DunkleIsTooFar = new bool[5];

    public bool CrocIsTooFar;

    /// <summary>
    /// XP waiting to be granted. AwardTweenerFinished adds it to XPBarFloatNo and then zeroes it.
    /// </summary>
    public float AwardCalc;

    /// <summary>
    /// XP penalty. AwayTweenerBegin and AwayTweenerFinished both treat 0 as 5.
    /// </summary>
    public float AwardMinusCalc;

    /// <summary>
    /// Goes up by one each time AwardTweenerFinished carries XP past 100. Stored under
    /// "SungaAmount".
    /// </summary>
    public int SungaAmount;

    /// <summary>
    /// Integer part of XPBarFloatNo. It is shown as a percent, and the bar's local x scale is set
    /// to twice it.
    /// </summary>
    public int XPBarNo;

    /// <summary>
    /// Player health stored under "HealthBarNoAmount". It is never below 0, and PrefsUpdate resets
    /// a stored 0 or less to 15.
    /// </summary>
    public int HealthBarNo;

    /// <summary>
    /// Running XP total that keeps fractions; XPBarNo is derived from it by truncation.
    /// </summary>
    public float XPBarFloatNo;

    public GameObject[] SprucesAll;

    public object Leafs;

    public GameObject[] FernsAll;

    public object Ferns;

    public GameObject[] BamboosAll;

    public object Bamboos;

    public GameObject SprucesMain;

    public GameObject GameObj;

    public GameObject[] GameObjs;

    public GameObject HivesAllObj;

    public bool[] HiveUsed = new bool[60];

    public Transform[] HivesTransform = new Transform[10];

    public int HiveSpawnMax;

    public Transform[] HiveSpawnTransform = new Transform[70];

    public UILabel SungaAwayLabel;

    public GameObject SungaAwayTweenGUIObj;

    public UITweener SungaAwayTweener;

    public GameObject SungaAwardTweenGUIObj;

    public UITweener SungaAwardTweener;

    public GameObject BloodSlashGUIObj;

    public GameObject BloodSplashGUIObj;

    public UITweener BloodSlashUITweener;

    public UITweener BloodSplashUITweener;

    public GameObject NGUIAllObj;

    public GameObject TouchZipLineObj;

    public GameObject TouchRiffleObj;

    public GameObject TouchScreenObj;

    public GameObject ContinueObj;

    public GameObject GunFireGUIObj;

    public GameObject MapGUIObj;

    public GameObject ScrollMapObj;

    public GameObject ScrollMapItemsObj;

    public GameObject PauseButtonObj;

    /// <summary>
    /// Read from prefs in PrefsUpdate and copied into the weapon controller, which then owns the
    /// live count.
    /// </summary>
    public int GunClipsNo;

    public int GasCansNo;

    public int MediKitsNo;

    /// <summary>
    /// Fuel percent of the current can, shown with a "%" suffix.
    /// </summary>
    public int GasLevelNo;

    public Transform XPBarTransform;

    public GameObject XPBarObj;

    public GameObject XPBarGaugeObj;

    public GameObject XPSungaObj;

    public UILabel XPPercentLabel;

    public GameObject XPPercentObj;

    public GameObject HealthAllObj;

    public Transform HealthBarTransform;

    public GameObject HealthBarObj;

    public GameObject HealthBarGaugeObj;

    public UILabel HealthPercentLabel;

    public GameObject HealthPercentObj;

    public GameObject MediKitsAmountObj;

    public bool HealthCheckedYes;

    /// <summary>
    /// Frame counter cycling 1..60 that HealthCheck uses to spread its creature checks over a
    /// second of frames.
    /// </summary>
    public int HealthCheckNo;

    /// <summary>
    /// Frames since a nearby creature was last seen. The health HUD hides when it reaches 125, and
    /// it stops counting at 150.
    /// </summary>
    public int HealthAppearCount;

    public UILabel XPSungaLabel;

    public GameObject ClipsNoAmountObj;

    public UILabel GunClipsNoLabel;

    public UILabel GasCansNoLabel;

    public UILabel MediKitsNoLabel;

    /// <summary>
    /// Bullet icons. PrefsUpdate toggles only indices 1..7 and leaves element 0 alone.
    /// </summary>
    public GameObject[] GunClipBullets = new GameObject[8];

    public UILabel GasCansPercentLabel;

    public UIStretch ScopeStretch;

    public GameObject JoystickLeftGUIObj;

    public GameObject JoystickRightGUIObj;

    public Transform RadarTransform;

    public Transform RadarNorthTrans;

    public Transform NorthTrans;

    public Transform RadarLookAtTransform;

    public Transform CameraRadarTransform;

    public GameObject RadarObj;

    public Camera RadarCamera;

    public GameObject RadarPointObj;

    public GameObject RadarMapObj;

    public GameObject RadarOccluderObj;

    public GameObject RadarArrowObj;

    public Renderer RadarRenderer;

    public Material RadarMaterial;

    public Transform Ranger;

    private Vector3 angles;

    private float x;

    private float y;

    private float z;

    public int[] GetAwardsData = new int[17];

    public bool GyroOn;

    /// <summary>
    /// Random roll in 0..99 that picks the skybox when RndSkyBox is set.
    /// </summary>
    public int rndIntNo;

    /// <summary>
    /// Shared loop counter. Each method resets it before its loop, so VarInit must not yield inside
    /// its area loop while another method that uses this counter runs.
    /// </summary>
    public int iLoop;

    public int TmpLoadValue;

    public int PrefAm;

    public string TmpString;

    /// <summary>
    /// Per-layer cull distances passed to the camera. Entries left at 0 fall back to the far clip
    /// plane, and Start fills only layers 2 and 14.
    /// </summary>
    public float[] distances = new float[32];

    public GameObject FadeFindObj;

    public AsyncOperation async;

    /// <summary>
    /// One async load handle per area index, filled while VarInit waits on its start-up loads.
    /// </summary>
    public AsyncOperation[] asyncMap = new AsyncOperation[32];

    /// <summary>
    /// Exclusive upper bound of area indices. Every area loop starts at 1, so slot 0 is never used.
    /// </summary>
    public int MapAreaMax;

    public int MapAreaCheckDistance;

    public GameObject MapAreaObj;

    public float MapAreaDistance;

    public string MapAreaString;

    /// <summary>
    /// Per-area prefix. Prefix plus index is the name of the area's root object, which is found and
    /// destroyed on unload. Loading uses the scene name "Map" plus the index instead.
    /// </summary>
    public string[] MapAreaNameString = new string[31];

    public int MapAreaTest;

    public int MapAreaTestWait;

    public Transform[] MapArea = new Transform[31];

    /// <summary>
    /// Set to true as soon as a load is requested, before the async load finishes, so the same area
    /// is never requested twice.
    /// </summary>
    public bool[] MapAreaLoaded = new bool[31];

    /// <summary>
    /// While true for an area, MapAreas keeps it loaded even when out of range. VarInit clears
    /// every entry.
    /// </summary>
    public bool[] MapPortalAreaLoaded = new bool[31];

    public AudioListener GameAudioListener;
    public AudioSource HumanHitSound;
    public AudioSource XPSound;
    public AudioSource XPLoadedSound;
    public AudioSource ZoomSound;
    public AudioSource ButtonSound;
    public AudioSource FanFareSound;

    /// <summary>
    /// Each flag is true only when its pref holds exactly 1. A missing key reads as 0, so that flag
    /// is false. OurSceneController must already be assigned because its MobileVersion is written
    /// here.
    /// </summary>
    public virtual void Awake()
    {
        PrefAm = PlayerPrefs.GetInt("StreamVersion");
        if (PrefAm == 1)
        {
            StreamVersion = true;
        }
        else
        {
            StreamVersion = false;
        }

        PrefAm = PlayerPrefs.GetInt("KindleVersion");
        if (PrefAm == 1)
        {
            KindleVersion = true;
        }
        else
        {
            KindleVersion = false;
        }

        PrefAm = PlayerPrefs.GetInt("IpadVersion");
        if (PrefAm == 1)
        {
            IpadVersion = true;
        }
        else
        {
            IpadVersion = false;
        }

        PrefAm = PlayerPrefs.GetInt("IphoneVersion");
        if (PrefAm == 1)
        {
            IphoneVersion = true;
        }
        else
        {
            IphoneVersion = false;
        }

        PrefAm = PlayerPrefs.GetInt("FreeVersion");
        if (PrefAm == 1)
        {
            FreeVersion = true;
        }
        else
        {
            FreeVersion = false;
        }

        PrefAm = PlayerPrefs.GetInt("PCVersion");
        if (PrefAm == 1)
        {
            PCVersion = true;
        }
        else
        {
            PCVersion = false;
        }

        PrefAm = PlayerPrefs.GetInt("MacVersion");
        if (PrefAm == 1)
        {
            MacVersion = true;
        }
        else
        {
            MacVersion = false;
        }

        PrefAm = PlayerPrefs.GetInt("AndroidVersion");
        if (PrefAm == 1)
        {
            AndroidVersion = true;
        }
        else
        {
            AndroidVersion = false;
        }

        PrefAm = PlayerPrefs.GetInt("DebugKeysVersion");
        if (PrefAm == 1)
        {
            DebugKeysVersion = true;
        }
        else
        {
            DebugKeysVersion = false;
        }

        PrefAm = PlayerPrefs.GetInt("AndroidLowVersion");
        if (PrefAm == 1)
        {
            AndroidLowVersion = true;
        }
        else
        {
            AndroidLowVersion = false;
        }

        PrefAm = PlayerPrefs.GetInt("AndroidMedVersion");
        if (PrefAm == 1)
        {
            AndroidMedVersion = true;
        }
        else
        {
            AndroidMedVersion = false;
        }

        // Has to come after the iPad and iPhone prefs are read, and before MobileVersion below
        // depends on it.
        if (IpadVersion || IphoneVersion)
        {
            IosVersion = true;
        }

        if (IosVersion || AndroidVersion)
        {
            OurSceneController.MobileVersion = true;
        }
        else
        {
            OurSceneController.MobileVersion = false;
        }
    }

    public virtual void OnApplicationPause()
    {
    }

    public virtual void OnApplicationQuit()
    {
    }

    /// <summary>
    /// Copies the 17 saved counters "AwardsDataAmount0" to "AwardsDataAmount16" into GetAwardsData
    /// by index. A missing key leaves that slot at 0. PrefsUpdate calls it last.
    /// </summary>
    public virtual void OfflineAwards()
    {
        GetAwardsData[0] = 0;
        GetAwardsData[0] = PlayerPrefs.GetInt("AwardsDataAmount0");

        GetAwardsData[1] = 0;
        GetAwardsData[1] = PlayerPrefs.GetInt("AwardsDataAmount1");

        GetAwardsData[2] = 0;
        GetAwardsData[2] = PlayerPrefs.GetInt("AwardsDataAmount2");

        GetAwardsData[3] = 0;
        GetAwardsData[3] = PlayerPrefs.GetInt("AwardsDataAmount3");

        GetAwardsData[4] = 0;
        GetAwardsData[4] = PlayerPrefs.GetInt("AwardsDataAmount4");

        GetAwardsData[5] = 0;
        GetAwardsData[5] = PlayerPrefs.GetInt("AwardsDataAmount5");

        GetAwardsData[6] = 0;
        GetAwardsData[6] = PlayerPrefs.GetInt("AwardsDataAmount6");

        GetAwardsData[7] = 0;
        GetAwardsData[7] = PlayerPrefs.GetInt("AwardsDataAmount7");

        GetAwardsData[8] = 0;
        GetAwardsData[8] = PlayerPrefs.GetInt("AwardsDataAmount8");

        GetAwardsData[9] = 0;
        GetAwardsData[9] = PlayerPrefs.GetInt("AwardsDataAmount9");

        GetAwardsData[10] = 0;
        GetAwardsData[10] = PlayerPrefs.GetInt("AwardsDataAmount10");

        GetAwardsData[11] = 0;
        GetAwardsData[11] = PlayerPrefs.GetInt("AwardsDataAmount11");

        GetAwardsData[12] = 0;
        GetAwardsData[12] = PlayerPrefs.GetInt("AwardsDataAmount12");

        GetAwardsData[13] = 0;
        GetAwardsData[13] = PlayerPrefs.GetInt("AwardsDataAmount13");

        GetAwardsData[14] = 0;
        GetAwardsData[14] = PlayerPrefs.GetInt("AwardsDataAmount14");

        GetAwardsData[15] = 0;
        GetAwardsData[15] = PlayerPrefs.GetInt("AwardsDataAmount15");

        GetAwardsData[16] = 0;
        GetAwardsData[16] = PlayerPrefs.GetInt("AwardsDataAmount16");
    }

    public virtual void OnDisable()
    {
    }

    public virtual void playerAuthenticated()
    {
    }

    public virtual void reportScoreFailed(string error)
    {
    }

    public virtual void reportScoreFinished(string error)
    {
    }

    /// <summary>
    /// Asks the menu object to run FadeOutMenuSetup. DontRequireReceiver means no error is raised
    /// if no script there handles it.
    /// </summary>
    public virtual void GameFadeOut()
    {
        OurMenuScriptObj.SendMessage("FadeOutMenuSetup", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Sends FadeOutSetup to the menu only on the first call after VarInit clears GameBeginFade,
    /// and only if a menu object was found.
    /// </summary>
    private void GameBeginFadeOut()
    {
        if (!GameBeginFade)
        {
            GameBeginFade = true;
            if (OurMenuScriptObj != null)
            {
                OurMenuScriptObj.SendMessage("FadeOutSetup", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Leaves play. InMenu is set first so Update and LateUpdate stop. The sky returns to dawn,
    /// animals get MakePause with 100, the HUD, radar and player are hidden, and ragdolls are
    /// destroyed. With a menu object present the menu restarts; without one the session restarts at
    /// once through VarInit.
    /// </summary>
    public virtual void GameToMenu()
    {
        InMenu = true;
        OurQuest.QuestBuidBegin = false;
        OurCarMain.StopJeep();
        if (AndroidVersion && FreeVersion)
        {
            // Free Android builds call the static Java method HideAds on the current Unity
            // activity. AndroidJavaClass works only on Android, and the flag pair keeps other
            // platforms out of this branch.
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            activity.CallStatic("HideAds");
        }

        RenderSettings.skybox = DawnMaterial;
        RenderSettings.fogColor = DawnColor;
        AnimalsObj.BroadcastMessage("MakePause", 100, SendMessageOptions.DontRequireReceiver);
        HumanObj.SetActive(false);
        ContinueObj.SetActive(false);
        MapGUIObj.SetActive(false);
        ScrollMapObj.SetActive(false);
        ScrollMapItemsObj.SetActive(false);
        NGUIAllObj.SetActive(false);
        RadarObj.SetActive(false);
        OurRagdollInstantiator.DestroyDie();
        OurMenuViewObj.SetActive(true);
        if (OurMenuScriptObj != null)
        {
            OurCameraObj.SetActive(false);
            // In streaming builds every area 1..MapAreaMax-1 is destroyed by its root name and
            // marked unloaded, so the next VarInit reloads nearby areas from nothing.
            // UnloadUnusedAssets then frees what those scenes used.
            if (StreamVersion)
            {
                iLoop = 1;
                while (iLoop < MapAreaMax)
                {
                    MapAreaLoaded[iLoop] = false;
                    MapAreaString = RuntimeServices.op_Addition(MapAreaNameString[iLoop], iLoop.ToString("f0"));
                    MapAreaObj = GameObject.Find(MapAreaString);
                    UnityEngine.Object.Destroy(MapAreaObj);
                    MapAreaLoaded[iLoop] = false;
                    iLoop++;
                }

                Resources.UnloadUnusedAssets();
            }

            OurMenuScriptObj.SendMessage("MenuRestart", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            HumanObj.SetActive(true);
            StartCoroutine(VarInit());
        }
    }

    /// <summary>
    /// Hides the HUD and game camera only when a menu object exists to show help. OptionsClosed
    /// turns both back on.
    /// </summary>
    public virtual void OptionsClicked()
    {
        if (OurMenuScriptObj != null)
        {
            OurMenuScriptObj.SendMessage("HelpOn", SendMessageOptions.DontRequireReceiver);
            NGUIAllObj.SetActive(false);
            OurCamera.enabled = false;
        }

        if (AndroidVersion && FreeVersion)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            activity.CallStatic("HideAds");
        }
    }

    public virtual void OptionsClosed()
    {
        // Reapplies aim sensitivity from the camera script before play resumes.
        OurShooterGameCamera.AimSensitivityUpdate();
        NGUIAllObj.SetActive(true);
        OurCamera.enabled = true;
    }

    /// <summary>
    /// Runs after Awake, so the Android, Kindle and quality flags are already loaded when the scene
    /// is trimmed here.
    /// </summary>
    public virtual void Start()
    {
        // On screens at least 1024 pixels wide, the scope overlay's relative width is set above 1.
        if (Screen.width >= 1024)
        {
            ScopeStretch.relativeSize.x = 1.171875f;
        }

        // Both lookups return null when no menu scene is loaded. GameToMenu and OptionsClicked
        // test OurMenuScriptObj for that case.
        OurMenuScriptObj = GameObject.Find("MenuMainLoop");
        OurMenuViewObj = GameObject.Find("Menu UI");
        NGUIAllObj.SetActive(false);
        RadarObj.SetActive(false);

        if (AndroidVersion)
        {
            // Kindle builds skip the quality pref. They remove "DeerRemove" objects, turn shadows
            // and highest detail off, and use a 60-unit clip.
            if (KindleVersion)
            {
                GameObjs = GameObject.FindGameObjectsWithTag("DeerRemove");
                int deerIndex = 0;
                GameObject[] deerObjs = GameObjs;
                for (int deerCount = deerObjs.Length; deerIndex < deerCount; deerIndex++)
                {
                    UnityEngine.Object.Destroy(deerObjs[deerIndex]);
                }

                OurSceneController.HighestVersion = false;
                OurSceneController.ShadowsOn = false;
                FarClipPlaneMax = 60;
            }
            else
            {
                // Tier from prefs. Below 2, which includes a missing key, strips the most; 2
                // strips less; 3 enables shadows; any other value leaves the scene and
                // FarClipPlaneMax unchanged.
                AndroidQuality = PlayerPrefs.GetInt("AndroidQuality");
                if (AndroidQuality < 2)
                {
                    OurLightWaterObj.SetActive(false);
                    OurSceneController.HighestVersion = false;
                    OurSceneController.ShadowsOn = false;
                    GameObjs = GameObject.FindGameObjectsWithTag("Leaf");
                    int leafIndex = 0;
                    GameObject[] leafObjs = GameObjs;
                    for (int leafCount = leafObjs.Length; leafIndex < leafCount; leafIndex++)
                    {
                        UnityEngine.Object.Destroy(leafObjs[leafIndex]);
                    }

                    GameObjs = GameObject.FindGameObjectsWithTag("Leaf5");
                    int leaf5Index = 0;
                    GameObject[] leaf5Objs = GameObjs;
                    for (int leaf5Count = leaf5Objs.Length; leaf5Index < leaf5Count; leaf5Index++)
                    {
                        UnityEngine.Object.Destroy(leaf5Objs[leaf5Index]);
                    }

                    GameObjs = GameObject.FindGameObjectsWithTag("Leaf7");
                    int leaf7Index = 0;
                    GameObject[] leaf7Objs = GameObjs;
                    for (int leaf7Count = leaf7Objs.Length; leaf7Index < leaf7Count; leaf7Index++)
                    {
                        UnityEngine.Object.Destroy(leaf7Objs[leaf7Index]);
                    }

                    GameObjs = GameObject.FindGameObjectsWithTag("DeerRemove");
                    int deerIndex = 0;
                    GameObject[] deerObjs = GameObjs;
                    for (int deerCount = deerObjs.Length; deerIndex < deerCount; deerIndex++)
                    {
                        UnityEngine.Object.Destroy(deerObjs[deerIndex]);
                    }

                    // Lowest tier: 55-unit view, layer 14 culled at 50 and layer 2 at 45, so those
                    // layers vanish before the far plane.
                    FarClipPlaneMax = 55;
                    distances[14] = 50;
                    distances[2] = 45;
                    OurCamera.layerCullDistances = distances;
                }

                if (AndroidQuality == 2)
                {
                    OurSceneController.HighestVersion = false;
                    OurSceneController.ShadowsOn = false;
                    GameObjs = GameObject.FindGameObjectsWithTag("DeerRemove");
                    int deerIndex = 0;
                    GameObject[] deerObjs = GameObjs;
                    for (int deerCount = deerObjs.Length; deerIndex < deerCount; deerIndex++)
                    {
                        UnityEngine.Object.Destroy(deerObjs[deerIndex]);
                    }

                    GameObjs = GameObject.FindGameObjectsWithTag("Leaf5");
                    int leaf5Index = 0;
                    GameObject[] leaf5Objs = GameObjs;
                    for (int leaf5Count = leaf5Objs.Length; leaf5Index < leaf5Count; leaf5Index++)
                    {
                        UnityEngine.Object.Destroy(leaf5Objs[leaf5Index]);
                    }

                    // Leaf7 objects are gathered into SprucesAll here and destroyed like the other
                    // tags.
                    SprucesAll = GameObject.FindGameObjectsWithTag("Leaf7");
                    int leaf7Index = 0;
                    GameObject[] leaf7Objs = SprucesAll;
                    for (int leaf7Count = leaf7Objs.Length; leaf7Index < leaf7Count; leaf7Index++)
                    {
                        UnityEngine.Object.Destroy(leaf7Objs[leaf7Index]);
                    }

                    FarClipPlaneMax = 60;
                    distances[14] = 50;
                    distances[2] = 45;
                    OurCamera.layerCullDistances = distances;
                }

                if (AndroidQuality == 3)
                {
                    GameObjs = GameObject.FindGameObjectsWithTag("DeerRemove");
                    int deerIndex = 0;
                    GameObject[] deerObjs = GameObjs;
                    for (int deerCount = deerObjs.Length; deerIndex < deerCount; deerIndex++)
                    {
                        UnityEngine.Object.Destroy(deerObjs[deerIndex]);
                    }

                    // Top tier: only deer are removed. Shadows and highest detail are on, and
                    // layer 14 is drawn out to the full 60.
                    OurSceneController.HighestVersion = true;
                    OurSceneController.ShadowsOn = true;
                    FarClipPlaneMax = 60;
                    distances[14] = 60;
                    OurCamera.layerCullDistances = distances;
                }
            }
        }

        // Fog ends at the far clip distance, so objects are fully fogged where the camera stops
        // drawing them.
        RenderSettings.fogEndDistance = FarClipPlaneMax;
    }

    /// <summary>
    /// Reloads saved progress into fields, HUD labels and the weapon controller. Out-of-range
    /// stored values are repaired and written back, then everything is saved and the award counters
    /// are refreshed. VarInit calls it after the subsystems restart.
    /// </summary>
    public virtual void PrefsUpdate()
    {
        TmpLoadValue = 0;
        TmpLoadValue = PlayerPrefs.GetInt("HaveBoughtSungas");
        if (TmpLoadValue > 2)
        {
            AdRemove = true;
        }

        TmpLoadValue = PlayerPrefs.GetInt("ControlsGyroOn");
        if (TmpLoadValue == 1)
        {
            GyroOn = true;
        }
        else
        {
            GyroOn = false;
        }

        TmpLoadValue = PlayerPrefs.GetInt("ControlsInvertYOn");
        if (TmpLoadValue == 1)
        {
            OurShooterGameCamera.InvertYOn = true;
        }
        else
        {
            OurShooterGameCamera.InvertYOn = false;
        }

        SungaAmount = PlayerPrefs.GetInt("SungaAmount");
        XPSungaLabel.text = SungaAmount.ToString("f0");
        XPBarNo = PlayerPrefs.GetInt("XPBarNoAmount");
        // A negative stored XP is clamped to 0 and written back.
        if (XPBarNo < 0)
        {
            XPBarNo = 0;
            PlayerPrefs.SetInt("XPBarNoAmount", XPBarNo);
        }

        // Bar width is twice the percent; for example, XPBarNo 40 gives localScale.x 80.
        int texAmount = XPBarNo * 2;
        Vector3 texVec = XPBarTransform.localScale;
        texVec.x = texAmount;
        XPBarTransform.localScale = texVec;
        XPBarFloatNo = PlayerPrefs.GetFloat("XPBarFloatNo");
        // Written as a negated >= so that NaN is caught too, because every comparison with NaN is
        // false.
        if (!(XPBarFloatNo >= 0f))
        {
            XPBarFloatNo = 0;
            PlayerPrefs.SetFloat("XPBarFloatNo", XPBarFloatNo);
        }

        XPPercentLabel.text = RuntimeServices.op_Addition(XPBarNo.ToString("f0"), "%");
        HealthBarNo = PlayerPrefs.GetInt("HealthBarNoAmount");
        // Health of 0 or less, including a missing key, starts the session at 15. So a player who
        // died resumes at 15%.
        if (HealthBarNo <= 0)
        {
            HealthBarNo = 15;
            PlayerPrefs.SetInt("HealthBarNoAmount", HealthBarNo);
        }

        HealthPercentLabel.text = RuntimeServices.op_Addition(HealthBarNo.ToString("f0"), "%");
        int healthTexAmount = HealthBarNo * 2;
        Vector3 healthTexVec = HealthBarTransform.localScale;
        healthTexVec.x = healthTexAmount;
        HealthBarTransform.localScale = healthTexVec;
        MediKitsNo = PlayerPrefs.GetInt("MediKitsNo");
        MediKitsNoLabel.text = MediKitsNo.ToString("f0");
        GasCansNo = PlayerPrefs.GetInt("GasCansNo");
        GasLevelNo = PlayerPrefs.GetInt("GasLevelNo");
        // With no cans stored the player gets one full can at 100%. Both values are written back
        // whether or not they were changed.
        if (GasCansNo == 0)
        {
            GasCansNo = 1;
            GasLevelNo = 100;
        }

        PlayerPrefs.SetInt("GasCansNo", GasCansNo);
        PlayerPrefs.SetInt("GasLevelNo", GasLevelNo);
        GasCansNoLabel.text = GasCansNo.ToString("f0");
        GasCansPercentLabel.text = RuntimeServices.op_Addition(GasLevelNo.ToString("f0"), "%");
        GunClipsNo = PlayerPrefs.GetInt("GunClipsNo");
        OurWeaponStateController.GunClipsNo = GunClipsNo;
        // Without clips, the weapon gets 3 clips and 7 bullets, and both are saved. Otherwise its
        // bullets value is left as the controller holds it.
        if (GunClipsNo == 0)
        {
            OurWeaponStateController.GunClipsNo = 3;
            OurWeaponStateController.bullets = 7;
            PlayerPrefs.SetInt("GunClipsNo", OurWeaponStateController.GunClipsNo);
            PlayerPrefs.SetInt("bullets", OurWeaponStateController.bullets);
        }

        // Hides icons 1..7, then shows 1..bullets; with 4 bullets, icons 1 to 4 are shown. Bullets
        // must be at most 7, because the array has 8 slots.
        iLoop = 1;
        while (iLoop < 8)
        {
            GunClipBullets[iLoop].SetActive(false);
            iLoop++;
        }

        iLoop = 1;
        while (iLoop < OurWeaponStateController.bullets + 1)
        {
            GunClipBullets[iLoop].SetActive(true);
            iLoop++;
        }

        GunClipsNoLabel.text = OurWeaponStateController.GunClipsNo.ToString("f0");
        OurShooterGameCamera.AimSensitivityUpdate();
        PlayerPrefs.Save();
        OfflineAwards();
    }

    /// <summary>
    /// Coroutine that starts a session. The camera stays disabled until the end so a half-loaded
    /// world is not drawn, and background loading runs at high priority until the 0.1 s wait near
    /// the end.
    /// </summary>
    public virtual System.Collections.IEnumerator VarInit()
    {
        OurCamera.enabled = false;
        OurCameraObj.SetActive(true);
        GameBeginFade = false;
        OurAIPortalMirror.Restart();
        HumanObj.SetActive(true);
        OurAIHumanCharController.Activate();
        Application.backgroundLoadingPriority = ThreadPriority.High;
        // Ranger is moved to the player first, because every distance test here and in MapAreas is
        // measured from Ranger.
        Ranger.position = OurAIHumanCharController.HumanTransform.position;
        iLoop = 1;
        while (iLoop < MapAreaMax)
        {
            MapPortalAreaLoaded[iLoop] = false;
            MapAreaDistance = Vector3.Distance(MapArea[iLoop].position, Ranger.position);
            // At start-up only areas within 80 units load, and each load is awaited before the
            // next. Farther areas are left to MapAreas, which uses 135 or 200.
            if (!(MapAreaDistance >= 80) && !MapAreaLoaded[iLoop])
            {
                MapAreaLoaded[iLoop] = true;
                MapAreaString = RuntimeServices.op_Addition("Map", iLoop.ToString("f0"));
                // The fade is sent only once, when the first area starts loading. If no area is
                // within 80 units, it is sent after the loop.
                GameBeginFadeOut();

                asyncMap[iLoop] = Application.LoadLevelAdditiveAsync(MapAreaString);
                yield return asyncMap[iLoop];
            }

            iLoop++;
        }

        GameBeginFadeOut();

        // Unlocks are applied before PrefsUpdate and the character's SceneSetUp, so those run with
        // the purchase flags already set.
        AnimalsSetUp();
        OurCarMain.Restart();
        OurBikeMain.Restart();
        OurShooterGameCamera.Restart();
        AnimalsObj.BroadcastMessage("Restart", SendMessageOptions.DontRequireReceiver);
        PrefsUpdate();
        OurAIHumanCharController.SceneSetUp();
        if (OurMenuScriptObj != null)
        {
            OurMenuScriptObj.SendMessage("MenuKillAudio", SendMessageOptions.DontRequireReceiver);
        }

        GameAudioListener.enabled = true;
        SungaAwayTweenGUIObj.SetActive(false);
        SungaAwayTweener.Reset();
        SungaAwardTweenGUIObj.SetActive(false);
        SungaAwardTweener.Reset();
        InMenu = false;
        InPause = false;
        OurNGUIMessages.MapScrollOpening = false;
        OurNGUIMessages.MapScrollClosing = false;
        OurNGUIMessages.MapIsShowing = false;
        NGUIAllObj.SetActive(true);
        RadarObj.SetActive(true);
        MapGUIObj.SetActive(false);
        ScrollMapObj.SetActive(false);
        ScrollMapItemsObj.SetActive(false);
        TouchZipLineObj.SetActive(false);
        TouchRiffleObj.SetActive(false);
        TouchScreenObj.SetActive(false);
        PauseButtonObj.SetActive(true);
        BloodSplashGUIObj.SetActive(false);
        BloodSlashGUIObj.SetActive(false);
        BloodSlashUITweener.Reset();
        BloodSplashUITweener.Reset();
        OurSceneController.GamePaused = false;
        OurShooterGameCamera.GamePaused = false;
        AwardCalc = 0;
        iLoop = 0;
        // With gyro aiming on, the right joystick is hidden.
        if (GyroOn)
        {
            JoystickRightGUIObj.SetActive(false);
        }
        else
        {
            JoystickRightGUIObj.SetActive(true);
        }

        JoystickLeftGUIObj.SetActive(true);
        // Desktop builds also hide the left joystick.
        if (PCVersion || MacVersion)
        {
            Screen.showCursor = false;
            JoystickLeftGUIObj.SetActive(false);
        }

        Screen.showCursor = false;
        OurUIJoystick.ResetPoJoystick();
        GunFireGUIObj.SetActive(true);
        OurCamera.farClipPlane = FarClipPlaneMax;
        OurCamera.fieldOfView = 60;
        RenderSettings.fogEndDistance = FarClipPlaneMax;
        AnimalsObj.BroadcastMessage("UnPause", SendMessageOptions.DontRequireReceiver);
        AnimalsObj.BroadcastMessage("StartRender", SendMessageOptions.DontRequireReceiver);
        // Random.Range with int arguments returns 0..99, so values 0..49 pick dusk and 50..99 pick
        // dawn, an even split.
        if (RndSkyBox)
        {
            rndIntNo = UnityEngine.Random.Range(0, 100);
            if (rndIntNo < 50)
            {
                RenderSettings.skybox = DuskMaterial;
                RenderSettings.fogColor = DuskColor;
            }
            else
            {
                RenderSettings.skybox = DawnMaterial;
                RenderSettings.fogColor = DawnColor;
            }
        }

        // After a 0.1 s pause, loading priority drops back and the frame rate is capped at 30.
        yield return new WaitForSeconds(0.1f);
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        Application.targetFrameRate = 30;
        // GameObject.Find returns only active objects. Each repeated pass can therefore hide one
        // more active "FadeOut" or "Fade" object, up to three of each name.
        FadeFindObj = GameObject.Find("FadeOut");
        if (FadeFindObj != null)
        {
            FadeFindObj.SetActive(false);
        }

        FadeFindObj = GameObject.Find("Fade");
        if (FadeFindObj != null)
        {
            FadeFindObj.SetActive(false);
        }

        FadeFindObj = GameObject.Find("FadeOut");
        if (FadeFindObj != null)
        {
            FadeFindObj.SetActive(false);
        }

        FadeFindObj = GameObject.Find("Fade");
        if (FadeFindObj != null)
        {
            FadeFindObj.SetActive(false);
        }

        FadeFindObj = GameObject.Find("FadeOut");
        if (FadeFindObj != null)
        {
            FadeFindObj.SetActive(false);
        }

        FadeFindObj = GameObject.Find("Fade");
        if (FadeFindObj != null)
        {
            FadeFindObj.SetActive(false);
        }

        // The camera comes back only after the fade objects are hidden, and the first quest then
        // begins.
        OurCamera.enabled = true;
        OurQuest.NewQuest();
    }

    /// <summary>
    /// For shop indices 0..46, a "ShopSQBought&lt;n&gt;" value of 1 or more marks the item bought,
    /// counts it and turns on its mapped quest. Chosen indices then switch features. For example,
    /// ShopSQBought6 = 1 turns the jeep on both for driving and on the map.
    /// </summary>
    public virtual void AnimalsSetUp()
    {
        AnimalsAliveNo = 0;
        iLoop = 0;
        while (iLoop < 47)
        {
            AnimalsUnlocked[iLoop] = false;
            TmpString = RuntimeServices.op_Addition("ShopSQBought", iLoop.ToString("f0"));
            PrefAm = PlayerPrefs.GetInt(TmpString);
            if (PrefAm >= 1)
            {
                AnimalsUnlocked[iLoop] = true;
                AnimalsAliveNo++;
                OurQuest.AnimalQuestOn[AnimalsQuestUnlocked[iLoop]] = true;
            }

            iLoop++;
        }

        AnimalsObj.BroadcastMessage("UpdateOn", SendMessageOptions.DontRequireReceiver);
        if (AnimalsUnlocked[6])
        {
            OurCarMain.JeepOn = true;
            OurNGUIMessages.MapJeepOn = true;
        }
        else
        {
            OurCarMain.JeepOn = false;
            OurNGUIMessages.MapJeepOn = false;
        }

        if (AnimalsUnlocked[17])
        {
            OurBikeMain.BikeOn = true;
            OurNGUIMessages.MapBikeOn = true;
        }
        else
        {
            OurBikeMain.BikeOn = false;
            OurNGUIMessages.MapBikeOn = false;
        }

        if (AnimalsUnlocked[35])
        {
            OurNGUIMessages.MapHorseOn = true;
        }
        else
        {
            OurNGUIMessages.MapHorseOn = false;
        }

        if (AnimalsUnlocked[36])
        {
            OurAIPortalMirror.PortalActivate = true;
            OurAIHumanCharController.PortalUnlocked = true;
        }
        else
        {
            OurAIPortalMirror.PortalActivate = false;
            OurAIHumanCharController.PortalUnlocked = false;
        }

        if (AnimalsUnlocked[37])
        {
            OurQuest.BuildIBaughtPickAxe = true;
        }
        else
        {
            OurQuest.BuildIBaughtPickAxe = false;
        }

        // Unlimited clips hides the clip counter. Without the unlock, this method does not show
        // the counter again.
        if (AnimalsUnlocked[39])
        {
            OurWeaponStateController.UnlimitedClips = true;
            ClipsNoAmountObj.SetActive(false);
        }
        else OurWeaponStateController.UnlimitedClips = false;
        // This index only turns unlimited gas on. Nothing here clears it when the item is not
        // bought.
        if (AnimalsUnlocked[40])
        {
            OurBikeMain.UnlimtedGas = true;
            OurCarMain.UnlimtedGas = true;
        }

        if (AnimalsUnlocked[41])
        {
            OurAIHumanCharController.MediKitsUnlocked = true;
        }
        else
        {
            OurAIHumanCharController.MediKitsUnlocked = false;
        }

        if (AnimalsUnlocked[42])
        {
            OurAIHumanCharController.ZipLineUnlocked = true;
        }
        else
        {
            OurAIHumanCharController.ZipLineUnlocked = false;
        }

        if (AnimalsUnlocked[44])
        {
            OurAIHumanCharController.GasCanisterUnlocked = true;
        }
        else
        {
            OurAIHumanCharController.GasCanisterUnlocked = false;
        }

        if (AnimalsUnlocked[45])
        {
            // Three mines are stored only when the unlock is new to this component. Later calls
            // while MinesUnlocked stays true keep the saved count.
            if (!OurAIHumanCharController.MinesUnlocked)
            {
                PlayerPrefs.SetInt("ProxMineCount", 3);
            }

            OurAIHumanCharController.MinesUnlocked = true;
        }
        else
        {
            OurAIHumanCharController.MinesUnlocked = false;
        }

        // Death counters reset and each creature group gets new spawn points. Every creature is
        // then marked too far, so the health HUD stays hidden until one is reported near.
        OurSceneController.InsectorsaurusDeadCount = 0;
        OurSceneController.NewInsectorsaurusSpawn();
        OurSceneController.NewInsectorsaurusDest();
        OurSceneController.BeeDeadCount = 0;
        OurSceneController.NewBeeSpawn();
        OurSceneController.NewBeeDest();
        OurSceneController.RaptorDeadCount = 0;
        OurSceneController.NewSpawn();
        OurSceneController.VelociraptorDeadCount = 0;
        OurSceneController.NewVelociraptorSpawn();
        CrocIsTooFar = true;
        iLoop = 0;
        while (iLoop < 5)
        {
            BeeIsTooFar[iLoop] = true;
            iLoop++;
        }

        iLoop = 0;
        while (iLoop < 3)
        {
            InsIsTooFar[iLoop] = true;
            iLoop++;
        }

        iLoop = 0;
        while (iLoop < 5)
        {
            VelIsTooFar[iLoop] = true;
            iLoop++;
        }

        iLoop = 0;
        while (iLoop < 5)
        {
            DunkleIsTooFar[iLoop] = true;
            iLoop++;
        }

        iLoop = 0;
        while (iLoop < 12)
        {
            ScarbIsTooFar[iLoop] = true;
            iLoop++;
        }
    }

    /// <summary>
    /// Runs after Update so the radar follows Ranger's final position for the frame. The rig is
    /// moved 40 units along its own down axis, using the previous frame's rotation, then turned to
    /// the heading of RadarLookAtTransform with yaw only. The north marker looks at NorthTrans.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (InMenu) return;
        RadarTransform.position = Ranger.position;
        RadarTransform.position += RadarTransform.TransformDirection(-Vector3.up * 40);
        angles = RadarLookAtTransform.eulerAngles;
        x = angles.y;
        Quaternion rotation = Quaternion.Euler(0f, x, 0f);
        RadarTransform.rotation = rotation;
        RadarNorthTrans.LookAt(NorthTrans);
    }

    public virtual void XPCheater()
    {
    }

    /// <summary>
    /// Checks one map area and samples creature proximity each frame, but only during play.
    /// </summary>
    public virtual void Update()
    {
        if (InMenu) return;
        MapAreas();
        HealthCheck();
    }

    /// <summary>
    /// Round-robin streaming: each call tests one area. With MapAreaMax 31, index 1..30 comes up
    /// once every 30 frames, and wraps from 30 back to 1. Load radius is 200 while driving the jeep
    /// in rifle view, 135 otherwise. An area inside the radius is loaded; outside, in streaming
    /// builds, its root is destroyed unless a portal holds it.
    /// </summary>
    public virtual void MapAreas()
    {
        MapAreaTest++;
        if (MapAreaTest == MapAreaMax)
        {
            MapAreaTest = 1;
        }

        MapAreaDistance = Vector3.Distance(MapArea[MapAreaTest].position, Ranger.position);
        if (OurShooterGameCamera.CanJeepDrive && OurShooterGameCamera.InJeepRifleCam)
        {
            MapAreaCheckDistance = 200;
        }
        else
        {
            MapAreaCheckDistance = 135;
        }

        if (!(MapAreaDistance >= MapAreaCheckDistance))
        {
            if (!MapAreaLoaded[MapAreaTest])
            {
                MapAreaLoaded[MapAreaTest] = true;
                MapAreaString = RuntimeServices.op_Addition("Map", MapAreaTest.ToString("f0"));
                // Scene name is "Map" plus the index, for example "Map7". The handle in async is
                // replaced each time, and no caller waits on it.
                async = Application.LoadLevelAdditiveAsync(MapAreaString);
            }
        }
        else if (StreamVersion && MapAreaLoaded[MapAreaTest] && !MapPortalAreaLoaded[MapAreaTest])
        {
            MapAreaString = RuntimeServices.op_Addition(MapAreaNameString[MapAreaTest], MapAreaTest.ToString("f0"));
            MapAreaObj = GameObject.Find(MapAreaString);
            UnityEngine.Object.Destroy(MapAreaObj);
            MapAreaLoaded[MapAreaTest] = false;
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Takes the stored health, not the field, as the starting value, then subtracts, clamps at 0,
    /// saves and redraws. For example, stored 15 with damage 20 gives 0, a bar scale of 0, and
    /// OnDie. The hit sound is not restarted while it is still playing.
    /// </summary>
    public virtual void HealthMinus(int AnimalDamge)
    {
        HealthBarNo = PlayerPrefs.GetInt("HealthBarNoAmount");
        if (!HumanHitSound.isPlaying)
        {
            HumanHitSound.Play();
        }

        HealthBarNo -= AnimalDamge;
        if (HealthBarNo <= 0)
        {
            HealthBarNo = 0;
        }

        PlayerPrefs.SetInt("HealthBarNoAmount", HealthBarNo);
        HealthPercentLabel.text = RuntimeServices.op_Addition(HealthBarNo.ToString("f0"), "%");
        int texAmount = HealthBarNo * 2;
        Vector3 texVec = HealthBarTransform.localScale;
        texVec.x = texAmount;
        HealthBarTransform.localScale = texVec;
        if (HealthBarNo <= 0)
        {
            OurAIHumanCharController.OnDie();
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Clears the blood overlays, starts the XP-loss tween and shows Continue. AwayTweenerFinished
    /// is where the XP penalty is actually applied.
    /// </summary>
    public virtual void BloodFinished()
    {
        BloodSplashGUIObj.SetActive(false);
        BloodSlashGUIObj.SetActive(false);
        SungaAwayTweener.Reset();
        SungaAwayTweener.enabled = true;
        SungaAwayTweenGUIObj.SetActive(true);
        BloodSlashUITweener.Reset();
        BloodSplashUITweener.Reset();
        ContinueObj.SetActive(true);
    }

    /// <summary>
    /// Spreads the checks over the 60-frame cycle: crocodile at 1, bees at 5, insects at 15,
    /// velociraptors at 30, Dunkle at 35, Scarb at 45. HealthCheckedYes is cleared on every call,
    /// so it is true only on a frame whose check finds a creature near.
    /// </summary>
    public virtual void HealthCheck()
    {
        HealthCheckedYes = false;
        HealthCheckNo++;
        if (HealthCheckNo > 60)
        {
            HealthCheckNo = 1;
        }

        if (HealthCheckNo == 1 && !CrocIsTooFar)
        {
            HealthCheckedYes = true;
        }

        if (HealthCheckNo == 5)
        {
            iLoop = 0;
            while (iLoop < 5)
            {
                if (!BeeIsTooFar[iLoop])
                {
                    HealthCheckedYes = true;
                }

                iLoop++;
            }
        }

        if (HealthCheckNo == 15)
        {
            iLoop = 0;
            while (iLoop < 3)
            {
                if (!InsIsTooFar[iLoop])
                {
                    HealthCheckedYes = true;
                }

                iLoop++;
            }
        }

        if (HealthCheckNo == 30)
        {
            iLoop = 0;
            while (iLoop < 5)
            {
                if (!VelIsTooFar[iLoop])
                {
                    HealthCheckedYes = true;
                }

                iLoop++;
            }
        }

        if (HealthCheckNo == 35)
        {
            iLoop = 0;
            while (iLoop < 5)
            {
                if (!DunkleIsTooFar[iLoop])
                {
                    HealthCheckedYes = true;
                }

                iLoop++;
            }
        }

        if (HealthCheckNo == 45)
        {
            iLoop = 0;
            while (iLoop < 12)
            {
                if (!ScarbIsTooFar[iLoop])
                {
                    HealthCheckedYes = true;
                }

                iLoop++;
            }
        }

        if (HealthCheckedYes)
        {
            HealthAllObj.SetActive(true);
            // Once medikits are unlocked, the medikit count object is hidden each time the HUD
            // appears.
            if (AnimalsUnlocked[41])
            {
                MediKitsAmountObj.SetActive(false);
            }

            HealthAppearCount = 0;
        }
        else
        {
            // Example: if only a bee is near, the frame-5 check resets the counter. It reaches
            // only 59 before the next frame-5 check, so the HUD stays up. The HUD hides 125 frames
            // after the last sighting.
            if (HealthAppearCount < 150)
            {
                HealthAppearCount++;
            }

            if (HealthAppearCount == 125)
            {
                HealthAllObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows health on demand and restarts the 125-frame hide timer, the same way a nearby creature
    /// does.
    /// </summary>
    public virtual void HealthTempShow()
    {
        HealthAllObj.SetActive(true);
        if (AnimalsUnlocked[41])
        {
            MediKitsAmountObj.SetActive(false);
        }

        HealthAppearCount = 0;
    }

    /// <summary>
    /// Restarts the award animation. AwardTweenerFinished is the method that adds AwardCalc to the
    /// XP bar.
    /// </summary>
    public virtual void ShotSomething()
    {
        SungaAwardTweener.Reset();
        SungaAwardTweenGUIObj.SetActive(true);
    }

    /// <summary>
    /// Passes the kill to OurQuest and has it re-evaluate quest progress.
    /// </summary>
    public virtual void StatsSetUp(int AnimalKill)
    {
        OurQuest.AnimalKilledNo = AnimalKill;
        OurQuest.QuestCheck();
    }

    public virtual void FadeInSetup()
    {
        FadeTweenColor.Reset();
        FadeTweenColor.enabled = true;
        FadeObj.SetActive(true);
    }

    public virtual void FadedOut()
    {
        FadeObj.SetActive(false);
    }

    /// <summary>
    /// Shows the pending penalty as "-&lt;n&gt;XP"; with AwardMinusCalc 0 it shows "-5XP".
    /// </summary>
    public virtual void AwayTweenerBegin()
    {
        if (AwardMinusCalc == 0)
        {
            AwardMinusCalc = 5;
        }

        SungaAwayLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("-", AwardMinusCalc.ToString("f0")), "XP");
        SungaAwayTweener.Reset();
        SungaAwayTweener.enabled = true;
        SungaAwayTweenGUIObj.SetActive(true);
    }

    /// <summary>
    /// Adds the pending award and carries into currency. For example, 95.5 plus 10 is 105.5, which
    /// gives XPBarNo 105, then 5. The float becomes exactly 5, dropping the fraction, and
    /// SungaAmount goes up by 1. Each call subtracts 100 at most once.
    /// </summary>
    public virtual void AwardTweenerFinished()
    {
        SungaAwardTweenGUIObj.SetActive(false);
        SungaAwardTweener.Reset();
        XPLoadedSound.Play();
        XPBarFloatNo += AwardCalc;
        XPBarNo = (int)XPBarFloatNo;
        if (XPBarNo >= 100)
        {
            XPBarNo -= 100;
            XPBarFloatNo = XPBarNo;
            SungaAmount++;
            PlayerPrefs.SetInt("SungaAmount", SungaAmount);
        }

        AwardCalc = 0;
        XPSungaLabel.text = SungaAmount.ToString("f0");
        PlayerPrefs.SetInt("XPBarNoAmount", XPBarNo);
        PlayerPrefs.SetFloat("XPBarFloatNo", XPBarFloatNo);
        XPPercentLabel.text = RuntimeServices.op_Addition(XPBarNo.ToString("f0"), "%");
        int texAmount = XPBarNo * 2;
        Vector3 texVec = XPBarTransform.localScale;
        texVec.x = texAmount;
        XPBarTransform.localScale = texVec;
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Applies the penalty. Casting to int truncates toward zero: 4.5 minus 5 is -0.5, which casts
    /// to 0, so the clamp resets both values to 0. The penalty is then cleared and the result
    /// saved.
    /// </summary>
    public virtual void AwayTweenerFinished()
    {
        SungaAwayTweenGUIObj.SetActive(false);
        if (AwardMinusCalc == 0)
        {
            AwardMinusCalc = 5;
        }

        XPBarFloatNo -= AwardMinusCalc;
        XPBarNo = (int)XPBarFloatNo;
        if (XPBarNo <= 0)
        {
            XPBarNo = 0;
            XPBarFloatNo = 0;
        }

        AwardMinusCalc = 0;
        PlayerPrefs.SetInt("XPBarNoAmount", XPBarNo);
        PlayerPrefs.SetFloat("XPBarFloatNo", XPBarFloatNo);
        XPPercentLabel.text = RuntimeServices.op_Addition(XPBarNo.ToString("f0"), "%");
        int texAmount = XPBarNo * 2;
        Vector3 texVec = XPBarTransform.localScale;
        texVec.x = texAmount;
        XPBarTransform.localScale = texVec;
        PlayerPrefs.Save();
    }

    public virtual void Main()
    {
    }
}
