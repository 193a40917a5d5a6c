/*
 * Drives the Ranger's zip-line ride as a chain of states: idle near the start point, strapping on,
 * riding, falling after release, and landing. During the ride and the fall, the rider object
 * HumanSubObj stands in for the normal character, and LateUpdate and the landing step keep
 * HumanTransform on the rider's position. On desktop, KeysUpdate turns the space key and left
 * mouse button into the same setup calls that can also be made directly. Update moves between
 * states based on animation progress and frame counts, and landing swaps the normal character back
 * in and unholsters the gun.
 */
using System;
using UnityEngine;

[Serializable]
public class AIZipLineControllerJS : MonoBehaviour
{
	public bool HighestVersion;
	public bool MobileVersion;
	public GameObject HumanObj;
	public Transform HumanTransform;
	public Animation HumanAnimation;
	public GameObject HumanSubObj;
	public Transform HumanSubTransform;
	public Animation HumanSubAnimation;
	public GameObject HumanSubRealShadowObj;
	public Transform HumanZipLineStartTransform;
	public Transform HumanZipLineFollowTransform;
	public Animation ZipStrapAnimation;
	public GameObject ZipLineStrapObj;
	public GameObject ZipLineMoveObj;
	public Transform ZipLineMoveRestatTrans;
	public Transform ZipLineMoveTrans;
	public bool ZipLineStrapOn;
	public bool ZipLineInMotion;
	public bool ZipLineRelease;
	public bool ZipLineLand;
	public int ZipSwingCount;
	public Transform Ranger;
	public bool RangerOnlyInJeep;
	public bool HorseRide;
	public bool RangerInJeep = true;
	public bool RangerCanRun = true;
	public bool RangerOutofJeep = true;
	public bool RangerDead;
	public bool RangerReady;
	public int RangerInDangerCount;
	public float RangerDistance;
	public int SpawnMax;
	public Transform[] SpawnTransform = new Transform[40];
	public int SpawnNo;
	public int iLoop;
	public int WaterCheckCount;
	public int AnimalWaterNo;
	public Vector3 SpawnVector;
	public Transform AimTarget;
	public Transform FireAimTargetTrans;
	public Transform CameraTransform;
	public GameObject ItemStrapObj;
	public UITweener ItemStrapTweener;
	public GameObject SnowObj;
	public Transform SnowAreaTransform;
	public LayerMask GunFireLayerMask;
	public bool BulletHitSomething;
	public float BulletDetectDistance = 75f;
	public RaycastHit RayHitSomething;
	public RaycastHit OurRayHit;
	public LayerMask TerrainLayerMask;
	public GameObject MainLoopObj;
	public GameObject TouchZipLineObj;
	public GameObject GasCanisterObj;
	public GameObject GunAimGUIObj;
	public Rigidbody RangerRagdollRigidbody;
	public RaycastHit WaterRayHitSomething;
	public Transform WaterCheckTransform;
	public GameObject WaterSplash;
	public Transform WaterSplashTransform;
	public AudioSource WaterSplashAudio;
	public AudioSource XPSfx;
	public SceneController OurSceneController;
	public DinosaurMainLoop OurDinoMainLoop;
	public CarMain OurCarMain;
	public CharacterController OurCharacterController;
	public AIHumanCharacterControllerJS OurAIHumanCharClr;
	public WeaponStateController OurWeaponStateController;
	private Vector3 angles;
	public float angleH;
	public float angleV;
	private float x;
	private float y;
	private float z;

	public void Awake()
	{
		RangerInJeep = false;
		MobileVersion = OurSceneController.MobileVersion;
	}

	public void Start()
	{
		MobileVersion = OurSceneController.MobileVersion;
	}

	public void LateUpdate()
	{
		// This runs after Update, so each frame the line mover advances 0.3 along its local right
		// and the rider copies the follow point's pose.
		if (ZipLineInMotion || ZipLineRelease)
		{
			if (ZipLineInMotion)
			{
				ZipLineMoveTrans.position = ZipLineMoveTrans.position + ZipLineMoveTrans.TransformDirection(Vector3.right * 0.3f);
				HumanSubTransform.position = HumanZipLineFollowTransform.position;
				HumanSubTransform.rotation = HumanZipLineFollowTransform.rotation;
			}
			// During the fall the rider moves on its own, and only its position is copied back.
			HumanTransform.position = HumanSubTransform.position;
		}
	}

	public void KeysUpdate()
	{
		// GetKey repeats while space is held, but the setup hides the prompt, so the setup runs
		// once per ride.
		if (Input.GetKey("space") && ItemStrapObj.activeSelf)
		{
			ZipLineStrapOnSetUp();
		}
		if (Input.GetMouseButtonDown(0) && ZipLineInMotion && ZipSwingCount > 50)
		{
			ZipLineReleaseSetUp();
		}
	}

