/*
 * Runs a drivable jeep as a per-frame state machine. Update does nothing unless JeepOn is set;
 * otherwise it branches on the JeepEnter, JeepExit, JeepPickRiffle and JeepLayRiffle flags, which
 * the matching *Setup methods raise and Update clears once the related animation stops playing.
 * While driving, SendInput turns keyboard or on-screen joystick input into steer, motor, brake,
 * handbrake and gear values on Cars[0], and GasLevels drains fuel that is saved in PlayerPrefs.
 * With the rifle raised, FireButtonClicked either resolves a close hit at once or launches a
 * bullet camera that RiffleFire moves each frame until HitSomething and EndBulletCam finish the
 * shot. Restart and StopJeep return the jeep to its start pose, kinematic and not drivable.
 */
using UnityEngine;

[System.Serializable]
public class CarMain : MonoBehaviour 
{
	/// <summary>
	/// Only Cars[0] is used: Start reads its CarSettings and SendInput writes every input to it.
	/// </summary>
	public CarControl[] Cars;
	
	public bool JeepOn;
	public bool MobileVersion;
	public bool CanJeepDrive = true;
	
	/// <summary>
	/// When true, SendInput changes between forward and reverse gear only after the car is nearly
	/// stopped or moving straight. Restart sets it to false.
	/// </summary>
	public bool ReverseRequiresStop = true;
	
	public GameObject SnowObj;
	public Transform SnowAreaTransform;
	
	public GameObject HumanObj;
	public Transform HumanTransform;
	public Animation HumanAnimation;
	public GameObject HumanWaterSplash;
	/// <summary>
	/// Copied from the character controller at the start of each Update while JeepOn is set.
	/// </summary>
	public bool RangerDead;
	
	/// <summary>
	/// Scratch distance reused within one Update for ranger-to-jeep, ranger-to-portal,
	/// ranger-to-snow-area and seat-to-mine checks, so its value depends on the last check that
	/// ran.
	/// </summary>
	public float RangerDistance;
	
	public GameObject HumanSubObj;
	public Transform HumanSubTransform;
	public Animation HumanSubAnimation;
	public GameObject HumanSubWaterSplash;
	public GameObject HumanSubRealShadowObj;
	public Transform HumanExitTestTransform;
	
	public bool JeepGlassBreaking;
	public GameObject JeepWindScreenObj;
	public GameObject JeepGlassOutsideObj;
	public GameObject JeepGlassFrontObj;
	public Rigidbody JeepGlassFrontRigidBody;
	public Animation JeepGlassFrontAnimation;
	public GameObject JeepGlassInsideObj;
	public Rigidbody JeepGlassInsideRigidBody;
	public Animation JeepGlassInsideAnimation;
	public GameObject RiffleObj;
	
	public Animation JeepRiffleAnimation;
	public GameObject JeepAllObj;

	/// <summary>
	/// JeepEnter, JeepExit, JeepPickRiffle and JeepLayRiffle select the Update branch. The setup
	/// methods refuse to start while any of them is set, so at most one transition runs at a time.
	/// </summary>
	public bool JeepEnter;
	public bool JeepExit;
	public bool JeepPickRiffle;
	public bool JeepLayRiffle;
	public Transform JeepTransform;
	public Transform JeepStartTransform;
	public Transform CameraRifleFocusTransform;
	public Rigidbody JeepRigidBody;
	public GameObject JeepShadwoRealObj;
	public GameObject JeepShadwoObj;
	public GameObject JeepDoorRealShadowObj;
	
	public Animation JeepDoorAnimation;
	
	public Transform JeepHumanInsideTrans;
	public Transform JeepHumanExitTrans;
	
	/// <summary>
	/// Time.time after which the idle engine sound may stop. SendInput pushes it to now plus
	/// killEngineSoundTimeout on every frame with forward speed.
	/// </summary>
	public float killEngine;
	public float killEngineSoundTimeout = 3f;
	
	public CarControl m_Car;
	
	/// <summary>
	/// steerValue through handbrakeValue hold the last input SendInput read. forwardValue and
	/// reverseValue are both in 0..1 and split from one vertical axis.
	/// </summary>
	public float steerValue;
	public float forwardValue;
	public float reverseValue;
	public float handbrakeValue;
	
	public float OurSteer = 0;
	public float OurAccel = 0;
	
	private int iLoop;
	private Vector3 angles;
	public float angleH;
	public float angleV;
	
	
	private CarSettings m_CarSettings;
	private bool m_bBrakeRelease;
	private bool m_bAccelRelease;
	/// <summary>
	/// Compared against squared speeds and against spin speed, so 0.2 here means a forward speed of
	/// about 0.45 units per second.
	/// </summary>
	private float GEARSPEEDMIN = 0.2f;
	
	public GameObject RadarObj;
	public GameObject PauseAreaObj;
	
	public GameObject ItemMirrorObj;
	public GameObject ItemStrapObj;
	public GameObject ItemMediKitObj;
	public GameObject ItemStrapAmountObj;
	public GameObject ItemMediKitAmountObj;
	
	public GameObject GasCanisterObj;
	public GameObject GunAimTarget;
	public GameObject CarSmokeObj;
	public GameObject GasCansGUIObj;
	public GameObject GunFireGUIObj;
	public GameObject WalkButtonGUIObj;
	public GameObject ZoomGUIObj;
	
	/// <summary>
	/// GasLevelNo is the current tank in percent (0..100), GasCansNo the spare cans, and
	/// GasLevelCountNo counts frames between fuel drains. Both levels are persisted in PlayerPrefs.
	/// </summary>
	public bool UnlimtedGas;
	public int GasLevelCountNo;
	public int GasLevelNo;
    public int GasCansNo;
	/// <summary>
	/// GasLevels uses indices 0 to 3, from near empty (0) to full (3).
	/// </summary>
	public GameObject[] GasCansGUIImageObj = new GameObject[5];
	public UILabel GasCansNoLabel;
	public UILabel GasCansPercentLabel;
	
	/// <summary>
	/// ZoomKeyY is the scope zoom fraction in 0..1. OldZoomKeyY keeps the last slider value so
	/// ZoomCheckSfxOff can tell when zooming has stopped.
	/// </summary>
	public float ZoomKeyY;
	public float OldZoomKeyY;
	
	public Transform BulletTransform;
	public Camera BulletCamera;
	public float BulletCamFieldView;
	public float BulletCamViewAm;
	public GameObject Bullet60ImageObj;
	public GameObject BulletImageObj;
	public GameObject BulletObj;
	public GameObject BulletCameraObj;
	public bool BulletFiring;
	/// <summary>
	/// BulletSpeed is the step per frame, BulletDistance the distance from the camera, and
	/// BulletHeight the accumulated drop per frame of the bullet camera flight in RiffleFire.
	/// </summary>
	public float BulletSpeed;
	public float BulletDistance;
	public float BulletHeight;
	public bool BulletSlowMo;
	
	
	public GameObject BulletRendObj;
	public ParticleRenderer BulletPartRend;
	/// <summary>
	/// Counts frames spent in slow motion; RiffleFire ends the shot after 120.
	/// </summary>
	public int BulletHitWait;
	
    public LayerMask BulletLayerMask;
	public LayerMask ExitLayerMask;
    public RaycastHit RayHitSomething;   	
	public bool ZoomSfx;
	public float ZoomLength;
	public bool ScopeZooming;
	public bool DisplayScope;
	
	public UISlider ScopeZoomSliderUI;
	
	public GameObject CameraObj;
	public Camera OurCamera;
	public float FarClipPlaneMax;
	/// <summary>
	/// Rounds left in the rifle. It is reset to 3 when the rifle is raised and after the last round
	/// is fired.
	/// </summary>
	public int JeepRifleBulletsNo;
	
	public GameObject RiffleAllObj;
	public GameObject RiffleBulletObj;
	/// <summary>
	/// Only indices 1 to 3 are shown or hidden, one icon per remaining round.
	/// </summary>
	public GameObject[] RiffleBulletGUIObj = new GameObject[4];
	
