/*
 * Draws a "Paused!" heading and the player's score beside the pause window. The score is captured
 * once in Start, so it shows the points from when this object started, not later updates.
 */
using UnityEngine;

[System.Serializable]
public class PauseWindowController : MonoBehaviour
{
	private GUIStyle windowGUIStyle;
	public Font windowFont;
	private int playerScore;
	private PlayerController playerScript;
	private float pxMultiplier;

	// Use this for initialization
	void Start () {
		pxMultiplier = Screen.height / 590f;
		windowGUIStyle = new GUIStyle();
		windowGUIStyle.font = windowFont;
		windowGUIStyle.fontSize = (int)(30*pxMultiplier);
		windowGUIStyle.normal.textColor = new Color(0.546f,0.379f,0.051f,1);	
		windowGUIStyle.alignment = TextAnchor.UpperRight;
		playerScript = (PlayerController)GameObject.Find ("character_arms_and_bow").GetComponent (typeof(PlayerController));
		playerScore = playerScript.points;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI(){
		Vector3 screenPosition;
		screenPosition = Camera.main.WorldToScreenPoint (transform.position);
		// The style is shared, so it switches to centred alignment for the heading and back to
		// right alignment for the score on every pass.
		windowGUIStyle.alignment = TextAnchor.UpperCenter;
		GUI.Label(new Rect(screenPosition.x-40*pxMultiplier,Screen.height-screenPosition.y-170*pxMultiplier,100*pxMultiplier,100*pxMultiplier),"Paused!",windowGUIStyle);
		windowGUIStyle.alignment = TextAnchor.UpperRight;
		// The score is right-aligned in four characters, so 120 shows as "Score: 120".
		GUI.Label(new Rect(screenPosition.x+50*pxMultiplier,Screen.height-screenPosition.y-100*pxMultiplier,100*pxMultiplier,100*pxMultiplier),"Score:"+string.Format("{0,4}",playerScore),windowGUIStyle);		
	}
}
