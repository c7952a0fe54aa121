/*
 * Keeps this object across scene loads; sv receives the SFX volume from the settings menu.
 */
using UnityEngine;

public class MusicScr : MonoBehaviour {


public float sv;
public void Start(){
	DontDestroyOnLoad(gameObject);
}

	
}
