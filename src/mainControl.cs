/*
 * Runs the menus, missions and saved progress of a shooting game from one scene object. Awake
 * reads PlayerPrefs for score, chosen weapon, completed missions, sound, control mode and gun
 * unlocks, sets the matching UI, and copies inspector panels into static fields so other scripts
 * can call the static pause, fail and complete methods. Button handlers pick a mission, move the
 * chapter scenery and choose a gun, then set the mission code, timer and instruction text. Update
 * redraws the HUD, opens the pause panel when no other panel is open, and rewrites mission and gun
 * unlock state every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using AdmobAdLib;
public class mainControl : MonoBehaviour
{


    public GameObject visiblebdy;
    /// <summary>
    /// Indexed by mission number. closeOtherMissions activates only the chosen entry, and
    /// maintainMissionCompleteData reads a missionScript from every entry, so each slot must be
    /// filled.
    /// </summary>
    public GameObject[] missions = new  GameObject[45];
    /// <summary>
    /// Slot 0 is the starting gun. Slots 1 to 5 gain haveWeapon once the score passes the
    /// thresholds in maintainMissionCompleteData. The parent of guns[0] carries the PlayerWeapons
    /// component used to switch weapons.
    /// </summary>
    public GameObject[] guns = new GameObject[6];

    public Text CoinsTxt;

    /// <summary>
    /// Shared static total loaded from the SCORE key in Awake. It decides which guns are owned, and
    /// the HUD shows it while no mission is running.
    /// </summary>
    public static int score ;

    /// <summary>
    /// Copied from the static score at the end of each Update.
    /// </summary>
    public int visibleScore;
    /// <summary>
    /// Static copy of missionNumber, refreshed in Awake and in each Update, so it can be read
    /// without a reference to this instance.
    /// </summary>
    public static int msnumber;
    public int missionNumber;

    public static GameObject MC;

    /// <summary>
    /// Objective selector set by missionSpecificationsFunction and read through assignMissionCode.
    /// Each value from 1 to 14 maps to one instruction text, and 6 to 14 also set the colour flags.
    /// </summary>
    public static int missionCode;

    /// <summary>
    /// Static handles filled from the inspector panels in Awake, so the static pause, fail and
    /// complete methods only work after this Awake has run.
    /// </summary>
    public static GameObject pausePanel;
    public static GameObject gameOoverPanel;
    public static GameObject LlevelCompletePanel;
    public static GameObject rateUsPanel;

    /// <summary>
    /// True while a mission is being played. startNow and continueButton set it and the pause input
    /// clears it. While it is true, Update shows the timer instead of the score.
    /// </summary>
    public static bool gameRunning;

    public bool gr;


    /// <summary>
    /// For codes 6 to 14, exactly one of red, green or blue is set along with colourMmission. For
    /// other codes only colourMmission is cleared, and the three colour flags keep their old
    /// values.
    /// </summary>
    public static bool redMission;
    public static bool greenMission;
    public static bool bllueMission;
    public static bool colourMmission;

    public static bool rated;



    /// <summary>
    /// For chapter 2 missions, ch1, wpn1 and plr1 are moved onto ch2, wpn2 and plr2. The hold
    /// fields keep their Awake positions so chapter 1 missions can put them back.
    /// </summary>
    public Transform ch1;
    private Vector3 holdch1;
    public Transform ch2;
    public Transform wpn1;
    private Vector3 holdwpn1;
    public Transform wpn2;
    public Transform plr1;
    private Vector3 holdplr1;
    public Transform plr2;
    /// <summary>
    /// Missions numbered jk or more are handled as chapter 2: they open the second mission panel,
    /// use the chapter 2 positions and map to msnbtn2.
    /// </summary>
    public int jk;


    /// <summary>
    /// Filled in Awake from the keys MISSIONS0 to MISSIONS44, where 1 means completed. Later
    /// progress is written straight to PlayerPrefs, not to this array.
    /// </summary>
    public int [] msnz = new int[45];


    /// <summary>
    /// Weapon index passed to PlayerWeapons.SelectWeapon. It is persisted under WEAPONS and
    /// defaults to 1.
    /// </summary>
    public int activeWeapon;

    public GameObject psPanell;
    public GameObject successPanel;
    public GameObject gmOverPanel;
    public GameObject instrPanel;
    public GameObject chpterSelectionPanel;
    public GameObject mnPanel;
    public GameObject ch1missionPanel;
    public GameObject ch2missionPanel;
    public GameObject gunPanel;
    public GameObject exitPanel;
    public GameObject optnspnl;
    public GameObject rtUsPanel;
    public GameObject onceInstruction;

    /// <summary>
    /// Awake replaces these with the buttons found under each chapter panel, so their lengths
    /// follow the scene rather than these sizes. maintainMissionCompleteData never changes index 0
    /// of either array.
    /// </summary>
    Button[] msnbtn1 = new Button[25];
    Button[] msnbtn2 = new Button[20];

    public Text txt;

    public GameObject timeShow;
    public GameObject scoreSh;
    private GameObject scoreShow;
    public GameObject cffpp;
    public static GameObject scffp;
    public GameObject controller;


    /// <summary>
    /// One entry per lockable gun button. A stored 7 keeps the button locked, and any other value
    /// unlocks it on the next Awake.
    /// </summary>
    public int [] unlockGunz;



    public Image tick;
    public Image cross;
    /// <summary>
    /// aud is 1 for sound on and 0 for muted. cont, below, is 1 when InputControl.onGravity is on
    /// and 0 when it is off. Both are saved under their own names.
    /// </summary>
    public int aud;

    public Image tick1;
    public Image cross1;
    public int cont;
    private void Awake()
    {
            // Unity Ads is initialized only where it is supported. ShowUnityAd checks
            // isInitialized before it shows anything.
            if (Advertisement.isSupported)
            {
                // Initialize the Ads service:
                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
            }

        MC = gameObject;

        scffp = cffpp;
        // Preloads an AdMob interstitial so showInterstitial has one ready.
        AdmobAd.Instance().LoadInterstitialAd(true);
        // The score label is the first child of scoreSh. Update shows either it or timeShow,
        // depending on gameRunning.
        scoreShow = scoreSh.transform.GetChild(0).gameObject;
        // Both mission panels are activated first because GetComponentsInChildren skips inactive
        // objects by default. Start hides them again once the buttons have been collected.
        ch1missionPanel.SetActive(true);
        ch2missionPanel.SetActive(true);






        msnbtn1 = ch1missionPanel.GetComponentsInChildren<Button>();
        msnbtn2 = ch2missionPanel.GetComponentsInChildren<Button>();
        missionCode = 1;



        // Chapter 1 positions are saved before any mission can move these transforms.
        holdch1 = ch1.position;
        holdwpn1 = wpn1.position;
        holdplr1 = plr1.position;




        gameRunning = false;

        rated = false;
        pausePanel = psPanell;
        LlevelCompletePanel = successPanel;
        gameOoverPanel = gmOverPanel;
        rateUsPanel = rtUsPanel;


         msnumber = missionNumber;

        // On a first run the key is written as 0 and score keeps its current value.
        if (PlayerPrefs.HasKey("SCORE"))
        {
            score = PlayerPrefs.GetInt("SCORE");
        }
        else
        {
            PlayerPrefs.SetInt("SCORE", 0);
        }


        if(PlayerPrefs.HasKey("WEAPONS"))
        {
              activeWeapon = PlayerPrefs.GetInt("WEAPONS");

        }
        else
        {
            PlayerPrefs.SetInt("WEAPONS", 1);
            activeWeapon = 1;
        }



            // Reads completion flags for all 45 missions. A missing key is written as 0, and the
            // matching msnz entry stays 0.
            for (int q = 0; q < msnz.Length; q++)
            {
                if (PlayerPrefs.HasKey("MISSIONS" + q))
                {
                    msnz[q] = PlayerPrefs.GetInt("MISSIONS"+q);
                }
                else
                {
                    PlayerPrefs.SetInt("MISSIONS" + q, 0);
                }




            }
       



        // Restores the sound setting and its tick or cross; a stored value other than 0 or 1
        // changes neither. On a first run sound is saved as on, and the tick and cross stay as
        // placed in the scene.
        if(PlayerPrefs.HasKey("aud"))
        {
            aud = PlayerPrefs.GetInt("aud");
            if (aud == 1)
            {
                AudioListener.pause = false;
                tick.gameObject.SetActive(true);
                cross.gameObject.SetActive(false);
            }
            else if (aud == 0)
            {
                AudioListener.pause = true;
                tick.gameObject.SetActive(false);
                cross.gameObject.SetActive(true);
            }
        }
        else
        {
            aud = 1;
            PlayerPrefs.SetInt("aud", aud);
            PlayerPrefs.Save();
        }



        // On a first run cont starts at 0 and two toggles follow. The first sets it to 1 with
        // gravity on, and the second sets it back to 0 with gravity off, so the saved result is 0
        // with cross1 shown.
        if (PlayerPrefs.HasKey("cont"))
        {
            cont = PlayerPrefs.GetInt("cont");
            if (cont == 1)
            {
                InputControl.onGravity = true;
                tick1.gameObject.SetActive(true);
                cross1.gameObject.SetActive(false);
            }
            else if (cont == 0)
            {
                InputControl.onGravity = false;
                tick1.gameObject.SetActive(false);
                cross1.gameObject.SetActive(true);
            }
        }
        else
        {
            cont = 0;
            PlayerPrefs.SetInt("cont", 1);
            PlayerPrefs.Save();
            //joyStickControl
            toggleControl();
            toggleControl();
        }



        unlockGunz = new int[5];


            // An existing unlock0 key or a bare unlock key counts as saved data. Each value other
            // than 7 at index i hides the lock overlay on gun panel child i+1 and makes that
            // button clickable.
            if (PlayerPrefs.HasKey("unlock"+0)|| PlayerPrefs.HasKey("unlock"))
            {
                unlockGunz[0] = PlayerPrefs.GetInt("unlock" + 0);
            unlockGunz[1] = PlayerPrefs.GetInt("unlock" + 1);
            unlockGunz[2] = PlayerPrefs.GetInt("unlock" + 2);
            unlockGunz[3] = PlayerPrefs.GetInt("unlock" + 3);
            unlockGunz[4] = PlayerPrefs.GetInt("unlock" + 4);

                if(unlockGunz[0]!=7)
                {

                GameObject buttonLock = gunPanel.transform.GetChild(1).GetChild(0).gameObject;
                buttonLock.SetActive(false);
                gunPanel.transform.GetChild(1).GetComponent<Button>().interactable = true;
                }


            if (unlockGunz[1] != 7)
            {

                GameObject buttonLock = gunPanel.transform.GetChild(2).GetChild(0).gameObject;
                buttonLock.SetActive(false);
                gunPanel.transform.GetChild(2).GetComponent<Button>().interactable = true;
            }
            if (unlockGunz[2] != 7)
            {

                GameObject buttonLock = gunPanel.transform.GetChild(3).GetChild(0).gameObject;
                buttonLock.SetActive(false);
                gunPanel.transform.GetChild(3).GetComponent<Button>().interactable = true;
            }
            if (unlockGunz[3] != 7)
            {

                GameObject buttonLock = gunPanel.transform.GetChild(4).GetChild(0).gameObject;
                buttonLock.SetActive(false);
                gunPanel.transform.GetChild(4).GetComponent<Button>().interactable = true;
            }
            if (unlockGunz[4] != 7)
            {

                GameObject buttonLock = gunPanel.transform.GetChild(5).GetChild(0).gameObject;
                buttonLock.SetActive(false);
                gunPanel.transform.GetChild(5).GetComponent<Button>().interactable = true;
            }
        }
            else
            {
        
                // A first run writes the locked value 7 for every gun. UnlockGun later replaces
                // one of them with its index.
                PlayerPrefs.SetInt("unlock" + 0, 7);
                PlayerPrefs.SetInt("unlock" + 1, 7);
                PlayerPrefs.SetInt("unlock" + 2, 7);
                PlayerPrefs.SetInt("unlock" + 3, 7);
                PlayerPrefs.SetInt("unlock" + 4, 7);

            


               }




    }



    /// <summary>
    /// Shows the loaded AdMob interstitial and at once starts loading the next one. Update calls
    /// this 0.8 seconds after a pause.
    /// </summary>
    public void showInterstitial()
    {
        Debug.Log("ads");
        AdmobAd.Instance().ShowInterstitialAd();
        AdmobAd.Instance().LoadInterstitialAd(true);
    }
    void Start()
    {




        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("Main Menu");
        }

        // Equips the saved weapon through the PlayerWeapons coroutine on the guns' parent.
        StartCoroutine(guns[0].transform.parent.gameObject.GetComponent<PlayerWeapons>().SelectWeapon(activeWeapon));



        
        // Hidden again now that Awake has collected their buttons.
        ch1missionPanel.SetActive(false);
        ch2missionPanel.SetActive(false);
    }
    /// <summary>
    /// Shows the rewarded zone only when it is ready and the SDK is initialized, with the result
    /// going to AdCallbackHandler. Otherwise nothing happens.
    /// </summary>
    public void ShowUnityAd(string zone = "rewardedVideo")
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackHandler;

        if (Advertisement.IsReady(zone) && Advertisement.isInitialized)
        {
            Advertisement.Show(zone, options);
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        }


    }

    /// <summary>
    /// Only a finished ad grants a reward. It adds 50 to "CoinsCount", which CoinsTxt shows.
    /// </summary>
    void AdCallbackHandler(ShowResult optionsResult)
    {
        switch (optionsResult)
        {

            case ShowResult.Failed:
                Debug.Log("Ad failed");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad Skipped");
                break;
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");

                PlayerPrefs.SetInt("CoinsCount", PlayerPrefs.GetInt("CoinsCount", 0) + 50);
                break;
        }
    }




    /// <summary>
    /// Only shows the level complete panel. It does not change gameRunning.
    /// </summary>
    public static void missionCompleted()
    {
        LlevelCompletePanel.SetActive(true);



    }






    public void exitGame()
    {
        // Writes pending PlayerPrefs changes before the application quits.
        PlayerPrefs.Save();
        Application.Quit();

    }








    /// <summary>
    /// Shows the pause panel without clearing gameRunning, unlike the pause input handled in
    /// Update.
    /// </summary>
    public static void pausedGame()
    {
        pausePanel.SetActive(true);
    }



    /// <summary>
    /// Only shows the game over panel. gameRunning is left as it was.
    /// </summary>
    public static void failedMmission()
    {
        gameOoverPanel.SetActive(true);
    }








    /// <summary>
    /// Opens the mission panel for the current mission's chapter and hides the other one.
    /// </summary>
    public void missionPanelSelectionButton()
    {


        if (missionNumber >= jk)
        {
            ch1missionPanel.SetActive(false);
            ch2missionPanel.SetActive(true);

        }
        else
        {
            ch2missionPanel.SetActive(false);
            ch1missionPanel.SetActive(true);
        }
    }






   /// <summary>
   /// Lets other scripts read the objective code last set by missionSpecificationsFunction.
   /// </summary>
   public static int assignMissionCode()
    {
        return missionCode;
    }






    /// <summary>
    /// Makes mn the current mission, logs it and leaves only its mission object active, so mn must
    /// be a valid index into missions. Chapter 2 missions move the scenery onto the chapter 2 marks
    /// and chapter 1 missions restore the saved positions. Either way the VisibleBody component is
    /// switched off.
    /// </summary>
    public void closeOtherMissions(int mn)
    {

        missionNumber = mn;

        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("Playing Mission " + missionNumber);
        }

        // Every mission object is deactivated first, so exactly one stays active afterwards.
        for (int i = 0; i < missions.Length; i++)
        {
            missions[i].SetActive(false);
        }

        missions[mn].SetActive(true);







        if (missionNumber>=jk)
        {
            ch1.position = ch2.position;
            wpn1.position = wpn2.position;
            plr1.position = plr2.position;

        }

        else
        {
            ch1.position = holdch1;
            wpn1.position = holdwpn1;
            plr1.position = holdplr1;
        }
        visiblebdy.GetComponent<VisibleBody>().enabled = false;

    }







    /// <summary>
    /// Picks the weapon and then sets up the mission, so it must follow closeOtherMissions, which
    /// sets missionNumber. Missions 20 to 24 always get weapon 6 whatever was chosen, and that
    /// forced choice is also saved under WEAPONS.
    /// </summary>
    public void selectActiveGun(int aw)
    {
        if(missionNumber==20|| missionNumber==21|| missionNumber == 22|| missionNumber == 23 || missionNumber ==24)
        {
            aw = 6;
        }



        guns[0].transform.parent.gameObject.GetComponent<PlayerWeapons>().firstWeapon = aw;
        StartCoroutine(guns[0].transform.parent.gameObject.GetComponent<PlayerWeapons>().SelectWeapon(aw));
        activeWeapon = aw;

        PlayerPrefs.SetInt("WEAPONS", aw);

        // Ends with the mission setup, which also opens the instruction panel.
        missionSpecificationsFunction(missionNumber);
       



    }








    public void startNow()
    { 

        // While firsttime is still 0, Unity Ads is initialized again with the other id string and
        // firsttime is set to 1.
        if(PlayerPrefs.GetInt("firsttime", 0)==0)
        {
            Advertisement.Initialize("YOUR_SECOND_UNITY_ADS_GAME_ID", false);
            PlayerPrefs.SetInt("firsttime", 1);
        }

        // Mission 0 shows onceInstruction instead of starting, so gameRunning stays false here.
        if (missionNumber == 0)
        {
            onceInstruction.SetActive(true);
        }
        else
        {
            gameRunning = true;
                }

      

    }














    /// <summary>
    /// Maps a mission number to an objective code and a timer, sets the colour flags and
    /// instruction text, then opens the instruction panel. Two separate if chains run in order, so
    /// a later match wins: mission 25 gets code 3 in the first chain and then 14 in the second.
    /// Every number from 0 to 44 is matched by at least one chain, and any other number keeps the
    /// previous missionCode.
    /// </summary>
    public void missionSpecificationsFunction(int mn)
    {
        if (mn == 4 || mn == 9 || mn == 14 || mn == 19 || mn == 24||mn==34)
        {
            missionCode = 1;
            missionScript.setTimerValue(40);
        }
        
        else if(mn==1 || mn==6 || mn==11 || mn ==16|| mn ==21|| mn==35 || mn == 41)
        {
            missionCode = 2;
            missionScript.setTimerValue(30);
        }

        else if (mn == 0 || mn == 5 || mn == 10 || mn == 15||mn==20|| mn == 25 || mn == 36)
        {
            missionCode = 3;
            missionScript.setTimerValue(30);
        }

        else if (mn == 3 || mn == 8 || mn == 13 || mn == 18 ||mn==23)
        {
            missionCode = 4;
            missionScript.setTimerValue(30);
        }

        else if (mn == 2 || mn == 7 || mn == 12 || mn == 17 || mn == 22 )
        {
            missionCode = 5;
            missionScript.setTimerValue(50);
        }


        // The second chain runs even when the first one matched.
        if (mn == 31|| mn == 37)
        {
            missionCode = 6;
            missionScript.setTimerValue(30);
        }

        else if (mn == 32)
        {
            missionCode = 7;
            missionScript.setTimerValue(30);
        }

        else if (mn == 33)
        {
            missionCode = 8;
            missionScript.setTimerValue(30);
        }


        else if (mn == 28 || mn == 38|| mn == 42)
        {
            missionCode = 9;
            missionScript.setTimerValue(20);
        }

        else if (mn == 29 || mn == 39||mn==43)
        {
            missionCode = 10;
            missionScript.setTimerValue(20);
        }

        else if (mn == 30 || mn == 40 || mn == 44)
        {
            missionCode = 11;
            missionScript.setTimerValue(20);
        }



        else if (mn == 25)
        {
            missionCode = 14;
            missionScript.setTimerValue(20);
        }

        else if (mn == 26)
        {
            missionCode = 13;
            missionScript.setTimerValue(20);
        }

        else if (mn == 27)
        {
            missionCode = 12;
            missionScript.setTimerValue(20);
        }



        if (missionCode == 6 || missionCode == 9 || missionCode == 12)
        {
            redMission = true;
            greenMission = false;
            bllueMission = false;
            colourMmission = true;
        }

        else if (missionCode == 7 || missionCode == 10 || missionCode == 13)
        {
            redMission = false;
            greenMission = true;
            bllueMission = false;
            colourMmission = true;
        }
        else if (missionCode == 8 || missionCode == 11 || missionCode == 14)
        {
            redMission = false;
            greenMission = false;
            bllueMission = true;
            colourMmission = true;
        }

        else
        {
            colourMmission = false;
        }




        // Each code from 1 to 14 has its own text, and \n splits it over two lines.
        if (missionCode == 1)
        {
            txt.text = "Destroy bullseye \n targets completely";
        }

        else if (missionCode == 2)
        {
            txt.text = "Take head shots";
        }

        else if (missionCode == 3)
        {
            txt.text = "Take chest \n shots";
        }

        else if (missionCode == 4)
        {
            txt.text = "Take arm shots";
        }

        else if (missionCode == 5)
        {
            txt.text = "Take leg shots";
        }




        else if (missionCode == 6)
        {
            txt.text = "Destroy red \n targets completely";
        }

        else if (missionCode == 7)
        {
            txt.text = "Destroy green \n targets completely";
        }
        else if (missionCode == 8)
        {
            txt.text = "Destroy blue \n targets completely";
        }

        else if (missionCode == 9)
        {
            txt.text = "Take head shots \n  of red targets only";
        }

        else if (missionCode == 10)
        {
            txt.text = "Take head shots \n of green targets only";
        }

        else if (missionCode == 11)
        {
            txt.text = "Take head shots \n of blue targets only";
        }

        else if (missionCode == 12)
        {
            txt.text = "Take chest shots \n of red targets only";
        }
        else if (missionCode == 13)
        {
            txt.text = "Take chest shots \n of green targets only";
        }

        else if (missionCode == 14)
        {
            txt.text = "Take chest shots \n of blue targets only";
        }






        // These ranges test missionNumber rather than mn and override the timer set above; the two
        // are equal when called from selectActiveGun. Mission 2 ends with 60 instead of 50, and
        // mission 35 falls in both of the last two ranges, so it ends with 30.
        if(missionNumber>=0&&missionNumber<=4)
        {
            missionScript.setTimerValue(60);
        }

        if (missionNumber >= 5 && missionNumber <= 9)
        {
            missionScript.setTimerValue(30);
        }

        if (missionNumber >= 25 && missionNumber <= 35)
        {
            missionScript.setTimerValue(60);
        }

        if (missionNumber >= 35 && missionNumber <= 40)
        {
            missionScript.setTimerValue(30);
        }
        // While this panel is open, Update ignores the pause input.
        instrPanel.SetActive(true);




    }








    public void continueButton()
    {
       pausePanel.SetActive(false);
        gameRunning = true;
   
    }











    public void restartMission()
    {

        // Clears the complete flag on the mission object and repeats the selection steps with the
        // current weapon, which reopens the instruction panel. The saved MISSIONS flag is not
        // cleared, so buttons already unlocked stay unlocked.
        missions[missionNumber].GetComponent<missionScript>().missionComplete = false;
        closeOtherMissions(missionNumber);
        selectActiveGun(activeWeapon);





    }





    /// <summary>
    /// Runs every frame: updates the coin, timer and score labels, opens the exit panel on Escape
    /// or the Exit button, handles pausing and re-syncs saved progress.
    /// </summary>
    void Update()
    {
        // This shows the coins that finished rewarded ads saved under "CoinsCount".
        CoinsTxt.text = PlayerPrefs.GetInt("CoinsCount", 0).ToString();
        gr =  gameRunning;
        if (ControlFreak2.CF2Input.GetKey(KeyCode.Escape) || ControlFreak2.CF2Input.GetButton("Exit"))
        {
            exitPanel.SetActive(true);
        }




        msnumber = missionNumber;
        // cffpp is forced active whenever the gun panel is not shown. Nothing in this method
        // deactivates it.
        if (!gunPanel.activeInHierarchy)
        {
            cffpp.SetActive(true);
        }




        if (gameRunning)
        {
            timeShow.SetActive(true);
            timeShow.GetComponent<Text>().text = "Time :" + missionScript.getTimerValue().ToString("F2");
            scoreShow.SetActive(false);

            // The controller object is switched on while a mission runs, but nothing here switches
            // it off.
            controller.SetActive(true);
        }
        else
        { timeShow.SetActive(false);
            scoreShow.SetActive(true);
            scoreShow.GetComponent<Text>().text = "Score :" + score.ToString();
        }


       // Pause works only while every listed panel is closed. It stops play and shows an
       // interstitial 0.8 seconds later through Invoke.
       if ((ControlFreak2.CF2Input.GetButtonDown("Pause"))&&!pausePanel.activeInHierarchy&&!chpterSelectionPanel.activeInHierarchy&&!instrPanel.activeInHierarchy&&!mnPanel.activeInHierarchy&&!onceInstruction.activeInHierarchy && !gunPanel.activeInHierarchy && !ch1missionPanel.activeInHierarchy && !ch2missionPanel.activeInHierarchy && !optnspnl.activeInHierarchy && !gmOverPanel.activeInHierarchy && !successPanel.activeInHierarchy && !rtUsPanel.activeInHierarchy)
        {
            pausePanel.SetActive(true);
            gameRunning = false;
            Invoke("showInterstitial", 0.8f);
        }
        // Progress and unlock state are rewritten and PlayerPrefs is saved on every frame.
        maintainMissionCompleteData();
        visibleScore = score;

    }







    /// <summary>
    /// Copies completion flags into PlayerPrefs, updates the mission buttons, grants guns by score,
    /// updates their buy buttons and enables chapter 2. Flags are only ever set to 1 here, never
    /// back to 0.
    /// </summary>
    public void maintainMissionCompleteData()
    {
        for (int q = 0; q < missions.Length; q++)
        {
            if (missions[q].GetComponent<missionScript>().missionComplete)
            {
                PlayerPrefs.SetInt("MISSIONS"+q, 1);
                PlayerPrefs.Save();
            }
        }






        // Completing mission q enables chapter 1 button q+1, so finishing mission 0 opens button
        // 1. Only missions 0 to 23 are checked.
        for (int q = 0; q < 24; q++)
        {

            if (PlayerPrefs.GetInt("MISSIONS" + q)==1)
            {
                msnbtn1[q+1].interactable= true;
            }
            else
            {
                msnbtn1[q + 1].interactable = false;
            }



        }


        // Same scheme for chapter 2, counted from jk: mission jk enables msnbtn2 index 1, and the
        // loop stops before mission 44.
        for (int q = jk; q < 44; q++)
        {
            if (PlayerPrefs.GetInt("MISSIONS" + q) ==1)
            {
                msnbtn2[q-jk+1].interactable = true;

            }
            else
            {
                msnbtn2[q - jk + 1].interactable = false;

            }

        }





        // The thresholds add up, so a score of 80000 meets the first two and grants guns 1 and 2.
        // haveWeapon is never cleared here.
        if (score>=15000)
        {
            guns[1].GetComponent<WeaponBehavior>().haveWeapon = true;
        }


        if (score >= 70000)
        {
            guns[2].GetComponent<WeaponBehavior>().haveWeapon = true;
        }

        if (score >= 150000)
        {
            guns[3].GetComponent<WeaponBehavior>().haveWeapon = true;
        }

        if (score >= 250000)
        {
            guns[4].GetComponent<WeaponBehavior>().haveWeapon = true;
        }


        if (score >= 352000)
        {
            guns[5].GetComponent<WeaponBehavior>().haveWeapon = true;
        }



        // Gun 0 is skipped. For each owned gun q, the buy button under gun panel child q is
        // enabled and that child's first label turns green.
        for (int q = 0; q < guns.Length; q++)
        {
            if(guns[q].GetComponent<WeaponBehavior>().haveWeapon&&q>0)
            {


                GameObject buttonLock = gunPanel.transform.GetChild(q).GetChild(0).GetChild(0).gameObject;
                 GameObject buyButton =     gunPanel.transform.GetChild(q).GetChild(0).GetChild(1).gameObject;

              buyButton.GetComponent<Button>().interactable = true;
                buttonLock.GetComponent<Text>().text = "You can buy \n this weapon";
                buttonLock.GetComponent<Text>().color = Color.green;
            }
        }



        // Completing mission 24, the last of chapter 1, enables the second chapter button and hides its second child.
        if(PlayerPrefs.GetInt("MISSIONS" + 24) == 1)
        {
            chpterSelectionPanel.transform.GetChild(2).GetComponent<Button>().interactable = true;
            chpterSelectionPanel.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);

        }




        PlayerPrefs.Save();
    }







    /// <summary>
    /// Stores a in that gun's unlock key. Because this differs from the locked value 7, the
    /// matching button unlocks on the next Awake. Any a outside 0 to 4 writes 7 to unlock0, which
    /// locks the first gun button. PlayerPrefs.Save is not called here.
    /// </summary>
    public void UnlockGun(int a)
    {
        if (a == 0)
        {
            PlayerPrefs.SetInt("unlock" + 0, 0);
        }


        else if (a == 1)
        {
            PlayerPrefs.SetInt("unlock" + 1, 1);
        }

        else if (a == 2)
        {
            PlayerPrefs.SetInt("unlock" + 2, 2);
        }

        else if (a == 3)
        {
            PlayerPrefs.SetInt("unlock" + 3, 3);
        }
        else if (a == 4)
        {
            PlayerPrefs.SetInt("unlock" + 4, 4);
        }

        else
        {
            PlayerPrefs.SetInt("unlock" + 0, 7);
        }

    }


    public void rateUs (string link)
    {
        // Sets the static rated flag, then opens the given link.
        rated = true;
        Application.OpenURL(link);
    }


    public void moreGames (string link)
    {
        Application.OpenURL(link);
    }






    /// <summary>
    /// Switches between on and off, pauses the AudioListener when muted, and saves the result at
    /// once. With an aud value other than 0 or 1, it only saves that value again.
    /// </summary>
    public void toggleSound()
    {
        if (aud == 1)
        {
            aud = 0;
            AudioListener.pause = true;
            tick.gameObject.SetActive(false);
            cross.gameObject.SetActive(true);
        }

        else if (aud == 0)
        {
            aud = 1;
            AudioListener.pause = false;
            tick.gameObject.SetActive(true);
            cross.gameObject.SetActive(false);
        }

        PlayerPrefs.SetInt("aud", aud);
        PlayerPrefs.Save();
    }



    /// <summary>
    /// Switches InputControl.onGravity and its tick or cross, and saves cont at once. Awake calls
    /// it twice on a first run.
    /// </summary>
    public void toggleControl()
    {

        if (cont == 1)
        {
            cont = 0;
            InputControl .onGravity = false;
            tick1.gameObject.SetActive(false);
            cross1.gameObject.SetActive(true);
        }

        else if (cont == 0)
        {
            cont = 1;
            InputControl.onGravity = true;
            tick1.gameObject.SetActive(true);
            cross1.gameObject.SetActive(false);
        }

        PlayerPrefs.SetInt("cont", cont);
        PlayerPrefs.Save();
    }



}
