using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from EngineHost.Reset() with the example's build list and keeps the log.</summary>
public abstract class Play
{
    protected readonly List<string> Log = new List<string>();

    protected Play()
    {
        EngineHost.Reset();
        typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GameConstant.Totalnos = GameConstant.TotalStars = 0;
        Scenes.Register();
        Application.logMessageReceived += (message, stackTrace, type) => Log.Add(message);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Open(int scene, float seconds = 0.25f)
    {
        SceneManager.LoadScene(scene);
        EngineHost.Run(seconds);
    }

    /// <summary>From the menu to the race of the given episode, through Loading, as the game goes.</summary>
    protected static void Race(int episode)
    {
        Open(Scenes.MainMenu);
        PlayerPrefs.SetInt(GameConstant.selectedEpisode, episode);
        Menus_Script_Handler_Pelvedor.msh.LoadGamePlayScene();
        EngineHost.Run(0.5f);
    }

    /// <summary>A scene object by its path of names, inactive ones too, e.g. "Canvas/InAppStore".</summary>
    protected static GameObject Find(string path)
    {
        var names = path.Split('/');
        var t = Object.FindObjectsOfType<Transform>().First(x => x.parent == null && x.gameObject.name == names[0]);
        foreach (var name in names.Skip(1))
            t = Enumerable.Range(0, t.childCount).Select(t.GetChild).First(c => c.gameObject.name == name);
        return t.gameObject;
    }

    protected static T Get<T>(string path) => Find(path).GetComponent<T>();
}
