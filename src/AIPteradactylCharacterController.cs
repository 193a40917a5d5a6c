/*
 * Runs one flying creature each frame: it flaps or glides forward, swoops at the ranger when near,
 * calls the ranger's death handler on contact, and dies from one gun hit, a nearby gas canister or
 * a proximity mine. Update does nothing unless AnimalOn is set and AnimalPause is clear. It then
 * moves through phases keyed by PterdactylDying, PterdactylDead and PterdactylFadeDead: fade-in
 * after Activate, live flight, a dying wait for the body to settle, and a fade-out that ends by
 * calling Activate to respawn. Die hands the body to the ragdoll instantiator and adds score
 * through the main loop. OnFire, MakePause, UnPause and the mine and gas toggles are driven from
 * other objects.
 */
using UnityEngine;

using System;

[Serializable]
public class AIPteradactylCharacterController : MonoBehaviour
{
	/// <summary>
	/// Set by UpdateOn from the main loop's unlock table; while false Update returns at once and
	/// Activate hides the creature instead of spawning it.
	/// </summary>
	public bool AnimalOn = false;
    /// <summary>
    /// Set by MakePause and cleared by UnPause; while set Update returns before any movement.
    /// </summary>
    public bool AnimalPause = false;
    /// <summary>
    /// Restart sets this and Activate clears it once a spawn point has been chosen.
    /// </summary>
    public bool GameBegin = true;
    public bool ShadowsOn = false;
    public bool SafariJeepGame = false;
    public int AnimalNo;
    public int AnimalUniqueNo;
    /// <summary>
    /// Index into OurDinoMainLoop.AnimalsUnlocked, checked by UpdateOn.
    /// </summary>
    public int AnimalShopNo;
    /// <summary>
    /// Sent to the main loop's StatsSetUp when the body settles in a safari jeep game.
    /// </summary>
    public int AnimalTypeNo;
    public int rndNo;
    public float distanceToGround;
    /// <summary>
    /// Reused within one Update: first the ranger distance, then the gas canister distance, then
    /// the ranger distance again from the recompute before the swoop checks.
    /// </summary>
    public float AnimalDistance;
    /// <summary>
    /// Update stores the distance to the proximity mine being checked here, not the distance to the
    /// ranger.
    /// </summary>
    public float RangerDistance;

    public bool HighestVersion = false;

    /// <summary>
    /// Shared hit result for the terrain clamp in Update and the ground probe in Die.
    /// </summary>
    public RaycastHit RayHitSomething;
    public bool RangerDead = false;
    
    private Transform Ranger;
    public GameObject HitParticles;
    public LayerMask TerrainLayerMask;

	
	public int SpawnMax;
    /// <summary>
    /// Fixed capacity of 70, so Awake's copy throws if the scene controller's DinoSpawnMax exceeds
    /// 70.
    /// </summary>
    public Transform[] SpawnTransform = new Transform[70];

	/// <summary>
	/// Scratch values for rebuilding rotations: x takes the yaw and y the pitch from eulerAngles.
	/// </summary>
	private Vector3 angles = Vector3.zero;
	private float x = 0;
	private float y = 0;
	private float z = 0;
	
	/// <summary>
	/// Opaque material swapped in once the fade-in alpha reaches 1.
	/// </summary>
	public Material PterdactylMaterial;
    /// <summary>
    /// Its alpha is written directly on this material object during fade-in, from 0 up to 1.
    /// </summary>
    public Material FadePterdactylMaterial;
    /// <summary>
    /// Put on the ragdoll renderer when the body settles, then faded from alpha 1 down to 0.
    /// </summary>
    public Material FadeRagPterdactylMat;
    /// <summary>
    /// Looked up by name in Die after the ragdoll is created.
    /// </summary>
    public GameObject PterRagObj;
    public AnimationState PterdactylAniState;
    public Transform PterdactylShadowTrans;
    public GameObject PterdactylShadowObj;
    /// <summary>
    /// Used instead of PterdactylShadowObj when HighestVersion is set.
    /// </summary>
    public GameObject PterdactylShadowRealObj;
    
