/*
 * An explosion that removes itself after killtime seconds and plays its sound at a volume taken
 * from the Music object's sv. It reacts to whatever enters its trigger: Block2 objects are swapped
 * for a debris prefab, the player is killed, and Rock or solid Enemy5 objects bleed, play a death
 * sound and are destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class BoomScr : MonoBehaviour
{
	public float killtime;
	public Transform destblock2;
	public Transform blood;
	public Transform snd;
	public Transform deadsnd;
	private Transform sound;
	private MusicScr music;
	
	public virtual void Start()
	{
		Invoke("Expire", killtime);
		music = GameObject.Find("Music").GetComponent<MusicScr>();
		sound = (Transform)Instantiate(snd, transform.position, Quaternion.Euler(270, 0, 0));
		sound.audio.volume = music.sv;
	}
	
	public virtual void Expire()
	{
		Destroy(gameObject);
	}
	
	public virtual void OnTriggerEnter( Collider col  )
	{
		if (col.gameObject.name == "Block2")
		{
			Instantiate(destblock2, col.transform.position, Quaternion.Euler(270, 0, 0));
			Destroy(col.gameObject);
		}
		if (col.gameObject.tag == "Player")
		{
			ControlScr control = GameObject.Find("3rd Person Controller").GetComponent<ControlScr>();
			control.Dead();
		}
		if (col.gameObject.name == "Rock")
		{
			Instantiate(blood, col.transform.position, Quaternion.Euler(270, 0, 0));
			sound = (Transform)Instantiate(deadsnd, col.transform.position, Quaternion.Euler(-90, 0, 0));
			sound.audio.volume = music.sv;
			Destroy(col.gameObject);
		}
		// Trigger colliders named Enemy5 are skipped; only a solid one is killed.
		if (col.gameObject.name == "Enemy5" && !col.isTrigger)
		{
			Instantiate(blood, col.transform.position, Quaternion.Euler(270, 0, 0));
			sound = (Transform)Instantiate(deadsnd, col.transform.position, Quaternion.Euler(-90, 0, 0));
			sound.audio.volume = music.sv;
			Destroy(col.gameObject);
		}
	}
	
	public virtual void Update()
	{
		// The light fades toward zero each frame; at 50 fps the factor is 0.02 * 20 = 0.4, so 40%
		// of the remaining intensity goes per frame.
		light.intensity = Mathf.Lerp(light.intensity, 0, Time.deltaTime * 20);
	}
}
