/*
 * Loads the scene named menuName when the Detatch button is released.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ReturnToMenu : MonoBehaviour
{
    public string menuName = "MainMenu";

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonUp("Detatch"))
        {
            SceneManager.LoadScene(menuName);
        }
    }
}
