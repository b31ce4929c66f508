/*
 * Covers the stunt mode: the level select screen, starting a chosen level behind its instruction
 * panel, the timer, completion and unlocking, pause and navigation, and reviving at checkpoints
 * after a fall. Each test reaches a level through PlayLevel, which goes through the select screen,
 * so the GameManager has the level number before the stunt scene loads. Test-only state such as
 * Objectives is set directly, and triggers are fired with EngineHost.Trigger.
 */
using System.Linq;
using RGSK;
using UnityEngine;
using Xunit;

// Jobs S1-S3: stunt level select, stunt levels, checkpoints and revive.
public class StuntTests : Play
{
    static LevelManager Manager => LevelManager.Instance;
    static Game_Dialogues Dialogs => Manager.Game_Elements;
    /// <summary>
    /// The player car is the first child of PlayerMain, and it is the object that triggers and
    /// camera checks compare against.
    /// </summary>
    static GameObject Car => Manager.PlayerMain.transform.GetChild(0).gameObject;

    /// <summary>
    /// Goes through the select screen rather than loading the stunt scene directly, so the chosen
    /// level is set before the stunt scene starts.
    /// </summary>
    static void PlayLevel(int level)
    {
        Open(Scenes.StuntLevelSelect);
        Object.FindObjectOfType<LevelSelect>().PlayLevel(level);
        EngineHost.Run(0.25f);
    }

