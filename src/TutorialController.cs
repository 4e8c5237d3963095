/*
 * Plays the tutorialSprites in order three times on this object's renderer, 0.25 seconds per
 * sprite, then destroys the object; four sprites run for three seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialController : MonoBehaviour 
{
	public Sprite[] tutorialSprites;

	private SpriteRenderer tutorialSpriteRenderer;

	public virtual void Start()
	{
		tutorialSpriteRenderer = (SpriteRenderer) this.gameObject.GetComponent(typeof(SpriteRenderer));

		StartCoroutine(StartTutorialSlideShow());
	}

	public virtual IEnumerator StartTutorialSlideShow()
	{
		for (int i = 0; i < 3; i++)
		{
			foreach (Sprite sprite in tutorialSprites)
			{
				tutorialSpriteRenderer.sprite = sprite;
				yield return new WaitForSeconds(0.25f);
			}
		}

		// With an empty array no yield occurs, so this runs during the StartCoroutine call in
		// Start.
		Destroy(this.gameObject);
	}

	public virtual void Update () {}

	public virtual void Main () {}
}
