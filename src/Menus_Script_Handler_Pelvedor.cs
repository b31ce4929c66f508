/*
 * Runs the main menu. Awake stores this object in the static msh field and fills Episodes with
 * each child of levelParent, in child order; Start then applies the saved audio levels and the
 * unlock-everything panel state. Level progress lives in the PlayerPrefs key "unlockLevel", and
 * levelCheck hides the lock overlay on that many episode cards. Rewarded videos and in-app
 * purchases report back through RewardedVideoComplete, PurchaseSuccessful and PurchaseFailed,
 * where rewardNumber or the SKU index picks the reward. Each scene change stores its target under
 * GameConstant.sceneToLoad, then loads the "Loading" scene asynchronously.
 */
using RGSK;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Implements both listener interfaces so it can pass itself as the callback receiver to
/// GSSInAppPurchases and AdsUtility.
/// </summary>
public class Menus_Script_Handler_Pelvedor : MonoBehaviour, IGSSInAppPurchases, RewardedVideoListenrer
{
    public GameObject level_selection;
    public GameObject unlockAllButton;
    public GameObject RemoveAdsButton;
    public GameObject rewardedAdsButton;

    [Header("######### Level Selection Screen Stuff #########")]
    [Header("-- No need to assign automatically assigned from Levels Parent --")]
    [SerializeField]
    GameObject[] Episodes;
    public GameObject levelParent;
    /// <summary>
    /// Holds the last "unlockLevel" value that levelCheck read.
    /// </summary>
    public int playerPrefUnlockValue;

    [Header("######### Other Important Variables Stuff #########")]
    public bool inLevelSelection;
    public bool vitalStore;
    public bool gssStore;
    public bool titanStore;
    public bool whiplashStore;
    public bool tgfStore;
    public bool nagStore;
    public bool playIOStore;
    public Slider volumeSilder_ref;
    public Slider musicSilder_ref;
    public bool showSocialMediaButtons;

    public string currentPrivacyLink;

    [Header("######### CLEAR ALL DATA (EDITOR ONLY) #########")]
    public bool clearData;

    #region Variables

    /// <summary>
    /// Static handle set in Awake; MyStoreHandler_pelvedor reaches the menu through it after an
    /// unlock-levels purchase.
    /// </summary>
    public static Menus_Script_Handler_Pelvedor msh;
    /// <summary>
    /// Kept in a field so LoadScene can poll the same operation across frames.
    /// </summary>
    AsyncOperation async;

    /// <summary>
    /// Records which reward a finished video grants: 1 unlocks the next level, 2 gives 500 coins, 3
    /// gives 3 nos and then starts gameplay.
    /// </summary>
    public int rewardNumber;
    public GameObject watchVideoDialog;

    public GameObject CoinsAnimationGameObject;
    public Animation CoinsAnimationComponent;
    public AnimationClip coinanimationclip;

    public GameObject nosAnimationGameObject;
    public Animation nosAnimationComponent;
    public AnimationClip nosanimationclip;


    //new Shop Elements
    public GameObject UnlockEverything;
    public GameObject UnlockAllCars;
    public GameObject UnlockAllLevels;
    public GameObject RemoveAdstore;

    public GameObject UnlockEverything_panel;
    public GameObject UnlockAllCars_panel;

    /// <summary>
    /// Refilled by unlockAllEpisodes and unlockAllEpisodes_stunt each time either runs.
    /// </summary>
    public UnlockChilds[] levels_unlock;
    #endregion

    #region Unity_Functions

    // Use this for initialization
    void Awake()
    {
        msh = this;

        // Resets the time scale so the menu and anything that uses scaled time run at normal
        // speed, whatever value an earlier scene left behind.
        Time.timeScale = 1f;

        // Hiding the Remove Ads button if the user has already purchased Removeads
        if (AdsUtility.areAdsRemoved())
        {
            RemoveAdsButton.SetActive(false);
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }
        // Creates the array at the size of levelParent's child count, then copies each child into
        // it.
        Episodes = new GameObject[levelParent.transform.childCount];
        for (int i = 0; i < Episodes.Length; i++)
        {
            Episodes[i] = levelParent.transform.GetChild(i).gameObject;
        }
    }


  

    IEnumerator enableGameAnalytics()
    {
        yield return new WaitForSeconds(1);
     }

