/*
 * Shows how many bulbs are lit out of all bulbs on a UI Text, recounting from GameManager's list
 * every frame, and pops the text larger whenever the count goes up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BulbCounterUI : MonoBehaviour {

    private Text text;
    private int oldScore = 0;

	void Start () 
	{
        text = GetComponent<Text>();
	}

    IEnumerator PopText()
    {
        // Shrinks from 1.5 at 2 units per second, so the pop lasts roughly a quarter second.
        float scale = 1.5f;
        transform.localScale = Vector3.one * scale;
        while (scale > 1f)
        {
            scale -= 2 * Time.deltaTime;
            transform.localScale = Vector3.one * scale ;
            yield return null;
        }
    }
	
	
	void Update ()
    {
        int current = 0;
        foreach (Bulb b in GameManager.instance.bulbs)
        {
            if (b.active)
                current++;                
        }
        if(oldScore < current)
        {
            // Stopping first restarts a pop that is already in progress.
            StopAllCoroutines();
            StartCoroutine(PopText());
        }

        oldScore = current;
        text.text = current + "/" + GameManager.instance.bulbs.Count;
    }
}
