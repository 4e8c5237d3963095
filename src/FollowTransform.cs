/*
 * Copies a target transform's position, and optionally its forward direction, onto this object
 * every frame.
 */
using UnityEngine;

[System.Serializable]
public class FollowTransform : MonoBehaviour 
{
	public Transform targetTransform;

	public bool faceForward;

	private Transform thisTransform;

	public virtual void Start()
	{
		// Cached in Start so that Update can read it each frame.
		thisTransform = this.transform;
	}
	
	public virtual void Update()
	{
		thisTransform.position = targetTransform.position;
		if (faceForward) thisTransform.forward = targetTransform.forward;
	}

	public virtual void Main () {}
}
