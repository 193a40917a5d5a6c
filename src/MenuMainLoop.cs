using System;
using UnityEngine;

[System.Serializable]
public class MenuMainLoop : MonoBehaviour
{
	public bool KindleVersion = false;
	public bool IpadVersion = false;
	public bool IphoneVersion = false;
	public bool FreeVersion = false;	
	public bool PCVersion = false;	
	public bool MacVersion = false;	
	public bool AndroidVersion = false;	
	public bool IosVersion = false;	
	
	public bool AssassinGame = false;
	public bool IceAgeGame = false;
	public bool Safari2Game = false;
	public bool Dino2Game = false;
	public bool TrophyHuntGame = false;
	public bool DinoSafariGame = false;
	public bool Safari4x4Game = false;

	public bool AndroidLowVersion = false;	
	public bool AndroidMedVersion = false;	
	public int AndroidQuality = 0;
	
	public int HavePlayedBefore = 0;

	public bool SliderGame;
	public bool SliderGamePlay;
	public bool MenuScreenUpdate;
	public bool LoadScreenUpdate;
	public bool AdRemove;
	public AsyncOperation @async;
	public bool BundleLoaded;
	public bool MenuOnce;
	public bool MenuMainReturn;
	public bool MainAllLoaded;
	public int PrefAmount;
	public int MenuGameMenuFadeCount;
	public Transform OldMenuCameraTransform;
	public Vector3 eulerAnglesBefore;
	public GameObject OurGameScriptObj;
	public GameObject OurGameCameraObj;
	public GameObject OurLoadingScriptObj;
	public GameObject MenuScene1Obj;
	public GameObject MenuScene2Obj;
	public GameObject MenuScene3Obj;
	public GameObject LoadingViewObj;
	public StoreKitEventListener OurStoreKitScript;
	public GameObject FadeGUIObj;
	public GameObject FadeInObj;
	public GameObject FadeOutObj;
	public GameObject FadeInMenuObj;
	public TweenColor FadeInTweenColor;
	public TweenColor FadeOutTweenColor;
	public TweenColor FadeInMenuTweenColor;
	public UILabel MenuSungaAmount;
	public UILabel ShopSungaAmount;
	public UILabel ScreenWidthLabel;
	public UISlider SensitivitySliderUI;
	public float SensitivityNo;
	public GameObject GyroCheckboxObj;
	public GameObject QualityBestObj;
	public GameObject QualityHighObj;
	public GameObject QualityNormObj;
	public UICheckbox QualityBestCheckbox;
	public UICheckbox QualityHighCheckbox;
	public UICheckbox QualityNormCheckbox;
	public UICheckbox MusicCheckbox;
	public UICheckbox InvertYCheckbox;
	public UICheckbox GyroCheckbox;
	public bool GyroOn;
	public bool InvertYOn;
	public bool GyroAvailable;
	public int TmpLoadValue;
	public GameObject IOSInAppEventObj;
	public GameObject AndroidInAppEventObj;
	public GameObject EtceteraAndroidEventListener;
	public GameObject EtceteraEventListener;
	public bool ContactingStore;
	public int ContactingStoreCount;
	public int ContactingStoreWait;
	public GameObject MenuViewObj;
	public GameObject ViewItemsCameraObj;
	public GameObject LoadingBurnObj;
	public GameObject LoadingWordObj;
	public UITweener LoadingBurnAlpha;
	public UITweener LoadingWordAlpha;
	public GameObject IosPlayButtonObj;
	public GameObject AndroidPlayButtonObj;
	public GameObject MenuAwardsButtonObj;
	public GameObject MenuLeaderButtonObj;
	public GameObject DesktopPlayButtonObj;
	public GameObject DesktopQuitButtonObj;
	public GameObject QualityAndroidObj;
	public GameObject NoQualityObj;
	public GameObject UpgradeButtonObj;
	public GameObject MoreButtonObj;
	public GameObject MoreUIObj;
	public GameObject SungaShopAllItemsObj;
	public GameObject SungaShopButtonObj;
	public GameObject ShopSliderChooseObj;
	public GameObject SungaShopFadeObj;
	public GameObject SungaShopPleaseWaitObj;
	public GameObject SungaShopDisclosureObj;
	public GameObject SungaShopDiscloseAndroidObj;
	public GameObject SungaShopDisabledObj;
	public GameObject BackButtonDisableObj;
	public int ShopMaxItems;
	public int ShopSungaItemNo;
	public int ShopItemNo;
	public Camera Shop2DUICamera;
	public GameObject Shop2DUIAllItemsObj;
	public GameObject ShopSQAllItemsObj;
	public GameObject ShopSQBackGroundObj;
	public GameObject ShopSQBackButtonObj;
	public Transform ShopSQBackgorundTrans;
	public Transform ShopSungaAmountTrans;
	public GameObject ShopSungaObj;
	public GameObject[] SungaShopBuyChoiceObj = new GameObject[7];
	public GameObject[] SungaShopBuyCostObj = new GameObject[7];
	public GameObject[] SungaShopCashCostObj = new GameObject[7];
	public int[] SungaShopSungas = new int[7];
	public GameObject ShopConfirmObj;
	public GameObject ShopBuyYesObj;
	public GameObject ShopNoYesObj;
	public GameObject ShopBuyAmountObj;
	public UILabel ShopBuyAmountLabel;
	public GameObject ShopBuySungaObj;
	public GameObject[] ShopBuyChoiceObj = new GameObject[60];
	public GameObject[] ShopSQImageObj = new GameObject[60];
	public GameObject[] ShopSQDarkImageObj = new GameObject[60];
	public GameObject[] ShopSQSunga = new GameObject[60];
	public GameObject[] ShopSQSungaCostObj = new GameObject[60];
	public UILabel[] ShopSQSungaPaidLabel = new UILabel[60];
	public bool[] ShopSQBought = new bool[60];
	public int[] ShopSQSungaCost = new int[60];
	public int[] ShopSQSungaFreeCost = new int[60];
	public int[] ShopSQSungaPaidCost = new int[60];
	public int[] ShopSQBoughtData = new int[60];
	public string TmpString;
	public bool SungaShopScene;
	public AudioListener ShopAudioListener;
	public bool ScrollOpen;
	public bool ScrollClose;
	public int ScrollOpenTime;
	public bool ScrollIntoQuest;
	public bool ScrollIntoMenu;
	public Animation ScrollMenuAnimation;
	public Transform ScrollMenuTransform;
	public bool MenuScreen;
	public Animation MenuHeroAnimation;
	public GameObject MenuSceneItemsObj;
	public Camera MenuCamera;
	public Transform MenuCameraTransform;
	public GameObject MenuCameraObj;
	public AudioListener MenuAudioListener;
	public GameObject MenuAudioListenerObj;
	public GameObject Shop2DUICameraObj;
	public int SungaAmount;
	public int iLoop;
	public string[] Alertbuttons1 = new string[1];
	public string[] Alertbuttons2 = new string[2];
	public int RateMePlayCount;
	public bool HasRated;
	public string RateMeItunesID;
	public string AssassinProItunesID;
	public string AssassinFreeItunesID;
	public string AssassinHDProItunesID;
	public string AssassinHDFreeItunesID;
	public string IceAgeItunesID;
	public string Safari2ItunesID;
	public string Dino2ItunesID;
	public string TrophyHuntItunesID;
	public string DinoSafariItunesID;
	public string Safari4x4ItunesID;
	public bool MusicOn;
	public AudioSource MusicTheme;
	public AudioSource GunReloadSound;
	public AudioSource ScrollMenuSound;
	
