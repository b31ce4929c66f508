/*
 * Level selection screen. Each button is enabled or locked from the saved highest level, and
 * picking one stores that level in GameManager before the gameplay scene at build index 5 loads
 * asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RGSK;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{

    public GameObject Load_Screen;

    public bool Locked;

	public GameObject[] LackImages; 

    [Header("Level Buttons")]
    public List<Button> LevelButtons = new List<Button>();

    AsyncOperation async = null;

    void Start()
    {
        LevelStatus();
        if (Preferences.Instance.RemoveAds == 0)
        {
        }
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        }
    }

	void LevelStatus()
	{
		for (int i = 0; i < LevelButtons.Count; i++)
        {
            // Button i starts level i + 1, so with Level 3 buttons 0 to 2 open and the rest stay
            // locked; when Locked is off every button opens. LackImages needs an entry for each
            // button it unlocks.
            if (i >= Preferences.Instance.Level && Locked)
            {
				LevelButtons[i].interactable = false;
            }
            else
            {
				LevelButtons[i].interactable = true;
				LackImages[i].SetActive(false);
            }
        }
	}


    public void PlayLevel(int level)
	{
		GameManager.Instance.CurrentLevel = level;
	    // A SessionStatus of 1 tells LevelManager.Awake to keep this level instead of its debug
	    // start level.
	    GameManager.Instance.SessionStatus = 1;
	    StartCoroutine(LevelStart());
	}

    IEnumerator LevelStart()
    {
        async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(5);

        yield return 0;
    }

}
