/*
 * Runs the coin store as a single object that survives scene loads through myStoreInstance and
 * DontDestroyOnLoad. The coin balance lives in the PlayerPrefs key "totalCoins_Earned", and
 * product prices come from costOfProduct. initStore and disableStore decide whether a finished
 * rewarded video grants videoReward coins. Purchases go through GSSInAppPurchases with this object
 * as listener; PurchaseSuccessful maps SKU indices 0–5 to ad removal, level unlock, three coin
 * packs and car unlocks, and after a level unlock it refreshes the menu through
 * Menus_Script_Handler_Pelvedor.msh.
 */
using RGSK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MyStoreHandler_pelvedor : MonoBehaviour, IGSSInAppPurchases, RewardedVideoListenrer
{

    /// <summary>
    /// Only mirrors the last value setTotalCoins wrote; getTotalCoins reads PlayerPrefs, not this
    /// field.
    /// </summary>
    private int totalCoins;
    [Header("######### Rewards per Level #########")]
    public int[] totalRewardsPerLevel;

    [Header("######### Cost of Product #########")]
    public int[] costOfProduct;

    [Header("######### Video Ads Rewards and Coins Packs #########")]
    [SerializeField]
    bool inMyStoreRewardedAds;
    public int videoReward, firstPack, secondPack, thirdPack;

    [Header("######### Store Related Buttons #########")]
    public GameObject RemoveAdsButton;
    public GameObject unlockAllButton;
    public GameObject inAppSheet;

    #region References

    [Header("######### GSS-INAPPS Script Reference #########")]
    public static MyStoreHandler_pelvedor myStoreInstance;
    #endregion

    void Awake()
    {
        // The first instance becomes myStoreInstance; any later instance destroys its own
        // GameObject.
        if (myStoreInstance == null)
            myStoreInstance = this;
        else if (myStoreInstance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
    }


    void OnDisable()
    {
    }
    void Start()
    {
        // The ad-removal state is read from the "RemoveAds" int key, where 1 means removed.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            RemoveAdsButton.SetActive(false);
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }
    }

    public void initStore()
    {
        inMyStoreRewardedAds = true;
    }

    public int getTotalCoins()
    {
        // A missing key reads as 0 coins.
        return PlayerPrefs.GetInt("totalCoins_Earned");
    }
    public void disableStore()
    {
        inMyStoreRewardedAds = false;
    }

    /// <summary>
    /// Overwrites the stored balance instead of adding to it, so callers pass the new total, such
    /// as getTotalCoins() + firstPack.
    /// </summary>
    public void setTotalCoins(int temp)
    {
         totalCoins = temp;
        PlayerPrefs.SetInt("totalCoins_Earned", totalCoins);
    }

    #region PerLevel_Rewards

    /// <summary>
    /// productNumber and levelNumber index the arrays directly and must lie within their lengths.
    /// </summary>
    public int assignCoinsPerLevel(int levelNumber)
    {
        // Function made/called this so in future it can be made different for different levels
        return totalRewardsPerLevel[levelNumber];
    }

    #region BuyProduct

    bool returnCheckTotalCoinsForProduct(int productNumber)
    {
        // True when the balance covers the price; for example 300 coins against a cost of 250
        // gives true.
        if (getTotalCoins() >= costOfProduct[productNumber])
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Only reports whether the player can afford the product; no coins are deducted here.
    /// </summary>
    public bool buyProduct(int productNumber)
    {
        if (returnCheckTotalCoinsForProduct(productNumber))
        {
            //success
            return true;
        }
        else
        {
            //failure
            return false;
        }

    }
    public int returnCostOfProduct(int productNumber)
    {
        return costOfProduct[productNumber];
    }

    #endregion

    #endregion

    #region RewardedVideoCallbacks
    public void showRewardedAd()
    {
        AdsUtility.showRewardedVideo(this);
    }

    public void RewardedVideoComplete()
    {
        if (inMyStoreRewardedAds)
        {
            CustomAnalytics.logDesignEvent("Rewarded video ad completed now giving reward of " + videoReward + " Coins");

            // Reads the current balance, adds videoReward and writes the sum back.
            myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + videoReward);
        }
    }

    #endregion

    #region InAppPurchase

    /// <summary>
    /// temp is an index into the SKU list, with the same meanings that PurchaseSuccessful checks.
    /// </summary>
    public void buyInApp(int temp)
    {
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[temp].ID);
    }


    #endregion

    #region GSS-Inapp

    public void handlerIAPItem(string id)
    {
        GSSInAppPurchases.PurchaseItem(id, this);
    }

    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[0].ID))
        {
            CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Remove Ads");

            AdsUtility.removeAds();
            RemoveAdsButton.SetActive(false);
        }

        if (Id.Equals(GSSInAppPurchases.instance.SKUS[1].ID))
        {
            CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Unlock All Levels");

            // Stores 10 as the unlocked level count, hides the menu's unlock buttons and reruns
            // levelCheck so the cards refresh at once.
            PlayerPrefs.SetInt("unlockLevel", 10);
            Menus_Script_Handler_Pelvedor.msh.unlockAllButton.SetActive(false);
            Menus_Script_Handler_Pelvedor.msh.rewardedAdsButton.SetActive(false);
            Menus_Script_Handler_Pelvedor.msh.levelCheck();
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[2].ID))
        {
            CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Pack of " + firstPack + " Coins");

            myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + firstPack);
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[3].ID))
        {
            CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Pack of  " + secondPack + " Coins");

            myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + secondPack);
        }
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[4].ID))
        {
            CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Pack of  " + thirdPack + " Coins");

            myStoreInstance.setTotalCoins(myStoreInstance.getTotalCoins() + thirdPack);
        }

        if (Id.Equals(GSSInAppPurchases.instance.SKUS[5].ID))
        {
            CustomAnalytics.logDesignEvent("In Apps Purchased Successfully Unlock All Cars");

            // Marks Car0 through Car4 as owned by storing 1 for each key.
            for (int i = 0; i < 5; i++)
            {
                PlayerPrefs.SetInt("Car" + i, 1);
            }
        }
    }
    public void RestoreButtonClick()
    {
        GSSInAppPurchases.restorePurchases(this);
    }

    public void PurchaseFailed(string Id)
    {
        if (GSSInAppPurchases.instance.SKUS[0].ID.Equals(Id))
        {
            print("######################## Remove Ads InApp Canceled ###########################");
        }
        if (GSSInAppPurchases.instance.SKUS[1].ID.Equals(Id))
        {
            print("######################## Unlock All(Levels) InApp Canceled ###########################");

        }
        if (GSSInAppPurchases.instance.SKUS[2].ID.Equals(Id))
        {
            print("######################## Unlock All(Levels) InApp Canceled ###########################");

        }
        if (GSSInAppPurchases.instance.SKUS[3].ID.Equals(Id))
        {
            print("######################## Unlock All(Levels) InApp Canceled ###########################");

        }
        if (GSSInAppPurchases.instance.SKUS[4].ID.Equals(Id))
        {
            print("######################## Unlock All(Levels) InApp Canceled ###########################");

        }
        if (GSSInAppPurchases.instance.SKUS[5].ID.Equals(Id))
        {
            print("######################## Unlock All(Levels) InApp Canceled ###########################");

        }
        if (GSSInAppPurchases.instance.SKUS[6].ID.Equals(Id))
        {
            print("######################## Unlock All(Levels) InApp Canceled ###########################");

        }
        // Closes the purchase sheet after any failure, whatever its SKU.
        inAppSheet.SetActive(false);
    }
    #endregion
}