	// Use this for initialization
	public void Awake() {	
#if UNITY_ANDROID || UNITY_IPHONE || UNITY_BLACKBERRY	
		Application.backgroundLoadingPriority = ThreadPriority.Low;
#else
		Application.backgroundLoadingPriority = ThreadPriority.High;
#endif

		PrefAmount = PlayerPrefs.GetInt("KindleVersion");
		if(PrefAmount == 1)	KindleVersion = true;
		else KindleVersion = false;	
	
		PrefAmount = PlayerPrefs.GetInt("IpadVersion");
		if(PrefAmount == 1)	IpadVersion = true;
		else IpadVersion = false;	
		
		PrefAmount = PlayerPrefs.GetInt("IphoneVersion");
		if(PrefAmount == 1)	IphoneVersion = true;
		else IphoneVersion = false;	
		
		PrefAmount = PlayerPrefs.GetInt("FreeVersion");
		if(PrefAmount == 1)	FreeVersion = true;
		else FreeVersion = false;

		PrefAmount = PlayerPrefs.GetInt("PCVersion");
		if(PrefAmount == 1)	PCVersion = true;
		else PCVersion = false;

		PrefAmount = PlayerPrefs.GetInt("MacVersion");
		if(PrefAmount == 1)	MacVersion = true;
		else MacVersion = false;

		PrefAmount = PlayerPrefs.GetInt("AndroidVersion");
		if(PrefAmount == 1)	AndroidVersion = true;
		else AndroidVersion = false;

		PrefAmount = PlayerPrefs.GetInt("AndroidLowVersion");
		if(PrefAmount == 1)	AndroidLowVersion = true;
		else AndroidLowVersion = false;

		PrefAmount = PlayerPrefs.GetInt("AndroidMedVersion");
		if(PrefAmount == 1)	AndroidMedVersion = true;
		else AndroidMedVersion = false;

		PrefAmount = PlayerPrefs.GetInt("AssassinGame");
		if(PrefAmount == 1)	AssassinGame = true;
		else AssassinGame = false;

		PrefAmount = PlayerPrefs.GetInt("IceAgeGame");
		if(PrefAmount == 1)	IceAgeGame = true;
		else IceAgeGame = false;
		
		PrefAmount = PlayerPrefs.GetInt("Safari2Game");
		if(PrefAmount == 1)	Safari2Game = true;
		else Safari2Game = false;

		PrefAmount = PlayerPrefs.GetInt("Dino2Game");
		if(PrefAmount == 1)	Dino2Game = true;
		else Dino2Game = false;

		PrefAmount = PlayerPrefs.GetInt("TrophyHuntGame");
		if(PrefAmount == 1)	TrophyHuntGame = true;
		else TrophyHuntGame = false;

		PrefAmount = PlayerPrefs.GetInt("DinoSafariGame");
		if(PrefAmount == 1)	DinoSafariGame = true;
		else DinoSafariGame = false;

		PrefAmount = PlayerPrefs.GetInt("Safari4x4Game");
		if(PrefAmount == 1)	Safari4x4Game = true;
		else Safari4x4Game = false;
		
		if(AssassinGame)
		{
			if(IphoneVersion)
			{	
				if(FreeVersion)
					RateMeItunesID = AssassinFreeItunesID;
				else
					RateMeItunesID = AssassinProItunesID;
			}
			if(IpadVersion)
			{	
				if(FreeVersion)
					RateMeItunesID = AssassinHDFreeItunesID;
				else
					RateMeItunesID = AssassinHDProItunesID;
			}
		}	

		AndroidQuality = 1;
		if(PlayerPrefs.HasKey("AndroidQuality"))
			AndroidQuality = PlayerPrefs.GetInt("AndroidQuality");
		NoQualityObj.SetActive(true);
		if(!KindleVersion)
		{	
			if(AndroidVersion)
			{	
				NoQualityObj.SetActive(false);
				QualityAndroidObj.SetActive(true);
				if(AndroidQuality == 3)
				{
					QualityBestCheckbox.Set(true);
					QualityHighCheckbox.Set(false);
					QualityNormCheckbox.Set(false);
				}
				if(AndroidQuality == 2)
				{
					QualityHighCheckbox.Set(true);
					QualityBestCheckbox.Set(false);
					QualityNormCheckbox.Set(false);
				}			
				if(AndroidQuality == 1)
				{
					QualityNormCheckbox.Set(true);
					QualityBestCheckbox.Set(false);
					QualityHighCheckbox.Set(false);
				}			
			}
		}
		
		if(IpadVersion || IphoneVersion) IosVersion = true;

		if(AndroidVersion)	
		{			
			IOSInAppEventObj.SetActive(false);
			EtceteraEventListener.SetActive(false);		
		}			
		else						
		{	
			AndroidInAppEventObj.SetActive(false);
			EtceteraAndroidEventListener.SetActive(false);				
		}
		
		if(MacVersion || PCVersion)
		{	
			IOSInAppEventObj.SetActive(false);
			EtceteraEventListener.SetActive(false);		
			AndroidInAppEventObj.SetActive(false);
			EtceteraAndroidEventListener.SetActive(false);				
		}	

		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
		IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
			
		ScreenWidthLabel.text = String.Format("{0}", Screen.width);
	}
	
