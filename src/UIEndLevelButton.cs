/*
 * Animates a level-complete button growing in from zero scale with heart bursts, and swaps to the
 * win screen when pressed.
 */
using UnityEngine;
using System.Collections;
using SolriVia;

public class UIEndLevelButton : MonoBehaviour
{
    public GameObject winScreen;
    void Awake()
    {
        StartCoroutine(GrowWellDone());
    }

    void Start()
    {        
        
        SparklerManager.Emit("HeartBurst", new Vector3(0, 5, -2));
    }

    IEnumerator GrowWellDone()
    {
        transform.localScale = Vector3.zero;
        while (transform.localScale.x < 1)
        {
            // Scale moves toward 1 at 2 units per second, so the grow takes about half a second
            // before the second burst.
            transform.localScale = Vector3.one * Mathf.MoveTowards(transform.localScale.x, 1, Time.deltaTime * 2f);
            yield return null;
        }
        
        SparklerManager.Emit("HeartBurst", new Vector3(-1, 4.8f, -2));
    }

    public void ProgressScreen()
    {
        
        this.gameObject.SetActive(false);
        winScreen.SetActive(true);
    }
}
