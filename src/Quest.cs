/*
 * Tracks two kinds of quests shown on one animated scroll: timed building jobs tied to fixed spots
 * in the level, and a randomly chosen animal kill quest. Update watches the ranger's distance to
 * each buildable spot, fills the build scroll for the nearest prompt and slides the scroll open or
 * closed through the QuestScrollOpening/Closing and QuestOpening/Closing flags. FixedUpdate counts
 * down running builds from start times kept in PlayerPrefs and swaps in the finished model.
 * NewQuest draws a new animal quest, calls Restart to rebuild every slot's state from PlayerPrefs,
 * and then opens the scroll.
 */
using UnityEngine;

[System.Serializable]
public class Quest : MonoBehaviour
{
    public bool GamePaused;
	
	public bool QuestBuidBegin = false;	// Only start the building items when initial quest shed is bought
	private Transform Ranger;			// Transform of ranger in scene
	public float RangerDistance;		// Distance between Build item and Ranger
	
	public bool BuildItemsOn = false;	// Are there any build items placed in the level ???
	public bool BuildIBaughtPickAxe = false;	// Has the game been played before and stuff been built ???
	
	/// <summary>
	/// Bounds every per-slot loop in FixedUpdate, Update and Restart, so it must not exceed the 70
	/// entries of the slot arrays.
	/// </summary>
	public int BuildMax;	// Max amount of buildings in the game
	
	/// <summary>
	/// The slot arrays from here down are parallel: one index addresses a single building's
	/// position, built and unbuilt models, pickaxe marker, chain, name, time, cost and state flags.
	/// </summary>
	public Transform[] BuildTransform = new Transform[70];
	public GameObject[] BuildItemOn = new GameObject[70];
	public GameObject[] BuildItemOff = new GameObject[70];
	/// <summary>
	/// Restart activates a slot's unbuilt model only when this flag is set; when it is clear, that
	/// model's active state is left as it was.
	/// </summary>
	public bool[] BuildItemIsOff = new bool[70];
	public GameObject[] BuildIPickAxeObj = new GameObject[70];
	public GameObject[] BuildChainObj = new GameObject[70];
	
	public int BuildCheckCount = 0;
	/// <summary>
	/// Counts NewQuest's redraws of the animal index, which stop at 500.
	/// </summary>
	public int TmpWhileLoopCount = 0;
	
	public GameObject BuildObj;			// Build Item Menu parent objcet in Scene ??????
	public GameObject BuildNameBigObj;
	public GameObject BuildNameSmallObj;
	
	public UITweener AnimalQuestTitleAlpha;			//Fader Script for the Text For the Animal Title
	public UITweener AnimalNameAlpha;				//Fader Script for the Text For the Animal Name
	public UITweener AnimalQuestRewardAlpha;		//Fader Script for the Text For the Function Reward
	public UITweener AnimalQuestSungaAlpha;			//Fader Script for the Text For the Maori lady Sunga
	public GameObject AnimalQuestObj;			
	
	public bool AnimalQuestShowing = false;
	public int AnimalQuestNo = 0;
	
	public int AnimalQuestOnMin = 0;
	public int AnimalQuestOnMax = 0;
	
	/// <summary>
	/// NewQuest only draws indices 1 to 20, so only those entries of this array and of
	/// Animal_Quest_Name_Str are read there.
	/// </summary>
	public bool[] AnimalQuestOn = new bool[40];
	public string[] Animal_Quest_Name_Str = new string[40];
	
	public bool AnimalQuestDone = false;
	public int AnimalQuestKillNo = 0;
	public int AnimalQuestCurrentKillNo = 0;
	public int AnimalQuestAwardAmount = 0;
	
	/// <summary>
	/// Indexed by the kill count of 1 to 5 that NewQuest draws, so element 0 is not read there; the
	/// reward is drawn from Min up to one less than MAx.
	/// </summary>
	public int[] AnimalQuestAwardMin = new int[6];
	public int[] AnimalQuestAwardMAx = new int[6];
	public UILabel AnimalQuestTitleLabel;
    public UILabel AnimalNameLabel;
    public UILabel AnimalQuestRewardLabel;

