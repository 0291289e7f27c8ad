using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main menu: shows ads, loads saved progress once, and starts the game scene.
/// </summary>
public class GSF_MainMenu : MonoBehaviour
{
    [Header("Scene Selection")]
    public Scenes NextScene;

    [Header("UI Panels")]
    public GameObject HelpScreen;
    public GameObject ExitDialogue;

    [Header("Ad Sequence ID")]
    public int SequenceID;

    void Awake()
    {
        // Requested in Awake, so the request precedes ShowBanner in Start.
        MopubMediation.Instance.RequestBanner();
        // Fire start event 
        GA_TestLogEvents.Instance.GameAnalyticeEventStart("MainMenu");
    }

    // Use this for initialization
    void Start()
    {   
        Time.timeScale = 1;
        AudioListener.pause = false;
        // Shares the flag with the game controller, so progress loads once per run.
        if (!GameManager.Instance.Initialized)
        {
            InitializeGame();
        }
        InitializeUI();

        ShowAds(SequenceID);
    }

    // Initialize game saveData on game start.
    void InitializeGame()
    {
        SaveData.Instance = new SaveData();
        GSF_SaveLoad.LoadProgress();
        GameManager.Instance.Initialized = true;
    }

    // Function for triggering ads.
    void ShowAds(int id)
    {
        MopubMediation.Instance.ShowGamePlayInterstitial();
        // The id passed in is not used.
        MopubMediation.Instance.ShowBanner();
    }

    void Update()
    {
        // Exit Dialogue Panel Check.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
		    {
            ExitDialogue.SetActive(true);
        }
    }

    // Initialize both dialogues here !
    void InitializeUI()
    {
        // Disable Both Dialogues !
        HelpScreen.SetActive(false);
        ExitDialogue.SetActive(false);
    }

    public void OpenGameLink()
    {
    }

    public void OpenFBLink()
    {
    }

    // Function For Starting Game From Main Game Menu.
    public void PlayBtn()
    {
        // Fire end event 
        GA_TestLogEvents.Instance.GameAnalyticeEventEnd("MainMenu");
        // The enum member's name must equal a scene name in the build.
        SceneManager.LoadScene(NextScene.ToString());
    }

    public void RemoveAds()
    {
        
    }

    public void RestorePurchases()
    {
        
    }

    public void ShowRateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dradenor.military.helicopter.pilot");
    }

    // Function for quitting the game.
    public void Exit()
    {
        Application.Quit();
    }

    // Function for resetting game.
    public void ResetSaveData()
    {
        SaveData.Instance = null;

        // Deletion runs before the new SaveData and LoadProgress, so the reload reads storage
        // after it was cleared.
        GSF_SaveLoad.DeleteProgress();

        SaveData.Instance = new SaveData();

        GSF_SaveLoad.LoadProgress();
    }

    public void MoreFunBtn()
    {
        
    }
}
