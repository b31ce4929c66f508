/*
 * Holds the PlayerPrefs key names used across the game, plus static star and nitro ("Nos") totals
 * that mirror their saved values. initailze loads those totals, grants 3 nitro on first run,
 * resets the scene-to-load key to "MainMenu" and refreshes the race UI counter. The Add and Minus
 * methods change the in-memory total first and then save it.
 */
using UnityEngine;

/* In This Script All Scene Saving Keys Stored. Or All work With Final Gameplay is done In This Script*/
   public class GameConstant : MonoBehaviour {

    #region Finial GamePlay Work

    public static string availablestars = "Availablestars";
    private static int _totalStars;
    public static string selectedChapter = "SelectedChapter";
    public static string episode = "Episode";
    public static string chapter = "Chapter";

    public static string star = "Star";

    public static string selectedEpisode = "SelectedEpisode";

    public static string onceSet = "OnceSet";
    public static string previousSetedStars = "PreviousSetedStars";
    public static string previousRanked = "PreviousRanked";

    public static string unlockEpisode = "UnlockEpisode";

    public static string avialableNos = "AvialableNos";
    public static string showLevelCardsAds = "ShowLevelCardsAds";

    public static string sceneToLoad = "SceneToLoad";
    public static string playerVehicleId = "PlayerVehicleId";

    public static string videoWatchedForBoost = "VideoWatchedForBoost";
    private static int _totalnos;
    public static string unlockAllepisode = "unlockAllepisode";
    public static string unlockAllepisode_stunt = "unlockAllepisode_stunt";
    public static string unlockEverything = "unlockEverything";
    public static string unlockAllCars = "unlockAllCars";

    public static string rewardedNos = "RewardedNos";

    public static string nosPickUpFactor = "NosPickUpFactor";

    public static string tankLimit = "TankLimit";

    public static string Unlockallcarspopup = "Unlockallcarspopup";

    public static GameConstant _instance;
    /// <summary>
    /// May be called more than once; the instance is created only once, but the saved values are
    /// re-read on every call.
    /// </summary>
    public static void initailze()
    {
        if (_instance == null)
        {
            _instance = new GameConstant();
        }
        setinitailValue();
    }
    public static void setinitailValue()
    {
        TotalStars = PlayerPrefs.GetInt(availablestars, 0);
        // The flag is saved before AddNos runs, so the 3 starting nitro are granted once per saved
        // profile.
        if (PlayerPrefs.GetString("FirstTimeNos", "No") == "No")
        {
            PlayerPrefs.SetString("FirstTimeNos", "Yes");
            AddNos(3);
        }
        // Reads back the total that AddNos just saved, or the existing saved total on later runs.
        Totalnos = PlayerPrefs.GetInt(avialableNos);
        setNosText();

        // LoadNextScene reads this key, so after initialisation it targets "MainMenu" until
        // something writes another scene name.
        PlayerPrefs.SetString(GameConstant.sceneToLoad, "MainMenu");
        OneVOnenoscounter = PlayerPrefs.GetInt("BuyNos", 0);
    }
    public static int TotalStars
    {
        get
        {
            return _totalStars;
        }

        set
        {
            _totalStars = value;
        }
    }

    public static int Totalnos
    {
        get
        {
            return _totalnos;
        }

        set
        {
            _totalnos = value;
        }
    }


    public static void AddNos(int amount)
    {
        Totalnos = Totalnos + amount;
        PlayerPrefs.SetInt(avialableNos, Totalnos);
        setNosText();
    }
    /// <summary>
    /// Only the saved value is floored at zero. For example, Totalnos 2 with MinusNos(5) keeps -3
    /// in memory and saves 0.
    /// </summary>
    public static void MinusNos(int amount)
    {
        Totalnos = Totalnos - amount;
        if (Totalnos > 0)
        {
            PlayerPrefs.SetInt(avialableNos, Totalnos);
        }
        else
        {
            PlayerPrefs.SetInt(avialableNos, 0);
        }
        setNosText();
    }
    public static void AddStar(int amount)
    {
        TotalStars = TotalStars + amount;
        PlayerPrefs.SetInt(availablestars, TotalStars);
		setNosText();
	}
	static int OneVOnenoscounter;

	/// <summary>
	/// Subtracts only when the saved "BuyNos" count is positive. With a count of 2 and an amount of
	/// 3, it saves -1.
	/// </summary>
	public static void DetectNosForOnevOne(int amount)
	{
		OneVOnenoscounter = PlayerPrefs.GetInt("BuyNos");
		if (OneVOnenoscounter > 0)
		{
			OneVOnenoscounter = OneVOnenoscounter - amount;
			PlayerPrefs.SetInt("BuyNos", OneVOnenoscounter);
		}
	}
	public static void MinusStar(int amount)
    {
        TotalStars = TotalStars - amount;
        if (TotalStars > 0)
        {
            PlayerPrefs.SetInt(availablestars, TotalStars);
        }
        else
        {
            PlayerPrefs.SetInt(availablestars, 0);
        }

    }
    /// <summary>
    /// Reads PlayerPrefs directly, so it returns the saved, floored value rather than TotalStars.
    /// </summary>
    public static int ReturnTotalStar()
    {
        return PlayerPrefs.GetInt(availablestars);
    }
    public static int ReturnTotalNos()
    {
        return PlayerPrefs.GetInt(avialableNos, 0);
    }

    #endregion
    /// <summary>
    /// Requires RGSK.RaceUI.instance and its vehicle UI counter text to exist; initailze, AddNos,
    /// MinusNos and AddStar all call it.
    /// </summary>
    public static void setNosText()
    {
        RGSK.RaceUI.instance.vehicleUI.Noscounter.text = Totalnos.ToString();
    }
}