	public void OnApplicationPause() {
	 
	}

	public void OnApplicationQuit() { 
	}
		
	public void playerAuthenticated() 
	{
	}		
		
	public void HideAndroidAds() {
		if(AndroidVersion && FreeVersion)
		{	
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");		
			androidJavaObject.CallStatic("HideAds");
		}
	}
	
	public void ShowAndroidAds() {
		if(AndroidVersion && !AdRemove && FreeVersion)
		{	
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");		
			androidJavaObject.CallStatic("ShowAds");
		}
	}
	
	public void reportScoreFailed(string error) {
	}	
	
	public void reportScoreFinished(string error) {
	}	

	public void FadeKill()
	{
		FadeGUIObj.SetActive(false);
	}

	public void FadeInSetup()
	{
		FadeInTweenColor.Reset();
		FadeInTweenColor.enabled = true;
		FadeInObj.SetActive(true);
		FadeInMenuObj.SetActive(false);
		FadeGUIObj.SetActive(true);
	}
	
	public void FadeOutSetup()
	{
		FadeOutTweenColor.Reset();
		FadeOutTweenColor.enabled = true;
		FadeOutObj.SetActive(true);
		FadeGUIObj.SetActive(true);
	}

	public void FadeOutMenuSetup()
	{
		FadeInMenuTweenColor.Reset();
		FadeInMenuTweenColor.enabled = true;
		FadeInMenuObj.SetActive(true);
		FadeGUIObj.SetActive(true);
	}

	public void FadeInEnd()
	{	
		FadeInObj.SetActive(false);	
		FadeGUIObj.SetActive(false);
	}	

	public void FadeOutEnd()
	{
		MenuToGame();
	}  	

	public void FadeOutEndMenu()
	{
		FadeGUIObj.SetActive(false);
		OurGameScriptObj.SendMessage("GameToMenu", SendMessageOptions.DontRequireReceiver);
	}
	
	public void Prefs()
	{
		iLoop = 0;
		while(iLoop < ShopMaxItems)
		{
			// get shopSQ Items
			ShopSQBought[iLoop] = false;
			iLoop++;
		}

		PrefAmount = 0;
		PrefAmount = PlayerPrefs.GetInt("HasRated");
		if(PrefAmount == 1)	HasRated = true;
		else HasRated = false;	

		RateMePlayCount = PlayerPrefs.GetInt("RateMePlayCount");

		iLoop = 1;
		while(iLoop < ShopMaxItems)
		{
			// get shopSQ Items
			ShopSQBoughtData[iLoop] = 0;
			TmpString = "ShopSQBought" + iLoop;
			ShopSQBoughtData[iLoop] = PlayerPrefs.GetInt(TmpString);
			if(ShopSQBoughtData[iLoop] >= 1)	ShopSQBought[iLoop] = true;	
			iLoop++;
		}

		AdRemove = false;


		HavePlayedBefore = PlayerPrefs.GetInt("HavePlayedBefore");
	
		PrefAmount = 0;
		PrefAmount = PlayerPrefs.GetInt("HaveBoughtSungas");
		if(PrefAmount > 2)	AdRemove = true;
		if(!FreeVersion)	AdRemove = true;	


		MusicOn = true;
		if(HavePlayedBefore >= 4)TmpLoadValue = PlayerPrefs.GetInt("ControlsMusicOn"); else TmpLoadValue = 1;
		if(TmpLoadValue == 1) 
		{
			MusicOn = true;
			MusicCheckbox.Set(true);
		} else {
			MusicOn = false;
			MusicCheckbox.Set(false);
		}
		if(MusicOn)
		{
			MusicTheme.volume = 0.5f;
			MusicTheme.Play();
		}


		SensitivityNo = 0.275f;
		if(HavePlayedBefore >= 4)SensitivityNo = PlayerPrefs.GetFloat("ControlsSlider");
		PlayerPrefs.SetFloat("ControlsSlider", SensitivityNo);
		SensitivitySliderUI.sliderValue = SensitivityNo;


		TmpLoadValue = PlayerPrefs.GetInt("ControlsGyroOn");
		if(TmpLoadValue == 1) 
		{
			GyroOn = true;
			GyroCheckbox.isChecked = true;
		} else {
			GyroOn = false;
			GyroCheckbox.isChecked = false;
		}

		TmpLoadValue = PlayerPrefs.GetInt("ControlsInvertYOn");
		if(TmpLoadValue == 1) 
		{
			InvertYOn = true;
			InvertYCheckbox.isChecked = true;		
		} else {
			InvertYOn = false;
			InvertYCheckbox.isChecked = false;
		}

		SungaAmount = 0;
		SungaAmount = PlayerPrefs.GetInt("SungaAmount");
		if(SungaAmount < 0)SungaAmount = 0;
		MenuSungaAmount.text = String.Format("{0}", SungaAmount);
		ShopSungaAmount.text = String.Format("{0}", SungaAmount);


		
		PlayerPrefs.SetInt("HavePlayedBefore", 5);
		PlayerPrefs.Save();
	}
		
