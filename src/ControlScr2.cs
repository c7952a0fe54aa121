/*
 * Drives a side-view player character. FixedUpdate turns the left and right keys into forces and
 * caps horizontal speed. Update moves the camera and light, checks for ground, handles jumping and
 * bomb throwing, turns the model, blends animations and fades the bomb-count label. Collisions
 * collect gold and bomb pickups, and touching the Door once every gold-tagged object found at
 * Start is collected fades a screen quad in and loads the next scene. Once the restarting flag is
 * set, input and collision handling stop until a scene loads.
 */
using UnityEngine;

[System.Serializable]
public class ControlScr2 : MonoBehaviour
{
	public Rigidbody bomb;
	/// <summary>
	/// Facing: 1 is right, 0 is left; it picks which side bombs spawn on and which way they fly.
	/// </summary>
	int dir = 1;
	Rigidbody bombRB;
	private Animation anim;
	private Rigidbody body;
	private float targetYrot = 90f;
	private Transform tr;
	private int maxBombs = 3;
	/// <summary>
	/// Bombs thrown in this scene; this class only increments it, and a throw needs it below
	/// maxBombs.
	/// </summary>
	public int bombs;
	private bool inair;
	private Transform camt;
	private Transform lt;
	private GameObject[] taggold;
	private int goldTotal;
	private int gold;
	public Transform getgold;
	private Material hidequad;
	/// <summary>
	/// Target alpha the hide quad eases toward every frame; 0 until a door, death or held R sets it
	/// to 1.
	/// </summary>
	private float hidequadA;
	private bool restarting;
	public Transform bombdead;
	private Transform bombtextt;
	private TextMesh bombtext;
	/// <summary>
	/// Bombs the player carries, shown on the label; throwing spends one and a Bombget pickup adds
	/// more.
	/// </summary>
	private int mybombs = 3;

	public virtual void Start()
	{
		this.anim = this.gameObject.GetComponent<Animation>();
		this.anim.Play("walk");
		this.body = this.rigidbody;
		this.tr = this.transform;
		this.camt = Camera.main.transform;
		this.lt = GameObject.Find("lt").GetComponent<Transform>();
		this.taggold = GameObject.FindGameObjectsWithTag("gold");
		this.goldTotal = this.taggold.Length;
		this.gold = 0;
		// sharedMaterial changes the material asset itself. Alpha starts at 1 so the scene opens
		// covered, then fades out because hidequadA is 0.
		this.hidequad = GameObject.Find("hideQuad").GetComponent<Renderer>().sharedMaterial;
		Color quadColor = this.hidequad.color;
		quadColor.a = 1f;
		this.hidequad.color = quadColor;
		this.bombtextt = GameObject.Find("BombText").GetComponent<Transform>();
		this.bombtext = GameObject.Find("BombText").GetComponent<TextMesh>();
		Color textColor = this.bombtext.color;
		textColor.a = 0f;
		this.bombtext.color = textColor;
		this.bombtext.text = this.mybombs.ToString();
	}

	public virtual void FixedUpdate()
	{
		if (this.restarting)
		{
			return;
		}
		if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
		{
			this.body.AddForce(Vector3.left * 10f);
		}
		if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
		{
			this.body.AddForce(Vector3.right * 10f);
		}
		Vector3 velocity = this.body.velocity;
		// Easing x toward zero acts as drag: with deltaTime 0.02 the x speed loses 4% per step,
		// then it is clamped to between -3 and 3.
		velocity.x = Mathf.Lerp(velocity.x, 0f, Time.deltaTime * 2f);
		this.body.velocity = velocity;
		if (this.body.velocity.x > 3f)
		{
			velocity = this.body.velocity;
			velocity.x = 3f;
			this.body.velocity = velocity;
		}
		if (this.body.velocity.x < -3f)
		{
			velocity = this.body.velocity;
			velocity.x = -3f;
			this.body.velocity = velocity;
		}
	}

