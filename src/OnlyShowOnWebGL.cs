/*
 * Deactivates its GameObject at start on every platform except a WebGL build.
 */
using UnityEngine;

public class OnlyShowOnWebGL : MonoBehaviour {
    private void Start()
    {
        if (Application.platform != RuntimePlatform.WebGLPlayer) this.gameObject.SetActive(false);
    }
}
