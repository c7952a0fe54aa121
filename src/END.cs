/*
 * Ending screen that adds one more line of text every three seconds, each below the previous ones,
 * and quits the application on any key once every line and the prompt are shown.
 */
using System;
using UnityEngine;

[Serializable]
public class END : MonoBehaviour
{
	public GUIStyle gs;
	private int n;
	
	public virtual void Start()
	{
		// n becomes 1 after one second and grows every 3 s after that, so nothing shows during the
		// first second and the prompt appears at 13 s.
		InvokeRepeating("NextLine", 1, 3);
	}
	
	public virtual void NextLine()
	{
		n++;
	}
	
	public virtual void OnGUI()
	{
		// Each branch redraws all earlier lines too, because OnGUI output lasts only for the
		// current call; lines sit 60 pixels apart.
		if (n == 1)
		{
			GUI.Label(new Rect(0, 20, Screen.width, Screen.height), "All gold was stolen", gs);
		}
		if (n == 2)
		{
			GUI.Label(new Rect(0, 20, Screen.width, Screen.height), "All gold was stolen", gs);
			GUI.Label(new Rect(0, 80, Screen.width, Screen.height), "Lerpikons are dead", gs);
		}
		if (n == 3)
		{
			GUI.Label(new Rect(0, 20, Screen.width, Screen.height), "All gold was stolen", gs);
			GUI.Label(new Rect(0, 80, Screen.width, Screen.height), "Lerpikons are dead", gs);
			GUI.Label(new Rect(0, 140, Screen.width, Screen.height), "You are fucking rich now!", gs);
		}
		if (n == 4)
		{
			GUI.Label(new Rect(0, 20, Screen.width, Screen.height), "All gold was stolen", gs);
			GUI.Label(new Rect(0, 80, Screen.width, Screen.height), "Lerpikons are dead", gs);
			GUI.Label(new Rect(0, 140, Screen.width, Screen.height), "You are fucking rich now!", gs);
			GUI.Label(new Rect(0, 200, Screen.width, Screen.height), "Happy end", gs);
		}
		// n keeps rising with no cap, so this branch covers every later tick, and keys are checked
		// only from here on.
		if (n > 4)
		{
			GUI.Label(new Rect(0, 20, Screen.width, Screen.height), "All gold was stolen", gs);
			GUI.Label(new Rect(0, 80, Screen.width, Screen.height), "Lerpikons are dead", gs);
			GUI.Label(new Rect(0, 140, Screen.width, Screen.height), "You are fucking rich now!", gs);
			GUI.Label(new Rect(0, 200, Screen.width, Screen.height), "Happy end", gs);
			GUI.Label(new Rect(0, 260, Screen.width, Screen.height), "Press any key", gs);
			if (Input.anyKey)
			{
				Application.Quit();
			}
		}
	}
}