    public GameObject AnimalCodeObj;
    public GameObject PterdactylObj;
    public GameObject PterdactylBodyObj;
    public Rigidbody PterdactylRigidbody;
    public Animation PterdactylAnimation;
    public Renderer PterdactylRenderer;
    public Renderer PterdactylRagRenderer;
    public Transform Pterdactyl;
    /// <summary>
    /// Aim point that is lerped toward the ranger each swooping frame; PterdactylLookAt is turned
    /// toward it to get the flight pitch and yaw.
    /// </summary>
    public Transform PterdactylFaceJeep;
    public Transform PterdactylLookAt;
    public Transform PterdactylColTrans;
    public GameObject PterdactylColObj;
    
    public bool PterdactylDying = false;
    public bool PterdactylDead = false;
	/// <summary>
	/// Fade alpha from 0 to 1; live flight only runs at 1 or above. Fading in adds 0.05 per frame
	/// (about 20 frames) and fading out subtracts 0.01 per frame (about 100 frames).
	/// </summary>
	public float PterdactylFadeDead = 0;
	/// <summary>
	/// Distance moved along the creature's forward axis each frame; no deltaTime is applied.
	/// </summary>
	public float PterdactylSpeed = 0.0f;
	
	/// <summary>
	/// OnFire calls Die once this reaches 1, so a single hit kills.
	/// </summary>
	public int PterdactylHitCount = 0;
	
    /// <summary>
    /// Added to the main loop's AwardCalc in Die.
    /// </summary>
    public float XpAddValue;
   
    /// <summary>
    /// Lerp factor for the aim point: 0.125 normally, 0.04 within 8 units of the ranger.
    /// </summary>
    public float PterdactylAttackFocus = 0;
    public float PterdactylAttackDist;
    
    public bool PterdactylFlap = false;
    public bool PterdactylGlide = false;
    public bool PterdactylAttack = false;
    public bool PterdactylSwoop = false;
    
    public bool PterdactylFlyLeft = false;
    public bool PterdactylFlyRight = false;
    public float PterdactylTurnAm = 0;
    public bool PterdactylFlUp = false;
    public bool PterdactylFlyDown = false;
    public float PterdactylHeightAm = 0;

    /// <summary>
    /// Awake sets these three to 0.4, 0.3 and 0.15, overwriting any inspector values.
    /// </summary>
    public float PterdactylFlySpeed;
    public float PterdactylSwoopSpeed;
    public float PterdactylGlideSpeed;
    
    /// <summary>
    /// Die sets this to the ground distance divided by 50; for example, 25 units above terrain
    /// gives 0.5.
    /// </summary>
    public float PterdactylDieFallSpeed = 0;
    
    public int PterdactylIdleCount = 0;
      
    public GameObject MineExposion;
    /// <summary>
    /// Four mine slots shared by index with the ranger's controller; Update checks indexes 1 to 3.
    /// </summary>
    public GameObject[] ProxMineObj = new GameObject[4];
    public bool[] ProxMineActive = new bool[4];
    public int ProxActiveNo;
	public Transform[] ProxMineTrams = new Transform[4];
	
	public bool GasCanisterOn = false;
    public Transform GasCanister;
    /// <summary>
    /// Activate resets this to 100; it drops 2.5 per frame within 5 units of the canister, so about
    /// 40 frames of exposure lead to Die.
    /// </summary>
    public float GasHealth;

    private int rndIntNo = 0;

    private int iLoop;

    public AudioSource PterdactylScreamSound;

    public DinosaurMainLoop OurDinoMainLoop;
    public GameObject AnimalsObj;
    public SceneController OurSceneController;
    public GunAimer OurGunAimer;
    public AIHumanCharacterControllerJS OurAIHumanCharacterController;
    public RagdollInstantiator OurRagdollInstantiator;
    /// <summary>
    /// Turns the creature on only when its shop slot is unlocked and hides it otherwise; the spawn
    /// itself happens in Activate.
    /// </summary>
    public void UpdateOn()
    {
        if (OurDinoMainLoop.AnimalsUnlocked[AnimalShopNo])
        {
            AnimalOn = true;
        }
        else
        {
            AnimalsOff();
        }
    }
    
