using UnityEngine;

[System.Serializable]
public class Boundary
{
	/// <summary>
	/// Defines the min x and y coordinates.
	/// </summary>
	public Vector2 min;
	
	/// <summary>
	/// Defines the max x and y coordinates.
	/// </summary>
	public Vector2 max;

	/// <summary>
	/// Both corners start at the origin, a zero-size area until set.
	/// </summary>
	public Boundary()
	{
		min = Vector2.zero;
		max = Vector2.zero;
	}
}
