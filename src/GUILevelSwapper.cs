/*
 * Pages a fixed set of child LevelSelectButtons through the levels twenty at a time. Awake
 * collects the buttons and computes the page count. The up and down handlers shift every button's
 * levelIndex by 20, show or hide each button by range, then set which page arrows are visible from
 * currentPage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GUILevelSwapper : MonoBehaviour
{
    List<LevelSelectButton> buttons = new List<LevelSelectButton>();
    int currentPage = 1;
    int pages;

    public GameObject incrementUpButton;
    public GameObject incrementDownButton;

    private void Awake()
    {
        // The view starts on page 1, so there is no previous page to go to.
        incrementDownButton.SetActive(false);
        // Two scenes are excluded from paging. For example, 45 scenes gives ceil(43 / 20) = 3
        // pages.
        pages = Mathf.CeilToInt((SceneManager.sceneCountInBuildSettings - 2f) / 20f);

        LevelSelectButton[] buts = GetComponentsInChildren<LevelSelectButton>();
        foreach(LevelSelectButton but in buts)
        {
            buttons.Add(but);
        }
    }

    public void IncrementUpLevels()
    {
        foreach(LevelSelectButton but in buttons)
        {
            but.levelIndex += 20;

            // Only indices below sceneCountInBuildSettings - 1 stay visible, and those are
            // refreshed through Init.
            if(but.levelIndex < SceneManager.sceneCountInBuildSettings -1  )
            {
                but.gameObject.SetActive(true);
                but.Init();
            }
            else
            {
                but.gameObject.SetActive(false);
            }
        }
        currentPage += 1;
        PageChangeButtonLogic();
    }
    public void IncrementDownLevels()
    {
        foreach (LevelSelectButton but in buttons)
        {
            but.levelIndex -= 20;

            // Indices pushed below zero hide their button instead.
            if (but.levelIndex >= 0)
            {
                but.gameObject.SetActive(true);
                but.Init();
            }
            else
            {
                but.gameObject.SetActive(false);
            }
        }
        currentPage -= 1;
        PageChangeButtonLogic();
    }

    void PageChangeButtonLogic()
    {
        if (currentPage == 1)
        {
            incrementDownButton.SetActive(false);
        }
        else
        {
            incrementDownButton.SetActive(true);
        }

        // On the last page the forward arrow is hidden.
        if (currentPage == pages)
        {
            incrementUpButton.SetActive(false);
        }
        else
        {
            incrementUpButton.SetActive(true);
        }
    }
}
