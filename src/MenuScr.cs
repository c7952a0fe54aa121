/*
 * Draws the main menu with immediate-mode GUI, where opts picks the page shown on each OnGUI call.
 * Awake fills in missing PlayerPrefs defaults and applies the stored antialiasing and vsync. Start
 * maps the current settings onto the option cursors and sets the Music object's volume and its sv
 * field. The options page edits these cursors. OK applies them to QualitySettings and the screen,
 * saves them, and passes the SFX volume on. Level select runs from 1 to the LEVCUR value saved by
 * the player script.
 */
using UnityEngine;

public class MenuScr : MonoBehaviour {
	
	public Texture logo;
	public GUIStyle gs;
	public GUIStyle gs2;
	public string cc;
	public GUIStyle gs3;
	/// <summary>
	/// Page selector: 0 is the main page, 1 is options, 2 is level select.
	/// </summary>
	int opts;
	public GUIStyle gs4;
	public Texture cur;
	Resolution [] reses;
	int resTotal;
	int resCurrent;
	float MusicVol=1;
	float SFXVol=1;
	int curLev=1;
	int levsTotal=6;
	int VScurPos;
	int AAcurPos;
	int LTcurPos;
	
	AudioSource msc;
	
	public virtual void Awake (){
		Screen.showCursor=false;
		if (!PlayerPrefs.HasKey("MUSV")) PlayerPrefs.SetFloat("MUSV",0.3f);
		if (!PlayerPrefs.HasKey("SFXV")) PlayerPrefs.SetFloat("SFXV",0.9f);
		if (!PlayerPrefs.HasKey("AASAV")) PlayerPrefs.SetInt("AASAV",2);
		if (!PlayerPrefs.HasKey("VSSAV")) PlayerPrefs.SetInt("VSSAV",1);
		if (!PlayerPrefs.HasKey("LTQUAL")) PlayerPrefs.SetInt("LTQUAL",1);
		if (!PlayerPrefs.HasKey("LEVCUR")) PlayerPrefs.SetInt("LEVCUR",1);
		PlayerPrefs.Save();
		curLev=PlayerPrefs.GetInt("LEVCUR");
		// The highest selectable level is the highest reached, which is 1 on first run.
		levsTotal=curLev;
		MusicVol=PlayerPrefs.GetFloat("MUSV");
		SFXVol=PlayerPrefs.GetFloat("SFXV");
		QualitySettings.antiAliasing=PlayerPrefs.GetInt("AASAV");
		QualitySettings.vSyncCount=PlayerPrefs.GetInt("VSSAV");
	}
	
