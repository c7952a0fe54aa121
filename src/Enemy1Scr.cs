/*
 * Moves an enemy diagonally at spd units per second, starting left and up, and bounces it off
 * surfaces. On each collision, short raycasts on each side decide which axis to reverse, and every
 * reversal gives it a new random spin.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy1Scr : MonoBehaviour
{
	private Transform t;
	public float spd;
	/// <summary>
	/// Direction signs, -1 or 1 per axis.
	/// </summary>
	private float dirx = -1;
	private float diry = 1;
	
	public virtual void Start()
	{
		t = transform;
		// Range with int arguments returns an integer from -3 to 2, since the upper bound is
		// excluded.
		rigidbody.angularVelocity = new Vector3(UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3));
	}
	
	public virtual void Update()
	{
		// Position is set directly rather than through the rigidbody, one axis at a time.
		Vector3 pos = t.position;
		pos.x = t.position.x + spd * dirx * Time.deltaTime;
		t.position = pos;
		pos = t.position;
		pos.y = t.position.y + spd * diry * Time.deltaTime;
		t.position = pos;
	}
	
	public virtual void OnCollisionEnter( Collision col  )
	{
		// Two rays 0.25 apart horizontally reach 0.5 units down; a hit means ground below, so
		// vertical motion turns upward.
		if (Physics.Raycast(t.position + new Vector3(0.25f, 0, 0), -Vector3.up, 0.5f) || Physics.Raycast(t.position + new Vector3(-0.25f, 0, 0), -Vector3.up, 0.5f))
		{
			diry = 1;
			rigidbody.angularVelocity = new Vector3(UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3));
		}
		// Checked after the floor test, so a ceiling hit wins when both rays hit.
		if (Physics.Raycast(t.position + new Vector3(0.25f, 0, 0), Vector3.up, 0.5f) || Physics.Raycast(t.position + new Vector3(-0.25f, 0, 0), Vector3.up, 0.5f))
		{
			diry = -1;
			rigidbody.angularVelocity = new Vector3(UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3));
		}
		// Same test sideways with rays offset vertically; a wall on the right, checked next,
		// overrides a wall on the left.
		if (Physics.Raycast(t.position + new Vector3(0, 0.25f, 0), -Vector3.right, 0.5f) || Physics.Raycast(t.position + new Vector3(0, -0.25f, 0), -Vector3.right, 0.5f))
		{
			dirx = 1;
			rigidbody.angularVelocity = new Vector3(UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3));
		}
		if (Physics.Raycast(t.position + new Vector3(0, 0.25f, 0), Vector3.right, 0.5f) || Physics.Raycast(t.position + new Vector3(0, -0.25f, 0), Vector3.right, 0.5f))
		{
			dirx = -1;
			rigidbody.angularVelocity = new Vector3(UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3), UnityEngine.Random.Range(-3, 3));
		}
	}
}
