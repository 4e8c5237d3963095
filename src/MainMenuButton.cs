/*
 * Sprite button that loads scene index 0 when released over its collider, showing the pressed
 * sprite while held, and draws a "Main Menu" label on itself. Touch input on iPhone and Android
 * follows a single finger, with touchDown recording whether that finger was last seen over the
 * button. The Windows player uses the left mouse button instead.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuButton : MonoBehaviour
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
		// Scales to a 590-pixel reference height; a 885-pixel screen gives 1.5 and a font size of
		// 30.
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
			
			// With no touch or several touches, control goes to the touchDown branch instead.
			if (Input.touchCount==1) {
				touchDown = true;
				Touch touch = Input.GetTouch(0);
				Vector3 wp = Camera.main.ScreenToWorldPoint (touch.position);
				Vector2 touchPos = new Vector2 (wp.x, wp.y);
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
						// Loads scene 0 when the single touch ends while still over the button.
						Application.LoadLevel (0);						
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
				Application.LoadLevel (0);
			}
		}
		else if (platform == RuntimePlatform.WindowsPlayer) {
			// Press only shows the pressed sprite; the scene loads on release.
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
					Application.LoadLevel (0);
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
		// The label is shifted 88 scaled pixels left and 8 up from the sprite's screen position; y
		// is flipped because GUI coordinates start at the top.
		GUI.Label(new Rect((screenPosition.x-88*pxMultiplier),Screen.height-screenPosition.y-8*pxMultiplier,100*pxMultiplier,100*pxMultiplier),"Main Menu",buttonGUIStyle);
	}
}
