/*
 * After killtime seconds, spawns the boom prefab at the bomb's position, lowers the player
 * controller's bomb count by one, and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class BombScr : MonoBehaviour
{
	public float killtime;
	public Transform boom;
	
	public virtual void Start()
	{
		Invoke("Expire", killtime);
	}
	
	public virtual void Expire()
	{
		Instantiate(boom, transform.position, Quaternion.identity);
		ControlScr control = GameObject.Find("3rd Person Controller").GetComponent<ControlScr>();
		control.bombs = control.bombs - 1;
		Destroy(gameObject);
	}
}