    public void AnimalsOff()
    {
        AnimalOn = false;
        PterdactylObj.SetActive(false);
    }
    
    public void TurnGasOn()
    {
        GasCanisterOn = true;
    }
    
    public void TurnGasOff()
    {
        GasCanisterOn = false;
    }
    
    /// <summary>
    /// MineNo must be 0 to 3 to fit the four-slot arrays.
    /// </summary>
    public void TurnMineOn(int MineNo)
    {
        ProxMineActive[MineNo] = true;
    }
    
    public void TurnMineOff(int MineNo)
    {
        ProxMineActive[MineNo] = false;
    }
	
	
	/// <summary>
	/// Caches quality flags, the ranger transform and the spawn points from the scene and human
	/// controllers, so those references must already be assigned when Awake runs.
	/// </summary>
	public void Awake()
	{
	    HighestVersion = OurSceneController.HighestVersion;
       ShadowsOn = OurSceneController.ShadowsOn;
        Ranger = OurAIHumanCharacterController.HumanTransform;
       
         SpawnMax = OurSceneController.DinoSpawnMax;
        for (iLoop = 0; iLoop < SpawnMax; iLoop++)
        {
            SpawnTransform[iLoop] = OurSceneController.DinoSpawnTransform[iLoop];
        }
        
		PterdactylFlySpeed = 0.4f;
	    PterdactylSwoopSpeed = 0.3f;
	    PterdactylGlideSpeed = 0.15f;
	}

