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
        // Kill ends the process when Quit has no effect, including in the Editor itself.
        System.Diagnostics.Process.GetCurrentProcess().Kill();      // Kill the current process
    }
}
