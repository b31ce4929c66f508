/*
 * Loads the scene at build index 1 as soon as Start runs; the bool fields are not read here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashVideo : MonoBehaviour
{

	public bool vitalSplash, pelderixSplash, titanSplash, whiplashSplash, bribeVelSplash;

	void Start()
	{
		SceneManager.LoadScene(1);
	}
}
