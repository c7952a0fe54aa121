/*
 * Drives the player character of a side-on platformer. FixedUpdate pushes the rigidbody along x
 * from the left and right keys, then damps and clamps that speed. Update handles the camera and
 * light following, the ground check, jumping, bomb throwing, turning, animation blending and the
 * held-key restart and quit timers. OnCollisionEnter reacts to objects by tag or name: it collects
 * gold and bomb pickups, opens the door once all gold is taken, and kills the player. Each ending
 * sets hidequadA to 1 so the hideQuad fades in, sets restarting to stop input, and schedules a
 * scene load with Invoke.
 */
using UnityEngine;

public class ControlScr3 : MonoBehaviour {
	Animation a;
	Rigidbody r;
	/// <summary>
	/// Yaw the model eases toward. 90 faces right (dir 1) and 270 faces left (dir 0).
	/// </summary>
	float targetYrot = 90;
	Transform t;
	bool inair;
	Transform camt;
	Transform lt;
	public Rigidbody bomb;
	int dir = 1;
	Rigidbody bombRB;
	/// <summary>
	/// bombs counts bombs thrown and is never decremented in this class, so once it reaches
	/// maxBombs throwing stops here.
	/// </summary>
	int maxBombs = 3;
	public int bombs;
	GameObject[] taggold;
	int goldTotal;
	int gold;
	public Transform getgold;
	Material hidequad;
	float hidequadA;
	bool restarting;
	public Transform bombdead;
	Transform bombtextt;
	TextMesh bombtext;
	/// <summary>
	/// Bomb supply shown on the floating label. Each throw spends one and a Bombget pickup adds to
	/// it.
	/// </summary>
	int mybombs = 3;
	public Transform boom;
	public Transform coinsnd;
	public Transform deadsnd;
	MusicScr music;
	Transform sound;
	
	public virtual void Start () {
		a=gameObject.GetComponent<Animation>();
		a.Play("walk");
		r=rigidbody;
		t=transform;
		camt=Camera.main.transform;
		lt=GameObject.Find("lt").GetComponent<Transform>();
		taggold=GameObject.FindGameObjectsWithTag("gold");
		goldTotal=taggold.Length;
		gold=0;
		hidequad=GameObject.Find("hideQuad").GetComponent<Renderer>().sharedMaterial;
		// The shared hideQuad material starts fully opaque and Update eases its alpha toward
		// hidequadA, which is 0 until an ending, so each level fades in.
		var hc=hidequad.color; hc.a=1; hidequad.color=hc;
		bombtextt=GameObject.Find("BombText").GetComponent<Transform>();
		bombtext=GameObject.Find("BombText").GetComponent<TextMesh>();
		var bc=bombtext.color; bc.a=0; bombtext.color=bc;
		bombtext.text=mybombs.ToString();
		// Stores the furthest level index reached. MenuScr uses this as the highest selectable
		// level.
		if (Application.loadedLevel>PlayerPrefs.GetInt("LEVCUR")){
			PlayerPrefs.SetInt("LEVCUR",Application.loadedLevel);
			PlayerPrefs.Save();
		}
		Screen.showCursor=false;
		Application.targetFrameRate=60;
		// An LTQUAL below 1, the menu's SIMPLE lighting, selects vertex-lit rendering.
		if (PlayerPrefs.GetInt("LTQUAL")<1) Camera.main.renderingPath=RenderingPath.VertexLit; else Camera.main.renderingPath=RenderingPath.Forward;
		music=GameObject.Find("Music").GetComponent<MusicScr>();
	}
	
	public virtual void FixedUpdate () {
		
		if (restarting) return;
		
		if (Input.GetKey("a") || Input.GetKey("left")) r.AddForce(new Vector3(-1,0,0)*10);
		if (Input.GetKey("d") || Input.GetKey("right")) r.AddForce(new Vector3(1,0,0)*10);
		// With a 0.02 s step the factor is 0.04, so each step keeps 96% of x speed before the ±3
		// clamp below.
		var v=r.velocity; v.x=Mathf.Lerp(r.velocity.x,0,Time.deltaTime*2); r.velocity=v;
		if (r.velocity.x>3) {v=r.velocity; v.x=3; r.velocity=v;}
		if (r.velocity.x<-3) {v=r.velocity; v.x=-3; r.velocity=v;}

	}
	
