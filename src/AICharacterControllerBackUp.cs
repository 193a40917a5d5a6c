/*
 * Drives one animal in the hunt scene. Each frame it measures the distance to the ranger, shows or
 * hides the animal's objects around the view range, and respawns the animal after it has stayed
 * too far away. While the animal is alive and fully faded in, a set of flags forms a state
 * machine: idle, chasing, attacking, leaping, hurt or fleeing. MakeIdle hands movement to the
 * character controller and motor, and MakeRun hands it to the NavMeshAgent. OnFire counts raycast
 * hits and either starts a hurt reaction or a death clip. After that clip ends, Update fades the
 * fade material out and calls Activate, which resets the flags, repositions the animal and lets
 * Update fade it back in.
 */
using System;



using UnityEngine;

using Random=UnityEngine.Random;



[System.Serializable]

public class AICharacterControllerBackUp : MonoBehaviour

{

	public bool AnimalOn=true;

	public bool AnimalPause;

	public bool GameBegin=true;

	/// <summary>
	/// Compared by UpdateOn to decide which animal a broadcast switch-on is meant for.
	/// </summary>
	public int AnimalNo;

	/// <summary>
	/// Velociraptors numbered 50 to 54 map to VelIsTooFar slots 0 to 4; for example, 52 writes slot
	/// 2.
	/// </summary>
	public int AnimalUniqueNo;

	/// <summary>
	/// Added to the 31-frame water-check interval, so animals with different values raycast on
	/// different frames.
	/// </summary>
	public int AnimalWaterNo;

	public int AnimalTypeNo;

	public bool Safari;

	public bool Dinosaur;

	public bool IceAge;

	public int SpawnMax;

	/// <summary>
	/// Holds up to 70 points. Awake fills the first SpawnMax of them, and every random spawn or
	/// flee pick draws from that range.
	/// </summary>
	public Transform[] SpawnTransform = new Transform[70];

	public int SafeAreaMax;

	public Transform[] SafeAreaTransform = new Transform[15];

	public float[] SafeAreaSize = new float[15];

	public int SafeAreaTime;

	public int SafeAreaTimeMax;

	public bool SfxCanCallOut;

	public bool SfxCanRoar;

	Transform Ranger;

	/// <summary>
	/// Recomputed at the top of every unpaused Update and read by the raptor run handlers.
	/// </summary>
	public float RangerDistance;

	public float RangerOverallSpeed;

	public bool RangerDead;

	public bool RangerReady;

	/// <summary>
	/// Re-rolled between RangerAttackDistanceMin and RangerAttackDistanceMax by MakeRun and
	/// Activate. An idle animal only reacts to a ranger closer than this.
	/// </summary>
	public float RangerAttackDistance;

	public float RangerAttackDistanceMin=35;

	public float RangerAttackDistanceMax=50;

	public bool Raptor;

	public bool Velociraptor;

	public float AnimalOverallSpeed;

	public int AnimalEndurance=500;

	public int AnimalRecovery=500;

	public GameObject AnimalCodeObj;

	public GameObject AnimalObj;

	public GameObject AnimalBodyObj;

	public Transform AnimalTransform;

	public int TooFarCount;

	public float AnimalTooFarDistance=200;

	public float AnimalSpawnDistance=75;

	public float AnimalInRangeDistance=70;

	public float AnimalRunSpeed=5.2f;

	public float AnimalAttackDistance=6;

	public int AnimalRunAwayTime;

	public float AnimalNavNearDistance;

	/// <summary>
	/// Alpha of the fade material. It is 1 when fully visible, falls by 0.01 per frame after death
	/// and rises by 0.05 per frame after Activate. AI only runs once it has reached 1.
	/// </summary>
	public float AnimalFadeDead;

	public bool AnimalIdle=true;

	public bool AnimalChaseRanger;

	public bool AnimalRunAwayRanger;

	public bool AnimalCanRunLeap;

	public bool AnimalRunLeap;

	public bool AnimalAttack;

	public bool AnimalJumpAttack;

	public float AnimalAttackMidSlow=0.5f;

	public float AnimalAttackEndStop=2.5f;

	public float AnimalKillDistance=1.5f;

	public bool AnimalCanKill=true;

	public bool AnimalDying;

	public bool AnimalDead;

	public bool AnimalScaredOfRanger;

	public bool AnimalScaredOfRangerJeep;

	public bool AnimalCanRunDie;

	public bool AnimalCanHurt;

	public bool AnimalHurt;

	public bool AnimalDetectsMoveOnly;

	public int AnimalChaseTime;

	public int AnimalChaseTimeMax;

	public int AnimalCalmDownTime;

	public int AnimalCalmDownTimeMax;

	/// <summary>
	/// Counts frames since the current attack began. A velociraptor deals damage only on the frame
	/// this equals 5.
	/// </summary>
	public int AnimalAttackCount;

	public Transform AnimalAttackTransform;

	public Animation AnimalAnimation;

	public Material AnimalMaterial;

	public Material AnimalFadeMaterial;

	public Renderer AnimalRenderer;

	public GameObject AnimalShadowObj;

	public GameObject AnimalShadowRealObj;

	public RaycastHit WaterRayHitSomething;

	public RaycastHit OurRayHit;

	public Collider AnimalCollider;

	public Transform AnimalColTrans;

	public GameObject AnimalColObj;

