/*
 * Plays the sound manager's text-in or button-click clip when its static instance exists. It also
 * shows one of two nitro notifications at random when the player is not in first place.
 * ShowNotificaiton uses a Statistics component looked up one second after enabling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RGSK;

public class PlayAnimationSounds : MonoBehaviour
{
	public GameObject nosNotificaiton;
	public GameObject nosTankNotificaiton;
	Statistics _playerControllerstat;
	// Use this for initialization
	void OnEnable()
	{

		StartCoroutine(assignPlayer());

	}
	IEnumerator assignPlayer()
	{
		yield return new WaitForSeconds(1);
		if (FindObjectOfType<Car_Controller>())
		{
			_playerControllerstat = FindObjectOfType<Car_Controller>().GetComponent<Statistics>();
		}
	}
	public void PlayAnimationSoundEffect()
	{
		if (SoundManager_Script._instance != null)
		{

			SoundManager_Script._instance.TextComeInSound();
		}
	}
	public void PlayButtonAnimationSoundEffect()
	{
		if (SoundManager_Script._instance != null)
		{
			SoundManager_Script._instance.buttonClickSound();
		}
	}
	public void ShowNotificaiton()
	{
		// The int overload of Random.Range excludes its max, so r is 1 or 2, and each value picks
		// one notification.
		int r = Random.Range(1, 3);
		if (_playerControllerstat.rank > 1)
		{
			if (r == 1)
			{
				if (nosNotificaiton)
				{
					nosNotificaiton.SetActive(true);
				}
			}
			else if (r == 2)
			{
				if (nosTankNotificaiton)
				{
					nosTankNotificaiton.SetActive(true);
				}
			}
		}
	}
}
