/*
 * Moves the main camera horizontally to line up with this object's x position at start, keeping
 * the camera's y and z.
 */
using UnityEngine;

[System.Serializable]
public class TargetController : MonoBehaviour 
{
	public float maxVariability;

	public virtual void Start () 
	{
		Camera.main.transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
	}
	
	public virtual void Update () 
	{
	}

	public virtual void Main () {}
}