	public void Update()
	{
		float num;
		Vector3 position;
		float y2;
		Vector3 position2;
		float num2;
		Vector3 position3;
		if (!MobileVersion)
		{
			KeysUpdate();
		}
		// A dead Ranger freezes the ride states, though LateUpdate still moves the line.
		RangerDead = OurAIHumanCharClr.RangerDead;
		if (RangerDead)
		{
			return;
		}
		if (ZipLineStrapOn)
		{
			// Riding begins once the take-off clip passes 1 second, and the swing clip takes over
			// when the take-off clip ends.
			if (!(HumanSubAnimation["ZipLineTakeOff"].time <= 1f) && !ZipLineInMotion)
			{
				ZipLineInMotion = true;
			}
			if (!HumanSubAnimation.IsPlaying("ZipLineTakeOff"))
			{
				ZipLineStrapOn = false;
				HumanSubAnimation.CrossFade("ZipLineSwing");
			}
		}
		if (ZipLineInMotion)
		{
			// This counts riding frames, and at 164 the rider is released automatically, well past
			// the more than 50 frames a manual release needs.
			ZipSwingCount++;
			if (ZipSwingCount >= 164)
			{
				ZipLineReleaseSetUp();
			}
			return;
		}
		if (ZipLineStrapOn)
		{
			return;
		}
		if (ZipLineRelease)
		{
			// With no terrain within 100 below the rider, the fall pauses for this frame.
			if (!Physics.Raycast(HumanSubTransform.position, -Vector3.up, out OurRayHit, 100f, TerrainLayerMask.value))
			{
				return;
			}
			HumanSubTransform.position = HumanSubTransform.position + HumanSubTransform.TransformDirection(Vector3.forward * 0.1f);
			// The distance was measured before the 0.1 forward step. Above 7 the rider drops 7,
			// above 5 it drops 4, and at 5 or less it snaps to the ground and lands; on flat
			// ground a height of 13 goes to 6, then 2, then lands.
			if (!(OurRayHit.distance <= 7f))
			{
				num = HumanSubTransform.position.y - 7f;
				position = HumanSubTransform.position;
				position.y = num;
				HumanSubTransform.position = position;
			}
			else if (!(OurRayHit.distance <= 5f))
			{
				y2 = HumanSubTransform.position.y - 4f;
				position2 = HumanSubTransform.position;
				position2.y = y2;
				HumanSubTransform.position = position2;
			}
			else
			{
				num2 = HumanSubTransform.position.y - OurRayHit.distance;
				position3 = HumanSubTransform.position;
				position3.y = num2;
				HumanSubTransform.position = position3;
				ZipLineRelease = false;
				ZipLineLand = true;
				HumanTransform.position = HumanSubTransform.position;
				HumanSubAnimation.CrossFade("ZipLineLand");
			}
		}
		else if (ZipLineLand)
		{
			// Landing ends only when the land clip stops; the normal character then takes over,
			// facing the rider's yaw with level pitch.
			if (HumanSubAnimation.IsPlaying("ZipLineLand"))
			{
				return;
			}
			ZipLineLand = false;
			HumanTransform.position = HumanSubTransform.position;
			angles = HumanTransform.eulerAngles;
			angleH = angles.y;
			angleV = 0f;
			HumanObj.SetActive(true);
			HumanSubObj.SetActive(false);
			OurWeaponStateController.UnHolsterGun();
		}
		else
		{
			// Within 1 of the start point the strap prompt is shown, and farther away the prompt
			// is hidden and its tweener reset every frame.
			RangerDistance = Vector3.Distance(HumanZipLineStartTransform.position, Ranger.position);
			if (!(RangerDistance >= 1f))
			{
				ItemStrapObj.SetActive(true);
				return;
			}
			ItemStrapObj.SetActive(false);
			ItemStrapTweener.Reset();
			ItemStrapTweener.enabled = true;
		}
	}

	/// <summary>
	/// A ride can start from any state: this clears the other ride flags, returns the line mover to
	/// its restart point, swaps in the rider at the start pose and resets the swing count.
	/// </summary>
	public void ZipLineStrapOnSetUp()
	{
		ZipLineStrapOn = true;
		OurDinoMainLoop.FadeInSetup();
		ItemStrapObj.SetActive(false);
		ItemStrapTweener.Reset();
		ItemStrapTweener.enabled = true;
		ZipLineInMotion = false;
		ZipLineRelease = false;
		ZipLineLand = false;
		ZipLineMoveTrans.position = ZipLineMoveRestatTrans.position;
		// Switching the strap object off and then on again re-runs OnDisable and OnEnable on its
		// components.
		ZipLineStrapObj.SetActive(false);
		HumanObj.SetActive(false);
		HumanSubObj.SetActive(true);
		TouchZipLineObj.SetActive(true);
		GasCanisterObj.SetActive(false);
		GunAimGUIObj.SetActive(false);
		ZipLineStrapObj.SetActive(true);
		HumanSubAnimation.CrossFade("ZipLineTakeOff");
		HumanSubRealShadowObj.SetActive(false);
		HumanSubTransform.position = HumanZipLineStartTransform.position;
		HumanSubTransform.rotation = HumanZipLineStartTransform.rotation;
		HumanTransform.position = HumanSubTransform.position;
		ZipSwingCount = 0;
	}

	public void ZipLineReleaseSetUp()
	{
		// Release is ignored unless the rider has been riding for more than 50 frames, so both the
		// mouse path and the frame limit pass through this same check.
		if (ZipLineInMotion && ZipSwingCount > 50)
		{
			TouchZipLineObj.SetActive(false);
			ZipLineStrapObj.SetActive(false);
			ZipLineInMotion = false;
			ZipLineRelease = true;
			HumanSubAnimation.CrossFade("ZipLineRelease");
			HumanSubRealShadowObj.SetActive(true);
		}
	}
}
