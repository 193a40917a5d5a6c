/*
 * Runs the on-foot player character each frame. It handles desktop keys and touch fire input,
 * throwing a gas canister or up to three proximity mines, mine proximity explosions, a countdown
 * marker over the thrown canister, snow and water splash effects, bone pickups and trap fading. It
 * also places and collects gas can, gun clip, medikit and quest scroll pickups across built shacks
 * and supply tents. Update is the hub: it returns early while paused or dead, then runs each check
 * in a fixed order. Stock counts live in PlayerPrefs and are mirrored to UILabels. SceneSetUp must
 * fill the pickup slots before PickUpCheck reads them, and OnDie and Activate bracket a death and
 * respawn.
 */
using UnityEngine;

// ###############################################################################################
// AIHumanCharacterController.cs - Game Play Controls for the Girl in the Human FPS Ranger Controls
// ###############################################################################################

[System.Serializable]
public class AIHumanCharacterControllerJS : MonoBehaviour
{
	public bool HighestVersion;
	public bool MobileVersion;
	/// <summary>
	/// Number of spawn points in use. Awake copies this many from the portal mirror and Respawn
	/// draws an index from 0 to HumanSpawnMax - 1, so it must not exceed the 170 slots of
	/// HumanSpawnTransform.
	/// </summary>
	public int HumanSpawnMax;
	public Transform[] HumanSpawnTransform = new Transform[170];
	public GameObject HumanObj; // Our World FPS Girl
	public Transform HumanTransform;
	public Animation HumanAnimation;
	public Renderer MuzzleFlashRenderer;
	public bool MinesUnlocked;
	public bool PortalUnlocked;
	public bool ZipLineUnlocked;
	public bool GasCanisterUnlocked;
	public bool CameraUnlocked;
	/// <summary>
	/// Whole seconds left on a touch fire hold, recomputed by Update with an int cast; its going
	/// negative is what turns a hold into opening the item view.
	/// </summary>
	public int TimeLeft;
	/// <summary>
	/// Set by FirePressed to the press time plus 0.15 seconds; Update measures the hold against it.
	/// </summary>
	public float PressedEndTime;   
	public float MinTimeBetweenPlays;
	public bool FireOnceTime;
	public int FirePressCount;
	public bool FireHeldDown;
	public bool FirePressReleased;
	/// <summary>
	/// Upward force on the thrown canister; the horizontal part comes from the aim direction scaled
	/// by 250 in Update.
	/// </summary>
	public float GasYForce;
	public bool GasCanisterThrow;
	public GameObject GasHandCanisterObj;
	public GameObject GasCanisterObj;
	public Transform GasCanisterResetTransform;
	public Transform GasCanisterHandTransform;
	public Transform GasCanisterTransform;
	public Rigidbody GasCanisterRigidBody;
	public GameObject MineExposion;
	public float ProxMineYForce;
	/// <summary>
	/// Per-mine count of consecutive Update calls with the player within 3 units; above 90 the mine
	/// explodes. The mine loops use slots 1 to 3.
	/// </summary>
	public int[] ProxMineExplodeCount = new int[4];
	public int ProxMineCount;
	/// <summary>
	/// Slot claimed by UseProxMine; Update launches the mine in this slot when the throw animation
	/// reaches its release point.
	/// </summary>
	public int ProxMineNo;
	public bool ProxMineThrow;
	/// <summary>
	/// True from the moment UseProxMine claims a slot until TurnMineOff frees it; a claimed slot is
	/// skipped by later throws.
	/// </summary>
	public bool[] ProxMineActive = new bool[4];
	public GameObject[] ProxMineObj = new GameObject[4];
	public Transform ProxMineResetTransform;
	public Transform[] ProxMineTransform = new Transform[4];
	public Rigidbody[] ProxMineRigidBody = new Rigidbody[4];
	public GameObject HumanSubObj; // Our World FPS Girl
	public Transform HumanSubTransform;
	public Animation HumanSubAnimation;
	public GameObject HumanSubRealShadowObj;
	public GameObject BloodSlashGUIObj; /// Our World Blood FX
	public GameObject BloodSplashGUIObj; /// Our World Blood FX
	public UITweener BloodSlashUITweener;
	public UITweener BloodSplashUITweener;
	public int SupplyTentActiveNo;
	public int ShackActiveNo;
	/// <summary>
	/// Pickup slots. For each slot, Active means it can be collected, ActiveNo is the index of the
	/// point it sits on, and IsTent says whether that index refers to the supply tent point arrays
	/// or the shack point arrays.
	/// </summary>
	public bool[] PickUpGasCanActive = new bool[7];
	public bool[] PickUpGunClipActive = new bool[7];
	public bool[] PickUpMediKitActive = new bool[3];
	public bool[] PickUpQuestScrollActive = new bool[5];
	public int[] PickUpGasCanActiveNo = new int[7];
	public int[] PickUpGunClipActiveNo = new int[7];
	public int[] PickUpMediKitActiveNo = new int[3];
	public int[] PickUpQuestScrollActiveNo = new int[5];
	public bool[] PickUpGasCanIsTent = new bool[7];
	public bool[] PickUpGunClipIsTent = new bool[7];
	public bool[] PickUpMediKitIsTent = new bool[3];
	public bool[] PickUpQuestScrollIsTent = new bool[5];
	/// <summary>
	/// Working copies of stock counts; the methods below read the saved value from PlayerPrefs
	/// before changing it and write it back after.
	/// </summary>
	public int GasCansNo;
	public int GunClipsNo;
	public int MediKitsNo;
	public int ProxMinesNo;
	public int QuestScrollNo;
	public int HealthBarNo;
	public int StrapsNo;
	public UILabel GasCansNoLabel; // Tent text for Gas Cans
	public UILabel GunClipsNoLabel; // Tent text for Gun Clips
	public UILabel MediKitsNoLabel; // Tent text for MediKit
	public UILabel ProxMinesNoLabel; // Tent text for ProxMine
	public UILabel HealthPercentLabel; // Tent text for Health
	public Transform HealthBarTransform; // Tent text for scale Health Bar
	/// <summary>
	/// The pickup objects whose distance to the player is tested; each spawn moves one onto its
	/// chosen point.
	/// </summary>
	public Transform[] GasCanTrans = new Transform[7];
	public Transform[] GunClipTrans = new Transform[7];
	public Transform[] MediKitTrans = new Transform[3];
	public Transform[] QuestScrollTrans = new Transform[5];
	/// <summary>
	/// Index into the HowManyPickUps tables, choosing how many slots of each pickup kind are live.
	/// </summary>
	public int HowManyBuilt;
	/// <summary>
	/// Live slot counts per HowManyBuilt value. Entries must not exceed the slot arrays above: 7
	/// gas cans, 7 gun clips, 3 medikits, 5 scrolls.
	/// </summary>
	public int[] HowManyPickUpsGasCans = new int[20];
	public int[] HowManyPickUpsGunClips = new int[20];
	public int[] HowManyPickUpsMediKits = new int[20];
	public int[] HowManyPickUpsScrolls = new int[20];
	public bool GasCanPickUpsOn;
	public bool CanRepawnedOk;
	public bool ResultOk;
	public GameObject ShackAllObj; // Parent of Shackt
	/// <summary>
	/// Filled by SceneSetUp from whether each ShackObj is active; a point may hold a pickup only if
	/// the shack it belongs to is built.
	/// </summary>
	public bool[] ShackBuilt = new bool[7];
	public GameObject[] ShackObj = new GameObject[7];
	public GameObject[] ShackCollapseObj = new GameObject[7];
	public GameObject SupplyTentAllObj; // Parent of SupplyTent
	public bool[] SupplyTentBuilt = new bool[13];
	public GameObject[] SupplyTentObj = new GameObject[13];
	public GameObject[] SupplyTentCollapseObj = new GameObject[13];
	public Transform[] ShackSpawnTransfom = new Transform[7];
	public Transform[] TentSpawnTransfom = new Transform[13];
	public int PickedUpGasCanNo;
	public int PickedUpGunClipNo;
	public int PickedUpMediKitNo;
	public int PickedUpQuestScrollNo;
	/// <summary>
	/// Candidate pickup points inside shacks, one set per pickup kind: the object shown at the
	/// point, its transform, the index of its shack (looked up in ShackBuilt) and whether a slot
	/// already occupies it.
	/// </summary>
	public GameObject[] ShackGunClipObj = new GameObject[35];
	public Transform[] ShackGunClipTrans = new Transform[35];
	public int[] ShackGunClipTentNo = new int[35];
	public bool[] ShackGunClipPoUsed = new bool[35];
	public GameObject[] ShackGasCanObj = new GameObject[35];
	public Transform[] ShackGasCanTrans = new Transform[35];
	public int[] ShackGasCanTentNo = new int[35];
	public bool[] ShackGasCanPoUsed = new bool[35];
	public GameObject[] ShackMediKitObj = new GameObject[21];
	public Transform[] ShackMediKitTrans = new Transform[21];
	public int[] ShackMediKitTentNo = new int[21];
	public bool[] ShackMediKitPoUsed = new bool[21];
	public GameObject[] ShackQuestScrollObj = new GameObject[28];
	public Transform[] ShackQuestScrollTrans = new Transform[28];
	public int[] ShackQuestScrollTentNo = new int[28];
	public bool[] ShackQuestScrollPoUsed = new bool[28];
	/// <summary>
	/// The same four arrays per kind for supply tent points, with TentNo looked up in
	/// SupplyTentBuilt.
	/// </summary>
	public GameObject[] SupplyTentGunClipObj = new GameObject[91];
	public Transform[] SupplyTentGunClipTrans = new Transform[91];
	public int[] SupplyTentGunClipTentNo = new int[91];
	public bool[] SupplyTentGunClipPoUsed = new bool[91];
	public GameObject[] SupplyTentGasCanObj = new GameObject[91];
	public Transform[] SupplyTentGasCanTrans = new Transform[91];
	public int[] SupplyTentGasCanTentNo = new int[91];
	public bool[] SupplyTentGasCanPoUsed = new bool[91];
	public GameObject[] SupplyTentMediKitObj = new GameObject[39];
	public Transform[] SupplyTentMediKitTrans = new Transform[39];
	public int[] SupplyTentMediKitTentNo = new int[39];
	public bool[] SupplyTentMediKitPoUsed = new bool[39];
	public GameObject[] SupplyTentQuestScrollObj = new GameObject[52];
	public Transform[] SupplyTentQuestScrollTrans = new Transform[52];
	public int[] SupplyTentQuestScrollTentNo = new int[52];
	public bool[] SupplyTentQuestScrollPoUsed = new bool[52];
	public float TmpFloatValue;
	public int TmpIntValue;
	public int TmpLoopCount;
	public GameObject ZipLineStrapObj;
	public GameObject ZipLineMoveObj;
	public Transform ZipLineMoveRestatTrans;
	public Transform ZipLineMoveTrans;
	public bool ZipLineInMotion;
	public Transform Ranger;
	public bool RangerOnlyInJeep;
	public bool HorseRide;
	public bool BikeRide;
	public bool CanJeepDrive;
	public bool RangerInJeep = true;
	public bool RangerCanRun = true;
	public bool RangerOutofJeep = true;
	public bool RangerDead;
	public bool RangerReady;
	public bool RangerAbleToEnter = true; /// Our World Jeep
	public int RangerInDangerCount;
	public float RangerDistance;
	public int SpawnMax; /// Our World Bones
	public Transform[] SpawnTransform = new Transform[40];
	public int SpawnNo;
	public bool BonesAlive;
	public int BonesAmount;
	public bool[] BonesOn = new bool[4];
	public GameObject[] BoneObj = new GameObject[4];
	public Transform[] BoneTransform = new Transform[4];
	public Rigidbody[] BoneRigidbody = new Rigidbody[4];
	public Transform BoneStartTransform;
	public float BoneRadius = 15.0f;
	public float BonePower = 10.0f;
	/// <summary>
	/// Loop counter shared by most methods. A call made inside an iLoop loop that also looped on
	/// iLoop would disturb the outer loop; the spawn methods called from PickUpCheck use
	/// TmpLoopCount and rndNewIntNo instead.
	/// </summary>
	public int iLoop;
	public int InsideLoop;
	/// <summary>
	/// rndIntNo holds the tent-or-shack draw from 0 to 10; rndNewIntNo holds the drawn point index.
	/// </summary>
	public int rndIntNo;
	public int rndNewIntNo;
	/// <summary>
	/// Counts Update calls since the last water raycast; AnimalWaterNo lengthens the interval.
	/// </summary>
	public int WaterCheckCount;
	public int AnimalWaterNo;
	public Vector3 SpawnVector;
	public Transform AimTarget;
	public Transform FireAimTargetTrans; /// Our World Target Point for Bullets	
	public Transform CameraTransform; /// Our World Camera Transform Gets this put back	
	public GameObject SnowObj;
	public Transform SnowAreaTransform;
	public LayerMask GunFireLayerMask;
	public bool BulletHitSomething;
	public float BulletDetectDistance = 75; // 75 is optimal for best shooting to fix dragon
	public RaycastHit RayHitSomething;
	public GameObject MainLoopObj;
	public GameObject GunAimGUIObj; // Our World GUI
	public GameObject GunFireGUIObj;
	public GameObject RiffleBulletObj;
	public GameObject JoystickGUIObj;
	public GameObject WalkBikeButtonGUIObj;
	public GameObject WalkJeepButtonGUIObj;
	public GameObject WalkHorseButtonGUIObj;
	public GameObject ZoomOffButtonObj;
	public GameObject TouchRiffleObj;
	public GameObject TouchScreenObj;
	public GameObject TouchZipLineObj;
	public GameObject ZoomScopeImage;
	public GameObject ScopeZoomGUIObj;
	public GameObject ZoomGUIObj;
	public Rigidbody RangerRagdollRigidbody;
	public bool ItemsView;
	public bool MirrrPortalUnlocked;
	public bool MediKitsUnlocked; /// Our World Items
	public GameObject ItemMirrorObj;
	public GameObject ItemMinesObj;
	public GameObject ItemStrapObj;
	public GameObject ItemMediKitObj;
	public GameObject ItemGasCanObj;
	public GameObject ItemCameraObj;
	public GameObject ItemMinesAmountObj;
	public GameObject ItemStrapAmountObj;
	public GameObject ItemMediKitAmountObj;
	public int ItemStrapAmountNo;
	public int ItemMediKitAmountNo;
	public int ItemMinesAmountNo;
	public UITweener ItemMinesTweener;
	public UITweener ItemMinesAmTweener;
	public UITweener ItemMirrorTweener;
	public UITweener ItemStrapTweener;
	public UITweener ItemStrapAmTweener;
	public UITweener ItemMediKitTweener;
	public UITweener ItemMediKitAmTweener;
	public UITweener ItemGasCanTweener;
	public UITweener ItemCameraTweener;
	public UILabel ItemsMinesNoLabel;
	public UILabel ItemStrapAmLabel;
	public UILabel ItemMediKitAmLabel;
	public RaycastHit WaterRayHitSomething; /// Our World Water Effects
	public Transform WaterCheckTransform;
	public GameObject WaterSplash;
	public Transform WaterSplashTransform;
	public AudioSource WaterSplashAudio;
	public bool[] TrapFadingObj = new bool[5];
	public GameObject[] TrapGrounMeshObj = new GameObject[5];
	public GameObject[] TrapObj = new GameObject[5];
	public GameObject[] TrapCoverObj = new GameObject[5];
	public Material[] TrapFadeMaterial = new Material[5];
	public Material[] TrapCoverFadeMaterial = new Material[5];
	public Renderer[] TrapRenderer = new Renderer[5];
	public Renderer[] TrapCoverRenderer = new Renderer[5];
	public int TrapNo;
	/// <summary>
	/// Alpha of the fading trap material, from 1 down to 0 in steps of 0.01 per Update.
	/// </summary>
	public float TrapFade;
	public Transform RadarTransform; /// Our World - Radar
	public Transform RadarNorthTrans;
	public Transform NorthTrans;
	public Transform RadarLookAtTransform;
	public Transform CameraRadarTransform;
	public Transform RadarHuntTransform;
	public GameObject RadarObj;
	public Camera RadarCamera;
	public GameObject RadarPointObj;
	public GameObject RadarMapObj;
	public GameObject RadarOccluderObj;
	public GameObject RadarArrowObj;
	public Color RadarNormalColour;
	public Color RadarFlashColour;
	public Renderer RadarRenderer;
	public Material RadarMaterial;
	public GameObject OurCameraObj; /// Our World Camera
	public Transform OurCameraTransform;
	public Transform CameraBeginTransform;
	public AudioSource[] ProxMinesSound = new AudioSource[4];
	public AudioSource XPSfx;
	public AudioSource ScrollFanFareSound;
	public AudioClip GasCanSfx;
	public AudioClip GunClipSfx;
	public AudioClip MediKitSfx;
	public SceneController OurSceneController;
	public ShooterGameCamera OurShooterGameCamera;
	public DinosaurMainLoop OurDinoMainLoop;
	public AIPortalMirror OurAIPortalMirror;
	public DontGoThroughtThings OurDontGoThroughtThings;
	public CarMain OurCarMain;
	public Quest OurQuest;
	public RagdollInstantiator OurRagdollInstantiator;
	public CharacterController OurCharacterController;
	public GunAimer OurGunAimer;
	public WeaponStateController OurWeaponStateController;
	public GameObject AnimalsObj; // Our World AI System
	/// <summary>
	/// Scratch values for Euler angles. x holds the yaw when turning the countdown marker and
	/// bones.
	/// </summary>
	private Vector3 angles;
	private float x;
	private float y;
	private float z;
	public Transform aimTarget;
	public Vector3 dir;
	public GameObject EnterCounterObj;
	public Transform EnterCounterTrans;
	public Renderer EnterCounterRenderer;
	/// <summary>
	/// EnterCounterNo is the digit shown, from 5 down, indexing SpinCountNosTexture;
	/// EnterCounterWait counts Update calls between digit changes.
	/// </summary>
	public int EnterCounterNo;
	public int EnterCounterWait;
	public Texture[] SpinCountNosTexture = new Texture[6];
	
