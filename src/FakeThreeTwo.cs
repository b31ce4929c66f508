/*
 * Each time this object is enabled, shows its children in turn for one second each with the
 * countdown sound, then restores normal time scale and hides fakeCounter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

   public class FakeThreeTwo : MonoBehaviour
{
	int i;
	public GameObject fakeCounter;
	private void OnEnable()
	{
		i = -1;
		StartCoroutine(displayCounter());
	}
	IEnumerator displayCounter()
	{
		i++;
		if (i <= gameObject.transform.childCount - 1)
		{
			gameObject.transform.GetChild(i).gameObject.SetActive(true);

			RGSK.SoundManager.instance.PlayDefaultSound(RGSK.SoundManager.instance.defaultSounds.countdownSound);

			// A real-time wait keeps the countdown running while Time.timeScale is near zero.
			yield return new WaitForSecondsRealtime(1);
			gameObject.transform.GetChild(i).gameObject.SetActive(false);
			StartCoroutine(displayCounter());

		}
		else
		{
			Time.timeScale = 1;
			fakeCounter.SetActive(false);
		}
	}
}
