// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager (engine): loads at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineHost.pendingScene = sceneBuildIndex;
        }
    }
}
