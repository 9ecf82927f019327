/*
 * Opens and closes an options menu through an Animator bool, with Escape toggling it and the menu
 * closing itself three seconds after opening unless KeepOpen restarts the timer.
 */
using UnityEngine;

public class OptionsMenuHandler : MonoBehaviour {

    public Animator anim;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (anim.GetBool("MenuOpen"))
            {
                CloseMenu();
            }
            else
            {
                OpenMenu();
            }
        }
    }

    public void OpenMenu()
    {
        // Clearing the pending close first leaves at most one scheduled at a time.
        CancelInvoke("CloseMenu");
        if (anim.GetBool("MenuOpen"))
        {
            anim.SetBool("MenuOpen", false);
        }
        else
        {
            anim.SetBool("MenuOpen", true);
        }
        Invoke("CloseMenu", 3f);
    }

    public void KeepOpen()
    {
        CancelInvoke("CloseMenu");
        Invoke("CloseMenu", 3f);
    }

    private void CloseMenu()
    {
        anim.SetBool("MenuOpen", false);
    }
}
