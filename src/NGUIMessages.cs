/*
 * Runs the pause map. PauseClicked pauses the scene, hides the play controls and starts the
 * ScrollQuestOpen animation, and Update then drives a small state machine on MapScrollOpening,
 * MapScrollClosing and MapIsShowing. Past 40% of the open animation the map fades in, and once the
 * animation stops, marker objects are moved over the world objects they stand for.
 * PauseResumeClicked hides the map at once and cross-fades to ScrollQuestClose; when that stops,
 * Update unpauses the animals and restores the controls that match the current weapon and vehicle.
 * Restart returns the flags and markers to the closed state.
 */
using UnityEngine;

public class NGUIMessages : MonoBehaviour {

	/// <summary>
	/// This component's own pause flag, cleared only by Restart; the pause itself is set on
	/// OurSceneController and OurShooterGameCamera.
	/// </summary>
	public bool GamePaused;

	//Menu Scripts
	public bool MobileVersion = false;

	//Map Stuff
	
	public GameObject MapObj;
	/// <summary>
	/// Seven map fade tweeners, each reset and re-enabled together so they replay from the start
	/// every time the map opens.
	/// </summary>
	public UITweener MapTweenAlpha;
	public UITweener MapQuestScrollAlpha;
	public UITweener MapOptionsScrollAlpha;
	public UITweener MapHomeAlpha;
	public UITweener MapCompassAlpha;
	public UITweener MapQuestWordAlpha;
	public UITweener MapOptionsWordAlpha;
	public GameObject MapScrollObj;
	/// <summary>
	/// Plays ScrollQuestOpen and ScrollQuestClose; Update polls its normalizedTime and IsPlaying to
	/// time each phase.
	/// </summary>
	public Animation MapScrollAnimation;
	/// <summary>
	/// True from the moment the open fade starts until the close animation ends, so it also selects
	/// between the pause keys and the resume key.
	/// </summary>
	public bool MapIsShowing;
	/// <summary>
	/// Set by PauseClicked and cleared when the open animation stops; while true, Update skips the
	/// closing branch and keyboard input.
	/// </summary>
	public bool MapScrollOpening;
	/// <summary>
	/// Set by PauseResumeClicked and cleared once ScrollQuestClose stops, which is when the game
	/// actually resumes.
	/// </summary>
	public bool MapScrollClosing;
	
	//Men Keeper Map Stuff
	public GameObject MapAllObjects;
	public GameObject MapCamera;
	/// <summary>
	/// Read when the map finishes opening to show or hide the matching vehicle marker.
	/// </summary>
	public bool MapHorseOn;
	public bool MapBikeOn;
	public bool MapJeepOn;
	public GameObject MapHorseObj;
	public GameObject MapBikeObj;
	public GameObject MapJeepObj;
	
	/// <summary>
	/// World objects whose x and z the map markers copy.
	/// </summary>
	public Transform MapAssassinTransform;
	public Transform MapRangerTransform;
	public Transform MapJeepTransform;
	public Transform MapBikeTransform;
	public Transform MapHorseTransform;
	public Transform MapElephantTransform;
	public Transform MapGiraffeTransform;
	public Transform MapReedBuckTransform;
	public Transform MapWildeBeastTransform;
	public Transform MapZebraTransform;
	public Transform MapRhinoTransform;
	public Transform MapLionTransform;
	public Transform MapLionessTransform;
	public Transform MapBearTransform;
	public Transform MapWolfTransform;
	public Transform MapMammothTransform;
	public Transform MapMegalocerosTransform;
	public Transform MapSabertoothTransform;
	public Transform MapWoolyRhinoTransform;
	public Transform MapDilophosaurusTransform;
	public Transform MapTRexTransform;
	public Transform MapTriceratopsTransform;
	public Transform MapParasaurolohusTransform;
	public Transform MapEuoplocephalusTransform;
	public Transform MapSpinosaurusTransform;
	
	/// <summary>
	/// Map markers; each one is moved onto its world transform with a fixed y.
	/// </summary>
	public Transform MapGCAssassinTransform;
	public Transform MapGCRangerTransform;
	public Transform MapGCJeepTransform;
	public Transform MapGCBikeTransform;
	public Transform MapGCHorseTransform;
	
