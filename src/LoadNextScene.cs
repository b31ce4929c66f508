/*
 * Loads the scene named under GameConstant.sceneToLoad asynchronously, defaulting to "MainMenu",
 * and mirrors the load progress in the optional loadingBar each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
    public class LoadNextScene : MonoBehaviour
    {
        AsyncOperation async;
        [Header("Loading UI")]
        public Image loadingBar;
        void Start()
        {
            StartCoroutine(LoadScene());
        }

        IEnumerator LoadScene()
        {
            async = SceneManager.LoadSceneAsync(PlayerPrefs.GetString(GameConstant.sceneToLoad, "MainMenu"));

            while (!async.isDone)
            {

                if (loadingBar)
                {
                    // AsyncOperation.progress stops at 0.9 until the scene activates, so the bar
                    // usually shows about 90 percent before the switch.
                    loadingBar.fillAmount = async.progress;
                }
                yield return null;

            }
        }
    }