	public Rigidbody AnimalRigidbody;

	public bool AnimalHasTail;

	public Transform AnimalTailColTrans;

	public Rigidbody AnimalTailRigidbody;

	public float TailHitDistance;

	public GameObject AnimalWaterSplashStanding;

	public Transform AnimalSplashStandTransform;

	public float AnimalSpawnHeight;

	public float XpAddValue;

	public int AnimalAttackDamage;

	public int AnimalHitCount;

	public int AnimalHitCountDie=3;

	public int WaterCheckCount;

	public float NearMissDistance=25;

	public GameObject HitParticles;

	Vector3 angles;

	float x;

	float y;

	float z;

	Vector3 NavDestination;

	/// <summary>
	/// Set to true in Awake and Activate and never to false here, so the real-shadow object is the
	/// one toggled.
	/// </summary>
	bool HighestVersion;

	int rndIntNo;

	int iLoop;

	public DinosaurMainLoop OurDinoMainLoop;

	public SceneController OurSceneController;

	public GunAimer OurGunAimer;

	public WanderingAICharacterController OurWanderingAICharacterController;

	public AIHumanCharacterControllerJS OurAIHumanCharacterController;

	public HeadLookController OurHeadLookController;

	public CharacterController OurHumanCharacterController;

	public CharacterController OurCharacterController;

	public NormalCharacterMotor OurNormalCharacterMotor;

	public LegAnimator OurLegAnimator;

	public NavMeshAgent AnimalNavMeshAgent;

	public NavMeshAgent JeepRangerNavMeshAgent;

	public AnimalSFXController OurAnimalSFXController;

	public GameObject AnimalsObj;

	/// <summary>
	/// Lets a single animal be switched on by number. Animals whose AnimalNo differs ignore the
	/// call.
	/// </summary>
	public virtual void UpdateOn(int AnimalOnNo)

	{

	if (AnimalOnNo == AnimalNo)

	{AnimalOn = true;

	AnimalCodeObj.SetActive(true);}

	}

	/// <summary>
	/// Caches the ranger, sets the view range from the far clip maximum, and copies the spawn
	/// points for whichever world flag is set. If several flags are set, the later copy overwrites
	/// the earlier one.
	/// </summary>
	public virtual void Awake()

	{

	HighestVersion = true;

	Ranger = OurSceneController.RangerTransform;

	AnimalInRangeDistance = OurDinoMainLoop.FarClipPlaneMax;

	if (Safari) SpawnMax = OurSceneController.SafariSpawnMax;

	if (Dinosaur) SpawnMax = OurSceneController.DinoSpawnMax;

	if (IceAge) SpawnMax = OurSceneController.IceAgeSpawnMax;

	iLoop = 0;

	// Copies the scene's spawn list for the active world into the local array used by NewSpawn,
	// TooFarSpawn and NewDest.
	while (iLoop<SpawnMax)

	{

	if (Safari) SpawnTransform[iLoop] = OurSceneController.SafariSpawnTransform[iLoop];

	if (Dinosaur) SpawnTransform[iLoop] = OurSceneController.DinoSpawnTransform[iLoop];

	if (IceAge) SpawnTransform[iLoop] = OurSceneController.IceAgeSpawnTransform[iLoop];

	iLoop += 1;

	}

	SafeAreaMax = OurSceneController.SafeAreaMax;

	iLoop = 0;

	while (iLoop<SafeAreaMax)

	{

	SafeAreaTransform[iLoop] = OurSceneController.SafeAreaTransform[iLoop];

	SafeAreaSize[iLoop] = OurSceneController.SafeAreaSize[iLoop];

	iLoop += 1;

	}

	}

	/// <summary>
	/// The order below matters. Range culling returns early when the animal is out of range, so AI,
	/// water and fade steps only run near the ranger.
	/// </summary>
	public virtual void Update()

