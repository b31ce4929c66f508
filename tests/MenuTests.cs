using System.Linq;
using RGSK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs M1-M17: splash, main menu, stores, sound and loading.
public class MenuTests : Play
{
    static Menus_Script_Handler_Pelvedor Menu => Menus_Script_Handler_Pelvedor.msh;
    static MyStoreHandler_pelvedor CoinStore => MyStoreHandler_pelvedor.myStoreInstance;
    static AudioSource Channel(int i) => SoundManager_Script._instance.transform.GetChild(i).GetComponent<AudioSource>();
    static string Sku(int i) => GSSInAppPurchases.instance.SKUS[i].ID;
    static GameObject ChapterLock(int chapter) => Menu.levelParent.transform.GetChild(chapter - 1).GetChild(0).gameObject;

    [Fact]
    public void SplashLoadsTheMenu()
    {
        Open(Scenes.Splash, 0.1f);
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MenuOpensWithSavedStateAndMusic()
    {
        Open(Scenes.MainMenu);
        Assert.True(Menu.RemoveAdsButton.activeSelf);
        Assert.True(Menu.UnlockEverything_panel.activeSelf);
        Assert.False(Menu.level_selection.activeSelf);
        Assert.True(Channel(0).isPlaying);
        Assert.Equal(0.102f, Channel(0).volume);

        PlayerPrefs.SetInt("RemoveAds", 1);
        PlayerPrefs.SetString("Coming_From_GP", "Yes");
        PlayerPrefs.SetString(GameConstant.unlockEverything, "yes");
        PlayerPrefs.SetFloat("savedVolume", 0.5f);
        PlayerPrefs.SetFloat("savedMusicVolume", 0.3f);
        Open(Scenes.MainMenu);
        Assert.False(Menu.RemoveAdsButton.activeSelf);
        Assert.False(Menu.UnlockEverything_panel.activeSelf);
        Assert.True(Menu.level_selection.activeSelf);
        Assert.False(ChapterLock(1).activeSelf);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(0.3f, Channel(0).volume);
    }

    [Fact]
    public void LevelSelectionOpensUnlockedChaptersAndCloses()
    {
        PlayerPrefs.SetInt("unlockLevel", 10);
        PlayerPrefs.SetString("Coming_From_GP", "Yes");
        Open(Scenes.MainMenu);
        Assert.All(Enumerable.Range(1, 10), c => Assert.False(ChapterLock(c).activeSelf));
        Assert.False(Menu.unlockAllButton.activeSelf);
        Assert.False(Menu.rewardedAdsButton.activeSelf);

        Menu.backButton();
        Assert.False(Menu.level_selection.activeSelf);
        Assert.Contains("Ads: interstitial shown", Log);
        Assert.Equal("", PlayerPrefs.GetString("Coming_From_GP"));
    }

    [Fact]
    public void EscapeShowsTheExitAdOrLeavesLevelSelection()
    {
        Open(Scenes.MainMenu);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.Contains("Ads: exit ad shown", Log);

        Menu.playButton();
        Assert.True(ChapterLock(2).activeSelf);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.False(Menu.level_selection.activeSelf);
    }

    [Fact]
    public void EpisodePickSavesTheEpisodeAndGoesThroughLoadingToTheRace()
    {
        Open(Scenes.MainMenu);
        PlayerPrefs.SetInt(GameConstant.selectedEpisode, 2);
        Menu.Episode1(1);
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstant.selectedEpisode));

