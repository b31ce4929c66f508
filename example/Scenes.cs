/*
 * Builds every scene of the session in code and registers each one by build index. Register puts
 * seven name and builder pairs into EngineHost's build list, and GamePlay and DesertEnvironment1
 * share BuildRace. Each builder creates objects through Make and Add and fills the inspector
 * fields the game's scripts read, leaving dialogs, panels and stores inactive. Placeholders fills
 * clip fields by reflection, Card and CoinsAnimation build objects with a fixed child order that
 * callers index into, and BuildStore is used by both the menu and the race.
 */
using System;
using System.Linq;
using RGSK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build list and the scenes, built in code with the objects, components and inspector fields
/// that the scripts look up. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Build indices; each must equal its pair's position in the list Register builds, so
    /// StuntLevel = 5 is the sixth pair.
    /// </summary>
    public const int Splash = 0, MainMenu = 1, Loading = 2, GamePlay = 3, DesertEnvironment1 = 4, StuntLevel = 5, StuntLevelSelect = 6;

    public static void Register()
    {
        // Clearing first means a second Register call replaces the list rather than doubling it.
        EngineHost.BuildList.Clear();
        EngineHost.BuildList.AddRange(new (string, Action)[]
        {
            ("Splash", BuildSplash), ("MainMenu", BuildMainMenu), ("Loading", BuildLoading), ("GamePlay", BuildRace),
            ("DesertEnvironment1", BuildRace), ("StuntLevel", BuildStuntLevel), ("StuntLevelSelect", BuildStuntLevelSelect)
        });
    }

    /// <summary>
    /// Sets the tag, parents the object when a parent is given (null leaves it at the root) and
    /// sets the active flag last, after the object is placed.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The component is added after Make has set the active flag, so with active false it goes onto
    /// an object that is already inactive.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>Fills every sound and animation clip field with a blank placeholder named after it.</summary>
    static T Placeholders<T>(T target)
    {
        // GetFields() with no flags visits public fields only, so private clip fields stay null.
        // An AudioClip[] field is not matched either, which is why mmSound is filled by hand. Each
        // clip is named after its field and is one second long.
        foreach (var f in target.GetType().GetFields())
        {
            if (f.FieldType == typeof(AudioClip)) f.SetValue(target, new AudioClip { name = f.Name, length = 1 });
            if (f.FieldType == typeof(AnimationClip)) f.SetValue(target, new AnimationClip { name = f.Name, length = 1 });
        }
        return target;
    }

    /// <summary>A card with its lock as child 0 and its star icons as the last child.</summary>
    static GameObject Card(string name, GameObject parent, bool locked)
    {
        var card = Make(name, parent);
        card.AddComponent<Button>().interactable = !locked;
        // The lock shows exactly when the button is not interactable.
        Make("Lock", card, locked);
        // Stars start hidden, with three hidden star icons under them.
        var stars = Make("Stars", card, false);
        for (int i = 0; i < 3; i++) Make("Star" + i, stars, false);
        return card;
    }

    /// <summary>A coin animation object: its amount text as child 0.</summary>
    static GameObject CoinsAnimation(string name, GameObject parent)
    {
        // Created inactive, so the animation object stays hidden until the game shows it.
        var go = Make(name, parent, false);
        Add<Text>("Amount", go);
        go.AddComponent<Animation>();
        return go;
    }

    static void BuildSplash()
    {
        Add<SplashVideo>("SplashVideo");
    }

    static void BuildMainMenu()
    {
        // The coin store keeps its object across scenes; the sound manager shares it, so the menu
        // music plays on into the race until the race stops it.
        var managers = Make("Managers");
        var myStore = managers.AddComponent<MyStoreHandler_pelvedor>();
        var sound = Placeholders(managers.AddComponent<SoundManager_Script>());
        // Eight channels, each an AudioSource on its own child; child 0's source doubles as the
        // music source, so the music plays on Channel0.
        for (int i = 0; i < 8; i++) Add<AudioSource>("Channel" + i, managers);
        sound.MusicAudioSource = managers.transform.GetChild(0).GetComponent<AudioSource>();
        sound.mmSound = new[] { new AudioClip { name = "MenuMusic1", length = 60 }, new AudioClip { name = "MenuMusic2", length = 60 } };
        myStore.RemoveAdsButton = Make("StoreRemoveAdsButton", managers);
        myStore.unlockAllButton = Make("StoreUnlockAllButton", managers);
        myStore.inAppSheet = Make("InAppSheet", managers, false);
        myStore.totalRewardsPerLevel = new[] { 100, 200, 300 };
        myStore.costOfProduct = new[] { 500, 1000, 2000 };
        myStore.videoReward = 200;
        myStore.firstPack = 1000;
        myStore.secondPack = 5000;
        myStore.thirdPack = 10000;

        var menuManager = Add<MenuManager>("MenuManager");
        menuManager.loadingBar = Add<Image>("LoadingBar", menuManager.gameObject);
        // Five vehicles: index 0 is unlocked and free, and the others are locked at 1000 times
        // their index, so index 3 costs 3000.
        menuManager.menuVehicles = Enumerable.Range(0, 5).Select(i => new MenuManager.MenuVehicle { unlocked = i == 0, price = 1000 * i }).ToArray();

        var canvas = Make("Canvas");
        var menus = Placeholders(Add<Menus_Script_Handler_Pelvedor>("Menus", canvas));
        menus.RemoveAdsButton = Make("RemoveAdsButton", canvas);
        menus.unlockAllButton = Make("UnlockAllButton", canvas);
        menus.rewardedAdsButton = Make("RewardedAdsButton", canvas);
        menus.UnlockEverything = Make("UnlockEverythingButton", canvas);
        menus.UnlockAllCars = Make("UnlockAllCarsButton", canvas);
        menus.UnlockAllLevels = Make("UnlockAllLevelsButton", canvas);
        menus.RemoveAdstore = Make("RemoveAdsStoreButton", canvas);
        menus.UnlockEverything_panel = Make("UnlockEverythingPanel", canvas, false);
        menus.UnlockAllCars_panel = Make("UnlockAllCarsPanel", canvas, false);
        menus.watchVideoDialog = Make("WatchVideoDialog", canvas, false);
        menus.CoinsAnimationGameObject = CoinsAnimation("CoinsAnimation", canvas);
        menus.CoinsAnimationComponent = menus.CoinsAnimationGameObject.GetComponent<Animation>();
        menus.nosAnimationGameObject = CoinsAnimation("NosAnimation", canvas);
        menus.nosAnimationComponent = menus.nosAnimationGameObject.GetComponent<Animation>();
        menus.volumeSilder_ref = Add<Slider>("VolumeSlider", canvas);
        menus.musicSilder_ref = Add<Slider>("MusicSlider", canvas);

        // Ten chapter cards, each with its lock as child 0; chapters 1 and 2 hold three episode
        // cards under child 0's child 0, the first of them open.
        menus.level_selection = Make("LevelSelection", canvas, false);
        menus.levelParent = Make("Chapters", menus.level_selection);
        for (int c = 1; c <= 10; c++)
        {
            // The inner Make creates the chapter card and the outer one its Lock as child 0. For
            // chapters 1 and 2 the Episodes container goes under that lock, giving the path
            // chapter, child 0, child 0.
            var chapterLock = Make("Lock", Make("Chapter" + c, menus.levelParent));
            if (c > 2) continue;
            var episodes = Make("Episodes", chapterLock);
            // e > 1 locks episodes 2 and 3, leaving episode 1 open.
            for (int e = 1; e <= 3; e++) Card("Episode" + e, episodes, e > 1);
        }
        var chapterPanel = Add<UnlockChilds>("ChapterPanel", menus.level_selection);
        // GetChild(1) is Chapter2, as indices start at 0, then its Lock, then its Episodes; this
        // path only holds while the loop above keeps that order.
        var chapterTwo = menus.levelParent.transform.GetChild(1).GetChild(0).GetChild(0);
        chapterPanel.cards = Enumerable.Range(0, 3).Select(i => chapterTwo.GetChild(i).gameObject).ToArray();
        // One StarData per card in card order, with starsRequiredPerChapter 0, 3 and 6.
        chapterPanel.starData = new[] { 0, 3, 6 }.Select(s => new UnlockChilds.StarData { starsRequiredPerChapter = s }).ToArray();
        chapterPanel.chkStarsOnCard = true;
        chapterPanel.coinTextfield = Add<Text>("Coins", chapterPanel.gameObject);
        chapterPanel.starTextField = Add<Text>("Stars", chapterPanel.gameObject);
        var oneVOne = Add<UnlockChilds>("OneVOnePanel", menus.level_selection);
        oneVOne.isoneVOnce = true;
        oneVOne.oneVoneCost = 1000;
        // Unlike the chapter panel's cards, these cards sit directly under the panel: the race
        // card is open and the one-versus-one card is locked, with oneVoneCost 1000.
        oneVOne.cards = new[] { Card("RaceCard", oneVOne.gameObject, false), Card("OneVOneCard", oneVOne.gameObject, true) };
        oneVOne.coinTextfield = Add<Text>("Coins", oneVOne.gameObject);
        oneVOne.starTextField = Add<Text>("Stars", oneVOne.gameObject);

        var header = Add<UpdateHeaderStats>("Header", canvas);
        header.coinsTextField = Add<Text>("Coins", header.gameObject);
        header.starTextfield = Add<Text>("Stars", header.gameObject);
        // The returned Store is not needed here; the store screen is built hidden.
        BuildStore(canvas);
        Add<vehicleSelectionHandler>("VehicleSelection", canvas, false);
        Add<unlockeverythingenabler>("UnlockEverythingOffer", canvas, false);

        var cineMatic = Add<MainCameraCineMatic>("MainCamera");
        cineMatic.animator = cineMatic.gameObject.AddComponent<Animator>();
        cineMatic.FadeInOutImage = Make("FadeImage", cineMatic.gameObject, false);
    }

    /// <summary>The in-app store screen (hidden until opened): 8 in-apps, its tabs and packs.</summary>
    static Store BuildStore(GameObject parent)
    {
        var store = Placeholders(Add<Store>("InAppStore", parent, false));
        var go = store.gameObject;
        Func<Store.InAppType, int, Store.InApp> inApp = (type, reward) => new Store.InApp { inAppType = type, inAppReward = reward };
        store.allInapps = new[]
        {
            inApp(Store.InAppType.Coins, 1000), inApp(Store.InAppType.Coins, 5000), inApp(Store.InAppType.Coins, 10000),
            inApp(Store.InAppType.Packs, 2000), inApp(Store.InAppType.Packs, 3000), inApp(Store.InAppType.Packs, 4000),
            inApp(Store.InAppType.Packs, 5000), inApp(Store.InAppType.Nos, 5)
        };
        // Of the four tab groups and four highlighters, only the cash pair starts active; the
        // packs, nitro and nitro-tank ones are hidden.
        store.inAppGroupCash = Make("CashGroup", go);
        store.inAppGroupPacks = Make("PacksGroup", go, false);
        store.inAppGroupNos = Make("NosGroup", go, false);
        store.inAppGroupNosTanks = Make("NosTanksGroup", go, false);
        store.CashInAppButtonHighlighter = Make("CashHighlighter", go);
        store.PacksInAppButtonHighlighter = Make("PacksHighlighter", go, false);
        store.NosInAppButtonHighlighter = Make("NosHighlighter", go, false);
        store.NosTankInAppButtonHighlighter = Make("NosTankHighlighter", go, false);
        // Three pack objects, all under the packs group.
        store.Packs = Enumerable.Range(0, 3).Select(i => Make("Pack" + i, store.inAppGroupPacks)).ToArray();
        store.CoinsAnimationGameObject = CoinsAnimation("CoinsAnimation", go);
        store.CoinsAnimationComponent = store.CoinsAnimationGameObject.GetComponent<Animation>();
        return store;
    }

    static void BuildLoading()
    {
        var loader = Add<LoadNextScene>("LoadNextScene");
        loader.loadingBar = Add<Image>("LoadingBar", loader.gameObject);
    }

    /// <summary>GamePlay and DesertEnvironment1: three levels (one per episode), the race kit and the cars.</summary>
    static void BuildRace()
    {
        var ui = Add<RaceUI>("RaceUI");
        ui.vehicleUI = new RaceUI.VehicleUI { Noscounter = Add<Text>("NosCounter", ui.gameObject) };
        ui.watchVideoForNitroDialog = Make("WatchVideoForNitroDialog", ui.gameObject, false);
        // ui.store and inGameStore.store are the same object, the Store built just below, and
        // storeScript is its component, so all three reach one store screen.
        var inGameStore = Add<InGameStoreManger>("InGameStoreManager", ui.gameObject);
        inGameStore.storeScript = BuildStore(ui.gameObject);
        ui.store = inGameStore.store = inGameStore.storeScript.gameObject;
        var counter = Add<FakeThreeTwo>("FakeCounter", ui.gameObject, false);
        // fakeCounter on both components points at the counter's own object.
        counter.fakeCounter = inGameStore.fakeCounter = counter.gameObject;
        // Children are created as 3, 2, 1, so child 0 is named 3.
        for (int i = 3; i > 0; i--) Make(i.ToString(), counter.gameObject, false);
        var stars = Add<OnCompleteStars>("LevelCompleteDialog", ui.gameObject, false);
        stars.stars = Enumerable.Range(0, 3).Select(i => Make("Star" + i, stars.gameObject, false)).ToArray();
        var notifications = Add<PlayAnimationSounds>("Notifications", ui.gameObject);
        notifications.nosNotificaiton = Make("NosNotification", notifications.gameObject, false);
        notifications.nosTankNotificaiton = Make("NosTankNotification", notifications.gameObject, false);

        Add<RaceManager>("RaceManager").LevelCompleteDialog_StarCount = 2;
        var kitSound = Add<SoundManager>("SoundManager");
        kitSound.gameObject.AddComponent<AudioSource>();
        // DefaultSounds is a plain class, so Placeholders fills its public countdownSound field
        // the same way it fills a component's fields.
        kitSound.defaultSounds = Placeholders(new SoundManager.DefaultSounds());

        var player = Make("PlayerCar", tag: "Player");
        player.AddComponent<Car_Controller>();
        // The player has rank 2; the opponents below get ranks 1 and 2 and stand 4 and 8 units
        // along x.
        player.AddComponent<Statistics>().rank = 2;
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        for (int i = 1; i <= 2; i++)
        {
            var opponent = Make("Opponent" + i, tag: "Opponent");
            opponent.transform.position = new Vector3(4 * i, 0, 0);
            opponent.AddComponent<Statistics>().rank = i;
            opponent.AddComponent<RCC_CarControllerV3>();
            opponent.AddComponent<Rigidbody>().mass = 1350;
            opponent.AddComponent<BoxCollider>();
        }
        var nos = Add<NosHandler>("NosHandler");
        nos.rewardedNosCounter = Add<Text>("RewardedNosCounter", nos.gameObject);
        nos.defaultTankLimit = 1;

        var spectator = Add<LookAtTarget>("SpectatorCamera");
        spectator.transform.position = new Vector3(0, 0, -10);
        Add<GyroController>("GyroCamera");
        var trail = Add<ManipluateMaterialOffset>("NitroTrail");
        // rend and meshRend hold one MeshRenderer, so disabling meshRend two lines on also
        // disables the renderer that rend and its material belong to.
        trail.rend = trail.meshRend = trail.gameObject.AddComponent<MeshRenderer>();
        trail.rend.material = new Material { name = "Trail", color = new Color(1, 1, 1) };
        trail.meshRend.enabled = false;
        var slowMo = Add<SoloMoEffect>("SlowMoZone");
        slowMo.gameObject.AddComponent<BoxCollider>();
        slowMo.solomoCamera = Make("SlowMoCamera", slowMo.gameObject, false);
        slowMo.particles = Make("Particles", slowMo.gameObject, false);

        var handler = Add<Gameplay_Script_Handler>("GameplayHandler");
        handler.levelPos = Make("LevelPosition").transform;
        // Three inactive level roots, Level1 to Level3, each gaining a LevelViewModel_Handler
        // below.
        handler.levelPrefabs = Enumerable.Range(0, 3).Select(i => Make("Level" + (i + 1), null, false)).ToArray();
        foreach (var level in handler.levelPrefabs)
        {
            var model = level.AddComponent<LevelViewModel_Handler>();
            model.completeOnTrigger = true;
            // Only Level3 is an elimination level, found by its name.
            model.isEliminationLevel = level.name == "Level3";
            model.elimination_time = 30;
            model.diffLevel = LevelViewModel_Handler.difficultyLevel.Meduim;
            model.cinematicCamera = new[] { Make("CinematicCamera1", level, false), Make("CinematicCamera2", level, false) };
        }
        // Three skybox materials, Skybox1 to Skybox3.
        handler.skyboxes = Enumerable.Range(1, 3).Select(i => new Material { name = "Skybox" + i }).ToArray();
        handler._playerCamera = Add<Camera>("PlayerCamera");
        handler._playerCamera.gameObject.AddComponent<CameraFilterPack_Atmosphere_Rain>();
    }

    static void BuildStuntLevelSelect()
    {
        var select = Add<LevelSelect>("LevelSelect");
        select.Locked = true;
        select.Load_Screen = Make("LoadScreen", select.gameObject, false);
        // Sized for the two level buttons; LackImages[i] is the lock under LevelButtons[i], so
        // both lists must grow together.
        select.LackImages = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            var button = Add<Button>("Level" + (i + 1), select.gameObject);
            select.LevelButtons.Add(button);
            select.LackImages[i] = Make("Lock", button.gameObject);
        }
    }

    /// <summary>Scene 5: two stunt levels, the second timed, with the cars, dialogs and checkpoints.</summary>
    static void BuildStuntLevel()
    {
        var manager = Add<LevelManager>("LevelManager");
        var ui = manager.gameObject;
        manager.usingCarSelection = true;
        manager.PlayerMain = Make("PlayerMain");
        for (int i = 0; i < 2; i++)
        {
            // Both cars are tagged Player and live under PlayerMain.
            var car = Make("Car" + i, manager.PlayerMain, tag: "Player");
            car.AddComponent<RCC_CarControllerV3>();
            car.AddComponent<Rigidbody>();
            car.AddComponent<BoxCollider>();
        }
        manager.rccCamera = Add<RCC_Camera>("RCCCamera").gameObject;
        manager.RewardedDialogue = Make("RewardedDialogue", ui, false);
        // Every dialog starts inactive.
        manager.Game_Elements = new Game_Dialogues
        {
            LevelComplete = Make("LevelComplete", ui, false),
            FinalComplete = Make("FinalComplete", ui, false),
            LevelFailed = Make("LevelFailed", ui, false),
            GameExit = Make("GameExit", ui, false),
            Instruction_Panel = Make("InstructionPanel", ui, false),
            LoadingScreen = Make("LoadingScreen", ui, false),
            Timer = Make("Timer", ui, false)
        };
        manager.Game_Elements.Timer_txt = Add<Text>("TimerText", manager.Game_Elements.Timer);
        manager.Game_Elements.InstructionText = Add<Text>("InstructionText", manager.Game_Elements.Instruction_Panel);
        // Placeholders fills the SFX clip fields after the object initializer has set the sources.
        manager.SFX_Elements = Placeholders(new SFX_Objects
        {
            Background_SFX = Make("BackgroundSFX", ui),
            FXAudioSource = Add<AudioSource>("FXAudioSource", ui),
            CoundDownSFX = Make("CountDownSFX", ui, false)
        });
        manager.Levels = new[]
        {
            new Level_Data { LevelObject = Make("StuntLevel1"), Objective = 3, Instruction = "Collect the three stars." },
            new Level_Data { LevelObject = Make("StuntLevel2"), Objective = 1, isTimeBased = true, LevelTime = 30, Instruction = "Reach the finish in 30 seconds." }
        };
        for (int i = 0; i < 2; i++)
        {
            // Each level gets a SpawnPoint and a PlayerStart-tagged object at the same spot: z = 0
            // for level 1 and z = 100 for level 2.
            manager.Levels[i].SpawnPoint = Make("SpawnPoint", manager.Levels[i].LevelObject).transform;
            manager.Levels[i].SpawnPoint.position = new Vector3(0, 0, 100 * i);
            Make("PlayerStart", manager.Levels[i].LevelObject, tag: "PlayerStart").transform.position = new Vector3(0, 0, 100 * i);
        }
        // The fall trigger sits at the scene root, not under either level.
        Add<CheckPoint_Respawn>("FallTrigger").gameObject.AddComponent<BoxCollider>();
        for (int i = 1; i <= 2; i++)
        {
            // Both checkpoints belong to the first level only, at z = 20 and z = 40.
            var checkPoint = Add<GetCheckPoint>("CheckPoint" + i, manager.Levels[0].LevelObject);
            checkPoint.gameObject.AddComponent<BoxCollider>();
            checkPoint.transform.position = new Vector3(0, 0, 20 * i);
        }
    }
}
