using System;
using UnityEngine;

[Serializable]
public class DestScr : MonoBehaviour
{
	public float killtime;
	
	public DestScr() {}
	
	public virtual void Start()
	{
		// Removes debris or effects after killtime seconds.
		Invoke("Updatee", killtime);
		return;
	}
	
	public virtual void Updatee()
	{
		Destroy(gameObject);
		return;
	}
	
	public virtual void Main() {}
}
