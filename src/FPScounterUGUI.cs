/*
 * Counts the frames in windows of about one second and shows the count in the Text.
 */
using UnityEngine;
using SolriVia;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class FPScounterUGUI : UGUIBehaviour
{
	private const int targetFPS = 30;
	
	private int frameCount = 0;
	private float t = 0;
	
	void Start()
	{
		text.text = string.Empty;
	}
	
	void Update()
	{
		frameCount++;
		t += Time.deltaTime;
		
		if (t >= 1)
		{
			// The colour runs from red to green against the 30 fps target: at 15 fps it is
			// halfway, and at 30 or more it is fully green.
			text.color = Color.Lerp(Color.red, Color.green, (frameCount / (float)targetFPS));
			
			text.text = frameCount.ToString();
			t = frameCount = 0;
		}
	}
}