	/// <summary>
	/// Reads the platform flag and copies spawn transforms from the portal mirror.
	/// OurSceneController and OurAIPortalMirror must be assigned, and the mirror's array must hold
	/// at least HumanSpawnMax entries.
	/// </summary>
	public virtual void Awake()
	{
		MobileVersion = OurSceneController.MobileVersion;
		// Fire input in KeysUpdate and Update is ignored while RangerInJeep is true, so clearing
		// it here lets the player shoot from the start.
		RangerInJeep = false;
		for (iLoop = 0;iLoop < HumanSpawnMax;iLoop++)
		{
			HumanSpawnTransform[iLoop] = OurAIPortalMirror.HumanSpawnTransform[iLoop];
		}
	}
	
	/// <summary>
	/// Desktop input, called from Update only when MobileVersion is false.
	/// </summary>
	public virtual void KeysUpdate()
	{
		if (ItemsView)
		{
			// The medikit key and the close key only act while the item view is open.
			if (Input.GetKeyDown ("h")) UseMediKit(); 
			if( Input.GetKeyDown("space")) ItemVeiwClose();
		}
		else
		{
			// The item view can be opened from the keyboard only when no quest is active.
			if (OurQuest.QuestNoneActive)
			{
				if (Input.GetKeyDown ("return")) ItemVeiwSetUp(); 
			}
		}
		// Either test holds on every frame the control is down, so Fire is called on each Update
		// while it is held.
		if ((Input.GetAxis ("Fire1") > 0.5 || Input.GetMouseButton(0))) 
		{
			if (!RangerInJeep) OurWeaponStateController.Fire();
		}
	}
	
