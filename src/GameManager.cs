/*
 * Holds the data shapes that the level scripts fill in from the Inspector (level entries, dialogue
 * and sound references, shop items), plus a plain C# singleton whose state outlives scene loads
 * because it is not a scene object. LevelSelect and LevelManager pass the chosen level through
 * CurrentLevel and SessionStatus, and LevelManager marks a lost level in GameStatus.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using RGSK;


#region Serialized Classes
[Serializable]
public class Game_Dialogues
{
    public GameObject LevelComplete;
    public GameObject FinalComplete;
    public GameObject LevelFailed;
    public GameObject GameExit;
    public GameObject Instruction_Panel;
    public GameObject LoadingScreen;
    public GameObject Timer;
    public Text Timer_txt;
    public Text InstructionText;
}

[Serializable]
public class Level_Data
{
    public GameObject LevelObject;
    public Transform SpawnPoint;
    public int Objective;
    [Tooltip("Level Time will not be considered if this field is unchecked.")]
    public bool isTimeBased;
    public float LevelTime;
    [Multiline]
    public string Instruction;
}

[Serializable]
public class SFX_Objects
{
    public GameObject Background_SFX;
    public AudioSource FXAudioSource;
    public AudioClip LevelCompleteSFX;
    public AudioClip LevelFailedSFX;
    public GameObject CoundDownSFX;
}

[Serializable]
public class VirtualItem
{
    public string Name;
    public int ItemID;
    public string ItemKey;
    public int Price;
    public int AmountToGive;
    public Sprite Icon;
    public Button ItemButton;
}

[Serializable]
public class CurrencyItem
{
    public string Name;
    public int ItemID;
    public string ItemKey;
    public string Price;
    public Sprite Icon;
    public Button ItemButton;
}
#endregion

	public class GameManager 
	{
		private static GameManager instance;
		public int CurrentLevel = 1;
		public int CurrentCar = 1;
		public string GameStatus;
	    /// <summary>
	    /// LevelManager.Awake keeps CurrentLevel only when this is 1, as set by PlayLevel or
	    /// NextLevel; any other value makes it use its debug StartLevel instead.
	    /// </summary>
	    public int SessionStatus;
	    public string leaderBoardID;
		public bool IsGameStart;
		public bool isStuntMode;
	    public static GameManager Instance
	    {
		    get
		    {
			    if (instance == null)
			    {
				    // Created on first access; the private constructor makes this getter the only
				    // way to obtain an instance.
				    instance = new GameManager();
			    }
			    return instance;
		    }
	    }

		private GameManager()
		{
			
		}
	}
