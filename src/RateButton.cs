/*
 * Drives a sprite button that swaps between its normal and pressed sprites on touch or editor
 * mouse input, and opens a URL when the press is released over it. Start fixes the scale factor,
 * label style and renderer that Update and OnGUI share. Update hit-tests the pointer against this
 * object's 2D collider, and OnGUI draws the "Rate" label over the button's screen position. Input
 * is handled only on Android, iPhone and the Windows editor.
 */
using UnityEngine;

[System.Serializable]
public class RateButton : MonoBehaviour 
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
		// Scales GUI sizes against a 590-pixel-tall reference; on a 1180-pixel screen this gives
		// 2, so the font size becomes 40.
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
				// Set before the hit test and cleared on a miss, so it stays true only while the
				// single touch is over the button.
				touchDown = true;

				worldPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				
				position = new Vector2(worldPosition.x, worldPosition.y);
				
				// True only when the collider found at the touch point is this button's own.
				if (collider2D == Physics2D.OverlapPoint(position))
				{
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
							touchDown = false;
							string androidURL = "market://details?id=" + "com.examplestudio.bowgame";
							Application.OpenURL(androidURL);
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
				// Reached when the touch count is no longer one after a press over the button;
				// this also counts as a release and opens the URL.
				touchDown = false;
				buttonSpriteRenderer.sprite = normalSprite;
				string androidURL = "market://details?id=" + "com.examplestudio.bowgame";
				Application.OpenURL(androidURL);
			}
		}
		else if (platform == RuntimePlatform.WindowsEditor)
		{
			if (Input.GetMouseButtonDown(0))
			{
				worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				position = new Vector2(worldPosition.x, worldPosition.y);

				if (collider2D == Physics2D.OverlapPoint(position))
				{
					buttonSpriteRenderer.sprite = pressedSprite;
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				position = new Vector2(worldPosition.x, worldPosition.y);
				
				if (collider2D == Physics2D.OverlapPoint(position))
				{
					buttonSpriteRenderer.sprite = normalSprite;
					string androidURL = "market://details?id=" + "com.examplestudio.bowgame";
					Application.OpenURL(androidURL);
				}
			}
			else if (Input.GetMouseButton(0))
			{
				worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				position = new Vector2(worldPosition.x, worldPosition.y);
				
				if (collider2D == Physics2D.OverlapPoint(position))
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

		// GUI rectangles measure y from the top while WorldToScreenPoint measures it from the
		// bottom, hence the subtraction from Screen.height.
		GUI.Label(
			new Rect(
				screenPosition.x - (40 * pxMultiplier),
				Screen.height - screenPosition.y - (10 * pxMultiplier),
				100.0f * pxMultiplier,
				100.0f * pxMultiplier
			),
			"Rate",
			buttonGUIStyle
		);
	}

	public virtual void Main () {}
}