	{

	if (!AnimalOn || AnimalPause) return;

	RangerDistance = Vector3.Distance(AnimalTransform.position, Ranger.position);

	// The +3 margin sits on top of the view distance, so the animal appears slightly beyond the
	// far edge rather than popping in at it.
	if (RangerDistance < AnimalInRangeDistance+3)

	{

	// Activation only happens on the frame the animal enters range. It resets the animal to idle
	// so it does not resume a chase it was in when it left.
	if (!AnimalObj.activeSelf)

	{

	AnimalColObj.SetActive(true);

	AnimalBodyObj.SetActive(true);

	AnimalObj.SetActive(true);

	if (Velociraptor)

	{

	// Clears this velociraptor's too-far flag in the main loop.
	if (AnimalUniqueNo == 50) OurDinoMainLoop.VelIsTooFar[0] = false;

	if (AnimalUniqueNo == 51) OurDinoMainLoop.VelIsTooFar[1] = false;

	if (AnimalUniqueNo == 52) OurDinoMainLoop.VelIsTooFar[2] = false;

	if (AnimalUniqueNo == 53) OurDinoMainLoop.VelIsTooFar[3] = false;

	if (AnimalUniqueNo == 54) OurDinoMainLoop.VelIsTooFar[4] = false;

	}

	if (HighestVersion) AnimalShadowRealObj.SetActive(true);

	else AnimalShadowObj.SetActive(true);

	AnimalChaseRanger = false;

	AnimalAttack = false;

	AnimalIdle = true;

	}

	}

	else

	{

	// On leaving range, the collider, body and shadow are hidden, and a velociraptor marks its
	// too-far slot.
	if (AnimalObj.activeSelf)

	{

	AnimalColObj.SetActive(false);

	AnimalBodyObj.SetActive(false);

	AnimalObj.SetActive(false);

	if (Velociraptor)

	{

	if (AnimalUniqueNo == 50) OurDinoMainLoop.VelIsTooFar[0] = true;

	if (AnimalUniqueNo == 51) OurDinoMainLoop.VelIsTooFar[1] = true;

	if (AnimalUniqueNo == 52) OurDinoMainLoop.VelIsTooFar[2] = true;

	if (AnimalUniqueNo == 53) OurDinoMainLoop.VelIsTooFar[3] = true;

	if (AnimalUniqueNo == 54) OurDinoMainLoop.VelIsTooFar[4] = true;

	}

	AnimalWaterSplashStanding.SetActive(false);

	if (HighestVersion) AnimalShadowRealObj.SetActive(false);

	else AnimalShadowObj.SetActive(false);

	}

	// An animal must stay beyond AnimalTooFarDistance for 60 counted frames before it is moved.
	// Raptors and velociraptors are never relocated here.
	if (RangerDistance > AnimalTooFarDistance)

	{

	TooFarCount += 1;

	if (TooFarCount == 60)

	{TooFarCount = 0;

	if (Raptor || Velociraptor) return;

	TooFarSpawn();}

	}

	return;

	}

	// AI runs only when the animal is neither dead nor dying and AnimalFadeDead has reached 1, so
	// a freshly activated animal cannot react while it fades in.
	if (!AnimalDead && !AnimalDying && !(AnimalFadeDead < 1))

	{

	AnimalOverallSpeed = OurCharacterController.velocity.magnitude;

	// The ranger's speed comes from the human controller on foot and from the jeep's NavMeshAgent
	// when in the jeep.
	if (!OurAIHumanCharacterController.RangerInJeep)

	RangerOverallSpeed = OurHumanCharacterController.velocity.magnitude;

	else RangerOverallSpeed = JeepRangerNavMeshAgent.velocity.magnitude;

	RangerDead = OurAIHumanCharacterController.RangerDead;

	RangerReady = OurAIHumanCharacterController.RangerReady;

	if (AnimalIdle)

	{

	// The else-if branches below all sit inside this distance check. A move-only animal runs as
	// soon as the ranger moves faster than 0.01. Other animals first count calm-down frames while
	// the ranger is farther than 8. After that, an on-foot ranger must exceed 1.23 to trigger a
	// run, while a jeep triggers one at once.
	if (RangerDistance < RangerAttackDistance && !RangerDead && RangerReady)

	if (AnimalDetectsMoveOnly)

	{

	if (RangerOverallSpeed > 0.01f) MakeRun();

	}

	else if (AnimalCalmDownTime < AnimalCalmDownTimeMax && RangerDistance > 8) AnimalCalmDownTime += 1;

	else if (!OurAIHumanCharacterController.RangerInJeep)

	{

	if (RangerOverallSpeed > 1.23f) MakeRun();

	}

	else MakeRun();

	}

	else

	{

	if (AnimalCanKill)

	{

	// The kill check runs on every non-idle frame, not only during an attack. A velociraptor in
	// contact deals damage through HealthMinus on attack frame 5. Any other animal kills the
	// ranger outright, then disables its collider and sleeps its rigidbody.
	if (RangerDistance < AnimalKillDistance && RangerReady && !RangerDead)

	if (Velociraptor)

	{if (AnimalAttackCount == 5)

	OurDinoMainLoop.SendMessage("HealthMinus", AnimalAttackDamage);

	}

	else

	{

	OurAIHumanCharacterController.OnDie();

	AnimalColObj.SetActive(false);

	AnimalRigidbody.Sleep();

	}

	// Once the ranger is dead, a chasing or fleeing animal drops back to idle. It only does so
	// when no attack or leap clip is still playing.
	if (RangerDead && !AnimalAttack && !AnimalRunLeap && !AnimalIdle)

	{

	MakeIdle();

	return;

	}

	}

	if (AnimalChaseRanger)

	{

	// A move-only animal loses interest as soon as the ranger stands still. It does not do so
	// mid-attack, while hurt or mid-leap.
	if (AnimalDetectsMoveOnly && RangerOverallSpeed <= 0.01f

	&& !AnimalAttack && !AnimalHurt && !AnimalRunLeap)

	{

	MakeIdle();

	return;

	}

	if (AnimalAttack)

	{

	// During an attack the agent steers to the attack transform instead of the ranger.
	AnimalNavMeshAgent.destination = AnimalAttackTransform.position;

	AnimalAttackCount += 1;

	if (AnimalJumpAttack)

	{

	// A jump attack keeps full speed until the clip passes AnimalAttackMidSlow seconds, then slows
	// by 0.0025 per frame, and stops at AnimalAttackEndStop.
	if (AnimalAnimation["Attack"].time > AnimalAttackMidSlow)

	AnimalNavMeshAgent.speed = AnimalNavMeshAgent.speed-0.0025f;

	if (AnimalAnimation["Attack"].time >= AnimalAttackEndStop)

	AnimalNavMeshAgent.speed = 0;

	}

	else if (AnimalNavMeshAgent.speed>0)

	AnimalNavMeshAgent.speed = AnimalNavMeshAgent.speed-0.35f;

	else AnimalNavMeshAgent.speed = 0;

	// The attack ends when the clip stops playing, which restores run speed and locomotion.
	if (!AnimalAnimation.IsPlaying("Attack"))

	{

	AnimalAttack = false;

	AnimalNavMeshAgent.speed = AnimalRunSpeed;

	AnimalAnimation.CrossFade("locomotion");

	}

	if (AnimalHasTail)

	{

	// A tailed animal can also kill the ranger during an attack if its tail collider comes within
	// 1.75 units of the ranger.
	TailHitDistance = Vector3.Distance(AnimalTailColTrans.position, Ranger.position);

	if (TailHitDistance < 1.75f) OurAIHumanCharacterController.OnDie();

	}

	}

	else if (AnimalHurt)

	{

	// A hurt animal does nothing until the Hurt clip ends. Then it resumes the agent that OnFire
	// stopped and re-enables head look.
	if (!AnimalAnimation.IsPlaying("Hurt"))

	{

	AnimalAnimation.CrossFade("locomotion",0.85f);

	AnimalHurt = false;

	AnimalNavMeshAgent.speed = AnimalRunSpeed;

	AnimalNavMeshAgent.Resume();

	OurHeadLookController.NoLook = false;

	}

	}

	else if (AnimalRunLeap)

	{

	AnimalNavMeshAgent.destination = AnimalAttackTransform.position;

	// A leap slows by 0.001 per frame after 0.7 seconds into the clip and returns to run speed
	// when the clip ends.
	if (AnimalAnimation["RunLeap"].time > 0.7f)

	AnimalNavMeshAgent.speed = AnimalNavMeshAgent.speed-0.001f;

	if (!AnimalAnimation.IsPlaying("RunLeap"))

	{AnimalAnimation.CrossFade("locomotion");

	AnimalRunLeap = false;

	AnimalNavMeshAgent.speed = AnimalRunSpeed;}

	}

	else

	{

	// In a plain chase the destination is refreshed to the ranger every frame, and the chase ends
	// after AnimalChaseTimeMax frames.
	AnimalNavMeshAgent.destination = Ranger.position;

	AnimalChaseTime += 1;

	if (AnimalChaseTime>AnimalChaseTimeMax && !AnimalRunLeap)

	{

	MakeIdle();

	return;

	}

	if (AnimalCanRunLeap)

	{

	// Random.Range with ints excludes the maximum, so matching 50 gives a 1-in-100 chance per
	// chase frame of starting a leap.
	rndIntNo = Random.Range(0,100);

	if (rndIntNo == 50)

	{

	AnimalAnimation.CrossFade("RunLeap");

	AnimalRunLeap = true;

	return;

	}

	}

	if (RangerDistance < AnimalAttackDistance && !AnimalAttack && !RangerDead)

	{

	// Inside attack distance an attack starts immediately: the frame counter is reset and the tail
	// or default sound plays.
	rndIntNo = 7;

	if (rndIntNo == 7)

	{

	AnimalAttack = true;

	AnimalAttackCount = 0;

	if (AnimalHasTail)

	OurAnimalSFXController.OnTail();

	else OurAnimalSFXController.OnDie();

	AnimalAnimation.CrossFade("Attack");

	}

	}

	}

	}

	if (AnimalRunAwayRanger)

	{

	// A fleeing animal picks a fresh spawn point whenever it is within 1 unit of the current one
	// and no path is pending. It calms down after more than 150 frames.
	if (AnimalNavMeshAgent.remainingDistance < 1 && !AnimalNavMeshAgent.pathPending)

	NewDest();

	AnimalRunAwayTime += 1;

	if (AnimalRunAwayTime>150) MakeIdle();

	}

	}

	}

	WaterCheckCount += 1;

	// Example: with AnimalWaterNo 4, the downward ray is cast every 35 frames.
	if (WaterCheckCount >= 31+AnimalWaterNo)

	{

	WaterCheckCount = 0;

	// The ray points straight down from the animal and reaches 10 units.
	if (Physics.Raycast(AnimalTransform.position, -Vector3.up, out WaterRayHitSomething, 10))

	{

	if (WaterRayHitSomething.collider.tag == "Water")

	{

	if (!AnimalWaterSplashStanding.activeSelf)

	AnimalWaterSplashStanding.SetActive(true);

	// Because the ray points straight down, position.y minus the hit distance is the surface
	// height. For example, y 5 with distance 2 places the splash at 3.03.
	float distToGround = AnimalTransform.position.y-WaterRayHitSomething.distance+0.03f;

	Vector3 NewSpLoc = AnimalSplashStandTransform.position;

	NewSpLoc.y = distToGround;

	AnimalSplashStandTransform.position = NewSpLoc;

	}

	else if (AnimalWaterSplashStanding.activeSelf)

	AnimalWaterSplashStanding.SetActive(false);

	}

	}

	// Death is completed only after the Die or RunDie clip has stopped. It switches to the fade
	// material at full alpha so the fade-out can begin.
	if (!AnimalDead && AnimalDying && !AnimalAnimation.IsPlaying("Die") && !AnimalAnimation.IsPlaying("RunDie"))

	{

	// The StatsSetUp message carries the animal type to the main loop once per death.
	OurDinoMainLoop.SendMessage("StatsSetUp",AnimalTypeNo);

	AnimalDead = true;

	AnimalDying = false;

	AnimalShadowObj.SetActive(false);

	AnimalShadowRealObj.SetActive(false);

	AnimalRenderer.material = AnimalFadeMaterial;

	// Alpha starts at 1 on the fade material so the visible swap from the normal material is
	// seamless.
	AnimalFadeDead = 1;

	float DeadFade = AnimalFadeDead;

	Color FadeColor = AnimalFadeMaterial.color;

	FadeColor.a = DeadFade;

	AnimalFadeMaterial.color = FadeColor;

	}

	// Fading out takes about 100 frames at 0.01 per frame. Reaching zero alpha calls Activate,
	// which respawns the animal.
	if (AnimalDead && AnimalRenderer.enabled)

	{

	if (AnimalFadeDead > 0) AnimalFadeDead -= 0.01f;

	float DeadFade = AnimalFadeDead;

	Color FadeColor = AnimalFadeMaterial.color;

	FadeColor.a = DeadFade;

	AnimalFadeMaterial.color = FadeColor;

	if (AnimalFadeMaterial.color.a <= 0) Activate();

	}

	// Fading in takes about 20 frames at 0.05 per frame. At full alpha the normal material
	// replaces the fade material.
	if (!AnimalDead && !AnimalDying && !(AnimalFadeDead >= 1))

	{

	if (!(AnimalFadeDead >= 1)) AnimalFadeDead += 0.05f;

	float DeadFade = AnimalFadeDead;

	Color FadeColor = AnimalFadeMaterial.color;

	FadeColor.a = DeadFade;

	AnimalFadeMaterial.color = FadeColor;

	if (AnimalFadeMaterial.color.a >= 1)

	AnimalRenderer.material = AnimalMaterial;

	}

	}