	public void Start()	
	{ 
		OurLoadingScriptObj = GameObject.Find ("LoadingMainLoop");
		LoadingViewObj = GameObject.Find ("GUI Loading View");
		MenuScene1Obj = GameObject.Find ("MenuScene - Part 1");
		MenuScene2Obj = GameObject.Find ("MenuScene - Part 2");
		MenuScene3Obj = GameObject.Find ("MenuScene - Part 3");
	
		if(OurLoadingScriptObj != null){
			OurLoadingScriptObj.SetActive(false);		
			Destroy(OurLoadingScriptObj, 2);
		}
	
		if(LoadingViewObj != null){
			LoadingViewObj.SetActive(false);			
			Destroy(LoadingViewObj, 2);
		}	
	
		GyroAvailable = SystemInfo.supportsGyroscope;
		if(MacVersion || PCVersion) GyroAvailable = false;
	
		// First wrap mode
		MenuHeroAnimation["AimStraight"].wrapMode = WrapMode.PingPong;

		Prefs();
		
		FadeInSetup();
	
		MenuInit();
	}

	public void OnDisable() {
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;		
	}	

	public void purchaseFailed(string error) {
	}
	
	public void purchaseCancelled(string error) {
	}
	
	
	public void purchaseCancelledEvent( string productId)
	{ 
		IABAndroid.stopBillingService();
		EtceteraAndroid.showAlert( "Purchase Cancelled", "Please try again.  You was not charged.", "OK" );
	}
	
	public void purchaseFailedEvent( string productId )
	{ 
		IABAndroid.stopBillingService();
		EtceteraAndroid.showAlert( "Purchase Failed", "Please try again.  You was not charged.", "OK" );
	}
	
	public void purchaseSucceededEvent( string productId)
	{ 
		// stop the service so happens again
		IABAndroid.stopBillingService();

		int boughtItemNo = SungaShopItemForProduct(productId);
		if(boughtItemNo < 0 || boughtItemNo >= SungaShopSungas.Length) return;

		SungaAmount += SungaShopSungas[boughtItemNo];
		EtceteraAndroid.showAlert( "Purchase Successful", "Thanks for buying " + SungaShopSungas[boughtItemNo] + " Sungas.", "OK" );

		PlayerPrefs.SetInt("SungaAmount", SungaAmount);
		PlayerPrefs.SetInt("HaveBoughtSungas", 5);
		AdRemove = true;
		PlayerPrefs.Save();
		MenuSungaAmount.text = String.Format("{0}", SungaAmount);
		ShopSungaAmount.text = String.Format("{0}", SungaAmount);	

		iLoop = 0;	
		while(iLoop < 7)
		{	
			SungaShopBuyChoiceObj[iLoop].SetActive(false);			
			SungaShopBuyCostObj[iLoop].SetActive(false);			
			SungaShopCashCostObj[iLoop].SetActive(false);			
			iLoop++;
		}
		
		ShopConfirmObj.SetActive(false);	
		ShopBuyYesObj.SetActive(false);	
		ShopNoYesObj.SetActive(false);	
		ShopBuySungaObj.SetActive(false);	

		if(MenuScreen)
			SungaShopAllItemsObj.SetActive(true);	

		if(AndroidVersion && FreeVersion)
			HideAndroidAds();
	} 
	
	private static int SungaShopItemForProduct(string productId)
	{
		switch(productId)
		{
			case "handful.10.sungas": return 0;
			case "satchel.20.sungas": return 1;
			case "backpack.45.sungas": return 2;
			case "chest.100.sungas": return 3;
			case "cart.300.sungas": return 4;
			case "wagon.1000.sungas": return 5;
			case "shed.3000.sungas": return 6;
			default: return -1;
		}
	}
	
	public void ShopBillingInit() {
		IABAndroid.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");		
		IABAndroid.startCheckBillingAvailableRequest();
	}
	
	public void MenuRestart()
	{
		MenuGameMenuFadeCount = 0;
	
		MenuOnce = true;
		MenuScene1Obj.SetActive(true);
		MenuScene2Obj.SetActive(true);
		MenuScene3Obj.SetActive(true);
	
		RateMePlayCount++;
		PlayerPrefs.SetInt("RateMePlayCount", RateMePlayCount);
	
		MenuInit();	
	}	
	
	public void MenuKillAudio()
	{
		MenuAudioListener.enabled = false;
		OurGameScriptObj = GameObject.Find ("MainLoop");
	}

	public void ShopInit()
	{
		MenuAudioListener.enabled = false;
		ShopAudioListener.enabled = true;
		
		MenuViewObj.SetActive(false);
		ViewItemsCameraObj.SetActive(true);

		SungaShopScene = false;
		ShopSQAllItemsObj.SetActive(true);
		SungaShopAllItemsObj.SetActive(false);
		SungaShopButtonObj.SetActive(true);
		BackButtonDisableObj.SetActive(true);
		if(SliderGame && SliderGamePlay)
			ShopSliderChooseObj.SetActive(true);
		SungaShopDisclosureObj.SetActive(false);
		SungaShopDiscloseAndroidObj.SetActive(false);		
		SungaShopDisabledObj.SetActive(false);
		SungaShopFadeObj.SetActive(false);
		SungaShopPleaseWaitObj.SetActive(false);
		ShopSungaObj.SetActive(true);
	
		ShopConfirmObj.SetActive(false);	
		ShopBuyYesObj.SetActive(false);	
		ShopNoYesObj.SetActive(false);
		ShopSQBackGroundObj.SetActive(true);
		ShopSQBackButtonObj.SetActive(true);	
		ShopBuySungaObj.SetActive(false);
	
		ShopItemNo = 0;
	
		ShopSQBought[0] = true;
		ShopSQBought[1] = true;
	
		ContactingStore = false;
	
		iLoop = 0;	
		while(iLoop < 7)
		{	
			SungaShopBuyChoiceObj[iLoop].SetActive(false);			
			SungaShopBuyCostObj[iLoop].SetActive(false);			
			SungaShopCashCostObj[iLoop].SetActive(false);			
			iLoop++;
		}
	
		iLoop = 0;
		while(iLoop < ShopMaxItems)
		{
			if(ShopSQImageObj[iLoop] != null)
			{
				ShopSQImageObj[iLoop].SetActive(false);
				ShopSQDarkImageObj[iLoop].SetActive(false);
				// check sunga amount and add RSRS logo if can afford
				if(SungaAmount >= ShopSQSungaCost[iLoop])	ShopSQImageObj[iLoop].SetActive(true);
				else										ShopSQDarkImageObj[iLoop].SetActive(true);
				ShopSQSungaPaidLabel[iLoop].text = String.Format("{0}", ShopSQSungaCost[iLoop]);
				if(ShopSQBought[iLoop])
				{
					ShopSQSunga[iLoop].SetActive(false);	
					ShopSQSungaCostObj[iLoop].SetActive(false);		
					ShopSQImageObj[iLoop].SetActive(true);
					ShopSQDarkImageObj[iLoop].SetActive(false);
				}
			}
			iLoop++;
		}
	
		MenuCamera.enabled = false;
		MenuCameraObj.SetActive(false);
	
		if(AndroidVersion && !AdRemove && FreeVersion)
			ShowAndroidAds();
	
		FadeInSetup();
	}
	
