/*
 * Keeps a pause button pinned near the top-right corner and toggles the player's pause state when
 * it is pressed. A press resumes the game if the player is paused, otherwise pauses it if the
 * player is in play. On touch devices, buttonDown lets only one Began phase toggle until a touch
 * ends.
 */
using UnityEngine;

[System.Serializable]
public class PauseButton : MonoBehaviour {
	[HideInInspector]
	public RuntimePlatform platform;
	private SpriteRenderer buttonSpriteRenderer;
	private PlayerController playerScript;
	public Vector3 screenPosition;
	private bool buttonDown;

	// Use this for initialization
	void Start () {
		platform = Application.platform;
		playerScript = (PlayerController)GameObject.Find ("character_arms_and_bow").GetComponent (typeof(PlayerController));
		buttonSpriteRenderer = (SpriteRenderer)this.gameObject.GetComponent (typeof(SpriteRenderer));
		// Integer division sets x one fifteenth of the width in from the right and y a tenth of
		// the height up, 95 units from the camera; on a 1500x600 screen that is (1400, 60, 95).
		screenPosition = new Vector3 (Screen.width-Screen.width/15 , Screen.height/10, 95);
		buttonDown = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android) {			
			if (Input.touchCount==1) {
				Touch touch = Input.GetTouch(0);
				Vector3 wp = Camera.main.ScreenToWorldPoint (touch.position);
				Vector2 touchPos = new Vector2 (wp.x, wp.y);
				if (this.collider2D == Physics2D.OverlapPoint(touchPos)) {
					if(touch.phase == TouchPhase.Began && !buttonDown){
						// Reads the player's own state, so a pause from elsewhere resumes here too.
						if(playerScript.isPaused) {
							playerScript.resumeGame();
						}
						else if (playerScript.inPlay){
							playerScript.pauseGame();
						}	
						buttonDown=true;
					}
				}
				// Cleared by any Ended touch, on or off the button, so the next tap can toggle
				// again.
				if(touch.phase == TouchPhase.Ended) buttonDown = false;
			} 
		}
		
		else if (platform == RuntimePlatform.WindowsPlayer) {
			if (Input.GetMouseButtonDown(0)) {
				Vector3 wp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Vector2 touchPos = new Vector2 (wp.x, wp.y);							
				// The else binds to the inner if, so pauseGame runs only for a click on the button
				// while the player is not paused.
				if (this.collider2D == Physics2D.OverlapPoint(touchPos))
					if(playerScript.isPaused) {
						playerScript.resumeGame();
					}
				else if (playerScript.inPlay){
					playerScript.pauseGame();
				}						
			}
		}
		
		// Recomputed every frame, so the button stays at the same screen spot as the camera moves.
		transform.position = Camera.main.ScreenToWorldPoint (screenPosition);
	}
}
