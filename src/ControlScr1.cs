/*
 * Drives a side-view player with A/D force, W jumps and Space or S bombs, following the same
 * camera, light, facing and animation rules as ControlScr. There is no bomb inventory, sound,
 * pause or quit handling; throws are limited only by maxBombs. OnCollisionEnter collects gold, and
 * the door, once all gold is collected, reloads the current scene rather than advancing. Dead sets
 * restarting, which stops movement and input, fades the overlay to black and reloads after two
 * seconds.
 */
using UnityEngine;

public class ControlScr1 : MonoBehaviour {
	
	private Animation a;
	private Rigidbody r;
	private float targetYrot = 90;
	
	private Transform t;
	private bool inair;
	
	private Transform camt;
	private Transform lt;
	
	
	public Rigidbody bomb;
	
	private int dir = 1;
	private Rigidbody bombRB;
	
	private int maxBombs = 3;
	public int bombs;
	
	
	private GameObject[] taggold;
	/// <summary>
	/// Set at Start from the gold-tagged objects; the door needs gold to equal it.
	/// </summary>
	private int goldTotal;
	private int gold;
	public Transform getgold;
	
	private Material hidequad;
	private float hidequadA;
	
	private bool restarting;
	
	public Transform bombdead;
	
	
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
		
		hidequad = GameObject.Find("hideQuad").GetComponent<Renderer>().sharedMaterial;
		Color hideColor = hidequad.color;
		hideColor.a = 1;
		hidequad.color = hideColor;
	}
	
	public void FixedUpdate () {
	
		// Once restarting, no more force or damping is applied; the body is also frozen by its
		// constraints.
		if (restarting) return;
		
		if (Input.GetKey(KeyCode.A))
			r.AddForce(new Vector3(-1, 0, 0)*10);
		
		if (Input.GetKey(KeyCode.D))
			r.AddForce(new Vector3(1, 0, 0)*10);
			
		// Damps horizontal speed by deltaTime*2 per fixed step, 4% at 0.02 s, then clamps it to
		// ±3.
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
	
		// The overlay fade runs before the restarting check so the fade to black still plays after
		// death.
		Color hideColor = hidequad.color;
		hideColor.a = Mathf.Lerp(hidequad.color.a, hidequadA, Time.deltaTime);
		hidequad.color = hideColor;
		
		if (restarting) return;
		
		camt.position = Vector3.Lerp(camt.position, t.position - new Vector3(0, 0, 15), Time.deltaTime*3);
		lt.position = t.position - new Vector3(0, 0, 2);
		
		// Grounded when something lies within 0.55 units below the pivot; only then does W set
		// upward speed 8.
		if ( Physics.Raycast(t.position, -Vector3.up, 0.55f))
			inair = false;
		else
			inair = true;

		if (Input.GetKeyDown(KeyCode.W) )
			if (!inair)
			{
				Vector3 jumpVel = r.velocity;
				jumpVel.y = 8;
				r.velocity = jumpVel;
			}
		
		// Space throws at speed 5 per axis and S drops at speed 1, each while bombs is below 3.
		if (Input.GetKeyDown(KeyCode.Space))
			if (bombs < maxBombs)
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
			}
			
		if (Input.GetKeyDown(KeyCode.S) )
			if (bombs < maxBombs)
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
			}	

		// Facing changes only when the key is held and velocity already exceeds 0.1 in that
		// direction.
		if (r.velocity.x < -0.1f)
			if (Input.GetKey(KeyCode.A))
			{
				targetYrot = 270;
				dir = 0;
			}
		
		if (r.velocity.x > 0.1f)
			if (Input.GetKey(KeyCode.D))
			{
				targetYrot = 90;
				dir = 1;
			}
	
		Quaternion rot = t.localRotation;
		Vector3 euler = rot.eulerAngles;
		euler.y = Mathf.Lerp(t.localRotation.eulerAngles.y, targetYrot, Time.deltaTime*3);
		rot.eulerAngles = euler;
		t.localRotation = rot;
		
		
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
		
		// Idle below 0.25 units/s, walk up to 2, run at 2 and above, with clip speeds set from
		// absolute velocity.
		if (r.velocity.x >= 0.25f || r.velocity.x <= -0.25f)
			if (r.velocity.x >= 2 || r.velocity.x <= -2)
				animation.CrossFade("run", 0.3f);
			else
				animation.CrossFade("walk", 0.2f);
		else
			animation.CrossFade("idle", 0.2f);
		
	}
	
	public void OnCollisionEnter(Collision col)
	{
		if (restarting) return;
		
		if (col.gameObject.tag == "gold")
		{
			gold++;
			Instantiate(getgold, col.transform.position + new Vector3(0, 0.3f, 0), Quaternion.Euler(270, 0, 0));
			Destroy(col.gameObject);
		}
		
		// Reaching the door with all gold reloads this same scene after two seconds.
		if (col.gameObject.name == "Door" && gold == goldTotal) 
		{
			hidequadA = 1;
			gameObject.GetComponentInChildren<Renderer>().enabled = false;
			r.constraints = RigidbodyConstraints.FreezeAll;
			
			restarting = true;
			
			Invoke("Restart", 2);
		}
		
	}
	
	public void Dead ()
	{
		// The guard keeps repeated calls from spawning more effects or reloads.
		if (restarting) return;
		
		hidequadA = 1;
		gameObject.GetComponentInChildren<Renderer>().enabled = false;
		r.constraints = RigidbodyConstraints.FreezeAll;
		
		Instantiate(bombdead, t.position, Quaternion.Euler(-90, 0, 0));
		
		restarting = true;
		Invoke("Restart", 2);
	}
	
	public void Restart ()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	
}