	public GameObject MapGCAssassinObj;
	public GameObject MapGCRangerObj;
	public GameObject MapGCJeepObj;
	public GameObject MapGCBikeObj;
	public GameObject MapGCHorseObj;
	
	public Transform MapGCElephantTransform;
	public Transform MapGCGiraffeTransform;
	public Transform MapGCReedBuckTransform;
	public Transform MapGCWildeBeastTransform;
	public Transform MapGCZebraTransform;
	public Transform MapGCRhinoTransform;
	public Transform MapGCLionTransform;
	public Transform MapGCLionessTransform;
	public Transform MapGCBearTransform;
	public Transform MapGCWolfTransform;
	public Transform MapGCMammothTransform;
	public Transform MapGCMegalocerosTransform;
	public Transform MapGCSabertoothTransform;
	public Transform MapGCWoolyRhinoTransform;
	public Transform MapGCDilophosaurusTransform;
	public Transform MapGCTRexTransform;
	public Transform MapGCTriceratopsTransform;
	public Transform MapGCParasaurolohusTransform;
	public Transform MapGCEuoplocephalusTransform;
	public Transform MapGCSpinosaurusTransform;
	
	/// <summary>
	/// Quest animal markers indexed by OurQuest.AnimalQuestNo; the loops here hide entries 1 to 20,
	/// so those must be assigned, and the quest number must be below 30.
	/// </summary>
	public GameObject[] MapGCObj=new GameObject[30];
	/// <summary>
	/// Shared loop counter, reused by Update, PauseResumeClicked and Restart.
	/// </summary>
	public int iLoop;
	
	//Camera Stuff
	public bool GyroOn;
	public Camera GameCamera;
	/// <summary>
	/// Field of view saved by PauseClicked before it forces 60, so the rifle path can restore it on
	/// resume.
	/// </summary>
	public float GameCameraOldView;

	//Buttons Stuff
	public GameObject GunFireObj;
	public GameObject GunAimTarget;
	public GameObject JoyLeftObj;
	public GameObject JoyRightObj;
	public GameObject PauseButtonObj;
	public GameObject RiffleAllObj;
	public GameObject ScopeHDObj;
	public GameObject SliderZoomObj;
	public GameObject JeepZoom;
	public GameObject WalkButtonBike;
	public GameObject WalkButtonJeep;
	public GameObject WalkButtonHorse;
	/// <summary>
	/// Records whether the aim target was visible when the pause began.
	/// </summary>
	public bool WasGunAimTargetOn;

	public AudioSource ButtonSound;
	public AudioSource ScrollSound;

	//Animals And Player
	public GameObject AnimalsObj;
	
	//Scripts
	public DinosaurMainLoop OurDinoMainLoop;
	public UIJoystick OurUIJoystick;
	public CarMain OurJeep;
	public BikeMain OurBike;
    public AHorseCharacterController OurHorse;       
	public Quest OurQuest;
	public SceneController OurSceneController;    
	public ShooterGameCamera OurShooterGameCamera;   
	public AIHumanCharacterControllerJS OurAIHumanCharController;
	public WeaponStateController OurWeaponStateController;  


