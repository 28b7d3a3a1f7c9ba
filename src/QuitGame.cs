using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitGame : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Frees the cursor first, as the editor keeps running when Quit is called.
            Cursor.lockState = CursorLockMode.None;
            Application.Quit();
        }
    }
}