	/// <summary>
	/// Handles a shot. Only a hit whose rigidbody matches this animal counts, and only while the
	/// animal is alive and the main loop's BulletHitSomething is false.
	/// </summary>
	public virtual void OnFire(Vector3 HitPoint)

	{

	if (!AnimalOn) return;

	if (!AnimalDead && !AnimalDying && !OurDinoMainLoop.BulletHitSomething)

	if (OurGunAimer.RayHitSomething.rigidbody == AnimalRigidbody)

	{

	// The hit particles are parented to the collider transform so they move with the animal.
	GameObject HitParticlesClone =

	(GameObject)Instantiate(HitParticles, HitPoint

	, OurGunAimer.RayHitSomething.transform.rotation);

	HitParticlesClone.transform.parent = AnimalColTrans.transform;

	AnimalHitCount += 1;

	// With the default AnimalHitCountDie of 3, the third hit starts the death.
	if (AnimalHitCount >= AnimalHitCountDie)

	{

	if (Raptor)

	{

	// The scene spawns a new group when the first raptor of a group dies, before that death is
	// recorded.
	if (OurSceneController.RaptorDeadCount == 0)

	OurSceneController.NewSpawn();

	OurSceneController.RaptorDie();

	}

	if (Velociraptor)

	{

	if (OurSceneController.VelociraptorDeadCount == 0)

	OurSceneController.NewVelociraptorSpawn();

	OurSceneController.VelociraptorDie();

	}

	// A moving animal above 0.3 speed plays RunDie if it has one; otherwise it plays Die. Either
	// clip is what Update waits on to finish the death.
	if (AnimalOverallSpeed > 0.3f && AnimalCanRunDie)

	AnimalAnimation.CrossFade("RunDie");

	else AnimalAnimation.CrossFade("Die");

	AnimalIdle = true;

	AnimalDying = true;

	OurAnimalSFXController.OnDie();

	// Both movement paths are disabled so the corpse stays where it fell.
	if (AnimalNavMeshAgent.enabled)

	{

	AnimalNavMeshAgent.Stop(true);

	AnimalNavMeshAgent.enabled = false;

	}

	OurHeadLookController.NoLook = true;

	OurCharacterController.enabled = false;

	OurNormalCharacterMotor.enabled = false;

	// AlwaysAnimate keeps the death clip advancing even when the animal is off screen, so Update
	// can see it end.
	AnimalAnimation.cullingType = AnimationCullingType.AlwaysAnimate;

	OurDinoMainLoop.AwardCalc = OurDinoMainLoop.AwardCalc + XpAddValue;

	OurDinoMainLoop.ShotSomething();

	}

	else

	{

	// A non-lethal hit alerts every raptor or velociraptor under AnimalsObj. This animal runs if
	// it was idle and otherwise only plays a sound.
	if (Raptor) AnimalsObj.BroadcastMessage("MakeRaptorRun", SendMessageOptions.DontRequireReceiver);

	if (Velociraptor) AnimalsObj.BroadcastMessage("MakeVelociraptorRun", SendMessageOptions.DontRequireReceiver);

	if (AnimalIdle) MakeRun();

	else OurAnimalSFXController.OnDie();

	if (AnimalCanHurt)

	{

	AnimalAnimation.CrossFade("Hurt");

	AnimalHurt = true;

	OurHeadLookController.NoLook = true;

	// The agent is stopped so the hurt clip plays in place. The Hurt branch in Update resumes the
	// agent.
	if (AnimalNavMeshAgent.enabled)

	AnimalNavMeshAgent.Stop(true);

	}

	}

	}

	else if (Vector3.Distance(AnimalTransform.position, HitPoint)<NearMissDistance)

	{

	// This else belongs to the rigidbody test. A near miss is therefore handled only when the
	// animal is alive and the shot hit something else within NearMissDistance, default 25.
	if (Raptor || Velociraptor)

	{

	if (Raptor) AnimalsObj.BroadcastMessage("MakeRaptorRun", SendMessageOptions.DontRequireReceiver);

	if (Velociraptor) AnimalsObj.BroadcastMessage("MakeVelociraptorRun", SendMessageOptions.DontRequireReceiver);

	}

	else if (AnimalIdle) MakeRun();

	}

	}