	public void  Update (){
		
		// Opening takes priority; closing and keyboard input are checked only when no opening is
		// in progress.
		if (MapScrollOpening){
			// Past 40% of the open animation the map begins fading in; MapIsShowing makes this run
			// once per opening rather than every frame.
			if (MapScrollAnimation["ScrollQuestOpen"].normalizedTime>0.4f){
		     	if (MapIsShowing==false){
					MapIsShowing=true; 
					MapObj.SetActive(true);
					
					MapTweenAlpha.Reset();
					MapTweenAlpha.enabled = true;
					MapQuestScrollAlpha.Reset();
					MapQuestScrollAlpha.enabled = true;
					MapOptionsScrollAlpha.Reset();
		    		MapOptionsScrollAlpha.enabled = true;
		     		MapHomeAlpha.Reset();
		    		MapHomeAlpha.enabled = true;
		     		MapCompassAlpha.Reset();
		     		MapCompassAlpha.enabled = true;
		     		MapQuestWordAlpha.Reset();
		     		MapQuestWordAlpha.enabled = true;
		     		MapOptionsWordAlpha.Reset();
		     		MapOptionsWordAlpha.enabled = true;
		    	}
	     	}
		   
		   // When the open animation has stopped, the map setup below runs once, because
		   // MapScrollOpening is cleared first.
		   if (MapScrollAnimation.IsPlaying("ScrollQuestOpen")==false){
		     MapScrollOpening=false;
		     MapAllObjects.SetActive(true);
		
			// Each marker takes its world object's x and z with a fixed y: characters and vehicles
			// use 11 to 15 and animals 1 to 8. For example, an Assassin at (120, 3, -40) puts its
			// marker at (120, 15, -40).
			MapGCAssassinTransform.position=MapAssassinTransform.position ;
			int temp = 15;
			float tempposy;
			MapGCAssassinTransform.position = new Vector3(MapGCAssassinTransform.position.x,tempposy=temp,MapGCAssassinTransform.position.z);
		
			MapGCRangerTransform.position=MapRangerTransform.position ;
			temp = 14;
			float tempposyMRT;
			MapGCRangerTransform.position = new Vector3(MapGCRangerTransform.position.x,tempposyMRT=temp,MapGCRangerTransform.position.z);
		 
			MapGCJeepTransform.position=MapJeepTransform.position ;
			temp = 13;
			float tempposyMJT;
			MapGCJeepTransform.position = new Vector3(MapGCJeepTransform.position.x,tempposyMJT=temp,MapGCJeepTransform.position.z);
		 
			MapGCBikeTransform.position=MapBikeTransform.position ;
			temp = 12;
			float tempposyMBT;
			MapGCBikeTransform.position = new Vector3(MapGCBikeTransform.position.x,tempposyMBT=temp,MapGCBikeTransform.position.z);
		   
			MapGCHorseTransform.position=MapHorseTransform.position ;
			temp = 11;
			float tempposyMHT;
			MapGCHorseTransform.position = new Vector3(MapGCHorseTransform.position.x,tempposyMHT=temp,MapGCHorseTransform.position.z);
		
			MapGCElephantTransform.position=MapElephantTransform.position ;
			temp = 4;
			float tempposyMET;
			MapGCElephantTransform.position = new Vector3(MapGCElephantTransform.position.x,tempposyMET=temp,MapGCElephantTransform.position.z);
		
			MapGCGiraffeTransform.position=MapGiraffeTransform.position ;
			temp = 5;
			float tempposyMGT;
			MapGCGiraffeTransform.position = new Vector3(MapGCGiraffeTransform.position.x,tempposyMGT=temp,MapGCGiraffeTransform.position.z);
		
			MapGCReedBuckTransform.position=MapReedBuckTransform.position ;
			temp = 1;
			float tempposyMRBT;
			MapGCReedBuckTransform.position = new Vector3(MapGCReedBuckTransform.position.x,tempposyMRBT=temp,MapGCReedBuckTransform.position.z);
		
			MapGCWildeBeastTransform.position=MapWildeBeastTransform.position ;
			temp = 2;
			float tempposyMWBT;
			MapGCWildeBeastTransform.position = new Vector3(MapGCWildeBeastTransform.position.x,tempposyMWBT=temp,MapGCWildeBeastTransform.position.z);
		   
			MapGCZebraTransform.position=MapZebraTransform.position ;
			temp = 3;
			float tempposyMZT;
			MapGCZebraTransform.position = new Vector3(MapGCZebraTransform.position.x,tempposyMZT=temp,MapGCZebraTransform.position.z);
		
			MapGCRhinoTransform.position=MapRhinoTransform.position ;
			temp = 6;
			float tempposyMRhT;
			MapGCRhinoTransform.position = new Vector3(MapGCRhinoTransform.position.x,tempposyMRhT=temp,MapGCRhinoTransform.position.z);
		
			MapGCLionTransform.position=MapLionTransform.position ;
			temp = 7;
			float tempposyMLT;
			MapGCLionTransform.position = new Vector3(MapGCLionTransform.position.x,tempposyMLT=temp,MapGCLionTransform.position.z);
		
			MapGCLionessTransform.position=MapLionessTransform.position ;
			temp = 8;
			float tempposyMLeT;
			MapGCLionessTransform.position = new Vector3(MapGCLionessTransform.position.x,tempposyMLeT=temp,MapGCLionessTransform.position.z);
		
			MapGCBearTransform.position=MapBearTransform.position ;
			temp = 5;
			float tempposyMBeT;
			MapGCBearTransform.position = new Vector3(MapGCBearTransform.position.x,tempposyMBeT=temp,MapGCBearTransform.position.z);
		
			MapGCWolfTransform.position=MapWolfTransform.position ;
			temp = 4;
			float tempposyMWT;
			MapGCWolfTransform.position = new Vector3(MapGCWolfTransform.position.x,tempposyMWT=temp,MapGCWolfTransform.position.z);
		
			MapGCMammothTransform.position=MapMammothTransform.position ;
			temp = 2;
			float tempposyMMT;
			MapGCMammothTransform.position = new Vector3(MapGCMammothTransform.position.x,tempposyMMT=temp,MapGCMammothTransform.position.z);
		
			MapGCMegalocerosTransform.position=MapMegalocerosTransform.position ;
			temp = 1;
			float tempposyMMeT;
			MapGCMegalocerosTransform.position = new Vector3(MapGCMegalocerosTransform.position.x,tempposyMMeT=temp,MapGCMegalocerosTransform.position.z);
		
			MapGCSabertoothTransform.position=MapSabertoothTransform.position ;
			temp = 6;
			float tempposyMST;
			MapGCSabertoothTransform.position = new Vector3(MapGCSabertoothTransform.position.x,tempposyMST=temp,MapGCSabertoothTransform.position.z);
		
			MapGCWoolyRhinoTransform.position=MapWoolyRhinoTransform.position ;
			temp = 3;
			float tempposyMWRT;
			MapGCWoolyRhinoTransform.position = new Vector3(MapGCWoolyRhinoTransform.position.x,tempposyMWRT=temp,MapGCWoolyRhinoTransform.position.z);
		
			MapGCDilophosaurusTransform.position=MapDilophosaurusTransform.position ;
			temp = 4;
			float tempposyMDT;
			MapGCDilophosaurusTransform.position = new Vector3(MapGCDilophosaurusTransform.position.x,tempposyMDT=temp,MapGCDilophosaurusTransform.position.z);
		
			MapGCTRexTransform.position=MapTRexTransform.position ;
			temp = 5;
			float tempposyMTRT;
			MapGCTRexTransform.position = new Vector3(MapGCTRexTransform.position.x,tempposyMTRT=temp,MapGCTRexTransform.position.z);
		
			MapGCTriceratopsTransform.position=MapTriceratopsTransform.position ;
			temp = 2;
			float tempposyMTrT;
			MapGCTriceratopsTransform.position = new Vector3(MapGCTriceratopsTransform.position.x,tempposyMTrT=temp,MapGCTriceratopsTransform.position.z);
		
			MapGCParasaurolohusTransform.position=MapParasaurolohusTransform.position ;
			temp = 1;
			float tempposyMPT;
			MapGCParasaurolohusTransform.position = new Vector3(MapGCParasaurolohusTransform.position.x,tempposyMPT=temp,MapGCParasaurolohusTransform.position.z);
		
			MapGCEuoplocephalusTransform.position=MapEuoplocephalusTransform.position ;
			temp = 3;
			float tempposyMEuT;
			MapGCEuoplocephalusTransform.position = new Vector3(MapGCEuoplocephalusTransform.position.x,tempposyMEuT=temp,MapGCEuoplocephalusTransform.position.z);
		
			MapGCSpinosaurusTransform.position=MapSpinosaurusTransform.position ;
			temp = 6;
			float tempposyMST2T;
			MapGCSpinosaurusTransform.position = new Vector3(MapGCSpinosaurusTransform.position.x,tempposyMST2T=temp,MapGCSpinosaurusTransform.position.z);
			
			// Every quest marker from 1 to 20 is hidden, then only the current quest animal's
			// marker is shown.
			for (iLoop=1  ; iLoop<=20  ; iLoop++){
		    	MapGCObj[iLoop].SetActive(false);
		  	}
		  MapGCObj[OurQuest.AnimalQuestNo].SetActive(true); 
		  	
		  // Vehicle markers follow the MapHorseOn, MapBikeOn and MapJeepOn flags.
		  if (MapHorseOn==true){MapHorseObj.SetActive(true);}else{MapHorseObj.SetActive(false);}
		  if (MapBikeOn==true){MapBikeObj.SetActive(true);}else{MapBikeObj.SetActive(false);}
		  if (MapJeepOn==true){MapJeepObj.SetActive(true);}else{MapJeepObj.SetActive(false);}
		   }
		  }
           else if (MapScrollClosing){
		   // The game resumes only once the close animation has finished, not at the moment resume
		   // is clicked.
		   if (MapScrollAnimation.IsPlaying("ScrollQuestClose")==false){
		     	MapScrollClosing=false;
		    	MapIsShowing=false; 
		    	// Animals that received MakePause on opening now receive UnPause; objects without
		    	// a handler are skipped.
		    	AnimalsObj.BroadcastMessage("UnPause",SendMessageOptions.DontRequireReceiver); 
		    	MapScrollObj.SetActive(false);
		     	MapTweenAlpha.Reset();
		     	MapTweenAlpha.enabled = true;
		     	MapTweenAlpha.Reset();
		     	OurSceneController.GamePaused=false;
		    
		     	// The aim target first follows whether a gun is out; the rifle branch below may
		     	// turn it on again.
		     	if (OurWeaponStateController.gunOn==true){GunAimTarget.SetActive(true);}else{GunAimTarget.SetActive(false);}
		    
		     	JoyLeftObj.SetActive(true); 
		    	JoyRightObj.SetActive(true); 
		    	// In the rifle-from-jeep mode the scope UI returns and the field of view saved by
		    	// PauseClicked is restored.
		    	if (OurJeep.JeepPickRiffle==true){
		      		GunAimTarget.SetActive(true);
		      		ScopeHDObj.SetActive(true);
		      		RiffleAllObj.SetActive(true);
			  		SliderZoomObj.SetActive(true);  
			  		GameCamera.fieldOfView=GameCameraOldView; 
		    	}
		   		
		     	// Walk and zoom buttons come back only for the vehicle currently in use.
		     	if (OurJeep.CanJeepDrive==true){
		     		WalkButtonJeep.SetActive(true); 
		     		JeepZoom.SetActive(true); 
		   		}

		    	if (OurBike.BikeRide==true){
		    	 	WalkButtonBike.SetActive(true); 
		    	}

		     	if (OurHorse.HorseRide==true){
		     		WalkButtonHorse.SetActive(true); 
		     	}
             
		    	PauseButtonObj.SetActive(true); 
		     	OurShooterGameCamera.GamePaused=false;
			}
		}else if (!MobileVersion){//Not Mobile Version
            // Keyboard shortcuts are read only on non-mobile builds and only while no scroll
            // animation is running: Escape or M opens the map, and Space closes it.
            if (!MapIsShowing){  
                if (Input.GetKeyDown (KeyCode.Escape)) {
					PauseClicked();
				}
	        
				if (Input.GetKeyDown (KeyCode.M)) {
					PauseClicked();
				}
            }
            else{
            	if (Input.GetKeyDown (KeyCode.Space)) {
					PauseResumeClicked();
				}

            }
        }
	}

