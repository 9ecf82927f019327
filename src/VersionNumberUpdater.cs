/*
 * Sets this object's Text to the application's version string at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionNumberUpdater : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
        GetComponent<Text>().text = "Version " + Application.version;
    }
}
