/*
 * Each physics step sets the rigidbody's velocity toward the player.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy2Scr : MonoBehaviour
{
	private Rigidbody r;
	private Transform player;
	public float spd;
	
	public virtual void Start()
	{
		r = rigidbody;
		player = GameObject.Find("3rd Person Controller").GetComponent<Transform>();
	}
	
	public virtual void FixedUpdate()
	{
		// In FixedUpdate deltaTime is the fixed step: spd 100 at 0.02 s gives 2 units/s.
		r.velocity = (player.position - r.position).normalized * spd * Time.deltaTime;
	}
}
