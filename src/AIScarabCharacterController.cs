/*
 * Runs one swarm of scarabs at a time: the swarm bursts out of a mound near the Ranger, chases the
 * Ranger and deals damage on contact. While no swarm is out and the Ranger is on foot, Update
 * gives each nearby mound a chance to spawn 3 to 11 scarabs. For each active scarab, Update then
 * handles the pop-out, steers it toward a trailing aim point, snaps it to the ground and moves it
 * forward. OnFire finds the shot scarab by its rigidbody and passes its index to Die through the
 * shared ScLoop field, and Update finishes that death once the die animation stops. ScarabsRetire
 * ends the swarm so spawn rolls can resume, while UpdateOn, the pause calls and Restart gate or
 * reset everything from outside.
 */
using System;
using UnityEngine;

[Serializable]
public class AIScarabCharacterController : MonoBehaviour
{
	public int AnimalNo;
	public int AnimalShopNo;
	public bool ScarabsOn;
	public bool AnimalPause;
	public GameObject ScarabAllObj;
	/// <summary>
	/// The per-scarab arrays share one index from 0 to 11, and only the first ScarabsHowMany slots
	/// are in play during a swarm.
	/// </summary>
	public GameObject[] ScarabObj = new GameObject[12];
	public Animation[] ScarabAnimation = new Animation[12];
	public Renderer[] ScarabRenderer = new Renderer[12];
	public bool[] ScarabDying = new bool[12];
	public bool[] ScarabDead = new bool[12];
	public float[] ScarabFadeDead = new float[12];
	public float[] ScarabSpeed = new float[12];
	public Transform[] ScarabTransform = new Transform[12];
	public Transform[] ScarabLookAt = new Transform[12];
	public Transform[] ScarabFaceAssassin = new Transform[12];
	/// <summary>
	/// This is the lerp factor that pulls a scarab's aim point toward the Ranger each frame, so the
	/// scarab closes in more tightly as it grows.
	/// </summary>
	public float[] ScarabCurrentFocus = new float[12];
	public float[] ScarabFocusAmount = new float[12];
	public float[] ScarabMaxFocusAmount = new float[12];
	public float[] ScarabDirX = new float[12];
	/// <summary>
	/// Only indices 0 to 60 are scanned when rolling for a spawn.
	/// </summary>
	public Transform[] ScarabMoundsTransform = new Transform[100];
	public float ScarabAttackDistance;
	public bool[] ScarabPopingOut = new bool[12];
	public float[] ScarabPopUpHeight = new float[12];
	public GameObject[] ScarabColObj = new GameObject[12];
	public Transform[] ScarabColTrans = new Transform[12];
	public Rigidbody[] ScarabRigidbody = new Rigidbody[12];
	/// <summary>
	/// While this is true, new spawn rolls are blocked and the per-scarab update runs.
	/// </summary>
	public bool ScarabsComingOut;
	public int ScarabsDeadCountNo;
	public int ScarabsAttackNo;
	public int ScarabsHowMany;
	public int ScarabsFarAwayNo;
	public int AnimalAttackDamage;
	public float AnimalDistance;
	public float distanceToGround;
	public float XpAddValue;
	public RaycastHit OurRayHit;
	public LayerMask TerrainLayerMask;
	public int iLoop;
	/// <summary>
	/// Die reads ScLoop to know which scarab was hit, so ScLoop must hold that index whenever Die
	/// runs.
	/// </summary>
	public int ScLoop;
	public int rndIntNo;
	public float rndNo;
	private Transform Ranger;
	public bool RangerDead;
	/// <summary>
	/// This scratch transform holds a scarab's rotation from before this frame's re-aim and is the
	/// starting point for the ground tilt blend.
	/// </summary>
	public Transform TmpTrans;
	public Quaternion GrdTilt;
	public float GrdSmooth = 0.2f;
	private Vector3 angles;
	private float x;
	private float y;
	private float z;
	public bool GasCanisterOn;
	public Transform GasCanister;
	public float[] GasHealth = new float[12];
	public DinosaurMainLoop OurDinoMainLoop;
	public GunAimer OurGunAimer;
	public SceneController OurSceneController;
	public AIHumanCharacterControllerJS OurAIHumanCharClr;
	public ShooterGameCamera OurShooterGameCamera;