	public GameObject ZoomOffButtonObj;
	public GameObject TouchRiffleObj;
	public GameObject TouchScreenObj;
	public GameObject ZoomScopeImage;
	public GameObject ScopeZoomGUIObj;
	public UIJoystick OurUIJoystick;
	public GameObject JoystickGUIObj;
	
	public GameObject PortalMirrorObj;
	public Transform PortalMirrorTransform;
	
	/// <summary>
	/// After an exit a numbered sign counts down from 5. Each number lasts 21 frames, and entering
	/// the jeep again is blocked while the sign is active.
	/// </summary>
	public GameObject JeepEnterCounterObj;
	public Transform JeepEnterCounterTrans;
	public Renderer JeepEnterCounterRenderer;
	public int JeepEnterCounterNo;
	public int JeepEnterCounterWait;
	/// <summary>
	/// Indexed by JeepEnterCounterNo, which runs from 5 down to 1, so the array needs six entries.
	/// </summary>
	public Texture[] SpinCountNosTexture = new Texture[6];
	
	public Transform CameraTransform;
	
	public CarWheel OurCarWheel1;
	public CarWheel OurCarWheel2;
	public CarWheel OurCarWheel3;
	public CarWheel OurCarWheel4;
	
	public float speedForward;
	public float speedSideways;
	
	public RaycastHit OurRayHit;
    public float TimeSinceLastPlay = 0f;
	public float MinTimeBetweenPlays;
    
	/// <summary>
	/// Frame counter so that the water raycast runs once every 21 driving frames.
	/// </summary>
	public int WaterCheckCount;
	
    public RaycastHit WaterRayHitSomething;
	public GameObject WaterSplash;
	public Transform WaterSplashTransform;
	public Transform JeepWaterDetectTrans;
	
	public GameObject HitParticles;
	public AudioClip HitSound;
	
	public AudioSource EngineStartSound;
	public AudioSource EngineIdleSound;
	public AudioSource HeartBeatSound;
	public AudioSource GlassSmashSound;
	public AudioSource ZoomSound;
	public AudioSource RiffleFireSound;
	public AudioSource RiffleReloadSound;
	
	/// <summary>
	/// Passed as Camera.layerCullDistances. Only entry 2 is updated, to follow the current far clip
	/// plane.
	/// </summary>
	public float[] distances = new float[32];
	
	public GameObject MineExposion;
	/// <summary>
	/// Per-mine count of consecutive frames the jeep seat has spent within 6 units of the mine.
	/// Update uses indices 1 to 3.
	/// </summary>
	public int[] ProxMineExplodeCount = new int[4];
	public AudioSource[] ProxMinesSound = new AudioSource[4];

	/// <summary>
	/// Chooses between the real-shadow and the simple-shadow jeep object.
	/// </summary>
	private bool HighestVersion;
	
	public GameObject AnimalsObj;
	
