/*
 * Sprite button that quits the application when released over its collider, swapping between
 * pressed and normal sprites during the press and drawing an "Exit" label above itself on each GUI
 * pass. On iPhone and Android it tracks one finger and uses touchDown to quit when that touch ends
 * or disappears over the button. On the Windows player it reads left mouse button down, up and
 * hold.
 */
using UnityEngine;

[System.Serializable]
public class ExitButton : MonoBehaviour
{
	[HideInInspector]
	public RuntimePlatform platform;
	private GUIStyle buttonGUIStyle;
	public Font buttonFont;
	public Sprite normalSprite,pressedSprite;
	private SpriteRenderer buttonSpriteRenderer;
	private bool touchDown;
	private float pxMultiplier;

	// Use this for initialization
	void Start () {
		// 590 pixels is the reference height; at 295 pixels the factor is 0.5 and the font size is
		// 10.
		pxMultiplier = Screen.height / 590f;
		platform = Application.platform;
		
		buttonGUIStyle = new GUIStyle();
		buttonGUIStyle.font = buttonFont;
		buttonGUIStyle.fontSize = (int)(20*pxMultiplier);
		buttonGUIStyle.normal.textColor = new Color(0.546f,0.379f,0.051f,1);
		buttonSpriteRenderer = (SpriteRenderer)this.gameObject.GetComponent (typeof(SpriteRenderer));
		touchDown = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android) {
			
			if (Input.touchCount==1) {
				// Set on every single-touch frame and cleared below when the touch is off the
				// button, so it ends up meaning the touch was over the button this frame.
				touchDown = true;
				Touch touch = Input.GetTouch(0);
				Vector3 wp = Camera.main.ScreenToWorldPoint (touch.position);
				Vector2 touchPos = new Vector2 (wp.x, wp.y);
				// Only the touch phase over the button decides the sprite; Moved and Canceled fall
				// to the default case and leave the sprite unchanged.
				if (this.collider2D == Physics2D.OverlapPoint(touchPos)){
					switch(touch.phase){
					case TouchPhase.Began:
						buttonSpriteRenderer.sprite = pressedSprite;
						break;
					case TouchPhase.Stationary:
						buttonSpriteRenderer.sprite = pressedSprite;
						break;
					case TouchPhase.Ended:
						buttonSpriteRenderer.sprite = normalSprite;
						Application.Quit();						
						break;
					default: break;
					}
					
				}
				else{
					buttonSpriteRenderer.sprite = normalSprite;
					touchDown = false;
				}
			} 
			else if (touchDown==true) {
				touchDown = false;
				buttonSpriteRenderer.sprite = normalSprite;
				Application.Quit();
			}
		}
		else if (platform == RuntimePlatform.WindowsPlayer) {
			// Press and release are tested on their own frames, so pressing elsewhere and
			// releasing over the button still quits.
			if (Input.GetMouseButtonDown(0)) {
				Vector3 wp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Vector2 touchPos = new Vector2 (wp.x, wp.y);							
				if (this.collider2D == Physics2D.OverlapPoint(touchPos))
					buttonSpriteRenderer.sprite = pressedSprite; 
				
			}
			else if (Input.GetMouseButtonUp(0)) {
				Vector3 wp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Vector2 touchPos = new Vector2 (wp.x, wp.y);							
				if (this.collider2D == Physics2D.OverlapPoint(touchPos)) {
					buttonSpriteRenderer.sprite = normalSprite;
					Application.Quit();
				}
			}
			else if (Input.GetMouseButton(0)) {
				Vector3 wp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Vector2 touchPos = new Vector2 (wp.x, wp.y);							
				if (this.collider2D == Physics2D.OverlapPoint(touchPos))
					buttonSpriteRenderer.sprite = pressedSprite;
				else buttonSpriteRenderer.sprite = normalSprite;
			} 
		}
	}
	
	void OnGUI(){
		Vector3 screenPosition;
		screenPosition = Camera.main.WorldToScreenPoint (transform.position);
		// The label rectangle sits 40 scaled pixels left of the sprite's centre and 10 above it,
		// with y flipped from screen to GUI coordinates.
		GUI.Label(new Rect((screenPosition.x-40f*pxMultiplier),Screen.height-screenPosition.y-10*pxMultiplier,100*pxMultiplier,100*pxMultiplier),"Exit",buttonGUIStyle);
	}
}
