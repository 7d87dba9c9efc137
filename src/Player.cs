using UnityEngine;

public class Player : MonoBehaviour
{

    // When the player collides with the win goal
    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.tag);
        if (other.CompareTag("Target"))
        {
            // Any trigger tagged Target ends the level.
            UnityEngine.SceneManagement.SceneManager.LoadScene("WinScene");
            // Unlocks the cursor so the win scene can be used.
            Cursor.lockState = CursorLockMode.None;
        }
    }
}