	public virtual void Start (){
		reses=Screen.resolutions;
		resTotal=reses.Length;
		// Finds the index of the current desktop resolution in the list. If none matches,
		// resCurrent stays 0.
		for (var a=0;a<resTotal;a++) if (reses[a].width==Screen.currentResolution.width) if (reses[a].height==Screen.currentResolution.height) {
			resCurrent=a;
			break;
		}
		// A vSync or antialiasing value outside these cases leaves its cursor at 0.
		if (QualitySettings.vSyncCount==0) VScurPos=0;
		if (QualitySettings.vSyncCount==1) VScurPos=1;
		if (QualitySettings.antiAliasing==0) AAcurPos=0;
		if (QualitySettings.antiAliasing==2) AAcurPos=1;
		if (QualitySettings.antiAliasing==4) AAcurPos=2;
		if (QualitySettings.antiAliasing==8) AAcurPos=3;
		LTcurPos=PlayerPrefs.GetInt("LTQUAL");
		msc=GameObject.Find("Music").GetComponent<AudioSource>();
		msc.volume=MusicVol;
		// sv carries the SFX volume that the player script applies to its spawned sounds.
		msc.gameObject.GetComponent<MusicScr>().sv=SFXVol;
	}
	
	
	public virtual void OnGUI (){
		if (opts==0){
			GUI.Label(new Rect(0,0,Screen.width,Screen.height),cc,gs2);
			GUI.Label(new Rect(Screen.width/2-logo.width/2,0,logo.width,logo.height),logo);
			if (GUI.Button(new Rect(Screen.width*0.6f-100,Screen.height*0.5f,200,60),"PLAY",gs)) opts=2;
			if (GUI.Button(new Rect(Screen.width*0.6f-100,Screen.height*0.65f,200,60),"OPTIONS",gs)) opts=1;
			if (GUI.Button(new Rect(Screen.width*0.6f-100,Screen.height*0.8f,200,60),"EXIT",gs)) Application.Quit();
			if (GUI.Button(new Rect(Screen.width-120,Screen.height-100,100,100),"More\nGames",gs3)) Application.OpenURL("http://www.desura.com/games/glow-ball-the-billiard-puzzle-game");
		}
		if (opts==1){
			GUI.Label(new Rect(50,50,200,50),"RESOLUTION",gs4);
			if (GUI.Button(new Rect(300,50,100,50),"<",gs4)){
				// Cursors wrap, so stepping below 0 goes to the last resolution and past the end
				// goes back to 0.
				resCurrent--;
				if (resCurrent<0) resCurrent=resTotal-1;
			}
			GUI.Label(new Rect(400,50,100,50),reses[resCurrent].width.ToString()+"x"+reses[resCurrent].height,gs4);
			if (GUI.Button(new Rect(500,50,100,50),">",gs4)){
				resCurrent++;
				if (resCurrent>resTotal-1) resCurrent=0;
			}
			
			GUI.Label(new Rect(50,100,200,50),"ANTIALIASING",gs4);
			if (GUI.Button(new Rect(300,100,100,50),"<",gs4)){
				AAcurPos--;
				// Index 0 to 3 maps to 0, 2, 4 or 8 samples when OK is pressed.
				if (AAcurPos<0) AAcurPos=3;
			}
			if (AAcurPos==0) GUI.Label(new Rect(400,100,100,50),"NO",gs4);
			if (AAcurPos==1) GUI.Label(new Rect(400,100,100,50),"2X",gs4);
			if (AAcurPos==2) GUI.Label(new Rect(400,100,100,50),"4X",gs4);
			if (AAcurPos==3) GUI.Label(new Rect(400,100,100,50),"8X",gs4);
			if (GUI.Button(new Rect(500,100,100,50),">",gs4)){
				AAcurPos++;
				if (AAcurPos>3) AAcurPos=0;
			}
			
			GUI.Label(new Rect(50,150,200,50),"VSYNC",gs4);
			if (GUI.Button(new Rect(300,150,100,50),"<",gs4)){
				VScurPos--;
				if (VScurPos<0) VScurPos=1;
			}
			if (VScurPos==0) GUI.Label(new Rect(400,150,100,50),"OFF",gs4);
			if (VScurPos==1) GUI.Label(new Rect(400,150,100,50),"ON",gs4);
			if (GUI.Button(new Rect(500,150,100,50),">",gs4)){
				VScurPos++;
				if (VScurPos>1) VScurPos=0;
			}
			
			GUI.Label(new Rect(50,200,200,50),"LIGHTING",gs4);
			if (GUI.Button(new Rect(300,200,100,50),"<",gs4)){
				LTcurPos--;
				if (LTcurPos<0) LTcurPos=1;
			}
			if (LTcurPos==0) GUI.Label(new Rect(400,200,100,50),"SIMPLE",gs4);
			if (LTcurPos==1) GUI.Label(new Rect(400,200,100,50),"COMPLEX",gs4);
			if (GUI.Button(new Rect(500,200,100,50),">",gs4)){
				LTcurPos++;
				if (LTcurPos>1) LTcurPos=0;
			}
			
			GUI.Label(new Rect(50,300,200,50),"MUSIC VOLUME",gs4);
			if (GUI.Button(new Rect(300,300,100,50),"<",gs4)){
				// Music volume steps by 0.05 within 0 to 1 and is applied immediately so it can be
				// heard. It is shown as a percent, for example 0.3 shows 30.
				MusicVol-=0.05f;
				if (MusicVol<0) MusicVol=0;
				msc.volume=MusicVol;
			}
			GUI.Label(new Rect(400,300,100,50),Mathf.Round(MusicVol*100).ToString(),gs4);
			if (GUI.Button(new Rect(500,300,100,50),">",gs4)){
				MusicVol+=0.05f;
				if (MusicVol>1) MusicVol=1;
				msc.volume=MusicVol;
			}
			
			GUI.Label(new Rect(50,350,200,50),"SFX VOLUME",gs4);
			if (GUI.Button(new Rect(300,350,100,50),"<",gs4)){
				// Unlike music, SFX volume reaches MusicScr only when OK is pressed.
				SFXVol-=0.05f;
				if (SFXVol<0) SFXVol=0;
			}
			GUI.Label(new Rect(400,350,100,50),Mathf.Round(SFXVol*100).ToString(),gs4);
			if (GUI.Button(new Rect(500,350,100,50),">",gs4)){
				SFXVol+=0.05f;
				if (SFXVol>1) SFXVol=1;
			}
			
			// Applies antialiasing through the index mapping and vsync, saves every setting,
			// switches to the chosen resolution in fullscreen and returns to the main page.
			if (GUI.Button(new Rect(50,450,200,50),"OK",gs4)){
				if (AAcurPos==0) QualitySettings.antiAliasing=0;
				if (AAcurPos==1) QualitySettings.antiAliasing=2;
				if (AAcurPos==2) QualitySettings.antiAliasing=4;
				if (AAcurPos==3) QualitySettings.antiAliasing=8;
				QualitySettings.vSyncCount=VScurPos;
				PlayerPrefs.SetFloat("MUSV",MusicVol);
				PlayerPrefs.SetFloat("SFXV",SFXVol);
				PlayerPrefs.SetInt("AASAV",QualitySettings.antiAliasing);
				PlayerPrefs.SetInt("VSSAV",QualitySettings.vSyncCount);
				PlayerPrefs.SetInt("LTQUAL",LTcurPos);
				PlayerPrefs.Save();
				Screen.SetResolution (reses[resCurrent].width,reses[resCurrent].height,true);
				msc.gameObject.GetComponent<MusicScr>().sv=SFXVol;
				opts=0;
			}
		}
		if (opts==2){
			GUI.Label(new Rect(0,Screen.height*0.2f,Screen.width,100),"SELECT LEVEL",gs);
			if (GUI.Button(new Rect(Screen.width*0.4f-50,Screen.height*0.4f,100,100),"<",gs)){
				curLev--;
				// The level number is clamped rather than wrapped, to the range 1 to levsTotal.
				if (curLev<1) curLev=1;
			}
			GUI.Label(new Rect(Screen.width*0.5f-50,Screen.height*0.4f,100,100),curLev.ToString(),gs);
			if (GUI.Button(new Rect(Screen.width*0.6f-50,Screen.height*0.4f,100,100),">",gs)){
				curLev++;
				if (curLev>levsTotal) curLev=levsTotal;
			}
			// curLev is passed directly as the build index to load.
			if (GUI.Button(new Rect(Screen.width*0.5f-50,Screen.height*0.7f,100,100),"PLAY",gs)) Application.LoadLevel(curLev);
		}
		
		// Draws the cursor texture at the mouse. mousePosition y counts from the bottom and GUI
		// rects from the top, so y - 2(y - h/2) becomes h - y. For example, with h 600 and y 100
		// it gives 500.
		GUI.Label(new Rect(Input.mousePosition.x,Input.mousePosition.y-((Input.mousePosition.y-Screen.height/2)*2),32,32),cur);
		
	}
}
