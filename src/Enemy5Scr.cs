/*
 * An enemy that turns to face the player along x, throws a spinning bomb toward that side every 3
 * to 6 seconds, and jumps away from slow bombs inside its trigger while standing on ground.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy5Scr : MonoBehaviour
{
	private Transform player;
	private Transform t;
	private float targetYrot;
	private int dir;
	public Rigidbody bomb;
	private Rigidbody bombRB;
	private Rigidbody r;
	private bool nowjump;
	
	public virtual void Start()
	{
		player = GameObject.Find("3rd Person Controller").GetComponent<Transform>();
		t = transform;
		r = rigidbody;
		// Integer Range excludes the upper bound, so the delay is 3 to 6 whole seconds; Fire
		// reschedules itself the same way.
		Invoke("Fire", UnityEngine.Random.Range(3, 7));
	}
	
	public virtual void Update()
	{
		// When the x positions are equal neither branch runs, keeping the previous facing and dir.
		if (t.position.x < player.position.x)
		{
			targetYrot = 2;
			dir = 1;
		}
		if (t.position.x > player.position.x)
		{
			targetYrot = 180;
			dir = 0;
		}
		Quaternion rot = t.localRotation;
		Vector3 euler = rot.eulerAngles;
		// The yaw moves a deltaTime * 3 fraction of the remaining angle each frame, easing into
		// the turn.
		euler.y = Mathf.Lerp(t.localRotation.eulerAngles.y, targetYrot, Time.deltaTime * 3);
		rot.eulerAngles = euler;
		t.localRotation = rot;
	}
	
	public virtual void Fire()
	{
		Vector3 spin;
		// dir 1 means the player is to the right: the bomb starts 0.1 right and flies up-right at
		// 5 * sqrt(2), about 7.07 units/s.
		if (dir == 1)
		{
			bombRB = (Rigidbody)Instantiate(bomb, t.position + new Vector3(0.1f, 0, 0), Quaternion.Euler(270, 0, 0));
			bombRB.velocity = new Vector3(1, 1, 0) * 5;
			spin = bombRB.angularVelocity;
			// Random z spin of 10 to 19 radians per second.
			spin.z = UnityEngine.Random.Range(10, 20);
			bombRB.angularVelocity = spin;
		}
		else
		{
			bombRB = (Rigidbody)Instantiate(bomb, t.position + new Vector3(-0.1f, 0, 0), Quaternion.Euler(270, 0, 0));
			bombRB.velocity = new Vector3(-1, 1, 0) * 5;
			spin = bombRB.angularVelocity;
			spin.z = UnityEngine.Random.Range(10, 20);
			bombRB.angularVelocity = spin;
		}
		Invoke("Fire", UnityEngine.Random.Range(3, 7));
	}
	
	public virtual void OnTriggerStay( Collider col  )
	{
		if (col.gameObject.tag == "bomb")
		{
			Vector3 vel;
			// Only bombs moving slower than 1 unit/s along x, nearly resting, cause a dodge.
			if (col.rigidbody.velocity.x < 1)
			{
				if (col.rigidbody.velocity.x > -1)
				{
					// A jump needs ground within 0.55 units below.
					if (Physics.Raycast(t.position, -Vector3.up, 0.55f))
					{
						// A bomb on the left makes it jump up at 5 and right at 2; a wall within
						// 0.55 on the right flips x to -2, and the else branch mirrors this.
						if (col.transform.position.x < t.position.x)
						{
							vel = r.velocity;
							vel.y = 5;
							r.velocity = vel;
							vel = r.velocity;
							vel.x = 2;
							r.velocity = vel;
							if (Physics.Raycast(t.position, Vector3.right, 0.55f))
							{
								vel = r.velocity;
								vel.x = -2;
								r.velocity = vel;
							}
						}
						else
						{
							vel = r.velocity;
							vel.y = 5;
							r.velocity = vel;
							vel = r.velocity;
							vel.x = -2;
							r.velocity = vel;
							if (Physics.Raycast(t.position, -Vector3.right, 0.55f))
							{
								vel = r.velocity;
								vel.x = 2;
								r.velocity = vel;
							}
						}
					}
				}
			}
		}
	}
}
