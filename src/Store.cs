/*
 * Runs the in-app store. BuyInApp starts a purchase by SKU index with this as the listener.
 * PurchaseSuccessful maps the returned SKU to an allInapps entry whose type decides the grant:
 * coins, a car pack plus coins, a nitro count, a nitro pick-up factor, or all episodes.
 * LoadInAppGroup shows one of four product groups. OnEnable hides packs whose cars are already
 * unlocked. Coins are credited only after their animation finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using RGSK;

   public class Store: MonoBehaviour, IGSSInAppPurchases
{
	[System.Serializable]
	public class InApp
	{
		public InAppType inAppType;
		public float inAppAmount;
		public int inAppReward;
	}
	public enum InAppType
	{
		Coins,
		Nos,
		NosTanks,
		Packs,
		RemoveAds,
		UnlockAll
	}
	[SerializeField]
	public InApp[] allInapps;
	public GameObject inAppGroupCash;
	public GameObject inAppGroupNos;
	public GameObject inAppGroupPacks;
	public GameObject inAppGroupNosTanks;

	public GameObject CashInAppButtonHighlighter;
	public GameObject NosInAppButtonHighlighter;
	public GameObject PacksInAppButtonHighlighter;
	public GameObject NosTankInAppButtonHighlighter;

	public GameObject[] Packs;
	public static Store instance;

	public GameObject CoinsAnimationGameObject;
	public Animation CoinsAnimationComponent;
	public AnimationClip coinanimationclip;
	private void Awake()
	{
		instance = this;
	}
	void OnEnable()
	{
		if (MenuManager._menumanger)
		{
			// Packs 0 to 2 match menu vehicles 2 to 4; with no MenuManager, every pack stays as it
			// is.
			if (MenuManager._menumanger.menuVehicles[2].unlocked)
				Packs[0].SetActive(false);
			if (MenuManager._menumanger.menuVehicles[3].unlocked)
				Packs[1].SetActive(false);
			if (MenuManager._menumanger.menuVehicles[4].unlocked)
				Packs[2].SetActive(false);
		}
	}
    public void BuyInApp(int inAppID)
    {
        if (SoundManager_Script._instance != null)
        {
            SoundManager_Script._instance.buttonClickSound();
        }
        // inAppID indexes the same SKUS list that PurchaseSuccessful matches against.
        PELDERIXInAppPurchases.PurchaseItem(PELDERIXInAppPurchases.instance.SKUS[inAppID].ID, this);
    }
	public void PurchaseSuccessful(string sku)
	{
		// SKU index n grants inventory id n-2, up to SKU 8; SKUs 8 and 9 both grant id 6, SKU 10
		// unlocks everything and SKU 11 calls LevelsManager.
		if (sku.Equals(PELDERIXInAppPurchases.instance.SKUS[2].ID))
			UpdateInventory(0);
		else if (sku.Equals(PELDERIXInAppPurchases.instance.SKUS[3].ID))
			UpdateInventory(1);
		else if (sku.Equals(PELDERIXInAppPurchases.instance.SKUS[4].ID))
			UpdateInventory(2);
		else if (sku.Equals(PELDERIXInAppPurchases.instance.SKUS[5].ID))
			UpdateInventory(3);
		else if (sku.Equals(PELDERIXInAppPurchases.instance.SKUS[6].ID))
			UpdateInventory(4);
		else if (sku.Equals(PELDERIXInAppPurchases.instance.SKUS[7].ID))
			UpdateInventory(5);
		else if (sku.Equals(PELDERIXInAppPurchases.instance.SKUS[8].ID))
			UpdateInventory(6);
		else if (sku.Equals(PELDERIXInAppPurchases.instance.SKUS[9].ID))
			UpdateInventory(6);
		else if (sku.Equals(PELDERIXInAppPurchases.instance.SKUS[10].ID))
		{
			UnlockEveryThing();
		}
		else if (sku.Equals(PELDERIXInAppPurchases.instance.SKUS[11].ID))
			LevelsManager();
	}

	public void PurchaseFailed(string sku)
    {

    }
    void UnlockEveryThing()
    {

		AdsUtility.removeAds();
		// Runs UpdateInventory for entries 0 to 7, so allInapps needs at least eight entries; what
		// each one grants depends on its configured type.
		for (int i = 0; i < 8; i++)
			UpdateInventory(i);
		LevelsManager();
	}

	void LevelsManager()
	{
		PlayerPrefs.SetString(GameConstant.unlockAllepisode, "yes");
	}
	void unlockCar(int id)
	{
		// Ids 2 to 4 unlock that one menu vehicle at price 0, id 5 unlocks every vehicle, and
		// other ids do nothing. Requires MenuManager._menumanger.
		if (id == 2)
		{
			MenuManager._menumanger.menuVehicles[2].unlocked = true;
			MenuManager._menumanger.menuVehicles[2].price = 0;
		}
		else if (id == 3)
		{
			MenuManager._menumanger.menuVehicles[3].unlocked = true;
			MenuManager._menumanger.menuVehicles[3].price = 0;
		}
		else if (id == 4)
		{
			MenuManager._menumanger.menuVehicles[4].unlocked = true;
			MenuManager._menumanger.menuVehicles[4].price = 0;
		}
		else if (id == 5)
		{
			for (int i = 0; i < MenuManager._menumanger.menuVehicles.Length; i++)
			{
				MenuManager._menumanger.menuVehicles[i].unlocked = true;
				MenuManager._menumanger.menuVehicles[i].price = 0;
			}
		}
	}
	void UpdateInventory(int id)
	{
		// Type and id are checked separately. A Packs entry at id 4 unlocks menu vehicle 3 and
		// adds its reward coins, a Nos entry at id 7 sets rewardedNos to 5, and a Coins entry
		// grants its reward at any id.
		if (allInapps[id].inAppType == InAppType.Coins)
		{
			AddCoinsInwithAnimation(allInapps[id].inAppReward);
		}
		if (allInapps[id].inAppType == InAppType.Packs)
		{
			if (id == 3)
				unlockCar(2);
			else if (id == 4)
				unlockCar(3);
			else if (id == 5)
				unlockCar(4);
			else if (id == 6)
				unlockCar(5);
			AddCoinsInwithAnimation(allInapps[id].inAppReward);
		}
		if (allInapps[id].inAppType == InAppType.Nos)
		{
			if (id == 7)
				PlayerPrefs.SetInt(GameConstant.rewardedNos, 5);
			else if (id == 8)
				PlayerPrefs.SetInt(GameConstant.rewardedNos, 8);
			else if (id == 9)
				PlayerPrefs.SetInt(GameConstant.rewardedNos, 20);
		}
		if (allInapps[id].inAppType == InAppType.NosTanks)
		{
			// The pick-up factor is replaced, so a later purchase of a smaller tank lowers it.
			if (id == 11)
				PlayerPrefs.SetFloat(GameConstant.nosPickUpFactor, 0.50f);
			else if (id == 12)
				PlayerPrefs.SetFloat(GameConstant.nosPickUpFactor, 0.75f);
			else if (id == 13)
				PlayerPrefs.SetFloat(GameConstant.nosPickUpFactor, 1.0f);
		}
	}
	void AddCoin(int amount)
	{
		PlayerData.AddCurrency(amount);
	}
	public void LoadInAppGroup(int groupID)
	{
		// Ids 0 to 3 show exactly one group and its highlighter (cash, packs, nos, nos tanks); any
		// other id hides all four.
		inAppGroupCash.SetActive(groupID == 0);
		CashInAppButtonHighlighter.SetActive(groupID == 0);

		inAppGroupPacks.SetActive(groupID == 1);
		PacksInAppButtonHighlighter.SetActive(groupID == 1);

		inAppGroupNos.SetActive(groupID == 2);
		NosInAppButtonHighlighter.SetActive(groupID == 2);

		inAppGroupNosTanks.SetActive(groupID == 3);
		NosTankInAppButtonHighlighter.SetActive(groupID == 3);
	}

	public void AddCoinsInwithAnimation(int coins)
	{
		// The first child of the animation object must hold a Text, which shows the amount.
		CoinsAnimationGameObject.transform.GetChild(0).GetComponent<Text>().text = coins.ToString();
		StartCoroutine(waitTillAnimationComplete(coins));
	}

	IEnumerator waitTillAnimationComplete(int coinsAmount)
	{
		CoinsAnimationGameObject.SetActive(true);
		CoinsAnimationComponent.Play(coinanimationclip.name);
		// The wait uses real time so it ends even with time nearly frozen. Deactivating this
		// object before then stops the coroutine, so AddCoin never runs.
		yield return new WaitForSecondsRealtime(coinanimationclip.length);
		CoinsAnimationGameObject.SetActive(false);
		AddCoin(coinsAmount);
	}
}
