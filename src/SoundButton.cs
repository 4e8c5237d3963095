/*
 * Pins a sprite button to a fixed screen position every frame and hit-tests pointer input against
 * its 2D collider, logging a message on an editor click over it. Start caches the platform, the
 * renderer and a PlayerController found by object name.
 */
using UnityEngine;

[System.Serializable]
public class SoundButton : MonoBehaviour 
{
	[HideInInspector]
	public RuntimePlatform platform;

	private SpriteRenderer buttonSpriteRenderer;

	private PlayerController playerScript;
	private bool isPaused;

	public Vector3 screenPosition;

	public virtual void pauseGame () {}

	public virtual void Start ()
	{
		platform = Application.platform;
	
		playerScript = (PlayerController) GameObject.Find("character_arms_and_bow").GetComponent(typeof(PlayerController));

		buttonSpriteRenderer = (SpriteRenderer) this.gameObject.GetComponent(typeof(SpriteRenderer));

		// On a 1280x720 screen, integer division gives x = 1280 - 85 - 128 = 1067 and y = 72; z is
		// the depth in front of the camera.
		screenPosition = new Vector3((Screen.width - (Screen.width / 15) - 128), Screen.height / 10, 95.0f);
	}

	public virtual void Update ()
	{
		Vector3 worldPosition = new Vector3();
		Vector2 touchPosition = new Vector2();
		
		if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
		{
			if (Input.touchCount == 1)
			{
				worldPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				
				touchPosition = new Vector2(worldPosition.x, worldPosition.y);
				
				if (this.collider2D == Physics2D.OverlapPoint(touchPosition))
				{
				}
			}
		}
		else if (platform == RuntimePlatform.WindowsEditor)
		{
			// Editor clicks are examined only while isPaused is false.
			if (!isPaused && Input.GetMouseButtonDown(0))
			{
				worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				touchPosition = new Vector2(worldPosition.x, worldPosition.y);
			
				if (this.collider2D == Physics2D.OverlapPoint(touchPosition))
					Debug.Log("Sound");
			}
		}
		
		this.transform.position = Camera.main.ScreenToWorldPoint(screenPosition);
	}

	public virtual void Main () {}
}
