/*
 * Button handlers for a quit prompt: quit the application or hide the prompt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitGameWindow : MonoBehaviour {

    public void Quit()
    {
        Application.Quit();
    }

    public void GoBack()
    {
        this.gameObject.SetActive(false);
    }
}