	public virtual void Update () {
		
		// Runs before the restarting check so the fade continues during an ending.
		var hc=hidequad.color; hc.a=Mathf.Lerp(hidequad.color.a,hidequadA,Time.deltaTime); hidequad.color=hc;
		
		if (restarting) return;
		
		// Camera eases toward a point 15 units behind the player on z.
		camt.position=Vector3.Lerp(camt.position,t.position-new Vector3(0,0,15),Time.deltaTime*3);
		lt.position=t.position-new Vector3(0,0,2);
		
		// Grounded means a ray of 0.55 units straight down from the pivot hits something. Jumping
		// below requires this.
		if (Physics.Raycast(t.position,-Vector3.up,0.55f)) inair=false; else inair=true;
		
		if (Input.GetKeyDown("w") || Input.GetKeyDown("up")) if (!inair) {var jv=r.velocity; jv.y=8; r.velocity=jv;}
		
		// Space throws a bomb 0.1 units to the facing side at velocity (±5, 5), with an integer z
		// spin of 10 to 19.
		if (Input.GetKeyDown("space") && bombs<maxBombs && mybombs>0){
			if (dir==1){
				bombRB=(Rigidbody)Instantiate(bomb,t.position+new Vector3(0.1f,0,0),Quaternion.Euler(270,0,0));
				bombRB.velocity=new Vector3(1,1,0)*5;
				var av=bombRB.angularVelocity; av.z=Random.Range(10,20); bombRB.angularVelocity=av;
			}else{
				bombRB=(Rigidbody)Instantiate(bomb,t.position+new Vector3(-0.1f,0,0),Quaternion.Euler(270,0,0));
				bombRB.velocity=new Vector3(-1,1,0)*5;
				var av=bombRB.angularVelocity; av.z=Random.Range(10,20); bombRB.angularVelocity=av;
			}
			bombs++;
			var bc=bombtext.color; bc.a=1; bombtext.color=bc;
			mybombs--;
			bombtext.text=mybombs.ToString();
		}
		// Down drops a bomb with the same setup but at velocity (±1, 1), a short lob.
		if ((Input.GetKeyDown("s") || Input.GetKeyDown("down")) && bombs<maxBombs && mybombs>0){
			if (dir==1){
				bombRB=(Rigidbody)Instantiate(bomb,t.position+new Vector3(0.1f,0,0),Quaternion.Euler(270,0,0));
				bombRB.velocity=new Vector3(1,1,0);
				var av=bombRB.angularVelocity; av.z=Random.Range(10,20); bombRB.angularVelocity=av;
			}else{
				bombRB=(Rigidbody)Instantiate(bomb,t.position+new Vector3(-0.1f,0,0),Quaternion.Euler(270,0,0));
				bombRB.velocity=new Vector3(-1,1,0);
				var av=bombRB.angularVelocity; av.z=Random.Range(10,20); bombRB.angularVelocity=av;
			}
			bombs++;
			var bc=bombtext.color; bc.a=1; bombtext.color=bc;
			mybombs--;
			bombtext.text=mybombs.ToString();
		}
		
		// Facing flips only while already moving more than 0.1 in the pressed direction, so
		// pushing against current motion turns the model once the velocity reverses.
		if (r.velocity.x<-0.1f) if (Input.GetKey("a") || Input.GetKey("left")) {targetYrot=270; dir=0;}
		if (r.velocity.x>0.1f) if (Input.GetKey("d") || Input.GetKey("right")) {targetYrot=90; dir=1;}
		
		// Lerping the raw euler angle turns from 90 to 270 through 180 rather than wrapping
		// through 0.
		var y=Mathf.Lerp(t.localRotation.eulerAngles.y,targetYrot,Time.deltaTime*3);
		var q=t.localRotation;
		var v=q.eulerAngles;
		v.y=y;
		q.eulerAngles=v;
		t.localRotation=q;
		
		// Animation speeds follow the absolute x speed, with run scaled by 0.4.
		if (r.velocity.x>0){
			a["walk"].speed=r.velocity.x;
			a["idle"].speed=r.velocity.x;
			a["run"].speed=r.velocity.x*0.4f;
		}else{
			a["walk"].speed=r.velocity.x*-1;
			a["idle"].speed=r.velocity.x*-1;
			a["run"].speed=r.velocity.x*-0.4f;
		}
		// Below 0.25 in absolute x speed the model idles and below 2 it walks, otherwise it runs.
		// For example, 1.5 gives walk and 3 gives run.
		if (r.velocity.x<0.25f && r.velocity.x> -0.25f) animation.CrossFade("idle",0.2f);
		else if (r.velocity.x<2 && r.velocity.x> -2) animation.CrossFade("walk",0.2f); else animation.CrossFade("run",0.3f);
		bombtextt.position=t.position+new Vector3(-0.4f,0.8f,-0.2f);
		// The bomb label fades out at rate 2.5 and snaps to invisible once alpha drops below 0.25.
		var tc=bombtext.color; tc.a=Mathf.Lerp(bombtext.color.a,0,Time.deltaTime*2.5f); bombtext.color=tc;
		if (bombtext.color.a<0.25f) {tc=bombtext.color; tc.a=0; bombtext.color=tc;}
		
		// Holding r for one second restarts. Releasing it earlier cancels the pending call. Escape
		// works the same way for quitting.
		if (Input.GetKeyDown("r")){
			CancelInvoke("ToRestart");
			Invoke("ToRestart",1);
		}
		if (Input.GetKeyUp("r")) CancelInvoke("ToRestart");
		
		if (Input.GetKeyDown("escape")) {CancelInvoke("ToQuit"); Invoke("ToQuit",1);}
		if (Input.GetKeyUp("escape")) CancelInvoke("ToQuit");
		
	}
	