	public void Awake()
	{
		// Every distance check uses this cached transform, so OurAIHumanCharClr must be assigned
		// before Awake runs.
		Ranger = OurAIHumanCharClr.HumanTransform;
	}

	public void UpdateOn()
	{
		if (OurDinoMainLoop.AnimalsUnlocked[AnimalShopNo])
			ScarabsOn = true;
		else
			AnimalsOff();
	}

	public void AnimalsOff()
	{
		ScarabsOn = false;
		ScarabAllObj.SetActive(false);
	}

	public void TurnGasOn()
	{
		GasCanisterOn = true;
	}

	public void TurnGasOff()
	{
		GasCanisterOn = false;
	}

	public void Update()
	{
		float num;
		Vector3 position;
		float y2;
		Vector3 position2;
		if (!ScarabsOn || AnimalPause)
		{
			return;
		}
		// No spawn is rolled while the camera reports a horse, bike or jeep ride.
		if (!ScarabsComingOut && ScarabsOn && !OurShooterGameCamera.HorseRide && !OurShooterGameCamera.BikeRide && !OurShooterGameCamera.CanJeepDrive)
		{
			iLoop = 0;
			while (iLoop < 61)
			{
				AnimalDistance = Vector3.Distance(ScarabMoundsTransform[iLoop].position, Ranger.position);
				if (!(AnimalDistance >= ScarabAttackDistance))
				{
					// With int bounds the upper bound is excluded, so each mound in range has a 1
					// in 100 chance per frame of spawning a swarm.
					rndIntNo = UnityEngine.Random.Range(0, 100);
					if (rndIntNo == 25)
					{
						ScarabsComingOut = true;
						ScarabsAttackNo = iLoop;
						// This yields 3 to 11 scarabs, and the slots from ScarabsHowMany up to 11
						// are switched off below.
						rndIntNo = (ScarabsHowMany = UnityEngine.Random.Range(3, 12));
						ScarabAllObj.SetActive(true);
						ScLoop = 0;
						while (ScLoop < ScarabsHowMany)
						{
							ScarabObj[ScLoop].SetActive(true);
							ScarabColObj[ScLoop].SetActive(true);
							ScarabAnimation[ScLoop].Play("ScarabUpright");
							ScarabPopingOut[ScLoop] = true;
							ScarabTransform[ScLoop].position = ScarabMoundsTransform[ScarabsAttackNo].position;
							ScarabPopUpHeight[ScLoop] = UnityEngine.Random.Range(0.05f, 0.2f);
							// Each scarab starts sunk 0.05 to 0.2 below the mound and rises out
							// during the pop-out phase.
							num = ScarabTransform[ScLoop].position.y - ScarabPopUpHeight[ScLoop];
							position = ScarabTransform[ScLoop].position;
							position.y = num;
							ScarabTransform[ScLoop].position = position;
							ScarabPopUpHeight[ScLoop] = ScarabPopUpHeight[ScLoop] + 0.05f;
							angles = ScarabTransform[ScLoop].eulerAngles;
							x = angles.y;
							y = angles.x;
							// The current pitch is kept and the heading is randomised, while any
							// roll is dropped.
							x += UnityEngine.Random.Range(0f, 360f);
							ScarabTransform[ScLoop].rotation = Quaternion.Euler(y, x, 0f);
							// Focus gain, focus cap and per-frame speed are rolled here, and they
							// are rolled again at random while the scarab chases.
							ScarabFocusAmount[ScLoop] = UnityEngine.Random.Range(5E-06f, 0.0001f);
							ScarabMaxFocusAmount[ScLoop] = UnityEngine.Random.Range(0.001f, 0.05f);
							ScarabSpeed[ScLoop] = UnityEngine.Random.Range(0.02f, 0.051f);
							ScarabDead[ScLoop] = false;
							ScarabDying[ScLoop] = false;
							OurDinoMainLoop.ScarbIsTooFar[ScLoop] = false;
							ScLoop++;
						}
						while (ScLoop < 12)
						{
							ScarabObj[ScLoop].SetActive(false);
							ScLoop++;
						}
					}
				}
				iLoop++;
			}
		}
		if (!ScarabsComingOut)
		{
			return;
		}
		ScarabsDeadCountNo = 0;
		ScarabsFarAwayNo = 0;
		ScLoop = 0;
		// The dead and far-away counts restart at zero every frame and build up in index order.
		while (ScLoop < ScarabsHowMany)
		{
			if (ScarabDying[ScLoop] || ScarabDead[ScLoop])
			{
				// Die only starts the die animation; once that animation stops, the scarab is
				// hidden here and marked dead.
				if (ScarabDying[ScLoop] && !ScarabAnimation[ScLoop].isPlaying)
				{
					ScarabObj[ScLoop].SetActive(false);
					ScarabDead[ScLoop] = true;
					ScarabDying[ScLoop] = false;
				}
				if (ScarabDead[ScLoop])
				{
					ScarabsDeadCountNo++;
				}
				// The swarm ends once every scarab in it is dead or far away.
				if (ScarabsDeadCountNo + ScarabsFarAwayNo == ScarabsHowMany)
				{
					ScarabsRetire();
				}
			}
			else
			{
				if (ScarabPopingOut[ScLoop])
				{
					// The scarab rises 0.0025 per frame until it is 0.07 above the mound, so from
					// 0.1 below that takes 0.17 / 0.0025 = 68 frames.
					if (!(ScarabTransform[ScLoop].position.y >= ScarabMoundsTransform[ScarabsAttackNo].position.y + 0.07f))
					{
						y2 = ScarabTransform[ScLoop].position.y + 0.0025f;
						position2 = ScarabTransform[ScLoop].position;
						position2.y = y2;
						ScarabTransform[ScLoop].position = position2;
					}
					else
					{
						ScarabPopingOut[ScLoop] = false;
					}
				}
				if (!ScarabPopingOut[ScLoop])
				{
					RangerDead = OurAIHumanCharClr.RangerDead;
					AnimalDistance = Vector3.Distance(ScarabTransform[ScLoop].position, Ranger.position);
					// While the scarab is within 0.12 of a living Ranger on foot, HealthMinus is
					// sent on every frame of contact rather than once per bite.
					if (!(AnimalDistance >= 0.12f) && !OurAIHumanCharClr.HorseRide && !OurAIHumanCharClr.BikeRide && !OurAIHumanCharClr.CanJeepDrive && !RangerDead)
					{
						OurDinoMainLoop.SendMessage("HealthMinus", AnimalAttackDamage);
					}
					// In roughly 1 of every 125 frames a chasing scarab rolls new focus and speed
					// values.
					rndIntNo = UnityEngine.Random.Range(0, 125);
					if (rndIntNo == 25)
					{
						ScarabFocusAmount[ScLoop] = UnityEngine.Random.Range(5E-06f, 0.0001f);
						ScarabMaxFocusAmount[ScLoop] = UnityEngine.Random.Range(0.001f, 0.05f);
						ScarabSpeed[ScLoop] = UnityEngine.Random.Range(0.02f, 0.051f);
					}
					// Focus climbs until it reaches 0.004 and then keeps climbing only while below
					// the scarab's own cap; for example, with a gain of 0.0001 it reaches 0.004
					// after 40 frames, and with a cap under 0.004 it stops there.
					if (!(ScarabCurrentFocus[ScLoop] >= 0.004f))
					{
						ScarabCurrentFocus[ScLoop] = ScarabCurrentFocus[ScLoop] + ScarabFocusAmount[ScLoop];
					}
					else if (!(ScarabCurrentFocus[ScLoop] >= ScarabMaxFocusAmount[ScLoop]))
					{
						ScarabCurrentFocus[ScLoop] = ScarabCurrentFocus[ScLoop] + ScarabFocusAmount[ScLoop];
					}
					// The aim point closes a ScarabCurrentFocus fraction of its gap to the Ranger
					// each frame, and the scarab yaws toward that aim point rather than toward the
					// Ranger itself.
					ScarabFaceAssassin[ScLoop].position = Vector3.Lerp(ScarabFaceAssassin[ScLoop].position, Ranger.position, ScarabCurrentFocus[ScLoop]);
					ScarabLookAt[ScLoop].LookAt(ScarabFaceAssassin[ScLoop]);
					ScarabDirX[ScLoop] = ScarabLookAt[ScLoop].eulerAngles.y;
					// The tilted rotation is saved here before it is flattened to yaw only.
					TmpTrans.rotation = ScarabTransform[ScLoop].rotation;
					ScarabTransform[ScLoop].rotation = Quaternion.Euler(0f, ScarabLookAt[ScLoop].eulerAngles.y, 0f);
					// Keeps the scarab 0.01 above the terrain hit and eases its tilt toward the
					// ground normal, starting from last frame's tilt held in TmpTrans.
					if (Physics.Raycast(ScarabTransform[ScLoop].position, -Vector3.up, out OurRayHit, 20f, TerrainLayerMask.value))
					{
						distanceToGround = OurRayHit.distance - 0.01f;
						ScarabTransform[ScLoop].Translate(-Vector3.up * distanceToGround, Space.World);
						GrdTilt = Quaternion.FromToRotation(Vector3.up, OurRayHit.normal);
						ScarabTransform[ScLoop].rotation = Quaternion.Euler(0f, ScarabDirX[ScLoop], 0f);
						// With GrdSmooth at 0.2 and 60 frames per second, the blend covers about
						// 0.0033 of the remaining tilt each frame before the yaw is applied.
						ScarabTransform[ScLoop].rotation = Quaternion.Slerp(Quaternion.FromToRotation(Vector3.up, TmpTrans.up), GrdTilt, Time.deltaTime * GrdSmooth) * ScarabTransform[ScLoop].rotation;
					}
					// Each frame the scarab steps ScarabSpeed along its own facing, so its pursuit
					// speed depends on the frame rate.
					ScarabTransform[ScLoop].position = ScarabTransform[ScLoop].position + ScarabTransform[ScLoop].TransformDirection(Vector3.forward * ScarabSpeed[ScLoop]);
					// When every live scarab in the swarm is more than 60 from the player, the
					// whole swarm is retired and all 12 slots are flagged too far.
					if (!(AnimalDistance <= 60))
					{
						ScarabsFarAwayNo++;
						if (ScarabsFarAwayNo + ScarabsDeadCountNo == ScarabsHowMany)
						{
							ScarabDead[ScLoop] = true;
							ScarabsRetire();
						}
					}
				}
			}
			ScLoop++;
		}
	}

