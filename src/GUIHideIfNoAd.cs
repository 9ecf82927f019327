using UnityEngine;

public class GUIHideIfNoAd : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Hidden objects stay off; this does not re-check if showAd changes.
        this.gameObject.SetActive(GameManager.instance.showAd);
    }
}
