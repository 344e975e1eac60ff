// Stands in for UnityEngine.SceneManagement.SceneManager: the scene is replaced at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (Runtime.HasScene(sceneName)) Runtime.s_pendingScene = sceneName;
        }
    }
}