	/// <summary>
	/// Returns movement to the character controller and motor, with the agent disabled and no
	/// longer driving the transform. It also clears chase and flee flags and rolls a new calm-down
	/// limit from 25 up to AnimalRecovery.
	/// </summary>
	public virtual void MakeIdle()

	{

	AnimalIdle = true;

	OurWanderingAICharacterController.AnimalIdle = true;

	AnimalNavMeshAgent.enabled = false;

	OurCharacterController.enabled = true;

	OurNormalCharacterMotor.enabled = true;

	AnimalNavMeshAgent.updateRotation = false;

	AnimalNavMeshAgent.updatePosition = false;

	OurHeadLookController.RangerLook = false;

	OurHeadLookController.NoLook = false;

	AnimalChaseRanger = false;

	AnimalRunAwayRanger = false;

	AnimalCalmDownTime = 0;

	AnimalCalmDownTimeMax = UnityEngine.Random.Range(25, AnimalRecovery);

	}

	/// <summary>
	/// Freezes every animal except the one whose AnimalUniqueNo equals AnimalKillNo. It sets clip
	/// speeds to 0 and stops the agent only when it has a path.
	/// </summary>
	public virtual void MakePause(int AnimalKillNo)

	{

	if (!AnimalOn) return;

	if (AnimalUniqueNo != AnimalKillNo)

	{

	AnimalPause = true;OurWanderingAICharacterController.AnimalPause = true;

	OurNormalCharacterMotor.AnimalPause = true;

	OurCharacterController.enabled = false;

	foreach (AnimationState AnimState in AnimalAnimation)

	{AnimState.speed = 0;}

	if (AnimalNavMeshAgent.enabled && AnimalNavMeshAgent.hasPath) AnimalNavMeshAgent.Stop(true);

	}

	}