	/// <summary>
	/// Clearing ScarabsComingOut lets spawn rolls resume, and the root is hidden while all 12 slots
	/// are flagged too far on the main loop.
	/// </summary>
	private void ScarabsRetire()
	{
		ScarabsComingOut = false;
		ScarabAllObj.SetActive(false);
		iLoop = 0;
		while (iLoop < 12)
		{
			OurDinoMainLoop.ScarbIsTooFar[iLoop] = true;
			iLoop++;
		}
	}

	public void MakePause(int AnimalKillNo)
	{
		AnimalPause = true;
	}

	public void UnPause()
	{
		AnimalPause = false;
	}

	/// <summary>
	/// Acts on the scarab at ScLoop as set by OnFire's scan: it plays the die clip, adds XpAddValue
	/// to the award, notifies the main loop and switches off the scarab's collider object.
	/// </summary>
	public void Die()
	{
		ScarabDying[ScLoop] = true;
		ScarabAnimation[ScLoop].Play("ScarabDie");
		OurDinoMainLoop.AwardCalc = OurDinoMainLoop.AwardCalc + XpAddValue;
		OurDinoMainLoop.ShotSomething();
		OurDinoMainLoop.ScarbIsTooFar[ScLoop] = true;
		ScarabColObj[ScLoop].SetActive(false);
	}

	public void OnFire(Vector3 HitPoint)
	{
		// Shots count only while a swarm is out and the main loop reports that the bullet has not
		// already hit something.
		if (ScarabsOn && !OurDinoMainLoop.BulletHitSomething && ScarabsComingOut)
		{
			ScLoop = 0;
			while (ScLoop < ScarabsHowMany)
			{
				// A scarab counts as hit when the gun ray's rigidbody is that scarab's rigidbody.
				if (!ScarabDead[ScLoop] && !ScarabDying[ScLoop] && OurGunAimer.RayHitSomething.rigidbody == ScarabRigidbody[ScLoop])
				{
					Die();
				}
				ScLoop++;
			}
		}
	}

	/// <summary>
	/// All 12 slots are reset, with GasHealth set to 100, and the swarm root is hidden.
	/// </summary>
	public void Restart()
	{
		ScLoop = 0;
		while (ScLoop < 12)
		{
			ScarabsComingOut = false;
			ScarabPopingOut[ScLoop] = false;
			ScarabDying[ScLoop] = false;
			ScarabDead[ScLoop] = false;
			GasHealth[ScLoop] = 100;
			ScLoop++;
		}
		ScarabAllObj.SetActive(false);
	}
}