    public void privacyButton_Click()
    {//PrivacyPolicies
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Application.OpenURL("https://sites.google.com/view/example-privacy-policy");
    }
    void Start()
    {
        QualitySettings.vSyncCount = 0;
        // When the "Coming_From_GP" flag is "Yes", the menu opens level selection directly.
        // showMainMenuAds deletes the key once the player backs out of level selection.
        if (PlayerPrefs.GetString("Coming_From_GP").Equals("Yes"))
        {
            playButton();
        }
        if (SoundManager_Script._instance)
        {
            SoundManager_Script._instance.playMusic_MM();

            // Hands this scene's sliders to the sound manager so they control the shared audio
            // settings.
            SoundManager_Script._instance.volumeSilder = volumeSilder_ref;
            SoundManager_Script._instance.musicSilder = musicSilder_ref;

            // With no saved values, the defaults are 1 for overall volume and 0.102 for music.
            SoundManager_Script._instance.set_AudioListinerVolume(PlayerPrefs.GetFloat("savedVolume", 1f));
            SoundManager_Script._instance.set_AudioListinerMusic(PlayerPrefs.GetFloat("savedMusicVolume", 0.102f));
        }

        // The default is "no", so the unlock-everything panel shows until the purchase stores
        // "yes".
        if (PlayerPrefs.GetString(GameConstant.unlockEverything, "no") == "yes")
        {
            UnlockEverything_panel.SetActive(false);
        }
        else
        {
            UnlockEverything_panel.SetActive(true);
        }
    }

    public void ShowWatchVideoToGetNitro(bool flag)
    {
        watchVideoDialog.SetActive(flag);
    }
    public void WatchVideoYes()
    {
        // Button id 3 selects the nos reward in RewardedVideoComplete.
        showRewardedAd(3);
    }

    #region RewardedVideoCallbacks
    public void showRewardedAd(int buttonId)
    {
        // Stored before the video starts because RewardedVideoComplete takes no argument; it reads
        // this field to pick the reward.
        rewardNumber = buttonId;
        AdsUtility.showRewardedVideo(this);
    }

    #endregion



    #region CoinsAnimation_Function

    public void AddCoinsInwithAnimation(int coins)
    {
        // Puts the amount into the text of the first child before the animation plays.
        CoinsAnimationGameObject.transform.GetChild(0).GetComponent<Text>().text = coins.ToString();
        StartCoroutine(waitTillAnimationComplete(coins));
    }
    IEnumerator waitTillAnimationComplete(int coinsAmount)
    {
        CoinsAnimationGameObject.SetActive(true);
        CoinsAnimationComponent.Play(coinanimationclip.name);
        // Waits in real time, so the clip length holds even when timeScale changes. The coins are
        // credited only after this wait.
        yield return new WaitForSecondsRealtime(coinanimationclip.length);
        CoinsAnimationGameObject.SetActive(false);
        AddCoin(coinsAmount);
    }

    public void AddNosInwithAnimation(int nosAmount)
    {
        nosAnimationGameObject.transform.GetChild(0).GetComponent<Text>().text = nosAmount.ToString();
        StartCoroutine(waitTillAnimationOver(nosAmount));
    }

    IEnumerator waitTillAnimationOver(int NosAmount)
    {
        nosAnimationGameObject.SetActive(true);
        nosAnimationComponent.Play(nosanimationclip.name);
        yield return new WaitForSecondsRealtime(nosanimationclip.length);
        nosAnimationGameObject.SetActive(false);

        // Saves the nos reward, waits one more real-time second, then loads gameplay, so a nos
        // video leads straight into a race.
        SetRewardedNos(NosAmount);
        yield return new WaitForSecondsRealtime(1);
        LoadGamePlayScene();
    }

    void AddCoin(int amount)
    {
        // Updating Money so new/old user can have money
        PlayerData.AddCurrency(amount);
    }
    #endregion

