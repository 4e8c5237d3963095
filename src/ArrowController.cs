/*
 * Orients a flying arrow along its velocity every frame and freezes or restores its physics when
 * the game pauses. It also stops the arrow when it touches the ground or the target back. Either
 * stop clears the player's current-arrow reference, and a target hit also adds 10 points and one
 * hit to the player's counters. resumeArrow depends on suspendArrow running first, because it
 * restores the velocity that suspendArrow saved.
 */
using UnityEngine;
using System;

[Serializable]

public class ArrowController : MonoBehaviour
{
	private Rigidbody2D rb;
	private PlayerController playerScript;
	[HideInInspector]
	public bool inFlight;
	private float angle;
	private Vector2 suspendedVelocity;
	private float suspendedAngle;
	private bool isSuspended;
	public AudioClip impactSound;
	/// <summary>
	/// Saves the last computed angle as well as the velocity, so Update can hold the rotation fixed
	/// while the body is kinematic and its velocity no longer tracks flight.
	/// </summary>
	public virtual void  suspendArrow (){
		isSuspended = true;
		suspendedAngle = angle;
		suspendedVelocity = rb.velocity;
		rb.isKinematic = true;
	}
	
	public virtual void  resumeArrow (){
		rb.isKinematic = false;
		rb.velocity = suspendedVelocity;
		isSuspended = false;
	}
	
	public virtual void  Start (){
		inFlight = false;
		isSuspended = false;
		rb = (Rigidbody2D)GetComponent (typeof(Rigidbody2D));
		playerScript = (PlayerController)GameObject.Find ("character_arms_and_bow").GetComponent (typeof(PlayerController));
	}
	
	public virtual void  Update (){
		if (inFlight) {
			if (isSuspended)
				angle = suspendedAngle;
			else {
				// Vector2.Angle only returns 0 to 180, so the sign is flipped while falling; a
				// velocity of (1,-1) gives 45, then -45, and the arrow tips downward.
				angle = Vector2.Angle (rb.velocity, Vector2.right);
				if (!(rb.velocity.y >= 0))
					angle = -angle;
			}
			transform.eulerAngles = new Vector3 (0, 0, angle);
		}
	}
	
	public virtual void  OnTriggerEnter2D (Collider2D other){
		if (inFlight && other.gameObject.name == "ground") {
			inFlight = false;
			rb.isKinematic = true;
			rb.velocity = Vector3.zero;
			// Clears the player's reference only when it points at this arrow, so a newer arrow
			// that is already current stays current.
			if (playerScript.currentArrow && this.gameObject == playerScript.currentArrow.gameObject)
				playerScript.currentArrow = null;
			audio.PlayOneShot (impactSound);
		} else if (other.gameObject.name == "target_back") {
			inFlight = false;
			rb.isKinematic = true;
			rb.velocity = Vector3.zero;
			if (playerScript.currentArrow && this.gameObject == playerScript.currentArrow.gameObject)
				playerScript.currentArrow = null;
			audio.PlayOneShot (impactSound);
			
			Debug.Log ("Target Hit");
			
			playerScript.points += 10;
			playerScript.hitCount += 1;
			
		}
		else if (other.gameObject.name == "fruit") {
		}
	}
}
