using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectButton : MonoBehaviour
{
    public int levelIndex;                              //Build index of the level, moved by GUILevelSwapper a page at a time

    void Start()
    {
        Init();
        // Init is public so the label can be redrawn after levelIndex changes.
        GetComponent<Button>().onClick.AddListener(LoadLevel);
    }

    public void Init()
    {
        GetComponentInChildren<Text>().text = levelIndex.ToString();
    }

    void LoadLevel()
    {
        // A build index: 0 would load the main menu.
        SceneManager.LoadScene(levelIndex);
    }
}