    [Fact]
    public void LevelSelectLocksButtonsPastTheOpenLevelAndPlaysOne()
    {
        Open(Scenes.StuntLevelSelect);
        var select = Object.FindObjectOfType<LevelSelect>();
        // With level 1 open, only the first button can be pressed, and the second shows its lock
        // image.
        Assert.Equal(new[] { true, false }, select.LevelButtons.Select(b => b.interactable));
        Assert.Equal(new[] { false, true }, select.LackImages.Select(l => l.activeSelf));

        // Raising the saved level to 2 unlocks the second button. Playing it records level 2 and a
        // session status of 1 in the GameManager.
        Preferences.Instance.Level = 2;
        Open(Scenes.StuntLevelSelect);
        Assert.True(Object.FindObjectOfType<LevelSelect>().LevelButtons[1].interactable);
        Object.FindObjectOfType<LevelSelect>().PlayLevel(2);
        EngineHost.Step();
        Assert.Equal("StuntLevel", Scene);
        Assert.Equal(2, GameManager.Instance.CurrentLevel);
        Assert.Equal(1, GameManager.Instance.SessionStatus);

        Open(Scenes.StuntLevelSelect);
        // Escape on the select screen leads back to the main menu.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void StuntLevelStartsOnTheChosenLevelBehindItsInstruction()
    {
        PlayLevel(2);
        Assert.Same(Car, Manager.rccCamera.GetComponent<RCC_Camera>().playerCar);
        // Level 2 uses the second entry of Levels, so the list is indexed by level minus one. Its
        // spawn point puts the car at z 100.
        Assert.Equal(100, Car.transform.position.z);
        Assert.False(Manager.Levels[0].LevelObject.activeSelf);
        Assert.True(Manager.Levels[1].LevelObject.activeSelf);
        Assert.Equal(1, Manager.Objectives);
        Assert.True(Dialogs.Instruction_Panel.activeSelf);
        Assert.Equal(Manager.Levels[1].Instruction, Dialogs.InstructionText.text);
        // The instruction panel stops time, and HideInstruction resumes time and unpauses audio.
        Assert.Equal(0, Time.timeScale);
        Manager.HideInstruction();
        Assert.False(Dialogs.Instruction_Panel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);

        // With no checkpoint passed, a revive after the fall returns the car to the level spawn
        // point at (0, 0, 100).
        Car.transform.position = new Vector3(0, -50, 150);
        EngineHost.Trigger(Find("FallTrigger"), Car);
        Manager.WatchVideoClicked();
        Assert.Equal(new Vector3(0, 0, 100), Car.transform.position);
    }

    [Fact]
    public void TimedLevelTurnsRedUnder15SecondsAndFailsAtZero()
    {
        PlayLevel(2);
        Manager.HideInstruction();
        Assert.True(Dialogs.Timer.activeSelf);
        // After 16 seconds the timer reads 00:13, which is below 15 and so shown in red. About 14
        // more seconds bring it to zero, which opens LevelFailed and sets the status to "Loose".
        EngineHost.Run(16);
        Assert.Equal("00:13", Dialogs.Timer_txt.text);
        Assert.Equal(Color.red, Dialogs.Timer_txt.color);
        Assert.False(Dialogs.LevelFailed.activeSelf);
        EngineHost.Run(14);
        Assert.True(Dialogs.LevelFailed.activeSelf);
        Assert.Equal("Loose", GameManager.Instance.GameStatus);

        // A retry starts a fresh timer, so the level fails again only after another 30 seconds.
        Manager.RetryLevel();
        EngineHost.Run(0.1f);
        Manager.HideInstruction();
        EngineHost.Run(30);
        Assert.True(Dialogs.LevelFailed.activeSelf);
    }

    [Fact]
    public void UntimedLevelHidesTheTimer()
    {
        PlayLevel(1);
        Manager.HideInstruction();
        EngineHost.Run(2);
        Assert.False(Dialogs.Timer.activeSelf);
    }

    [Fact]
    public void CompletingTheFurthestLevelPaysAndUnlocksTheNextButNotPastTheLast()
    {
        PlayLevel(1);
        // Setting Objectives to 0 makes OnLevelCheck count the level as done. The first clear pays
        // 500 currency, unlocks level 2 and shows an interstitial ad, which the base log records.
        Manager.Objectives = 0;
        Manager.OnLevelCheck();
        Assert.True(Dialogs.LevelComplete.activeSelf);
        Assert.Equal(500, PlayerData.GetCurrency());
        Assert.Equal(2, Preferences.Instance.Level);
        Assert.Contains("Ads: interstitial shown", Log);

        // Level 2 is the last one, so clearing it shows FinalComplete instead of LevelComplete and
        // leaves the saved level at 2.
        PlayLevel(2);
        Manager.Objectives = 0;
        Manager.OnLevelCheck();
        Assert.True(Dialogs.FinalComplete.activeSelf);
        Assert.False(Dialogs.LevelComplete.activeSelf);
        Assert.Equal(2, Preferences.Instance.Level);
    }

    [Fact]
    public void PauseResumeRetryNextMainMenuExitAndResetCar()
    {
        PlayLevel(1);
        Manager.HideInstruction();
        Manager.PauseGame();
        Assert.True(Time.timeScale < 0.001f && AudioListener.pause);
        Manager.ResumeGame();
        Assert.True(Time.timeScale == 1 && !AudioListener.pause);

        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.True(Dialogs.GameExit.activeSelf);

        // ResetCar keeps the yaw of 90 degrees and clears the 170-degree roll.
        Car.transform.rotation = Quaternion.Euler(0, 90, 170);
        Manager.ResetCar();
        Assert.Equal(new Vector3(0, 90, 0), new Vector3(0, Car.transform.rotation.eulerAngles.y, Car.transform.rotation.eulerAngles.z));

        var before = Manager;
        Manager.RetryLevel();
        EngineHost.Step();
        Assert.Equal("StuntLevel", Scene);
        Assert.NotSame(before, Manager);

        // From level 1, NextLevel sets the current level to 2 and returns to the main menu instead
        // of loading the next stunt level directly.
        Manager.NextLevel();
        EngineHost.Step();
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(2, GameManager.Instance.CurrentLevel);

        PlayLevel(2);
        Manager.MainMenu();
        EngineHost.Step();
        Assert.Equal("MainMenu", Scene);
        Assert.Equal("MainMenu", PlayerPrefs.GetString(GameConstant.sceneToLoad));
    }

    [Fact]
    public void FallingOpensTheRewardedDialogAndTheVideoRevivesAtTheCheckpoint()
    {
        PlayLevel(1);
        Manager.HideInstruction();
        var checkPoint = Find("StuntLevel1/CheckPoint1");
        // Passing the checkpoint first makes it the revive point. The fall then freezes the car as
        // kinematic and opens the rewarded dialog.
        EngineHost.Trigger(checkPoint, Car);
        EngineHost.Trigger(Find("FallTrigger"), Car);
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Manager.RewardedDialogue.activeSelf);

        Manager.WatchVideoClicked();
        Assert.Equal(checkPoint.transform.position, Car.transform.position);
        Assert.False(Manager.RewardedDialogue.activeSelf);
        // After the revive the car stays kinematic for a short moment and is released by 0.6
        // seconds.
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        EngineHost.Run(0.6f);
        Assert.False(Car.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void CheckpointRecordsTheRespawnPointOnlyOnce()
    {
        PlayLevel(1);
        EngineHost.Trigger(Find("StuntLevel1/CheckPoint1"), Car);
        EngineHost.Trigger(Find("StuntLevel1/CheckPoint2"), Car);
        // Entering CheckPoint1 again after CheckPoint2 does not take the respawn point back, so
        // CheckPoint2 stays recorded.
        EngineHost.Trigger(Find("StuntLevel1/CheckPoint1"), Car);
        Assert.Equal("CheckPoint2", CheckPoint_Respawn.gcp.Respawn_Pos.gameObject.name);
    }

    [Fact]
    public void SkippingTheVideoFailsTheLevel()
    {
        PlayLevel(1);
        EngineHost.Trigger(Find("FallTrigger"), Car);
        // Skipping the video closes the rewarded dialog and fails the level with no revive.
        Manager.WatchVideoSkiped();
        Assert.False(Manager.RewardedDialogue.activeSelf);
        Assert.True(Dialogs.LevelFailed.activeSelf);
    }
}
