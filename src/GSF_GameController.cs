/*
 * Runs one gameplay level: Start reads the level number from the shared GameManager, hides every
 * result panel, player and finish point, then turns on the one player, camera, level object and
 * first finish point that level uses, and starts a once-per-second countdown if the level is
 * timed. Other code reports progress through OnLevelCheck, which moves the finish points forward
 * in order using the FinishCount counter. When GameManager's objective count reaches zero, or its
 * status becomes "Loose", OnLevelCheck plays a result sound and starts OnLevelStatus. That
 * coroutine shows the win, final or failed panel, unlocks the next level in the save data, nearly
 * freezes time and shows an interstitial ad. Current is one-based, so every Levels lookup uses
 * Current - 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GSF_GameController : MonoBehaviour
{
    // Singleton instance.
    public  static GSF_GameController instance = null;

    [Header("Scene Selection")]
    public Scenes PreviousScene;
    public Scenes NextScene;

    /// <summary>
    /// Start overwrites StartLevel with GameManager's CurrentLevel, so the inspector value only
    /// holds until Start runs.
    /// </summary>
    [Header("Debug Values")]
    [Range(1, 8)]
    public int StartLevel = 1;
    [Header("Level Information")]
    public int PlayableLevels = 6;

    /// <summary>
    /// Players is indexed by GameManager.CurrentPlayer, which SetPlayer picks from the level
    /// number. Indices up to 4 are used, so level 5 needs at least five entries.
    /// </summary>
    [Header("Main Player", order = 1)]
    public GameObject[] Players;
    /// <summary>
    /// By ActivateControls: 0 is the ground vehicle panel, 1 the helicopter panel and 2 the
    /// aeroplane panel. Panels are shown and hidden through their CanvasGroup alpha, interactable
    /// and blocksRaycasts, so the objects themselves stay active.
    /// </summary>
    public GameObject[] CanvasControls;
    public CameraSmoothFollow HeliCam;
    public RCC_Camera VehicleCam;
    public FollowCamera AeroplaneCam;
    public CameraSmoothFollow cargoHeli;
    public CameraSmoothFollow HeliCameraTemp;
    public CameraSmoothFollow HeliCameraTemp2;
    public bl_MiniMap Map;

    [Header("Game Dialogues")]
    public Game_Dialogues Game_Elements;

    [Header("SFX Objects")]
    public SFX_Objects SFX_Elements;

    /// <summary>
    /// Level n uses Levels[n - 1], so the array needs as many entries as the highest CurrentLevel
    /// that can reach this scene.
    /// </summary>
    public Level_Data[] Levels;

    [Header("Level End Delay")]
    public float DelayTime;
    GameObject PlayerMain;
    GameObject AudioSource_Parent;
    /// <summary>
    /// Set in Start by looking the object up by name after InitializeAudio creates it. OnLevelCheck
    /// plays the result sounds through its AudioSource.
    /// </summary>
    GameObject FX_AudioSource;
    public GameObject HUD;
    public GameObject MiniMap;
    /// <summary>
    /// One-based level number copied from GameManager in Start.
    /// </summary>
    int Current;
    /// <summary>
    /// Counts the objectives whose instruction has been shown, so it is also the index of the next
    /// objective. ActivateFinishPoint branches on it and ShowInstruction increments it.
    /// </summary>
    int FinishCount;
    bool isTimerEnabled;
    [HideInInspector]
    public bool TimerPaused;
    /// <summary>
    /// Rewardamount keeps the last value GiveRewards computed. reward and TimePerct are scratch
    /// values that CalculateRewardAmount overwrites on each call.
    /// </summary>
    int Rewardamount;
    int reward;
    float TimePerct;
    [Header("Ad Sequence ID")]
    public int SequenceID;

    /// <summary>
    /// Copy of GameManager.Objectives, refreshed in ActivateLevel and on each OnLevelCheck.
    /// </summary>
    public int ObjectivesLeft;
    /// <summary>
    /// Seconds left, counted down one whole second per GameTimer tick. CalculateRewardAmount also
    /// compares it with the full level time.
    /// </summary>
    public float LevelTime;


    /// <summary>
    /// Creates a child of the scene object named "SFXController" with the given name, that object's
    /// position and rotation, and an AudioSource at priority 128. The new object is only reachable
    /// by name, which is why Start looks it up afterwards. If "SFXController" is not in the scene,
    /// Find returns null and the transform access throws.
    /// </summary>
    void InitializeAudio(GameObject obj, string name)
    {
        AudioSource_Parent = GameObject.Find("SFXController");
        obj = new GameObject(name);
        obj.transform.position = AudioSource_Parent.transform.position;
        obj.transform.rotation = AudioSource_Parent.transform.rotation;
        obj.transform.parent = AudioSource_Parent.transform;
        obj.AddComponent<AudioSource>();
        obj.GetComponent<AudioSource>().priority = 128;
    }

    /// <summary>
    /// Keeps the first controller that registers. Unity's overloaded == treats a destroyed object
    /// as null, so after a scene reload the new scene's controller replaces the old one.
    /// </summary>
    private void makeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Awake()
    {
        // Runs in Awake, so the ad request comes before any of the level setup in Start.
        GSF_AdsManager.ShowAdvertisement(1, "Loading Scene ");
    }

    // Use this for initialization
    void Start()
    {
        makeInstance();
        Debug.Log("Current Level Is " + GameManager.Instance.CurrentLevel);

        // Clearing the status means a "Loose" from the previous attempt does not block the timer
        // or send OnLevelCheck down the failed branch.
        GameManager.Instance.GameStatus = null;
        // OnLevelStatus and PauseGame leave timeScale near zero before another scene is loaded, so
        // it is put back to 1 here.
        Time.timeScale = 1;
        AudioListener.pause = false;
        Current = GameManager.Instance.CurrentLevel;
        StartLevel = GameManager.Instance.CurrentLevel;
        if (Levels[Current - 1].isTimeBased)
        {
            isTimerEnabled = true;
            Game_Elements.Timer.SetActive(true);
        }
        else
        {
            isTimerEnabled = false;
            Game_Elements.Timer.SetActive(false);
        }

        // The save data is loaded once per session. The Initialized flag on GameManager is shared
        // with the main menu, which runs the same loading.
        if (!GameManager.Instance.Initialized)
        {
            InitializeGame();
        }

        // The order matters: InitializeLevel first hides all players and finish points, then
        // SpawnPlayer turns on one player, and ActivateLevel sets LevelTime and the objective
        // count before the timer's first tick.
        InitializeLevel();
        InitializeAudio(FX_AudioSource, "FX_AudioSource");
        // InitializeAudio does not return the object it creates, so it is found again by its name.
        FX_AudioSource = GameObject.Find("FX_AudioSource");
        SpawnPlayer();
        ActivateLevel();
        // The guard is needed because ActivateFinishPoint reads Objectives[0] on its first call.
        if (Levels[Current - 1].Objectives.Length > 0)
        {
            ActivateFinishPoint(); // Activate first FinishPoint.
        }
        // With no initial delay the first tick runs at once. For a 2:00 level, the first text
        // shown is 01:59.
        if (isTimerEnabled)
        {
            // Start Timer.
            InvokeRepeating("GameTimer", 0, 1);
        }
        GSF_AdsManager.HideBanner();
        MopubMediation.Instance.DestroyBanner();
        //Fire start event 
        GA_TestLogEvents.Instance.GameAnalyticeEventStart("Level " + GameManager.Instance.CurrentLevel + " Start");
    }

    // Initialize game saveData on game start.
    void InitializeGame()
    {
        SaveData.Instance = new SaveData();
        GSF_SaveLoad.LoadProgress();
        GameManager.Instance.Initialized = true;
    }

    /// <summary>
    /// Shows the HUD and minimap and makes one control panel usable. "CargoHeliForL7" uses the same
    /// panel 1 as "Heli". Any other name shows only the HUD and minimap.
    /// </summary>
    public void ActivateControls(string name)
    {
        HUD.SetActive(true);
        MiniMap.SetActive(true);
        if (name == "Truck")
        {
            CanvasControls[0].GetComponent<CanvasGroup>().alpha = 1;
            CanvasControls[0].GetComponent<CanvasGroup>().interactable = true;
            CanvasControls[0].GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else if (name == "Heli")
        {
            CanvasControls[1].GetComponent<CanvasGroup>().alpha = 1;
            CanvasControls[1].GetComponent<CanvasGroup>().interactable = true;
            CanvasControls[1].GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else if (name == "Aeroplane")
        {
            CanvasControls[2].GetComponent<CanvasGroup>().alpha = 1;
            CanvasControls[2].GetComponent<CanvasGroup>().interactable = true;
            CanvasControls[2].GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else if (name == "CargoHeliForL7")
        {
            CanvasControls[1].GetComponent<CanvasGroup>().alpha = 1;
            CanvasControls[1].GetComponent<CanvasGroup>().interactable = true;
            CanvasControls[1].GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
    }


    /// <summary>
    /// Mirrors ActivateControls, but has no "CargoHeliForL7" branch, so that name only hides the
    /// HUD and minimap.
    /// </summary>
    public void DeactivateControls(string name)
    {
        HUD.SetActive(false);
        MiniMap.SetActive(false);
        if (name == "Truck")
        {
            CanvasControls[0].GetComponent<CanvasGroup>().alpha = 0;
            CanvasControls[0].GetComponent<CanvasGroup>().interactable = false;
            CanvasControls[0].GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
        else if (name == "Heli")
        {
            CanvasControls[1].GetComponent<CanvasGroup>().alpha = 0;
            CanvasControls[1].GetComponent<CanvasGroup>().interactable = false;
            CanvasControls[1].GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
        else if (name == "Aeroplane")
        {
            CanvasControls[2].GetComponent<CanvasGroup>().alpha = 0;
            CanvasControls[2].GetComponent<CanvasGroup>().interactable = false;
            CanvasControls[2].GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }
    // Initialize Level Settings on game start.
    void InitializeLevel()
    {
        // Time Scale 1.
        Time.timeScale = 1;

        // Every result, pause, help and loading panel starts hidden, so only the panels the level
        // flow turns on later appear.
        Game_Elements.LevelComplete.SetActive(false);
        Game_Elements.FinalComplete.SetActive(false);
        Game_Elements.LevelFailed.SetActive(false);
        Game_Elements.GameExit.SetActive(false);
        Game_Elements.LoadingScreen.SetActive(false);
        Game_Elements.PauseMenu.SetActive(false);
        Game_Elements.HelpScreen.SetActive(false);

        // Sanity Check.
        if (Players.Length > 0)
        {
            // Set Players false.
            for (int i = 0; i < Players.Length; i++)
            {
                // All players start inactive, so only the one SpawnPlayer picks is active.
                Players[i].SetActive(false);
            }
        }
        else if (Players.Length == 0)
        {
            Debug.LogError("No Players have been assigned in the inspector !");
        }

        // Sanity Check.
        if (Levels[Current - 1].Objectives.Length > 0)
        {
            // Loop for deactivating all finish points in current level.
            for (int i = 0; i < Levels[Current - 1].Objectives.Length; i++)
            {
                // All finish points start hidden, and ActivateFinishPoint later shows them one at
                // a time. Null entries are skipped here and in ActivateFinishPoint.
                if (Levels[Current - 1].Objectives[i].FinishPoint != null)
                {
                    Levels[Current - 1].Objectives[i].FinishPoint.SetActive(false); // Deactivate all finish points
                }
                // An empty instruction only raises a warning. ShowInstruction would then put empty
                // text in the HUD.
                if (Levels[Current - 1].Objectives[i].Instruction == string.Empty)
                {
                    Debug.LogWarning("Please write insctruction for Level->" + GameManager.Instance.CurrentLevel + " Objective->" + (i + 1) + " in the inspector !");
                }
            }
        }
        else if (Levels[Current - 1].Objectives.Length == 0)
        {
            Debug.LogError("No Objectives have been defined in the inspector !");
        }

        // Sanity Check.
        if (Levels[Current - 1].GiveReward && Levels[Current - 1].RewardLevels.Length == 0)
        {
            // GiveRewards reads RewardLevels[0], so a level that gives rewards needs at least one
            // tier.
            Debug.LogError("No Rewards have been defined in the inspector !");
        }
    }

    /// <summary>
    /// Maps the level number to an index into Players and stores it on GameManager.CurrentPlayer. A
    /// level outside 1–8 leaves the previous value in place. ActivateCamera uses the same index to
    /// pick the camera and control panel.
    /// </summary>
    void SetPlayer()
    {
        switch (GameManager.Instance.CurrentLevel)
        {
            // Driving Jeep.
            case 1:
                GameManager.Instance.CurrentPlayer = 0;
                break;

            // Flying Helicopter.
            case 2:
                GameManager.Instance.CurrentPlayer = 0;
                break;

            // Flying Helicopter.
            case 3:
                GameManager.Instance.CurrentPlayer = 1;
                break;

            // Flying Airplane.
            case 4:
                GameManager.Instance.CurrentPlayer = 2;
                break;

            // Flying Helicopter.
            case 5:
                GameManager.Instance.CurrentPlayer = 4;
                break;

            // Driving Armored.
            case 6:
                GameManager.Instance.CurrentPlayer = 2;
                break;
            //Aiming with rocket launcher in truck
            case 7:
                GameManager.Instance.CurrentPlayer = 0;
                break;
            //Aiming and defending with cargo truck
            case 8:
                GameManager.Instance.CurrentPlayer = 2;
                break;
        }
    }

    // Spawn player on spawnpoint and enable respective camera.
    void SpawnPlayer()
    {
        // Sanity Check.
        if (Players.Length > 0 && Players.Length >= GameManager.Instance.CurrentPlayer + 1)
        {
            SetPlayer();
            // Player Activation
            Players[GameManager.Instance.CurrentPlayer].SetActive(true);
            // PlayerMain is cached for the vehicle camera target and the minimap target.
            PlayerMain = Players[GameManager.Instance.CurrentPlayer];

            // Spawn On Previous Position.
            PlayerMain.transform.position = Levels[Current - 1].SpawnPoint.position;
            // The player is placed at the level's SpawnPoint position and rotation, so
            // Levels[Current - 1].SpawnPoint must be assigned.
            PlayerMain.transform.rotation = Levels[Current - 1].SpawnPoint.rotation;

            // Camera and control setup run a moment later in a coroutine, not in this frame.
            StartCoroutine(ActivateCamera());
            Map.m_Target = PlayerMain;
        }
        else if (Players.Length < GameManager.Instance.CurrentPlayer + 1 && Players.Length != 0)
        {
            // With an empty Players array neither branch logs here, because InitializeLevel has
            // already reported the empty array.
            Debug.LogError("Player->" + (GameManager.Instance.CurrentPlayer + 1) + " has not been assigned in the inspector !");
        }
    }
    /// <summary>
    /// Same camera and panel choice as the first part of ActivateCamera, but with no delay and
    /// without the per-level panel hiding that ActivateCamera does afterwards.
    /// </summary>
    public void cameraActivation()
    {
        HUD.SetActive(true);
        MiniMap.GetComponent<RectTransform>().localScale = new Vector3(0.75f, 0.75f, 0.75f);
        switch (GameManager.Instance.CurrentPlayer)
        {
            // Car, Bike, Tank, Four Wheel Drive.
            case 0:
            case 2:
                CanvasControls[0].GetComponent<CanvasGroup>().alpha = 1;
                CanvasControls[0].GetComponent<CanvasGroup>().interactable = true;
                CanvasControls[0].GetComponent<CanvasGroup>().blocksRaycasts = true;
                VehicleCam.playerCar = PlayerMain.transform;
                VehicleCam.gameObject.SetActive(true);
                break;

            // Helicopter, CargoHeli, Flying Aircraft.
            case 1:
                CanvasControls[1].GetComponent<CanvasGroup>().alpha = 1;
                CanvasControls[1].GetComponent<CanvasGroup>().interactable = true;
                CanvasControls[1].GetComponent<CanvasGroup>().blocksRaycasts = true;
                // Levels 7 and 8 use their own helicopter cameras instead of HeliCam.
                if (GameManager.Instance.CurrentLevel == 7)
                {
                    HeliCameraTemp.gameObject.SetActive(true);
                }
                else if(GameManager.Instance.CurrentLevel == 8)
                {
                    HeliCameraTemp2.gameObject.SetActive(true);
                }
                else
                {
                    HeliCam.gameObject.SetActive(true);
                }
               
                break;

            // Airplane.
            case 3:
               
                CanvasControls[2].GetComponent<CanvasGroup>().alpha = 1;
                CanvasControls[2].GetComponent<CanvasGroup>().interactable = true;
                CanvasControls[2].GetComponent<CanvasGroup>().blocksRaycasts = true;
                AeroplaneCam.gameObject.SetActive(true);
                break;
            case 4:
               
                CanvasControls[1].GetComponent<CanvasGroup>().alpha = 1;
                CanvasControls[1].GetComponent<CanvasGroup>().interactable = true;
                CanvasControls[1].GetComponent<CanvasGroup>().blocksRaycasts = true;
                cargoHeli.gameObject.SetActive(true);
                break;
        }
    }
		  
    // Delayed Camera Activation for proper assignment of resources.
    IEnumerator ActivateCamera()
    {
        // Waits 0.1 s of scaled time. Start has already set timeScale to 1, so this is about 0.1 s
        // of real time.
        yield return new WaitForSeconds(0.1f);
        HUD.SetActive(true);
        MiniMap.GetComponent<RectTransform>().localScale = new Vector3(0.75f, 0.75f, 0.75f);
        switch (GameManager.Instance.CurrentPlayer)
        {
            // Car, Bike, Tank, Four Wheel Drive.
            case 0:
            case 2:
                CanvasControls[0].GetComponent<CanvasGroup>().alpha = 1;
                CanvasControls[0].GetComponent<CanvasGroup>().interactable = true;
                CanvasControls[0].GetComponent<CanvasGroup>().blocksRaycasts = true;
                VehicleCam.playerCar = PlayerMain.transform;
                VehicleCam.gameObject.SetActive(true);
                break;

            // Helicopter, CargoHeli, Flying Aircraft.
            case 1:
                CanvasControls[1].GetComponent<CanvasGroup>().alpha = 1;
                CanvasControls[1].GetComponent<CanvasGroup>().interactable = true;
                CanvasControls[1].GetComponent<CanvasGroup>().blocksRaycasts = true;
                if(GameManager.Instance.CurrentLevel == 7)
                {
                    HeliCameraTemp.gameObject.SetActive(true);
                }
                else if (GameManager.Instance.CurrentLevel == 8)
                {
                    HeliCameraTemp2.gameObject.SetActive(true);
                }
                else
                {
                    HeliCam.gameObject.SetActive(true);
                }
                
                break;

            // Airplane.
            case 3:
                CanvasControls[2].GetComponent<CanvasGroup>().alpha = 1;
                CanvasControls[2].GetComponent<CanvasGroup>().interactable = true;
                CanvasControls[2].GetComponent<CanvasGroup>().blocksRaycasts = true;
                AeroplaneCam.gameObject.SetActive(true);
                break;
            case 4:
                CanvasControls[1].GetComponent<CanvasGroup>().alpha = 1;
                CanvasControls[1].GetComponent<CanvasGroup>().interactable = true;
                CanvasControls[1].GetComponent<CanvasGroup>().blocksRaycasts = true;
                cargoHeli.gameObject.SetActive(true);
                break;
        }
        // Some levels then hide a panel they just showed. Level 3 picks player 1, so panel 1 is
        // turned on and then hidden again. Level 7 picks player 0, so panel 0 is hidden. Both
        // levels start with no control panel until ActivateControls is called.
        switch (GameManager.Instance.CurrentLevel)
        {

            case 3:
                CanvasControls[1].GetComponent<CanvasGroup>().alpha = 0;
                CanvasControls[1].GetComponent<CanvasGroup>().interactable = false;
                CanvasControls[1].GetComponent<CanvasGroup>().blocksRaycasts = false;
                break;
            case 7:
                CanvasControls[0].GetComponent<CanvasGroup>().alpha = 0;
                CanvasControls[0].GetComponent<CanvasGroup>().interactable = false;
                CanvasControls[0].GetComponent<CanvasGroup>().blocksRaycasts = false;
                break;
        }
    }

    /// <summary>
    /// Hides only the vehicle panel, leaving the HUD and minimap as they are.
    /// </summary>
    public void deactivateVehicleConrtol()
    {
        CanvasControls[0].GetComponent<CanvasGroup>().alpha = 0;
        CanvasControls[0].GetComponent<CanvasGroup>().interactable = false;
        CanvasControls[0].GetComponent<CanvasGroup>().blocksRaycasts = false;
    }
   
    // Activate Level.
    void ActivateLevel()
    {
        // Activate Level.
        Levels[Current - 1].LevelObject.SetActive(true);

        // Set Total Objectives in GameManager.
        GameManager.Instance.Objectives = Levels[Current - 1].Objectives.Length;
        // ObjectivesLeft starts equal to the total, the same value stored on GameManager.
        ObjectivesLeft = GameManager.Instance.Objectives;
        // Calculate Level Timer.
        LevelTime = (Levels[Current - 1].Minutes * 60) + Levels[Current - 1].Seconds;
    }

    // Activate Finish Point.
    void ActivateFinishPoint()
    {
        // First Finish Point.
        if (FinishCount == 0)
        {
            // First call, made from Start: shows objective 0's finish point and instruction. With
            // three objectives, FinishCount then becomes 1.
            if (Levels[Current - 1].Objectives[FinishCount].FinishPoint != null)
            {
                // Activate FinishPoint For FinishLevel.
                Levels[Current - 1].Objectives[FinishCount].FinishPoint.SetActive(true);
            }

            // Show Insctruction.
            ShowInstruction();
        }
        // Last Finish Point.
        else if(FinishCount == Levels[Current - 1].Objectives.Length)
        {
            // For Deactivating Finish Pont.
            if (Levels[Current - 1].Objectives[FinishCount-1].FinishPoint != null)
            {
                // Final call, made after the last instruction (FinishCount equals Length, for
                // example 3 of 3): hides objective 2's point, shows no new instruction and leaves
                // FinishCount at 3.
                Levels[Current - 1].Objectives[FinishCount - 1].FinishPoint.SetActive(false);
            }
        }
        // Next Finish Point.
        else
        {
            // For Deactivating Finish Point.
            if (Levels[Current - 1].Objectives[FinishCount-1].FinishPoint != null)
            {
                // Middle calls: with FinishCount 1, objective 0's point is hidden, objective 1's
                // is shown, its instruction appears and FinishCount becomes 2.
                Levels[Current - 1].Objectives[FinishCount - 1].FinishPoint.SetActive(false);
            }

            if (Levels[Current - 1].Objectives[FinishCount].FinishPoint != null)
            {
                // Activate FinishPoint For NextFinishMission.
                Levels[Current - 1].Objectives[FinishCount].FinishPoint.SetActive(true);
            }

            // Show Instruction.
            ShowInstruction();
        }
    }

    // Show Current Instruction.
    public void ShowInstruction()
    {
        // Show Instruction Text In HUD.
        Game_Elements.InstructionText.text = Levels[Current - 1].Objectives[FinishCount].Instruction;

        // Increment To Acceed Next Objective.
        FinishCount++;
    }

    /// <summary>
    /// Runs once per second through InvokeRepeating. The countdown stops once the status is "Loose"
    /// or no objectives are left. For LevelTime 75 the text reads 01:15.
    /// </summary>
    void GameTimer()
    {
        if (!TimerPaused)
        {
            // Game Timer.
            if (LevelTime >= 0 && GameManager.Instance.GameStatus != "Loose" && GameManager.Instance.Objectives > 0)
            {
                LevelTime--; // Timer Countdown.
            }

            // Update Timer Count.
            int minutes = (int)LevelTime / 60;
            // The casts cut off any fraction, so 75.0 gives minutes 1 and seconds 15.
            int seconds = (int)LevelTime % 60;
            Game_Elements.Timer_txt.text = string.Format("{0:00}:{1:00}", minutes, seconds);

            // Low Timer Warning.
            if (LevelTime <= 15 && LevelTime > 0)
            {
                // Red Alert Signal.
                Game_Elements.Timer_txt.color = Color.red;
                // The countdown sound is turned on on every tick while 1–15 seconds remain, and
                // turned off again on the same tick if no objectives are left.
                SFX_Elements.CountDown.SetActive(true); // Enable Countdown SFX.

                if(GameManager.Instance.Objectives <= 0)
                {
                    SFX_Elements.CountDown.SetActive(false); // Disable Countdown SFX.
                }
            }

            // Game Over !
            else if (LevelTime == 0 && GameManager.Instance.GameStatus != "Loose" && GameManager.Instance.Objectives > 0)
            {
                // This is reached on the tick where LevelTime goes from 1 to 0. The warning branch
                // needs a value above 0, so this else-if is the one taken, and it asks GameManager
                // to end the level as lost.
                SFX_Elements.CountDown.SetActive(false); // Disable SFX.

                if (GameManager.Instance.GameStatus != "Loose")
                {
                    GameManager.Instance.GameLoose();
                }
            }
        }
    }

    // Check For Game Status.
    public void OnLevelCheck()
    {
        // Assign Value To ObjectiveLeft From GameManager.
        ObjectivesLeft = GameManager.Instance.Objectives;

        // Still Objectives Are Left.
        if (GameManager.Instance.Objectives > 0 && GameManager.Instance.GameStatus != "Loose")
        {
            // Sanity Check.
            if (Levels[Current - 1].Objectives.Length != 0)
            {
                // Each call while objectives remain moves forward one finish point. This method
                // only reads GameManager's count, so whatever calls it controls how far progress
                // goes.
                ActivateFinishPoint();
            }
            else if (Levels[Current - 1].Objectives.Length == 0)
            {
                Debug.LogWarning("No Objectives have been defined in the inspector !");
            }
        }

        // All Objectives Are Completed.
        else if (GameManager.Instance.Objectives == 0)
        {
            // Sanity Check.
            if (Levels[Current - 1].Objectives.Length != 0)
            {
                // On the winning call FinishCount equals the objective count, so this only hides
                // the last finish point.
                ActivateFinishPoint();
            }
            else if (Levels[Current - 1].Objectives.Length == 0)
            {
                Debug.LogWarning("No Objectives have been defined in the inspector !");
            }

            // Give Reward.
            if (Levels[Current - 1].GiveReward)
            {
                GiveRewards();
            }

            // Background loops are stopped first, so the result sound plays on its own.
            DisableAudio();
            FX_AudioSource.GetComponent<AudioSource>().PlayOneShot(SFX_Elements.LevelCompleteSFX); // Play LevelComplete SFX.
            StartCoroutine(OnLevelStatus());
        }

        // Game Loose.
        else if (GameManager.Instance.GameStatus == "Loose")
        {
            // Reached only when the status is "Loose" and the objective count is not 0. A count of
            // 0 takes the win branch above even if the status is "Loose". On this path the current
            // finish point stays visible.
            DisableAudio();
            FX_AudioSource.GetComponent<AudioSource>().PlayOneShot(SFX_Elements.LevelFailedSFX); // Play LevelFailed SFX.
            StartCoroutine(OnLevelStatus());
        }
    }

    // Disable All BG Audio Loops.
    void DisableAudio()
    {
        // Turns off every background loop object. Nothing in this class turns them back on. A new
        // scene load rebuilds them.
        for (int  i = 0;  i < SFX_Elements.BGMusicLoops.Length;  i++)
        {
            SFX_Elements.BGMusicLoops[i].SetActive(false);
        }
    }

    // Give rewards to player.
    void GiveRewards()
    {
        // Every tier lists the same rewards, so the first tier names them. Sanity Check.
        if (Levels[Current - 1].RewardLevels[0].RewardInfo.Length > 0)
        {
            // Give Rewards.
            for (int i = 0; i < Levels[Current - 1].RewardLevels[0].RewardInfo.Length; i++)
            {
                // Index i picks one reward kind, and CalculateRewardAmount looks up that same
                // index in the matching tier. The amount is kept in Rewardamount and written to
                // the log. This method saves nothing.
                Debug.Log("Reward # " + i + "-> " + (Rewardamount = CalculateRewardAmount(i)) + " " + Levels[Current - 1].RewardLevels[0].RewardInfo[i].RewardType.ToString());
            }
        }
        else if (Levels[Current - 1].RewardLevels[0].RewardInfo.Length <= 0)
        {
            Debug.LogError("No rewards have been defined in the inspector !");
        }
    }

    // Game level status ['Win'] or ['Loose'].
    IEnumerator OnLevelStatus()
    {
        // Fade In / Fade Out Screen Effect.
        Fader.Instance.FadeIn(0.1f).FadeOut(2f);
        // The fade is started, then the panel waits DelayTime seconds of scaled time.
        yield return new WaitForSeconds(DelayTime);

        // Stops the GameTimer repeat, the only invoke this class starts, so the clock cannot run
        // out after a result.
        CancelInvoke(); // Timer Cancelled.
        SFX_Elements.CountDown.SetActive(false); // Disable SFX.

        if (GameManager.Instance.GameStatus == "Loose")
        {
            Game_Elements.LevelFailed.SetActive(true);

            // Fire end event 
            GA_TestLogEvents.Instance.GameAnalyticeEventEnd("Level " + GameManager.Instance.CurrentLevel + " failed");
        }
        else
        {
            // The next level is unlocked before the panel appears.
            UpdateLevel();

            // Current equal to PlayableLevels means the last level was won, so the final panel is
            // used.
            if (Current == PlayableLevels)
            {
                // Fire final event 
                GA_TestLogEvents.Instance.GameAnalyticeEventEnd("Game " + GameManager.Instance.CurrentLevel + " Complete");
                Game_Elements.FinalComplete.SetActive(true);

            }
            else
            {
                // Fire end event 
                GA_TestLogEvents.Instance.GameAnalyticeEventEnd("Level " + GameManager.Instance.CurrentLevel + " win");
                Game_Elements.LevelComplete.SetActive(true);
            }
        }

        yield return new WaitForSeconds(2); // Delay rest for a while !
        // Scaled time is nearly stopped after a further 2 seconds, which freezes gameplay behind
        // the panel and the ad that follows.
        Time.timeScale = 0.00001f;

        ShowAds(SequenceID); // Showing Interstitial Before Delay.
    }


    // Calculate reward amount for each level.
    int CalculateRewardAmount(int index)
    {
        // Calculate current percentage depending upon timing.
        TimePerct = (LevelTime / ((Levels[Current - 1].Minutes * 60) + Levels[Current - 1].Seconds)) * 100;

        // No tier matching the time gives no reward.
        reward = 0;
        // Loop to calculate for each possible level combination.
        for (int i = 0; i < Levels[Current - 1].RewardLevels.Length; i++)
        {
            // Calculate timebonus
            if (((int)TimePerct) >= Levels[Current - 1].RewardLevels[i].MinTime && ((int)TimePerct) <= Levels[Current - 1].RewardLevels[i].MaxTime)
            {
                // TimePerct is the remaining time as a percentage of the full time. For example,
                // 90 of 150 seconds left gives 60, which matches a tier with MinTime 50 and
                // MaxTime 75. A later matching tier overwrites an earlier one, so the last match
                // wins.
                reward = Levels[Current - 1].RewardLevels[i].RewardInfo[index].RewardAmount;
            }
        }

        // 0 when no tier's range contains the truncated percentage.
        return reward;
    }

    // Unlocks new level when this level in finished !
    void UpdateLevel()
    {
        // Sanity Check Before Updating Latest Level.
        if(Current == SaveData.Instance.Level && Current < PlayableLevels)
        {
            // Update New Unlocked Level.
            SaveData.Instance.Level++;

            // Save Game.
            GSF_SaveLoad.SaveProgress();
        }
    }

    // Function for triggering ads.
    void ShowAds(int id)
    {
        // Shows the gameplay interstitial through the mediation singleton while the result panel
        // is up.
        MopubMediation.Instance.ShowGamePlayInterstitial();
        
    }

    // To Display PauseElements.
    public void PauseGame()
    {
        // Pausing also asks the mediation singleton for the level-selection interstitial.
        MopubMediation.Instance.ShowLevelSelectionInterstitial();
        // Uses the same near-zero timeScale as the end of a level. AudioListener.pause stops all
        // audio until ResumeGame clears it.
        Time.timeScale = 0.00001f;
        AudioListener.pause = true;
    }

    // Resume State : Pause state.
    public void ResumeGame()
    {
        // Resume Game.
        Time.timeScale = 1;

        // Undoes both parts of PauseGame.
        AudioListener.pause = false;
    }

    // Retry existing level.
    public void RetryLevel()
    {
        // Load Loading Scene.
        Game_Elements.LoadingScreen.SetActive(true);
        // Reloads the current scene. GameManager's CurrentLevel is unchanged, so Start sets up the
        // same level again.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    // Function for starting next level.
    public void NextLevel()
    {
        // Sanity Check.
        if (Current != PlayableLevels)
        {
            // CurrentLevel is raised before loading, so the next scene's Start picks up the new
            // level. The guard stops this at the last playable level.
            GameManager.Instance.CurrentLevel++;
            Game_Elements.LoadingScreen.SetActive(true);
            // Scenes names are passed to LoadScene as scene names, so each enum entry must match a
            // scene in the build.
            SceneManager.LoadScene(NextScene.ToString());
        }
    }

    // Function for checking back to main menu.
    public void MainMenu()
    {
        Game_Elements.LoadingScreen.SetActive(true);
        // Loads the scene named by PreviousScene, showing the loading screen first.
        SceneManager.LoadScene(PreviousScene.ToString());
    }
}
