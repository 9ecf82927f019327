using UnityEngine;

public class OnlyShowOnWebGL : MonoBehaviour {
    private void Start()
    {
        this.gameObject.SetActive(false);
    }
}