	/// <summary>
	/// Opens the quest panel if it is not already up, then starts closing the map.
	/// </summary>
	public void QuestClicked(){
		if (OurQuest.AnimalQuestShowing==false){
			OurQuest.QuestOpen();
		}
		PauseResumeClicked();
	}

	/// <summary>
	/// Both guards stop a second pause; without the first, a repeat call would save 60 as
	/// GameCameraOldView and the earlier zoom would be lost.
	/// </summary>
	public void PauseClicked(){
		if (OurSceneController.GamePaused==true){return;}
		if (OurAIHumanCharController.RangerDead==true){return;}
		OurUIJoystick.ResetJoystick();
		ButtonSound.Play();
		GameCameraOldView=GameCamera.fieldOfView;
		GameCamera.fieldOfView=60; //set game ca,ere quest view zoom
		// Any quest panel is closed first and QuestOpening is cleared before the map scroll
		// starts.
		if (OurQuest.QuestObj.activeSelf==true){
			OurQuest.QuestClose();
		}//Close Quest
		OurQuest.QuestOpening=false;
		// MapScrollOpening hands control to Update, which finishes the opening once the animation
		// has played.
		MapScrollOpening=true;
		// Every object under AnimalsObj with a MakePause method receives it with the argument 999;
		// others are skipped.
		AnimalsObj.BroadcastMessage("MakePause",999,SendMessageOptions.DontRequireReceiver); 
		MapScrollObj.SetActive(true);
		MapScrollAnimation.Play("ScrollQuestOpen");
		OurSceneController.GamePaused=true;
		OurShooterGameCamera.GamePaused=true;
		// The HUD is hidden next; closing rebuilds it from weapon and vehicle state rather than
		// from what was hidden here.
		if (GunAimTarget.activeSelf==true){WasGunAimTargetOn=true;}else{WasGunAimTargetOn=false;}
		OurAIHumanCharController.ItemVeiwClose();
		WalkButtonBike.SetActive(false); 
		WalkButtonJeep.SetActive(false); 
		WalkButtonHorse.SetActive(false);
		JeepZoom.SetActive(false); 
		GunAimTarget.SetActive(false);
		JoyLeftObj.SetActive(false); 
		JoyRightObj.SetActive(false);
		PauseButtonObj.SetActive(false);
		ScopeHDObj.SetActive(false);
		RiffleAllObj.SetActive(false);
		SliderZoomObj.SetActive(false);
		
		// On Android builds without ad removal, the free version calls the static ShowAds method
		// on the current activity's class through JNI.
		if( OurDinoMainLoop.AndroidVersion==true && OurDinoMainLoop.AdRemove==false){	
		if (OurDinoMainLoop.FreeVersion==true){
         AndroidJavaClass unityPlayer = new AndroidJavaClass
            ("com.unity3d.player.UnityPlayer");
		 AndroidJavaObject activityInstance = unityPlayer.GetStatic<AndroidJavaObject>
            ("currentActivity");
         activityInstance.CallStatic("ShowAds");
		}
		}
	}
	
