/*
 * When enabled, clears the time scale, waits 1.2 real seconds, then activates stars[0] through
 * stars[starcount - 1] 0.3 real seconds apart. Afterwards it sets the time scale to almost zero
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnCompleteStars : MonoBehaviour {


    public int starcount;
    public GameObject []stars;
	// Use this for initialization
	void OnEnable () {

        starcount = RGSK.RaceManager.instance.LevelCompleteDialog_StarCount;
        StartCoroutine(EnableStars());
        
	}
	
    IEnumerator EnableStars()
    {
        Time.timeScale = 1f;
        yield return new WaitForSecondsRealtime(1.2f);
        for (int i = 0; i < starcount; i++)
        {
            yield return new WaitForSecondsRealtime(0.3f);
            stars[i].SetActive(true);
        }
        Time.timeScale = 0.0000001f;
    }
}
