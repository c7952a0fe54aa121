/*
 * Stores serializable two-dimensional minimum and maximum values, both defaulting to zero.
 */
using UnityEngine;

[System.Serializable]
public class Boundary {
	
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}
