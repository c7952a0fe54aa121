/*
 * Drives a side-view player: FixedUpdate turns left/right keys into a capped horizontal force,
 * while Update handles pause, camera and light follow, grounded jumps, throwing or dropping bombs,
 * facing, animation blending and a fading bomb counter. OnCollisionEnter collects gold, opens the
 * door once all gold is taken, adds bombs from pickups and kills on hazards. Every ending path
 * sets restarting, which stops input and movement, raises hidequadA so the overlay fades to black,
 * and schedules a scene load two seconds later.
 */
using UnityEngine;

public class ControlScr : MonoBehaviour {
	
	private Animation a;
	private Rigidbody r;
	/// <summary>
	/// Target yaw in degrees, 90 facing right and 270 facing left; dir below mirrors it as 1 or 0
	/// and picks the side bombs leave from.
	/// </summary>
	private float targetYrot = 90;
	
	private Transform t;
	private bool inair;
	
	private Transform camt;
	private Transform lt;
	
	
	public Rigidbody bomb;
	
	private int dir = 1;
	private Rigidbody bombRB;
	
	/// <summary>
	/// A throw needs bombs below maxBombs and mybombs above zero; each throw raises bombs and
	/// spends one of mybombs.
	/// </summary>
	private int maxBombs = 3;
	public int bombs;
	
	
	private GameObject[] taggold;
	/// <summary>
	/// Counted once at Start, so the door needs exactly the gold-tagged objects present then.
	/// </summary>
	private int goldTotal;
	private int gold;
	public Transform getgold;
	
	private Material hidequad;
	/// <summary>
	/// Alpha the overlay eases toward; 0 until a death, restart or door sets it to 1.
	/// </summary>
	private float hidequadA;
	
	private bool restarting;
	
	public Transform bombdead;
	
	private Transform bombtextt;
	private TextMesh bombtext;
	private int mybombs = 3;
	
	public Transform boom;
	
	public Transform coinsnd;
	public Transform deadsnd;
	private MusicScr music;
	private Transform sound;
	
	private bool pause;
	private MenuScrIngame menu;
	
	public void Start () {
		a = gameObject.GetComponent<Animation>();
		a.Play("walk");
		r = rigidbody;
		t = transform;
		camt = Camera.main.transform;
		
		lt = GameObject.Find("lt").GetComponent<Transform>();
		
		taggold = GameObject.FindGameObjectsWithTag("gold");
		goldTotal = taggold.Length;
		gold = 0;
		
		// Starting the shared overlay at alpha 1 makes the level fade in as Update eases it toward
		// hidequadA.
		hidequad = GameObject.Find("hideQuad").GetComponent<Renderer>().sharedMaterial;
		Color hideColor = hidequad.color;
		hideColor.a = 1;
		hidequad.color = hideColor;
		
		bombtextt = GameObject.Find("BombText").GetComponent<Transform>();
		bombtext = GameObject.Find("BombText").GetComponent<TextMesh>();
		Color textColor = bombtext.color;
		textColor.a = 0;
		bombtext.color = textColor;
		
		bombtext.text = mybombs.ToString();

		
		// LEVCUR only ever rises, so replaying an earlier level keeps the highest scene index
		// reached.
		if (Application.loadedLevel > PlayerPrefs.GetInt("LEVCUR"))
		{
			PlayerPrefs.SetInt("LEVCUR", Application.loadedLevel);

			PlayerPrefs.Save();
		}
		
		Screen.showCursor = false;
		Application.targetFrameRate = 60;
		
		if (PlayerPrefs.GetInt("LTQUAL") < 1)
			Camera.main.renderingPath = RenderingPath.VertexLit;
		else
			Camera.main.renderingPath = RenderingPath.Forward;
		
		music = GameObject.Find("Music").GetComponent<MusicScr>();
		menu = GameObject.Find("Menu").GetComponent<MenuScrIngame>();
	}
	
