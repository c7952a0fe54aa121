/*
 * Shows three images in turn, four seconds each, then loads level 13.
 */
using System;
using UnityEngine;

[Serializable]
public class CutSceneScr : MonoBehaviour
{
	public Texture i1;
	public Texture i2;
	public Texture i3;
	private int n;
	
	public virtual void Start()
	{
		// ChangeImg first runs at 4 s and then every 4 s, so n reaches 3 at 12 s and OnGUI loads
		// level 13.
		InvokeRepeating("ChangeImg", 4, 4);
	}
	
	public virtual void ChangeImg()
	{
		n++;
	}
	
	public virtual void OnGUI()
	{
		if (n == 0)
		{
			// The image fills the screen minus 120-pixel side margins and 30-pixel top and bottom
			// margins.
			GUI.DrawTexture(new Rect(120, 30, Screen.width - 240, Screen.height - 60), i1);
		}
		if (n == 1)
		{
			GUI.DrawTexture(new Rect(120, 30, Screen.width - 240, Screen.height - 60), i2);
		}
		if (n == 2)
		{
			GUI.DrawTexture(new Rect(120, 30, Screen.width - 240, Screen.height - 60), i3);
		}
		if (n == 3)
		{
			Application.LoadLevel(13);
		}
	}
}
