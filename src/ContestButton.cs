/*
 * Sprite button that loads scene index 2 when released over its own collider, showing the pressed
 * sprite while held, and draws a " Classic" label over itself in immediate-mode GUI. On iPhone and
 * Android it follows a single touch and uses touchDown to remember that the last such touch was
 * over the button. On the Windows player it follows the left mouse button, and on other platforms
 * it handles no input.
 */
using UnityEngine;

[System.Serializable]
public class ContestButton : MonoBehaviour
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
		// Scales GUI sizes against a 590-pixel reference height; on a 1180-pixel screen the factor
		// is 2, so the font size is 40.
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
			
			// Counts only exactly one finger; with none or several, the touchDown branch below
			// runs instead.
			if (Input.touchCount==1) {
				touchDown = true;
				Touch touch = Input.GetTouch(0);
				Vector3 wp = Camera.main.ScreenToWorldPoint (touch.position);
				Vector2 touchPos = new Vector2 (wp.x, wp.y);
				// Compares this collider with the single collider that OverlapPoint reports at the
				// touch point.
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
						Application.LoadLevel (2);						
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
				Application.LoadLevel (2);
			}
		}
		else if (platform == RuntimePlatform.WindowsPlayer) {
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
					Application.LoadLevel (2);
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
		// WorldToScreenPoint measures y up from the bottom while GUI.Label measures down from the
		// top, hence Screen.height minus y.
		screenPosition = Camera.main.WorldToScreenPoint (transform.position);
		GUI.Label(new Rect((screenPosition.x-88*pxMultiplier),Screen.height-screenPosition.y-10*pxMultiplier,100*pxMultiplier,100*pxMultiplier)," Classic",buttonGUIStyle);
	}
}