	public void HelpOn()
	{
		FadeInSetup();
		MoreUIObj.SetActive(true);	
	}

	public void MenuInit()	
	{ 
		MenuAudioListener.enabled = true;

		SungaAmount = 0;
		SungaAmount = PlayerPrefs.GetInt("SungaAmount");
		MenuSungaAmount.text = String.Format("{0}", SungaAmount);
		ShopSungaAmount.text = String.Format("{0}", SungaAmount);

		MenuScreenUpdate = true;
		MenuScreen = true;
		MenuMainReturn = false;
		ScrollIntoMenu = true;
		ScrollOpen = false;
		ScrollClose = false;
		ScrollOpenTime = 0;
		ScrollMenuAnimation.Play("ScrollOpen");
		MenuSceneItemsObj.SetActive(true);
		Shop2DUIAllItemsObj.SetActive(true);	
		UpgradeButtonObj.SetActive(true);	
		MoreButtonObj.SetActive(true);	
		MenuAudioListenerObj.SetActive(true);
		ShopAudioListener.enabled = false;
		if(PCVersion || MacVersion)	Screen.showCursor = true;
		MenuOnce = false;		
		eulerAnglesBefore = MenuCamera.transform.localEulerAngles;
	
		// shop items
		SungaShopAllItemsObj.SetActive(false);	
		ShopSQAllItemsObj.SetActive(false);	
		ShopSungaObj.SetActive(false);	
		ShopConfirmObj.SetActive(false);	
		ShopBuyYesObj.SetActive(false);	
		ShopNoYesObj.SetActive(false);	
		SungaShopDisclosureObj.SetActive(false);	
		SungaShopDiscloseAndroidObj.SetActive(false);		
		SungaShopDisabledObj.SetActive(false);	
		SungaShopFadeObj.SetActive(false);	
		SungaShopPleaseWaitObj.SetActive(false);	
		ShopBuySungaObj.SetActive(false);	
		SungaShopButtonObj.SetActive(false);		
		ShopBuyAmountObj.SetActive(false);	
	
		iLoop = 0;
		while(iLoop < ShopMaxItems)
		{
			ShopBuyChoiceObj[iLoop].SetActive(false);
		
			if(FreeVersion)	ShopSQSungaCost[iLoop] = ShopSQSungaFreeCost[iLoop];
			else ShopSQSungaCost[iLoop] = ShopSQSungaPaidCost[iLoop];
		
			if(ShopSQSungaCost[iLoop] == 0)
			{
				ShopSQBought[iLoop] = true;
				TmpString = "ShopSQBought" + iLoop;
				PlayerPrefs.SetInt(TmpString, 2);	
				PlayerPrefs.Save();		
			}
			iLoop++;
		}
		
		
		iLoop = 0;	
		while(iLoop < 7)
		{	
			SungaShopBuyChoiceObj[iLoop].SetActive(false);			
			SungaShopBuyCostObj[iLoop].SetActive(false);			
			SungaShopCashCostObj[iLoop].SetActive(false);			
			iLoop++;
		}	
	
		SliderGamePlay = false;
		ShopSliderChooseObj.SetActive(false);

		MenuSceneItemsObj.SetActive(true);
		MenuViewObj.SetActive(true);
		MoreUIObj.SetActive(false);
		
		AndroidPlayButtonObj.SetActive(false);	
		IosPlayButtonObj.SetActive(false);
		MenuAwardsButtonObj.SetActive(false);	
		MenuLeaderButtonObj.SetActive(false);
		DesktopPlayButtonObj.SetActive(false);	
		DesktopQuitButtonObj.SetActive(false);	
		LoadingBurnObj.SetActive(false);
		LoadingWordObj.SetActive(false);
		ShopSQBackGroundObj.SetActive(false);
		ShopSQBackButtonObj.SetActive(false);
		
		if(AndroidVersion && !AdRemove && FreeVersion)
			ShowAndroidAds();
		
		MenuCamera.enabled = true;
		MenuCameraObj.SetActive(true);
		Shop2DUICameraObj.SetActive(true);
		Shop2DUICamera.enabled = true;
		
		if(RateMePlayCount > 9 && !HasRated)
		{
			HasRated = true;
			PlayerPrefs.SetInt("HasRated", 1);
			EtceteraAndroid.askForReviewNow("Enjoying Dinosaur Assassin", "If so, please rate 5 Stars on the App Store so we can keep the free updates coming.", false);
		}
	}





