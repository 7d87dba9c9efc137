using UnityEngine;

public class UIManager : MonoBehaviour
{

    // On "RETRY" button click
    public void RetryLevel1()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Level1");
    }

    // On "QUIT" button click
    public void QuitGame()
    {
        Application.Quit();                         // Quit doesn't work in Editor mode
#if UNITY_EDITOR
        UnityEditor.EditorApplication.isPlaying = false;
#endif
    }
}