	public virtual void Update()
	{
		// The fade runs before the restarting check so the quad keeps fading in while a reload is
		// pending.
		Color quadColor = this.hidequad.color;
		quadColor.a = Mathf.Lerp(quadColor.a, this.hidequadA, Time.deltaTime);
		this.hidequad.color = quadColor;
		if (this.restarting)
		{
			return;
		}
		// The camera eases toward a point 15 units behind the player on z, while the light stays
		// fixed 2 units behind.
		this.camt.position = Vector3.Lerp(this.camt.position, this.tr.position - new Vector3(0f, 0f, 15f), Time.deltaTime * 3f);
		this.lt.position = this.tr.position - new Vector3(0f, 0f, 2f);
		// Any hit within 0.55 below the pivot counts as grounded; a jump sets y velocity to 8 and
		// keeps x.
		if (Physics.Raycast(this.tr.position, -Vector3.up, 0.55f))
		{
			this.inair = false;
		}
		else
		{
			this.inair = true;
		}
		if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
		{
			if (!this.inair)
			{
				Vector3 jumpVelocity = this.body.velocity;
				jumpVelocity.y = 8f;
				this.body.velocity = jumpVelocity;
			}
		}
		if (Input.GetKeyDown(KeyCode.Space))
		{
			// Space throws fast, at (1,1,0)*5, about 7.07 units/s at 45 degrees. Down keys drop a
			// slow bomb at (1,1,0), about 1.41 units/s. Integer Random.Range gives 10 to 19 for
			// the spin.
			if (this.bombs < this.maxBombs && this.mybombs > 0)
			{
				if (this.dir == 1)
				{
					this.bombRB = (Rigidbody)Object.Instantiate(this.bomb, this.tr.position + new Vector3(0.1f, 0f, 0f), Quaternion.Euler(270f, 0f, 0f));
					this.bombRB.velocity = new Vector3(1f, 1f, 0f) * 5f;
				}
				else
				{
					this.bombRB = (Rigidbody)Object.Instantiate(this.bomb, this.tr.position + new Vector3(-0.1f, 0f, 0f), Quaternion.Euler(270f, 0f, 0f));
					this.bombRB.velocity = new Vector3(-1f, 1f, 0f) * 5f;
				}
				Vector3 spin = this.bombRB.angularVelocity;
				spin.z = Random.Range(10, 20);
				this.bombRB.angularVelocity = spin;
				this.bombs++;
				Color textColor = this.bombtext.color;
				textColor.a = 1f;
				this.bombtext.color = textColor;
				this.mybombs--;
				this.bombtext.text = this.mybombs.ToString();
			}
		}
		if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
		{
			if (this.bombs < this.maxBombs && this.mybombs > 0)
			{
				if (this.dir == 1)
				{
					this.bombRB = (Rigidbody)Object.Instantiate(this.bomb, this.tr.position + new Vector3(0.1f, 0f, 0f), Quaternion.Euler(270f, 0f, 0f));
					this.bombRB.velocity = new Vector3(1f, 1f, 0f);
				}
				else
				{
					this.bombRB = (Rigidbody)Object.Instantiate(this.bomb, this.tr.position + new Vector3(-0.1f, 0f, 0f), Quaternion.Euler(270f, 0f, 0f));
					this.bombRB.velocity = new Vector3(-1f, 1f, 0f);
				}
				Vector3 spin = this.bombRB.angularVelocity;
				spin.z = Random.Range(10, 20);
				this.bombRB.angularVelocity = spin;
				this.bombs++;
				Color textColor = this.bombtext.color;
				textColor.a = 1f;
				this.bombtext.color = textColor;
				this.mybombs--;
				this.bombtext.text = this.mybombs.ToString();
			}
		}
		// Facing changes only when moving faster than 0.1 that way while its key is held, so
		// sliding after release keeps the old facing.
		if (this.body.velocity.x < -0.1f)
		{
			if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
			{
				this.targetYrot = 270f;
				this.dir = 0;
			}
		}
		if (this.body.velocity.x > 0.1f)
		{
			if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
			{
				this.targetYrot = 90f;
				this.dir = 1;
			}
		}
		Quaternion rotation = this.tr.localRotation;
		Vector3 euler = rotation.eulerAngles;
		euler.y = Mathf.Lerp(this.tr.localRotation.eulerAngles.y, this.targetYrot, Time.deltaTime * 3f);
		rotation.eulerAngles = euler;
		this.tr.localRotation = rotation;
		// Clip speeds follow the absolute x speed, with run at 0.4 times, e.g. x = -2.5 gives walk
		// and idle 2.5 and run 1.0.
		if (this.body.velocity.x > 0f)
		{
			this.anim["walk"].speed = this.body.velocity.x;
			this.anim["idle"].speed = this.body.velocity.x;
			this.anim["run"].speed = this.body.velocity.x * 0.4f;
		}
		else
		{
			this.anim["walk"].speed = this.body.velocity.x * -1f;
			this.anim["idle"].speed = this.body.velocity.x * -1f;
			this.anim["run"].speed = this.body.velocity.x * -0.4f;
		}
		float speedX = this.body.velocity.x;
		// |x| under 0.25 idles, under 2 walks, otherwise runs, so x = -2.5 cross-fades to run.
		if (speedX < 0.25f && speedX > -0.25f)
		{
			this.animation.CrossFade("idle", 0.2f);
		}
		else if (speedX < 2f && speedX > -2f)
		{
			this.animation.CrossFade("walk", 0.2f);
		}
		else
		{
			this.animation.CrossFade("run", 0.3f);
		}
		this.bombtextt.position = this.tr.position + new Vector3(-0.4f, 0.8f, -0.2f);
		Color fadeColor = this.bombtext.color;
		// The label fades each frame and snaps to invisible once alpha drops below 0.25.
		fadeColor.a = Mathf.Lerp(fadeColor.a, 0f, Time.deltaTime * 2.5f);
		this.bombtext.color = fadeColor;
		if (this.bombtext.color.a < 0.25f)
		{
			fadeColor = this.bombtext.color;
			fadeColor.a = 0f;
			this.bombtext.color = fadeColor;
		}
		// R must be held a full second: key-down schedules ToRestart in one second and key-up
		// cancels it.
		if (Input.GetKeyDown("r"))
		{
			this.CancelInvoke("ToRestart");
			this.Invoke("ToRestart", 1f);
		}
		if (Input.GetKeyUp("r"))
		{
			this.CancelInvoke("ToRestart");
		}
	}

