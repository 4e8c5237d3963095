/*
 * Runs a sprite button that loads the scene at build index 1 when a touch or an editor click is
 * released over it. Start sets the scale factor, label style and renderer shared by Update and
 * OnGUI. Update hit-tests the pointer against this object's 2D collider and switches sprites, and
 * OnGUI draws the two-line "Time Attack" label.
 */
using UnityEngine;

[System.Serializable]
public class TimeAttackButton : MonoBehaviour 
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
		// Divides screen height by a 590-pixel reference, so a 1770-pixel screen yields 3 and a
		// font size of 60.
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
		Vector2 position = new Vector2();
		Touch touch = new Touch();

		if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
		{
			if (Input.touchCount == 1)
			{
				worldPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				
				position = new Vector2(worldPosition.x, worldPosition.y);
				
				// Matches only when the collider found at the point is this button's own.
				if (this.collider2D == Physics2D.OverlapPoint(position))
				{
					// Stays true while the single touch remains over the button, and is cleared
					// when it moves off.
					touchDown = true;

					touch = Input.GetTouch(0);
					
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
							Application.LoadLevel(1);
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
				// When the touch count stops being one after a press over the button, that is also
				// treated as a release and the scene loads.
				touchDown = false;
				buttonSpriteRenderer.sprite = normalSprite;
				Application.LoadLevel(1);
			}
		}
		else if (platform == RuntimePlatform.WindowsEditor)
		{
			if (Input.GetMouseButtonDown(0))
			{
				worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				position = new Vector2(worldPosition.x, worldPosition.y);

				if (this.collider2D == Physics2D.OverlapPoint(position))
				{
					buttonSpriteRenderer.sprite = pressedSprite;
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				position = new Vector2(worldPosition.x, worldPosition.y);
				
				if (this.collider2D == Physics2D.OverlapPoint(position))
				{
					buttonSpriteRenderer.sprite = normalSprite;
					Application.LoadLevel(1);
				}
			}
			else if (Input.GetMouseButton(0))
			{
				// While the button is held, the sprite tracks whether the pointer is still over
				// it, so dragging off shows it unpressed.
				worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				position = new Vector2(worldPosition.x, worldPosition.y);
				
				if (this.collider2D == Physics2D.OverlapPoint(position))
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

		// Screen.height minus the screen y flips the bottom-origin coordinate into the top-origin
		// system that GUI rectangles use.
		GUI.Label(
			new Rect(
				screenPosition.x - (60 * pxMultiplier),
				Screen.height - screenPosition.y - (20 * pxMultiplier),
				100.0f * pxMultiplier,
				100.0f * pxMultiplier
			),
			" Time\nAttack",
			buttonGUIStyle
		);
	}

	public virtual void Main () {}
}