    public void Update()
    {
        if (!AnimalOn)
        {
            return;
        }
       
        if (AnimalPause)
        {
            return;
        }

        // Shadows are shown only within 60 units of the ranger, once the creature is fully faded
        // in and alive; beyond 60 the active shadow object is hidden.
        AnimalDistance = Vector3.Distance(Pterdactyl.position, Ranger.position);

        if (AnimalDistance < 60 && AnimalOn)
        {
            if (!PterdactylDead && !PterdactylDying && PterdactylFadeDead >= 1)
            {
                if (ShadowsOn)
                {
                    if (HighestVersion)
                    {
                       PterdactylShadowRealObj.SetActive(true);
                    }
                    else
                    {
                        PterdactylShadowObj.SetActive(true);
                    }
                }
            }
        }
        else
        {
            if (HighestVersion)
            {
                PterdactylShadowRealObj.SetActive(false);
            }
            else
            {
                PterdactylShadowObj.SetActive(false);
            }
        }

        // Live flight is skipped while fading in, dying or dead; the fade-in block further down
        // moves the creature during its fade-in.
        if (!PterdactylDead && !PterdactylDying && PterdactylFadeDead >= 1)
        {
            if (PterdactylFlap || PterdactylGlide || PterdactylSwoop || PterdactylAttack)
            {
                if (GasCanisterOn)
                {
                    // Gas is checked first, so a canister death returns before any mine or swoop
                    // logic runs this frame.
                    AnimalDistance = Vector3.Distance(Pterdactyl.position, GasCanister.position);

                    if (AnimalDistance < 5)
                    {
                        GasHealth -= 2.5f;
                    }

                    if (GasHealth <= 0)
                    {
                        Die();
                        return;
                    }
                }
                
                
                
                // On a triggered mine, the explosion is spawned, the mine hidden and cleared in
                // every animal through the broadcast and in the ranger's controller, and Die is
                // called; the return skips the rest of the frame.
                for (iLoop = 1; iLoop < 4; iLoop++)
                {
                   if (ProxMineActive[iLoop] == true)
                   {
                       RangerDistance = Vector3.Distance(Pterdactyl.position, ProxMineTrams[iLoop].position);
                 
                        if (RangerDistance < 6)
                        {
                            GameObject ourMineObj2 = (GameObject) Instantiate(MineExposion, ProxMineTrams[iLoop].position, ProxMineTrams[iLoop].rotation);
                            ProxMineObj[iLoop].SetActive(false);
                            AnimalsObj.BroadcastMessage("TurnMineOff", iLoop, SendMessageOptions.DontRequireReceiver);
                            OurAIHumanCharacterController.ProxMineActive[iLoop] = false;
                            Die();
                            return;
                        }
                    }
                }
                
                
                AnimalDistance = Vector3.Distance(Pterdactyl.position, Ranger.position);
                RangerDead = OurAIHumanCharacterController.RangerDead;
                
                if (!RangerDead)
                {
                    // While the ranger is dead the creature stays in place, but the rest of the
                    // frame still runs.
                    Pterdactyl.position += Pterdactyl.TransformDirection(Vector3.forward * PterdactylSpeed);
                }
               
               
               // Outside x 50 to 555 or z -500 to 50 the yaw grows 0.5 degrees per frame with roll
               // zeroed until the creature is back inside; a full reversal of 180 degrees takes
               // 360 frames.
               if (Pterdactyl.position.z < -500 || Pterdactyl.position.z > 50 || Pterdactyl.position.x < 50 || Pterdactyl.position.x > 555)
                {
                    angles = Pterdactyl.eulerAngles;
                    x = angles.y;
                    y = angles.x;
                    x += 0.5f;
                    Pterdactyl.rotation = Quaternion.Euler(y, x, 0);
                }
              
               
                    // About one frame in 500 swaps between flapping and gliding, each with its own
                    // speed; this never happens mid-swoop.
                    rndNo = UnityEngine.Random.Range(0, 500);
                    if (rndNo == 75 && !PterdactylSwoop == true)
                    {
                        if (PterdactylFlap == true)
                        {
                            PterdactylAnimation.CrossFade("PteradactylGlide");
                            PterdactylSpeed = PterdactylGlideSpeed;

                            PterdactylFlap = false;
                            PterdactylGlide = true;

                        }
                        else
                        {
                            PterdactylAnimation.CrossFade("PteradactylFlap");
                            PterdactylSpeed = PterdactylFlySpeed;

                            PterdactylFlap = true;
                            PterdactylGlide = false;
                        }
                    }
                


                // Starts a swoop within 75 units of a living ranger. The aim point is reset to the
                // current look-at position so the lerp starts from where the creature already
                // faces.
                if (AnimalDistance < 75 && PterdactylSwoop == false && PterdactylAttack == false && RangerDead == false)
                {

                    PterdactylAnimation.CrossFade("PteradactylFlap");
                    
                    PterdactylAttackFocus = 0.125f;
                    	
                    PterdactylSwoop = true;
                    PterdactylSpeed = PterdactylSwoopSpeed;
                    PterdactylFlap = false;
                    
                    PterdactylFaceJeep.position = PterdactylLookAt.position;
                    
                    PterdactylScreamSound.Play();
                    
         
                }
                else if( AnimalDistance > 95)
                {
                    if (Pterdactyl.position.y < 39)
                    {
                        Vector3 risePos = Pterdactyl.position;
                        risePos.y = risePos.y + 1;
                        Pterdactyl.position = risePos;
                        angles = Pterdactyl.eulerAngles;
                        x = angles.y;
                        y = angles.x;
                        Pterdactyl.rotation = Quaternion.Euler(0, x, 0);
                        if (!PterdactylAnimation.IsPlaying("PteradactylFlap"))
                        {
                            PterdactylAnimation.CrossFade("PteradactylFlap");
                        }
                        PterdactylAttack = false;
                        PterdactylSwoop = false;
                        PterdactylFlap = true;
                    }
                }

            }
			
		

            

            if (PterdactylSwoop == true)
            {

                // Within 5 units the swoop becomes an attack with a random speed between 0.075 and
                // 0.25.
                if (Vector3.Distance(Pterdactyl.position, Ranger.position) < 5 && RangerDead == false &&
                     PterdactylAttack == false)
                {

                    PterdactylAttack = true;
                    PterdactylAnimation.CrossFade("PteradactylAttack");
                    PterdactylScreamSound.Play();

                    rndNo = UnityEngine.Random.Range(0, 400);

                    if (rndNo == 75 && PterdactylScreamSound.isPlaying == false)
                    {
                        PterdactylScreamSound.Play();
                    }

                    PterdactylSpeed = UnityEngine.Random.Range(0.075f, 0.25f);

                    
                }

                if (PterdactylAttack == true)
                {
                    // During an attack, about one frame in 125 picks a new speed between 0.15 and
                    // 0.3.
                    rndNo = UnityEngine.Random.Range(0, 125);
                   
                    if(rndNo == 55)
                    {
                    PterdactylSpeed = UnityEngine.Random.Range(0.15f, 0.3f);
                    }
                    
                    
                    rndNo = UnityEngine.Random.Range(0, 400);

                    if (rndNo == 75 && PterdactylScreamSound.isPlaying == false)
                    {
                        PterdactylScreamSound.Play();
                    }

                    // Contact at under 1.85 units stops the creature and calls the ranger
                    // controller's death handler.
                    if (Vector3.Distance(Pterdactyl.position, Ranger.position) < 1.85f && RangerDead == false )
                    {
                        PterdactylSpeed = 0;
                        OurAIHumanCharacterController.OnDie();
                    }
                }
                else
                {
                    // Before the attack begins the swoop sinks 0.01 units per frame on top of its
                    // forward motion.
                    Vector3 sinkPos = Pterdactyl.position;
                    sinkPos.y = sinkPos.y - 0.01f;
                    Pterdactyl.position = sinkPos;
                }

                if (RangerDead == false)
                {

                    // AnimalDistance here is the ranger distance recomputed earlier in the frame.
                    // At 0.125 the aim point closes an eighth of its gap to the ranger each frame;
                    // at 0.04 it turns more slowly.
                    if (AnimalDistance < 8)
                    {
                        PterdactylAttackFocus = 0.04f;
                    }
                    else
                    {
                        PterdactylAttackFocus = 0.125f;
                    }
                    
                    PterdactylFaceJeep.position = Vector3.Lerp(PterdactylFaceJeep.position, Ranger.position, PterdactylAttackFocus);
                    
                    
                    PterdactylLookAt.LookAt(PterdactylFaceJeep);
                    // Takes pitch and yaw from the helper and zeroes roll.
                    Pterdactyl.rotation = Quaternion.Euler(PterdactylLookAt.eulerAngles.x, PterdactylLookAt.eulerAngles.y, 0);


                    
                }

            }
            
            
            
            
		// Keeps the creature 1.4 units above terrain. For example, a hit at 0.6 gives -0.8, and
		// translating by the negated value lifts it by 0.8.
		if(Physics.Raycast(Pterdactyl.position, -Vector3.up, out RayHitSomething, 1.4f, TerrainLayerMask ) )
			{
				  distanceToGround = RayHitSomething.distance - 1.4f;
				  Pterdactyl.Translate(-Vector3.up * distanceToGround, Space.World);
			}


        }
		
		// Dying lasts until the rigidbody's speed falls below 0.5 (25/50). The body is then marked
		// dead, the shadows are hidden, and the ragdoll renderer gets the fade material at full
		// alpha.
		if(PterdactylDead == false && PterdactylDying == true)
        {
		    if (PterdactylRigidbody.velocity.magnitude < (float) 25/(float) 50)
		    {
                if (SafariJeepGame == true)
                {
                    OurDinoMainLoop.SendMessage("StatsSetUp", AnimalTypeNo);
                }
                PterdactylDead = true;
                PterdactylDying = false;
                PterdactylShadowObj.SetActive(false);
                PterdactylShadowRealObj.SetActive(false);

                
            
                PterdactylRagRenderer.material = FadeRagPterdactylMat;
                PterdactylFadeDead = 1;
                Color ragColor = FadeRagPterdactylMat.color;
                ragColor.a = PterdactylFadeDead;
                FadeRagPterdactylMat.color = ragColor;
               
                
            }
        }
		
		// Fades the ragdoll 0.01 per frame while its renderer is enabled. Once alpha reaches 0,
		// Activate respawns the creature.
		if(PterdactylDead == true && PterdactylRagRenderer.enabled == true )
        {
        
               
                if (PterdactylFadeDead > 0)
                {
                    PterdactylFadeDead -= 0.01f;
                }
                
                
                Color ragFadeColor = FadeRagPterdactylMat.color;
                ragFadeColor.a = PterdactylFadeDead;
                FadeRagPterdactylMat.color = ragFadeColor;
               
                if (FadeRagPterdactylMat.color.a <= 0)
                {
                    Activate();
                }
        }

        // Fade-in phase after Activate: moves forward at the current speed and raises alpha 0.05
        // per frame until the opaque material can be swapped back in.
        if (PterdactylDead == false && PterdactylDying == false && PterdactylFadeDead < 1)
        {
            Pterdactyl.position += Pterdactyl.TransformDirection( Vector3.forward * PterdactylSpeed);
            
            if (PterdactylFadeDead < 1)
            {
                PterdactylFadeDead += 0.05f;
            }

            Color fadeInColor = FadePterdactylMaterial.color;
            fadeInColor.a = PterdactylFadeDead;
            FadePterdactylMaterial.color = fadeInColor;

            if (FadePterdactylMaterial.color.a >= 1)
            {
                PterdactylRenderer.material = PterdactylMaterial;
            }
        }

    }
    

    
    /// <summary>
    /// Order matters: the bone reward is placed at the creature before BoneReward runs, and the
    /// ragdoll instantiator must create "PterRagBody" before the name lookup, or GameObject.Find
    /// returns null and GetComponent throws.
    /// </summary>
    public void Die()
    {
        OurAIHumanCharacterController.BoneStartTransform.position = Pterdactyl.position;
    
     	OurAIHumanCharacterController.BoneReward();
	
		OurRagdollInstantiator.Die();
					
	    PterRagObj = GameObject.Find("PterRagBody");
        PterdactylRagRenderer = PterRagObj.GetComponent<Renderer>();
		
		    if (SafariJeepGame == true)
        {
		       // Pauses every other animal; MakePause skips the one whose number matches
		       // AnimalUniqueNo.
		       AnimalsObj.BroadcastMessage("MakePause", AnimalUniqueNo, SendMessageOptions.DontRequireReceiver);
        }
        
		       // Probes up to 50 units down for the fall speed; if nothing is hit, the previous
		       // value is kept.
		       if (Physics.Raycast(Pterdactyl.position, -Vector3.up, out RayHitSomething, 50, TerrainLayerMask))
                {
                    PterdactylDieFallSpeed = RayHitSomething.distance / (float) 50 ;
                }
                


        // Setting Dying stops live flight from the next frame and starts the settle check in
        // Update.
        PterdactylDying = true;
        
        
        
      
		OurDinoMainLoop.AwardCalc = OurDinoMainLoop.AwardCalc + XpAddValue;
		OurDinoMainLoop.ShotSomething();
		
    }
    
    
    /// <summary>
    /// Reacts only when alive, when the main loop has not already marked the bullet as hitting
    /// something, and when the gun aimer's current hit is this creature's rigidbody.
    /// </summary>
    public void OnFire(Vector3 HitPoint)
    {
        if (PterdactylDead == false && PterdactylDying == false && OurDinoMainLoop.BulletHitSomething == false )
        {
            if(OurGunAimer.RayHitSomething.rigidbody == PterdactylRigidbody )
            {
                GameObject ourHitParticles = (GameObject)Instantiate(HitParticles, HitPoint, OurGunAimer.RayHitSomething.transform.rotation);
                
                // Parenting the particles to the collider makes them move with the creature.
                ourHitParticles.transform.parent = PterdactylColTrans.transform;
                PterdactylScreamSound.Play();
                
                PterdactylHitCount++;
    
                if (PterdactylHitCount >= 1)
                {
                    Die(); 
                }

			}
        }
    
    }
    
