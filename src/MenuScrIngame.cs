/*
 * Runs an in-game settings menu for resolution, antialiasing, vsync, lighting and volumes. Start
 * loads saved volumes and lighting, turns the current resolution and quality settings into cursor
 * indices, and sets the Music object's volumes. OnGUI draws only after Menu(true), and its arrow
 * buttons step each index with wraparound. Menu(false) hides the menu, then applies and saves
 * every choice.
 */
using UnityEngine;

public class MenuScrIngame : MonoBehaviour {
public GUIStyle gs4;
public Texture cur;
private Resolution[] reses;
private int resTotal;
private int resCurrent;
private float MusicVol = 1;
private float SFXVol = 1;
/// <summary>
/// Cursor indices: vsync 0 off, 1 on; antialiasing 0 to 3 for 0, 2, 4, 8 samples; lighting 0
/// simple, 1 complex.
/// </summary>
private int VScurPos;
private int AAcurPos;
private int LTcurPos;

private AudioSource msc;

public void Start(){
	// A volume that has never been saved keeps its default of 1.
	MusicVol = PlayerPrefs.GetFloat("MUSV", MusicVol);
	SFXVol = PlayerPrefs.GetFloat("SFXV", SFXVol);
	reses = Screen.resolutions;
	resTotal = reses.Length;
	
	// Finds the entry equal to the current resolution; without a match resCurrent stays 0.
	for(int a=0; a<resTotal; a++){
	if(reses[a].width == Screen.currentResolution.width)
	if(reses[a].height == Screen.currentResolution.height){
	resCurrent=a;
	break;
	}
	}
	
	// Any other vSyncCount, such as 2, leaves VScurPos at 0.
	if(QualitySettings.vSyncCount == 0)
	VScurPos=0;
	
	if(QualitySettings.vSyncCount == 1)
	VScurPos=1;
	
	if(QualitySettings.antiAliasing == 0)
	AAcurPos=0;
	
	if(QualitySettings.antiAliasing == 2)
	AAcurPos=1;
	
	if(QualitySettings.antiAliasing == 4)
	AAcurPos=2;
	
	if(QualitySettings.antiAliasing == 8)
	AAcurPos=3;
	
	// Unsaved lighting reads as 0, simple.
	LTcurPos = PlayerPrefs.GetInt("LTQUAL");
	
	// Needs a GameObject named Music with an AudioSource and a MusicScr.
	msc = GameObject.Find("Music").GetComponent<AudioSource>();
	msc.volume = MusicVol;
	msc.gameObject.GetComponent<MusicScr>().sv = SFXVol;
}

private bool show;

public void OnGUI () {

if(!show)
return;

	
	GUI.Label(new Rect(50,50,200,50),"RESOLUTION",gs4);
	// Stepping left from 0 wraps to the last resolution, e.g. 0 becomes 4 with five entries.
	if(GUI.Button(new Rect(300,50,100,50),"<",gs4)){
resCurrent--;
if(resCurrent <0)
resCurrent=resTotal-1;
}
	
	GUI.Label(new Rect(400,50,100,50),reses[resCurrent].width+"x"+reses[resCurrent].height,gs4);
if(GUI.Button(new Rect(500,50,100,50),">",gs4)){
resCurrent++;
if(resCurrent >resTotal-1)
resCurrent=0;
}


GUI.Label(new Rect(50,100,200,50),"ANTIALIASING",gs4);
if(GUI.Button(new Rect(300,100,100,50),"<",gs4)){
AAcurPos--;
if(AAcurPos <0)
AAcurPos=3;
}
	
	if(AAcurPos==0)
	GUI.Label(new Rect(400,100,100,50),"NO",gs4);
	
	if(AAcurPos==1)
	GUI.Label(new Rect(400,100,100,50),"2X",gs4);
	
	if(AAcurPos==2)
	GUI.Label(new Rect(400,100,100,50),"4X",gs4);
	
	if(AAcurPos==3)
	GUI.Label(new Rect(400,100,100,50),"8X",gs4);
	
if(GUI.Button(new Rect(500,100,100,50),">",gs4)){
AAcurPos++;
if(AAcurPos >3)
AAcurPos=0;
}

GUI.Label(new Rect(50,150,200,50),"VSYNC",gs4);
if(GUI.Button(new Rect(300,150,100,50),"<",gs4)){
VScurPos--;
if(VScurPos <0)
VScurPos=1;
}
	
	if(VScurPos==0)
	GUI.Label(new Rect(400,150,100,50),"OFF",gs4);
	
	if(VScurPos==1)
	GUI.Label(new Rect(400,150,100,50),"ON",gs4);
	
if(GUI.Button(new Rect(500,150,100,50),">",gs4)){
VScurPos++;
if(VScurPos >1)
VScurPos=0;
}


GUI.Label(new Rect(50,200,200,50),"LIGHTING",gs4);
if(GUI.Button(new Rect(300,200,100,50),"<",gs4)){
LTcurPos--;
if(LTcurPos <0)
LTcurPos=1;
}
	
	if(LTcurPos==0)
	GUI.Label(new Rect(400,200,100,50),"SIMPLE",gs4);
	
	if(LTcurPos==1)
	GUI.Label(new Rect(400,200,100,50),"COMPLEX",gs4);
	
if(GUI.Button(new Rect(500,200,100,50),">",gs4)){
LTcurPos++;
if(LTcurPos >1)
LTcurPos=0;
}




GUI.Label(new Rect(50,300,200,50),"MUSIC VOLUME",gs4);
if(GUI.Button(new Rect(300,300,100,50),"<",gs4)){
// Volumes move in 0.05 steps clamped to 0 to 1 and display as percentages, e.g. 0.35 shows 35;
// music applies at once.
MusicVol-=.05f;
if(MusicVol < 0) MusicVol = 0;
msc.volume = MusicVol;
}
GUI.Label(new Rect(400,300,100,50),Mathf.Round(MusicVol*100).ToString(),gs4);
if(GUI.Button(new Rect(500,300,100,50),">",gs4)){
MusicVol+=.05f;
if(MusicVol > 1) MusicVol = 1;
msc.volume = MusicVol;
}

GUI.Label(new Rect(50,350,200,50),"SFX VOLUME",gs4);
if(GUI.Button(new Rect(300,350,100,50),"<",gs4)){
// SFX volume reaches MusicScr only when Menu(false) runs.
SFXVol-=.05f;
if(SFXVol < 0) SFXVol = 0;
}
GUI.Label(new Rect(400,350,100,50),Mathf.Round(SFXVol*100).ToString(),gs4);
if(GUI.Button(new Rect(500,350,100,50),">",gs4)){
SFXVol+=.05f;
if(SFXVol > 1) SFXVol = 1;
}

	//CURSOR
	GUI.Label(new Rect(Input.mousePosition.x,Input.mousePosition.y-(Input.mousePosition.y-Screen.height/2)*2,32,32), cur);



}

public void Menu(bool p){ 
if(p)
show=true;
else{
show=false;

// Turns the antialiasing index back into a sample count.
if(AAcurPos==0)
QualitySettings.antiAliasing=0;

if(AAcurPos==1)
QualitySettings.antiAliasing=2;

if(AAcurPos==2)
QualitySettings.antiAliasing=4;

if(AAcurPos==3)
QualitySettings.antiAliasing=8;

QualitySettings.vSyncCount=VScurPos;

// Lighting 0 picks VertexLit on the main camera, 1 picks Forward.
if(LTcurPos<1)
Camera.main.renderingPath = RenderingPath.VertexLit;
else
Camera.main.renderingPath = RenderingPath.Forward;

PlayerPrefs.SetFloat("MUSV",MusicVol);
PlayerPrefs.SetFloat("SFXV",SFXVol);
// Saves the values as read back from QualitySettings after assignment.
PlayerPrefs.SetInt("AASAV",QualitySettings.antiAliasing);
PlayerPrefs.SetInt("VSSAV",QualitySettings.vSyncCount);
PlayerPrefs.SetInt("LTQUAL",LTcurPos);
PlayerPrefs.Save();

msc.gameObject.GetComponent<MusicScr>().sv = SFXVol;
// Always switches to fullscreen at the chosen resolution.
Screen.SetResolution(reses[resCurrent].width, reses[resCurrent].height, true);

}
}
}
