/*
 * Runs a sprite button that reloads the currently loaded scene when a touch or an editor mouse
 * click is released over it. Start computes the shared scale factor, label style and renderer.
 * Update hit-tests the pointer against this object's 2D collider each frame and swaps the pressed
 * and normal sprites, while OnGUI draws the "Replay" label near the button. Other platforms get no
 * input handling.
 */
using UnityEngine;

[System.Serializable]
public class ReplayButton : MonoBehaviour 
{
	[HideInInspector]
	public RuntimePlatform platform;
	private GUIStyle buttonGUIStyle;
	public Font buttonFont;

	public Sprite normalSprite;
	public Sprite pressedSprite;

	private SpriteRenderer buttonSpriteRenderer;
	
	private bool touchDown;
	private float pxMultiplier;

	public virtual void Start ()
	{
		// Ratio of screen height to a 590-pixel reference that scales the font size and label
		// offsets; a 295-pixel screen gives 0.5 and a font size of 10.
		pxMultiplier = Screen.height / 590.0f;

		platform = Application.platform;
		
		buttonGUIStyle = new GUIStyle();
		buttonGUIStyle.font = buttonFont;
		buttonGUIStyle.fontSize = (int)(20 * pxMultiplier);
		buttonGUIStyle.normal.textColor = new Color(0.546f, 0.379f, 0.051f, 1.0f);
		
		buttonSpriteRenderer = (SpriteRenderer) this.gameObject.GetComponent(typeof(SpriteRenderer));

		touchDown = false;
	}

	public virtual void Update ()
	{
		Vector3 worldPosition = new Vector3();
		Vector2 touchPosition = new Vector2();
		Touch touch = new Touch();

		if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
		{
			if (Input.touchCount == 1)
			{
				touch = Input.GetTouch(0);
				worldPosition = Camera.main.ScreenToWorldPoint(touch.position);
				
				touchPosition = new Vector2(worldPosition.x, worldPosition.y);
				
				if (this.collider2D == Physics2D.OverlapPoint(touchPosition))
				{
					// Set only while the single touch is over the button, and cleared when it
					// moves off, so only a release after a press over the button reaches the
					// reload below.
					touchDown = true;
					
					// Moved and Canceled phases fall through without changing the sprite.
					switch (touch.phase)
					{
						case TouchPhase.Began:
							buttonSpriteRenderer.sprite = pressedSprite;
							break;
						
						case TouchPhase.Stationary:
							buttonSpriteRenderer.sprite = pressedSprite;
							break;
						
						case TouchPhase.Ended:
							buttonSpriteRenderer.sprite = normalSprite;
							Application.LoadLevel(Application.loadedLevel);
							break;
					}
				}
				else
				{
					buttonSpriteRenderer.sprite = normalSprite;
					touchDown = false;
				}
			}
			else if (touchDown == true)
			{
				// Once the touch count stops being one after a press over the button, the release
				// is handled here and the scene reloads.
				touchDown = false;
				buttonSpriteRenderer.sprite = normalSprite;
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		else if (platform == RuntimePlatform.WindowsEditor)
		{
			if (Input.GetMouseButtonDown(0))
			{
				worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				touchPosition = new Vector2(worldPosition.x, worldPosition.y);
				
				if (this.collider2D == Physics2D.OverlapPoint(touchPosition))
				{
					buttonSpriteRenderer.sprite = pressedSprite;
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				touchPosition = new Vector2(worldPosition.x, worldPosition.y);
				
				if (this.collider2D == Physics2D.OverlapPoint(touchPosition))
				{
					buttonSpriteRenderer.sprite = normalSprite;
					Application.LoadLevel(Application.loadedLevel);
				}
			}
			else if (Input.GetMouseButton(0))
			{
				worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				touchPosition = new Vector2(worldPosition.x, worldPosition.y);
				
				if (this.collider2D == Physics2D.OverlapPoint(touchPosition))
				{
					buttonSpriteRenderer.sprite = pressedSprite;
				}
				else
				{
					buttonSpriteRenderer.sprite = normalSprite;
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		Vector3 screenPosition = Camera.main.WorldToScreenPoint(transform.position);

		// Subtracting from Screen.height converts the bottom-origin screen y into the top-origin y
		// that GUI rectangles use.
		GUI.Label(
			new Rect(
				screenPosition.x - (60 * pxMultiplier),
				Screen.height - screenPosition.y - (8 * pxMultiplier),
				100.0f * pxMultiplier,
				100.0f * pxMultiplier
			),
			"Replay",
			buttonGUIStyle
		);
	}

	public virtual void Main () {}
}