    public void RewardedVideoComplete()
    {
        if (rewardNumber == 1)
        {
            // Adds one to the unlocked level count, starting from a default of 1; for example 3
            // becomes 4. When the count reaches the number of episode cards, the unlock buttons
            // are hidden.
            PlayerPrefs.SetInt("unlockLevel", PlayerPrefs.GetInt("unlockLevel", 1) + 1);
            if (PlayerPrefs.GetInt("unlockLevel") >= Episodes.Length)
            {
                unlockAllButton.SetActive(false);
                rewardedAdsButton.SetActive(false);
            }
            levelCheck();
        }
        else if (rewardNumber == 2)
        {
            CustomAnalytics.logDesignEvent("User watched video for coins");
            Debug.Log("abcs");
            // Shows the coin animation for 500 coins; waitTillAnimationComplete credits them when
            // it ends.
            AddCoinsInwithAnimation(500);
        }
        else if (rewardNumber == 3)
        {
            CustomAnalytics.logDesignEvent("User watched video for Nos");
            AddNosInwithAnimation(3);
        }
    }

    public void SetRewardedNos(int amount)
    {
        // Adds to the stored total rather than replacing it; for example a saved 2 plus 3 stores
        // 5.
        int rewarded_Nos = PlayerPrefs.GetInt(GameConstant.rewardedNos, 0);
        rewarded_Nos += amount;
        PlayerPrefs.SetInt(GameConstant.rewardedNos, rewarded_Nos);
    }
    public void loadStore()
    {
        // Sets the store's flag so its own RewardedVideoComplete grants coins.
        MyStoreHandler_pelvedor.myStoreInstance.initStore();
    }
    void showMainMenuAds()
    {
        // Shows an interstitial, then clears the "Coming_From_GP" key so the next Start does not
        // jump into level selection again.
        AdsUtility.showAd(false);
        if (PlayerPrefs.GetString("Coming_From_GP").Equals("Yes"))
        {
            PlayerPrefs.DeleteKey("Coming_From_GP");
            PlayerPrefs.SetInt("ChartBoastPart", 1);
        }
    }

