/*
 * Runs one gameplay level from start to result. Awake settles which 1-based level is current, and
 * Start places the selected vehicle, shows only that level's object, optionally starts a
 * one-second countdown and pauses on the instruction panel. Objectives and LevelTime are working
 * copies of the level's data that count down. OnLevelCheck then decides between the complete and
 * failed dialogues. The navigation methods reload scenes and leave the next level in GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using RGSK;

/// <summary>
/// it is a second manager class when required instead of loading manager scene each time
/// from other scenes this class can be used
/// </summary>
public class LevelManager : MonoBehaviour
{
    private static LevelManager instance;

    public bool usingCarSelection;

    [Header("Main Player", order = 1)]
    public GameObject PlayerMain;
    [Header("Game Dialogues")]
    public Game_Dialogues Game_Elements;

    [Header("SFX Objects")]
    public SFX_Objects SFX_Elements;

    [Header("Game Levels")]
    public Level_Data[] Levels;

    [Header("Debug Values")]
    [Range(1, 10)]
    public int StartLevel = 1;

    [Range(1, 5)]
    public int VehicalNo = 1;

    private int Current;

    private bool isTimerEnabled;
    private GameObject player;
    public GameObject rccCamera;
    public GameObject blurImage;    
    public GameObject RewardedDialogue;

    public bool onceCalled_complete;
    public bool onceCalled_failed;

    public float LevelTime;
    public int Objectives;

    AsyncOperation async = null;

    private int selectedCar;

    public static LevelManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Looked up lazily on first use rather than assigned in Awake.
                instance = FindObjectOfType<LevelManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        Time.timeScale = 1;
        if (GameManager.Instance.SessionStatus != 1)     // session status play checking
        {
            GameManager.Instance.CurrentLevel = StartLevel;  // debug value;
        }
        Debug.Log("Loading Player Vehicle : " + PlayerPrefs.GetInt(GameConstant.playerVehicleId));
        // Child index under PlayerMain, defaulting to the first child.
        selectedCar = PlayerPrefs.GetInt("SelectedVehicle",0);
        Current = GameManager.Instance.CurrentLevel;
        GameManager.Instance.GameStatus = null;
    }

    void Start ()
	{
		Debug.Log(GameConstant.playerVehicleId + "In game play");

        // The camera follows child selectedCar even when usingCarSelection is off.
        rccCamera.GetComponent<RCC_Camera>().SetPlayerCar(PlayerMain.transform.GetChild(selectedCar).gameObject);
        SpawnPlayer();
        ActivateLevel();
        TimeBased();
        ShowInstruction();  // pause

	}

	void TimeBased ()
	{
        // Current is a 1-based level number, so Levels index Current - 1 throughout.
        Current=GameManager.Instance.CurrentLevel;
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
	    
        if (isTimerEnabled)
        {
            // Fires GameTimer every second; Invoke timing is scaled, so it does not advance while
            // the instruction panel holds Time.timeScale at 0.
            InvokeRepeating("GameTimer", 0, 1);
        }
	    
	}

	void Update ()
	{
       

        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            // Only opens the exit dialogue; nothing here closes it.
            Game_Elements.GameExit.SetActive(true);
        }
		
	}

	void SpawnPlayer ()
	{
        if (usingCarSelection)
        {

            // Each child of PlayerMain is one vehicle; all are hidden, then only the selected one
            // is shown and moved to the spawn point.
            for (int i = 0; i < PlayerMain.transform.childCount; i++)
            {
                PlayerMain.transform.GetChild(i).gameObject.SetActive(false);
            }
            PlayerMain.transform.GetChild(selectedCar).gameObject.SetActive(true);

            PlayerMain.transform.GetChild(selectedCar).position = Levels[Current - 1].SpawnPoint.position;
            PlayerMain.transform.GetChild(selectedCar).rotation = Levels[Current - 1].SpawnPoint.rotation;
        }
        else
        {
            PlayerMain.transform.position = Levels[Current - 1].SpawnPoint.position;
            PlayerMain.transform.rotation = Levels[Current - 1].SpawnPoint.rotation;
        }
		
        
	}

	void ActivateLevel ()
	{
	    for (int i = 0; i < Levels.Length; i++)
	    {
	        // Every level object is hidden first so only the current one stays active.
	        Levels[i].LevelObject.SetActive(false);
	    }
	    Levels[Current-1].LevelObject.SetActive(true);
	    // Copied so the level data stays intact while these values are counted down during play.
	    Objectives = Levels[Current-1].Objective;
	    LevelTime = Levels[Current-1].LevelTime;

        CustomAnalytics.logLevelStarted("StuntLevelStarted",""+Current);
	}

    public void ShowInstruction()
    {
        AudioListener.pause = true;
        Game_Elements.InstructionText.text = Levels[Current-1].Instruction;
        Game_Elements.Instruction_Panel.SetActive(true);
        // Gameplay stays frozen until HideInstruction restores time and audio.
        Time.timeScale = 0;
        if (Preferences.Instance.RemoveAds == 0)
        {
        }
}

    public void HideInstruction()
    {
        AudioListener.pause = false;
        Time.timeScale = 1;
        Game_Elements.Instruction_Panel.SetActive(false);
    }

	void GameTimer ()
    {
        
        // Stops counting once the level is lost or every objective is done.
        if (LevelTime >= 0 && GameManager.Instance.GameStatus != "Loose" && Objectives>0)
        {
            LevelTime--;
        }
        
        // The cast binds before the division, so whole seconds are split, e.g. 74 gives minute 1
        // and sec 14, shown as "01:14".
        int minute = (int) LevelTime/60;
        int sec = (int) LevelTime%60;

        Game_Elements.Timer_txt.text = string.Format("{0:00}:{1:00}", minute, sec);

        // From 15 seconds down to 1 the text turns red and the countdown sound plays.
        if (LevelTime <= 15 && LevelTime > 0)
        {
            Game_Elements.Timer_txt.color = Color.red;
            SFX_Elements.CoundDownSFX.SetActive(true);
        }
        else if(LevelTime == 0 && GameManager.Instance.GameStatus != "Loose" && Objectives > 0)
        {
            // Setting the status before OnLevelCheck makes it take the failed branch and stops
            // further ticks.
            GameManager.Instance.GameStatus = "Loose";
            SFX_Elements.CoundDownSFX.SetActive(false);
            OnLevelCheck();
        }

    }


    public void OnLevelCheck()
	{

        // Completion wins over a timeout, so finishing at the last second still counts as
        // complete.
        if (Objectives <= 0)
	    {

            SFX_Elements.Background_SFX.SetActive(false);
            // Must come before PlayOneShot, since StopAllSounds disables every source except
            // FXAudioSource.
            StopAllSounds();
	        SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelCompleteSFX);
            RGSK.PlayerData.AddCurrency(500);
            UpdateLevel();
            // The last level opens the final dialogue instead of the usual complete dialogue.
            if (Current == Levels.Length)
	        {
				// game complete loading dialogue
				Game_Elements.FinalComplete.SetActive(true);
			}
	        else
	        {
				Game_Elements.LevelComplete.SetActive(true);
			}

        }
	    else if (GameManager.Instance.GameStatus == "Loose")
	    {
            SFX_Elements.Background_SFX.SetActive(false);
           StopAllSounds();
	        SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelFailedSFX);
	        Game_Elements.LevelFailed.SetActive(true);
	    }

        // Runs after either outcome, and also when neither branch applied; OnDisable hides the
        // banner again.
        AdsUtility.showAd(false);
        AdsUtility.showBigBanner(BigBannerPosition.Right);
    }

	void UpdateLevel()
	{
        // Unlocks the next level only when the saved highest level is the one just played and it
        // is not the last; e.g. finishing level 3 of 10 with Level 3 raises it to 4, while
        // replaying level 2 changes nothing.
        if (Current == Preferences.Instance.Level && Current <Levels.Length)
	    {
	        Preferences.Instance.Level++;
	    }
	}

    public void PauseGame()
    {
        AdsUtility.showAd(false);
        Time.timeScale = 0.00001f;
        AudioListener.pause = true;
    }

    public void ResumeGame()
    {
        AudioListener.pause = false;
        Time.timeScale = 1;
    }

    public void RetryLevel()
	{
        // Reloads the gameplay scene; CurrentLevel is untouched, so the same level loads when
        // SessionStatus is still 1.
        SceneManager.LoadScene(5);
    }

	public void NextLevel()
	{
        // On the last level there is no next level, so it falls back to the main menu.
        if (Current != Levels.Length)
        {
            CustomAnalytics.logLevelCompleted("StuntLevelCompleted",""+GameManager.Instance.CurrentLevel);
            GameManager.Instance.CurrentLevel++;
            // Marks the new level as chosen so Awake in the reloaded scene keeps it.
            GameManager.Instance.SessionStatus = 1;
            SceneManager.LoadScene(1);
        }
	    else
	    {
			MainMenu();
	    }
	}

    public void MainMenu()
    {
        GameManager.Instance.isStuntMode = false;
        // Scene 1 is loaded with this key set to "MainMenu".
        PlayerPrefs.SetString(GameConstant.sceneToLoad, "MainMenu");
        SceneManager.LoadScene(1);
    }

    IEnumerator LevelStart(int levelNo)
    {
        async = SceneManager.LoadSceneAsync(levelNo);

        yield return async;
    }
    AudioSource[] allAudioSource;
    void StopAllSounds()
    {
        allAudioSource = FindObjectsOfType<AudioSource>();

        for (int i = 0; i < allAudioSource.Length; i++)
        {
            // Disabling a source silences it; only FXAudioSource is switched back on afterwards.
            allAudioSource[i].enabled = false;
        }
        SFX_Elements.FXAudioSource.enabled = true;
    }
	public void WatchVideoClicked()
	{
		CheckPoint_Respawn.gcp.watchvideo();
	}
	public void WatchVideoSkiped()
	{
		CheckPoint_Respawn.gcp.SkipReward();
	}

	public void ResetCar()
	{
		FindObjectOfType<RCC_CarControllerV3>().ResetCar();
	}

    private void OnDisable()
    {
        AdsUtility.hideBigBanner();
    }
}
