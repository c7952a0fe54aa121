using System;
using UnityEngine;

[Serializable]
public class DestScr : MonoBehaviour
{
	public float killtime;
	
	public virtual void Start()
	{
		// Removes debris or effects after killtime seconds.
		Invoke("Updatee", killtime);
	}
	
	public virtual void Updatee()
	{
		Destroy(gameObject);
	}
}