	/// <summary>
	/// Unlike MakePause, this has no exemption, so every active animal resumes clip speed 1 and
	/// re-enables its controller.
	/// </summary>
	public virtual void UnPause()

	{

	if (!AnimalOn) return;

	foreach (AnimationState AnimState in AnimalAnimation)

	{AnimState.speed = 1f;}

	if (AnimalNavMeshAgent.enabled && AnimalNavMeshAgent.hasPath) AnimalNavMeshAgent.Resume();

	AnimalPause = false;OurWanderingAICharacterController.AnimalPause = false;

	OurNormalCharacterMotor.AnimalPause = false;

	OurCharacterController.enabled = true;

	}

	/// <summary>
	/// Reached through the MakeRaptorRun broadcast. Only idle, living, fully faded-in raptors
	/// within the camera's far clip plus 3 respond, with a run and a call-out.
	/// </summary>
	public virtual void MakeRaptorRun()

	{

	if (Raptor && !AnimalDead && !AnimalDying && !(AnimalFadeDead < 1)

	&& !(RangerDistance >= OurDinoMainLoop.OurCamera.farClipPlane + 3)

	&& AnimalIdle)

	{

	MakeRun();

	OurAnimalSFXController.OnCallOut();

	}

	}

	/// <summary>
	/// Velociraptor counterpart of MakeRaptorRun, with the same conditions.
	/// </summary>
	public virtual void MakeVelociraptorRun()

	{

	if (Velociraptor && !AnimalDead && !AnimalDying && !(AnimalFadeDead < 1)

	&& !(RangerDistance >= OurDinoMainLoop.OurCamera.farClipPlane + 3)

	&& AnimalIdle)

	{

	MakeRun();

	OurAnimalSFXController.OnCallOut();

	}

	}

	/// <summary>
	/// Does nothing unless the animal is idle, so repeated alerts cannot restart a chase.
	/// </summary>
	public virtual void MakeRun()