    /// <summary>
    /// QuestCheck counts a kill only when this equals AnimalQuestNo.
    /// </summary>
    public int AnimalKilledNo;

    public GameObject CameraQuestObj;
    public GameObject QuestObj;
    public Animation QuestAnimation;
    public Transform ScrollQuestTransform;
	
	public bool QuestActive = false;
    /// <summary>
    /// Cleared on any frame where the ranger stands near an available, unbuilt slot; while it stays
    /// true, an open build scroll is closed.
    /// </summary>
    public bool QuestNoneActive;
    public GameObject QuestTouchObj; // PC Scroll Reset section

    public bool QuestScrollOpening = false;
	public bool QuestScrollClosing = false;
    public bool QuestOpening = false;
    public bool QuestClosing = false;
	
	private int rndIntNo;
	private int iLoop;
	
	public string TmpString;
	public string NewString;
	public string AnotherString;
	public string StoreString;
	public string RetreiveString;
	
	public string[] Quest_Build_Name_Str = new string[70];
    public string[] Quest_Build_Time_Str = new string[70];
	
	/// <summary>
	/// Build durations in seconds, copied into Quest_Total_Seconds by Restart and BuildItemClicked;
	/// Quest_Build_Time_Str holds the text shown for the same slot.
	/// </summary>
	public int[] Quest_Build_Time_Int = new int[70];

    public int[] Quest_Build_Cost_Int = new int[70];
	
	/// <summary>
	/// FixedUpdate counts down only slots that are in progress, available and not built, and Update
	/// prompts only slots that are available and not built; Restart clears Available and
	/// In_Porgress for every slot stored as built.
	/// </summary>
	public bool[] Quest_Build_Available = new bool[70];
    public bool[] Quest_Build_In_Porgress = new bool[70];
    public bool[] Quest_Build_Built = new bool[70];

    /// <summary>
    /// Chooses between the big and small name label and object for a slot's name.
    /// </summary>
    public bool[] Quest_Name_Big = new bool[70];

    public bool QuesBuildAboutToShow = false;	// Has another quest fanfare just begin to appear so show Descrition after

    public GameObject BuildShopDescriptionObj;
	public GameObject BuildShopPickAxeObj;

    public UILabel BuldNameBigLabel;
    public UILabel BuldNameSmallLabel;
    public UILabel BuldTimeLabel;
    public UILabel BuldCostLabel;
	
	/// <summary>
	/// Slot most recently prompted; the buy action, the scroll's name object and the live countdown
	/// label all use it.
	/// </summary>
	public int BuildItemNo = 0;
	
    public GameObject BuldClockObj;
    public GameObject BuldTimeObj;
    public GameObject BuldCostObj;
    public GameObject BuldNowObj;
	public GameObject BuldSungaObj;
	public GameObject BuldProgressClockObj;
    public GameObject BuldProgressTimeObj;
    public UILabel BuldProgressTimeLabel;
	
	public int XPBarNo = 0;
	
	public int Quest_Time_Wait = 0;
	
	public long Quest_Hours;
	public long Quest_Minutes;
	public long Quest_Seconds;
	public long Quest_Counter;
	public long TmpAm;
	public long TmpAm2;
	public long TmpLongDate=0;
	public long TmpLongDateNew=0;
	public long CalcDif=0;

    /// <summary>
    /// Seconds a slot needs from its stored start time before FixedUpdate marks it built.
    /// </summary>
    public int[] Quest_Total_Seconds = new int[70];

    public AudioClip BuildWorkClip;
    public AudioSource ScrollSound;
    public AudioSource ScrollFanFareSound;
	
	public DinosaurMainLoop OurDinoMainLoop;
	public ShooterGameCamera OurShooterGameCamera;
	public SceneController OurSceneController;
	public AIHumanCharacterControllerJS OurAIHumanCharacterController;

    public void Awake()
    {
        // Get Ranger Transform
        Ranger = OurSceneController.RangerTransform;
        // Only an initial copy; Update reads the pause flag again every frame.
        GamePaused = OurSceneController.GamePaused;
    }

