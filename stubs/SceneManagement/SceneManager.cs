// Stand-in for Unity's SceneManager: LoadScene takes effect at the end of the frame: the current scene's objects go,
// and the active scene's name changes. The next scene's objects are built by the host.

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene activeScene;
        internal static string pendingScene;

        public static void LoadScene(string _sceneName)
        {
            pendingScene = _sceneName;
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        internal static void Loaded()
        {
            activeScene.name = pendingScene;
            pendingScene = null;
        }
    }
}
