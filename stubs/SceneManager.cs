// The stand-in's scene manager: it logs and records the scene loaded, for the example.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static string activeScene;

    // Leaving a scene destroys its objects, and so ends their waiting coroutines.
    public static void LoadScene(string sceneName)
    {
        Debug.Log("Scene " + sceneName);
        activeScene = sceneName;
        Time.waiting.Clear();
    }
}