	{

	if (!AnimalIdle) return;

	AnimalIdle = false;

	OurWanderingAICharacterController.AnimalIdle = false;

	AnimalNavMeshAgent.enabled = true;

	AnimalNavMeshAgent.speed = AnimalRunSpeed;

	OurCharacterController.enabled = false;

	OurNormalCharacterMotor.enabled = false;

	AnimalNavMeshAgent.updateRotation = true;

	AnimalNavMeshAgent.updatePosition = true;

	OurHeadLookController.RangerLook = true;

	OurHeadLookController.NoLook = false;

	// Plays a call-out if allowed, otherwise a roar if allowed, otherwise the default sound.
	if (SfxCanCallOut) OurAnimalSFXController.OnCallOut();

	else if (SfxCanRoar) OurAnimalSFXController.OnRoar();

	else OurAnimalSFXController.OnDie();

	// Each else here pairs with the nearest if. An on-foot ranger who can run is tested against
	// AnimalScaredOfRanger. A jeep, or a ranger who cannot run, is tested against
	// AnimalScaredOfRangerJeep. A scared animal flees and any other chases.
	if (!OurAIHumanCharacterController.RangerInJeep && OurAIHumanCharacterController.RangerCanRun)

	if (AnimalScaredOfRanger) NewDest();

	else

	{

	AnimalNavMeshAgent.destination = Ranger.position;

	AnimalChaseRanger = true;

	}

	else

	if (AnimalScaredOfRangerJeep) NewDest();

	else

	{

	AnimalNavMeshAgent.destination = Ranger.position;

	AnimalChaseRanger = true;

	}

	if (AnimalChaseRanger)

	{

	AnimalChaseTime = 0;

	// Only a chase gets new timers. Chase length is 200 up to AnimalEndurance frames, so the
	// default 500 allows 200 to 499.
	AnimalChaseTimeMax = UnityEngine.Random.Range(200, AnimalEndurance);

	SafeAreaTime = 0;

	SafeAreaTimeMax = UnityEngine.Random.Range(150, 600);

	}

	RangerAttackDistance = UnityEngine.Random.Range(RangerAttackDistanceMin, RangerAttackDistanceMax);

	}

	/// <summary>
	/// Setting GameBegin makes the following Activate use NewSpawn instead of TooFarSpawn.
	/// </summary>
	public virtual void Restart()

	{

	GameBegin = true;

	Activate();

	}

	/// <summary>
	/// Resets an animal to a fresh idle state at a new position. It is called on restart and after
	/// a death fade completes.
	/// </summary>
	public virtual void Activate()

	{

	if (AnimalOn)

	{

	AnimalCodeObj.SetActive(true);

	TooFarCount = 0;

	AnimalIdle = true;

	AnimalHurt = false;

	AnimalAttack = false;

	AnimalChaseRanger = false;

	AnimalRunAwayRanger = false;

	AnimalRunLeap = false;

	AnimalDying = false;

	AnimalDead = false;

	AnimalHitCount = 0;

	AnimalChaseTime = 0;

	AnimalChaseTimeMax = 0;

	// Switches to the fade material at alpha 0 so Update fades the animal in over about 20 frames
	// before its AI runs.
	AnimalRenderer.material = AnimalFadeMaterial;

	AnimalFadeDead = 0;

	float DeadFade = AnimalFadeDead;

	Color FadeColor = AnimalFadeMaterial.color;

	FadeColor.a = DeadFade;

	AnimalFadeMaterial.color = FadeColor;

	AnimalShadowObj.SetActive(false);AnimalShadowRealObj.SetActive(false);AnimalRigidbody.WakeUp();

	RangerAttackDistance = UnityEngine.Random.Range(RangerAttackDistanceMin, RangerAttackDistanceMax);

	AnimalRenderer.enabled = true;

	MakeIdle();

	if (Raptor || Velociraptor)

	{

	// Raptors and velociraptors share a single scene spawn point and are lowered by
	// AnimalSpawnHeight.
	if (Velociraptor)

	AnimalTransform.position = OurSceneController.VelociraptorSpawnTransform.position;

	else

	AnimalTransform.position = OurSceneController.RaptorSpawnTransform.position;

	float distToGround = AnimalTransform.position.y-AnimalSpawnHeight;

	Vector3 NewGroundLoc = AnimalTransform.position;

	NewGroundLoc.y = distToGround;

	AnimalTransform.position = NewGroundLoc;

	}

	else if (GameBegin)

	NewSpawn();

	else TooFarSpawn();

	GameBegin = false;

	Vector3 AnimalNewPosition = AnimalTransform.position;

	// Small x and z jitter of up to 0.1 keeps animals placed at the same point from overlapping
	// exactly.
	AnimalNewPosition.x = AnimalTransform.position.x+UnityEngine.Random.Range(-0.1f, 0.1f);

	AnimalTransform.position = AnimalNewPosition;

	AnimalNewPosition = AnimalTransform.position;

	AnimalNewPosition.z = AnimalTransform.position.z+UnityEngine.Random.Range(-0.1f, 0.1f);

	AnimalTransform.position = AnimalNewPosition;

	AnimalTransform.position = AnimalNewPosition;

	angles = AnimalTransform.eulerAngles;//get initial euler

	x = angles.y;

	y = angles.x;

	// Keeps the existing pitch, adds a random yaw and zeroes roll.
	x += UnityEngine.Random.Range(0f, 360f);//change euler angles with random between 0 and 360

	AnimalTransform.rotation = Quaternion.Euler(y, x, 0);//set new rotation with euler angles

	AnimalWaterSplashStanding.SetActive(false);

	HighestVersion = true;

	AnimalAnimation.cullingType = AnimationCullingType.BasedOnRenderers;

	// Hides the body so Update's range check re-shows it on the next in-range frame, which also
	// resets the animal to idle there.
	if (AnimalObj.activeSelf)

	{

	AnimalBodyObj.SetActive(false);

	AnimalObj.SetActive(false);

	if (Velociraptor)

	{

	if (AnimalUniqueNo == 50) OurDinoMainLoop.VelIsTooFar[0] = true;

	if (AnimalUniqueNo == 51) OurDinoMainLoop.VelIsTooFar[1] = true;

	if (AnimalUniqueNo == 52) OurDinoMainLoop.VelIsTooFar[2] = true;

	if (AnimalUniqueNo == 53) OurDinoMainLoop.VelIsTooFar[3] = true;

	if (AnimalUniqueNo == 54) OurDinoMainLoop.VelIsTooFar[4] = true;

	}

	AnimalWaterSplashStanding.SetActive(false);

	if (HighestVersion) AnimalShadowRealObj.SetActive(false);

	else AnimalShadowObj.SetActive(false);

	}

	OurHeadLookController.NoLook = false;

	}

	else AnimalObj.SetActive(false);

	}

