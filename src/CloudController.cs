/*
 * Drifts a cloud sideways at windSpeed and wraps it 650 units back when it reaches an edge
 * trigger, giving it a fresh random sprite. The cloud named cloud_9 also awards 100 points the
 * first time an arrow clone enters it.
 */
using UnityEngine;

[System.Serializable]
public class CloudController : MonoBehaviour {
	
	
	public float windSpeed;
	public Sprite[] cloudSprites;
	private Rigidbody2D cloudRB;
	private SpriteRenderer cloudSpriteRenderer;
	private PlayerController playerScript;
	private bool hitCloud9;

	// Use this for initialization
	void Start () {
		cloudSpriteRenderer = (SpriteRenderer)GetComponent (typeof(SpriteRenderer));
		// The integer form of Random.Range excludes the upper bound, so any index from 0 to
		// Length-1 can be picked; an empty array makes the lookup throw.
		cloudSpriteRenderer.sprite = cloudSprites [Random.Range (0,cloudSprites.Length)];
		cloudRB = (Rigidbody2D)GetComponent (typeof(Rigidbody2D));
		playerScript = (PlayerController)GameObject.Find ("character_arms_and_bow").GetComponent (typeof(PlayerController));
		hitCloud9 = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Velocity is overwritten every frame, so gravity or collisions cannot change the drift
		// for longer than one frame.
		cloudRB.velocity = new Vector3 (windSpeed, 0, 0);
	}
	
	public virtual void  OnTriggerEnter2D (Collider2D other){
		if (other.gameObject.name == "cloud_edge_right") {
			cloudSpriteRenderer.sprite = cloudSprites [Random.Range (0,cloudSprites.Length)];
			// The right edge moves the cloud left by 650 so it reenters from the opposite side,
			// and the left edge mirrors this.
			transform.position = new Vector3(transform.position.x-650, transform.position.y, transform.position.z);
		}
		else if (other.gameObject.name == "cloud_edge_left") {
			cloudSpriteRenderer.sprite = cloudSprites [Random.Range (0,cloudSprites.Length)];
			transform.position = new Vector3(transform.position.x+650, transform.position.y, transform.position.z);
		}
		else if (this.name=="cloud_9" && other.gameObject.name=="arrow(Clone)" && hitCloud9==false) {
			playerScript.points+=100;
			hitCloud9=true;
		}

	}
}
