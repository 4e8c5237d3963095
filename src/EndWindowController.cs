/*
 * Shows the end-of-game score and best score beside this object's screen position, highlighting
 * the best when the player set a new high score. The player's points, the new-high-score flag and
 * the PlayerPrefs value under the player's highscore key are read once in Start. Later changes to
 * them do not appear on screen.
 */
using UnityEngine;

[System.Serializable]
public class EndWindowController : MonoBehaviour
{
	private GUIStyle windowGUIStyle;
	public Font windowFont;
	private int playerScore,bestScore;
	public bool newHighScore;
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
		// PlayerPrefs.GetInt returns 0 when the key has never been saved.
		bestScore = PlayerPrefs.GetInt (playerScript.highscoreKey);
		newHighScore = playerScript.newHighscore;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI(){
		Vector3 screenPosition;
		screenPosition = Camera.main.WorldToScreenPoint (transform.position);
		// "{0,4}" right-aligns the number in four characters, so a score of 7 renders as "Score:
		// 7".
		GUI.Label(new Rect(screenPosition.x+40*pxMultiplier,Screen.height-screenPosition.y-170*pxMultiplier,100*pxMultiplier,100*pxMultiplier),"Score:"+string.Format("{0,4}",playerScore),windowGUIStyle);
		if(newHighScore) 
			windowGUIStyle.normal.textColor = new Color(1f,0.379f,0.051f,1);	
		GUI.Label(new Rect(screenPosition.x+40*pxMultiplier,Screen.height-screenPosition.y-100*pxMultiplier,100*pxMultiplier,100*pxMultiplier),"Best:"+string.Format("{0,4}",bestScore),windowGUIStyle);
		windowGUIStyle.normal.textColor = new Color(0.546f,0.379f,0.051f,1);	
	}
}