	public void MusicClicked()
	{
		if(MusicCheckbox.isChecked) 
		{
			MusicOn = true;
			PlayerPrefs.SetInt("ControlsMusicOn", 1);
		} else {
			MusicOn = false;
			PlayerPrefs.SetInt("ControlsMusicOn", 0);
		}

		PlayerPrefs.Save();
		if(MusicOn)
		{
			MusicTheme.volume = 0;
			MusicTheme.Play();
		}
	}
	
	public void OnSliderChange()
	{		
		SensitivityNo = SensitivitySliderUI.sliderValue;
		if(SensitivityNo < 0.05f)
		{
			SensitivityNo = 0.05f;
			SensitivitySliderUI.sliderValue = 0.05f;
		}
	}	

	public void GyroClicked()
	{
		if(GyroCheckbox.isChecked) 
		{
			GyroOn = true;
			PlayerPrefs.SetInt("ControlsGyroOn", 1);
		} else {
			GyroOn = false;
			PlayerPrefs.SetInt("ControlsGyroOn", 0);
		}		
		PlayerPrefs.Save();
	}

	public void InvertYClicked()
	{
		if(InvertYCheckbox.isChecked) 
		{
			InvertYOn = true;
			PlayerPrefs.SetInt("ControlsInvertYOn", 1);
		} else {
			InvertYOn = false;
			PlayerPrefs.SetInt("ControlsInvertYOn", 0);
		}	
		PlayerPrefs.Save();
	}	

	public void ClickedBackButton()
	{
		if(ContactingStore) return;
	
		if(SungaShopScene)
		{
			IABAndroid.stopBillingService();
			// return to shop
			ShopInit();
		} else {
	
			ShopSQAllItemsObj.SetActive(false);
			FadeInSetup();
			MenuInit(); 
		}
	}
	
	public void ShopItemClicked()
	{	
		if(SliderGame && SliderGamePlay)
		{
			if(ShopSQBought[ShopItemNo])
			{
				PlayerPrefs.SetInt("ChosenAnimal", ShopItemNo);
				PlayerPrefs.Save();
				AnimalChosen();
			}
		} else {
		
			if(!ShopSQBought[ShopItemNo])
			{	
				if(SungaAmount >= ShopSQSungaCost[ShopItemNo])
				{	
					ViewItemsCameraObj.SetActive(false);
					ShopBuyChoiceObj[ShopItemNo].SetActive(true);	
					ShopBuyAmountObj.SetActive(true);
					ShopBuyAmountLabel.text = String.Format("{0}", ShopSQSungaCost[ShopItemNo]);
	
					ShopConfirmObj.SetActive(true);	
					ShopBuyYesObj.SetActive(true);	
					ShopNoYesObj.SetActive(true);	
					ShopBuySungaObj.SetActive(true);
					ShopSQAllItemsObj.SetActive(true);
				}
			}
		}
	}
	
	public void ClickedBuyYesButton()
	{
		if(SungaShopScene)
		{
			if(ContactingStore) return;
			if(ShopSungaItemNo == 0) IABAndroid.purchaseProduct("handful.10.sungas");
			if(ShopSungaItemNo == 1) IABAndroid.purchaseProduct("satchel.20.sungas");
			if(ShopSungaItemNo == 2) IABAndroid.purchaseProduct("backpack.45.sungas");
			if(ShopSungaItemNo == 3) IABAndroid.purchaseProduct("chest.100.sungas");
			if(ShopSungaItemNo == 4) IABAndroid.purchaseProduct("cart.300.sungas");
			if(ShopSungaItemNo == 5) IABAndroid.purchaseProduct("wagon.1000.sungas");
			if(ShopSungaItemNo == 6) IABAndroid.purchaseProduct("shed.3000.sungas");
		} else {
			// buy animal
			ShopSQBought[ShopItemNo] = true;
			
			TmpString = "ShopSQBought" + ShopItemNo;
			PlayerPrefs.SetInt(TmpString, 2);	
			SungaAmount -= ShopSQSungaCost[ShopItemNo];
			PlayerPrefs.SetInt("SungaAmount", SungaAmount);
			PlayerPrefs.Save();
			MenuSungaAmount.text = String.Format("{0}", SungaAmount);
			ShopSungaAmount.text = String.Format("{0}", SungaAmount);

			ClickedBuyNoButton();
		}
	}
	
	public void ClickedBuyNoButton()
	{
		if(ContactingStore) return;
	
		ShopConfirmObj.SetActive(false);	
		ShopBuyYesObj.SetActive(false);	
		ShopNoYesObj.SetActive(false);	
		ShopBuySungaObj.SetActive(false);	
	
		if(SungaShopScene)
		{
			// return to shop
			iLoop = 0;	
			while(iLoop < 7)
			{	
				SungaShopBuyChoiceObj[iLoop].SetActive(false);			
				SungaShopBuyCostObj[iLoop].SetActive(false);			
				SungaShopCashCostObj[iLoop].SetActive(false);			
				iLoop++;
			}
		
			SungaShopAllItemsObj.SetActive(true);	
		} else {
		
			ShopSQAllItemsObj.SetActive(true);
			ViewItemsCameraObj.SetActive(true);
			ShopBuyAmountObj.SetActive(false);
			iLoop = 0;
			while(iLoop < ShopMaxItems)
			{
				if(ShopSQImageObj[iLoop] != null)
				{
					ShopBuyChoiceObj[iLoop].SetActive(false);
					ShopSQImageObj[iLoop].SetActive(false);
					ShopSQDarkImageObj[iLoop].SetActive(false);
					ShopSQSungaPaidLabel[iLoop].text = String.Format("{0}", ShopSQSungaCost[iLoop]);
			
					// check sunga amount and add RSRS logo if can afford
					if(SungaAmount >= ShopSQSungaCost[iLoop])	ShopSQImageObj[iLoop].SetActive(true);
					else										ShopSQDarkImageObj[iLoop].SetActive(true);

					if(ShopSQBought[iLoop])
					{
						ShopSQSunga[iLoop].SetActive(false);	
						ShopSQSungaCostObj[iLoop].SetActive(false);		
						ShopSQImageObj[iLoop].SetActive(true);
						ShopSQDarkImageObj[iLoop].SetActive(false);
					}
				}
				iLoop++;
			}
		}
	}
	
