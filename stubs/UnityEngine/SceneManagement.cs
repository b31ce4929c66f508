// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): scenes come from
// EngineHost.BuildList and load at the end of a frame. Not Unity's code.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => EngineHost.Load(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => EngineHost.Load(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.Load(EngineHost.BuildList.FindIndex(s => s.name == sceneName));

        public static Scene GetActiveScene() => new Scene
        {
            buildIndex = EngineHost.activeScene,
            name = EngineHost.activeScene < 0 ? null : EngineHost.BuildList[EngineHost.activeScene].name
        };
    }
}
