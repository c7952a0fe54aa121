/*
 * Each frame moves this object onto a target's position, and also matches its forward direction
 * when faceForward is set.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour
{
	public Transform targetTransform;
	public bool faceForward = false;
	private Transform thisTransform;
	
	public void Start ()
	{
		// Caches the transform once for reuse in Update.
		thisTransform = transform;
 	}
			
	// Update is called once per frame
	public void Update ()
	{
		thisTransform.position = targetTransform.position;
		
		if(faceForward)
		{
			thisTransform.forward = targetTransform.forward;
		}
	}
}