	public virtual void OnCollisionEnter (Collision col){
		
		if (restarting) return;
		
		// Door completion compares this count with the number of gold-tagged objects found in
		// Start.
		if (col.gameObject.tag=="gold"){
			gold++;
			Instantiate(getgold,col.transform.position+new Vector3(0,0.3f,0),Quaternion.Euler(270,0,0));
			sound=(Transform)Instantiate(coinsnd,t.position,Quaternion.Euler(270,0,0));
			sound.audio.volume=music.sv;
			Destroy(col.gameObject);
		}
		
		// Reaching the door with all gold hides and freezes the player, then loads the next build
		// index after 2 seconds.
		if (col.gameObject.name=="Door" && gold==goldTotal){
			hidequadA=1;
			gameObject.GetComponentInChildren<Renderer>().enabled=false;
			r.constraints=RigidbodyConstraints.FreezeAll;
			restarting=true;
			Invoke("NewLev",2);
		}
		if (col.gameObject.name=="Bombget"){
			// The amount added is the pickup rigidbody's angularDrag rounded to an integer. For
			// example, 2.4 adds 2.
			mybombs=(int)(mybombs+Mathf.Round(col.rigidbody.angularDrag));
			var bc=bombtext.color; bc.a=1; bombtext.color=bc;
			bombtext.text=mybombs.ToString();
			Instantiate(getgold,col.transform.position,Quaternion.Euler(270,0,0));
			Destroy(col.gameObject);
		}
		// Spikes kill like Dead but keep the model visible and snap it to the jump animation.
		if (col.gameObject.name=="Spikes"){
			animation.CrossFade("jump",0);
			hidequadA=1;
			r.constraints=RigidbodyConstraints.FreezeAll;
			Instantiate(bombdead,t.position,Quaternion.Euler(-90,0,0));
			sound=(Transform)Instantiate(deadsnd,t.position,Quaternion.Euler(-90,0,0));
			sound.audio.volume=music.sv;
			restarting=true;
			Invoke("Restart",2);
		}
		if (col.gameObject.name=="Enemy1" || col.gameObject.name=="Enemy2" || col.gameObject.name=="Rock") Dead();
		// Enemy5 contact only spawns the boom object and does not kill the player here.
		if (col.gameObject.name=="Enemy5") Instantiate(boom,col.transform.position,Quaternion.Euler(-90,0,0));
	}
	
	public virtual void  Dead (){
			// Prevents a second ending once one has started.
			if (restarting) return;
			hidequadA=1;
			gameObject.GetComponentInChildren<Renderer>().enabled=false;
			r.constraints=RigidbodyConstraints.FreezeAll;
			Instantiate(bombdead,t.position,Quaternion.Euler(-90,0,0));
			sound=(Transform)Instantiate(deadsnd,t.position,Quaternion.Euler(-90,0,0));
			sound.audio.volume=music.sv;
			restarting=true;
			Invoke("Restart",2);
	}
	
	public virtual void Restart () {
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public virtual void NewLev () {
		Application.LoadLevel(Application.loadedLevel+1);
	}
	
	/// <summary>
	/// Same ending as Dead but without the death sound.
	/// </summary>
	public virtual void ToRestart () {
		if (restarting) return;
		hidequadA=1;
		gameObject.GetComponentInChildren<Renderer>().enabled=false;
		r.constraints=RigidbodyConstraints.FreezeAll;
		Instantiate(bombdead,t.position,Quaternion.Euler(-90,0,0));
		restarting=true;
		Invoke("Restart",2);
	}
	
	public virtual void ToQuit () {
		Application.Quit();
	}
}
