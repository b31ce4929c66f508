/*
 * Plays one scripted session with no screen. It registers the scene builders and sends every
 * logged message to the console. It then alternates calls to the handlers that the scenes' buttons
 * call with EngineHost steps, printing a checkpoint after each stage. Register runs before the
 * first LoadScene because the scene indices point into the list it fills. The checkpoints read
 * what the game left in PlayerPrefs, singletons and scene objects.
 */
using System;
using RGSK;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity's part: loads scene 0 and plays a short session, clicking the handlers that the scenes'
/// buttons call and stepping frames, and prints the game's log as it goes.
/// </summary>
public static class Program
{
    static void Say(string line)
    {
        // Each checkpoint names the active scene, so a stage that ends in the wrong scene shows at
        // once.
        Console.WriteLine("== " + line + " (scene " + SceneManager.GetActiveScene().name + ")");
    }

    public static void Main()
    {
        Scenes.Register();
        Application.logMessageReceived += (message, stackTrace, type) => Console.WriteLine(message);

        SceneManager.LoadScene(Scenes.Splash);
        EngineHost.Step();
        Say("splash");
        EngineHost.Run(1);
        Say("menu open");

        var menu = Menus_Script_Handler_Pelvedor.msh;
        menu.playButton();
        menu.ShowWatchVideoToGetNitro(true);
        menu.WatchVideoYes();
        EngineHost.Run(4);
        Say("race started with " + PlayerPrefs.GetInt(GameConstant.rewardedNos) + " rewarded nitro");

        EngineHost.Run(2);
        RaceUI.instance.watchVideoForNitroDialog.SetActive(true);
        // Time scale is zeroed before the rewarded-ad call, so the scale printed at the next
        // checkpoint shows whether the game set it back.
        Time.timeScale = 0;
        UnityEngine.Object.FindObjectOfType<InGameStoreManger>().showRewardedAd(1);
        EngineHost.Run(4);
        Say("countdown over, time scale " + Time.timeScale);

        // Nitro runs from 0 (empty) to 1 (full); emptying it here sets up the refill that the next
        // checkpoint reports.
        UnityEngine.Object.FindObjectOfType<Car_Controller>().nitroCapacity = 0;
        EngineHost.Run(0.5f);
        Say("nitro refilled, " + NosHandler._noshandler.rewardedNosCounter.text + " rewarded nitro left");

        Gameplay_Script_Handler.gsh.next_button_pressed();
        EngineHost.Run(1);
        Say("back in the menu, level selection shown: " + Menus_Script_Handler_Pelvedor.msh.level_selection.activeSelf);

        Menus_Script_Handler_Pelvedor.msh.Episode2(1);
        EngineHost.Run(3);
        // The saved episode is a zero-based index, so it is printed plus one.
        Say("race of episode " + (PlayerPrefs.GetInt(GameConstant.selectedEpisode) + 1));

        Gameplay_Script_Handler.gsh.home();
        EngineHost.Run(1);
        Say("home");

        SceneManager.LoadScene(Scenes.StuntLevelSelect);
        EngineHost.Run(1);
        var select = UnityEngine.Object.FindObjectOfType<LevelSelect>();
        Say("stunt level select, level 2 open: " + select.LevelButtons[1].interactable);
        select.PlayLevel(1);
        EngineHost.Run(1);
        Say("stunt level " + GameManager.Instance.CurrentLevel + ", instruction shown, time scale " + Time.timeScale);

        var level = LevelManager.Instance;
        level.HideInstruction();
        EngineHost.Run(2);
        level.Objectives = 0;
        level.OnLevelCheck();
        Say("level complete dialog shown: " + level.Game_Elements.LevelComplete.activeSelf + ", stunt level " + Preferences.Instance.Level + " open");

        level.NextLevel();
        EngineHost.Run(1);
        Say("session over");
    }
}
