/*
 * Loads the first scene in the build settings, at index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GUIGoToMainMenu : MonoBehaviour
{
    public void GoToMainMenu()
    {
        SceneManager.LoadScene(0);
    }
}
