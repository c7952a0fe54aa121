/*
 * Destroys its own GameObject killtime seconds after it starts.
 */
using System;
using UnityEngine;

[Serializable]
public class DestScr : MonoBehaviour
{
	public float killtime;
	
	public virtual void Start()
	{
		Invoke("Expire", killtime);
	}
	
	public virtual void Expire()
	{
		Destroy(gameObject);
	}
}