	public virtual void OnCollisionEnter(Collision col)
	{
		if (this.restarting)
		{
			return;
		}
		if (col.gameObject.tag == "gold")
		{
			this.gold++;
			Object.Instantiate(this.getgold, col.transform.position + new Vector3(0f, 0.3f, 0f), Quaternion.Euler(270f, 0f, 0f));
			Object.Destroy(col.gameObject);
		}
		// The door works only after gold equals the count taken at Start; the next scene loads two
		// seconds later.
		if (col.gameObject.name == "Door" && this.gold == this.goldTotal)
		{
			this.hidequadA = 1f;
			this.gameObject.GetComponentInChildren<Renderer>().enabled = false;
			this.body.constraints = RigidbodyConstraints.FreezeAll;
			this.restarting = true;
			this.Invoke("NewLev", 2f);
		}
		if (col.gameObject.name == "Bombget")
		{
			// The pickup's Rigidbody angularDrag, rounded, is how many bombs it grants, e.g. 2.4
			// gives 2.
			this.mybombs = (int)(this.mybombs + Mathf.Round(col.rigidbody.angularDrag));
			Color textColor = this.bombtext.color;
			textColor.a = 1f;
			this.bombtext.color = textColor;
			this.bombtext.text = this.mybombs.ToString();
			Object.Instantiate(this.getgold, col.transform.position, Quaternion.Euler(270f, 0f, 0f));
			Object.Destroy(col.gameObject);
		}
	}

	/// <summary>
	/// The restarting guard means repeated calls schedule only one reload.
	/// </summary>
	public virtual void Dead()
	{
		if (this.restarting)
		{
			return;
		}
		this.hidequadA = 1f;
		this.gameObject.GetComponentInChildren<Renderer>().enabled = false;
		this.body.constraints = RigidbodyConstraints.FreezeAll;
		Object.Instantiate(this.bombdead, this.tr.position, Quaternion.Euler(-90f, 0f, 0f));
		this.restarting = true;
		this.Invoke("Restart", 2f);
	}

	public virtual void Restart()
	{
		// Reloads the current scene by its build index.
		Application.LoadLevel(Application.loadedLevel);
	}

	public virtual void NewLev()
	{
		// Loads the scene with the next build index.
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	/// <summary>
	/// Same effect as Dead; reached by holding R for one second.
	/// </summary>
	public virtual void ToRestart()
	{
		if (this.restarting)
		{
			return;
		}
		this.hidequadA = 1f;
		this.gameObject.GetComponentInChildren<Renderer>().enabled = false;
		this.body.constraints = RigidbodyConstraints.FreezeAll;
		Object.Instantiate(this.bombdead, this.tr.position, Quaternion.Euler(-90f, 0f, 0f));
		this.restarting = true;
		this.Invoke("Restart", 2f);
	}

	public virtual void OnGUI()
	{
		// Shows vertical velocity as text in a 100 by 100 box at the top-left.
		Rect rect = new Rect(10f, 10f, 100f, 100f);
		Vector3 v = this.body.velocity;
		GUI.Label(rect, v.y.ToString());
	}
}
