/*
 * On start, sets the reference resolution of a CanvasScaler on this object to 2880x1620, if one is
 * present.
 */
using UnityEngine;

public class CanvasScaleChanger : MonoBehaviour {
    UnityEngine.UI.CanvasScaler cScaler;

    // Use this for initialization
    void Start () {
        cScaler = GetComponent<UnityEngine.UI.CanvasScaler>();
        if(cScaler!=null) cScaler.referenceResolution = new Vector2(2880, 1620);
        
    }
}