        PlayerPrefs.SetInt(GameConstant.selectedEpisode, 2);
        Menu.Episode2(1);
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstant.selectedEpisode));
        EngineHost.Step();
        Assert.Equal("Loading", Scene);
        EngineHost.Run(0.1f);
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void LockedEpisodeCardDoesNothingAndCardAdsShowEverySecondPick()
    {
        Open(Scenes.MainMenu);
        PlayerPrefs.SetInt(GameConstant.selectedEpisode, 2);
        Menu.Episode2(2);
        Menu.Episode2(3);
        Menu.Episode2(2);
        EngineHost.Run(0.2f);
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstant.selectedEpisode));
        Assert.Equal(2, Log.Count(l => l == "Ads: interstitial shown"));
    }

    [Fact]
    public void OneVersusOneTakesCoinsAndGoesToTheDesert()
    {
        PlayerData.AddCurrency(1500);
        Open(Scenes.MainMenu);
        Menu.LoadOneVone();
        EngineHost.Run(0.2f);
        Assert.Equal(500, PlayerData.GetCurrency());
        Assert.Equal("DesertEnvironment1", Scene);
    }

    [Fact]
    public void RewardedVideosUnlockAChapterAndPayCoinsAfterTheAnimation()
    {
        Open(Scenes.MainMenu);
        Menu.playButton();
        Menu.showRewardedAd(1);
        Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
        Assert.False(ChapterLock(2).activeSelf);

        Menu.showRewardedAd(2);
        Assert.True(Menu.CoinsAnimationGameObject.activeSelf);
        Assert.Equal(0, PlayerData.GetCurrency());
        EngineHost.Run(1.1f);
        Assert.Equal(500, PlayerData.GetCurrency());
        Assert.False(Menu.CoinsAnimationGameObject.activeSelf);
    }

    [Fact]
    public void WatchVideoForNitroGrantsThreeNitroThenLoadsTheRace()
    {
        Open(Scenes.MainMenu);
        Menu.ShowWatchVideoToGetNitro(true);
        Menu.WatchVideoYes();
        Assert.Contains("Ads: rewarded video shown", Log);
        EngineHost.Run(1.1f);
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstant.rewardedNos));
        EngineHost.Run(1.2f);
        Assert.Equal("GamePlay", Scene);
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstant.rewardedNos));
    }

    [Fact]
    public void MenuPurchasesUnpaidGrantNothing()
    {
        Open(Scenes.MainMenu);
        Menu.RemoveAdsButtonPressed();
        Menu.UnlockAllEpisodes();
        Menu.UnlockEverythingPressed();
        Menu.UnlockAllCarsPressed();
        Menu.RestoreButtonClick();
        Assert.Equal(4, Log.Count(l => l.Contains("InApp Canceled")));
        Assert.False(AdsUtility.areAdsRemoved());
        Assert.True(Menu.RemoveAdsButton.activeSelf);
        Assert.False(MenuManager._menumanger.menuVehicles[1].unlocked);
    }

    [Fact]
    public void MenuPurchasesPaidGrantTheirItems()
    {
        Open(Scenes.MainMenu);
        Menu.playButton();
        EngineHost.Step();
        var cards = Object.FindObjectOfType<UnlockChilds>().cards;
        Menu.PurchaseSuccessful(Sku(0));
        Assert.True(AdsUtility.areAdsRemoved());
        Assert.False(Menu.RemoveAdsButton.activeSelf || Menu.RemoveAdstore.activeSelf);

        Menu.PurchaseSuccessful(Sku(1));
        Assert.Equal("yes", PlayerPrefs.GetString(GameConstant.unlockAllepisode));
        Assert.All(cards, c => Assert.True(c.GetComponent<Button>().interactable));

        Menu.PurchaseSuccessful(Sku(6));
        Assert.Equal("yes", PlayerPrefs.GetString(GameConstant.unlockAllCars));
        Assert.All(MenuManager._menumanger.menuVehicles, v => Assert.True(v.unlocked && v.price == 0));

        Menu.PurchaseSuccessful(Sku(5));
        Menu.PurchaseSuccessful(Sku(7));
        Assert.Equal("yes", PlayerPrefs.GetString(GameConstant.unlockEverything));
        Assert.Equal("yes", PlayerPrefs.GetString(GameConstant.unlockAllepisode_stunt));
        Assert.False(Menu.UnlockEverything.activeSelf);
    }

    [Fact]
    public void SettingsChangeQualityAndVolumesAndKeepThem()
    {
        Open(Scenes.MainMenu);
        Menu.changeQuality_Settings(2);
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Menu.changeQuality_Settings(3);
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Equal(2, QualitySettings.antiAliasing);

        Menu.volumeSilder_ref.value = 0.4f;
        SoundManager_Script._instance.changeVolume();
        Menu.musicSilder_ref.value = 0.7f;
        SoundManager_Script._instance.changeMusic_Vol();
        Assert.Equal(0.4f, AudioListener.volume);
        AudioListener.volume = 1;
        Open(Scenes.MainMenu);
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(0.7f, Channel(0).volume);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Open(Scenes.MainMenu);
        Menu.privacyButton_Click();
        Menu.rateUSButton();
        Menu.moreAppsButton();
        Race(0);
        Gameplay_Script_Handler.gsh.rateUSButton();
        var urls = Log.Where(l => l.StartsWith("OpenURL")).ToArray();
        Assert.Equal(4, urls.Length);
        Assert.Contains("privacy", urls[0]);
        Assert.Equal(urls[1], urls[3]);
        Assert.Contains("dev?id=", urls[2]);
    }

    [Fact]
    public void ChapterCardsOpenByStarsAndCoins()
    {
        PlayerPrefs.SetInt(GameConstant.selectedChapter, 1);
        PlayerPrefs.SetInt(GameConstant.episode + 0 + GameConstant.star, 2);
        PlayerPrefs.SetInt(GameConstant.availablestars, 4);
        PlayerData.AddCurrency(1000);
        GameConstant.TotalStars = 4;
        Open(Scenes.MainMenu);
        Menu.playButton();
        EngineHost.Step();
        var panel = Get<UnlockChilds>("Canvas/LevelSelection/ChapterPanel");
        Assert.Equal(new[] { true, true, false }, panel.cards.Select(c => c.GetComponent<Button>().interactable));
        Assert.False(panel.cards[1].transform.GetChild(0).gameObject.activeSelf);
        var stars = panel.cards[0].transform.GetChild(1);
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => stars.GetChild(i).gameObject.activeSelf));
        Assert.Equal("4", panel.starTextField.text);
        Assert.Equal("1000", panel.coinTextfield.text);
        Assert.True(Get<UnlockChilds>("Canvas/LevelSelection/OneVOnePanel").cards[1].GetComponent<Button>().interactable);
    }

    [Fact]
    public void UnlockAllFlagOpensEveryCard()
    {
        PlayerPrefs.SetString(GameConstant.unlockAllepisode_stunt, "yes");
        Open(Scenes.MainMenu);
        Menu.playButton();
        EngineHost.Step();
        Assert.All(Object.FindObjectsOfType<UnlockChilds>().SelectMany(p => p.cards), c => Assert.False(c.transform.GetChild(0).gameObject.activeSelf));
    }

    [Fact]
    public void HeaderShowsCoinsAndStars()
    {
        PlayerData.AddCurrency(250);
        PlayerPrefs.SetInt(GameConstant.availablestars, 7);
        Open(Scenes.MainMenu);
        Assert.Equal("250", Get<Text>("Canvas/Header/Coins").text);
        Assert.Equal("7", Get<Text>("Canvas/Header/Stars").text);
    }

    [Fact]
    public void OfferPanelsShowUnlessBoughtAndTheCarsPopupAlternates()
    {
        Open(Scenes.MainMenu);
        var offer = Find("Canvas/UnlockEverythingOffer");
        Menu.UnlockEverything_panel.SetActive(false);
        offer.SetActive(true);
        Assert.True(Menu.UnlockEverything_panel.activeSelf);
        offer.SetActive(false);
        Assert.False(Menu.UnlockEverything_panel.activeSelf);

        var vehicles = Find("Canvas/VehicleSelection");
        var shown = new bool[3];
        for (int i = 0; i < 3; i++)
        {
            vehicles.SetActive(true);
            shown[i] = Menu.UnlockAllCars_panel.activeSelf;
            vehicles.SetActive(false);
        }
        Assert.Equal(new[] { false, true, false }, shown);
        PlayerPrefs.SetString(GameConstant.unlockAllCars, "yes");
        PlayerPrefs.SetString(GameConstant.unlockEverything, "yes");
        vehicles.SetActive(true);
        offer.SetActive(true);
        Assert.False(Menu.UnlockAllCars_panel.activeSelf || Menu.UnlockEverything_panel.activeSelf);
    }

    [Fact]
    public void CoinStoreStaysOneAcrossScenesAndSellsForCoins()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        Open(Scenes.MainMenu);
        var store = CoinStore;
        Race(0);
        Open(Scenes.MainMenu);
        Assert.Same(store, Object.FindObjectsOfType<MyStoreHandler_pelvedor>().Single());
        Assert.False(store.RemoveAdsButton.activeSelf);
        Assert.Equal(200, store.assignCoinsPerLevel(1));

        store.setTotalCoins(999);
        Assert.False(store.buyProduct(1));
        store.setTotalCoins(1000);
        Assert.True(store.buyProduct(1));
    }

    [Fact]
    public void CoinStoreRewardedCoinsOnlyWhileOpen()
    {
        Open(Scenes.MainMenu);
        CoinStore.showRewardedAd();
        Assert.Equal(0, CoinStore.getTotalCoins());
        Menu.loadStore();
        CoinStore.showRewardedAd();
        Assert.Equal(200, CoinStore.getTotalCoins());
        CoinStore.disableStore();
        CoinStore.showRewardedAd();
        Assert.Equal(200, CoinStore.getTotalCoins());
    }

    [Fact]
    public void CoinStoreInAppsUnpaidCloseTheSheetAndPaidGrant()
    {
        Open(Scenes.MainMenu);
        CoinStore.inAppSheet.SetActive(true);
        CoinStore.buyInApp(2);
        CoinStore.RestoreButtonClick();
        Assert.False(CoinStore.inAppSheet.activeSelf);
        Assert.Equal(0, CoinStore.getTotalCoins());

        Menu.playButton();
        CoinStore.PurchaseSuccessful(Sku(1));
        Assert.Equal(10, PlayerPrefs.GetInt("unlockLevel"));
        Assert.False(ChapterLock(10).activeSelf);
        Assert.False(Menu.unlockAllButton.activeSelf || Menu.rewardedAdsButton.activeSelf);
        CoinStore.PurchaseSuccessful(Sku(4));
        Assert.Equal(10000, CoinStore.getTotalCoins());
        CoinStore.PurchaseSuccessful(Sku(5));
        Assert.Equal(1, PlayerPrefs.GetInt("Car4"));
        CoinStore.PurchaseSuccessful(Sku(0));
        Assert.True(AdsUtility.areAdsRemoved());
        Assert.False(CoinStore.RemoveAdsButton.activeSelf);
    }

    [Fact]
    public void InAppStoreTabsShowOneGroupAtATime()
    {
        Open(Scenes.MainMenu);
        var store = Find("Canvas/InAppStore");
        store.SetActive(true);
        Store.instance.LoadInAppGroup(2);
        Assert.Equal(new[] { false, false, true, false },
            new[] { "CashGroup", "PacksGroup", "NosGroup", "NosTanksGroup" }.Select(g => Find("Canvas/InAppStore/" + g).activeSelf));
        Assert.True(Store.instance.NosInAppButtonHighlighter.activeSelf);
        Assert.False(Store.instance.CashInAppButtonHighlighter.activeSelf);
    }

    [Fact]
    public void InAppStorePurchasesUnpaidGrantNothingAndPaidGrant()
    {
        Open(Scenes.MainMenu);
        Find("Canvas/InAppStore").SetActive(true);
        var store = Store.instance;
        store.BuyInApp(2);
        EngineHost.Run(1.1f);
        Assert.Equal(0, PlayerData.GetCurrency());

        store.PurchaseSuccessful(Sku(2));
        Assert.Equal(0, PlayerData.GetCurrency());
        EngineHost.Run(1.1f);
        Assert.Equal(1000, PlayerData.GetCurrency());

        store.PurchaseSuccessful(Sku(5));
        EngineHost.Run(1.1f);
        Assert.True(MenuManager._menumanger.menuVehicles[2].unlocked);
        Assert.Equal(3000, PlayerData.GetCurrency());

        store.PurchaseSuccessful(Sku(11));
        Assert.Equal("yes", PlayerPrefs.GetString(GameConstant.unlockAllepisode));
    }

    [Fact]
    public void InAppStoreEverythingSkuGrantsEverything()
    {
        Open(Scenes.MainMenu);
        Find("Canvas/InAppStore").SetActive(true);
        Store.instance.PurchaseSuccessful(Sku(10));
        EngineHost.Run(1.1f);
        Assert.True(AdsUtility.areAdsRemoved());
        Assert.Equal(5, PlayerPrefs.GetInt(GameConstant.rewardedNos));
        Assert.All(MenuManager._menumanger.menuVehicles, v => Assert.True(v.unlocked));
        Assert.Equal(30000, PlayerData.GetCurrency());
        Assert.Equal("yes", PlayerPrefs.GetString(GameConstant.unlockAllepisode));
    }

    [Fact]
    public void InAppStoreHidesPacksOfOwnedCars()
    {
        Open(Scenes.MainMenu);
        MenuManager._menumanger.menuVehicles[3].unlocked = true;
        Find("Canvas/InAppStore").SetActive(true);
        Assert.Equal(new[] { true, false, true }, Store.instance.Packs.Select(p => p.activeSelf));
    }

    [Fact]
    public void SoundsPlayOnTheirChannels()
    {
        Open(Scenes.MainMenu);
        var sound = SoundManager_Script._instance;
        sound.playMusic_GP();
        Assert.Same(sound.gpSound, Channel(0).clip);
        sound.gp_Sound_Stop();
        Assert.False(Channel(0).isPlaying);
        sound.gp_Sound_Resume();
        Assert.True(Channel(0).isPlaying);
        sound.playEninge();
        sound.EngineSound4();
        sound.EngineSound3();
        Assert.Same(sound.enginesound4, Channel(5).clip);
        Assert.Same(sound.enginesound3, Channel(7).clip);
        sound.StopAllEngineSounds();
        Assert.False(Channel(5).isPlaying || Channel(7).isPlaying);
        Assert.True(Channel(4).isPlaying);
        sound.wrechSound();
        Assert.Same(sound.wrenchsoundEffect, Channel(2).clip);
        sound.levelFailSound();
        Assert.Same(sound.levelFail, Channel(3).clip);
        sound.Stop_levelFail_Or_CompleteSound();
        Assert.False(Channel(3).isPlaying);
    }

    [Fact]
    public void MenuCameraNeverRepeatsItsLastAnimationAndFades()
    {
        Open(Scenes.MainMenu);
        var camera = Object.FindObjectOfType<MainCameraCineMatic>();
        var names = new[] { "PlayOne", "PlaySecond", "PlayThird", "PlayFourth", "PlayFifth", "PlaySixth" };
        string last = null;
        var played = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 100; i++)
        {
            camera.ChangeAniamtion();
            var playing = names.Single(n => camera.animator.GetBool(n));
            Assert.NotEqual(last, playing);
            last = playing;
            played.Add(playing);
        }
        Assert.Equal(names.Length, played.Count);
        Assert.True(camera.FadeInOutImage.activeSelf);
        EngineHost.Run(1.9f);
        Assert.False(camera.FadeInOutImage.activeSelf);
    }

    [Fact]
    public void LoadingFillsTheBarAndLoadsTheSavedScene()
    {
        PlayerPrefs.SetString(GameConstant.sceneToLoad, "DesertEnvironment1");
        Open(Scenes.Loading, EngineHost.FrameLength);
        var bar = Get<Image>("LoadNextScene/LoadingBar");
        EngineHost.Step();
        Assert.Equal(0.9f, bar.fillAmount);
        Assert.Equal("DesertEnvironment1", Scene);

        PlayerPrefs.DeleteKey(GameConstant.sceneToLoad);
        Open(Scenes.Loading, 0.1f);
        Assert.Equal("MainMenu", Scene);
    }
}
