/*
 * Sends the creature's NavMeshAgent once, at Start, toward the position of the SnakeDestination
 * transform, and otherwise only holds inspector-set configuration and state. LateUpdate and Main
 * have empty bodies, and nothing in the class reads its other fields.
 */
using UnityEngine;

using System;

[Serializable]
public class AIPythonCharacterController : MonoBehaviour
{
	public bool AnimalOn = true;
    public bool AnimalPause = false;
    public bool GameBegin = true;
    public int AnimalNo;
    public int AnimalUniqueNo;
    public int AnimalWaterNo;
    public int AnimalTypeNo;
	
	public bool Safari = false;
    public bool Dinosaur = false;
    public bool IceAge = false;
	
	public int SpawnMax;
    /// <summary>
    /// Fixed capacity of 70 spawn points, with SpawnMax giving how many are used.
    /// </summary>
    public Transform[] SpawnTransform = new Transform[70];
	
	public bool SfxCanCallOut = false;
	public bool SfxCanRoar = false;

    private Transform Ranger;
    public float RangerDistance;
    public float RangerOverallSpeed;
    public bool RangerDead = false;
	public bool RangerReady = false;
	
	public float RangerAttackDistance;
	/// <summary>
	/// Bounds for RangerAttackDistance; no code in this class picks a value between them.
	/// </summary>
	public float RangerAttackDistanceMin = 35;
	public float RangerAttackDistanceMax = 50;

    
	public bool Raptor = false; //Raptors
    public bool Velociraptor = false; // Velociraptor
    	
    public float AnimalOverallSpeed;
    public int AnimalEndurance = 500;
    public int AnimalRecovery = 500;
    
    public GameObject AnimalCodeObj;
    
    public GameObject AnimalObj;
    public GameObject AnimalBodyObj;
    public Transform AnimalTransform;
    
	public int TooFarCount = 0;

    /// <summary>
    /// Default thresholds of 200, 75 and 70 units, all editable in the inspector.
    /// </summary>
    public float AnimalTooFarDistance = 200;
    public float AnimalSpawnDistance = 75;
    public float AnimalInRangeDistance = 70;
    public float AnimalWalkSpeed = 1;
    public float AnimalRunSpeed = 5.2f;
    public float AnimalAttackDistance = 6;
	public int AnimalRunAwayTime;

	public float AnimalNavNearDistance;


    public float AnimalFadeDead = 0;
	

    public bool AnimalIdle = true;
    public bool AnimalStandIdle = false;
    public bool AnimalChaseRanger = false;
    public bool AnimalRunAwayRanger = false;
	
	public bool AnimalCanRunLeap = false;
	public bool AnimalRunLeap = false;
	
	
	public bool AnimalAttack = false;
	public bool AnimalJumpAttack = false;
	/// <summary>
	/// Defaults of 0.5 and 2.5, which the class itself never uses.
	/// </summary>
	public float AnimalAttackMidSlow = 0.5f;
	public float AnimalAttackEndStop = 2.5f;
	
	public float AnimalKillDistance = 1.5f;
    public bool AnimalCanKill = true;

    public bool AnimalDying = false;
    public bool AnimalDead = false;
    
 	public bool AnimalScaredOfRanger = false;
	public bool AnimalScaredOfRangerJeep = false;
	public bool AnimalCanRunDie = false;
	public bool AnimalCanHurt = false;
	public bool AnimalHurt = false;

    public bool AnimalDetectsMoveOnly = false;
	   
    public int AnimalChaseTime = 0;
    public int AnimalChaseTimeMax = 0;
    public int AnimalCalmDownTime = 0;
    public int AnimalCalmDownTimeMax = 0;

    public int AnimalAttackCount = 0;
    public Transform AnimalAttackTransform;
    public Animation AnimalAnimation;
    public Material AnimalMaterial;
    public Material AnimalFadeMaterial;
    public Renderer AnimalRenderer;
	
    public GameObject AnimalShadowObj;
    public GameObject AnimalShadowRealObj;




    public RaycastHit WaterRayHitSomething;
    public RaycastHit OurRayHit;
    

    public CharacterController OurHumanCharacterController;
    
    
    public LegAnimator OurLegAnimator;
    
    public NavMeshAgent AnimalNavMeshAgent;
    public NavMeshAgent JeepRangerNavMeshAgent;
    public GameObject AnimalsObj;

    public Collider AnimalCollider;
    
    public Transform AnimalColTrans;
    public GameObject AnimalColObj;
    public Rigidbody AnimalRigidbody;
    
    public bool AnimalHasTail = false;
    public Transform AnimalTailColTrans;
    public Rigidbody AnimalTailRigidbody;
    public float TailHitDistance;
	        
    public float AnimalSpawnHeight = 0;
    
    public float XpAddValue;
    public int AnimalAttackDamage;
    
    public int AnimalHitCount = 0;
    /// <summary>
    /// Defaults to 3 hits; nothing in this class compares AnimalHitCount against it.
    /// </summary>
    public int AnimalHitCountDie = 3;

    public int WaterCheckCount = 0;
    

    public float NearMissDistance = 25;

	public GameObject HitParticles;
	
    
	private Vector3 angles = Vector3.zero;
	private float x = 0;
	private float y = 0;
	private float z = 0;
	
	/// <summary>
	/// Holds the destination copied in Start.
	/// </summary>
	private Vector3 NavDestination;
	
	private bool HighestVersion = false;
    
    private int IdleCount = 0;
    private int IdleCountMax;
    private int rndIntNo = 0;

    private int iLoop;


    public DinosaurMainLoop OurDinoMainLoop;
    public SceneController OurSceneController;
    public AIHumanCharacterControllerJS OurAIHumanCharacterController;
    


    
    
    
    /// <summary>
    /// Each Ray transform has a matching transform of the same name without Ray below; nothing in
    /// this class reads either set.
    /// </summary>
    public Transform SnakeDestination;
    public Transform SankeBone6Ray;
    public Transform SankeBone5Ray;
    public Transform SankeBone3Ray;
    public Transform SankeBone2Ray;
    public Transform SankeBone1Ray;
    public Transform SankeHeadRay;
    
    public Transform SankeBone6;
    public Transform SankeBone5;
    public Transform SankeBone3;
    public Transform SankeBone2;
    public Transform SankeBone1;
    public Transform SankeHead;
	public float HitDist;
	
	


    /// <summary>
    /// The destination is copied once, so moving SnakeDestination later does not redirect the
    /// agent; nothing in this class calls SetDestination again.
    /// </summary>
    public void Start()
    {
        
        NavDestination = SnakeDestination.position;
        AnimalNavMeshAgent.SetDestination(NavDestination);
    }
    

    /// <summary>
    /// Unity still calls this empty method every frame because it is declared.
    /// </summary>
    public void LateUpdate()
    {
    }
    
   
    /// <summary>
    /// Main is not a Unity message, so only an explicit call would run this empty body.
    /// </summary>
    public void Main()
    {
        
    }
    

}
