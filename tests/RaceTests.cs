/*
 * Drives the race scene through the menu and Loading and checks what it sets up, its buttons, the
 * nitro and star counts, the in-race store, the countdown and the effect scripts. The base class
 * resets the engine and static state before each test, and the assembly runs tests one at a time,
 * so tests can share PlayerPrefs and static instances. Each test calls Race or Open first, then
 * moves time with EngineHost.Run, Step, Trigger or Touch. It reads results from scene singletons
 * and saved preferences.
 */
using System.Linq;
using RGSK;
using UnityEngine;
using Xunit;

// Jobs R1-R9: the race scene.
public class RaceTests : Play
{
    /// <summary>
    /// These properties look the object up again on every read, so after a scene reload they return
    /// the new instances rather than the destroyed ones.
    /// </summary>
    static Gameplay_Script_Handler Handler => Gameplay_Script_Handler.gsh;
    static Car_Controller Car => Object.FindObjectOfType<Car_Controller>();
    static InGameStoreManger InGameStore => Object.FindObjectOfType<InGameStoreManger>();
    static GameObject Counter => InGameStore.fakeCounter;

    [Fact]
    public void RaceSceneFollowsTheSavedEpisodeAndItsButtons()
    {
        // Episode 1 is saved before loading, and the scene is expected to pick the second level
        // parent, the second skybox and the rain filter from it.
        Race(1);
        var music = SoundManager_Script._instance.transform.GetChild(0).GetComponent<AudioSource>();
        Assert.Equal("GamePlay", Scene);
        Assert.False(music.isPlaying);
        Assert.Equal("Level2", Handler.totalLevels_Parent.name);
        Assert.True(Handler.totalLevels_Parent.activeSelf);
        Assert.False(Handler.levelPrefabs[1].activeSelf);
        Assert.Same(Handler.skyboxes[1], RenderSettings.skybox);
        Assert.True(Handler._playerCamera.GetComponent<CameraFilterPack_Atmosphere_Rain>().enabled);
        Assert.Same(Handler.totalLevels_Parent.GetComponent<LevelViewModel_Handler>(), Handler.returnCurrentLevelViewModel());
        EngineHost.Run(1);
        // Skybox rotation is tied to Time.time at a rate of 0.4, so after the extra second it must
        // equal the current time scaled by that factor.
        Assert.Equal(Time.time * .4f, RenderSettings.skybox.GetFloat("_Rotation"));

        // The old handler reference is kept so that reloading can be shown to create a fresh
        // handler instance.
        var before = Handler;
        before.restart_game_play();
        EngineHost.Step();
        Assert.Equal("GamePlay", Scene);
        Assert.NotSame(before, Handler);
        // In this test the next button leads back to the main menu with level selection open
        // rather than into another race.
        Handler.next_button_pressed();
        EngineHost.Run(0.1f);
        Assert.Equal("MainMenu", Scene);
        Assert.True(Menus_Script_Handler_Pelvedor.msh.level_selection.activeSelf);
        // Race is called again because the previous step left the main menu active.
        Race(0);
        Handler.home();
        EngineHost.Step();
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void RainOnlyOnEpisodeOne()
    {
        // Episode 0 is the counterpart of episode 1 above and leaves the rain filter disabled.
        Race(0);
        Assert.False(Handler._playerCamera.GetComponent<CameraFilterPack_Atmosphere_Rain>().enabled);
    }

    [Fact]
    public void RaceSetUpSavesTheRulesAndGivesCompleteOnTrigger()
    {
        Race(2);
        EngineHost.Run(1);
        // Episode 2 is expected to save these rule strings in PlayerPrefs, including the spelling
        // "Meduim", for the race kit to read.
        Assert.Equal("Meduim", PlayerPrefs.GetString("AiDifficulty"));
        Assert.Equal("Elimination", PlayerPrefs.GetString("RaceType"));
        Assert.Equal(30, RaceManager.instance.eliminationTime);
        Assert.All(GameObject.FindGameObjectsWithTag("Opponent"), o => Assert.True(o.GetComponent<Statistics>().completeOnTrigger));
        Assert.True(Car.GetComponent<Statistics>().completeOnTrigger);

        // The cameras are taken from the current level view model, and each is expected to stay on
        // for about a second before the next one takes over.
        var cameras = Handler.returnCurrentLevelViewModel().cinematicCamera;
        Handler.returnCurrentLevelViewModel().EnableCinematicCameras();
        Assert.True(cameras[0].activeSelf);
        EngineHost.Run(1);
        // After one second only the second camera is active, and one second later it is off too.
        Assert.Equal(new[] { false, true }, cameras.Select(c => c.activeSelf));
        EngineHost.Run(1);
        Assert.False(cameras[1].activeSelf);
    }

    [Fact]
    public void NitroAndStarBank()
    {
        Race(0);
        // The base constructor zeroes Totalnos, so the 3 comes from the first race granting
        // starting nitro. The on-screen counter must show the same value.
        Assert.Equal(3, GameConstant.ReturnTotalNos());
        Assert.Equal("3", RaceUI.instance.vehicleUI.Noscounter.text);
        Assert.Equal("MainMenu", PlayerPrefs.GetString(GameConstant.sceneToLoad));
        GameConstant.AddNos(2);
        Assert.Equal("5", RaceUI.instance.vehicleUI.Noscounter.text);
        GameConstant.AddStar(4);
        GameConstant.MinusStar(1);
        Assert.Equal(3, GameConstant.ReturnTotalStar());

        // With one bought nitro requested, the saved BuyNos count drops from 2 to 1. When it is
        // already 0, it stays at 0 and does not go negative.
        PlayerPrefs.SetInt("BuyNos", 2);
        GameConstant.DetectNosForOnevOne(1);
        Assert.Equal(1, PlayerPrefs.GetInt("BuyNos"));
        PlayerPrefs.SetInt("BuyNos", 0);
        GameConstant.DetectNosForOnevOne(1);
        Assert.Equal(0, PlayerPrefs.GetInt("BuyNos"));
    }

    [Fact]
    public void FirstRunNitroOnceAndSavedNitroNeverBelowZero()
    {
        Race(0);
        // Spending 5 of the 3 leaves the raw field at -2, while ReturnTotalNos reports 0. The
        // second race then shows the starting grant is not given again.
        GameConstant.MinusNos(5);
        Assert.Equal(-2, GameConstant.Totalnos);
        Assert.Equal(0, GameConstant.ReturnTotalNos());
        Race(0);
        Assert.Equal(0, GameConstant.ReturnTotalNos());
    }

    [Fact]
    public void EmptyTankRefillsFromRewardedNitro()
    {
        // Two rewarded nitros and a pick-up factor are saved before the race so that NosHandler
        // reads them when the scene starts.
        PlayerPrefs.SetInt(GameConstant.rewardedNos, 2);
        PlayerPrefs.SetFloat(GameConstant.nosPickUpFactor, 0.75f);
        Race(0);
        Assert.Equal("2", NosHandler._noshandler.rewardedNosCounter.text);
        Assert.Equal(0.75f, NosHandler._noshandler.pickUpFactor);
        EngineHost.Run(1);
        // An empty tank draws one rewarded nitro: capacity goes to 1, the saved count drops from 2
        // to 1, and the counter text follows. A later saved value of 5 shows the text keeps
        // tracking PlayerPrefs.
        Car.nitroCapacity = 0;
        EngineHost.Run(0.2f);
        Assert.Equal(1, Car.nitroCapacity);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstant.rewardedNos));
        Assert.Equal("1", NosHandler._noshandler.rewardedNosCounter.text);
        PlayerPrefs.SetInt(GameConstant.rewardedNos, 5);
        EngineHost.Run(0.2f);
        Assert.Equal("5", NosHandler._noshandler.rewardedNosCounter.text);
    }

    [Fact]
    public void NoRefillWithoutRewardedNitro()
    {
        Race(0);
        EngineHost.Run(1);
        // With nothing saved, the handler uses a pick-up factor of 0.6 and a tank limit of 1, and
        // an empty tank stays empty.
        Assert.Equal(0.6f, NosHandler._noshandler.pickUpFactor);
        Assert.Equal(1f, NosHandler._noshandler.tankLimit);
        Car.nitroCapacity = 0;
        EngineHost.Run(0.2f);
        Assert.Equal(0, Car.nitroCapacity);
    }

    [Fact]
    public void InRaceRewardedVideoFillsNitroAndStartsTheCountdown()
    {
        Race(0);
        EngineHost.Run(1);
        Car.nitroCapacity = 0;
        RaceUI.instance.watchVideoForNitroDialog.SetActive(true);
        // Time is stopped as the dialog would stop it. The rewarded ad then fills the tank, closes
        // the dialog and starts the countdown, which sets timeScale back to 1 after about 3
        // seconds.
        Time.timeScale = 0;
        InGameStore.showRewardedAd(1);
        Assert.Equal(1, Car.nitroCapacity);
        Assert.False(RaceUI.instance.watchVideoForNitroDialog.activeSelf);
        Assert.True(Counter.activeSelf);
        EngineHost.Run(3.1f);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void InRaceStoreOpensOnItsTabsAndClosesWithTheCountdown()
    {
        Race(0);
        var store = InGameStore.storeScript;
        InGameStore.openNostankStore();
        Assert.True(store.gameObject.activeSelf && store.inAppGroupNosTanks.activeSelf);
        InGameStore.DisAbleStore();
        Assert.False(store.gameObject.activeSelf);
        Assert.True(Counter.activeSelf);

        // OpenStore is expected to hide the dialog it is given and open the store on its nitro
        // group instead of the tank group.
        var dialog = RaceUI.instance.watchVideoForNitroDialog;
        dialog.SetActive(true);
        InGameStore.OpenStore(dialog);
        Assert.False(dialog.activeSelf);
        Assert.True(store.gameObject.activeSelf && store.inAppGroupNos.activeSelf);
    }

    [Fact]
    public void CountdownShowsEachChildWithItsSoundThenResumesTime()
    {
        Race(0);
        // The countdown advances even though timeScale is 0. It shows the first child with the
        // countdown sound, reaches the third child by 2.5 seconds, and only then restores time and
        // hides itself.
        Time.timeScale = 0;
        Counter.SetActive(true);
        var sound = SoundManager.instance.GetComponent<AudioSource>();
        Assert.True(Counter.transform.GetChild(0).gameObject.activeSelf);
        Assert.Same(SoundManager.instance.defaultSounds.countdownSound, sound.clip);
        Assert.True(sound.isPlaying);
        EngineHost.Run(2.5f);
        Assert.True(Counter.transform.GetChild(2).gameObject.activeSelf);
        Assert.False(Counter.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        EngineHost.Run(0.6f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Counter.activeSelf);
    }

    [Fact]
    public void ResultShowsRaceManagersStarsThenNearlyStopsTime()
    {
        Race(0);
        var dialog = Find("RaceUI/LevelCompleteDialog");
        dialog.SetActive(true);
        EngineHost.Run(3);
        // The race manager is expected to award two of the three stars here. Once they are shown,
        // timeScale is brought close to zero but not exactly to zero.
        Assert.Equal(new[] { true, true, false }, dialog.GetComponent<OnCompleteStars>().stars.Select(s => s.activeSelf));
        Assert.True(Time.timeScale < 0.001f);
    }

    [Fact]
    public void NotificationsAndUiSoundsShowForARankWorseThanOne()
    {
        Race(0);
        var notifications = Object.FindObjectOfType<PlayAnimationSounds>();
        var effects = SoundManager_Script._instance.transform.GetChild(2).GetComponent<AudioSource>();
        notifications.PlayAnimationSoundEffect();
        Assert.Same(SoundManager_Script._instance.textComingIn, effects.clip);
        notifications.PlayButtonAnimationSoundEffect();
        Assert.Same(SoundManager_Script._instance.buttonClick, effects.clip);

        EngineHost.Run(1);
        // A rank of 1 shows no nitro notification. A rank of 2 shows either the nitro notification
        // or the tank notification, so the test accepts either one.
        Car.GetComponent<Statistics>().rank = 1;
        notifications.ShowNotificaiton();
        Assert.False(notifications.nosNotificaiton.activeSelf);
        Car.GetComponent<Statistics>().rank = 2;
        notifications.ShowNotificaiton();
        Assert.True(notifications.nosNotificaiton.activeSelf || notifications.nosTankNotificaiton.activeSelf);
    }

    [Fact]
    public void SpectatorCameraFacesThePlayer()
    {
        Race(0);
        var camera = Object.FindObjectOfType<LookAtTarget>().transform;
        // The car is moved and one step is run, and the spectator camera's yaw must then be 90
        // degrees within three decimal places.
        Car.transform.position = new Vector3(10, 0, -10);
        EngineHost.Step();
        Assert.Equal(90, camera.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void GyroCameraTurnsWithAOneFingerDrag()
    {
        Race(0);
        var gyro = Object.FindObjectOfType<GyroController>().transform;
        // A 100-pixel one-finger drag turns the gyro object to a yaw of 340 degrees. Two more
        // drags sent before a single step leave it at 340.
        EngineHost.Touch(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(100, 0) });
        EngineHost.Step();
        Assert.Equal(340, gyro.localRotation.eulerAngles.y, 3);
        EngineHost.Touch(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(100, 0) });
        EngineHost.Touch(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(100, 0) });
        EngineHost.Step();
        Assert.Equal(340, gyro.localRotation.eulerAngles.y, 3);
    }

    [Fact]
    public void TrailScrollsItsMaterialWhileEnabled()
    {
        Race(0);
        var trail = Object.FindObjectOfType<ManipluateMaterialOffset>();
        trail.EnableTrailEffect();
        EngineHost.Step();
        Assert.True(trail.meshRend.enabled);
        Assert.Equal(Time.time * 0.5f, trail.rend.material.GetTextureOffset("_MainTex").x);
        // EnableTrailEffect toggles the renderer, so a second call turns it off. While it is on,
        // the texture offset scrolls at 0.5 times Time.time.
        trail.EnableTrailEffect();
        Assert.False(trail.meshRend.enabled);
    }

    [Fact]
    public void SlowMotionZoneMakesACarHeavyThenRestoresIt()
    {
        Race(0);
        var car = GameObject.FindGameObjectWithTag("Opponent");
        // Entering the slow-motion trigger sets the car speed to 40, raises its mass to at least
        // 15000 and its drag to 1. About 4 seconds later the mass returns to 1350 and the drag to
        // 0.01.
        EngineHost.Trigger(Object.FindObjectOfType<SoloMoEffect>().gameObject, car);
        Assert.Equal(40, car.GetComponent<RCC_CarControllerV3>().speed);
        Assert.True(car.GetComponent<Rigidbody>().mass >= 15000);
        Assert.Equal(1, car.GetComponent<Rigidbody>().drag);
        EngineHost.Run(4.1f);
        Assert.Equal(1350, car.GetComponent<Rigidbody>().mass);
        Assert.Equal(0.01f, car.GetComponent<Rigidbody>().drag);
    }
}
