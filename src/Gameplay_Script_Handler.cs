/*
 * Sets up the gameplay scene. Awake reads the saved chapter and episode, spawns the matching level
 * prefab at levelPos, stops menu music, logs analytics and activates the level. Start then picks
 * the rain filter and skybox by episode, and Update spins the skybox. Other scripts reach the
 * spawned level through the static gsh and returnCurrentLevelViewModel. The remaining public
 * methods are button handlers for rating, restarting, going home and continuing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

   public class Gameplay_Script_Handler : MonoBehaviour {

    [Header("### Loading Screen ###")]
    public GameObject loadingScreenObject;

    [Header("### Total Levels==Episodes in Scene ###")]
    [Header("-- No need to assign levels==Episodes here automatically assigned on runtime --")]
    [SerializeField]
    public GameObject totalLevels_Parent;

    [Header("### Other Gameplay Variables ###")]
    public GameObject rate_us_dialoug;
    public int selectedLevel_Prefs;
    public int unlockedLevel_Prefs;
    public static Gameplay_Script_Handler gsh;
    public int selectedChapter;
    public int episdoe;

    public bool testMode;

    public Transform levelPos;
    public GameObject[] levelPrefabs;

    string world, level, levelno;

    public Camera _playerCamera;

    void Awake()
    {
        // The saved episode picks the skybox, and the level prefab outside test mode, so it must be
        // a valid index into levelPrefabs and skyboxes.
        selectedChapter = PlayerPrefs.GetInt(GameConstant.selectedChapter);
        episdoe = PlayerPrefs.GetInt(GameConstant.selectedEpisode);
        // In test mode the inspector value picks the prefab. With selectedLevel_Prefs 2,
        // levelPrefabs[2] spawns whatever episode is saved.
        totalLevels_Parent = Instantiate(levelPrefabs[testMode ? selectedLevel_Prefs : episdoe], levelPos.position, Quaternion.identity);

        // Init Static Script
        gsh = this;

        // Sound Stop Methods
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.StopMusic_MM();
        }

        if (!testMode)
        {
            // Outside test mode the episode overwrites the selection, so the analytics event and
            // the bound check below use the spawned prefab's index.
            selectedLevel_Prefs = episdoe;
        }

        // Analytics Start Level Log
        Debug.Log("Hide Banner and Log Screen Event Call Sent");
        CustomAnalytics.logDesignEvent("User started playing " + selectedLevel_Prefs);

        unlockedLevel_Prefs = PlayerPrefs.GetInt(GameConstant.unlockEpisode, 0);
        // Time.timeScale persists across scene loads, so it is reset here to normal speed.
        Time.timeScale = 1f;

        // Loading Level(Prefab Based)
        if (selectedLevel_Prefs < levelPrefabs.Length)
        {
            // loadNextLevel ignores its argument and only activates the prefab already spawned
            // above.
            loadNextLevel(selectedLevel_Prefs);
        }
        world = "Chapter" + PlayerPrefs.GetInt(GameConstant.selectedChapter).ToString();
        level = "EpisodeNumber";
        // Logged episode numbers are 1-based, so saved episode 0 is sent as "1".
        levelno = (PlayerPrefs.GetInt(GameConstant.selectedEpisode) + 1).ToString();
        CustomAnalytics.logLevelStarted(world, level, levelno);
    }
    void Start()
    {
        // Episode index 1 turns the rain filter on; every other episode turns it off.
        if (episdoe == 1)
        {
            _playerCamera.GetComponent<CameraFilterPack_Atmosphere_Rain>().enabled = true;
        }
        else
        {
            _playerCamera.GetComponent<CameraFilterPack_Atmosphere_Rain>().enabled = false;
        }
        RenderSettings.skybox = skyboxes[episdoe];
    }

    /* 
	         #################################################################################
			 ########### - Gameplay Work  - ##################################################
			 #################################################################################
	*/
    void loadNextLevel(int levelNumber)
    {
        totalLevels_Parent.SetActive(true);
    }

    public LevelViewModel_Handler returnCurrentLevelViewModel()
    {
        return totalLevels_Parent.GetComponent<LevelViewModel_Handler>();
    }

    /*
	         #################################################################################
			 ########### - Default Work  - ##################################################
			 #################################################################################
	*/
    void OnDisable()
    {
        // The big banner is hidden whenever this handler is disabled, including when the scene
        // unloads.
        AdsUtility.hideBigBanner();
    }

    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("User Rated from Gameplay");
        AdsUtility.openRateApp();
    }
    void Update()
    {
        // The angle grows 0.4 per second of scaled time, so it reaches 40 after 100 seconds.
        RenderSettings.skybox.SetFloat("_Rotation", Time.time * .4f);
    }

	IEnumerator delayedTimeScaler_Pause()
	{
		yield return new WaitForSeconds(.5f);

		Time.timeScale = 0.0000001f;

		Debug.Log("Interstitial Call Sent Now Show Ad = Pause Interstitial");

		AdsUtility.showAd(false);
		AdsUtility.showBigBanner(BigBannerPosition.Right);
	}

	public void restart_game_play()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}
		Time.timeScale = 1f;
		// SceneManager.LoadScene finishes on the next frame, so the banner call after it still
		// runs.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		AdsUtility.hideBanner();
	}
	public void home()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}

		Time.timeScale = 1f;
		// Loads build index 1, the same scene next_button_pressed loads.
		SceneManager.LoadScene(1);
		AdsUtility.hideBanner();
	}

	IEnumerator delayedTimeScaler_CompleteFail()
	{
		yield return new WaitForSeconds(1f);
		Time.timeScale = 0.0000001f;
		showAds();
	}

	public void next_button_pressed()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
			SoundManager_Script._instance.Stop_levelFail_Or_CompleteSound();
		}

		// Saves these two flags before loading. Unlike home, this handler leaves timeScale
		// unchanged.
		PlayerPrefs.SetString("Coming_From_GP", "Yes");
		PlayerPrefs.SetInt("ChartBoastPart", 0);

		SceneManager.LoadScene(1);
	}

	/// <summary>
	/// Start indexes this by episode, so it needs an entry for every episode.
	/// </summary>
	public Material[] skyboxes;
	void showAds()
	{   
        Debug.Log("Interstitial Call Sent Now Show Ad = Gameplay(Fail/Complete) Interstitial");
        AdsUtility.showAd(false);
	}
}