    /// <summary>
    /// Freezes every animation clip by setting its speed to 0 and stops Update until UnPause is
    /// called.
    /// </summary>
    public void MakePause(int AnimalKillNo)
    {
        if (AnimalUniqueNo != AnimalKillNo)
        {
         AnimalPause = true;
         foreach (AnimationState PterdactylAniState  in  PterdactylAnimation) 
            {
                PterdactylAniState.speed =0;
            }
        }
    }
    
    /// <summary>
    /// Restores every clip to speed 1, whatever speed it had before the pause.
    /// </summary>
    public void UnPause()
    {
            
         foreach (AnimationState PterdactylAniState  in  PterdactylAnimation) 
            {
                PterdactylAniState.speed =1f;
            }

        AnimalPause = false;
        
    }
    
     /// <summary>
     /// StartRender only re-enables the mesh; the shadows come back through Update's distance
     /// check.
     /// </summary>
     public void StopRender()
    {
        PterdactylRenderer.enabled = false;
        PterdactylShadowRealObj.SetActive(false);
        PterdactylShadowObj.SetActive(false);
    }
    
     public void StartRender()
    {
         PterdactylRenderer.enabled = true;
    }
    
    public void Restart()
    {
        GameBegin = true;
        Activate();
    }
    
    
    
    /// <summary>
    /// Resets all flight and death state and restarts the fade from alpha 0. It clears the previous
    /// ragdoll, then places the creature at a random spawn point at least 175 units from the
    /// ranger, jittered by up to 2 units in x and z, at height 39 with a random yaw.
    /// </summary>
    public void Activate()
    {
        
        if (AnimalOn == true)
        {
        
        HighestVersion = OurSceneController.HighestVersion;
       ShadowsOn = OurSceneController.ShadowsOn;
        Ranger = OurAIHumanCharacterController.HumanTransform;
         AnimalCodeObj.SetActive(true);
        
        PterdactylFlap = false;
    PterdactylGlide = false;
    PterdactylAttack = false;
    PterdactylSwoop = false;
    
    PterdactylFlyLeft = false;
    PterdactylFlyRight = false;
    PterdactylTurnAm = 0;
    PterdactylFlUp = false;
    PterdactylFlyDown = false;
    PterdactylHeightAm = 0;
    
    	PterdactylDying = false;
    PterdactylDead = false;
    PterdactylHitCount = 0;
    GasHealth = 100;
    PterdactylRenderer.material = FadePterdactylMaterial;
    PterdactylFadeDead = 0;
    Color fadeColor = FadePterdactylMaterial.color;
    fadeColor.a = PterdactylFadeDead;
    FadePterdactylMaterial.color = fadeColor;
    PterdactylObj.SetActive(true);
    PterdactylColObj.SetActive(true);
    PterdactylBodyObj.SetActive(true);
	OurRagdollInstantiator.DestroyDie();
   
	     PterdactylRenderer.enabled = true;
    PterdactylShadowObj.SetActive(false);
    PterdactylShadowRealObj.SetActive(false);
	    PterdactylSpeed = PterdactylFlySpeed;
	    
	    PterdactylAnimation.Play("PteradactylFlap");
	    PterdactylFlap = true;


        // Integer Random.Range excludes its upper bound, so indexes run from 0 to SpawnMax - 1,
        // and SpawnMax must be above 0.
        Pterdactyl.position = SpawnTransform[UnityEngine.Random.Range(0, SpawnMax)].position;
        
        // Redraws spawn points until one lies at least 175 units from the ranger.
        while (Vector3.Distance(Ranger.position, Pterdactyl.position) < 175)
        {
            Pterdactyl.position = SpawnTransform[UnityEngine.Random.Range(0, SpawnMax)].position;
        }
        GameBegin = false;
        

        Vector3 spawnPos = Pterdactyl.position;
        spawnPos.x = spawnPos.x + UnityEngine.Random.Range(-2f, 2f);
        Pterdactyl.position = spawnPos;
        spawnPos = Pterdactyl.position;
        spawnPos.z = spawnPos.z + UnityEngine.Random.Range(-2f, 2f);
        Pterdactyl.position = spawnPos;
        spawnPos = Pterdactyl.position;
        spawnPos.y = 39;
        Pterdactyl.position = spawnPos;
        

        angles = Pterdactyl.eulerAngles;
        x = angles.y;
        y = angles.x;
        // Adds a random 0 to 360 degrees to the current yaw and zeroes pitch and roll.
        x += UnityEngine.Random.Range(0.0f, 360.0f);
        Pterdactyl.rotation = Quaternion.Euler(0, x, 0);
        }
        else
    {
        PterdactylObj.SetActive(false);
    }
    
	
    }
	
	
}