    /// <summary>
    /// Escape on the main menu requests the exit ad; inside level selection it acts as the back
    /// button.
    /// </summary>
    void LateUpdate()
    {
        if (!inLevelSelection)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                print("Interstitial Call Sent Now Show Ad = AppExit Interstitial");
                AdsUtility.showExitAd();
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            backButton();
        }
    }
    #endregion

    #region External_Button_Calls

    public void rateUSButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("User Rated from Main Menu Button");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racinggame");
    }

    public void moreAppsButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("User Rated from Main Menu Button");
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    /// <summary>
    /// Opens level selection and marks it active, which switches Escape handling in LateUpdate to
    /// backButton.
    /// </summary>
    public void playButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        level_selection.SetActive(true);
        inLevelSelection = true;
        level_selection_initaliztion();
    }

    // Setting Quality having complication really wierd but working
    public void changeQuality_Settings(int temp)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Maps the three menu choices to quality levels 1, 3 and 5, with 2x anti-aliasing only on
        // the highest; any other value leaves the settings as they are. Passing false skips the
        // expensive changes, and vSync is forced off again after each level is set.
        switch (temp)
        {
            case 1:
                QualitySettings.SetQualityLevel(1, false);
                QualitySettings.vSyncCount = 0;  // VSync must be disabled
                QualitySettings.antiAliasing = 0;

                break;
            case 2:
                QualitySettings.SetQualityLevel(3, false);
                QualitySettings.vSyncCount = 0;  // VSync must be disabled
                QualitySettings.antiAliasing = 0;
                break;
            case 3:
                QualitySettings.SetQualityLevel(5, false);
                QualitySettings.vSyncCount = 0;  // VSync must be disabled
                QualitySettings.antiAliasing = 2;

                break;

        }
    }

    #endregion

    #region Activating_level_Selection_Scree

    public void RestoreButtonClick()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Asks the purchase system to restore earlier purchases; any results arrive through
        // PurchaseSuccessful.
        GSSInAppPurchases.restorePurchases(this);
    }
    public void level_selection_initaliztion()
    {
        Time.timeScale = 1f;
        // With a missing key GetInt returns 0, so the unlock buttons stay visible until progress
        // reaches the card count.
        if (PlayerPrefs.GetInt("unlockLevel") >= Episodes.Length)
        {
            unlockAllButton.SetActive(false);
            rewardedAdsButton.SetActive(false);
        }
        CustomAnalytics.logDesignEvent("Showing Level Selection Screen");
        levelCheck();
    }
    #endregion

    #region Level Checker :

    public void levelCheck()
    {
        // getting player pref unlock value
        playerPrefUnlockValue = PlayerPrefs.GetInt("unlockLevel", 1);
        // Unlocks cards 0 through value−1; for example a value of 3 unlocks cards 0, 1 and 2. Each
        // i indexes Episodes directly, so the stored value must not exceed Episodes.Length.
        for (int i = 0; i < playerPrefUnlockValue; i++)
        {
            //unclock level card i.e Locked.
            Episodes[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    #endregion

    #region Levels_calling


    #region LevelSelection_Ads

    public void CallLevelCardAds()
    {
        CustomAnalytics.logDesignEvent("LevelCardsAds Called");

        // Alternates on each call: from 0 it shows an ad and stores 1; from 1 it only stores 0. An
        // ad therefore appears on every other call.
        if (PlayerPrefs.GetInt(GameConstant.showLevelCardsAds, 0) == 0)
        {
            PlayerPrefs.SetInt(GameConstant.showLevelCardsAds, 1);
            AdsUtility.showAd(false);
        }
        else if (PlayerPrefs.GetInt(GameConstant.showLevelCardsAds, 0) == 1)
        {
            PlayerPrefs.SetInt(GameConstant.showLevelCardsAds, 0);
        }
    }
    #endregion

    public void Episode1(int Episode)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Buttons pass a 1-based number; subtracting one makes it the child index used below, so
        // button 1 maps to child 0.
        Episode = Episode - 1;
        // Walks card → child 0 → child 0 → child Episode → child 0, which is the lock marker. The
        // level counts as unlocked only when that marker is inactive.
        if (!Episodes[0].transform.GetChild(0).GetChild(0).GetChild(Episode).transform.GetChild(0).gameObject.activeSelf)
        {
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.buttonClickSound();
            }
            // Only saves the selection here; this method loads no scene.
            PlayerPrefs.SetInt(GameConstant.selectedEpisode, Episode);
        }
    }
    public void LoadGamePlayScene()
    {
        // The Loading scene is loaded next, with "GamePlay" stored as the target scene.
        PlayerPrefs.SetString(GameConstant.sceneToLoad, "GamePlay");
        StartCoroutine(LoadScene("Loading"));
    }

    public void LoadOneVone()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }

        // Takes 1000 currency and starts episode 0 in "DesertEnvironment1" through the Loading
        // scene.
        PlayerData.DeductCurrency(1000);
        PlayerPrefs.SetInt(GameConstant.selectedEpisode, 0);
        PlayerPrefs.SetString(GameConstant.sceneToLoad, "DesertEnvironment1");
        StartCoroutine(LoadScene("Loading"));

    }
    /// <summary>
    /// Polls the async load once per frame and copies its progress to the loading bar whenever
    /// MenuManager has one.
    /// </summary>
    IEnumerator LoadScene(string sceneid)
    {
        async = SceneManager.LoadSceneAsync(sceneid);
        while (!async.isDone)
        {
            if (MenuManager._menumanger.loadingBar)
                MenuManager._menumanger.loadingBar.fillAmount = async.progress;
            yield return null;
        }
    }

    public void Episode2(int Episode)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        Episode = Episode - 1;
        if (!Episodes[1].transform.GetChild(0).GetChild(0).GetChild(Episode).transform.GetChild(0).gameObject.activeSelf)
        {
            if (SoundManager_Script._instance != null)
            {
                SoundManager_Script._instance.buttonClickSound();
            }
            PlayerPrefs.SetInt(GameConstant.selectedEpisode, Episode);
            PlayerPrefs.SetString(GameConstant.sceneToLoad, "GamePlay");
            StartCoroutine(LoadScene("Loading"));


        }
        // Runs after every card press, whether or not the level was locked, so the ad alternation
        // advances on each press.
        CallLevelCardAds();
    }

    #endregion

    #region Other_Button_Clicks

    public void backButton()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // Closes level selection and clears the flag, so Escape requests the exit ad again.
        level_selection.SetActive(false);
        inLevelSelection = false;
        showMainMenuAds();
    }

    #endregion

    #region InappPurchase

    public void RemoveAdsButtonPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("Remove ads purchase called");
        // In this class SKU index 0 is remove ads, 1 is all episodes, 5 is everything and 6 is all
        // cars; PurchaseSuccessful uses the same indices, plus 7.
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[0].ID);
    }
    public void UnlockAllEpisodes()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("unlock episodes purchase called");

        handlerIAPItem(GSSInAppPurchases.instance.SKUS[1].ID);

    }

    public void UnlockEverythingPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("unlock everthing called");

        handlerIAPItem(GSSInAppPurchases.instance.SKUS[5].ID);

    }

    public void UnlockAllCarsPressed()
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        CustomAnalytics.logDesignEvent("unlock all cars called");

        handlerIAPItem(GSSInAppPurchases.instance.SKUS[6].ID);

    }

    public void storesBundleClicked()
    {

    }
    #endregion

    #region GSSInApp_Interface_Implementation
    public void handlerIAPItem(string id)
    {
        GSSInAppPurchases.PurchaseItem(id, this);
    }

    /// <summary>
    /// Only logs which SKU failed; no state changes.
    /// </summary>
    public void PurchaseFailed(string Id)
    {
        if (GSSInAppPurchases.instance.SKUS[0].ID.Equals(Id))
        {
            print("######################## Remove Ads InApp Canceled ###########################");
        }
        if (GSSInAppPurchases.instance.SKUS[1].ID.Equals(Id))
        {
            print("######################## Unlock All(Episodes) InApp Canceled ###########################");

        }
        if (GSSInAppPurchases.instance.SKUS[5].ID.Equals(Id))
        {
            print("######################## Unlock Everything InApp Canceled ###########################");
        }
        if (GSSInAppPurchases.instance.SKUS[6].ID.Equals(Id))
        {
            print("######################## Unlock allcars InApp Canceled ###########################");

        }
    }

    /// <summary>
    /// Each if is checked on its own, so the result depends only on which SKU matches Id. The
    /// unlock flags are written to PlayerPrefs so later runs can read them.
    /// </summary>
    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[0].ID))
        {
            CustomAnalytics.logDesignEvent("Remove Ads In Apps Purchased Successfully");
            AdsUtility.removeAds();

            RemoveAdstore.SetActive(false);
            RemoveAdsButton.SetActive(false);
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[1].ID))
        {
            CustomAnalytics.logDesignEvent("Unlock AllEpisodes In Apps Purchased Successfully");

            unlockAllEpisodes();
            PlayerPrefs.SetString(GameConstant.unlockAllepisode, "yes");

            UnlockAllLevels.SetActive(false);
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[5].ID))
        {
            CustomAnalytics.logDesignEvent("Unlock everthing In Apps Purchased Successfully");
            // Start reads this "yes" to keep the unlock-everything panel hidden.
            PlayerPrefs.SetString(GameConstant.unlockEverything, "yes");

            unlockAllEpisodes();
            unlockAllEpisodes_stunt();
            unlockallCars();
            UnlockEverything.SetActive(false);
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[6].ID))
        {
            CustomAnalytics.logDesignEvent("Unlock All(vehicles) In Apps Purchased Successfully");
            PlayerPrefs.SetString(GameConstant.unlockAllCars, "yes");

            UnlockAllCars.SetActive(false);

            unlockallCars();
        }

        if(Id.Equals(GSSInAppPurchases.instance.SKUS[7].ID))
        {
            CustomAnalytics.logDesignEvent("Unlock AllEpisodes stunt In Apps Purchased Successfully");
            unlockAllEpisodes_stunt();
            PlayerPrefs.SetString(GameConstant.unlockAllepisode_stunt, "yes");
        }
    }

    #endregion

    public void unlockAllEpisodes()
    {
        // FindObjectsOfType returns only active objects, so only UnlockChilds that are active at
        // purchase time are unlocked here.
        levels_unlock = FindObjectsOfType<UnlockChilds>();
        for (int i = 0; i < levels_unlock.Length; i++)
        {
            levels_unlock[i].unlockallEpisdoes();
        }
    }
    public void unlockAllEpisodes_stunt()
    {
        levels_unlock = FindObjectsOfType<UnlockChilds>();
        for (int i = 0; i < levels_unlock.Length; i++)
        {
            levels_unlock[i].unlockallEpisdoes();
        }
    }

    public void unlockallCars()
    {
        // Hands the car unlock to MenuManager's shared instance.
        MenuManager._menumanger.UnlockAllCars();
    }
}