	public void FixedUpdate () {
	
		
		// Pausing also sets Time.timeScale to 0; these returns keep forces off while paused or
		// after death.
		if (pause) return;
	
		if (restarting) return;
		
		if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
			r.AddForce(new Vector3(-1, 0, 0)*10);
		
		if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
			r.AddForce(new Vector3(1, 0, 0)*10);
			
		// In FixedUpdate deltaTime is the fixed step; at 0.02 s this lerp removes 4% of horizontal
		// speed per step, so the body coasts to rest, and the clamps below hold it within ±3.
		Vector3 vel = r.velocity;
		vel.x = Mathf.Lerp(r.velocity.x, 0, Time.deltaTime*2);
		r.velocity = vel;
		
		if (r.velocity.x > 3)
		{
			vel = r.velocity;
			vel.x = 3;
			r.velocity = vel;
		}
			
		if (r.velocity.x < -3)
		{
			vel = r.velocity;
			vel.x = -3;
			r.velocity = vel;
		}
	}
	
	public void Update () {
	
		// Releasing Escape only toggles pause and skips the rest of the frame; pausing dims the
		// overlay to 0.6, which eases back to hidequadA after unpausing.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (!pause)
			{
				pause = true;
				
				CancelInvoke("ToQuit");
				
				Color pauseColor = hidequad.color;
				pauseColor.a = 0.6f;
				hidequad.color = pauseColor;
				
				Time.timeScale = 0;
				menu.Menu(true);
				
				
			}
			else
			{
				pause = false;
				CancelInvoke("ToQuit");
				
				menu.Menu(false);
				Time.timeScale = 1;
			}
		
		}
		else
		{
		
		if (pause) return;
		
		// Runs even while restarting so the death fade finishes; at 60 fps each frame closes about
		// 1.7% of the gap.
		Color hideColor = hidequad.color;
		hideColor.a = Mathf.Lerp(hidequad.color.a, hidequadA, Time.deltaTime);
		hidequad.color = hideColor;
		
		if (restarting) return;
		
		camt.position = Vector3.Lerp(camt.position, t.position - new Vector3(0, 0, 15), Time.deltaTime*3);
		lt.position = t.position - new Vector3(0, 0, 2);
		
		
		// A hit within 0.55 units straight down counts as grounded and allows a jump.
		if ( Physics.Raycast(t.position, -Vector3.up, 0.55f))
			inair = false;
		else
			inair = true;

		if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
			if (!inair)
			{
				Vector3 jumpVel = r.velocity;
				jumpVel.y = 8;
				r.velocity = jumpVel;
			}
		
		// Space throws at speed 5 on both axes, S below drops at speed 1; both spawn 0.1 units to
		// the facing side with an integer spin of 10 to 19 around z and flash the counter.
		if (Input.GetKeyDown(KeyCode.Space))
			if (bombs < maxBombs && mybombs > 0)
			{
				if (dir == 1)
				{
					bombRB = (Rigidbody)Instantiate(bomb, t.position + new Vector3(0.1f, 0, 0), Quaternion.Euler(270, 0, 0));
					bombRB.velocity = new Vector3(1,1,0)*5;
					
					Vector3 spin = bombRB.angularVelocity;
					spin.z = Random.Range(10, 20);
					bombRB.angularVelocity = spin;
				}
				else
				{
					bombRB = (Rigidbody)Instantiate(bomb, t.position + new Vector3(-0.1f, 0, 0), Quaternion.Euler(270, 0, 0));
					bombRB.velocity = new Vector3(-1,1,0)*5;
					Vector3 spin = bombRB.angularVelocity;
					spin.z = Random.Range(10, 20);
					bombRB.angularVelocity = spin;
				}
				
				
				bombs ++;
				
				Color throwColor = bombtext.color;
				throwColor.a = 1;
				bombtext.color = throwColor;
				
				mybombs--;
				bombtext.text = mybombs.ToString();
			}
			
		if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
			if (bombs < maxBombs && mybombs > 0)
			{
				if (dir == 1)
				{
					bombRB = (Rigidbody)Instantiate(bomb, t.position + new Vector3(0.1f, 0, 0), Quaternion.Euler(270, 0, 0));
					bombRB.velocity = new Vector3(1,1,0);
					Vector3 spin = bombRB.angularVelocity;
					spin.z = Random.Range(10, 20);
					bombRB.angularVelocity = spin;
				}
				else
				{
					bombRB = (Rigidbody)Instantiate(bomb, t.position + new Vector3(-0.1f, 0, 0), Quaternion.Euler(270, 0, 0));
					bombRB.velocity = new Vector3(-1,1,0);
					Vector3 spin = bombRB.angularVelocity;
					spin.z = Random.Range(10, 20);
					bombRB.angularVelocity = spin;
				}
				
				
				bombs ++;
				
				Color dropColor = bombtext.color;
				dropColor.a = 1;
				bombtext.color = dropColor;
				
				mybombs--;
				bombtext.text = mybombs.ToString();
			}

		// Facing flips only while the key is held and velocity already exceeds 0.1 that way, so
		// pushing against momentum keeps the old facing.
		if (r.velocity.x < -0.1f)
			if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
			{
				targetYrot = 270;
				dir = 0;
			}
		
		if (r.velocity.x > 0.1f)
			if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
			{
				targetYrot = 90;
				dir = 1;
			}
	
		Quaternion rot = t.localRotation;
		Vector3 euler = rot.eulerAngles;
		// eulerAngles.y reads back in 0 to 360, so easing from 90 toward 270 turns through 180.
		euler.y = Mathf.Lerp(t.localRotation.eulerAngles.y, targetYrot, Time.deltaTime*3);
		rot.eulerAngles = euler;
		t.localRotation = rot;
		
		
		// Clip speeds follow absolute horizontal speed; at 2.5 units/s walk plays at 2.5x and run
		// at 1x.
		if (r.velocity.x > 0)
		{
			a["walk"].speed = r.velocity.x;
			a["idle"].speed = r.velocity.x;
			a["run"].speed = r.velocity.x*0.4f;
		}
		else
		{
			a["walk"].speed = r.velocity.x*-1;
			a["idle"].speed = r.velocity.x*-1;
			a["run"].speed = r.velocity.x*-0.4f;
		}
		
		if (r.velocity.x >= 0.25f || r.velocity.x <= -0.25f)
			if (r.velocity.x >= 2 || r.velocity.x <= -2)
				animation.CrossFade("run", 0.3f);
			else
				animation.CrossFade("walk", 0.2f);
		else
			animation.CrossFade("idle", 0.2f);
		
		bombtextt.position = t.position + new Vector3(-0.4f, 0.8f, -0.2f);
		// Alpha decays by deltaTime*2.5 and snaps to 0 below 0.25 so the counter vanishes rather
		// than lingering.
		Color fadeColor = bombtext.color;
		fadeColor.a = Mathf.Lerp(bombtext.color.a, 0, Time.deltaTime*2.5f);
		bombtext.color = fadeColor;
		
		if (bombtext.color.a < 0.25f)
		{
			fadeColor = bombtext.color;
			fadeColor.a = 0;
			bombtext.color = fadeColor;
		}
		
		// Holding R for one second calls ToRestart and holding Escape one second calls ToQuit;
		// releasing sooner cancels, and a quick Escape release toggles pause instead.
		if (Input.GetKeyDown(KeyCode.R))
		{	
			CancelInvoke("ToRestart");
			Invoke("ToRestart", 1);
		}
			
		if (Input.GetKeyUp(KeyCode.R))
			CancelInvoke("ToRestart");
			
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{	
			CancelInvoke("ToQuit");
			Invoke("ToQuit", 1);
		}
			
		if (Input.GetKeyUp(KeyCode.Escape))
			CancelInvoke("ToQuit");
		
		
		}	
	}
	
	public void OnCollisionEnter(Collision col)
	{
		if (restarting) return;
		
		if (col.gameObject.tag == "gold")
		{
			gold++;
			Instantiate(getgold, col.transform.position + new Vector3(0, 0.3f, 0), Quaternion.Euler(270, 0, 0));
			
			sound = (Transform)Instantiate(coinsnd, t.position, Quaternion.Euler(270, 0, 0));
			sound.audio.volume = music.sv;
			
			Destroy(col.gameObject);
		}
		
		// The door counts only once gold equals goldTotal; NewLev then loads the next scene index.
		if (col.gameObject.name == "Door" && gold == goldTotal) 
		{
			hidequadA = 1;
			gameObject.GetComponentInChildren<Renderer>().enabled = false;
			r.constraints = RigidbodyConstraints.FreezeAll;
			
			restarting = true;
			
			Invoke("NewLev", 2);
		}
		
		if (col.gameObject.name == "Bombget")
		{
			// The pickup's rounded angularDrag is how many bombs it grants; 2.4 adds 2.
			mybombs = (int)(mybombs + Mathf.Round(col.rigidbody.angularDrag));
			
			Color pickColor = bombtext.color;
			pickColor.a = 1;
			bombtext.color = pickColor;
		
			bombtext.text = mybombs.ToString();
			
			Instantiate(getgold, col.transform.position, Quaternion.Euler(270, 0, 0));
			Destroy(col.gameObject);
		}
		
		
		
		// Spikes follow the death path of Dead but play the jump clip and keep the model visible.
		if (col.gameObject.name == "Spikes")
		{
			animation.CrossFade("jump", 0);
			
			hidequadA = 1;
				r.constraints = RigidbodyConstraints.FreezeAll;
				
				Instantiate(bombdead, t.position, Quaternion.Euler(-90, 0, 0));
				
				sound = (Transform)Instantiate(deadsnd, t.position, Quaternion.Euler(-90, 0, 0));
				sound.audio.volume = music.sv;
				
				restarting = true;
				Invoke("Restart", 2);
		}
		
		
		if (col.gameObject.name == "Enemy1" || col.gameObject.name == "Enemy2" || col.gameObject.name == "Rock")
			Dead();
		
		// Enemy5 only spawns a boom effect at its own position.
		if (col.gameObject.name == "Enemy5")
				{
					Instantiate(boom, col.transform.position, Quaternion.Euler(-90, 0, 0));
				}
	}
	
	public void Dead ()
	{
		// Guard keeps a second hit from spawning another effect or scheduling another reload.
		if (restarting) return;
		
		hidequadA = 1;
		gameObject.GetComponentInChildren<Renderer>().enabled = false;
		r.constraints = RigidbodyConstraints.FreezeAll;
		
		Instantiate(bombdead, t.position, Quaternion.Euler(-90, 0, 0));
		
		sound = (Transform)Instantiate(deadsnd, t.position, Quaternion.Euler(-90, 0, 0));
		sound.audio.volume = music.sv;
		
		restarting = true;
		Invoke("Restart", 2);
	}
	
	public void Restart ()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void NewLev()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}
	
	/// <summary>
	/// Death path without the sound, reached by holding R.
	/// </summary>
	public void ToRestart ()
	{
		if (restarting) return;
		
		hidequadA = 1;
		gameObject.GetComponentInChildren<Renderer>().enabled = false;
		r.constraints = RigidbodyConstraints.FreezeAll;
		
		Instantiate(bombdead, t.position, Quaternion.Euler(-90, 0, 0));
		
		restarting = true;
		Invoke("Restart", 2);
	}
	
	public void ToQuit ()
	{
		Application.Quit();
	}
	
}
