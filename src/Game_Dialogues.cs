using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game controller's HUD texts and dialogues.
/// </summary>
[Serializable]
public class Game_Dialogues
{
    public GameObject Timer;
    public Text Timer_txt;
    public Text InstructionText;
    public GameObject LevelComplete;
    public GameObject FinalComplete;
    public GameObject LevelFailed;
    public GameObject GameExit;
    public GameObject LoadingScreen;
    public GameObject PauseMenu;
    public GameObject HelpScreen;
}

/// <summary>
/// The game controller's sound objects and clips.
/// </summary>
[Serializable]
public class SFX_Objects
{
    public GameObject CountDown;
    public AudioClip LevelCompleteSFX;
    public AudioClip LevelFailedSFX;
    public GameObject[] BGMusicLoops;
}
