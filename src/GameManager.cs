/// <summary>
/// Game state that outlives scene loads: the level being played, its vehicle and what is left of
/// it. Level events are handed on to the scene's game controller.
/// </summary>
public class GameManager
{
    static GameManager instance;
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }

    // 1-based level number.
    public int CurrentLevel = 1;
    public int CurrentPlayer;
    // Null while playing, "Loose" once the level is lost.
    public string GameStatus;
    public bool Initialized;
    // Objectives left in the current level.
    public int Objectives;

    public void GameLoose()
    {
        GameStatus = "Loose";
        GSF_GameController.instance.OnLevelCheck();
    }

    public void TaskComplete()
    {
        Objectives--;
        GSF_GameController.instance.OnLevelCheck();
    }

    public void ActivateControls(string name)
    {
        GSF_GameController.instance.ActivateControls(name);
    }

    public void DeactivateControls(string name)
    {
        GSF_GameController.instance.DeactivateControls(name);
    }
}
