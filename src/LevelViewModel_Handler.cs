/*
 * Configures a race from this level prefab. Start saves the AI difficulty and race type to
 * PlayerPrefs, collects opponents by tag, and can make them finish on a trigger. A delayed
 * coroutine then initialises GameConstant, sets the elimination time and passes completeOnTrigger
 * to the player's Statistics. The first instance to start becomes the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

	public class LevelViewModel_Handler : MonoBehaviour {

	[Header("### Primary and Secondary Objective Text ###")]
	public string objectiveText;
	public string[] secObjective;

	[Header("### If want to end Race before lap will complete ###")]
	public bool completeOnTrigger;

	[Header("### Player Reference ###")]
	public GameObject _player;
		
	[Header("### AI Difficulty Level.. ###")]
	public difficultyLevel diffLevel;

	[Header("### AI Vehicles ###")]
	public GameObject[] aiVehicles;
			
	[Header("### Elimination Level ###")]
	public bool isEliminationLevel;
	public int totalLaps;
	public int elimination_time;
	public Transform[] readySetGoCameraPosition;

    [Header("### Cinematic Cameras  ###")]
    public GameObject[] cinematicCamera;

    public static LevelViewModel_Handler instance;

    [System.Serializable]	
		public enum difficultyLevel{Easy,Meduim,Hard};

	// Use this for initialization
	void Start ()
	{
        if(instance == null)
        {
            instance = this;
        }
		// Saved as the enum member's name, such as "Hard".
		checkDifficulty();
		// Must run before setCompleteOnTriggerTrue, which loops over the array filled here;
		// opponents spawned later are not included.
		SetVehicles();

		if (completeOnTrigger)
			setCompleteOnTriggerTrue();

		if(isEliminationLevel)
			SetEliminationRaceType();
		else
			SetDefaultRaceType();	

		StartCoroutine (delay ());
	}
	IEnumerator delay()
	{
		yield return new WaitForSeconds (.2f);

		// Runs 0.2 seconds after Start, so the race UI counter it updates must exist by then.
		GameConstant.initailze ();

		if(isEliminationLevel)
			RGSK.RaceManager.instance.eliminationTime = elimination_time;

		yield return new WaitForSeconds (.5f);

		// The player is looked up by tag 0.7 seconds after Start and must carry RGSK.Statistics.
		_player = GameObject.FindGameObjectWithTag ("Player");
		_player.GetComponent<RGSK.Statistics>().completeOnTrigger = completeOnTrigger;
	}

	void SetTotalLaps()
    {
		PlayerPrefs.SetInt ("Laps", totalLaps);
	}

	public void SetEliminationRaceType()
    {
		PlayerPrefs.SetString ("RaceType", "Elimination");
	}

	public void SetDefaultRaceType()
    {
		PlayerPrefs.SetString ("RaceType", "Circuit");
	}

	public void checkDifficulty()
    {
		PlayerPrefs.SetString ("AiDifficulty", diffLevel.ToString());
	}

	public void SetVehicles()
    {
		aiVehicles = GameObject.FindGameObjectsWithTag ("Opponent");
	}
	public void setCompleteOnTriggerTrue()
    {
		for (int i = 0; i < aiVehicles.Length; i++)
        {
			aiVehicles[i].GetComponent<RGSK.Statistics>().completeOnTrigger= true;	
		}
	}

    public void EnableCinematicCameras()
    {
        StartCoroutine(CinematicSequence());
    }

    /// <summary>
    /// Each camera stays on for one second and is switched off before the next, so only one is
    /// active at a time.
    /// </summary>
    IEnumerator CinematicSequence()
    {
        for (int i = 0; i < cinematicCamera.Length; i++)
        {
            cinematicCamera[i].SetActive(true);
            yield return new WaitForSeconds(1);
            cinematicCamera[i].SetActive(false);
        }
    }
}