	public DinosaurMainLoop OurDinoMainLoop;
	public Quest OurQuest;
	public NavMeshAgent OurHorseNavAgent;
	public GunAimer OurGunAimer;
	public ShooterGameCamera OurShooterGameCamera;
	public WeaponStateController OurWeaponStateController;
	public SceneController OurSceneController;
    public AIHumanCharacterControllerJS OurAIHumanCharController;
    /// <summary>
    /// OurSceneController must be assigned before Awake, because the ranger transform and the
    /// platform flags are copied from it here.
    /// </summary>
    public void  Awake ()
	{
		HumanTransform = OurSceneController.RangerTransform;
		HighestVersion = OurSceneController.HighestVersion;
		MobileVersion = OurSceneController.MobileVersion;
	}
	public void Start ()
	{
		// Reads the CarSettings component of the only car that is driven.
		m_CarSettings = Cars[0].GetComponent(typeof(CarSettings)) as CarSettings;

		MobileVersion = OurSceneController.MobileVersion;
	}
	
	
	
	
	
	
	public void  Update ()
	{
		// With the jeep switched off, none of the logic below runs, including glass cleanup and
		// bullet flight.
		if(JeepOn == false)
		{
		return;
		}
		RangerDead = OurAIHumanCharController.RangerDead;
		
		// Runs before the state branches so that broken glass is cleared even after the ranger
		// dies.
		JeepGlassSmash();
		// Dead branch: it disables driving on this script, the camera and the character, and it
		// hides the jeep GUI again on every frame.
		if(RangerDead == true)
		{
			CanJeepDrive = false;
			OurShooterGameCamera.CanJeepDrive = false;
			OurAIHumanCharController.CanJeepDrive = false;
			RiffleAllObj.SetActive(false);
			JoystickGUIObj.SetActive(false);
			ZoomOffButtonObj.SetActive(false);
			TouchRiffleObj.SetActive(false);
			ZoomScopeImage.SetActive(false);
			GasCansGUIObj.SetActive(false);
			WalkButtonGUIObj.SetActive(false);
			ZoomGUIObj.SetActive(false);
			WalkButtonGUIObj.SetActive(false);
			ZoomGUIObj.SetActive(false);
			ScopeZoomGUIObj.SetActive(false);
			JeepRiffleAnimation.Play("RiffleInJeep");
			// The engine pitch follows the coasting speed down to zero. For example, a forward
			// speed of 9 becomes 8.95, and 8.95 / 6 gives a pitch of about 1.49. Reversing clamps
			// the pitch to 0.
			speedForward = Vector3.Dot(JeepRigidBody.velocity, JeepTransform.forward);
			
			if(speedForward > 0)
			{
				speedForward -= 0.05f;
			}
			float PitchPower = Mathf.Clamp(speedForward / 6, 0f, 2.5f);
			EngineIdleSound.pitch = PitchPower;
		
		}
		else
		{
			// RiffleFire advances a bullet in flight before the state branch runs, so a shot keeps
			// moving whichever branch runs.
			RiffleFire();
			// Countdown: every 21 frames the number drops by one. When it reaches 0 the sign is
			// hidden, the idle engine sound stops, and the auto-enter check below can pass again.
			if(JeepEnterCounterObj.activeSelf == true)
			{
				JeepEnterCounterTrans.LookAt(CameraTransform, Vector3.up);
				JeepEnterCounterWait += 1;
				if(JeepEnterCounterWait > 20)
				{
					JeepEnterCounterWait = 0;
					JeepEnterCounterNo -= 1;
					if(JeepEnterCounterNo > 0)
					{
					JeepEnterCounterRenderer.material.mainTexture = SpinCountNosTexture[JeepEnterCounterNo];
					}
					if(JeepEnterCounterNo == 0)
					{
						EngineIdleSound.volume = 0.8f;
						EngineIdleSound.Stop();
						JeepEnterCounterObj.SetActive(false);
					}
				}
			}
			if(JeepEnter == true)
			{
				// Driving is enabled only after the EnterJeep animation has finished. Until then
				// CanJeepDrive stays false and SendInput holds the handbrake.
				if(HumanSubAnimation.IsPlaying("EnterJeep") == false)
				{
				CanJeepDrive = true;
				JeepEnter = false;
				JeepGlassOutsideObj.SetActive(false);
				WalkButtonGUIObj.SetActive(true);
				ZoomGUIObj.SetActive(true);
				RadarObj.SetActive(true);
				PauseAreaObj.SetActive(true);
				
				}
			}
			else if(JeepExit == true)
			{
				// The jeep stays braked for the whole exit animation.
				handbrakeValue = 1;
				SendInput(Cars[0]);
				// For the first 1.1 seconds of ExitJeep the seated figure, and the ranger with it,
				// stay pinned to the seat pose.
				if(HumanSubAnimation["ExitJeep"].time < 1.1f)
				{
				HumanSubTransform.position = JeepHumanInsideTrans.position;
				HumanSubTransform.rotation = JeepHumanInsideTrans.rotation;
				HumanTransform.position = HumanSubTransform.position;
				}
				// When the exit animation ends, the seated figure is swapped back for the walking
				// ranger at the exit point found by JeepExitSetup. Camera angles are reset to the
				// ranger's heading and the re-entry countdown starts.
				if(HumanSubAnimation.IsPlaying("ExitJeep") == false)
				{
				JeepExit = false;
				OurDinoMainLoop.FadeInSetup();
				HumanTransform.position = JeepHumanExitTrans.position;
				angles = HumanTransform.eulerAngles;
     			angleH = angles.y;
     			angleV = 0;
				HumanObj.SetActive(true);
				OurWeaponStateController.UnHolsterGun();
				OurShooterGameCamera.CanJeepDrive = false;
				OurAIHumanCharController.RangerInJeep = false;
				OurAIHumanCharController.RangerAbleToEnter = true;
				HumanSubObj.SetActive(false);
				GunAimTarget.SetActive(false);
				JeepDoorRealShadowObj.SetActive(false);
				CarSmokeObj.SetActive(false);
				JeepEnterCounterObj.SetActive(true);
				// The countdown starts at 5, which shows SpinCountNosTexture[5]; Update then steps
				// it down one number every 21 frames.
				JeepEnterCounterNo = 5;
				JeepEnterCounterWait = 0;
				JeepEnterCounterRenderer.material.mainTexture = SpinCountNosTexture[JeepEnterCounterNo];
				JeepEnterCounterTrans.LookAt(CameraTransform, Vector3.up);
				GunFireGUIObj.SetActive(true);
				// Restores the horse agent's stopping distance, which JeepEnterSetup raised to 12.
				OurHorseNavAgent.stoppingDistance=4.25f;
				RadarObj.SetActive(true);
				PauseAreaObj.SetActive(true);
				}
			}
			
			else if(JeepPickRiffle == true)
			{
				handbrakeValue = 1;
				SendInput(Cars[0]);
				HumanSubTransform.position = JeepHumanInsideTrans.position;
				HumanSubTransform.rotation = JeepHumanInsideTrans.rotation;
				HumanTransform.position = HumanSubTransform.position;
				if(DisplayScope == false)
				{
					if(HumanSubAnimation.IsPlaying("HumanPickUpRiffle") == false)
					{
						TouchScreenObj.SetActive(true);
						ZoomOffButtonObj.SetActive(true);
						RadarObj.SetActive(true);
						PauseAreaObj.SetActive(true);
						if(OurShooterGameCamera.GyroOn == false)
						{
						// The on-screen joystick is shown only when gyro aiming is off.
						JoystickGUIObj.SetActive(true);
						}
						DisplayScope = true;
					
					}
				}
				if(DisplayScope == true)
				{
					if(MobileVersion == false)
					{
						// Each held frame moves the zoom by 0.05, so going from 0 to full zoom
						// takes 20 frames. ZoomKeyTouch clamps the value and updates the camera.
						if(Input.GetKey ("w") || Input.GetKey(KeyCode.UpArrow))
						{
							ZoomKeyY +=0.05f;
							ZoomKeyTouch();
						}
						if(Input.GetKey ("s") || Input.GetKey(KeyCode.DownArrow))
						{
							ZoomKeyY -=0.05f;
							ZoomKeyTouch();
						}
						if(Input.GetKeyUp ("w") || Input.GetKeyUp ("s") || Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.DownArrow))
						{
							ZoomSound.Stop();
						}
						// Space lowers the rifle and the left mouse button fires, but only on
						// desktop. Mobile uses the touch GUI.
						if(Input.GetKeyDown ("space"))
						{
							JeepLayRiffleSetup();
						}
						if(Input.GetMouseButtonDown (0))
						{
							FireButtonClicked();
						}
					}
				}
			}
			else if(JeepLayRiffle == true)
			{
				// JeepLayRiffleSetup plays the pickup animation in reverse. Driving and the
				// driving GUI come back once it stops.
				if(HumanSubAnimation.IsPlaying("HumanPickUpRiffle") == false)
				{
					JeepLayRiffle = false;
					CanJeepDrive = true;
					WalkButtonGUIObj.SetActive(true);
					ZoomGUIObj.SetActive(true);
					RadarObj.SetActive(true);
					PauseAreaObj.SetActive(true);
					JoystickGUIObj.SetActive(true);
				}
			}
			else
			{
				// Walking or driving branch. The first distance check decides auto-entry when the
				// ranger comes within 2 units of the jeep.
				RangerDistance = Vector3.Distance(JeepTransform.position, HumanTransform.position);

				
				// Entry needs all of these: the countdown is over, the jeep is not being driven,
				// the ranger is alive and not riding a horse or bike, entry is allowed, and the
				// ranger is within 2 units.
				if(JeepEnterCounterObj.activeSelf == false && CanJeepDrive == false && RangerDead == false && OurAIHumanCharController.HorseRide == false 
					 && OurAIHumanCharController.BikeRide == false && OurAIHumanCharController.RangerAbleToEnter == true && RangerDistance < 2f)
				{
					// The fuel state is read again from PlayerPrefs on each frame the ranger
					// stands near the jeep.
					GasLevelNo = PlayerPrefs.GetInt("GasLevelNo");
	    			GasCansNo = PlayerPrefs.GetInt("GasCansNo");
					
					// With no fuel and no spare cans, only the gas GUI is shown and the ranger
					// cannot enter.
					if(GasCansNo == 0 && GasLevelNo == 0 && UnlimtedGas == false)
					{
					GasCansGUIObj.SetActive(true);
					}
					else
					{
						GasCansNoLabel.text = "x" + GasCansNo.ToString("f0");
						GasCansPercentLabel.text = GasLevelNo.ToString("f0") + "%";
						// Entry is also refused within 5 units of the portal mirror.
						RangerDistance = Vector3.Distance(PortalMirrorTransform.position, HumanTransform.position);
						if(RangerDistance > 5)
						{
						JeepEnterSetup();
						}
					}
				}
				// Snow is switched on within 115 units of the snow area, whether or not the jeep
				// is being driven.
				RangerDistance = Vector3.Distance(SnowAreaTransform.position, HumanTransform.position);
				if(RangerDistance < 115)
				{
				
					if(SnowObj.activeSelf == false)
					{
					SnowObj.SetActive(true);
					}
					
				}
				else
				{
					SnowObj.SetActive(false);
				}
				if(CanJeepDrive == true)
				{
					if(MobileVersion == false)
					{
						// On desktop, a left click starts the exit and space raises the rifle. The
						// setup methods ignore the request while another transition is running.
						if(Input.GetMouseButtonDown (0))
						{
							JeepExitSetup();
						}
						if(Input.GetKeyDown ("space"))
						{
							JeepPickRiffleSetup();
						}
					}
					
					// The seated figure and the ranger's transform follow the seat on every
					// driving frame, so the ranger's position tracks the jeep.
					HumanSubTransform.position = JeepHumanInsideTrans.position;
					HumanSubTransform.rotation = JeepHumanInsideTrans.rotation;
					HumanTransform.position = HumanSubTransform.position;
					SendInput(Cars[0]);
				
					GasLevels();
					
					// Mines 1 to 3 are checked. Within 6 units the warning sound rises to pitch 2
					// and a frame count builds. On the 91st consecutive frame the mine explodes,
					// the ranger dies, and the return skips the rest of this Update.
					for(iLoop=1;iLoop<4;iLoop++)
					{
						if(OurAIHumanCharController.ProxMineActive[iLoop] == true)
						{
							RangerDistance = Vector3.Distance(HumanSubTransform.position, OurAIHumanCharController.ProxMineTransform[iLoop].position);
							if(RangerDistance < 6)
							{
						
								ProxMinesSound[iLoop].pitch = 2f;
								ProxMineExplodeCount[iLoop] += 1;
								if(ProxMineExplodeCount[iLoop] > 90)
								{
								Instantiate(MineExposion, OurAIHumanCharController.ProxMineTransform[iLoop].position, 
								OurAIHumanCharController.ProxMineTransform[iLoop].rotation);
								
								AnimalsObj.BroadcastMessage("TurnMineOff", iLoop, SendMessageOptions.DontRequireReceiver);
								OurAIHumanCharController.TurnMineOff(iLoop);
								OurAIHumanCharController.OnDie();
								return;
								}
							}
							else
							{
								// Leaving the 6-unit radius resets that mine's count, so only an
								// unbroken stay near the mine sets it off.
								ProxMinesSound[iLoop].pitch = 1f;
								ProxMineExplodeCount[iLoop] = 0;
							}
						}
					}
				
				
				
					// One steering clip is scrubbed both ways. Steering right plays it backwards
					// down to normalized time 0.1, and steering left plays it forwards up to 0.9.
					// When the clip is not playing it starts from 0.4, and each end freezes the
					// clip with speed 0.
					if(steerValue > 0)
					{
						if (HumanSubAnimation.IsPlaying("HumanSteerRight") == false)
	   					{
							HumanSubAnimation.CrossFade("HumanSteerRight");
	      					HumanSubAnimation["HumanSteerRight"].normalizedTime = 0.4f;
	   					}
						if(HumanSubAnimation["HumanSteerRight"].normalizedTime > 0.1f)
						{
						
						HumanSubAnimation["HumanSteerRight"].speed = -1;
						}
						else
						{
							HumanSubAnimation["HumanSteerRight"].normalizedTime = 0.1f;
							HumanSubAnimation["HumanSteerRight"].speed = 0;
						}
					}
					if(steerValue < 0)
					{
						if (HumanSubAnimation.IsPlaying("HumanSteerRight") == false)
	   					{
							HumanSubAnimation.CrossFade("HumanSteerRight");
	      					HumanSubAnimation["HumanSteerRight"].normalizedTime = 0.4f;
	   					}
						if(HumanSubAnimation["HumanSteerRight"].normalizedTime < 0.9f)
						{
						
						HumanSubAnimation["HumanSteerRight"].speed = 1;
						}
						else
						{
							HumanSubAnimation["HumanSteerRight"].normalizedTime = 0.9f;
							HumanSubAnimation["HumanSteerRight"].speed = 0;
						}
						
					}
					
					WaterCheckCount += 1;
					// Once every 21 frames, a ray is cast 10 units down from the water detector.
					if(WaterCheckCount >= 21)
					{
						WaterCheckCount = 0;
						if (Physics.Raycast(JeepWaterDetectTrans.position, -Vector3.up, out WaterRayHitSomething, 10))
        				{
            				if(WaterRayHitSomething.collider.tag == "Water")
							{
								if(WaterSplash.activeSelf == false)
								{
								WaterSplash.SetActive(true);	
								}
								// The ray points straight down, so the detector height minus the
								// hit distance is the water surface height. The splash is set 0.03
								// above it.
								float WaterHeightAtTerrain = (JeepWaterDetectTrans.position.y - WaterRayHitSomething.distance) + 0.03f;
								Vector3 WaterSplashPos = WaterSplashTransform.position;
								WaterSplashPos.y = WaterHeightAtTerrain;
								WaterSplashTransform.position = WaterSplashPos;
							}
							else
							{
								if(WaterSplash.activeSelf == true)
								{
								WaterSplash.SetActive(false);	
								}
							}
						}
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Reads input for this frame, chooses the gear, and writes steer, motor, brake and handbrake
	/// to the car. It also sets the engine pitch and starts or stops the idle sound. Callers use it
	/// with CanJeepDrive false simply to hold the car braked.
	/// </summary>
	public void SendInput(CarControl Car)
	{
		if(MobileVersion == false)
		{
			if(CanJeepDrive == true)
			{
				steerValue = Mathf.Clamp(Input.GetAxis("Horizontal"), -1, 1);
				// One vertical axis feeds two pedals. For example, an axis of -0.6 gives forward 0
				// and reverse 0.6.
				forwardValue = Mathf.Clamp(Input.GetAxis("Vertical"), 0, 1);
				reverseValue = -1 * Mathf.Clamp(Input.GetAxis("Vertical"), -1, 0);
				handbrakeValue = Mathf.Clamp(Input.GetAxis("Jump"), 0, 1);
			}
				
			
		}
		else
		{
			if(CanJeepDrive == true)
			{
				steerValue = Mathf.Clamp(OurUIJoystick.position.x, -1, 1);
				forwardValue = Mathf.Clamp(OurUIJoystick.position.y, 0, 1);
				reverseValue = -1 * Mathf.Clamp(OurUIJoystick.position.y, -1, 0);
				// The mobile joystick never applies the handbrake.
				handbrakeValue = 0;
			}
		}
		// This overrides any input. When the jeep is not drivable or the game is paused, all
		// inputs are zero and the handbrake is full.
		if(CanJeepDrive == false || OurSceneController.GamePaused == true)
		{
			steerValue = 0;
			forwardValue = 0;
			reverseValue = 0;
			handbrakeValue = 1;
		}
		
		speedForward = Vector3.Dot(Car.rigidbody.velocity, Car.transform.forward);	
		speedSideways= Vector3.Dot(Car.rigidbody.velocity, Car.transform.right);
		float spinVelocity = Car.rigidbody.angularVelocity.magnitude;
		// vel and speedSideways are squared before they are compared with GEARSPEEDMIN, while
		// spinVelocity is not.
		float vel = speedForward * speedForward;
		speedSideways *= speedSideways;
		
		float targetGear = 0;
		float gearinput = 0;
		
		if (ReverseRequiresStop){
			// The latch m_bBrakeRelease is set once the car is nearly still with no pedal pressed,
			// and the gear goes to neutral. Only while it is set can a pedal choose a gear: from
			// standstill, or to match the direction of travel when the car is not sliding or
			// spinning.
			if (vel < GEARSPEEDMIN && forwardValue == 0 && reverseValue == 0){
				m_bBrakeRelease = true;
				Car.gearInput = 0;
			}
			
			if ((Car.gearInput >= 0 && forwardValue == 0) || (Car.gearInput < 0 && reverseValue == 0))
			m_bAccelRelease = true;
			
			if (m_bBrakeRelease){
				if (vel < GEARSPEEDMIN){
					if (reverseValue > 0)  Car.gearInput = -1;
					if (forwardValue > 0)	Car.gearInput = 1;
				}
				else if (speedSideways < GEARSPEEDMIN  && spinVelocity < GEARSPEEDMIN){
					if (speedForward > 0 && Car.gearInput <= 0){
						if(forwardValue > 0 || reverseValue > 0) 
						Car.gearInput = 1;
					}
					if (speedForward < 0 && Car.gearInput >= 0){
						if(forwardValue > 0 || reverseValue > 0)
						Car.gearInput = -1; 
					}
				}
			}
			// In forward or neutral gear, the reverse pedal brakes. In reverse gear the roles
			// swap. For example, with gear -1 and forward 0.5, the motor gets 0 and the brake gets
			// 0.5.
			if (Car.gearInput >= 0){		// 0 or 1
				targetGear = forwardValue;
				gearinput = reverseValue;
			}
			else{							// -1
				targetGear = reverseValue;
				gearinput = forwardValue;
			}
			// Pressing the pedal that brakes clears the latch, so the gear cannot flip until the
			// car comes to rest again.
			if (gearinput > 0) m_bBrakeRelease = false;
		}
		else if (speedForward > GEARSPEEDMIN)
		{
			Car.gearInput = 1;
			targetGear = forwardValue;
			gearinput = reverseValue;
		}
		else if (speedForward <= GEARSPEEDMIN && reverseValue > GEARSPEEDMIN)
		{
			Car.gearInput = -1;
			targetGear = reverseValue;
			gearinput = 0;
		}
		else if (forwardValue > GEARSPEEDMIN && reverseValue <= 0)
		{
			Car.gearInput = 1;
			targetGear = forwardValue;
			gearinput = 0;
		}
		else if (forwardValue > GEARSPEEDMIN)
		{
			Car.gearInput = 1;
		}
		else if (reverseValue > GEARSPEEDMIN)
		{
			Car.gearInput = -1;
		}
		else
		{
			Car.gearInput = 0;
		}
		
		Car.steerInput = steerValue;
		Car.motorInput = targetGear;
		Car.brakeInput = gearinput;
		Car.handbrakeInput = handbrakeValue;
		
		// Pitch is 1 at rest and rises by 1/6 for each unit of forward speed. It reaches the 2.5
		// cap at speed 9 and drops to the 0.75 floor when reversing.
		float PitchPower = Mathf.Clamp(1 + (speedForward / 6),  0.75f,  2.5f);
		EngineIdleSound.pitch = PitchPower;
		// Forward motion keeps the idle sound playing and extends the timeout. The sound stops
		// only when forward speed is exactly 0 and the timeout has passed.
		if(speedForward > 0)
		{
			if(EngineIdleSound.isPlaying == false)
			{
				EngineIdleSound.Play();
			}
			killEngine = Time.time + killEngineSoundTimeout;
		}
		else if(speedForward == 0 && EngineIdleSound.isPlaying == true && Time.time > killEngine)
		{
			EngineIdleSound.Stop();
		}
	}
	
	public void JeepEnterSetup()
	{
		// The same guard appears in every setup method: a transition that is already running
		// blocks a new one.
		if(JeepEnter == true || JeepExit == true || JeepPickRiffle == true || JeepLayRiffle == true)
		{
			return;
		}
		
		JeepEnter = true;
		RadarObj.SetActive(false);
		PauseAreaObj.SetActive(false);
		// The horse agent stops further away while the ranger is in the jeep. The exit branch in
		// Update sets it back to 4.25.
		OurHorseNavAgent.stoppingDistance=12;
		OurDinoMainLoop.FadeInSetup();
		PortalMirrorObj.SetActive(false);
		EngineStartSound.Play();
		EngineIdleSound.volume = 0.8f;
		HumanObj.SetActive(false);
		HumanSubObj.SetActive(true);
		JeepDoorAnimation.Play("DoorEnter");
		HumanSubAnimation.Play("EnterJeep");
		GasCanisterObj.SetActive(false);
		HumanSubRealShadowObj.SetActive(false);
		HumanSubTransform.position = JeepHumanInsideTrans.position;
		HumanSubTransform.rotation = JeepHumanInsideTrans.rotation;
		HumanTransform.position = HumanSubTransform.position;
		JeepDoorRealShadowObj.SetActive(false);
		GunAimTarget.SetActive(false);
		// The camera switches to jeep-follow mode with height 2 and distance 7.
		OurShooterGameCamera.CanJeepDrive = true;
		OurAIHumanCharController.RangerInJeep = true;
		OurShooterGameCamera.SmoothFollowJeepHeight=2;
		OurShooterGameCamera.SmoothFollowJeepDistance=7;
		OurCarWheel1.CanJeepDrive = true;
		OurCarWheel2.CanJeepDrive = true;
		OurCarWheel3.CanJeepDrive = true;
		OurCarWheel4.CanJeepDrive = true;
		CarSmokeObj.SetActive(true);
		// The rigidbody is woken and made non-kinematic, so physics drives the jeep from now on.
		// StopJeep makes it kinematic again.
		JeepRigidBody.WakeUp();
		JeepRigidBody.isKinematic = false;
		// CanJeepDrive is still false at this point, so this SendInput call applies the
		// not-drivable override and holds the handbrake until Update enables driving.
		handbrakeValue = 0;
		SendInput(Cars[0]);
		OurAIHumanCharController.RangerInJeep = true;
		OurAIHumanCharController.RangerAbleToEnter = false;
		OurAIHumanCharController.ItemVeiwClose();
		ItemMirrorObj.SetActive(false);
		ItemStrapObj.SetActive(false);
		ItemMediKitObj.SetActive(false);
		ItemStrapAmountObj.SetActive(false);
		ItemMediKitAmountObj.SetActive(false);
		GunFireGUIObj.SetActive(false);
		if(UnlimtedGas  == false)
		{
		GasCansGUIObj.SetActive(true);
		}
	}
	
	public void JeepExitSetup()
	{
		if(JeepEnter == true || JeepExit == true || JeepPickRiffle == true || JeepLayRiffle == true)
		{
			return;
		}
		// The exit probe starts 1.6 units to the jeep's left and 0.2 units back. It is then raised
		// 3 units in its parent's local space before a ray is cast 25 units down.
		HumanExitTestTransform.position = JeepTransform.position;
		HumanExitTestTransform.position = HumanExitTestTransform.position + JeepTransform.TransformDirection(new Vector3(-1.6f,0,0));
		HumanExitTestTransform.position = HumanExitTestTransform.position + JeepTransform.TransformDirection(new Vector3(0,0,-0.2f));
		float JeepHumanExitTestTransY = HumanExitTestTransform.localPosition.y + 3;
		Vector3 JeepHumanExitTestTransPos = HumanExitTestTransform.localPosition;
		JeepHumanExitTestTransPos.y = JeepHumanExitTestTransY;
		HumanExitTestTransform.localPosition = JeepHumanExitTestTransPos;
		
		if (Physics.Raycast(HumanExitTestTransform.position, -Vector3.up, out OurRayHit, 25, ExitLayerMask))
        {
            float HitDistance = OurRayHit.distance;
            // The exit is refused when the ray hits a Wall, when the ground is within 0.5 units of
            // the raised probe, or when nothing is hit. In each case the jeep stays driven, and
            // GasLevels will call again on a later drain tick.
            if(OurRayHit.collider.tag == "Wall")
			{
				return;
			}
			if(HitDistance > 0.5f)
			{
			JeepHumanExitTrans.position = HumanExitTestTransform.position;
	    		
	    			// The exit point is placed 0.2 units above the ground that the ray hit, which
	    			// works because the ray is straight down.
	    			float HeightPos = (HumanExitTestTransform.position.y - OurRayHit.distance) + 0.2f;
	    			Vector3 JeepHumanExitTransPos = JeepHumanExitTrans.position;
	    			JeepHumanExitTransPos.y = HeightPos;
	    			JeepHumanExitTrans.position = JeepHumanExitTransPos;
	    		
	    	}
	    	else
	    	{
	    		return;
	    	}
    	}
    	else
	    {
	    		return;
	    }
			
			
		// Only a successful probe gets this far. The exit animations start, and Update finishes
		// the swap when ExitJeep stops playing.
		JeepExit = true;
		RadarObj.SetActive(false);
		PauseAreaObj.SetActive(false);
		CanJeepDrive = false;
		handbrakeValue = 1;
		JeepDoorAnimation.Play("DoorExit");
		HumanSubAnimation.Play("ExitJeep");
		HumanSubRealShadowObj.SetActive(true);
		JeepDoorRealShadowObj.SetActive(true);
		HumanWaterSplash.SetActive(false);
		HumanSubWaterSplash.SetActive(false);
		WaterSplash.SetActive(false);
		JeepGlassOutsideObj.SetActive(true);
		GasCansGUIObj.SetActive(false);
		WalkButtonGUIObj.SetActive(false);
		ZoomGUIObj.SetActive(false);
		CarSmokeObj.SetActive(false);
		HeartBeatSound.Stop();
		
	}
	public void JeepPickRiffleSetup()
	{
		if(JeepEnter == true || JeepExit == true || JeepPickRiffle == true || JeepLayRiffle == true)
		{
			return;
		}
		// An open quest window is closed before the rifle is raised.
		if(OurQuest.QuestObj.activeSelf == true)
		{
			OurQuest.QuestClose();
		}
		JeepPickRiffle = true;
		RadarObj.SetActive(false);
		PauseAreaObj.SetActive(false);
		CanJeepDrive = false;
		handbrakeValue = 1;
		OurShooterGameCamera.CameraJeepZoom = true;
		OurShooterGameCamera.CameraJeepZoomOut = false;
		HumanSubAnimation.CrossFade("HumanPickUpRiffle");
		JeepRiffleAnimation.CrossFade("RifflePickUp");
		HumanSubAnimation["HumanPickUpRiffle"].speed = 1;
		JeepRiffleAnimation["RifflePickUp"].speed = 1;
		OurShooterGameCamera.SmoothFollowJeepTarget = CameraRifleFocusTransform;
		// The scope starts at a 60-degree field of view, with the far clip, layer-2 cull distance
		// and fog end set to the main loop's maximum.
		ZoomLength = 60f;
		OurCamera.fieldOfView = ZoomLength;
		OurCamera.farClipPlane = OurDinoMainLoop.FarClipPlaneMax;
		distances[2] = OurCamera.farClipPlane;
		OurCamera.layerCullDistances = distances;
		RenderSettings.fogEndDistance = OurDinoMainLoop.FarClipPlaneMax;
		WalkButtonGUIObj.SetActive(false);
		ZoomGUIObj.SetActive(false);
		JoystickGUIObj.SetActive(false);
		// The rifle is reloaded to 3 rounds every time it is raised.
		JeepRifleBulletsNo = 3;

		// This makes the JeepPickRiffle branch in Update wait for the pickup animation before
		// showing the scope.
		DisplayScope = false;
	}
	
	public void JeepLayRiffleSetup()
	{
		// JeepPickRiffle is not part of this guard because this method is how that state is left;
		// it clears the flag below.
		if(JeepEnter == true || JeepExit == true || JeepLayRiffle == true)
		{
			return;
		}
		
		JeepLayRiffle = true;
		RadarObj.SetActive(false);
		PauseAreaObj.SetActive(false);
		JeepPickRiffle = false;

		DisplayScope = false;
		OurShooterGameCamera.CameraJeepZoomOut = true;
		OurShooterGameCamera.CameraJeepZoom = false;
		OurShooterGameCamera.InJeepRifleCam = false;
		ZoomSound.Stop();
		ZoomSfx = false;
		HeartBeatSound.Stop();
		JeepRigidBody.WakeUp();
		JeepRigidBody.isKinematic = false;

		ZoomLength = 60f;
		OurCamera.fieldOfView = ZoomLength;
		OurCamera.farClipPlane = OurDinoMainLoop.FarClipPlaneMax;
		distances[2] = OurCamera.farClipPlane;
		OurCamera.layerCullDistances = distances;
		// Unlike the pick-up path, the fog end is set to a fixed 70 when the rifle is lowered.
		RenderSettings.fogEndDistance = 70;
		
		OurShooterGameCamera.ZoomLength = ZoomLength;
		
		HumanSubObj.SetActive(true);
		RiffleObj.SetActive(true);
		TouchScreenObj.SetActive(false);
		ZoomOffButtonObj.SetActive(false);
		GunAimTarget.SetActive(false);
		ZoomScopeImage.SetActive(false);
		ScopeZoomGUIObj.SetActive(false);
		JoystickGUIObj.SetActive(false);
		RiffleAllObj.SetActive(false);
		RiffleBulletGUIObj[1].SetActive(false);
		RiffleBulletGUIObj[2].SetActive(false);
		RiffleBulletGUIObj[3].SetActive(false);
		// The pickup animations are jumped to their end and played at speed -1, so the rifle goes
		// back down along the same motion.
		HumanSubAnimation["HumanPickUpRiffle"].normalizedTime = 1;
		JeepRiffleAnimation["RifflePickUp"].normalizedTime = 1;
		HumanSubAnimation["HumanPickUpRiffle"].speed = -1;
		JeepRiffleAnimation["RifflePickUp"].speed = -1;
		HumanSubAnimation.CrossFade("HumanPickUpRiffle");
		JeepRiffleAnimation.CrossFade("RifflePickUp");
		if(HighestVersion == true)
		{
		JeepShadwoRealObj.SetActive(true);
		}
		else
		{
		JeepShadwoObj.SetActive(true);
		}
	}
	
	/// <summary>
	/// Before the bullet camera closes, one last ray covers the rest of the 145-unit range (145
	/// minus the distance already flown), so a target ahead still registers a hit.
	/// </summary>
	public void RifleEndBulletCam()
	{
		if (BulletFiring == true && Physics.Raycast(BulletTransform.position, BulletTransform.TransformDirection(Vector3.forward), out RayHitSomething, 145-(BulletDistance), BulletLayerMask))
        {
				HitSomething();
	    }
	    EndBulletCam();
	}
	/// <summary>
	/// This restores the main camera and aiming GUI after a shot, refreshes the round icons and
	/// restarts the heartbeat sound. It runs whether the shot hit or not.
	/// </summary>
	public void EndBulletCam()
	{
		RiffleBulletObj.SetActive(false);
		BulletFiring = false;
		CameraObj.SetActive(true);
		ScopeZoomGUIObj.SetActive(true);
		if(OurShooterGameCamera.GyroOn == false)
		{
		JoystickGUIObj.SetActive(true);
		}
		OurUIJoystick.ResetPoJoystick();
		// On desktop the joystick is hidden again right after the gyro check shows it. Only mobile
		// gets the touch and zoom-off controls.
		if(MobileVersion == false)
		{
			JoystickGUIObj.SetActive(false);
		}
		else
		{
			TouchScreenObj.SetActive(true);
			ZoomOffButtonObj.SetActive(true);
		}
		TouchRiffleObj.SetActive(false);
		RadarObj.SetActive(true);
		PauseAreaObj.SetActive(true);
		RiffleBulletSetup();
		HeartBeatSound.Play();
	}
	/// <summary>
	/// The hit is shared with GunAimer and broadcast to the animals as OnFire with the hit point.
	/// Hitting the inside glass shatters the windscreen. Any other hit spawns particles and a
	/// sound, unless the main loop has already flagged a bullet hit.
	/// </summary>
	public void HitSomething()
	{
		OurGunAimer.RayHitSomething = RayHitSomething;
		AnimalsObj.BroadcastMessage("OnFire", RayHitSomething.point, SendMessageOptions.DontRequireReceiver);
		if(RayHitSomething.rigidbody == JeepGlassInsideRigidBody)
		{
			JeepWindScreenObj.SetActive(false);
			JeepGlassFrontObj.SetActive(true);
			JeepGlassInsideObj.SetActive(true);
			GlassSmashSound.pitch = 1f;
			GlassSmashSound.Play();
			JeepGlassBreaking = true;
			OurDinoMainLoop.AwayTweenerBegin();
		}
		else
		{
			if(OurDinoMainLoop.BulletHitSomething == false)
			{
				Instantiate(HitParticles, RayHitSomething.point, RayHitSomething.transform.rotation);
				AudioSource.PlayClipAtPoint(HitSound, RayHitSomething.transform.position, 0.6f);
			}
		}
	}
	
	/// <summary>
	/// Also reached by an OnFire message. It uses the GunAimer's last hit, not HitPoint, and
	/// shatters the windscreen when either glass rigidbody was hit.
	/// </summary>
	public void OnFire(Vector3 HitPoint)
	{
		if(OurGunAimer.RayHitSomething.rigidbody == JeepGlassFrontRigidBody)
		{
			JeepWindScreenObj.SetActive(false);
			JeepGlassFrontObj.SetActive(true);
			JeepGlassInsideObj.SetActive(true);
			GlassSmashSound.pitch = 1f;
			GlassSmashSound.Play();
			JeepGlassBreaking = true;
			OurDinoMainLoop.AwayTweenerBegin();
		}
		else if(OurGunAimer.RayHitSomething.rigidbody == JeepGlassInsideRigidBody)
		{
			JeepWindScreenObj.SetActive(false);
			JeepGlassFrontObj.SetActive(true);
			JeepGlassInsideObj.SetActive(true);
			GlassSmashSound.pitch = 1f;
			GlassSmashSound.Play();
			JeepGlassBreaking = true;
			OurDinoMainLoop.AwayTweenerBegin();
		}
	}
	
	/// <summary>
	/// Called every Update. Once the front glass animation has stopped, the broken pieces are
	/// hidden and the breaking flag is cleared.
	/// </summary>
	public void JeepGlassSmash()
	{
		if(JeepGlassBreaking == true)
		{
			if(JeepGlassFrontAnimation.isPlaying == false)
			{
				JeepGlassBreaking = false;
				JeepGlassFrontObj.SetActive(false);
				JeepGlassInsideObj.SetActive(false);
			}
		}
	}
	
	public void GasLevels()
	{
		if(OurSceneController.GamePaused == true || UnlimtedGas == true)
		{
			return;
		}
		// Fuel drops 1% every 76 frames, so a full tank lasts 7600 driving frames. An empty tank
		// takes a spare can and refills to 100%. With no cans left, an exit is attempted on each
		// tick.
		GasLevelCountNo +=1;
		if(GasLevelCountNo > 75)
		{
				GasLevelCountNo = 0;
		
				if(GasLevelNo > 0)
				{
					GasLevelNo -=1;
					GasCansPercentLabel.text = GasLevelNo.ToString("f0") + "%";
				}
				else if(GasCansNo > 0)
				{
					GasLevelNo = 100;
					GasCansNo -=1;
					GasCansNoLabel.text = "x" + GasCansNo.ToString("f0");
					GasCansPercentLabel.text = GasLevelNo.ToString("f0") + "%";
				}
				else
				{
				JeepExitSetup();
				}
				// The fuel state is saved after every drain tick, so it carries over between
				// sessions.
				PlayerPrefs.SetInt("GasCansNo", GasCansNo);
				PlayerPrefs.SetInt("GasLevelNo", GasLevelNo);
				PlayerPrefs.Save();
		}
		// Gauge icons: above 70% uses index 3, 36 to 70% uses 2, 11 to 35% uses 1, and 10% or less
		// uses 0.
		if(GasLevelNo > 70)
		{
		GasCansGUIImageObj[3].SetActive(true);
		GasCansGUIImageObj[2].SetActive(false);
		GasCansGUIImageObj[1].SetActive(false);
		GasCansGUIImageObj[0].SetActive(false);
		}
		else if(GasLevelNo > 35)
		{
		GasCansGUIImageObj[2].SetActive(true);
		GasCansGUIImageObj[3].SetActive(false);
		GasCansGUIImageObj[1].SetActive(false);
		GasCansGUIImageObj[0].SetActive(false);
		}
		else if(GasLevelNo > 10)
		{
		GasCansGUIImageObj[1].SetActive(true);
		GasCansGUIImageObj[3].SetActive(false);
		GasCansGUIImageObj[2].SetActive(false);
		GasCansGUIImageObj[0].SetActive(false);
		}
		else
		{
		GasCansGUIImageObj[0].SetActive(true);
		GasCansGUIImageObj[3].SetActive(false);
		GasCansGUIImageObj[2].SetActive(false);
		GasCansGUIImageObj[1].SetActive(false);
		}

	}
	
	public void ZoomSfxOn()
	{
		if(ZoomSound.isPlaying == false)
		{
			ZoomSound.Play();
		}
	}
	public void ZoomSfxOff()
	{
		ZoomSound.Stop();
	}
	
	
	public void ZoomCheckSfxOff()
	{
		// Zoom sound stops only if the slider has not moved since the last ZoomTouched.
		if(OldZoomKeyY ==ZoomKeyY)
		{
			ZoomSound.Stop();
		}
	}
	public void ZoomTouched()
	{
		// Slider path. Recording OldZoomKeyY here is what lets ZoomCheckSfxOff detect a still
		// slider.
		ZoomKeyY = ScopeZoomSliderUI.sliderValue;
		OldZoomKeyY = ZoomKeyY;
		ZoomTouchUpdate();
	}
	public void ZoomKeyTouch()
	{
		// Keyboard path. The value is clamped to 0..1 and mirrored to the slider before the camera
		// is updated.
		ZoomKeyY = Mathf.Clamp(ZoomKeyY, 0f, 1f);
		ScopeZoomSliderUI.sliderValue = ZoomKeyY;
		ZoomTouchUpdate();
	}
	public void ZoomTouchUpdate()
	{
		// Field of view runs from 60 at zoom 0 down to a floor of 1, and the far clip and fog grow
		// by the same amount the view narrows. For example, zoom 0.5 gives a 30-degree view and
		// FarClipPlaneMax + 30. Zoom 1 gives 1 and FarClipPlaneMax + 59.
		ZoomLength = 60 - (60 * ZoomKeyY);
		if(ZoomLength < 1)
		{
			ZoomLength = 1;
		}
		OurCamera.farClipPlane = FarClipPlaneMax + (60 - ZoomLength);
		distances[2] = OurCamera.farClipPlane;
		OurCamera.layerCullDistances = distances;
		OurCamera.fieldOfView = ZoomLength;
		RenderSettings.fogEndDistance = FarClipPlaneMax + (60 - ZoomLength);
	}
	
	
	
	
	public void FireButtonClicked()
	{
		// Firing is ignored while the main loop reports that a bullet has already hit something.
		if(OurDinoMainLoop.BulletHitSomething == true)
		{
			return;
		}
		ZoomSound.Stop();
		ZoomSfx = false;
		// The braceless if wraps the whole DisplayScope block, so both the cooldown and a visible
		// scope are required to fire. Cooldown is 0.5 s, or 0.75 s after the third round, which
		// also reloads.
		if(Time.time > (MinTimeBetweenPlays + TimeSinceLastPlay))
        if(DisplayScope == true)
			{
			
        	TimeSinceLastPlay = Time.time;
			RadarObj.SetActive(false);
			PauseAreaObj.SetActive(false);
			TouchScreenObj.SetActive(false);
			ZoomOffButtonObj.SetActive(false);
			
			RiffleFireSound.Play();
		
			JeepRifleBulletsNo -=1;
			if(JeepRifleBulletsNo < 1)
			{
				RiffleReloadSound.Play();
				MinTimeBetweenPlays = 0.75f;
				JeepRifleBulletsNo = 3;
			}
			else
			{
				MinTimeBetweenPlays = 0.5f;
			}
			RiffleBulletSetup();
			
			
			
			
			OurDinoMainLoop.BulletHitSomething = false;
			// If a bullet camera shot is still in flight, a new trigger resolves it with a ray
			// over its remaining range. Otherwise a new shot is traced from the camera.
			if (BulletFiring == true && Physics.Raycast(BulletTransform.position, BulletTransform.TransformDirection(Vector3.forward), out RayHitSomething, 145-(BulletDistance), BulletLayerMask))
            {
				HitSomething();
	    		EndBulletCam();
	        }
	        else
	        {
	        BulletTransform.position = CameraTransform.position;
	        BulletTransform.rotation = CameraTransform.rotation;
	        // Targets within 30 units are hit at once without the bullet camera.
	        if (Physics.Raycast(BulletTransform.position, BulletTransform.TransformDirection(Vector3.forward), out RayHitSomething, 30, BulletLayerMask))
            {
				HitSomething();
	    		EndBulletCam();
	        }
	        else
	        {
	        BulletFiring = true;
			// A longer shot starts the bullet camera 1.25 units ahead of the view and hides the
			// main camera. RiffleFire then moves the bullet each frame.
			BulletTransform.position = BulletTransform.position + BulletTransform.TransformDirection(Vector3.forward*1.25f);
			
			//The Variables Below are for the Bullet in the SlowMo
			RiffleBulletObj.SetActive(true);
			BulletSpeed = 2.5f;
			BulletDistance = 0;
	        BulletHeight = 0;
	        BulletHitWait = 0;
	        if(MobileVersion == false)
	        {
	        BulletCamera.farClipPlane = 60;
	        }
	        BulletCamFieldView = 90;
	        BulletCamera.fieldOfView = BulletCamFieldView;
	        BulletCamViewAm = 0;
	        BulletSlowMo = false;
	        Bullet60ImageObj.SetActive(false);
			
			ScopeZoomGUIObj.SetActive(false);
			JoystickGUIObj.SetActive(false);
			TouchRiffleObj.SetActive(true);
			
			CameraObj.SetActive(false);
	        }
 		 	}
		}
	        
	            
	        
	}
	
	/// <summary>
	/// Moves a bullet in flight once per Update. In slow motion it creeps back by BulletDistance ×
	/// 0.0003 per frame and ends after 120 frames.
	/// </summary>
	public void RiffleFire()
	{
		if(BulletFiring == true)
			{
			if(BulletSlowMo == true)
			{
				BulletHitWait +=1;
				if(BulletHitWait > 120)
				{
					EndBulletCam();
				}
				BulletTransform.position = BulletTransform.position + (BulletTransform.TransformDirection(Vector3.forward*(-(BulletDistance*0.0003f))));
				BulletCamera.fieldOfView = 45;
			}
			else
			{
				// The 8-unit probe is longer than the largest step of 2.5, so the bullet cannot
				// pass through a target between frames.
				if (Physics.Raycast(BulletTransform.position, BulletTransform.TransformDirection(Vector3.forward), out RayHitSomething, 8, BulletLayerMask))
            	{
					HitSomething();
	    			EndBulletCam();
	       		}
	        	else
	        	{
	        	// Past 25 units the field of view narrows by a step that grows 0.025 each frame,
	        	// so it shrinks faster and faster until it drops to 25 or below.
	        	if(BulletCamFieldView > 25 && BulletDistance > 25)
	        	{
				BulletCamFieldView -= BulletCamViewAm;
				BulletCamera.fieldOfView = BulletCamFieldView;
				BulletCamViewAm +=0.025f;
	        	}
				BulletTransform.position = BulletTransform.position + BulletTransform.TransformDirection(Vector3.forward*BulletSpeed);
	        	// Drop per frame grows by 0.0000011 each frame and speed decays by 0.0002 down to
	        	// 0.1. Together they bend and slow the path.
	        	float BulleHeightAmount = BulletTransform.position.y - BulletHeight;
	        	Vector3 BulletTransformPos = BulletTransform.position;
	        	BulletTransformPos.y = BulleHeightAmount;
	        	BulletTransform.position = BulletTransformPos;
	        	BulletHeight += 0.0000011f;
				BulletSpeed -= 0.0002f;
				if(BulletSpeed < 0.1f)
				{
				BulletSpeed = 0.1f;
				}
				BulletDistance = Vector3.Distance(BulletTransform.position, CameraTransform.position);
			
				// A shot that hits nothing ends once the bullet is more than 175 units from the
				// camera.
				if (BulletDistance > 175)
            	{
           	 		EndBulletCam();
            	}
	       		}
       		}
		   	}
	}
	/// <summary>
	/// All round icons are cleared, then icons 1 to N are shown for N rounds. For example, 2 rounds
	/// shows icons 1 and 2.
	/// </summary>
	public void RiffleBulletSetup()
	{
		RiffleBulletGUIObj[1].SetActive(false);
		RiffleBulletGUIObj[2].SetActive(false);
		RiffleBulletGUIObj[3].SetActive(false);
		if(JeepRifleBulletsNo >= 1)
		{
		RiffleBulletGUIObj[1].SetActive(true);
		}
		if(JeepRifleBulletsNo >= 2)
		{
		RiffleBulletGUIObj[2].SetActive(true);
		}
		if(JeepRifleBulletsNo >= 3)
		{
		RiffleBulletGUIObj[3].SetActive(true);
		}
	}
	
	/// <summary>
	/// Returns the jeep to its start pose with every state flag cleared, the windscreen whole and
	/// the jeep GUI hidden. It also turns off ReverseRequiresStop.
	/// </summary>
	public void Restart ()
	{
		RangerDead = false;
		HumanTransform = OurSceneController.RangerTransform;
		HighestVersion = OurSceneController.HighestVersion;
		MobileVersion = OurSceneController.MobileVersion;
		JeepAllObj.SetActive(true);
		JeepEnter = false;
		JeepExit = false;
		JeepPickRiffle = false;
		JeepLayRiffle = false;
		ScopeZooming = false;
		DisplayScope = false;
		BulletFiring = false;
		CarSmokeObj.SetActive(false);
		HumanSubRealShadowObj.SetActive(false);
		HumanWaterSplash.SetActive(false);
		HumanSubWaterSplash.SetActive(false);
		WaterSplash.SetActive(false);
		JeepTransform.position = JeepStartTransform.position;
		JeepTransform.rotation = JeepStartTransform.rotation;
		JeepGlassBreaking = false;
		JeepWindScreenObj.SetActive(true);
		JeepGlassFrontObj.SetActive(false);
		JeepGlassInsideObj.SetActive(false);
		JeepShadwoRealObj.SetActive(false);
		JeepShadwoObj.SetActive(false);
		if(HighestVersion == true)
		{
		JeepShadwoRealObj.SetActive(true);
		}
		else
		{
		JeepShadwoObj.SetActive(true);
		}
		JeepDoorRealShadowObj.SetActive(false);
		JeepRiffleAnimation["RiffleInJeep"].speed = 1;
		JeepRiffleAnimation.Play("RiffleInJeep");
		ZoomOffButtonObj.SetActive(false);
		TouchRiffleObj.SetActive(false);
		TouchScreenObj.SetActive(false);
		ZoomScopeImage.SetActive(false);
		GasCansGUIObj.SetActive(false);
		WalkButtonGUIObj.SetActive(false);
		ZoomGUIObj.SetActive(false);
		WalkButtonGUIObj.SetActive(false);
		ZoomGUIObj.SetActive(false);
		ReverseRequiresStop = false;
		// StopJeep does its full stop only if the jeep was being driven. CanJeepDrive is cleared
		// afterwards in either case.
		StopJeep();
		CanJeepDrive = false;
	}
	
	/// <summary>
	/// When JeepOn is false the whole jeep is hidden. The return below then skips the full stop
	/// unless the jeep was being driven.
	/// </summary>
	public void StopJeep()
	{
		if(JeepOn == false)
		{
			JeepAllObj.SetActive(false);
			JeepShadwoRealObj.SetActive(false);
			JeepShadwoObj.SetActive(false);
			JeepWindScreenObj.SetActive(false);
		}
		if(CanJeepDrive == false)
		{
			return;
		}
		
		HumanSubObj.SetActive(false);
		CarSmokeObj.SetActive(false);
		CanJeepDrive = false;
		speedForward = 0;
		EngineIdleSound.volume = 0.8f;
		EngineIdleSound.Stop();
		steerValue = 0;
		handbrakeValue = 1;
		// With CanJeepDrive now false, SendInput zeroes all inputs and applies full handbrake to
		// the car before the wheels are disabled.
		SendInput(Cars[0]);
		OurCarWheel1.CanJeepDrive = false;
		OurCarWheel2.CanJeepDrive = false;
		OurCarWheel3.CanJeepDrive = false;
		OurCarWheel4.CanJeepDrive = false;
		JeepEnterCounterObj.SetActive(false);
		JeepRigidBody.velocity = Vector3.zero;
		JeepRigidBody.angularVelocity = Vector3.zero;
		JeepRigidBody.WakeUp();
		// Velocities are zeroed and the body is made kinematic, so the jeep stays where it stopped
		// until JeepEnterSetup releases it.
		JeepRigidBody.isKinematic = true;
		WaterSplash.SetActive(false);
		HeartBeatSound.Stop();
		if(JeepOn == false)
		{
			JeepAllObj.SetActive(false);
			JeepShadwoRealObj.SetActive(false);
			JeepShadwoObj.SetActive(false);
			JeepWindScreenObj.SetActive(false);
		}
	}
}
