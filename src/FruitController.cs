/*
 * Stops a fruit when it enters the ground trigger while inFlight is set, making its body kinematic
 * and zeroing its velocity. This class never sets inFlight to true.
 */
using UnityEngine;

[System.Serializable]
public class FruitController : MonoBehaviour {

	private Rigidbody2D rb;
	private PlayerController playerScript;
	[HideInInspector]
	public bool inFlight;
	// Use this for initialization
	void Start () {
		rb = (Rigidbody2D)GetComponent (typeof(Rigidbody2D));
		playerScript = (PlayerController)GameObject.Find ("character_arms_and_bow").GetComponent (typeof(PlayerController));
	}
	
	// Update is called once per frame
	void Update () {
	}

	public virtual void  OnTriggerEnter2D (Collider2D other){
		if (inFlight && other.gameObject.name == "ground") {
			inFlight = false;
			rb.isKinematic = true;
			rb.velocity = Vector3.zero;
		} 

	}
}