    public void FixedUpdate()
    {
        // Nothing is counted down until Restart has finished rebuilding the slot state and set
        // this flag.
        if (!QuestBuidBegin) return;

        // Throttles the countdown to one pass every 25 FixedUpdate calls; the counter returns to 0
        // each time it reaches 25.
        Quest_Time_Wait++;
        if (Quest_Time_Wait >= 25)
        {
            Quest_Time_Wait = 0;

            for (iLoop = 0; iLoop < BuildMax; iLoop++)
                if (Quest_Build_In_Porgress[iLoop] && Quest_Build_Available[iLoop] && !Quest_Build_Built[iLoop])
                {
                    NewString = "Quest_Date_Time_" + iLoop;
                    TmpString = PlayerPrefs.GetString(NewString);
                    // Relies on BuildItemClicked having stored the start time under the same key
                    // as a yyyyMMddHHmmss string; ParseExact throws if the stored text does not
                    // match that format.
                    CalcDif = (long)(System.DateTime.Now - System.DateTime.ParseExact(TmpString, "yyyyMMddHHmmss", null)).TotalSeconds;
                    // Elapsed seconds are compared with the slot's duration, so a build also
                    // finishes if the game was closed while the time ran out.
                    if (CalcDif >= Quest_Total_Seconds[iLoop])
                    {
                        // Build Completed
                        AudioSource.PlayClipAtPoint(BuildWorkClip, BuildTransform[iLoop].position, 1f);

                        Quest_Build_Built[iLoop] = true;
                        Quest_Build_In_Porgress[iLoop] = false;

                        AnotherString = "Quest_Build_Built" + iLoop;
                        // Built and in-progress flags are stored as 5, and Restart treats any
                        // stored value of 5 or more as set.
                        PlayerPrefs.SetInt(AnotherString, 5);

                        BuildItemOff[iLoop].SetActive(false);
                        BuildItemOn[iLoop].SetActive(true);
                        BuildIPickAxeObj[iLoop].SetActive(false);
                    }
                    // Splits the remaining seconds into hours, minutes and seconds with integer
                    // division, e.g. 3725 gives 3725/3600 = 1, (125)/60 = 2 and 125%60 = 5, shown
                    // as "1hr 2m 5secs".
                    Quest_Counter = (Quest_Total_Seconds[iLoop] - CalcDif);
                    Quest_Hours = Quest_Counter / 3600;
                    Quest_Minutes = (Quest_Counter % 3600) / 60;
                    Quest_Seconds = ((Quest_Counter % 3600) % 60);
                    // Only the slot that is currently prompted writes to the shared progress
                    // label.
                    if (iLoop == BuildItemNo)
                        BuldProgressTimeLabel.text = Quest_Hours.ToString("f0") + "hr " + Quest_Minutes.ToString("f0") + "m " + Quest_Seconds.ToString("f0") + "secs";
                }
        }
    }

