// Stand-in for the Unity engine's scene management (not the engine itself): no scene files exist,
// so loading a scene is recorded in EngineHost.LoadedScenes and becomes the active scene's name.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            active = sceneName;
            EngineHost.LoadedScenes.Add(sceneName);
            EngineHost.Echo?.Invoke("scene loaded: " + sceneName);
        }
    }
}