	/// <summary>
	/// Restores health to 100. When medikits are unlocked, no stock is needed or spent; otherwise
	/// one is spent, and nothing happens when the saved stock is 0.
	/// </summary>
	public virtual void UseMediKit()
	{
		MediKitsNo = PlayerPrefs.GetInt("MediKitsNo");
		if (MediKitsNo > 0 || MediKitsUnlocked)
		{
			if (!MediKitsUnlocked)
			{
				MediKitsNo -= 1;
				PlayerPrefs.SetInt("MediKitsNo",MediKitsNo);
				MediKitsNoLabel.text = MediKitsNo.ToString("f0");
				ItemMediKitAmLabel.text = MediKitsNo.ToString("f0");
			}
			HealthBarNo = 100;
			PlayerPrefs.SetInt("HealthBarNoAmount",HealthBarNo);
			HealthPercentLabel.text = HealthBarNo.ToString("f0") + "%";
			// The bar's x scale is twice the health, so full health gives a width of 200.
			int ScaleWidth = HealthBarNo*2;
			Vector3 ScaleToSet = HealthBarTransform.localScale;
			ScaleToSet.x = ScaleWidth;
			HealthBarTransform.localScale = ScaleToSet;
			// One Save flushes both the health value and the medikit stock.
			PlayerPrefs.Save();
			AudioSource.PlayClipAtPoint(MediKitSfx, HumanTransform.position,1);
			OurDinoMainLoop.HealthTempShow();
			ItemVeiwClose();
		}
	}
	
	/// <summary>
	/// Closes the item view first, then hands the throw to the portal mirror.
	/// </summary>
	public virtual void UsePortal()
	{
		ItemVeiwClose();
		OurAIPortalMirror.PortalThrowSetup();
	}
	
	/// <summary>
	/// Starts the canister throw. The canister stays kinematic and hidden while the hand copy is
	/// shown; Update releases it once the throw clip passes 0.52 seconds.
	/// </summary>
	public virtual void UseGasCanister()
	{
		ItemVeiwClose();
		HumanAnimation.CrossFade("AssassinThrow");
		// Animals are told about the gas at the start of the throw, not when it lands.
		AnimalsObj.BroadcastMessage("TurnGasOn",SendMessageOptions.DontRequireReceiver);
		GasCanisterRigidBody.isKinematic = true;
		GasCanisterThrow = true;
		GasCanisterObj.SetActive(false);
		GasHandCanisterObj.SetActive(true);
	}
	