    public void Update()
    {
        if (!QuestBuidBegin) return;

        GamePaused = OurSceneController.GamePaused;

        // While paused, any open scroll is closed and only the closing slides and finish steps
        // keep running; the open and proximity logic is skipped.
        if (GamePaused)
        {
            if (QuestActive && !QuestScrollClosing)
                QuestBuildClose();
            if (QuestScrollClosing)
            {
                // Moves the scroll down 0.01 per frame until it reaches its closed height of
                // -0.225.
                if (ScrollQuestTransform.localPosition.y > -0.225f)
                {
                    var YClosed = ScrollQuestTransform.localPosition.y - 0.01f;
                    var TmpPositionClosed = ScrollQuestTransform.localPosition;
                    TmpPositionClosed.y = YClosed;
                    ScrollQuestTransform.localPosition = TmpPositionClosed;
                }
                // The close counts as finished once the close animation stops playing, whether or
                // not the slide has reached its end.
                if (!QuestAnimation.IsPlaying("ScrollQuestClose"))
                {
                    QuestScrollClosing = false;
                    QuestActive = false;
                    QuestObj.SetActive(false);
                    CameraQuestObj.SetActive(false);
                }

            }
            // Same slide as above for the animal scroll; finishing it also clears
            // AnimalQuestShowing.
            if (QuestClosing)
            {
                if (ScrollQuestTransform.localPosition.y > -0.225f)
                {
                    var YClosing = ScrollQuestTransform.localPosition.y - 0.01f;
                    var TmpPositionClosing = ScrollQuestTransform.localPosition;
                    TmpPositionClosing.y = YClosing;
                    ScrollQuestTransform.localPosition = TmpPositionClosing;
                }
                if (!QuestAnimation.IsPlaying("ScrollQuestClose"))
                {
                    QuestClosing = false;
                    AnimalQuestShowing = false;
                    QuestActive = false;
                    QuestObj.SetActive(false);
                    CameraQuestObj.SetActive(false);
                }
            }
        }
        else
        {
            // Space dismisses the animal quest scroll.
            if (AnimalQuestShowing && Input.GetKeyDown("space"))
            {
                QuestClose();
            }

            // The proximity scan runs only when build items exist and the animal scroll is neither
            // opening nor showing.
            if (BuildItemsOn && !QuestOpening && !AnimalQuestShowing)
            {
                QuestNoneActive = true;

                // Build prompts are suppressed while the ranger drives the jeep or rides the bike
                // or horse.
                if (!OurShooterGameCamera.CanJeepDrive && !OurShooterGameCamera.BikeRide && !OurShooterGameCamera.HorseRide)
                {
                    for (iLoop = 0; iLoop < BuildMax; iLoop++)
                        if (Quest_Build_Available[iLoop] && !Quest_Build_Built[iLoop])
                        {
                            RangerDistance = Vector3.Distance(BuildTransform[iLoop].position, Ranger.position);
                            // A slot counts as near within 5 world units of the ranger.
                            if (RangerDistance < 5)
                            {
                                QuestNoneActive = false;

                                // Only the first near slot found while no scroll is active fills
                                // the labels and sets BuildItemNo; later near slots in the same
                                // pass only keep QuestNoneActive false.
                                if (!QuestActive)
                                {
                                    QuestActive = true;
                                    BuildItemNo = iLoop;
                                    if (Quest_Name_Big[iLoop])
                                        BuldNameBigLabel.text = (Quest_Build_Name_Str[iLoop]);
                                    else
                                        BuldNameSmallLabel.text = (Quest_Build_Name_Str[iLoop]);

                                    // A running build shows only the progress clock and time; an
                                    // idle one shows its duration, cost and buy controls.
                                    if (Quest_Build_In_Porgress[iLoop])
                                    {
                                        BuldClockObj.SetActive(false);
                                        BuldTimeObj.SetActive(false);
                                        BuldCostObj.SetActive(false);
                                        BuldNowObj.SetActive(false);
                                        BuldSungaObj.SetActive(false);
                                        BuldProgressClockObj.SetActive(true);
                                        BuldProgressTimeObj.SetActive(true);
                                    }
                                    else
                                    {
                                        BuldClockObj.SetActive(true);
                                        BuldTimeObj.SetActive(true);
                                        BuldCostObj.SetActive(true);
                                        BuldNowObj.SetActive(true);
                                        BuldSungaObj.SetActive(true);
                                        BuldProgressClockObj.SetActive(false);
                                        BuldProgressTimeObj.SetActive(false);
                                        BuldTimeLabel.text = (Quest_Build_Time_Str[iLoop]);
                                        // A cost of 40 is shown as "-40 XP".
                                        BuldCostLabel.text = "-" + (Quest_Build_Cost_Int[iLoop].ToString("f0")) + " XP";
                                    }

                                    if (AnimalQuestShowing)
                                    {
                                        QuestClose();
                                        QuesBuildAboutToShow = true;
                                    }
                                    else
                                        QuestBuildOpen();
                                }
                            }
                        }
                }
            }

            // QuestNoneActive is reset only inside the scan above, so it keeps its last value on
            // frames that skip the scan.
            if (QuestNoneActive)
            {
                if (QuestActive && !QuestScrollOpening && !QuestScrollClosing)
                    QuestBuildClose();
            }
            else
            {
                // BuildItemNo still points at the last prompted slot, so Return buys the building
                // currently shown, once the pickaxe is bought.
                if (!Quest_Build_In_Porgress[BuildItemNo] && BuildIBaughtPickAxe)
                    if (Input.GetKeyDown("return"))
                    {
                        QuestBuildNow();
                    }
            }

            // Slides the build scroll up 0.01 per frame from -0.225 to -0.115, about 11 frames,
            // then waits for the open animation to end before showing the build menu.
            if (QuestScrollOpening)
            {
                if (ScrollQuestTransform.localPosition.y < -0.115f)
                {
                    var YOpen = ScrollQuestTransform.localPosition.y + 0.01f;
                    var TmpPositionOpen = ScrollQuestTransform.localPosition;
                    TmpPositionOpen.y = YOpen;
                    ScrollQuestTransform.localPosition = TmpPositionOpen;
                }
                else
                {
                    if (!QuestAnimation.IsPlaying("ScrollQuestOpen"))
                    {
                        if (BuildItemsOn)
                            BuildObj.SetActive(true);
                        // Before the pickaxe is bought, the shop description and pickaxe offer
                        // replace the buy controls.
                        if (!BuildIBaughtPickAxe)
                        {
                            BuildShopDescriptionObj.SetActive(true);
                            BuildShopPickAxeObj.SetActive(true);
                            BuldClockObj.SetActive(false);
                            BuldTimeObj.SetActive(false);
                            BuldCostObj.SetActive(false);
                            BuldNowObj.SetActive(false);
                            BuldSungaObj.SetActive(false);
                        }
                        QuestScrollOpening = false;
                    }
                }
            }
            // Finishing the build scroll close clears QuestActive and hides the scroll and its
            // camera object.
            if (QuestScrollClosing)
            {
                if (ScrollQuestTransform.localPosition.y > -0.225f)
                {
                    var YClosed = ScrollQuestTransform.localPosition.y - 0.01f;
                    var TmpPositionClosed = ScrollQuestTransform.localPosition;
                    TmpPositionClosed.y = YClosed;
                    ScrollQuestTransform.localPosition = TmpPositionClosed;
                }
                if (!QuestAnimation.IsPlaying("ScrollQuestClose"))
                {
                    QuestScrollClosing = false;
                    QuestActive = false;
                    QuestObj.SetActive(false);
                    CameraQuestObj.SetActive(false);
                }

            }

            // The animal scroll uses the same slide; its text appears only after the open
            // animation ends.
            if (QuestOpening)
            {
                if (ScrollQuestTransform.localPosition.y < -0.115f)
                {
                    var YOpen = ScrollQuestTransform.localPosition.y + 0.01f;
                    var TmpPositionOpen = ScrollQuestTransform.localPosition;
                    TmpPositionOpen.y = YOpen;
                    ScrollQuestTransform.localPosition = TmpPositionOpen;
                }
                else
                {
                    if (!QuestAnimation.IsPlaying("ScrollQuestOpen"))
                    {
                        QuestOpening = false;
                        AnimalQuestShowing = true;
                        AnimalQuestObj.SetActive(true);
                        QuestTouchObj.SetActive(true);
                        // Each fader is reset and enabled again so the title, name, reward and
                        // Sunga texts fade in anew each time the scroll opens.
                        AnimalQuestTitleAlpha.Reset();
                        AnimalQuestTitleAlpha.enabled = true;
                        AnimalNameAlpha.Reset();
                        AnimalNameAlpha.enabled = true;
                        AnimalQuestRewardAlpha.Reset();
                        AnimalQuestRewardAlpha.enabled = true;
                        AnimalQuestSungaAlpha.Reset();
                        AnimalQuestSungaAlpha.enabled = true;
                    }
                }
            }
            if (QuestClosing)
            {
                if (ScrollQuestTransform.localPosition.y > -0.225f)
                {
                    var YClosing = ScrollQuestTransform.localPosition.y - 0.01f;
                    var TmpPositionClosing = ScrollQuestTransform.localPosition;
                    TmpPositionClosing.y = YClosing;
                    ScrollQuestTransform.localPosition = TmpPositionClosing;
                }
                if (!QuestAnimation.IsPlaying("ScrollQuestClose"))
                {
                    QuestClosing = false;
                    AnimalQuestShowing = false;
                    QuestActive = false;
                    QuestObj.SetActive(false);
                    CameraQuestObj.SetActive(false);
                    // A build prompt that waited for the animal scroll to close is opened here.
                    if (QuesBuildAboutToShow)
                    {
                        QuesBuildAboutToShow = false;
                        QuestBuildOpen();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts a build on the prompted slot: records the start time and in-progress flag in
    /// PlayerPrefs, switches the scroll to the progress view, and passes the cost to
    /// DinosaurMainLoop.
    /// </summary>
    public virtual void BuildItemClicked()
    {
        AudioSource.PlayClipAtPoint(BuildWorkClip, BuildTransform[BuildItemNo].position, 1f);

        TmpString = "Quest_Date_Time_" + BuildItemNo;
        // The same format string is used by ParseExact in FixedUpdate, so the two must stay in
        // step.
        PlayerPrefs.SetString(TmpString, System.DateTime.Now.ToString("yyyyMMddHHmmss"));
        // FixedUpdate measures the countdown against this copy of the slot's duration.
        Quest_Total_Seconds[BuildItemNo] = Quest_Build_Time_Int[BuildItemNo];
        BuldProgressTimeLabel.text = Quest_Build_Time_Str[BuildItemNo];
        Quest_Build_In_Porgress[BuildItemNo] = true;
        NewString = "Quest_Build_In_Porgress" + BuildItemNo;
        PlayerPrefs.SetInt(NewString, 5);
        BuldClockObj.SetActive(false);
        BuldTimeObj.SetActive(false);
        BuldCostObj.SetActive(false);
        BuldNowObj.SetActive(false);
        BuldSungaObj.SetActive(false);
        BuldProgressClockObj.SetActive(true);
        BuldProgressTimeObj.SetActive(true);
        // The cost is added to AwardMinusCalc before AwayTweenerBegin is called on the same
        // object.
        OurDinoMainLoop.AwardMinusCalc += Quest_Build_Cost_Int[BuildItemNo];
        OurDinoMainLoop.AwayTweenerBegin();
    }

    /// <summary>
    /// Buys the prompted build only if it is not already running and the XP stored under
    /// XPBarNoAmount covers the cost, e.g. 25 XP against a cost of 30 does nothing.
    /// </summary>
    public virtual void QuestBuildNow()
    {
        if (!Quest_Build_In_Porgress[BuildItemNo])
        {
            XPBarNo = PlayerPrefs.GetInt("XPBarNoAmount");
            if (XPBarNo >= Quest_Build_Cost_Int[BuildItemNo])
                BuildItemClicked();
        }
    }

    /// <summary>
    /// Opens the scroll for the slot in BuildItemNo; Update then slides it up and shows the build
    /// menu once the animation ends.
    /// </summary>
    public virtual void QuestBuildOpen()
    {
        QuestScrollOpening = true;
        CameraQuestObj.SetActive(true);
        if (Quest_Name_Big[BuildItemNo])
            BuildNameBigObj.SetActive(true);
        else
            BuildNameSmallObj.SetActive(true);
        QuestObj.SetActive(true);
        AnimalQuestObj.SetActive(false);
        QuestTouchObj.SetActive(false);
        var TmpPositionStart = ScrollQuestTransform.localPosition;
        // Every open starts from the closed height, so the slide in Update always runs from
        // -0.225.
        TmpPositionStart.y = -0.225f;
        ScrollQuestTransform.localPosition = TmpPositionStart;
        QuestAnimation.Play("ScrollQuestOpen");
        // A running build plays the work clip at the building; an idle one plays the fanfare.
        if (Quest_Build_In_Porgress[BuildItemNo])
            AudioSource.PlayClipAtPoint(BuildWorkClip, BuildTransform[BuildItemNo].position, 1f);
        else
            ScrollFanFareSound.Play();
    }

    /// <summary>
    /// Starts closing the build scroll; clearing QuestScrollOpening stops the open slide so the
    /// close slide in Update takes over.
    /// </summary>
    public virtual void QuestBuildClose()
    {
        QuestScrollClosing = true;
        QuestScrollOpening = false;
        QuestAnimation.Play("ScrollQuestClose");
        AnimalQuestObj.SetActive(false);
        QuestTouchObj.SetActive(false);
        BuildObj.SetActive(false);
        BuildNameBigObj.SetActive(false);
        BuildNameSmallObj.SetActive(false);
        ScrollSound.Play();
    }

    /// <summary>
    /// Opens the scroll for the animal quest; the build menu and names are hidden so only the
    /// animal text appears once the open finishes.
    /// </summary>
    public virtual void QuestOpen()
    {
        QuestOpening = true;
        CameraQuestObj.SetActive(true);
        QuestObj.SetActive(true);
        BuildObj.SetActive(false);
        BuildNameBigObj.SetActive(false);
        BuildNameSmallObj.SetActive(false);
        var TmpPositionStart = ScrollQuestTransform.localPosition;
        TmpPositionStart.y = -0.225f;
        ScrollQuestTransform.localPosition = TmpPositionStart;
        QuestAnimation.Play("ScrollQuestOpen");
        ScrollFanFareSound.Play();
    }

    /// <summary>
    /// Starts closing the animal scroll through QuestClosing, whose finish step in Update clears
    /// AnimalQuestShowing and can chain a waiting build prompt.
    /// </summary>
    public virtual void QuestClose()
    {
        QuestClosing = true;
        QuestAnimation.Play("ScrollQuestClose");
        AnimalQuestObj.SetActive(false);
        QuestTouchObj.SetActive(false);
        BuildObj.SetActive(false);
        BuildNameBigObj.SetActive(false);
        BuildNameSmallObj.SetActive(false);
        ScrollSound.Play();
    }

    /// <summary>
    /// Counts a kill toward the animal quest when AnimalKilledNo matches the quest animal and the
    /// quest is not done, then shows the scroll or replays the fanfare if it is already open.
    /// </summary>
    public virtual void QuestCheck()
    {
        if (AnimalKilledNo == AnimalQuestNo)
            if (!AnimalQuestDone)
            {
                AnimalQuestCurrentKillNo += 1;
                // On reaching the target the reward is paid and the quest becomes finding a new
                // scroll; otherwise the name label shows progress, e.g. the second of 3 kills
                // gives "2/3 " plus the animal name.
                if (AnimalQuestCurrentKillNo >= AnimalQuestKillNo)
                {
                    AnimalQuestDone = true;
                    AnimalQuestTitleLabel.text = "Quest : Find";
                    AnimalNameLabel.text = "New Quest Scroll";
                    OurDinoMainLoop.AwardCalc += AnimalQuestAwardAmount;
                    OurDinoMainLoop.ShotSomething();
                    // Set after the reward is added, so the 2 XP is only shown as the next reward
                    // on the label.
                    AnimalQuestAwardAmount = 2;
                    AnimalQuestRewardLabel.text = AnimalQuestAwardAmount.ToString("f0") + " XP";
                    OurAIHumanCharacterController.QuestNewScrolls();
                }
                else
                    AnimalNameLabel.text = AnimalQuestCurrentKillNo.ToString("f0") + "/" + AnimalQuestKillNo.ToString("f0") + " " + Animal_Quest_Name_Str[AnimalQuestNo];
                if (!AnimalQuestShowing)
                {
                    QuestOpen();
                }
                else
                    ScrollFanFareSound.Play();
            }
    }

    /// <summary>
    /// Starts a new animal quest with a random animal and kill count, rebuilds every slot through
    /// Restart and then opens the scroll.
    /// </summary>
    public virtual void NewQuest()
    {
        AnimalQuestDone = false;

        // Integer Random.Range excludes its maximum, so this draws 1 to 20, redrawn until
        // AnimalQuestOn is set for that index.
        rndIntNo = UnityEngine.Random.Range(1, 21);
        TmpWhileLoopCount = 0;
        while (!AnimalQuestOn[rndIntNo])
        {
            rndIntNo = UnityEngine.Random.Range(1, 21);
            TmpWhileLoopCount += 1;
            // After 500 redraws the last drawn index is kept even if its flag is not set.
            if (TmpWhileLoopCount >= 500)
            {
                break;
            }
        }
        AnimalQuestNo = rndIntNo;
        // Draws a kill count of 1 to 5, which also selects the reward range.
        rndIntNo = UnityEngine.Random.Range(1, 6);
        AnimalQuestKillNo = rndIntNo;
        AnimalQuestCurrentKillNo = 0;
        AnimalQuestAwardAmount = UnityEngine.Random.Range(AnimalQuestAwardMin[rndIntNo], AnimalQuestAwardMAx[rndIntNo]);
        AnimalQuestRewardLabel.text = AnimalQuestAwardAmount.ToString("f0") + " XP";
        AnimalNameLabel.text = "0/" + AnimalQuestKillNo.ToString("f0") + " " + Animal_Quest_Name_Str[AnimalQuestNo];
        AnimalQuestTitleLabel.text = "Quest : Kill";

        // Restart runs before QuestOpen, so the scroll opens over a freshly rebuilt build state.
        Restart();
        QuestOpen();


    }

    /// <summary>
    /// Rebuilds every slot's flags and models from PlayerPrefs, then puts the scroll UI in its
    /// closed state and enables the countdown again.
    /// </summary>
    public virtual void Restart()
    {
        QuestBuidBegin = false;
        // Starts at 1 and gains one for each built slot from 28 to 46 inclusive, so it ends
        // between 1 and 20.
        OurAIHumanCharacterController.HowManyBuilt = 1;
        iLoop = 0;
        while (iLoop < BuildMax)
        {
            // Chains cover all slots until the pickaxe is bought.
            if (BuildIBaughtPickAxe)
                BuildChainObj[iLoop].SetActive(false);
            else
                BuildChainObj[iLoop].SetActive(true);

            StoreString = "Quest_Build_In_Porgress" + iLoop;
            TmpAm = PlayerPrefs.GetInt(StoreString);
            if (TmpAm >= 5)
                Quest_Build_In_Porgress[iLoop] = true;
            else
                Quest_Build_In_Porgress[iLoop] = false;
            // Durations are reloaded from the build times, so a saved in-progress build keeps
            // counting from its stored start time.
            Quest_Total_Seconds[iLoop] = Quest_Build_Time_Int[iLoop];

            RetreiveString = "Quest_Build_Built" + iLoop;
            TmpAm2 = PlayerPrefs.GetInt(RetreiveString);
            // A stored built flag wins over a stored in-progress flag and also removes the slot
            // from the available set.
            if (TmpAm2 >= 5)
            {
                Quest_Build_Built[iLoop] = true;
                Quest_Build_In_Porgress[iLoop] = false;
                Quest_Build_Available[iLoop] = false;
                if (iLoop >= 28 && iLoop <= 46)
                    OurAIHumanCharacterController.HowManyBuilt += 1;
            }
            else
                Quest_Build_Built[iLoop] = false;
            if (Quest_Build_Built[iLoop])
            {
                BuildItemOff[iLoop].SetActive(false);
                BuildItemOn[iLoop].SetActive(true);
                BuildIPickAxeObj[iLoop].SetActive(false);
            }
            else
            {
                // An unbuilt slot shows its pickaxe marker only while it is available.
                if (BuildItemIsOff[iLoop])
                    BuildItemOff[iLoop].SetActive(true);
                BuildItemOn[iLoop].SetActive(false);
                if (Quest_Build_Available[iLoop])
                    BuildIPickAxeObj[iLoop].SetActive(true);
                else
                    BuildIPickAxeObj[iLoop].SetActive(false);
            }
            iLoop += 1;
        }
        // Leaves the scroll closed and no slot active, so the next proximity scan starts a fresh
        // prompt.
        BuildShopDescriptionObj.SetActive(false);
        BuildShopPickAxeObj.SetActive(false);
        QuestActive = false;
        QuestObj.SetActive(false);
        QuestNoneActive = true;
        BuildObj.SetActive(false);
        BuildNameBigObj.SetActive(false);
        BuildNameSmallObj.SetActive(false);
        QuestTouchObj.SetActive(false);
        QuestScrollOpening = false;
        QuestScrollClosing = false;
        QuestBuidBegin = true;
    }
}