	/// <summary>
	/// Starts resuming without any state check: the map and markers vanish at once, and Update
	/// completes the resume after ScrollQuestClose ends. Clearing MapScrollOpening also cancels an
	/// opening that is still in progress.
	/// </summary>
	public void PauseResumeClicked(){
		MapScrollClosing=true;
		MapScrollOpening=false;
		MapObj.SetActive(false);
		MapAllObjects.SetActive(false);
		for (iLoop=1  ; iLoop<=20  ; iLoop++){
		   MapGCObj[iLoop].SetActive(false);
		}
		MapHorseObj.SetActive(false); 
		MapBikeObj.SetActive(false); 
		MapJeepObj.SetActive(false);
		MapScrollAnimation.CrossFade("ScrollQuestClose");
		
		// Ads are hidden on any free Android build, through the activity class's static HideAds
		// method.
		if(OurDinoMainLoop.AndroidVersion==true){	
		if (OurDinoMainLoop.FreeVersion==true){
	    AndroidJavaClass unityPlayer = new AndroidJavaClass
            ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activityInstance = unityPlayer.GetStatic<AndroidJavaObject>
            ("currentActivity");
         activityInstance.CallStatic("HideAds");
		}
		}
		ScrollSound.Play();
	}
	
	/// <summary>
	/// Returns the map to its closed, idle state: MobileVersion is copied from the scene
	/// controller, and both scroll flags and MapIsShowing are cleared so Update neither finishes a
	/// transition nor treats the map as open.
	/// </summary>
	public void Restart(){
		
		MobileVersion = OurSceneController.MobileVersion;
		
		// Only this component's GamePaused is cleared; the scene controller and camera flags are
		// left as they are.
		GamePaused=false;
		for (iLoop=1  ; iLoop<=20  ; iLoop++){
		    MapGCObj[iLoop].SetActive(false);
		}
		
		MapHorseObj.SetActive(false); 
		MapBikeObj.SetActive(false); 
		MapJeepObj.SetActive(false);
		
		MapScrollObj.SetActive(false);
		MapObj.SetActive(false);
		MapScrollOpening=false;
		MapScrollClosing=false; 
		MapIsShowing=false;
	}
}
