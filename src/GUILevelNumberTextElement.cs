using UnityEngine;
using UnityEngine.SceneManagement;

public class GUILevelNumberTextElement : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The label shows the build index, so level 1 is build index 1.
        this.GetComponent<UnityEngine.UI.Text>().text = "Level " + SceneManager.GetActiveScene().buildIndex.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
