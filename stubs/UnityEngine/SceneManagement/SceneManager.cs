// Stand-in for Unity's SceneManager and Scene: not Unity itself. LoadScene replaces the scene at the
// end of the frame; the host builds it.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            EngineLoop.pendingScene = sceneName.Substring(sceneName.LastIndexOf('/') + 1);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = EngineLoop.sceneName };
        }
    }
}
