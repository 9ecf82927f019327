/*
 * Flips a window's active state from a UI callback, based on activeInHierarchy.
 */
using UnityEngine;

public class ToggleBetweenWindows : MonoBehaviour {

    public GameObject windowToToggle;

    public void toggle()
    {
        windowToToggle.SetActive(!windowToToggle.activeInHierarchy);
    }
}
