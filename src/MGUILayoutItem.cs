/*
 * Stores a target object's position, rotation and scale for layout, with an optional object to
 * snap to.
 */
using UnityEngine;

public class MGUILayoutItem
{
	public MGBaseObject layoutTarget;
	
	public Vector3 tPosition = Vector3.zero;
	public Vector3 tRotation = Vector3.one;
	public Vector3 tScale = Vector3.one;
	
	public bool snapToWorldSpace = true;
	
	public GameObject snapTarget;
}