	public void GamesListClicked()
	{
		Application.OpenURL("http://games.example");
	}

	public void MoreClicked() 
	{	
		QualityBestObj.SetActive(false);
		QualityHighObj.SetActive(false);
		QualityNormObj.SetActive(false);
		if(FreeVersion && AndroidVersion)
			HideAndroidAds();
		
		if(AndroidVersion && !KindleVersion)
		{
			QualityBestObj.SetActive(true);
			QualityHighObj.SetActive(true);
			QualityNormObj.SetActive(true);
		}

		FadeInSetup();
		MoreUIObj.SetActive(true);	
		GyroAvailable = SystemInfo.supportsGyroscope;
		if(!GyroAvailable) 	GyroCheckboxObj.SetActive(false);
		else 				GyroCheckboxObj.SetActive(true);
	}

	public void MoreClosed()
	{ 
		PlayerPrefs.SetFloat("ControlsSlider", SensitivityNo);
		PlayerPrefs.Save();
		FadeInSetup();

		PrefAmount = PlayerPrefs.GetInt("AndroidLowVersion");
		if(PrefAmount == 1)	AndroidLowVersion = true;
		else AndroidLowVersion = false;

		PrefAmount = PlayerPrefs.GetInt("AndroidMedVersion");
		if(PrefAmount == 1)	AndroidMedVersion = true;
		else AndroidMedVersion = false;

		if(MenuScreen)
		{				
			ShowAndroidAds();
			MenuInit(); 
		} else {	
			MoreUIObj.SetActive(false);
			if(OurGameScriptObj != null)
				OurGameScriptObj.SendMessage("OptionsClosed", SendMessageOptions.DontRequireReceiver);
		}	
	}
	
	public void UpgradeItemsClicked()
	{ 
		FadeInSetup();
		ShopInit();
	}
	
	public void AwardsClicked()
	{ 
		if(IosVersion) GameCenterBinding.showAchievements();
	}
	