	/// <summary>
	/// Keeps drawing random spawn points until one lies between AnimalSpawnDistance and
	/// AnimalTooFarDistance from the ranger, 75 to 200 by default. At least one point must lie in
	/// that band for the loop to end.
	/// </summary>
	public virtual void NewSpawn()

	{

	AnimalTransform.position = SpawnTransform[UnityEngine.Random.Range(0, SpawnMax)].position;

	while (Vector3.Distance(Ranger.position, AnimalTransform.position)<AnimalSpawnDistance

	|| Vector3.Distance(Ranger.position, AnimalTransform.position)>AnimalTooFarDistance)

	AnimalTransform.position = SpawnTransform[UnityEngine.Random.Range(0, SpawnMax)].position;

	float distToGround = AnimalTransform.position.y-AnimalSpawnHeight;

	Vector3 NewGroundLoc = AnimalTransform.position;

	NewGroundLoc.y = distToGround;

	AnimalTransform.position = NewGroundLoc;

	}

	/// <summary>
	/// Same as NewSpawn, but the lower bound is AnimalInRangeDistance, so the animal reappears
	/// beyond the view range.
	/// </summary>
	public virtual void TooFarSpawn()

	{

	AnimalTransform.position = SpawnTransform[UnityEngine.Random.Range(0, SpawnMax)].position;

	while (Vector3.Distance(Ranger.position, AnimalTransform.position)<AnimalInRangeDistance

	|| Vector3.Distance(Ranger.position, AnimalTransform.position)>AnimalTooFarDistance)

	AnimalTransform.position = SpawnTransform[UnityEngine.Random.Range(0, SpawnMax)].position;

	float distToGround = AnimalTransform.position.y-AnimalSpawnHeight;

	Vector3 NewGroundLoc = AnimalTransform.position;

	NewGroundLoc.y = distToGround;

	AnimalTransform.position = NewGroundLoc;

	}

	/// <summary>
	/// Places a raptor or velociraptor at its shared spawn point with up to 0.5 of x and z jitter,
	/// a random yaw and the spawn-height drop.
	/// </summary>
	public virtual void RaptorTooFarSpawn()

	{

	if (Velociraptor)

	AnimalTransform.position = OurSceneController.VelociraptorSpawnTransform.position;

	else

	AnimalTransform.position = OurSceneController.RaptorSpawnTransform.position;

	Vector3 AnimalNewPosition = AnimalTransform.position;

	AnimalNewPosition.x = AnimalTransform.position.x+UnityEngine.Random.Range(-0.5f, 0.5f);

	AnimalTransform.position = AnimalNewPosition;

	AnimalNewPosition = AnimalTransform.position;

	AnimalNewPosition.z = AnimalTransform.position.z+UnityEngine.Random.Range(-0.5f, 0.5f);

	AnimalTransform.position = AnimalNewPosition;

	AnimalTransform.position = AnimalNewPosition;

	angles = AnimalTransform.eulerAngles;//get initial euler

	x = angles.y;

	y = angles.x;

	x += UnityEngine.Random.Range(0f, 360f);//change euler angles with random between 0 and 360

	AnimalTransform.rotation = Quaternion.Euler(y, x, 0);//set new rotation with euler angles

	AnimalWaterSplashStanding.SetActive(false);

	float distToGround = AnimalTransform.position.y-AnimalSpawnHeight;

	Vector3 NewGroundLoc = AnimalTransform.position;

	NewGroundLoc.y = distToGround;

	AnimalTransform.position = NewGroundLoc;

	}

	/// <summary>
	/// Starts fleeing toward a random spawn point at least 10 units from the animal. The flee timer
	/// is reset so Update's 150-frame limit starts fresh.
	/// </summary>
	public virtual void NewDest()

	{

	AnimalRunAwayRanger = true;

	AnimalRunAwayTime = 0;

	AnimalNavNearDistance = UnityEngine.Random.Range(0f, 10f);

	NavDestination = SpawnTransform[UnityEngine.Random.Range(0, SpawnMax)].position;

	while (Vector3.Distance(NavDestination, AnimalTransform.position)<10)

	NavDestination = SpawnTransform[UnityEngine.Random.Range(0, SpawnMax)].position;

	AnimalNavMeshAgent.SetDestination(NavDestination);

	}

	/// <summary>
	/// Hides the animal's mesh and both shadow objects without changing its AI state.
	/// </summary>
	public virtual void StopRender()

	{

	AnimalRenderer.enabled = false;

	AnimalShadowRealObj.SetActive(false);

	AnimalShadowObj.SetActive(false);

	}

	/// <summary>
	/// Only the renderer is re-enabled; the shadow objects are left as they are.
	/// </summary>
	public virtual void StartRender()

	{

	AnimalRenderer.enabled = true;

	}

	public virtual void Main()

	{

	}

}