	/// <summary>
	/// Claims the first free mine slot from 1 to 3 and starts the throw animation; Update launches
	/// the mine at 0.52 seconds.
	/// </summary>
	public virtual void UseProxMine()
	{
		ProxMineCount = PlayerPrefs.GetInt("ProxMineCount");
		if (ProxMineCount > 0)
		{
			for (iLoop = 1;iLoop < 4;iLoop++) /// proxmine
			{
				// Setting ProxMineThrow on the first match makes this test fail for the later
				// slots, so one call claims at most one slot, and none is claimed while a throw is
				// pending.
				if (!ProxMineActive[iLoop] && !ProxMineThrow)
				{
					ProxMineActive[iLoop] = true;
					ProxMineNo = iLoop;
					// The saved stock drops when the mine is thrown; TurnMineOff gives one back.
					ProxMineCount -= 1;
					PlayerPrefs.SetInt("ProxMineCount",ProxMineCount);
					ProxMinesNoLabel.text = ProxMineCount.ToString("f0");
					ItemVeiwClose();
					HumanAnimation.CrossFade("AssassinThrow");
					AnimalsObj.BroadcastMessage("TurnProxMinesOn",SendMessageOptions.DontRequireReceiver);
					ProxMineRigidBody[iLoop].isKinematic = true;
					ProxMineThrow = true;
					ProxMineObj[iLoop].SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Frees a mine slot and adds one to the saved stock, capped at 3. Update calls it when a mine
	/// explodes; it uses whatever value ProxMineCount last held rather than re-reading PlayerPrefs.
	/// </summary>
	public virtual void TurnMineOff(int MineNo)
	{
		ProxMineObj[MineNo].SetActive(false);
		ProxMineActive[MineNo] = false;
		if (ProxMineCount < 3) ProxMineCount += 1;
		PlayerPrefs.SetInt("ProxMineCount",ProxMineCount);
		ProxMinesNoLabel.text = ProxMineCount.ToString("f0");
	}
	
	/// <summary>
	/// Touch fire press. With the item view open, it closes the view and draws the gun. Otherwise
	/// it starts a hold that Update resolves: a shot on release, or the item view if held long
	/// enough.
	/// </summary>
	public virtual void FirePressed()
	{
		if (ItemsView)
		{
			ItemVeiwClose();
			OurWeaponStateController.UnHolsterGun();
		}
		else
		{
			FireHeldDown = true;
			// Update measures the hold against this end time; the trace is shown there.
			PressedEndTime = Time.time + 0.15f;
			TimeLeft = 0;
			FirePressReleased = false;
		}
	}
	
	/// <summary>
	/// Only raises the flag; Update acts on it while FireHeldDown is set.
	/// </summary>
	public virtual void FireReleased()
	{
		FirePressReleased = true;
	}
	
	public virtual void Update()
	{
		// Returns at once while paused or dead, so nothing below runs until Activate clears
		// RangerDead.
		if (OurSceneController.GamePaused)
		{
			return;
		}
		if (RangerDead)
		{
			return;
		}
		if (!MobileVersion) KeysUpdate();
		// Ranger fire
		if (FireHeldDown)
		{
			// The int cast truncates toward zero: 0.15 seconds left gives 0, and 0.4 seconds past
			// the end also gives 0. TimeLeft goes negative only once Time.time is a full second
			// past PressedEndTime, about 1.15 seconds after the press. A release before then
			// fires; holding that long holsters the gun and opens the item view.
			TimeLeft = (int)(PressedEndTime - Time.time);
			if (TimeLeft < 0)
			{
				TimeLeft = 0;
				FireHeldDown = false;
				OurWeaponStateController.HolsterGun();
				ItemVeiwSetUp();
			}
			else if (FirePressReleased)
			{
				FireHeldDown = false;
				if (!RangerInJeep) OurWeaponStateController.Fire();
			}
		}
		// Release point of the throw. The canister is moved to the hand and made non-kinematic
		// with zero velocity, so no leftover motion adds to the push. HumanAnimation must contain
		// the AssassinThrow clip.
		if (GasCanisterThrow && HumanAnimation["AssassinThrow"].time > 0.52f)
		{
			GasCanisterThrow = false;
			GasCanisterTransform.position = GasCanisterHandTransform.position;
			GasCanisterTransform.rotation = GasCanisterHandTransform.rotation;
			GasCanisterTransform.localRotation = GasCanisterResetTransform.rotation;
			GasCanisterRigidBody.isKinematic = false;
			GasCanisterRigidBody.velocity = Vector3.zero;
			GasCanisterObj.SetActive(true);
			GasHandCanisterObj.SetActive(false);
			// Only the horizontal part of the aim is scaled. For example, aiming level along +x
			// gives a force of (250, GasYForce, 0). Aiming steeply up or down shrinks the
			// horizontal part below 250, because the vector is normalised in 3D.
			dir = aimTarget.position - GasCanisterHandTransform.position;
			dir.Normalize();
			dir.x = dir.x*250;
			dir.z = dir.z*250;
			GasCanisterRigidBody.AddForce(dir.x,GasYForce,dir.z);
			// Shows the countdown over the canister starting at 5. It counts down further below
			// and turns the gas off at 0.
			EnterCounterObj.SetActive(true);
			EnterCounterNo = 5;
			EnterCounterWait = 0;
			EnterCounterRenderer.material.mainTexture = SpinCountNosTexture[EnterCounterNo];
		}
		// Same release as the canister, for slot ProxMineNo. Mines also leave from the canister
		// hand transform, with ProxMineYForce as the upward force.
		if (ProxMineThrow && HumanAnimation["AssassinThrow"].time > 0.52f)
		{
			ProxMineThrow = false;
			ProxMineTransform[ProxMineNo].position = GasCanisterHandTransform.position;
			ProxMineTransform[ProxMineNo].rotation = GasCanisterHandTransform.rotation;
			ProxMineTransform[ProxMineNo].localRotation = ProxMineResetTransform.rotation;
			ProxMineRigidBody[ProxMineNo].isKinematic = false;
			ProxMineRigidBody[ProxMineNo].velocity = Vector3.zero;
			ProxMineObj[ProxMineNo].SetActive(true);
			// Animals receive the slot number so they can track each mine separately.
			AnimalsObj.BroadcastMessage("TurnMineOn", ProxMineNo,SendMessageOptions.DontRequireReceiver);
			dir = aimTarget.position - GasCanisterHandTransform.position;
			dir.Normalize();
			dir.x = dir.x*250;
			dir.z = dir.z*250;
			ProxMineRigidBody[ProxMineNo].AddForce(dir.x,ProxMineYForce,dir.z);
		}
		// Mines trigger on proximity. Each Update with the player closer than 3 units raises the
		// beep pitch and the counter, and 91 such calls in a row explode the mine and kill the
		// player. Stepping out of range resets the counter to 0.
		for (iLoop = 1;iLoop < 4;iLoop++) /// proxmine
		{
			if (ProxMineObj[iLoop].activeSelf)
			{
				RangerDistance = Vector3.Distance(ProxMineTransform[iLoop].position,Ranger.position);
				if (RangerDistance < 3)
				{
					ProxMinesSound[iLoop].pitch = 2;
					ProxMineExplodeCount[iLoop] += 1;
					if (ProxMineExplodeCount[iLoop] > 90)
					{
						var explosion = (GameObject)Instantiate(MineExposion,ProxMineTransform[iLoop].position,ProxMineTransform[iLoop].rotation);
						AnimalsObj.BroadcastMessage("TurnMineOff", iLoop,SendMessageOptions.DontRequireReceiver);
						TurnMineOff(iLoop);
						// OnDie sets RangerDead, so Update returns early from the next call.
						OnDie();
					}
				}
				else
				{
					ProxMinesSound[iLoop].pitch = 1;
					ProxMineExplodeCount[iLoop] = 0;
				}
			}
		}
		Vector3 VecPos;
		// Keeps the countdown 5 units above the canister and turns it toward the camera about the
		// vertical axis only, so it stays upright.
		if (EnterCounterObj.activeSelf)
		{
			EnterCounterTrans.position = GasCanisterTransform.position;
			float VecHeightPos = EnterCounterTrans.position.y + 5;
			VecPos = EnterCounterTrans.position;
			VecPos.y = VecHeightPos;
			EnterCounterTrans.position = VecPos;
			EnterCounterTrans.LookAt(CameraTransform,Vector3.up);
			angles = EnterCounterTrans.eulerAngles;
			x = angles.y;
			EnterCounterTrans.rotation = Quaternion.Euler(0,x,0);
			// Counts Update calls, not seconds. Every 301 calls the digit drops by one, so going
			// from 5 to 0 takes 5 × 301 = 1505 calls; then the canister is hidden and animals get
			// TurnGasOff.
			EnterCounterWait += 1;
			if (EnterCounterWait > 300)
			{
				EnterCounterWait = 0;
				EnterCounterNo -= 1;
				if (EnterCounterNo > 0) EnterCounterRenderer.material.mainTexture = SpinCountNosTexture[EnterCounterNo];
				if (EnterCounterNo == 0)
				{
					EnterCounterObj.SetActive(false);
					// Reset to 5 so the next throw starts from the first digit.
					EnterCounterNo = 5;
					EnterCounterRenderer.material.mainTexture = SpinCountNosTexture[EnterCounterNo];
					GasCanisterObj.SetActive(false);
					GasCanisterRigidBody.isKinematic = true;
					AnimalsObj.BroadcastMessage("TurnGasOff",SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		PickUpCheck();
		// Only the trap in slot TrapNo is faded; TrapFadeOut always sets it to 1.
		if (TrapFadingObj[TrapNo]) TrapFadingOut();
		RangerDistance = Vector3.Distance(SnowAreaTransform.position,Ranger.position);
		// Snow is shown only while the player is within 115 units of the snow area.
		if( RangerDistance < 115)
		{
			if (!SnowObj.activeSelf)	SnowObj.SetActive(true);
		}
		else
		{
			SnowObj.SetActive(false);
		}
		WaterCheckCount += 1;
		// The water raycast runs once every 31 + AnimalWaterNo Update calls, for example every 31
		// calls when AnimalWaterNo is 0. It casts 10 units down; a miss leaves the splash as it
		// was.
		if (WaterCheckCount >= 31+AnimalWaterNo)
		{
			WaterCheckCount = 0;
			if (Physics.Raycast (WaterCheckTransform.position, -Vector3.up, out WaterRayHitSomething ,10)) 
			{
				if (WaterRayHitSomething.collider.tag == "Water") 
				{
					// A quieter splash is used when the controller is nearly still, below a speed
					// of 0.5.
					if( OurCharacterController.velocity.magnitude < 0.5f) 
						WaterSplashAudio.volume = 0.05f; 
					else 
						WaterSplashAudio.volume = 0.15f;
					if (!WaterSplash.activeSelf) WaterSplash.SetActive(true);
					// The ray origin's height minus the hit distance gives the surface height; the
					// splash sits 0.03 above it.
					float TmpFloat = WaterCheckTransform.position.y - WaterRayHitSomething.distance + 0.03f;
					VecPos = WaterSplashTransform.position;
					VecPos.y = TmpFloat;
					WaterSplashTransform.position = VecPos;
				}
				else 
				{
					if (WaterSplash.activeSelf) WaterSplash.SetActive(false);
				}
			}
		}
		// Each active bone is collected within 1.4 units, adding 1 to the award.
		if (BonesAlive)
		{
			for (iLoop = 1;iLoop < 4;iLoop++)
			{
				if (BonesOn[iLoop])
				{
					if (BoneObj[iLoop].activeSelf)
					{
						RangerDistance = Vector3.Distance(BoneTransform[iLoop].position,Ranger.position);
						if (RangerDistance < 1.4f)
						{
							XPSfx.Play();
							OurDinoMainLoop.AwardCalc = OurDinoMainLoop.AwardCalc+1;
							OurDinoMainLoop.ShotSomething();
							BonesOn[iLoop] = false;
							BoneObj[iLoop].SetActive(false);
						}
					}
					// BonesAlive is cleared once all three slots are off, which stops this check.
					if (!BonesOn[1] && !BonesOn[2] && !BonesOn[3]) BonesAlive = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Hides all bones, then draws BonesAmount from 0 to 4. Only values above 1 place bones, in
	/// slots 1 to BonesAmount - 1: 2, 3 or 4 give one, two or three bones, while 0 or 1 give none.
	/// </summary>
	public virtual void BoneReward()
	{
		for (iLoop = 1;iLoop < 4;iLoop++)
		{
			BonesOn[iLoop] = false;
			BoneObj[iLoop].SetActive(false);
		}
		BonesAmount = Random.Range (0,5);
		if (BonesAmount > 1)
		{
			float TmpFloat;
			Vector3 VecPos;
			for (iLoop = 1;iLoop < BonesAmount;iLoop++)
			{
				// Each bone starts 1.25 units above BoneStartTransform, and each axis of its
				// rotation gets a random 0 to 360 degrees added.
				BoneTransform[iLoop].position = BoneStartTransform.position;
				TmpFloat = BoneTransform[iLoop].position.y + 1.25f;
				VecPos = BoneTransform[iLoop].position;
				VecPos.y = TmpFloat;
				BoneTransform[iLoop].position = VecPos;			
				angles = BoneTransform[iLoop].eulerAngles;
				x = angles.y;
				y = angles.x;
				z = angles.z;
				x += Random.Range(0f,360f);
				y += Random.Range(0f,360f);
				z += Random.Range(0f,360f);
				BoneTransform[iLoop].rotation = Quaternion.Euler(y,x,z);
				BonesOn[iLoop] = true;
				BoneObj[iLoop].SetActive(true);
				// The integer draw gives a force from 80 to 249, centred on the bone, with radius
				// 3 and upward modifier 0.3.
				BoneRigidbody[iLoop].AddExplosionForce(Random.Range(80,250),BoneTransform[iLoop].position,3,0.3F);
			}
			// Bone 1 then moves +0.2 and bone 2 moves -0.2 on every axis, putting the two 0.4
			// apart per axis.
			TmpFloat = BoneTransform[1].position.x + 0.2f;
			VecPos = BoneTransform[1].position;
			VecPos.x = TmpFloat;
			BoneTransform[1].position = VecPos;			
			TmpFloat = BoneTransform[1].position.y + 0.2f;
			VecPos = BoneTransform[1].position;
			VecPos.y = TmpFloat;
			BoneTransform[1].position = VecPos;			
			TmpFloat = BoneTransform[1].position.z + 0.2f;
			VecPos = BoneTransform[1].position;
			VecPos.z = TmpFloat;
			BoneTransform[1].position = VecPos;			
			TmpFloat = BoneTransform[2].position.x - 0.2f;
			VecPos = BoneTransform[2].position;
			VecPos.x = TmpFloat;
			BoneTransform[2].position = VecPos;			
			TmpFloat = BoneTransform[2].position.y - 0.2f;
			VecPos = BoneTransform[2].position;
			VecPos.y = TmpFloat;
			BoneTransform[2].position = VecPos;			
			TmpFloat = BoneTransform[2].position.z - 0.2f;
			VecPos = BoneTransform[2].position;
			VecPos.z = TmpFloat;
			BoneTransform[2].position = VecPos;			
			BonesAlive = true;
		}
	}
	
	/// <summary>
	/// Starts fading the trap in slot 1. It swaps in the fade material at full alpha and shows the
	/// ground mesh; Update then calls TrapFadingOut each frame while the slot's flag is set.
	/// </summary>
	public virtual void TrapFadeOut()
	{
		TrapNo = 1;
		TrapFadingObj[TrapNo] = true;
		TrapRenderer[TrapNo].material = TrapFadeMaterial[TrapNo];
		TrapFade = 1;
		Color TempColor = TrapFadeMaterial[TrapNo].color;
		TempColor.a = TrapFade;
		TrapFadeMaterial[TrapNo].color = TempColor;
		TrapGrounMeshObj[TrapNo].SetActive(true);
	}
	
	public virtual void TrapFadingOut()
	{
		// Alpha falls by 0.01 per call, about 100 calls from 1 to 0. Once the material's alpha
		// reaches 0, the trap is hidden and the flag is cleared, so Update stops calling.
		if (TrapFade > 0) TrapFade -= 0.01f;
		Color TempColor = TrapFadeMaterial[TrapNo].color;
		TempColor.a = TrapFade;
		TrapFadeMaterial[TrapNo].color = TempColor;			
		if (TrapFadeMaterial[TrapNo].color.a <= 0)
		{
			TrapObj[TrapNo].SetActive(false);
			TrapFadingObj[TrapNo] = false;
		}
	}
	
	/// <summary>
	/// Moves the just-collected gas can slot PickedUpGasCanNo to a new point. It first frees the
	/// slot's old point, then picks tent or shack, then picks a free point of that kind.
	/// </summary>
	public virtual void GasCanSpawn()
	{
		if (PickUpGasCanIsTent[PickedUpGasCanNo]) 
			SupplyTentGasCanPoUsed[PickUpGasCanActiveNo[PickedUpGasCanNo]] = false;
		else
			ShackGasCanPoUsed[PickUpGasCanActiveNo[PickedUpGasCanNo]] = false;
		PickUpGasCanActive[PickedUpGasCanNo] = true;
		TmpLoopCount = 0;
		float TmpDistance;
		// Draws 0 to 4 out of 0 to 10 (5 in 11) choose a tent and 5 to 10 (6 in 11) a shack. Only
		// the tent-or-shack choice from this loop's final draw is kept; the point itself is drawn
		// again below.
		while(true) ///	split 50/50 to a tent or shack and firstly its creating a random number to match next check!
		{
			ResultOk = true;
			rndIntNo = Random.Range(0,11);
			if (rndIntNo < 5)
			{
				rndNewIntNo = Random.Range(0,91);
				TmpDistance = Vector3.Distance(HumanTransform.position,SupplyTentGasCanTrans[rndNewIntNo].position);
				if (TmpDistance < 65) ResultOk = false;
				if (!SupplyTentBuilt[SupplyTentGasCanTentNo[rndNewIntNo]]) ResultOk = false;
			}
			else
			{
				rndNewIntNo = Random.Range(0,35);
				TmpDistance = Vector3.Distance(HumanTransform.position,ShackGasCanTrans[rndNewIntNo].position);
				if (TmpDistance < 65) ResultOk = false;
				if (!ShackBuilt[ShackGasCanTentNo[rndNewIntNo]]) ResultOk = false;
			}
			TmpLoopCount++;
			// After 301 draws the loop ends with whatever was drawn last.
			if (TmpLoopCount > 300) break;
			if (ResultOk) break;
		}
		TmpLoopCount = 0;
		// This second draw needs a free point on a built structure of the chosen kind, with no
		// distance test.
		if (rndIntNo < 5)
		{
			PickUpGasCanIsTent[PickedUpGasCanNo] = true;
			while(true)
			{
				ResultOk = true;
				rndNewIntNo = Random.Range(0,91);
				if (SupplyTentGasCanPoUsed[rndNewIntNo]) ResultOk = false;
				if (!SupplyTentBuilt[SupplyTentGasCanTentNo[rndNewIntNo]]) ResultOk = false;
				TmpLoopCount++;
				// Also capped at 301 draws; if none succeeds, the last index drawn is used as it
				// is.
				if (TmpLoopCount > 300) break;
				if (ResultOk) break;
			}
			SupplyTentGasCanObj[rndNewIntNo].SetActive(true);
			// Marking the point used keeps other slots off it. ActiveNo and IsTent record it so a
			// pickup can hide it and the next respawn can free it.
			SupplyTentGasCanPoUsed[rndNewIntNo] = true;
			PickUpGasCanActiveNo[PickedUpGasCanNo] = rndNewIntNo;
			GasCanTrans[PickedUpGasCanNo].position = SupplyTentGasCanTrans[rndNewIntNo].position;
			GasCanTrans[PickedUpGasCanNo].rotation = SupplyTentGasCanTrans[rndNewIntNo].rotation;
		}
		else
		{
			PickUpGasCanIsTent[PickedUpGasCanNo] = false;
			while(true)
			{
				ResultOk = true;
				rndNewIntNo = Random.Range(0,35);
				if (ShackGasCanPoUsed[rndNewIntNo]) ResultOk = false;
				if (!ShackBuilt[ShackGasCanTentNo[rndNewIntNo]]) ResultOk = false;
				TmpLoopCount++;
				if (TmpLoopCount > 300) break;
				if (ResultOk) break;
			}
			ShackGasCanObj[rndNewIntNo].SetActive(true);
			ShackGasCanPoUsed[rndNewIntNo] = true;
			PickUpGasCanActiveNo[PickedUpGasCanNo] = rndNewIntNo;
			GasCanTrans[PickedUpGasCanNo].position = ShackGasCanTrans[rndNewIntNo].position;
			GasCanTrans[PickedUpGasCanNo].rotation = ShackGasCanTrans[rndNewIntNo].rotation;
		}
	}
	
	/// <summary>
	/// Same two-stage procedure as GasCanSpawn, for gun clip slot PickedUpGunClipNo, over the 91
	/// tent and 35 shack gun clip points.
	/// </summary>
	public virtual void GunClipSpawn()
	{
		if (PickUpGunClipIsTent[PickedUpGunClipNo]) 
			SupplyTentGunClipPoUsed[PickUpGunClipActiveNo[PickedUpGunClipNo]] = false;
		else
			ShackGunClipPoUsed[PickUpGunClipActiveNo[PickedUpGunClipNo]] = false;
		PickUpGunClipActive[PickedUpGunClipNo] = true;
		TmpLoopCount = 0;
		float TmpDistance;
		// Like the gas can search, this loop gives up after 300 tries, or ends once a point 65
		// units or more away on a built tent or shack is found.
		while(true) ///	split 50/50 to a tent or shack and firstly its creating a random number to match next check!
		{
			ResultOk = true;
			rndIntNo = Random.Range(0,11);
			if (rndIntNo < 5)
			{
				rndNewIntNo = Random.Range(0,91);
				TmpDistance = Vector3.Distance(HumanTransform.position,SupplyTentGunClipTrans[rndNewIntNo].position);
				if (TmpDistance < 65) ResultOk = false;
				if (!SupplyTentBuilt[SupplyTentGunClipTentNo[rndNewIntNo]]) ResultOk = false;
			}
			else
			{
				rndNewIntNo = Random.Range(0,35);
				TmpDistance = Vector3.Distance(HumanTransform.position,ShackGunClipTrans[rndNewIntNo].position);
				if (TmpDistance < 65) ResultOk = false;
				if (!ShackBuilt[ShackGunClipTentNo[rndNewIntNo]]) ResultOk = false;
			}
			TmpLoopCount++;
			if (TmpLoopCount > 300) break;
			if (ResultOk) break;
		}
		TmpLoopCount = 0;
		// Uses the tent-or-shack value from the last draw of the loop above.
		if (rndIntNo < 5)
		{
			PickUpGunClipIsTent[PickedUpGunClipNo] = true;
			while(true)
			{
				ResultOk = true;
				rndNewIntNo = Random.Range(0,91);
				if (SupplyTentGunClipPoUsed[rndNewIntNo]) ResultOk = false;
				if (!SupplyTentBuilt[SupplyTentGunClipTentNo[rndNewIntNo]]) ResultOk = false;
				TmpLoopCount++;
				if (TmpLoopCount > 300) break;
				if (ResultOk) break;
			}
			SupplyTentGunClipObj[rndNewIntNo].SetActive(true);
			SupplyTentGunClipPoUsed[rndNewIntNo] = true;
			PickUpGunClipActiveNo[PickedUpGunClipNo] = rndNewIntNo;
			GunClipTrans[PickedUpGunClipNo].position = SupplyTentGunClipTrans[rndNewIntNo].position;
			GunClipTrans[PickedUpGunClipNo].rotation = SupplyTentGunClipTrans[rndNewIntNo].rotation;
		}
		else
		{
			PickUpGunClipIsTent[PickedUpGunClipNo] = false;
			while(true)
			{
				ResultOk = true;
				rndNewIntNo = Random.Range(0,35);
				if (ShackGunClipPoUsed[rndNewIntNo]) ResultOk = false;
				if (!ShackBuilt[ShackGunClipTentNo[rndNewIntNo]]) ResultOk = false;
				TmpLoopCount++;
				if (TmpLoopCount > 300) break;
				if (ResultOk) break;
			}
			ShackGunClipObj[rndNewIntNo].SetActive(true);
			ShackGunClipPoUsed[rndNewIntNo] = true;
			PickUpGunClipActiveNo[PickedUpGunClipNo] = rndNewIntNo;
			GunClipTrans[PickedUpGunClipNo].position = ShackGunClipTrans[rndNewIntNo].position;
			GunClipTrans[PickedUpGunClipNo].rotation = ShackGunClipTrans[rndNewIntNo].rotation;
		}
	}
	
	/// <summary>
	/// Same two-stage procedure as GasCanSpawn, for medikit slot PickedUpMediKitNo, over the 39
	/// tent and 21 shack medikit points.
	/// </summary>
	public virtual void MediKitSpawn()
	{
		if (PickUpMediKitIsTent[PickedUpMediKitNo]) 
			SupplyTentMediKitPoUsed[PickUpMediKitActiveNo[PickedUpMediKitNo]] = false;
		else
			ShackMediKitPoUsed[PickUpMediKitActiveNo[PickedUpMediKitNo]] = false;
		PickUpMediKitActive[PickedUpMediKitNo] = true;
		TmpLoopCount = 0;
		float TmpDistance;
		while(true) ///	split 50/50 to a tent or shack and firstly its creating a random number to match next check!
		{
			ResultOk = true;
			rndIntNo = Random.Range(0,11);
			if (rndIntNo < 5)
			{
				rndNewIntNo = Random.Range(0,39);
				TmpDistance = Vector3.Distance(HumanTransform.position,SupplyTentMediKitTrans[rndNewIntNo].position);
				if (TmpDistance < 65) ResultOk = false;
				if (!SupplyTentBuilt[SupplyTentMediKitTentNo[rndNewIntNo]]) ResultOk = false;
			}
			else
			{
				rndNewIntNo = Random.Range(0,21);
				TmpDistance = Vector3.Distance(HumanTransform.position,ShackMediKitTrans[rndNewIntNo].position);
				if (TmpDistance < 65) ResultOk = false;
				if (!ShackBuilt[ShackMediKitTentNo[rndNewIntNo]]) ResultOk = false;
			}
			TmpLoopCount++;
			if (TmpLoopCount > 300) break;
			if (ResultOk) break;
		}
		TmpLoopCount = 0;
		if (rndIntNo < 5)
		{
			PickUpMediKitIsTent[PickedUpMediKitNo] = true;
			while(true)
			{
				ResultOk = true;
				rndNewIntNo = Random.Range(0,39);
				if (SupplyTentMediKitPoUsed[rndNewIntNo]) ResultOk = false;
				if (!SupplyTentBuilt[SupplyTentMediKitTentNo[rndNewIntNo]]) ResultOk = false;
				TmpLoopCount++;
				if (TmpLoopCount > 300) break;
				if (ResultOk) break;
			}
			SupplyTentMediKitObj[rndNewIntNo].SetActive(true);
			SupplyTentMediKitPoUsed[rndNewIntNo] = true;
			PickUpMediKitActiveNo[PickedUpMediKitNo] = rndNewIntNo;
			MediKitTrans[PickedUpMediKitNo].position = SupplyTentMediKitTrans[rndNewIntNo].position;
			MediKitTrans[PickedUpMediKitNo].rotation = SupplyTentMediKitTrans[rndNewIntNo].rotation;
		}
		else
		{
			PickUpMediKitIsTent[PickedUpMediKitNo] = false;
			while(true)
			{
				ResultOk = true;
				rndNewIntNo = Random.Range(0,21);
				if (ShackMediKitPoUsed[rndNewIntNo]) ResultOk = false;
				if (!ShackBuilt[ShackMediKitTentNo[rndNewIntNo]]) ResultOk = false;
				TmpLoopCount++;
				if (TmpLoopCount > 300) break;
				if (ResultOk) break;
			}
			ShackMediKitObj[rndNewIntNo].SetActive(true);
			ShackMediKitPoUsed[rndNewIntNo] = true;
			PickUpMediKitActiveNo[PickedUpMediKitNo] = rndNewIntNo;
			MediKitTrans[PickedUpMediKitNo].position = ShackMediKitTrans[rndNewIntNo].position;
			MediKitTrans[PickedUpMediKitNo].rotation = ShackMediKitTrans[rndNewIntNo].rotation;
		}
	}
	
	/// <summary>
	/// Resets and places all pickups. Built flags come from whether each shack and tent object is
	/// active, so those must be shown or hidden first. Every point is then cleared, and the first
	/// HowManyPickUps[HowManyBuilt] slots of gas cans, gun clips and medikits are filled. Scroll
	/// slots are cleared but not placed.
	/// </summary>
	public virtual void SceneSetUp()
	{
		for (iLoop = 0;iLoop < 3;iLoop++) 
		{
			PickUpMediKitActive[iLoop] = false;
			PickUpMediKitIsTent[iLoop] = false;
		}
		for (iLoop = 0;iLoop < 7;iLoop++) 
		{
			PickUpGasCanIsTent[iLoop] = false;
			PickUpGunClipIsTent[iLoop] = false;
			PickUpGasCanActive[iLoop] = false;
			PickUpGunClipActive[iLoop] = false;
			if (ShackObj[iLoop].activeSelf) 
				ShackBuilt[iLoop] = true;
			else
				ShackBuilt[iLoop] = false;
		}
		for (iLoop = 0;iLoop < 13;iLoop++) 
		{
			if (SupplyTentObj[iLoop].activeSelf) 
				SupplyTentBuilt[iLoop] = true;
			else
				SupplyTentBuilt[iLoop] = false;
		}
		for (iLoop = 0;iLoop < 35;iLoop++) 
		{
			ShackGunClipPoUsed[iLoop] = false;
			ShackGunClipObj[iLoop].SetActive(false);
			ShackGasCanPoUsed[iLoop] = false;
			ShackGasCanObj[iLoop].SetActive(false);
		}
		for (iLoop = 0;iLoop < 21;iLoop++)
		{
			ShackMediKitPoUsed[iLoop] = false;
			ShackMediKitObj[iLoop].SetActive(false);
		}
		for (iLoop = 0;iLoop < 28;iLoop++) 
		{
			ShackQuestScrollObj[iLoop].SetActive(false);
			ShackQuestScrollPoUsed[iLoop] = false;
		}
		for (iLoop = 0;iLoop < 52;iLoop++) 
		{
			SupplyTentQuestScrollObj[iLoop].SetActive(false);
			SupplyTentQuestScrollPoUsed[iLoop] = false;
		}
		for (iLoop = 0;iLoop < 5;iLoop++) 
		{
			PickUpQuestScrollActive[iLoop] = false;
			PickUpQuestScrollIsTent[iLoop] = false;
		}
		for (iLoop = 0;iLoop < 91;iLoop++) 
		{
			SupplyTentGunClipPoUsed[iLoop] = false;
			SupplyTentGunClipObj[iLoop].SetActive(false);
			SupplyTentGasCanPoUsed[iLoop] = false;
			SupplyTentGasCanObj[iLoop].SetActive(false);
		}
		for (iLoop = 0;iLoop < 39;iLoop++)
		{
			SupplyTentMediKitPoUsed[iLoop] = false;
			SupplyTentMediKitObj[iLoop].SetActive(false);
		}
		// Here rndIntNo above 5 (6 to 10, 5 in 11) means a tent, and 0 to 5 a shack.
		for (iLoop = 0;iLoop < HowManyPickUpsGasCans[HowManyBuilt];iLoop++)
		{ 
			PickUpGasCanActive[iLoop] = true;
			rndIntNo = Random.Range(0,11);
			if (rndIntNo > 5)
			{
				ResultOk = false;
				// This loop has no try limit and no distance test. It runs until it finds a free
				// point on a built structure, so there must be at least as many such points as
				// slots, or it never ends.
				while(!ResultOk)
				{
					ResultOk = true;
					rndNewIntNo = Random.Range(0,91);
					if (SupplyTentGasCanPoUsed[rndNewIntNo]) ResultOk = false;
					if (!SupplyTentBuilt[SupplyTentGasCanTentNo[rndNewIntNo]]) ResultOk = false;
				}
				PickUpGasCanIsTent[iLoop] = true;
				PickUpGasCanActiveNo[iLoop] = rndNewIntNo;
				SupplyTentGasCanPoUsed[rndNewIntNo] = true;
				GasCanTrans[iLoop].position = SupplyTentGasCanTrans[rndNewIntNo].position;
				GasCanTrans[iLoop].rotation = SupplyTentGasCanTrans[rndNewIntNo].rotation;
				SupplyTentGasCanObj[rndNewIntNo].SetActive(true);
			}
			else
			{
				ResultOk = false;
				while(!ResultOk)
				{
					ResultOk = true;
					rndNewIntNo = Random.Range(0,35);
					if (ShackGasCanPoUsed[rndNewIntNo]) ResultOk = false;
					if (!ShackBuilt[ShackGasCanTentNo[rndNewIntNo]]) ResultOk = false;
				}
				PickUpGasCanIsTent[iLoop] = false;
				PickUpGasCanActiveNo[iLoop] = rndNewIntNo;
				ShackGasCanPoUsed[rndNewIntNo] = true;
				GasCanTrans[iLoop].position = ShackGasCanTrans[rndNewIntNo].position;
				GasCanTrans[iLoop].rotation = ShackGasCanTrans[rndNewIntNo].rotation;
				ShackGasCanObj[rndNewIntNo].SetActive(true);
			}
		}
		for (iLoop = 0;iLoop < HowManyPickUpsGunClips[HowManyBuilt];iLoop++)
		{ 
			PickUpGunClipActive[iLoop] = true;
			rndIntNo = Random.Range(0,11);
			if (rndIntNo > 5)
			{
				ResultOk = false;
				while(!ResultOk)
				{
					ResultOk = true;
					rndNewIntNo = Random.Range(0,91);
					if (SupplyTentGunClipPoUsed[rndNewIntNo]) ResultOk = false;
					if (!SupplyTentBuilt[SupplyTentGunClipTentNo[rndNewIntNo]]) ResultOk = false;
				}
				PickUpGunClipIsTent[iLoop] = true;
				PickUpGunClipActiveNo[iLoop] = rndNewIntNo;
				SupplyTentGunClipPoUsed[rndNewIntNo] = true;
				GunClipTrans[iLoop].position = SupplyTentGunClipTrans[rndNewIntNo].position;
				GunClipTrans[iLoop].rotation = SupplyTentGunClipTrans[rndNewIntNo].rotation;
				SupplyTentGunClipObj[rndNewIntNo].SetActive(true);
			}
			else
			{
				ResultOk = false;
				while(!ResultOk)
				{
					ResultOk = true;
					rndNewIntNo = Random.Range(0,35);
					if (ShackGunClipPoUsed[rndNewIntNo]) ResultOk = false;
					if (!ShackBuilt[ShackGunClipTentNo[rndNewIntNo]]) ResultOk = false;
				}
				PickUpGunClipIsTent[iLoop] = false;
				PickUpGunClipActiveNo[iLoop] = rndNewIntNo;
				ShackGunClipPoUsed[rndNewIntNo] = true;
				GunClipTrans[iLoop].position = ShackGunClipTrans[rndNewIntNo].position;
				GunClipTrans[iLoop].rotation = ShackGunClipTrans[rndNewIntNo].rotation;
				ShackGunClipObj[rndNewIntNo].SetActive(true);
			}
		}
		for (iLoop = 0;iLoop < HowManyPickUpsMediKits[HowManyBuilt];iLoop++)
		{ 
			PickUpMediKitActive[iLoop] = true;
			rndIntNo = Random.Range(0,11);
			if (rndIntNo > 5)
			{
				ResultOk = false;
				while(!ResultOk)
				{
					ResultOk = true;
					rndNewIntNo = Random.Range(0,39);
					if (SupplyTentMediKitPoUsed[rndNewIntNo]) ResultOk = false;
					if (!SupplyTentBuilt[SupplyTentMediKitTentNo[rndNewIntNo]]) ResultOk = false;
				}
				PickUpMediKitIsTent[iLoop] = true;
				PickUpMediKitActiveNo[iLoop] = rndNewIntNo;
				SupplyTentMediKitPoUsed[rndNewIntNo] = true;
				MediKitTrans[iLoop].position = SupplyTentMediKitTrans[rndNewIntNo].position;
				MediKitTrans[iLoop].rotation = SupplyTentMediKitTrans[rndNewIntNo].rotation;
				SupplyTentMediKitObj[rndNewIntNo].SetActive(true);
			}
			else
			{
				ResultOk = false;
				while(!ResultOk)
				{
					ResultOk = true;
					rndNewIntNo = Random.Range(0,21);
					if (ShackMediKitPoUsed[rndNewIntNo]) ResultOk = false;
					if (!ShackBuilt[ShackMediKitTentNo[rndNewIntNo]]) ResultOk = false;
				}
				PickUpMediKitIsTent[iLoop] = false;
				PickUpMediKitActiveNo[iLoop] = rndNewIntNo;
				ShackMediKitPoUsed[rndNewIntNo] = true;
				MediKitTrans[iLoop].position = ShackMediKitTrans[rndNewIntNo].position;
				MediKitTrans[iLoop].rotation = ShackMediKitTrans[rndNewIntNo].rotation;
				ShackMediKitObj[rndNewIntNo].SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Called every Update. For each live slot within 1.6 units of the player, it reads the saved
	/// stock and acts only below the cap: 9 gas cans, 9 gun clips, 3 medikits. It then adds one,
	/// saves, updates labels, hides the object, plays the sound and respawns the slot. At the cap
	/// the pickup stays where it is.
	/// </summary>
	public virtual void PickUpCheck()
	{
		for (iLoop = 0;iLoop < HowManyPickUpsGasCans[HowManyBuilt];iLoop++)
		{
			if( PickUpGasCanActive[iLoop])
			{
				RangerDistance = Vector3.Distance(GasCanTrans[iLoop].position,Ranger.position);
				if (RangerDistance < 1.6f)
				{
					GasCansNo = PlayerPrefs.GetInt("GasCansNo");
					if (GasCansNo < 9)
					{
						PickUpGasCanActive[iLoop] = false;
						GasCansNo += 1;
						PlayerPrefs.SetInt("GasCansNo",GasCansNo);
						PlayerPrefs.Save();
						GasCansNoLabel.text = GasCansNo.ToString("f0");
						if (PickUpGasCanIsTent[iLoop])
							SupplyTentGasCanObj[PickUpGasCanActiveNo[iLoop]].SetActive(false);
						else
							ShackGasCanObj[PickUpGasCanActiveNo[iLoop]].SetActive(false);
						AudioSource.PlayClipAtPoint(GasCanSfx, GasCanTrans[iLoop].position,1);
						PickedUpGasCanNo = iLoop;
						// GasCanSpawn reactivates this slot at a new point in the same call. It
						// leaves iLoop alone, so this loop carries on with the next slot.
						GasCanSpawn();
					}
				}
			}
		}
		for (iLoop = 0;iLoop < HowManyPickUpsGunClips[HowManyBuilt];iLoop++)
		{
			if( PickUpGunClipActive[iLoop])
			{
				RangerDistance = Vector3.Distance(GunClipTrans[iLoop].position,Ranger.position);
				if (RangerDistance < 1.6f)
				{
					GunClipsNo = PlayerPrefs.GetInt("GunClipsNo");
					if (GunClipsNo < 9)
					{
						PickUpGunClipActive[iLoop] = false;
						GunClipsNo += 1;
						// The weapon controller's clip count is kept in step with the saved value.
						OurWeaponStateController.GunClipsNo = GunClipsNo;
						PlayerPrefs.SetInt("GunClipsNo",GunClipsNo);
						PlayerPrefs.Save();
						GunClipsNoLabel.text = GunClipsNo.ToString("f0");
						if (PickUpGunClipIsTent[iLoop])
							SupplyTentGunClipObj[PickUpGunClipActiveNo[iLoop]].SetActive(false);
						else
							ShackGunClipObj[PickUpGunClipActiveNo[iLoop]].SetActive(false);
						AudioSource.PlayClipAtPoint(GunClipSfx, GunClipTrans[iLoop].position,1);
						PickedUpGunClipNo = iLoop;
						GunClipSpawn();
					}
				}
			}
		}
		for (iLoop = 0;iLoop < HowManyPickUpsMediKits[HowManyBuilt];iLoop++)
		{
			if( PickUpMediKitActive[iLoop])
			{
				RangerDistance = Vector3.Distance(MediKitTrans[iLoop].position,Ranger.position);
				if (RangerDistance < 1.6f)
				{
					MediKitsNo = PlayerPrefs.GetInt("MediKitsNo");
					if (MediKitsNo < 3)
					{
						PickUpMediKitActive[iLoop] = false;
						MediKitsNo += 1;
						ItemMediKitAmLabel.text = MediKitsNo.ToString("f0");
						PlayerPrefs.SetInt("MediKitsNo",MediKitsNo);
						PlayerPrefs.Save();
						MediKitsNoLabel.text = MediKitsNo.ToString("f0");
						if (PickUpMediKitIsTent[iLoop])
							SupplyTentMediKitObj[PickUpMediKitActiveNo[iLoop]].SetActive(false);
						else
							ShackMediKitObj[PickUpMediKitActiveNo[iLoop]].SetActive(false);
						AudioSource.PlayClipAtPoint(MediKitSfx, MediKitTrans[iLoop].position,1);
						PickedUpMediKitNo = iLoop;
						MediKitSpawn();
					}
				}
			}
		}
		// Reaching any one scroll collects the whole set: every scroll slot is cleared and hidden,
		// the award rises by 2 and a new quest starts. Scrolls are not placed again here.
		for (iLoop = 0;iLoop < HowManyPickUpsScrolls[HowManyBuilt];iLoop++)
		{
			if( PickUpQuestScrollActive[iLoop])
			{
				RangerDistance = Vector3.Distance(QuestScrollTrans[iLoop].position,Ranger.position);
				if (RangerDistance < 1.6f)
				{
					for (InsideLoop = 0;InsideLoop < HowManyPickUpsScrolls[HowManyBuilt];InsideLoop++)
					{
						PickUpQuestScrollActive[InsideLoop] = false;
						if (PickUpQuestScrollIsTent[InsideLoop])
							SupplyTentQuestScrollObj[PickUpQuestScrollActiveNo[InsideLoop]].SetActive(false);
						else
							ShackQuestScrollObj[PickUpQuestScrollActiveNo[InsideLoop]].SetActive(false);
					}
					PickedUpQuestScrollNo = iLoop;
					OurDinoMainLoop.AwardCalc = OurDinoMainLoop.AwardCalc+2;
					OurDinoMainLoop.ShotSomething();
					OurQuest.NewQuest();
					// The quest window opens if it is not already showing; otherwise only the
					// fanfare plays.
					if (!OurQuest.AnimalQuestShowing) 
						OurQuest.QuestOpen();
					else
						ScrollFanFareSound.Play();
				}
			}
		}
	}
	
	/// <summary>
	/// Clears all scroll points, then places HowManyPickUpsScrolls[HowManyBuilt] scrolls. The first
	/// check looks up to 300 times for a point 65 units or more from the player; the final slot is
	/// then re-picked from free points on built tents or shacks.
	/// </summary>
	public virtual void QuestNewScrolls()
	{
		// All 28 shack and 52 tent scroll points and all 5 slots are cleared before placing.
		// HowManyPickUpsScrolls[HowManyBuilt] must not exceed 5.
		for (iLoop = 0;iLoop < 28;iLoop++)
		{
			ShackQuestScrollObj[iLoop].SetActive(false);
			ShackQuestScrollPoUsed[iLoop] = false;
		}
		for (iLoop = 0;iLoop < 52;iLoop++)
		{
			SupplyTentQuestScrollObj[iLoop].SetActive(false);
			SupplyTentQuestScrollPoUsed[iLoop] = false;
		}
		for (iLoop = 0;iLoop < 5;iLoop++) 
		{
			PickUpQuestScrollActive[iLoop] = false;
			PickUpQuestScrollIsTent[iLoop] = false;
		}
		float TmpDistance;
		for (iLoop = 0;iLoop < HowManyPickUpsScrolls[HowManyBuilt];iLoop++)
		{
			PickUpQuestScrollActive[iLoop] = true;
			TmpLoopCount = 0;
			while(true)
			{
				ResultOk = true;
				// Same two-stage draw as GasCanSpawn: 0 to 4 out of 0 to 10 means a tent, and only
				// the tent-or-shack choice is kept.
				rndIntNo = Random.Range(0,11);
				if (rndIntNo < 5)
				{
					rndNewIntNo = Random.Range(0,52);
					TmpDistance = Vector3.Distance(HumanTransform.position,SupplyTentQuestScrollTrans[rndNewIntNo].position);
					if (TmpDistance < 65) ResultOk = false;
					if (!SupplyTentBuilt[SupplyTentQuestScrollTentNo[rndNewIntNo]]) ResultOk = false;
				}
				else
				{
					rndNewIntNo = Random.Range(0,28);
					TmpDistance = Vector3.Distance(HumanTransform.position,ShackQuestScrollTrans[rndNewIntNo].position);
					if (TmpDistance < 65) ResultOk = false;
					if (!ShackBuilt[ShackQuestScrollTentNo[rndNewIntNo]]) ResultOk = false;
				}
				TmpLoopCount++;
				if (TmpLoopCount > 300) break;
				if (ResultOk) break;
			}
			TmpLoopCount = 0;
			if (rndIntNo < 5)
			{
				PickUpQuestScrollIsTent[iLoop] = true;
				while(true)
				{
					ResultOk = true;
					rndNewIntNo = Random.Range(0,52);
					if (SupplyTentQuestScrollPoUsed[rndNewIntNo]) ResultOk = false;
					if (!SupplyTentBuilt[SupplyTentQuestScrollTentNo[rndNewIntNo]]) ResultOk = false;
					TmpLoopCount++;
					if (TmpLoopCount > 300) break;
					if (ResultOk) break; 
				}
				SupplyTentQuestScrollObj[rndNewIntNo].SetActive(true);
				// Marking the point used keeps later slots placed in this same call off it.
				SupplyTentQuestScrollPoUsed[rndNewIntNo] = true;
				PickUpQuestScrollActiveNo[iLoop] = rndNewIntNo;
				QuestScrollTrans[iLoop].position = SupplyTentQuestScrollTrans[rndNewIntNo].position;
				QuestScrollTrans[iLoop].rotation = SupplyTentQuestScrollTrans[rndNewIntNo].rotation;
			}
			else
			{
				PickUpQuestScrollIsTent[iLoop] = false;
				while(true)
				{
					ResultOk = true;
					rndNewIntNo = Random.Range(0,28);
					if (ShackQuestScrollPoUsed[rndNewIntNo]) ResultOk = false;
					if (!ShackBuilt[ShackQuestScrollTentNo[rndNewIntNo]]) ResultOk = false;
					TmpLoopCount++;
					if (TmpLoopCount > 300) break;
					if (ResultOk) break;
				}
				ShackQuestScrollObj[rndNewIntNo].SetActive(true);
				ShackQuestScrollPoUsed[rndNewIntNo] = true;
				PickUpQuestScrollActiveNo[iLoop] = rndNewIntNo;
				QuestScrollTrans[iLoop].position = ShackQuestScrollTrans[rndNewIntNo].position;
				QuestScrollTrans[iLoop].rotation = ShackQuestScrollTrans[rndNewIntNo].rotation;
			}
		}
	}
	
	/// <summary>
	/// Opens the item panel. It refreshes three counts from PlayerPrefs, always shows the medikit
	/// icon and shows the others only when unlocked. Each tweener is restarted by Reset then
	/// enable, including those on hidden icons.
	/// </summary>
	public virtual void ItemVeiwSetUp()
	{
		ItemsView = true;
		ProxMineCount = PlayerPrefs.GetInt("ProxMineCount");
		MediKitsNo = PlayerPrefs.GetInt("MediKitsNo");
		StrapsNo = PlayerPrefs.GetInt("StrapsNo");
		ProxMinesNoLabel.text = ProxMineCount.ToString("f0");
		ItemMediKitAmLabel.text = MediKitsNo.ToString("f0");
		ItemStrapAmLabel.text = StrapsNo.ToString("f0");
		if (PortalUnlocked) ItemMirrorObj.SetActive(true);
		ItemMediKitObj.SetActive(true);
		if (MinesUnlocked)
		{
			ItemMinesObj.SetActive(true);
			ItemMinesAmountObj.SetActive(true);
		}
		if (GasCanisterUnlocked) ItemGasCanObj.SetActive(true);
		if (CameraUnlocked) ItemCameraObj.SetActive(true);
		// The medikit amount is shown only when medikits are limited, since unlocked medikits are
		// never spent.
		if (!MediKitsUnlocked) ItemMediKitAmountObj.SetActive(true);
		ItemMinesTweener.Reset();
		ItemMinesTweener.enabled = true;
		ItemMinesAmTweener.Reset();
		ItemMinesAmTweener.enabled = true;
		ItemMirrorTweener.Reset();
		ItemMirrorTweener.enabled = true;
		ItemMediKitTweener.Reset();
		ItemMediKitTweener.enabled = true;
		ItemMediKitAmTweener.Reset();
		ItemMediKitAmTweener.enabled = true;
		ItemGasCanTweener.Reset();
		ItemGasCanTweener.enabled = true;
		ItemCameraTweener.Reset();
		ItemCameraTweener.enabled = true;
		OurDinoMainLoop.HealthTempShow();
	}
	
	/// <summary>
	/// Hides the item icons and their amounts and clears ItemsView; the strap icon is handled by
	/// OnDie and Activate. Calling it with the view already closed repeats the same hides.
	/// </summary>
	public virtual void ItemVeiwClose()
	{
		ItemsView = false;
		ItemMinesObj.SetActive(false);
		ItemMinesAmountObj.SetActive(false);
		ItemMirrorObj.SetActive(false);
		ItemMediKitObj.SetActive(false);
		ItemMediKitAmountObj.SetActive(false);
		ItemGasCanObj.SetActive(false);
		ItemCameraObj.SetActive(false);
	}
	
	/// <summary>
	/// Handles death. It closes the item view and quest window, hides every control, shows the
	/// blood overlay and flags death on the car and scene controllers.
	/// </summary>
	public virtual void OnDie()
	{
		ItemVeiwClose();
		ItemStrapObj.SetActive(false);
		if (OurQuest.AnimalQuestShowing) OurQuest.QuestClose();
		OurCarMain.RangerDead = true;
		OurShooterGameCamera.Restart();
		GunAimGUIObj.SetActive(false);
		JoystickGUIObj.SetActive(false);
		GunFireGUIObj.SetActive(false);
		RiffleBulletObj.SetActive(false);
		WalkBikeButtonGUIObj.SetActive(false);
		WalkJeepButtonGUIObj.SetActive(false);
		WalkHorseButtonGUIObj.SetActive(false);
		ZoomOffButtonObj.SetActive(false);
		TouchRiffleObj.SetActive(false);
		TouchScreenObj.SetActive(false);
		TouchZipLineObj.SetActive(false);
		ZoomScopeImage.SetActive(false);
		ScopeZoomGUIObj.SetActive(false);
		ZoomGUIObj.SetActive(false);
		BloodSlashGUIObj.SetActive(true); // Dead
		OurSceneController.RangerDead = true;
		// The ragdoll, jeep stop and body hiding run only while RangerDead is still false, and
		// RangerDead is set at the end, so a second call repeats just the UI part.
		if (!RangerDead)
		{
			OurRagdollInstantiator.Die();
			OurCarMain.StopJeep();
			HumanSubObj.SetActive(false);
		}
		OurCameraObj.SetActive(true);
		RangerDead = true;
	}
	
	public virtual void Respawn()
	{
		// Random.Range with ints excludes the top, so the point is one of 0 to HumanSpawnMax - 1.
		// The scene controller's ranger transform is moved to match.
		HumanTransform.position = HumanSpawnTransform[Random.Range (0,HumanSpawnMax)].position;
		OurSceneController.RangerTransform.position = HumanTransform.position;
	}
	
	/// <summary>
	/// Brings the player back. It clears the death and jeep flags here and on the scene controller,
	/// unpauses, re-enables and places the body. It then returns the canister, countdown, mine
	/// counters, ragdoll and weapon to their idle state.
	/// </summary>
	public virtual void Activate()
	{
		RangerInDangerCount = 0;
		RangerDead = false;
		RangerReady = true;
		RangerInJeep = false;
		RangerCanRun = true;
		RangerAbleToEnter = true;
		RangerOutofJeep = true;
		OurSceneController.RangerCanRun = true;
		OurSceneController.GamePaused = false;
		OurSceneController.RangerDead = false;
		// Turning HumanObj off and on makes its components run OnDisable and OnEnable again before
		// Respawn places it.
		HumanObj.SetActive(false);
		HumanObj.SetActive(true);
		Respawn();
		GasCanisterThrow = false;
		GasCanisterObj.SetActive(false);
		GasHandCanisterObj.SetActive(false);
		GasCanisterRigidBody.isKinematic = true;
		GasCanisterTransform.position = GasCanisterHandTransform.position;
		GasCanisterTransform.rotation = GasCanisterHandTransform.rotation;
		GasCanisterTransform.localRotation = GasCanisterResetTransform.rotation;
		// Animals are told the gas is off in case a canister was still counting down at death.
		AnimalsObj.BroadcastMessage("TurnGasOff",SendMessageOptions.DontRequireReceiver);
		EnterCounterObj.SetActive(false);
		EnterCounterNo = 5;
		EnterCounterRenderer.material.mainTexture = SpinCountNosTexture[EnterCounterNo];
		ProxMineThrow = false;
		// Only the explode counters of slots 1 to 3 are reset here; ProxMineObj and ProxMineActive
		// are left as they are.
		ProxMineExplodeCount[1] = 0;
		ProxMineExplodeCount[2] = 0;
		ProxMineExplodeCount[3] = 0;
		HumanSubObj.SetActive(false);
		MuzzleFlashRenderer.enabled = false;
		OurRagdollInstantiator.DestroyDie();
		OurWeaponStateController.GameStartSkipFire = true;
		OurWeaponStateController.UnHolsterGun();
		ItemVeiwClose();
		// Clearing the pending hold stops a press made before death from firing or opening the
		// panel afterwards.
		FireHeldDown = false;
		PressedEndTime = 0;
		ItemStrapObj.SetActive(false);
	}
	
}