	public void LeaderClicked()
	{
		if(IosVersion) GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);			
	}	
	
	public void DesktopQuitClicked()
	{
		Application.Quit();
	}
	
	public void PlayClicked() 
	{
		HideAndroidAds();
		MenuHeroAnimation.CrossFade("GunReload");
		GunReloadSound.Play();
	
		AndroidPlayButtonObj.SetActive(false);	
		IosPlayButtonObj.SetActive(false);
		MenuAwardsButtonObj.SetActive(false);	
		MenuLeaderButtonObj.SetActive(false);	
		DesktopPlayButtonObj.SetActive(false);	
		DesktopQuitButtonObj.SetActive(false);	
		UpgradeButtonObj.SetActive(false);	
		MoreButtonObj.SetActive(false);	
		
		ScrollClose = true;
		ScrollMenuAnimation.Play("ScrollClose");	
		MenuScreenUpdate = false;	
		LoadScreenUpdate = true;	
		
		if(PCVersion || MacVersion) Screen.showCursor = false;		
		
		if(AndroidVersion)
		{	
			PrefAmount = PlayerPrefs.GetInt("AndroidLowVersion");
			if(PrefAmount == 1)	AndroidLowVersion = true;
			else AndroidLowVersion = false;
	
			PrefAmount = PlayerPrefs.GetInt("AndroidMedVersion");
			if(PrefAmount == 1)	AndroidMedVersion = true;
			else AndroidMedVersion = false;
		}

		ScrollMenuSound.Play();
	}
	
	public void AnimalChosen()
	{
		MenuCamera.enabled = true;
		ShopSQAllItemsObj.SetActive(false);
		MenuInit();
		SliderGame = false;
		PlayClicked();
	}

	public void Update()
	{ 
	// fade in/out menu music!
		if(MusicOn)
		{
			if(MusicTheme.volume < 0.7f)	MusicTheme.volume += 0.0125f;
		} else {
			if(MusicTheme.volume > 0) 	MusicTheme.volume -= 0.0125f; else MusicTheme.Stop();
		}

		if(MenuScreen)
		{	
			// fade in menu screen
			if(MenuGameMenuFadeCount < 8) MenuGameMenuFadeCount ++;
			if(MenuGameMenuFadeCount == 6)	FadeInMenuObj.SetActive(false);
			
			if(MenuScreenUpdate)	ScrollMenuUpdate();
			if(LoadScreenUpdate)	ScrollLoadUpdate();	
		
			if(ContactingStore)
			{
				ContactingStoreWait++;
				if(ContactingStoreWait > 30)
				{
					ContactingStoreWait = 0;
					ContactingStoreCount++;
				}	
				if(ContactingStoreCount > 15)
				{
					ContactingStore = false;
					SungaShopFadeObj.SetActive(false);
					SungaShopPleaseWaitObj.SetActive(false);
					BackButtonDisableObj.SetActive(true);	
				}		
			}
		}	
	}
	
	public void ScrollLoadUpdate()
	{ 
		if(ScrollOpen)
		{	
			if(!LoadingBurnObj.activeSelf)
			{	
				LoadingBurnObj.SetActive(true);	
				LoadingWordObj.SetActive(true);
				
				LoadingBurnAlpha.Reset();
				LoadingBurnAlpha.enabled = true;
				LoadingWordAlpha.Reset();
				LoadingWordAlpha.enabled = true;
			}
		
			if(!ScrollMenuAnimation.IsPlaying("ScrollOpen"))	
			{	
				if(MainAllLoaded && LoadingBurnObj.activeSelf)
				{
					ScrollOpen = false;
					LoadScreenUpdate = false;
					OurGameScriptObj.SendMessage("VarInit", SendMessageOptions.DontRequireReceiver);
					return;
				} else if(!MainAllLoaded && LoadingBurnObj.activeSelf) {
	
					if(!BundleLoaded)
					{
						if(AssassinGame)	@async = Application.LoadLevelAdditiveAsync("AssassinScene");	
						BundleLoaded = true;
					}							

					if(@async != null && @async.isDone)
					{
						if(OurGameScriptObj == null)
						{	OurGameScriptObj = GameObject.Find("MainLoop");
						}else {
							ScrollOpen = false;
							MainAllLoaded = true;
							LoadScreenUpdate = false;
							OurGameScriptObj.SendMessage("VarInit", SendMessageOptions.DontRequireReceiver);	
						}	
					}
				
				} 
			}
		}
		if(ScrollClose)
		{
			if(!ScrollMenuAnimation.IsPlaying("ScrollClose"))
			{ 
				ScrollMenuAnimation.Play("ScrollOpen");
				ScrollMenuSound.Play();
				ScrollClose = false;
				ScrollOpen = true;
			}
		}	
	}

	public void ScrollMenuUpdate()
	{ 
		if(ScrollIntoMenu)
		{	
			AndroidPlayButtonObj.SetActive(false);	
			IosPlayButtonObj.SetActive(false);
			MenuAwardsButtonObj.SetActive(false);	
			MenuLeaderButtonObj.SetActive(false);
			DesktopPlayButtonObj.SetActive(false);	
			DesktopQuitButtonObj.SetActive(false);	

			ScrollIntoMenu = false;
			ScrollOpen = true;
			ScrollMenuSound.Play();
		} 
		if(ScrollOpen)
		{	
			if(!ScrollMenuAnimation.IsPlaying("ScrollOpen"))	
			{
				AndroidPlayButtonObj.SetActive(false);	
				IosPlayButtonObj.SetActive(false);
				MenuAwardsButtonObj.SetActive(false);	
				MenuLeaderButtonObj.SetActive(false);
				DesktopPlayButtonObj.SetActive(false);	
				DesktopQuitButtonObj.SetActive(false);	
			
				if(AndroidVersion)	AndroidPlayButtonObj.SetActive(true);				
				if(IosVersion)
				{	
					IosPlayButtonObj.SetActive(true);
					MenuAwardsButtonObj.SetActive(true);
					MenuLeaderButtonObj.SetActive(true);
				}
				if(MacVersion || PCVersion)
				{	
					DesktopPlayButtonObj.SetActive(true);
					DesktopQuitButtonObj.SetActive(true);
				}

				ScrollOpen = false;
			}
		}	
	}

	public void MenuToGame()
	{
		if(PCVersion || MacVersion) Screen.showCursor = false;

		MenuSceneItemsObj.SetActive(false);	
		LoadingBurnObj.SetActive(false);
		LoadingWordObj.SetActive(false);
		MenuViewObj.SetActive(false);
		Shop2DUIAllItemsObj.SetActive(false);	
		MenuScene1Obj.SetActive(false);
		MenuScene2Obj.SetActive(false);
		MenuScene3Obj.SetActive(false);

		MenuScreen = false;	
		Shop2DUICamera.enabled = false;
		MenuCameraObj.SetActive(false);
		
		MenuAudioListenerObj.SetActive(false);
	}
	
	public void SungaShopItemClicked()
	{
		ShopBillingInit();
		
		SungaShopBuyChoiceObj[ShopSungaItemNo].SetActive(true);
		SungaShopBuyCostObj[ShopSungaItemNo].SetActive(true);
		SungaShopCashCostObj[ShopSungaItemNo].SetActive(true);
		
		ShopConfirmObj.SetActive(true);	
		ShopBuyYesObj.SetActive(true);	
		ShopNoYesObj.SetActive(true);	
		ShopBuySungaObj.SetActive(true);	
		SungaShopAllItemsObj.SetActive(false);	
	}

	public void ClickedSungaShopButton()
	{
		SungaShopScene = true;
		ShopConfirmObj.SetActive(false);	
		ShopBuyYesObj.SetActive(false);	
		ShopNoYesObj.SetActive(false);	
		ShopBuySungaObj.SetActive(false);	
		ShopBuyAmountObj.SetActive(false);
		iLoop = 0;
		while(iLoop < ShopMaxItems)
		{
			ShopBuyChoiceObj[iLoop].SetActive(false);		
			iLoop++;
		}	
		ShopSQAllItemsObj.SetActive(false);
		ShopSliderChooseObj.SetActive(false);
		
		if(IosVersion)
		{
			SungaShopDisclosureObj.SetActive(true);
		}		
		if(AndroidVersion)
		{
			SungaShopDiscloseAndroidObj.SetActive(true);
		}		
		
		if(IosVersion)
		{
		
		} else {
			SungaShopAllItemsObj.SetActive(true);	
			SungaShopDisabledObj.SetActive(false);
		}
		SungaShopButtonObj.SetActive(false);	
		FadeInSetup();
	}
	
	public void ShopHandFullItemClicked()
	{
		ShopSungaItemNo = 0;
		SungaShopItemClicked();
	}
	
	public void ShopSatchelItemClicked()
	{ 
		ShopSungaItemNo = 1;
		SungaShopItemClicked();
	}
	
	public void ShopBackPackItemClicked()
	{
		ShopSungaItemNo = 2;
		SungaShopItemClicked();
	}
	
	public void ShopChestItemClicked()
	{	
		ShopSungaItemNo = 3;
		SungaShopItemClicked();
	}
	
	public void ShopCartItemClicked()
	{	
		ShopSungaItemNo = 4;
		SungaShopItemClicked();
	}
	
	public void ShopWagonItemClicked()
	{	
		ShopSungaItemNo = 5;
		SungaShopItemClicked();
	}
	
	public void ShopShedItemClicked()
	{
		ShopSungaItemNo = 6;
		SungaShopItemClicked();
	}     
	
	public void ShopBuyItemClicked(int ClickedShopItemNo)
	{
		ShopItemNo = ClickedShopItemNo;
		ShopItemClicked();
	}   
}
